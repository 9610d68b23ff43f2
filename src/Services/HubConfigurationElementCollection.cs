using System.Configuration;
using Ixriren.Framework.Configuration;

namespace Ixriren.Framework.Services
{
	/// <summary>
	/// Collection of hubs declared in the configuration file.
	/// </summary>
	public class HubConfigurationElementCollection : ConfigurationElementCollection<HubConfigurationElement>
	{
	}
}
