using Ixriren.Framework.ServiceModel;
using Ixriren.Framework.Services.Context;
using System;
using System.Net;
using System.Threading;

namespace Ixriren.MsiDownloader
{
    /// <summary>
    /// Identification du context serveur
    /// </summary>
    internal class ServerContext : IServerContext
    {
        #region IServerContext Membres

        /// <summary>
        /// Url du serveur
        /// </summary>
        public Uri Location
        {
            get;
            // The setter is internal, so only this assembly can set the location.
            internal set;
        }

        #endregion

        #region ICloneable Membres

        /// <summary>
        /// Crée un clone de l'objet courant
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            // This is a shallow copy. The Uri is shared with the clone, which is harmless because
            // Uri instances are immutable.
            return this.MemberwiseClone();
        }

        #endregion
    }

    /// <summary>
    /// Wrapper permettant la gestion d'appel sur le thread UI
    /// </summary>
    internal class CredentialHandlerWrapper : ICredentialsHandler
    {
        private SynchronizationContext _context;
        private ICredentialsHandler _wrapped;

        /// <summary>
        /// context may be null. The calls then run on the caller's own thread.
        /// </summary>
        public CredentialHandlerWrapper(ICredentialsHandler wrapped, SynchronizationContext context)
        {
            _context = context;
            _wrapped = wrapped;
        }

        #region ICredentialsHandler Membres

        /// <summary>
        /// Demande l'affichage d'une fenêtre de connexion
        /// </summary>
        /// <param name="resource"></param>
        /// <param name="currentCredential"></param>
        /// <param name="newCredential"></param>
        /// <returns></returns>
        public bool UpdateCredentials(string resource, NetworkCredential currentCredential, out NetworkCredential newCredential)
        {
            // An out parameter cannot be used inside a lambda, so the result goes through a local
            // and is copied out after the call.
            NetworkCredential remoteCredential = null;
            bool result = this.UIInvoke((x) => x.UpdateCredentials(resource, currentCredential, out remoteCredential));
            newCredential = remoteCredential;
            return result;
        }

        public bool UpdateProxyCredentials(string resource, NetworkCredential currentCredential, out NetworkCredential newCredential)
        {
            NetworkCredential proxyCredential = null;
            // This uses the same local-then-copy pattern as UpdateCredentials, for the proxy
            // prompt.
            bool result = this.UIInvoke((x) => x.UpdateProxyCredentials(resource, currentCredential, out proxyCredential));
            newCredential = proxyCredential;
            return result;
        }

        private bool UIInvoke(Func<ICredentialsHandler, bool> callback)
        {
            if (this._context != null)
            {
                bool result = false;
                // Send blocks until the callback has run on the context's thread, so result is set
                // before it is read. That thread must not itself be waiting on this caller, or
                // both wait forever.
                this._context.Send((view) =>
                {
                    result = callback(this._wrapped);
                }, this._wrapped);
                return result;
            }
            // With no context, the wrapped handler is called directly on the current thread.
            return callback(this._wrapped);
        }

        #endregion
    }

    /// <summary>
    /// Gère le contexte d'authentification
    /// IProxyCredentialsContext expose les propriétés liées à l'authentification proxy
    /// ICredentialsContext expose les propriétés liées à l'authentification serveur
    /// </summary>
    internal class CredentialsContext : ICredentialsContext, IProxyCredentialsContext
    {
        #region ICredentialsContext Membres

        public NetworkCredential ClientCredential
        {
            get;
            internal set;
        }

        public AuthenticationType? AuthenticationType
        {
            get;
            internal set;
        }

        public string Realm
        {
            get;
            internal set;
        }

        #endregion

        #region ICloneable Membres

        public object Clone()
        {
            // This is a shallow copy. The clone and the original share the same NetworkCredential,
            // so changing its properties shows in both, while assigning a new credential to one
            // does not affect the other.
            return this.MemberwiseClone();
        }

        #endregion
    }
}
