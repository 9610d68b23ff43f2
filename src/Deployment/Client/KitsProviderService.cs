using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using Ixriren.Framework.Deployment.Client.KitsDownloaderService;
using Ixriren.Framework.Deployment.Client.KitsService;
using Ixriren.Framework.Services;
using Ixriren.Framework.Services.Context;
using Ixriren.Framework.ServiceModel;

namespace Ixriren.Framework.Deployment.Client
{
    /// <summary>
    /// Defines a service able to retrieve information about available kits
    /// </summary>
    [ServiceDependency(typeof(IAuthenticationHelperService))]
    [ServiceDependency(typeof(IChannelProviderService))]
    [ServiceDependency(typeof(IContextService))]
    internal class KitsProviderService : BasicApplicationService, IKitsProviderService
    {
        /// <summary>
        /// Defines the name of the kits service endpoint
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1802:UseLiteralsWhereAppropriate", Justification = "Since the assembly is being obfuscated, this performance warning is invalid")]
        private static readonly string KITSSERVICE_SVC = "KitsService.svc";

        /// <summary>
        /// Defines the name of the kit downloader service endpoint
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1802:UseLiteralsWhereAppropriate", Justification = "Since the assembly is being obfuscated, this performance warning is invalid")]
        private static readonly string KITSDOWNLOADERSERVICE_SVC = "KitsDownloaderService.svc";

        #region Service Properties

        /// <summary>
        /// Gets the context service instance
        /// </summary>
        private IContextService _contextService;

        /// <summary>
        /// Gets the authentication helper service instance
        /// </summary>
        private IAuthenticationHelperService _authenticationHelperService;

        /// <summary>
        /// Gets the channel provider service
        /// </summary>
        private IChannelProviderService _channelProviderService;

        #endregion Service Properties

        #region Construction

        /// <summary>
        /// Initializes a new instance of the <see cref="KitsProviderService"/> class.
        /// </summary>
        public KitsProviderService()
            : base(DeploymentConstants.LogSource)
        {
        }

        /// <summary>
        /// Called when the service is being started
        /// </summary>
        protected override void OnStart()
        {
            // The base start runs first, so the hub services below are fetched only after the
            // service is started. The members below must not be called before OnStart.
            base.OnStart();

            _contextService = CurrentHub.GetService<IContextService>();
            _authenticationHelperService = CurrentHub.GetService<IAuthenticationHelperService>();
            _channelProviderService = CurrentHub.GetService<IChannelProviderService>();
        }

        #endregion Construction

        #region KitsProviderService member

        /// <summary>
        /// Gets the kit description service response for the specified product
        /// </summary>
        /// <param name="productId">Product id</param>
        /// <returns>The KitsService response</returns>
        public IEnumerable<ProductDescription> GetKitProducts(string productId)
        {
            // Each call runs inside the authentication handler, so the channel and the server
            // location are resolved again on every attempt.
            return _authenticationHelperService.HandleAuthentication(() =>
            {
                var relativeLocation = new Uri(KITSSERVICE_SVC, UriKind.Relative);
                // The kits server prefix is concatenated as a plain string, so it needs its own
                // trailing slash. For example, "kits/" gives "kits/KitsService.svc", while "kits"
                // would give "kitsKitsService.svc".
                if (_contextService.HasContext<IKitsServerContext>())
                    relativeLocation = new Uri(_contextService.GetContext<IKitsServerContext>().RelativeLocation.ToString() + KITSSERVICE_SVC, UriKind.Relative); // For PROD: no relative location is defined, default one is used

                return _channelProviderService.GetChannel<IKitsService, KitsServiceClient>(relativeLocation).GetKitDescription(productId);
            }
            );
        }

        /// <summary>
        /// Gets the kit configuration stream
        /// </summary>
        /// <param name="productId">The product identifier</param>
        /// <returns>The configuration stream</returns>
        public Stream GetKitConfiguration(string productId)
        {
            return _authenticationHelperService.HandleAuthentication(() =>
            {
                // The same endpoint resolution is repeated in each download member, so any change
                // to it has to be applied to all of them.
                var relativeLocation = new Uri(KITSDOWNLOADERSERVICE_SVC, UriKind.Relative);
                if (_contextService.HasContext<IKitsServerContext>())
                    relativeLocation = new Uri(_contextService.GetContext<IKitsServerContext>().RelativeLocation.ToString() + KITSDOWNLOADERSERVICE_SVC, UriKind.Relative); // For PROD: no relative location is defined, default one is used

                // Credentials are optional. Without a credentials context the wrapper receives
                // null.
                ICredentialsContext credentialsContext = (_contextService.HasContext<ICredentialsContext>() ? _contextService.GetContext<ICredentialsContext>() : null);

                // Can not use _channelProviderService as WCF throws "The content type application/octet-stream of the response message does not match the content type of the binding (text/xml; charset=utf-8)."
                IKitsDownloaderService client = new KitsDownloaderServiceClientWrapper(new Uri(_contextService.GetContext<IServerContext>().Location, relativeLocation).ToString(), credentialsContext);

                // The returned stream belongs to the caller, who must read and dispose it.
                return client.DownloadKitConfiguration(productId);
            }
            );
        }

