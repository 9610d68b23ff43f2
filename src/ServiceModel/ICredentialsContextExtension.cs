using System.Security;
using System.Security.Principal;
using Ixriren.Framework.Security.Principal;

namespace Ixriren.Framework.ServiceModel
{
    /// <summary>
    /// Méthodes d'extentions pour <see cref="ICredentialsContext"/>
    /// </summary>
    public static class ICredentialsContextExtension
    {
        /// <summary>
        /// Obtient si l'authentification est de type <see cref="AuthenticationType.Windows"/> et intégré (<see cref="ICredentialsContext.ClientCredential"/> = null).
        /// </summary>
        /// <param name="credentialsContext">Credentials context.</param>
        /// <returns><c>true</c> si l'authentification est Windows et intégré, <c>false</c> sinon.</returns>
        public static bool GetIsWindowsIntegrated(this ICredentialsContext credentialsContext)
        {
            Check.CheckIsNotNull(credentialsContext, () =>
            {
                Check.ThrowNull("credentialsContext");
            });

            // An explicit credential means the authentication is not integrated, even under
            // Windows authentication.
            return credentialsContext.AuthenticationType == AuthenticationType.Windows && credentialsContext.ClientCredential == null;
        }

        /// <summary>
        /// Obtient le login quelque soit le mode.
        /// </summary>
        /// <param name="credentialsContext">Credentials context.</param>
        /// <returns>Le login du <see cref="ICredentialsContext"/> ou celui de <see cref="WindowsIdentity.GetCurrent()"/> si aucun login.</returns>
        public static string GetUser(this ICredentialsContext credentialsContext)
        {
            Check.CheckIsNotNull(credentialsContext, () =>
            {
                Check.ThrowNull("credentialsContext");
            });

            if (credentialsContext.ClientCredential != null)
            {
                return credentialsContext.ClientCredential.UserName;
            }

            // With no explicit credential, the login of the process identity is used, not the
            // caller's.
            return WindowsIdentity.GetCurrent().GetIdentityName().Login;
        }

        /// <summary>
        /// Obtient le domaine quelque soit le mode.
        /// </summary>
        /// <param name="credentialsContext">Credentials context.</param>
        /// <returns>Le login du <see cref="ICredentialsContext"/> ou celui de <see cref="WindowsIdentity.GetCurrent()"/> si aucun domaine.</returns>
        public static string GetDomain(this ICredentialsContext credentialsContext)
        {
            Check.CheckIsNotNull(credentialsContext, () =>
            {
                Check.ThrowNull("credentialsContext");
            });

            if (credentialsContext.ClientCredential != null)
            {
                return credentialsContext.ClientCredential.Domain;
            }

            // Same fallback as GetUser: the process identity's domain.
            return WindowsIdentity.GetCurrent().GetIdentityName().Domain;
        }

        /// <summary>
        /// Obtient le <see cref="SecureString"/> quelque soit le mode.
        /// </summary>
        /// <param name="credentialsContext">Credentials context.</param>
        /// <returns>Le mot de passe du <see cref="ICredentialsContext"/> ou null s'il n'est pas défini.</returns>
        public static SecureString GetSecurePassword(this ICredentialsContext credentialsContext)
        {
            Check.CheckIsNotNull(credentialsContext, () =>
            {
                Check.ThrowNull("credentialsContext");
            });

            if (credentialsContext.ClientCredential != null)
            {
                return credentialsContext.ClientCredential.SecurePassword;
            }

            // Integrated mode has no password to give.
            return null;
        }
    }
}
