using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.ServiceModel;
using System.Threading;
using Ixriren.Framework.Services;

namespace Ixriren.Framework.ServiceModel
{
    /// <summary>
    /// Proxy application service.
    /// </summary>
    /// <typeparam name="TChannel">WCF channel</typeparam>
    /// <typeparam name="TClientChannel">WCF client channel</typeparam>
    [ServiceDependency(typeof(IAuthenticationHelperService))]
    [ServiceDependency(typeof(IChannelProviderService))]
    public abstract class ProxyApplicationService<TChannel, TClientChannel> : BasicApplicationService
        where TChannel : class
        where TClientChannel : ClientBase<TChannel>
    {
        /// <summary>
        /// The placeholders take the slot number first and the service path second.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1802:UseLiteralsWhereAppropriate", Justification = "Obfuscation")]
        private static readonly string CHANNEL = "Channel{0}({1})";

        [SuppressMessage("Microsoft.Performance", "CA1802:UseLiteralsWhereAppropriate", Justification = "Obfuscation")]
        private static readonly string DEDICATED_CHANNEL = "DedicatedChannel({0}, {1})";

        /// <summary>
        /// This counter rotates calls over the pooled channels. It is only changed through
        /// Interlocked.
        /// </summary>
        private int _channelIndex;

        /// <summary>
        /// The authentication service.
        /// </summary>
        private IAuthenticationHelperService AuthenticationHelperService { get; set; }

        /// <summary>
        /// The channel provider service.
        /// </summary>
        private IChannelProviderService ChannelProviderService { get; set; }

        /// <summary>
        /// Initializes a new instance of the ProxyApplicationService class.
        /// </summary>
        protected ProxyApplicationService(Uri servicePath)
            : this(servicePath, 1)
        {
        }

        /// <summary>
        /// Initializes a new instance of the ProxyApplicationService class.
        /// </summary>
        protected ProxyApplicationService(Uri servicePath, uint channelsCount)
            : base(ServiceModelLogSourceReference.Instance)
        {
            // Zero channels would make the modulo in GetChannel divide by zero. The check rejects
            // it at construction.
            if (channelsCount == 0u)
            {
                throw new ArgumentOutOfRangeException("channelsCount");
            }

            ChannelsCount = channelsCount;
            ServicePath = servicePath;
        }

        /// <summary>
        /// Called by the Hub when this service instance is started.
        /// </summary>
        protected override void OnStart()
        {
            // The base start runs first, so CurrentHub is ready before the services are looked up.
            base.OnStart();

            // Both helpers stay null until OnStart. Execute called earlier fails on them.
            AuthenticationHelperService = CurrentHub.GetService<IAuthenticationHelperService>();
            ChannelProviderService = CurrentHub.GetService<IChannelProviderService>();
        }

        #region Properties

        /// <summary>
        /// The service path.
        /// </summary>
        protected virtual Uri ServicePath { get; private set; }

        /// <summary>
        /// The channels count.
        /// </summary>
        protected virtual uint ChannelsCount { get; private set; }

        #endregion

        #region Not Public Methods

        /// <summary>
        /// Executes WCF action.
        /// </summary>
        /// <param name="wcfAction">The WCF action.</param>
        protected void Execute(Action<TClientChannel> wcfAction)
        {
            // The channel is fetched inside the authentication wrapper. A retry after sign-in
            // therefore obtains its channel afresh.
            AuthenticationHelperService.HandleAuthentication(() => wcfAction(GetChannel(null)));
        }

        /// <summary>
        /// Executes WCF action.
        /// </summary>
        /// <param name="wcfAction">The WCF action.</param>
        /// <returns>WCF action return value</returns>
        protected T Execute<T>(Func<TClientChannel, T> wcfAction)
        {
            return AuthenticationHelperService.HandleAuthentication(() => wcfAction(GetChannel(null)));
        }

        /// <summary>
        /// Gets a dedicated channel.
        /// </summary>
        /// <returns>Dedicated channel</returns>
        protected DedicatedChannel GetDedicatedChannel(string channelId)
        {
            // Opens or caches the channel under the handle's category before the handle is
            // returned.
            var dedicatedChannel = new DedicatedChannel(ChannelProviderService,
                                        ServicePath,
                                        string.Format(CultureInfo.InvariantCulture,
                                                      DEDICATED_CHANNEL,
                                                      ServicePath.ToString(),
                                                      channelId));
            GetChannel(dedicatedChannel.CacheCategory);

            return dedicatedChannel;
        }

        /// <summary>
        /// Executes WCF action.
        /// </summary>
        /// <param name="wcfAction">The WCF action.</param>
        /// <param name="channel">Dedicated channel</param>
        protected void Execute(Action<TClientChannel> wcfAction, DedicatedChannel channel)
        {
            // The channel comes from the cache category of the handle, so every call on this
            // handle shares one channel.
            AuthenticationHelperService.HandleAuthentication(() => wcfAction(GetChannel(channel.CacheCategory)));
        }

        /// <summary>
        /// Gets the channel.
        /// </summary>
        /// <param name="cacheCategory">Cache category</param>
        /// <returns>Channel</returns>
        private TClientChannel GetChannel(string cacheCategory)
        {
            // An explicit category always wins over rotation.
            if (!string.IsNullOrEmpty(cacheCategory))
            {
                return ChannelProviderService.GetChannel<TChannel, TClientChannel>(ServicePath, cacheCategory);
            }

            // With three channels, successive counter values 1, 2, 3, 4 give slots 2, 3, 1, 2.
            // Each slot number is in the range 1 to ChannelsCount.
            if (ChannelsCount > 1)
            {
                var channelIndex = (uint)Interlocked.Increment(ref _channelIndex);
                cacheCategory = string.Format(CultureInfo.InvariantCulture, CHANNEL, channelIndex % ChannelsCount + 1, ServicePath.ToString());
                return ChannelProviderService.GetChannel<TChannel, TClientChannel>(ServicePath, cacheCategory);
            }

            // A single channel uses the provider's default category for this path.
            return ChannelProviderService.GetChannel<TChannel, TClientChannel>(ServicePath);
        }

        #endregion
    }
}
