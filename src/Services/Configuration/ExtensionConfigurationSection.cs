#region Using directives

using System.Configuration;
using System.Resources;

#endregion

namespace Ixriren.Framework.Services.Configuration
{
	/// <summary>
	/// Custom Configuration Section for the Component Host.
	/// </summary>
	public class ExtensionConfigurationSection : ConfigurationSection
	{
		/// <summary>
		/// Gets or sets the class name that can on demand create an instance.
		/// </summary>
		[ConfigurationProperty("extension.factory" )]
		public string Factory
		{
			// No default is declared, so this is null when the attribute is missing.
			get { return (string)this["extension.factory"]; }
			set { this["extension.factory"] = value; }
		}
	}
}
