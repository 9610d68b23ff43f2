using System;

namespace Ixriren.Framework.ServiceModel
{
    /// <summary>
    /// Obtient de nouveaux identifiants quand le serveur ou le proxy refuse ceux du contexte.
    /// </summary>
    public interface ICredentialsUpdaterService
    {
        /// <summary>
        /// Met à jour le contexte d'authentification du serveur ; <c>false</c> si aucun identifiant n'est fourni.
        /// </summary>
        bool UpdateCredentials(Uri resourceUri);

        /// <summary>
        /// Met à jour le contexte d'authentification du proxy ; <c>false</c> si aucun identifiant n'est fourni.
        /// </summary>
        bool UpdateProxyCredentials(Uri resourceUri);

        /// <summary>
        /// Signale que le mode d'authentification du serveur a changé.
        /// </summary>
        void CredentialsUpdated(Uri resourceUri);

        /// <summary>
        /// Signale que le mode d'authentification du proxy a changé.
        /// </summary>
        void ProxyCredentialsUpdated(Uri resourceUri);
    }
}
