/*
 * Adds a named scope to a log category. An enter line is written when the scope opens and an exit
 * line on Dispose, and every message written through Log gets a scope-name prefix. The name comes
 * from a function set after construction and is evaluated lazily on first use.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace Ixriren.Framework.Diagnostics
{
    /// <summary>
    /// Représente une catégorie de log avec des informations de scope
    /// </summary>
    public abstract class LogCategoryWithScope : LogCategory, IDisposable
    {
        #region Constants
        private const string SEPARATOR = " - ";

        private const string PARAMETER_BEGIN = "<";
        private const string PARAMETER_END = ">";
        #endregion

        private string _scopeName;

        #region Constructors
        /// <summary>
        /// Initialise une nouvelle instance de la classe <see cref="LogCategoryWithScope"/>
        /// </summary>
        protected LogCategoryWithScope(string categoryCode, LogLevel? scopeLogLevel)
            : base(categoryCode)
        {
            this.ScopeLogLevel = scopeLogLevel;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Récupère le nom du scope
        /// </summary>
        public string ScopeName
        {
            get
            {
                // The function is called only while no non-null name is cached, so a function that
                // returns null is called again on every read.
                if(this._scopeName == null && this.ScopeNameFunction != null)
                {
                    this._scopeName = this.ScopeNameFunction();
                }

                // An unresolved name shows as the unknown text wrapped in angle brackets.
                return this._scopeName == null ? PARAMETER_BEGIN + CbpMessageIDConstants.Unknown + PARAMETER_END : this._scopeName;
            }
        }
        #endregion

        #region Internal Properties
        /// <summary>
        /// Défini une fonction pour modifier le nom du scope après sa création
        /// </summary>
        internal Func<string> ScopeNameFunction { private get; set; }

        protected LogLevel? ScopeLogLevel { get; private set; }
        #endregion

        #region Protected Properties
        protected virtual string EnterMessage
        {
            get { return CbpMessageIDConstants.EnterCategoryWithScope; }
        }

        protected virtual string ExitMessage
        {
            get { return CbpMessageIDConstants.ExitCategoryWithScope; }
        }

        protected virtual string ScopeMessage
        {
            get { return this.ScopeName; }
        }
        #endregion

        #region Internal Methods
        internal virtual void LogEnter()
        {
            if (this.ShouldLog(this.ScopeLogLevel))
            {
                // Reading Value is valid because ShouldLog is false whenever ScopeLogLevel is
                // null.
                this.Log(this.ScopeLogLevel.Value, EnterMessage);
            }
        }
        #endregion

        #region Protected Methods
        [SuppressMessage("Microsoft.Globalization", "CA1303:Do not pass literals as localized parameters", MessageId = "Ixriren.Framework.Diagnostics.LogCategory.Log(System.Nullable<Ixriren.Framework.Diagnostics.LogLevel>,System.String)", Justification = "C'est du log !")]
        protected override void Log(LogLevel? level, string message)
        {
            if(!level.HasValue)
            {
                return;
            }

            // Every message becomes ScopeMessage, " - ", then the text: scope "Import" with "Done"
            // gives "Import - Done". Overriding ScopeMessage changes the prefix for all lines.
            base.Log(level, string.Join(SEPARATOR, this.ScopeMessage, message));
        }
        #endregion

        #region Public Methods
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Nothing records that disposal happened, so each call to Dispose writes another exit line
        /// when the level is enabled.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if(this.ShouldLog(this.ScopeLogLevel))
            {
                this.Log(this.ScopeLogLevel.Value, this.ExitMessage);
            }
        }
        #endregion
    }
}
