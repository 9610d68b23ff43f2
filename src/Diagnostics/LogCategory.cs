using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Ixriren.Framework.Diagnostics
{
    /// <summary>
    /// The class represents a log category
    /// </summary>
    [LogCategory]
    public abstract class LogCategory : ILogCategory
    {
        /// <summary>
        /// The field represents the category log source
        /// </summary>
        private ILogSource _logSource;

        /// <summary>
        /// The field represents whether the category should be logged
        /// </summary>
        private bool _shouldLogCategory;

        #region Constructors
        /// <summary>
        /// A null or empty code is rejected, because the code is used to switch the category on or
        /// off and to tag every entry.
        /// </summary>
        protected LogCategory(string categoryCode)
        {
            Check.CheckIsNotNullOrEmpty(categoryCode, () => { throw CommonException.Create_EmptyCategoryCode(); });
            this.CategoryCode = categoryCode;
        }
        #endregion Constructors

        #region Public Properties
        /// <summary>
        /// The property returns the category name (format)
        /// </summary>
        public abstract string Category
        {
            get;
        }

        /// <summary>
        /// The property returns the category code
        /// </summary>
        public string CategoryCode
        {
            get;
            private set;
        }
        #endregion

        #region Internal Properties
        /// <summary>
        /// Gets or sets the source for the log.
        /// </summary>
        /// <value>
        /// The source of the log.
        /// </value>
        internal ILogSource LogSource
        {
            // Reading the source before it is set throws instead of failing later with a null
            // reference.
            private get
            {
                if(this._logSource == null)
                {
                    throw CommonException.Create_NullLogCategorySource(this.CategoryCode);
                }

                return this._logSource;
            }
            set
            {
                this._logSource = value;
                // The value must not be null: ShouldLogCategory is called on it straight away.
                this._shouldLogCategory = this._logSource.ShouldLogCategory(this.CategoryCode);
            }
        }
        #endregion

        #region Protected Methods
        /// <summary>
        /// The method represents a routine to trace whether a log content should be logged
        /// </summary>
        protected bool ShouldLog(LogLevel? logLevel)
        {
            // The category flag is checked first, so a switched-off category never asks the source
            // about levels. A null level always gives false.
            return this._shouldLogCategory && (logLevel.HasValue && this.LogSource.ShouldLog(logLevel.Value));
        }

        /// <summary>
        /// The method represents a routine to write a log content
        /// </summary>
        protected virtual void Log(LogLevel? level, string message)
        {
            // A null level means "do not log", so nothing is written and no source is needed.
            if(!level.HasValue)
            {
                return;
            }

            this.LogSource.Log(level.Value, this.CategoryCode, message);
        }
        #endregion
    }

    /// <summary>
    /// The class represents an attribute to track the log category
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class LogCategoryAttribute : InheritedExportAttribute
    {
        /// <summary>
        /// Marks every class derived from LogCategory as a MEF export under the LogCategory
        /// contract.
        /// </summary>
        public LogCategoryAttribute()
            : base(typeof(LogCategory))
        {
        }
    }
}
