using System;
using System.Net;
using Ixriren.Framework.ServiceModel;
using Ixriren.Framework.Services;
using Ixriren.Framework.Services.Context;

namespace Ixriren.MsiDownloader
{
    /// <summary>
    /// Asks the handler given by the window (the credential prompt) for new credentials when the
    /// server or the proxy refuses the current ones, and stores them in the credentials context of
    /// the calling thread, where the retried call reads them.
    /// </summary>
    [ServiceDependency(typeof(IContextService))]
    public class CredentialsUpdaterService : BasicApplicationService, ICredentialsUpdaterService
    {
        private delegate bool CredentialsPrompt(string resource, NetworkCredential currentCredential, out NetworkCredential newCredential);

        private IContextService _contextService;
        private ICredentialsHandler _credentialsHandler;

        public CredentialsUpdaterService()
            : base(MsiDownloaderConstants.DownloaderTraceSourceName)
        {
        }

        protected override void OnStart()
        {
            base.OnStart();
            _contextService = CurrentHub.GetService<IContextService>();
        }

        /// <summary>
        /// Sets the handler asked for credentials; without one no credentials are updated.
        /// </summary>
        public void SetCredentialHandler(ICredentialsHandler handler)
        {
            _credentialsHandler = handler;
        }

        #region ICredentialsUpdaterService Members

        public bool UpdateCredentials(Uri resourceUri)
        {
            return _credentialsHandler != null && UpdateContext<ICredentialsContext>(resourceUri.ToString(), _credentialsHandler.UpdateCredentials);
        }

        public bool UpdateProxyCredentials(Uri resourceUri)
        {
            return _credentialsHandler != null && UpdateContext<IProxyCredentialsContext>(resourceUri.ToString(), _credentialsHandler.UpdateProxyCredentials);
        }

        public void CredentialsUpdated(Uri resourceUri)
        {
        }

        public void ProxyCredentialsUpdated(Uri resourceUri)
        {
        }

        #endregion

        /// <summary>
        /// The new context keeps the authentication type and realm of the current one.
        /// </summary>
        private bool UpdateContext<TCredentialsContext>(string resource, CredentialsPrompt prompt) where TCredentialsContext : class, ICredentialsContext
        {
            var current = _contextService.HasContext<TCredentialsContext>() ? _contextService.GetContext<TCredentialsContext>() : null;

            NetworkCredential credential;
            if (!prompt(resource, current != null ? current.ClientCredential : null, out credential))
            {
                return false;
            }

            _contextService.SetContext<TCredentialsContext>((TCredentialsContext)(ICredentialsContext)new CredentialsContext
            {
                ClientCredential = credential,
                AuthenticationType = current != null ? current.AuthenticationType : null,
                Realm = current != null ? current.Realm : null
            });
            return true;
        }
    }
}
