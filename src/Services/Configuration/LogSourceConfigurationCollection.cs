#region Using directives
using Ixriren.Framework.Configuration;
#endregion

namespace Ixriren.Framework.Services.Configuration
{
	/// <summary>
	/// Log source configuration collection.
	/// </summary>
	public class LogSourceConfigurationCollection : ConfigurationElementCollection<LogSourceConfigurationElement>
	{
	}
}
