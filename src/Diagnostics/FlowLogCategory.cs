/*
 * Extends the scoped log category with flow tracing: step and step-detail lines, input and output
 * parameter lists, and exception reports. Each line goes through the scope-prefixing Log of
 * LogCategoryWithScope, so it reads as the scope name, " - ", then the body. Two levels drive it.
 * The scope level from the base class gates steps. The details level gates step details and
 * parameters, and also decides whether a business exception is written in full. The Should*
 * properties combine a level with the category and source filters of LogCategory.ShouldLog, while
 * the Log* methods only check that the level is set; the flow extensions test the matching
 * property first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics.CodeAnalysis;

namespace Ixriren.Framework.Diagnostics
{
    /// <summary>
    /// Représente une catégorie de log destinée à tracer le déroulement d'un flux
    /// </summary>
    public abstract class FlowLogCategory : LogCategoryWithScope
    {
        #region Constants
        /// <summary>
        /// SEPARATOR joins scope, message and detail parts, and also the items of a nested
        /// collection. PARAMETERS_SEPARATOR joins top-level parameters, so "&lt;1&gt; /
        /// &lt;&lt;a&gt; - &lt;b&gt;&gt;" shows two parameters, the second a collection.
        /// </summary>
        private const string SEPARATOR = " - ";
        private const string PARAMETERS_SEPARATOR = " / ";

        /// <summary>
        /// Every formatted value is wrapped in these markers, and a null value is written as
        /// PARAMETER_NULL between them, giving "&lt;(null)&gt;".
        /// </summary>
        private const string PARAMETER_BEGIN = "<";
        private const string PARAMETER_END = ">";
        private const string PARAMETER_NULL = "(null)";
        #endregion

        #region Constructors
        /// <summary>
        /// Initialise une nouvelle instance de la classe <see cref="FlowLogCategory"/>
        /// </summary>
        protected FlowLogCategory(string categoryCode, LogLevel? scopeLogLevel, LogLevel? detailsLogLevel)
            : base(categoryCode, scopeLogLevel)
        {
            // A null details level turns off step details, parameter logging and the full-text
            // case for business exceptions, since both ShouldLog and the Log* guards require a
            // value.
            this.DetailsLogLevel = detailsLogLevel;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Détermine si la step doit être loggée
        /// </summary>
        public bool ShouldLogStep
        {
            // False when the category is disabled for the source, when no scope level was given,
            // or when the source filters that level out.
            get { return this.ShouldLog(this.ScopeLogLevel); }
        }

        /// <summary>
        /// Détermine si le step detail doit être loggé
        /// </summary>
        public bool ShouldLogStepDetail
        {
            get { return this.ShouldLog(this.DetailsLogLevel); }
        }

        /// <summary>
        /// Détermine si un niveau de log doit être tracé
        /// </summary>
        public bool ShouldLog(LogLevel logLevel)
        {
            // Wrapping the value in a nullable makes the call bind to the protected
            // LogCategory.ShouldLog(LogLevel?) instead of recursing into this overload.
            return this.ShouldLog(new LogLevel?(logLevel));
        }

        /// <summary>
        /// Récupère le niveau de log utilisé pour les détails
        /// </summary>
        protected virtual LogLevel? DetailsLogLevel { get; private set; }

        /// <summary>
        /// cast object enumeration to string
        /// </summary>
        protected virtual string InputParametersMessage
        {
            get { return CbpMessageIDConstants.InputParameters; }
        }

        /// <summary>
        /// cast object enumeration to string
        /// </summary>
        protected virtual string OutputParametersMessage
        {
            get { return CbpMessageIDConstants.OutputParameters; }
        }

        /// <summary>
        /// cast object enumeration to string
        /// </summary>
        protected virtual LogLevel? ExceptionLogLevel
        {
            // A subclass can return null here to suppress exception logging: LogException then
            // returns at once and ShouldLogException is false.
            get { return LogLevel.Error; }
        }

        /// <summary>
        /// cast object enumeration to string
        /// </summary>
        protected virtual string ExceptionMessage
        {
            get { return CbpMessageIDConstants.Exception; }
        }
        #endregion

        #region Internal Properties
        internal bool ShouldLogInputParameters
        {
            // Input and output parameter switches both test DetailsLogLevel, so they always equal
            // ShouldLogStepDetail.
            get { return this.ShouldLog(this.DetailsLogLevel); }
        }

        internal bool ShouldLogOutputParameters
        {
            get { return this.ShouldLog(this.DetailsLogLevel); }
        }

        internal bool ShouldLogException
        {
            get { return this.ShouldLog(this.ExceptionLogLevel); }
        }
        #endregion

        #region Public Methods
        #region Log Methods
        [SuppressMessage("Microsoft.Globalization", "CA1303:Do not pass literals as localized parameters", MessageId = "Ixriren.Framework.Diagnostics.FlowLogCategory.Log(Ixriren.Framework.Diagnostics.LogLevel,System.String)", Justification = "C'est du log !")]
        public void LogStep(string step)
        {
            // Only a missing scope level stops the write here; category and source filtering are
            // reported by ShouldLogStep, not applied by this method.
            if(!this.ScopeLogLevel.HasValue)
            {
                return;
            }

            // Joining a single element yields the step message unchanged. The public Log below
            // hands it to the scope-prefixing base, giving "scope - step message".
            this.Log(this.ScopeLogLevel.Value, string.Join(SEPARATOR, this.GetStepMessage(step)));
        }

        [SuppressMessage("Microsoft.Globalization", "CA1303:Do not pass literals as localized parameters", MessageId = "Ixriren.Framework.Diagnostics.FlowLogCategory.Log(Ixriren.Framework.Diagnostics.LogLevel,System.String)", Justification = "C'est du log!")]
        public void LogStepDetail(string step, string stepMessage)
        {
            if(!this.DetailsLogLevel.HasValue)
            {
                return;
            }

            // Produces "scope - step message - detail", with the scope part added by
            // LogCategoryWithScope.Log.
            this.Log(this.DetailsLogLevel.Value, string.Join(SEPARATOR, this.GetStepMessage(step), stepMessage));
        }

        public void Log(LogLevel level, string logMessage)
        {
            // Exposes the protected write path. The base call adds the scope prefix and forwards
            // level, category code and text to the log source without consulting ShouldLog.
            base.Log(level, logMessage);
        }
        #endregion
        #endregion

        #region Internals Methods 
        #region Log Methods
        [SuppressMessage("Microsoft.Globalization", "CA1303:Do not pass literals as localized parameters", MessageId = "Ixriren.Framework.Diagnostics.FlowLogCategory.Log(Ixriren.Framework.Diagnostics.LogLevel,System.String)", Justification = "C'est du log !")]
        internal void LogInputParameters(params object[] parameters)
        {
            if(!this.DetailsLogLevel.HasValue)
            {
                return;
            }

            // LogFlow passes one IEnumerable<object> here, which params wraps as a single element,
            // so the values appear as one nested group such as "<<a> - <b>>".
            this.LogParameters(this.InputParametersMessage, parameters);
        }

        [SuppressMessage("Microsoft.Globalization", "CA1303:Do not pass literals as localized parameters", MessageId = "Ixriren.Framework.Diagnostics.FlowLogCategory.Log(Ixriren.Framework.Diagnostics.LogLevel,System.String)", Justification = "C'est du log !")]
        internal void LogOutputParameters(params object[] parameters)
        {
            if(!this.DetailsLogLevel.HasValue)
            {
                return;
            }

            this.LogParameters(this.OutputParametersMessage, parameters);
        }

        [SuppressMessage("Microsoft.Globalization", "CA1303:Do not pass literals as localized parameters", MessageId = "Ixriren.Framework.Diagnostics.FlowLogCategory.Log(Ixriren.Framework.Diagnostics.LogLevel,System.String)", Justification = "C'est du log !")]
        internal void LogException(Exception exception)
        {
            if(!this.ExceptionLogLevel.HasValue)
            {
                return;
            }

            // On ne trace pas la stack que pour les BusinessExceptions sauf si on est en mode Debug/Trace
            bool isBusinessException = exception is BusinessException;
            // With DetailsLogLevel set and enabled, a BusinessException is written in full like
            // any other exception. Otherwise only its message chain follows ExceptionMessage and
            // the separator, such as "... - Outer (Inner)".
            this.Log(
                this.ExceptionLogLevel.Value,
                string.Join(SEPARATOR, this.ExceptionMessage, !isBusinessException || this.ShouldLog(this.DetailsLogLevel) ? FlowLogCategory.ExceptionToString(exception) : FlowLogCategory.ExceptionToMessage(exception)));
        }

        [SuppressMessage("Microsoft.Globalization", "CA1303:Do not pass literals as localized parameters", MessageId = "Ixriren.Framework.Diagnostics.FlowLogCategory.Log(Ixriren.Framework.Diagnostics.LogLevel,System.String)", Justification = "Separator is '-', it doesn't need to be localized.")]
        private void LogParameters(string message, object[] parameters)
        {
            // Only IEnumerable<object> values are expanded, and only one level deep. A string
            // (IEnumerable<char>) or a List<int> is not covariant to it, so it is written through
            // ToString. Example: [5, null, new object[] { "a", null }] gives "<5> / <(null)> /
            // <<a> - <(null)>>".
            var parametersMessages = parameters.Select(p =>
            {
                var subParameters = p as IEnumerable<object>;
                return PARAMETER_BEGIN + (subParameters == null ? p ?? PARAMETER_NULL : FlowLogCategory.EnumerableToString(subParameters)) + PARAMETER_END;
            });

            // Reading Value is valid here because both callers return early when DetailsLogLevel
            // is null.
            this.Log(this.DetailsLogLevel.Value, string.Join(SEPARATOR, message, string.Join(PARAMETERS_SEPARATOR, parametersMessages)));
        }

        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "Step", Justification = "Mot réservé ! dans quel langage ?")]
        protected virtual string GetStepMessage(string step)
        {
            // Subclasses can override this to render the step name differently; the default
            // delegates to CbpMessageIDConstants.GetStep.
            return CbpMessageIDConstants.GetStep(step);
        }
        #endregion

        #region Private Methods
        private static string ExceptionToMessage(Exception exception)
        {
            // Follows InnerException recursively and nests each inner message in parentheses:
            // outer "A", inner "B", innermost "C" gives "A (B (C))".
            return exception.InnerException == null ? exception.Message : exception.Message + " (" + FlowLogCategory.ExceptionToMessage(exception.InnerException) + ")";
        }

        private static string ExceptionToString(Exception exception)
        {
            // CbpException text is returned as ToString gives it. Other exceptions get each Data
            // entry appended after ToString, one per line, as "key: value".
            if(exception is CbpException) return exception.ToString();

            string result = exception.ToString();
            foreach(DictionaryEntry dictionaryEntry in exception.Data.OfType<DictionaryEntry>())
            {
                result += Environment.NewLine + dictionaryEntry.Key.ToString() + ": " + dictionaryEntry.Value;
            }
            return result;
        }

        private static string EnumerableToString(IEnumerable<object> subParameters)
        {
            // Items are not expanded further, so a collection nested inside the collection is
            // written through its ToString.
            return string.Join(SEPARATOR, subParameters.Select(sp => PARAMETER_BEGIN + (sp ?? PARAMETER_NULL) + PARAMETER_END));
        }
        #endregion
        #endregion
    }
}
