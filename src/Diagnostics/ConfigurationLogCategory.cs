/*
 * Logs configuration activity: which section path and type were used at Verbose level, and a
 * section's raw XML at Information level. Every message passes through the overridden Log, which
 * prefixes it with the module name and " - ". The delegate overloads check the level first and
 * call their delegates only when that level is on, so building the path, type or section costs
 * nothing when logging is off.
 */
using System;
using System.Configuration;
using System.Diagnostics.CodeAnalysis;

namespace Ixriren.Framework.Diagnostics
{
    public class ConfigurationLogCategory : LogCategory
    {
        private const string CONFIGURATION_CATEGORY = "Configuration";

        private const string SEPARATOR = " - ";

        private const string PARAMETER_BEGIN = "<";

        private const string PARAMETER_END = ">";
        
        private string _moduleName;

        public ConfigurationLogCategory()
            : base(CONFIGURATION_CATEGORY)
        {
        }

        public override string Category
        {
            get { return CbpMessageIDConstants.ConfigurationLogCategory; }
        }

        public string ModuleName
        {
            // An unset module name shows as the unknown text in angle brackets, "<" + Unknown +
            // ">", so the prefix is never empty.
            get { return _moduleName ?? PARAMETER_BEGIN + CbpMessageIDConstants.Unknown + PARAMETER_END; }
            internal set { _moduleName = value; }
        }

        public bool ShouldLogSectionUsage
        {
            get { return this.ShouldLog(LogLevel.Verbose); }
        }

        public bool ShouldLogSection
        {
            get { return this.ShouldLog(LogLevel.Information); }
        }

        public void LogSectionUsage(string sectionPath, Type sectionType)
        {
            this.Log(LogLevel.Verbose, CbpMessageIDConstants.GetConfigurationSectionUsage(sectionPath, sectionType));
        }

        public void LogSectionUsage(Func<string> sectionPath, Func<Type> sectionType)
        {
            Check.ArgumentNotNull(sectionPath, "sectionPath");
            Check.ArgumentNotNull(sectionType, "sectionType");

            if (this.ShouldLogSectionUsage)
            {
                this.LogSectionUsage(sectionPath(), sectionType());
            }
        }

        public void LogSection(ConfigurationSection section)
        {
            Check.ArgumentNotNull(section, "section");

            // The logged XML is the section's raw XML as returned by SectionInformation.GetRawXml.
            this.Log(LogLevel.Information, CbpMessageIDConstants.GetConfigurationSection(section.SectionInformation.SectionName, section.SectionInformation != null ? section.SectionInformation.GetRawXml() : null));
        }

        public void LogSection(Func<ConfigurationSection> section)
        {
            Check.ArgumentNotNull(section, "section");
            if (this.ShouldLogSection)
            {
                this.LogSection(section());
            }
        }
        
        [SuppressMessage("Microsoft.Globalization", "CA1303:Do not pass literals as localized parameters", MessageId = "Ixriren.Framework.Diagnostics.LogCategory.Log(System.Nullable<Ixriren.Framework.Diagnostics.LogLevel>,System.String)", Justification = "C'est du log !")]
        protected override void Log(LogLevel? level, string message)
        {
            // A null level writes nothing at all.
            if (level != null)
            {
                // Example: module "Billing" and message "m" are written as "Billing - m".
                base.Log(level, string.Join(SEPARATOR, this.ModuleName, message));
            }
        }
    }
}
