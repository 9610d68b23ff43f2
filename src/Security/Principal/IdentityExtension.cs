using System.Security.Principal;

namespace Ixriren.Framework.Security.Principal
{
    /// <summary>
    /// Splits identity names.
    /// </summary>
    public static class IdentityExtension
    {
        /// <summary>
        /// Splits the identity's name at its backslash; a name without one (a local or POSIX
        /// user, as under Mono) is the login alone, with an empty domain.
        /// </summary>
        public static IdentityName GetIdentityName(this IIdentity identity)
        {
            Check.ArgumentNotNull(identity, "identity");
            string name = identity.Name ?? string.Empty;
            int separator = name.IndexOf('\\');
            return separator < 0
                ? new IdentityName(string.Empty, name)
                : new IdentityName(name.Substring(0, separator), name.Substring(separator + 1));
        }
    }
}
