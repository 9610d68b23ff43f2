using System.Collections.Generic;

namespace Ixriren.Framework.Services.Monitoring
{
    /// <summary>
    /// Monitoring of the current hub: its health, its monitorable services and their attributes.
    /// </summary>
    public interface IHubMonitoringService
    {
        IFeatureHealth HubHealth { get; }

        IEnumerable<string> Services { get; }

        IDictionary<string, string> GetServiceAttributes(string service);
    }
}
