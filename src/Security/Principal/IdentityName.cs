namespace Ixriren.Framework.Security.Principal
{
    /// <summary>
    /// Login and domain of an identity name ("DOMAIN\login").
    /// </summary>
    public sealed class IdentityName
    {
        internal IdentityName(string domain, string login)
        {
            Domain = domain;
            Login = login;
        }

        /// <summary>
        /// Domain, empty when the name has none.
        /// </summary>
        public string Domain { get; private set; }

        /// <summary>
        /// Login.
        /// </summary>
        public string Login { get; private set; }
    }
}
