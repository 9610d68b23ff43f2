#region Using directives

using System.Diagnostics;

#endregion

namespace Ixriren.Framework.Services.Configurator
{
	/// <summary>
	/// [en] Allows to configure an hub running a WCF Service. <br/>
	/// [fr] Permet de configurer une ruche qui abrite un service WCF.
	/// </summary>
	[DebuggerDisplay("WcfHostConfigurator : HeaderFilter={HeaderFilter}")]
	public class WcfHostConfigurator : AutomaticDiscoveryConfigurator
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="WcfHostConfigurator"/> class.
		/// </summary>
		public WcfHostConfigurator()
		{
		}

		#endregion
	}
}
