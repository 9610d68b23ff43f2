using System.ServiceModel;

namespace Ixriren.Framework.Deployment.Client.KitsService
{
    /// <summary>
    /// Contract of the kits server's KitsService.svc
    /// </summary>
    [ServiceContract]
    public interface IKitsService
    {
        /// <summary>
        /// Gets the products of the kit: its dependencies first, the requested product last
        /// </summary>
        [OperationContract]
        ProductDescription[] GetKitDescription(string productId);
    }
}
