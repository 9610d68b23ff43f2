/*
 * Handle for a channel kept by a provider under a service path and cache category. Disposing it
 * hands those two values back through ReleaseChannel, so it belongs in a using block.
 */
using System;

namespace Ixriren.Framework.ServiceModel
{
    public sealed class DedicatedChannel : IDisposable
    {
        internal DedicatedChannel(IChannelProviderService channelProviderService, Uri servicePath, string cacheCategory)
        {
            ChannelProviderService = channelProviderService;
            ServicePath = servicePath;
            CacheCategory = cacheCategory;
        }

        internal IChannelProviderService ChannelProviderService { get; private set; }

        internal Uri ServicePath { get; private set; }

        internal string CacheCategory { get; private set; }

        #region IDisposable
        public void Dispose()
        {
            // Calling Dispose again repeats the release call, since no released flag is kept.
            ChannelProviderService.ReleaseChannel(ServicePath, CacheCategory);
        }
        #endregion
    }
}
