/*
 * WCF contract in which the hub's health, its service names and each service's name-value
 * attributes are remote operations. On the properties, OperationContract sits on each getter.
 */
using System.Collections.Generic;
using System.ServiceModel;

namespace Ixriren.Framework.Services.Monitoring
{
    /// <summary>
    /// WCF contract of the remote hub monitoring.
    /// </summary>
    [ServiceContract]
    public interface IRemoteHubMonitoringService
    {
        RemoteFeatureHealth HubHealth { [OperationContract] get; }

        IEnumerable<string> Services { [OperationContract] get; }

        [OperationContract]
        IDictionary<string, string> GetServiceAttributes(string service);
    }
}
