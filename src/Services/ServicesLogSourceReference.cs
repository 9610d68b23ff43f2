using Ixriren.Framework.Diagnostics;
using Ixriren.Framework.Services.Diagnostics;

namespace Ixriren.Framework.Services
{
	/// <summary>
	/// Reference the services.dll log source.
	/// </summary>
	public class ServicesLogSourceReference : LogSourceReference
	{
		private const string SERVICES_SOURCE = "Ixriren.Framework.Services";

		/// <summary>
		/// A private constructor keeps creation within the Singleton helper, so Instance is the
		/// only way to get the reference.
		/// </summary>
		private ServicesLogSourceReference() : base(SERVICES_SOURCE) { }

		public static ServicesLogSourceReference Instance { get { return Singleton<ServicesLogSourceReference, SingletonFactory>.Instance; } }

		/// <summary>
		/// Gets the log source for the services.dll.
		/// </summary>
		/// <value>The source.</value>
		public override string Source { get { return ServicesMessageConstants.ServicesLogSource; } }
	}
}
