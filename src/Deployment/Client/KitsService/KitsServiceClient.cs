using System;
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Text;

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
        /// <remarks>
        /// Over a binding without transport credentials (the configuration endpoint of a Mono
        /// build) Mono's channel sends none: the Basic user the channel provider sets goes as the
        /// request's Authorization header, so a call retried with new credentials can succeed.
        /// </remarks>
        public ProductDescription[] GetKitDescription(string productId)
        {
            if (ClientCredentials.UserName.UserName == null || Endpoint.Binding.CreateBindingElements().Find<HttpTransportBindingElement>()?.AuthenticationScheme != AuthenticationSchemes.Anonymous)
                return Channel.GetKitDescription(productId);

            using (new OperationContextScope(InnerChannel))
            {
                var request = new HttpRequestMessageProperty();
                request.Headers[HttpRequestHeader.Authorization] = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(ClientCredentials.UserName.UserName + ":" + ClientCredentials.UserName.Password));
                OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = request;
                return Channel.GetKitDescription(productId);
            }
        }
    }
}
