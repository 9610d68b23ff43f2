using Ixriren.Framework;
using Ixriren.Framework.ServiceModel;
using Ixriren.Framework.Services;
using Ixriren.Framework.Services.Context;
using Ixriren.Framework.Services.Tasks;
using Ixriren.Framework.Deployment.Client;
using System;

namespace Ixriren.MsiDownloader
{
    /// <summary>
    /// Hub configurator for the downloader.
    /// </summary>
    internal class MsiDownloaderHubConfigurator : IHubConfigurator
    {
        /// <summary>
        /// Configures the hub to supply the downloader services.
        /// </summary>
        /// <param name="hub">The hub instance.</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="hub"/> is <see langword="null"/>.</exception>
        public void Configure(IHub hub)
        {
            // Per the doc, a null hub throws ArgumentNullException, and this happens before any
            // service is registered.
            Check.CheckIsNotNull(hub, () => { Check.ThrowNull("hub"); });            

            // Each call binds a service interface to the factory that builds it. For example,
            // CredentialsUpdaterServiceFactory builds CredentialsUpdaterService.
            hub.RegisterService<IContextService, ContextServiceFactory>();
            hub.RegisterService<ITaskManagerService, TaskManagerServiceFactory>();
            hub.RegisterService<ICredentialsUpdaterService, CredentialsUpdaterServiceFactory>();
            hub.RegisterService<IChannelProviderService, ChannelProviderServiceFactory>();
            hub.RegisterService<IAuthenticationHelperService, AuthenticationHelperServiceFactory>();
            hub.RegisterService<IKitsProviderService, KitsProviderServiceFactory>();
        }
    }
}
