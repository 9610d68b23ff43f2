using System.Configuration;
using Ixriren.Framework.Configuration;

namespace Ixriren.Framework.Services
{
	/// <summary>
	/// Represents a static hub declaration in a configuration file.
	/// </summary>
	public class HubConfigurationElement : NamedConfigurationElement
	{
		/// <summary>
		/// Gets or sets the root configuration path of the hub.
		/// </summary>
		[ConfigurationProperty("rootConfigPath", DefaultValue = "")]
		public string RootConfigPath
		{
			get
			{
				// When the attribute is absent, the default applies and the getter returns the
				// empty string rather than null.
				return (string)base["rootConfigPath"];
			}
			set
			{
				base["rootConfigPath"] = value;
			}
		}
	}
}
