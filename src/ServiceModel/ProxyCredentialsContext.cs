/*
 * Turns the credentials used at a proxy into display text: it picks a domain-qualified login or
 * the current Windows identity's name, plus the authentication type or a placeholder, then formats
 * both through a localized message.
 */
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Security.Principal;

namespace Ixriren.Framework.ServiceModel
{
    /// <summary>
    /// Credentials used to authenticate at the proxy.
    /// </summary>
    internal class ProxyCredentialsContext : CredentialsContext, IProxyCredentialsContext
    {
        [SuppressMessage("Microsoft.Performance", "CA1802:UseLiteralsWhereAppropriate", Justification = "Since the assembly is being obfuscated, this performance warning is invalid")]
        private static readonly string DOMAIN_LOGIN = "{0}\\{1}";

        [SuppressMessage("Microsoft.Performance", "CA1802:UseLiteralsWhereAppropriate", Justification = "Since the assembly is being obfuscated, this performance warning is invalid")]
        private static readonly string UNKNOWN = "?";

        public override string ToString()
        {
            // With no client credential set, the current Windows identity's name is shown instead;
            // with one, domain and user name are joined by a backslash.
            string login = (ClientCredential != null) ? string.Format(CultureInfo.CurrentCulture, DOMAIN_LOGIN, ClientCredential.Domain, ClientCredential.UserName) : WindowsIdentity.GetCurrent().Name;
            // A null authentication type is shown as a question mark.
            string authenticationTypeString = (AuthenticationType == null) ? UNKNOWN : AuthenticationType.ToString();

            return ServiceModelMessageConstants.GetProxyCredentialsContextValue(login, authenticationTypeString);
        }
    }
}