        /// <summary>
        /// Gets the MSI External Installer as a stream
        /// </summary>
        /// <param name="product">The product</param>
        /// <returns>The MSI specified by the product</returns>
        public Stream GetMsiInstaller(ProductDescription product)
        {
            return _authenticationHelperService.HandleAuthentication(() =>
            {
                // The endpoint is resolved from the kits server context exactly as for the kit
                // configuration download.
                var relativeLocation = new Uri(KITSDOWNLOADERSERVICE_SVC, UriKind.Relative);
                if (_contextService.HasContext<IKitsServerContext>())
                    relativeLocation = new Uri(_contextService.GetContext<IKitsServerContext>().RelativeLocation.ToString() + KITSDOWNLOADERSERVICE_SVC, UriKind.Relative); // For PROD: no relative location is defined, default one is used

                ICredentialsContext credentialsContext = (_contextService.HasContext<ICredentialsContext>() ? _contextService.GetContext<ICredentialsContext>() : null);

                // Can not use _channelProviderService as WCF throws "The content type application/octet-stream of the response message does not match the content type of the binding (text/xml; charset=utf-8)."
                IKitsDownloaderService client = new KitsDownloaderServiceClientWrapper(new Uri(_contextService.GetContext<IServerContext>().Location, relativeLocation).ToString(), credentialsContext);

                // The installer is addressed by both the product id and the MSI id from the
                // description.
                return client.DownloadMsiInstaller(product.ProductId, product.MsiId);
            }
            );
        }

        /// <summary>
        /// Handle the downloading of IxrirenMsiDowloader from service.
        /// </summary>
        /// <returns>Stream of the file</returns> 
        public Stream GetBravaRix()
        {
            return _authenticationHelperService.HandleAuthentication(() =>
            {
                // This uses the same downloader endpoint as the other downloads.
                var relativeLocation = new Uri(KITSDOWNLOADERSERVICE_SVC, UriKind.Relative);
                if (_contextService.HasContext<IKitsServerContext>())
                    relativeLocation = new Uri(_contextService.GetContext<IKitsServerContext>().RelativeLocation.ToString() + KITSDOWNLOADERSERVICE_SVC, UriKind.Relative); // For PROD: no relative location is defined, default one is used

                ICredentialsContext credentialsContext = (_contextService.HasContext<ICredentialsContext>() ? _contextService.GetContext<ICredentialsContext>() : null);

                // Can not use _channelProviderService as WCF throws "The content type application/octet-stream of the response message does not match the content type of the binding (text/xml; charset=utf-8)."
                IKitsDownloaderService client = new KitsDownloaderServiceClientWrapper(new Uri(_contextService.GetContext<IServerContext>().Location, relativeLocation).ToString(), credentialsContext);

                // This passes null as its single argument. That is the only request shape used by
                // this client.
                return client.DownloadBravaRix(null);
            }
            );
        }

        /// <summary>
        /// Handle the downloading of IxrirenMsiInstaller from service.
        /// </summary>
        /// <returns>Stream of the file</returns> 
        public Stream GetIxrirenMsiInstaller()
        {
            return _authenticationHelperService.HandleAuthentication(() =>
            {
                // This uses the same downloader endpoint as the other downloads.
                var relativeLocation = new Uri(KITSDOWNLOADERSERVICE_SVC, UriKind.Relative);
                if (_contextService.HasContext<IKitsServerContext>())
                    relativeLocation = new Uri(_contextService.GetContext<IKitsServerContext>().RelativeLocation.ToString() + KITSDOWNLOADERSERVICE_SVC, UriKind.Relative); // For PROD: no relative location is defined, default one is used

                ICredentialsContext credentialsContext = (_contextService.HasContext<ICredentialsContext>() ? _contextService.GetContext<ICredentialsContext>() : null);

                // Can not use _channelProviderService as WCF throws "The content type application/octet-stream of the response message does not match the content type of the binding (text/xml; charset=utf-8)."
                IKitsDownloaderService client = new KitsDownloaderServiceClientWrapper(new Uri(_contextService.GetContext<IServerContext>().Location, relativeLocation).ToString(), credentialsContext);

                // No product is named here, so the download depends only on the server location
                // and the credentials.
                return client.DownloadIxrirenMsiInstaller();
            }
            );
        }

        /// <summary>
        /// Gets the downloader options from the service
        /// </summary>
        /// <returns>The downloader options.</returns> 
        public DownloaderOptions BravaRixOptions
        {
            get
            {
                return _authenticationHelperService.HandleAuthentication(() =>
                {
                    // Each read of this property makes a fresh authenticated service call, and the
                    // result is not cached.
                    var relativeLocation = new Uri(KITSDOWNLOADERSERVICE_SVC, UriKind.Relative);
                    if (_contextService.HasContext<IKitsServerContext>())
                        relativeLocation = new Uri(_contextService.GetContext<IKitsServerContext>().RelativeLocation.ToString() + KITSDOWNLOADERSERVICE_SVC, UriKind.Relative); // For PROD: no relative location is defined, default one is used

                    ICredentialsContext credentialsContext = (_contextService.HasContext<ICredentialsContext>() ? _contextService.GetContext<ICredentialsContext>() : null);

                    // Can not use _channelProviderService as WCF throws "The content type application/octet-stream of the response message does not match the content type of the binding (text/xml; charset=utf-8)."
                    IKitsDownloaderService client = new KitsDownloaderServiceClientWrapper(new Uri(_contextService.GetContext<IServerContext>().Location, relativeLocation).ToString(), credentialsContext);

                    // The options are returned as the service sent them.
                    return client.BravaRixOptions();
                }
                );
            }
        }
        #endregion KitsProviderService member
    }
}
