using System.ServiceModel;
using System.ServiceModel.Channels;

namespace Ixriren.Framework.Deployment.Client.KitsService
{
    /// <summary>
    /// WCF client of the kits server's KitsService.svc. The channel provider builds it by
    /// reflection through one of the two constructors below.
    /// </summary>
    public class KitsServiceClient : ClientBase<IKitsService>, IKitsService
    {
        /// <summary>
        /// Initializes a new instance from an endpoint of the configuration file.
        /// </summary>
        public KitsServiceClient(string endpointConfigurationName, string remoteAddress)
            : base(endpointConfigurationName, remoteAddress)
        {
        }

        /// <summary>
        /// Initializes a new instance from a binding.
        /// </summary>
        public KitsServiceClient(Binding binding, EndpointAddress remoteAddress)
            : base(binding, remoteAddress)
        {
        }

        /// <summary>
        /// Gets the products of the kit: its dependencies first, the requested product last
        /// </summary>
        public ProductDescription[] GetKitDescription(string productId)
        {
            return Channel.GetKitDescription(productId);
        }
    }
}
