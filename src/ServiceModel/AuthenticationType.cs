namespace Ixriren.Framework.ServiceModel
{
    /// <summary>
    /// Mode d'authentification HTTP d'un canal WCF.
    /// </summary>
    public enum AuthenticationType
    {
        /// <summary>
        /// Authentification Windows (Negotiate).
        /// </summary>
        Windows,

        /// <summary>
        /// Authentification Basic.
        /// </summary>
        Basic,

        /// <summary>
        /// Authentification NTLM.
        /// </summary>
        Ntlm
    }
}
