/*
 * Reports the framework's version and health and exposes version values to monitoring. The
 * executing assembly's version is the reference version. LoadedFrameworkAssemblies selects each
 * assembly in the current AppDomain whose public key token matches the executing assembly's token.
 * Health calls CheckVersions, which fails when a selected assembly has a different version that
 * the policy provider does not account for. GetMonitorableAttributes declares names and types, and
 * OnStartMonitoring registers getters under those same names, so both must format the names
 * identically.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Ixriren.Framework.Common;
using Ixriren.Framework.Diagnostics;
using Ixriren.Framework.Services.Monitoring;

namespace Ixriren.Framework.Services
{
    /// <summary>
    /// Defines a class to handle Framework Status file
    /// </summary>
    internal class FrameworkStatusService : ConfigurableApplicationService<FrameworkConfigurationSection>, IFrameworkStatusService
    {
        /// <summary>
        /// The name of the monitorable FrameworkConfigurationSection.Version.
        /// </summary>
        private const string MONITORABLE_CEGIDNET_VERSION = "IxrirenFrameworkVersion";

        /// <summary>
        /// The name of the monitorable Framework Configuration File Version.
        /// </summary>
        private const string MONITORABLE_CEGIDCONFIGURATION_VERSION = "IxrirenConfigurationVersion";

        /// <summary>
        /// The name of the monitorable assemblies.
        /// </summary>
        private const string MONITORABLE_ASSEMBLY_VERSION = "IxrirenFrameworkAssembly({0})";

        /// <summary>
        /// Maps an assembly display name to the name that binding policy yields; CheckVersions
        /// relies on it to accept redirected assemblies.
        /// </summary>
        private Func<string, string> _appDomainApplyPolicyProvider = AppDomain.CurrentDomain.ApplyPolicy;

        /// <summary>
        /// Initializes a new instance of the <see cref="FrameworkStatusService"/> class.
        /// </summary>
        public FrameworkStatusService()
            : base(ServicesLogSourceReference.Instance, FrameworkConfigurationSection.SECTION_URI)
        {

        }

        public Version FrameworkVersion
        {
            get { return Assembly.GetExecutingAssembly().GetName().Version; }
        }

        #region IApplicationService Members

        protected override Ixriren.Framework.Services.Monitoring.IFeatureHealth Health
        {
            get
            {
                string comment;

                FeatureHealthStatus featureHealthStatus = CheckVersions(out comment);

                // Indexing [0] takes the first AssemblyProductAttribute of the executing assembly
                // and throws if the assembly declares none.
                return new FeatureHealth((Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyProductAttribute), false)[0] as AssemblyProductAttribute).Product, comment, featureHealthStatus);
            }
        }

        #endregion

        #region ConfigurableApplicationService Overrides

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Argument is validated through the base call")]
        protected override void GetMonitorableAttributes(IDictionary<string, Type> monitorableAttributes)
        {
            base.GetMonitorableAttributes(monitorableAttributes);

            monitorableAttributes.Add(MONITORABLE_CEGIDNET_VERSION, typeof(Version));
            monitorableAttributes.Add(MONITORABLE_CEGIDCONFIGURATION_VERSION, typeof(Version));

            // One attribute per loaded framework assembly, named like
            // "IxrirenFrameworkAssembly(Name)"; only assemblies loaded when this runs are listed.
            foreach (AssemblyName item in LoadedFrameworkAssemblies)
            {
                monitorableAttributes.Add(string.Format(CultureInfo.InvariantCulture, MONITORABLE_ASSEMBLY_VERSION, item.Name), typeof(Version));
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Argument is validated through the base call")]
        protected override void OnStartMonitoring(IDictionary<string, Func<object>> monitorableFunc)
        {
            base.OnStartMonitoring(monitorableFunc);

            monitorableFunc.Add(MONITORABLE_CEGIDNET_VERSION, () => FrameworkVersion);
            // Parses the configured version string when the value is read; in the exception
            // handler a warning is logged only if that level is enabled, and null is returned as
            // the value.
            monitorableFunc.Add(MONITORABLE_CEGIDCONFIGURATION_VERSION, () => ExceptionHelper.TryCatch(() => new Version(Configuration.Version), exception =>
            {
                ApplicationFlowLogCategory category = Log.GetCategory<ApplicationFlowLogCategory>();

                if (category.ShouldLog(LogLevel.Warning))
                {
                    category.Log(LogLevel.Warning, ServicesMessageConstants.GetFrameworkVersionNotConfigured(Configuration.Version, exception.Message));
                }

                return null;
            }));
            foreach (AssemblyName item in LoadedFrameworkAssemblies)
            {
                // Copied into a local so that each closure keeps the full name of the assembly it
                // was registered for.
                string fullName = item.FullName;
                // Each read loads the assembly by full name again and reports the version of
                // whatever assembly that load resolves.
                monitorableFunc.Add(string.Format(CultureInfo.InvariantCulture, MONITORABLE_ASSEMBLY_VERSION, item.Name), () => AppDomain.CurrentDomain.Load(fullName).GetName().Version);
            }
        }
        #endregion

        private FeatureHealthStatus CheckVersions(out string versionsComment)
        {
            Version frameworkVersion = FrameworkVersion;

            // The first inconsistent assembly ends the check, so the comment never lists more than
            // that failure.
            foreach (AssemblyName currentAssembly in LoadedFrameworkAssemblies)
            {
                if (currentAssembly.Version != FrameworkVersion && currentAssembly.FullName != AppDomainApplyPolicyProvider(currentAssembly.FullName.Replace(currentAssembly.Version.ToString(), FrameworkVersion.ToString())))
                {
                    versionsComment = ServicesMessageConstants.GetInconsistentAssemblyVersion(FrameworkVersion);
                    return FeatureHealthStatus.Failed;
                }
            }

            versionsComment = frameworkVersion.ToString();
            return FeatureHealthStatus.Success;
        }

        private IEnumerable<AssemblyName> LoadedFrameworkAssemblies
        {
            get
            {
                // The query is deferred, so every enumeration rescans the assemblies loaded at
                // that moment and orders them by simple name.
                return from a in AppDomain.CurrentDomain.GetAssemblies()
                       select a.GetName() into an
                       orderby an.Name
                       where ArrayHelper.AreEqual(an.GetPublicKeyToken(), Assembly.GetExecutingAssembly().GetName().GetPublicKeyToken())
                       select an;
            }
        }

        // Provided for unit testing purposes
        internal Func<string, string> AppDomainApplyPolicyProvider
        {
            get { return _appDomainApplyPolicyProvider; }
            set
            {
                // Assigning null restores AppDomain.ApplyPolicy, so the field is never left null.
                if (value == null)
                {
                    _appDomainApplyPolicyProvider = AppDomain.CurrentDomain.ApplyPolicy;
                }
                else
                {
                    _appDomainApplyPolicyProvider = value;
                }
            }
        }
    }
}
