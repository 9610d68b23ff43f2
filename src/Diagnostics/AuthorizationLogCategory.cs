using System.Security.Principal;

namespace Ixriren.Framework.Diagnostics
{
    /// <summary>
    /// <para>Représente un log de catégorie "Autorisation".</para>
    /// <para>Ce log peut être utilisé des autorisations (quelles soient déclaratives ou impératives).</para>
    /// </summary>
    public class AuthorizationLogCategory : LogCategory
    {
        private const string AUTHORIZATION_CATEGORY = "Authorization";

        /// <summary>
        /// Initializes a new instance of the <see cref="Ixriren.Framework.Diagnostics.AuthorizationLogCategory"/> class.
        /// </summary>
        public AuthorizationLogCategory()
            : base(AUTHORIZATION_CATEGORY)
        {
        }

        /// <summary>
        /// Gets the category.
        /// <para>Cette catégorie est topique (category) utilisée dans les messages de traces : "Authorization".</para>
        /// </summary>
        /// <value>
        /// The category.
        /// </value>
        public override string Category
        {
            get
            {
                return CbpMessageIDConstants.AuthorizationLogCategory;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this <see cref="Ixriren.Framework.Diagnostics.AuthorizationLogCategory"/> should log access denied.
        /// </summary>
        /// <value>
        ///   <c>true</c> if should log access denied; otherwise, <c>false</c>.
        /// </value>
        public bool ShouldLogAccessDenied
        {
            // Access-denied messages are written at Error level, so this reflects whether that
            // level is enabled.
            get { return this.ShouldLog(LogLevel.Error); }
        }

        /// <summary>
        /// Gets a value indicating whether this <see cref="Ixriren.Framework.Diagnostics.AuthorizationLogCategory"/> should log access granted.
        /// </summary>
        /// <value>
        ///   <c>true</c> if should log access granted; otherwise, <c>false</c>.
        /// </value>
        public bool ShouldLogAccessGranted
        {
            // Access-granted messages use Information level, so they are dropped under a stricter
            // threshold that still keeps denials.
            get { return this.ShouldLog(LogLevel.Information); }
        }
        
        /// <summary>
        /// <para>Loggue un accès refusé.</para>
        /// </summary>
        /// <param name="identity">The principal identity.</param>
        /// <param name="resourceMessage">The resource message.</param>
        public void LogAccessDenied(IIdentity identity, string resourceMessage)
        {
            // Identity is checked here as well as in the overload so that the error names this
            // method's argument before delegating.
            Check.CheckIsNotNull(identity, () => Check.ThrowNull("identity"));

            this.LogAccessDenied(identity, resourceMessage, null);
        }

        /// <summary>
        /// <para>Loggue un accès refusé.</para>
        /// </summary>
        /// <param name="identity">The principal identity.</param>
        /// <param name="resourceMessage">The resource message.</param>
        /// <param name="cause">The cause.</param>
        public void LogAccessDenied(IIdentity identity, string resourceMessage, string cause)
        {
            Check.CheckIsNotNull(identity, () => Check.ThrowNull("identity"));

            // Without a cause, the shorter message format is used; null and empty are treated
            // alike.
            if (string.IsNullOrEmpty(cause))
            {
                // Unauthenticated identities are logged under the anonymous label rather than
                // their name, which may be empty.
                this.Log(LogLevel.Error, CbpMessageIDConstants.GetAccessDenied(resourceMessage, identity.IsAuthenticated ? identity.Name : CbpMessageIDConstants.Anonymous));
            }
            else
            {
                this.Log(LogLevel.Error, CbpMessageIDConstants.GetAccessDeniedReason(resourceMessage, identity.IsAuthenticated ? identity.Name : CbpMessageIDConstants.Anonymous, cause));
            }
        }

        /// <summary>
        /// <para>Loggue un accès accordé.</para>
        /// </summary>
        /// <param name="identity">The principal identity.</param>
        /// <param name="resourceMessage">The resource message.</param>
        public void LogAccessGranted(IIdentity identity, string resourceMessage)
        {
            Check.CheckIsNotNull(identity, () => Check.ThrowNull("identity"));

            this.Log(LogLevel.Information, CbpMessageIDConstants.GetAccessGranted(resourceMessage, identity.IsAuthenticated ? identity.Name : CbpMessageIDConstants.Anonymous));
        }
        
        /// <summary>
        /// Public wrapper that exposes the base Log to callers outside the hierarchy.
        /// </summary>
        public void Log(LogLevel level, string logMessage)
        {            
            base.Log(level, logMessage);
        }

        /// <summary>
        ///   <para>Indique si les logs seront générés pour le niveau de log <paramref name="logLevel" /> spécifié.</para>
        /// </summary>
        /// <param name="logLevel">Le niveau de log à vérifier.</param>
        /// <returns><c>True</c> si les logs seront bien produits, sinon <c>False</c>.</returns>
        public bool ShouldLog(LogLevel logLevel)
        {
            // Public wrapper that lets callers test the level before building costly messages.
            return base.ShouldLog(logLevel);
        }
    }
}
