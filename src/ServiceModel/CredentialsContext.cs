/*
 * Holds the credential, authentication scheme and realm used for a server or proxy. Setters are
 * internal, so outside code can only read them. Clone is a shallow copy, so both copies share the
 * same NetworkCredential. ToString shows the account and scheme, falling back to the current
 * Windows identity and "?".
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Net;
using System.Security.Principal;

namespace Ixriren.Framework.ServiceModel
{
    internal class CredentialsContext : ICredentialsContext
    {
        [SuppressMessage("Microsoft.Performance", "CA1802:UseLiteralsWhereAppropriate", Justification = "Since the assembly is being obfuscated, this performance warning is invalid")]
        private static readonly string DOMAIN_LOGIN = "{0}\\{1}";
        [SuppressMessage("Microsoft.Performance", "CA1802:UseLiteralsWhereAppropriate", Justification = "Since the assembly is being obfuscated, this performance warning is invalid")]
        private static readonly string UNKNOWN = "?";

        public NetworkCredential ClientCredential { get; internal set; }
        public AuthenticationType? AuthenticationType { get; internal set; }
        public string Realm { get; internal set; }

        public object Clone()
        {
            return MemberwiseClone();
        }

        public override string ToString()
        {
            return ServiceModelMessageConstants.GetCredentialsContextValue(ClientCredential != null ? String.Format(System.Globalization.CultureInfo.CurrentCulture, DOMAIN_LOGIN, ClientCredential.Domain, ClientCredential.UserName) : WindowsIdentity.GetCurrent().Name, AuthenticationType.HasValue ? AuthenticationType.ToString() : UNKNOWN);
        }
    }
}
