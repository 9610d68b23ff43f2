namespace Ixriren.Framework.Console
{
    /// <summary>
    /// Exit codes for console tools: negative for usage errors, zero for success, positive for
    /// failures.
    /// </summary>
    public static class CbpConsoleErrorCode
    {
        /// <summary>
        /// Ligne de commande incomplète / incorrecte.
        /// </summary>
        public static readonly int Usage = -1;

        /// <summary>
        /// Réussite.
        /// </summary>
        public static readonly int Ok = 0;

        /// <summary>
        /// Erreur non liée à l'application (paramètres, traduction, accès réseau...).
        /// </summary>
        public static readonly int Error = 1;

        /// <summary>
        /// Erreur d'application.
        /// </summary>
        public static readonly int Exception = 2;
    }
}
