/*
 * Registers ChannelProviderService as the singleton implementation of IChannelProviderService, so
 * all consumers share one channel cache.
 */
#region

using Ixriren.Framework.Services;

#endregion

namespace Ixriren.Framework.ServiceModel
{
    [ServiceFactory(typeof(IChannelProviderService))]
    [ServiceHosting(ServiceHostingMode.Singleton)]
    public class ChannelProviderServiceFactory : BaseServiceFactory<IChannelProviderService>
    {
        public ChannelProviderServiceFactory() :
            base(typeof(ChannelProviderService))
        {
        }
    }
}
