/*
 * Discovers service factories by scanning a directory for assembly files and loading each one in
 * the reflection-only context. It keeps concrete classes that carry the service factory attribute,
 * implement the factory interface and have a parameterless constructor. The constructor fixes the
 * directory and the file filters once. Each call to GetServiceDescriptions wraps the scan in an
 * application-flow log and attaches a reflection-only resolve handler for its duration, so
 * dependencies of the scanned assemblies can be found. GetDescriptionsWithLog walks the filtered
 * files, logs and skips any file that fails to load or whose types cannot all be loaded, and turns
 * each matching type into a singleton description pointing back to this provider. It derives from
 * MarshalByRefObject so it can be used across app domain boundaries.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

using Ixriren.Framework.Diagnostics;
using Ixriren.Framework.IO;
using Ixriren.Framework.Services.Configuration;

namespace Ixriren.Framework.Services.Configurator
{
    [System.Diagnostics.DebuggerDisplay("ServicesPath={ServicesPath}, HeaderFilter={HeaderFilter}")]
    public class AppDomainServiceDescriptionProvider : MarshalByRefObject, IServiceDescriptionProvider
    {
        #region Constructors

        public AppDomainServiceDescriptionProvider(bool includeExecutables, string headerFilter)
            : this(null, includeExecutables, headerFilter)
        {
        }

        public AppDomainServiceDescriptionProvider(string servicesPath, bool includeExecutables, string headerFilter)
            : this(servicesPath, includeExecutables, headerFilter, null)
        { }

        public AppDomainServiceDescriptionProvider(string servicesPath, bool includeExecutables, string headerFilter, ILogSource logSource)
        {
            // A null or empty path means the current domain's base directory. A relative path is
            // resolved against that directory, so "Services" becomes BaseDirectory combined with
            // "Services", while a rooted path is kept as given.
            if (!String.IsNullOrEmpty(servicesPath))
            {
                if (Path.IsPathRooted(servicesPath))
                    ServicesPath = servicesPath;
                else
                    ServicesPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, servicesPath);
            }
            else
                ServicesPath = AppDomain.CurrentDomain.BaseDirectory;
            IncludeExecutables = includeExecutables;
            HeaderFilter = headerFilter;
            // A do-nothing log source replaces a missing one, so the rest of the class can call
            // LogSource without null checks.
            LogSource = logSource ?? new NullLogSource();
        }

        #endregion
        #region Properties

        public bool IncludeExecutables { get; private set; }
        public string HeaderFilter { get; private set; }
        public string ServicesPath { get; private set; }

        private IEnumerable<string> FilteredAssemblyFiles
        {
            get
            {
                // Matches DLLs whose names start with HeaderFilter; a null filter gives "*.dll",
                // that is every DLL. Two assemblies named by full path are dropped, and the
                // comparison ignores case so they are excluded whatever case the directory listing
                // returns.
                IEnumerable<string> fileList = Directory.GetFiles(ServicesPath, HeaderFilter + "*.dll")
                                                        .Except(new string[] { Path.Combine(ServicesPath, "Ixriren.Framework.Data.Oracle.dll"), Path.Combine(ServicesPath, "Ixriren.Erp.Data.Oracle.dll") }, StringComparer.OrdinalIgnoreCase);

                // Executables are added only when requested. Union also removes duplicate paths.
                if (IncludeExecutables)
                    fileList = fileList.Union(Directory.GetFiles(ServicesPath, HeaderFilter + "*.exe"));

                // Only files that FileHelper.IsAssembly accepts are kept. The directory is listed
                // again each time this property is read.
                return fileList.Where(f => FileHelper.IsAssembly(f));
            }
        }

        /// <summary>
        /// Source utilisée pour les logs d'exécution
        /// </summary>
        private ILogSource LogSource { get; set; }

        #endregion
        #region IServiceDescriptionProvider Members

        /// <summary>
        /// The resolve handler is attached before the scan and removed in finally, so it does not
        /// stay subscribed on the process-wide domain when the scan throws. The list built by the
        /// lambda is what LogApplicationFlow returns here.
        /// </summary>
        public IEnumerable<IApplicationServiceDescription> GetServiceDescriptions(IConfigurationService configurationService)
        {
            return LogSource.LogApplicationFlow(ServicesMessageConstants.ServicesDiscovery, (applicationFlowLog =>
            {
                // Reflection-only loading does not resolve references on its own. Without this
                // handler, GetTypes on an assembly that references another one could fail.
                AppDomain.CurrentDomain.ReflectionOnlyAssemblyResolve += this.CurrentDomain_ReflectionOnlyAssemblyResolve;
                try
                {
                    return GetDescriptionsWithLog(applicationFlowLog);
                }
                finally
                {
                    AppDomain.CurrentDomain.ReflectionOnlyAssemblyResolve -= this.CurrentDomain_ReflectionOnlyAssemblyResolve;
                }
            }));
        }

        /// <summary>
        /// Failures are handled per file, so one assembly that cannot be loaded does not stop
        /// discovery in the others.
        /// </summary>
        private List<IApplicationServiceDescription> GetDescriptionsWithLog(ApplicationFlowLogCategory applicationFlowLog)
        {
            List<IApplicationServiceDescription> result = new List<IApplicationServiceDescription>();

            foreach (string fileName in FilteredAssemblyFiles)
            {
                if (applicationFlowLog.ShouldLogStepDetail)
                    applicationFlowLog.LogStepDetail(ServicesMessageConstants.LoadAssembly, fileName);

                // Stays null when the load throws. The null check below then skips the file after
                // the warning has been logged.
                Assembly assembly = null;
                ExceptionHelper.TryCatch(() =>
                {
                    assembly = Assembly.ReflectionOnlyLoadFrom(fileName);
                },
                ex =>
                {
                    if (applicationFlowLog.ShouldLog(LogLevel.Warning))
                        applicationFlowLog.Log(LogLevel.Warning, ServicesMessageConstants.GetAssemblyServiceDiscoveryFailure(fileName, ex));
                });

                if (assembly != null)
                {
                    try
                    {
                        if (applicationFlowLog.ShouldLogStepDetail)
                            applicationFlowLog.LogStepDetail(ServicesMessageConstants.LoadAssemblyTypes, fileName);
                        // A type qualifies only if all five tests pass, and && stops at the first
                        // failing test. Each match becomes a description registered under the
                        // interface name taken from the helper, with its assembly-qualified name
                        // as the implementation, singleton hosting, this provider as its source,
                        // and its subcontracts.
                        ApplicationServiceDescription[] services = assembly.GetTypes().Where(t => ((HubConfiguratorHelper.HasServiceFactoryAttribute(t, applicationFlowLog)) && (HubConfiguratorHelper.ImplementsIServiceFactoryInterface(t)) && (t.IsClass) && (!t.IsAbstract) && (HubConfiguratorHelper.HasParameterLessConstructor(t)))).Select(sf => new ApplicationServiceDescription(
                                                                                                                                                                                                                                               HubConfiguratorHelper.GetInterfaceNameOf(sf),
                                                                                                                                                                                                                                               sf.AssemblyQualifiedName,
                                                                                                                                                                                                                                               HubConfiguratorHelper.GetIsAutoStart(sf),
                                                                                                                                                                                                                                               ServiceHostingMode.Singleton,
                                                                                                                                                                                                                                               this,
                                                                                                                                                                                                                                               HubConfiguratorHelper.GetSubcontractsFromServiceFactory(sf, applicationFlowLog)
                                                                                                                                                                                                                                           )).ToArray();

                        // The level is checked once before the loop, so no messages are built when
                        // information logging is off.
                        if (applicationFlowLog.ShouldLog(LogLevel.Information))
                            foreach (ApplicationServiceDescription service in services)
                                applicationFlowLog.Log(LogLevel.Information, ServicesMessageConstants.GetDiscoveredService(service.RegisterAs, service.ImplementationAsString));

                        result.AddRange(services);
                    }
                    catch (ReflectionTypeLoadException ex)
                    {
                        // GetTypes throws ReflectionTypeLoadException when some types cannot be
                        // loaded, and the whole assembly is then skipped, not just the failing
                        // types. The loader messages are logged at verbose level, but only inside
                        // the warning check. Other exceptions from this block are not caught here.
                        if (applicationFlowLog.ShouldLog(LogLevel.Warning))
                        {
                            applicationFlowLog.Log(LogLevel.Warning, ServicesMessageConstants.GetAssemblyServiceDiscoveryFailure(fileName, ex.Message));
                            if (applicationFlowLog.ShouldLog(LogLevel.Verbose))
                                foreach (Exception exLoad in ex.LoaderExceptions)
                                    applicationFlowLog.Log(LogLevel.Verbose, ServicesMessageConstants.GetAssemblyTypeLoadFailure(exLoad.Message));
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Applies the domain's binding policy to the requested assembly name, then loads the
        /// resulting name in the reflection-only context.
        /// </summary>
        private Assembly CurrentDomain_ReflectionOnlyAssemblyResolve(object sender, ResolveEventArgs args)
        {
            return Assembly.ReflectionOnlyLoad(AppDomain.CurrentDomain.ApplyPolicy(args.Name));
        }

        #endregion
        #region NullLogSource

        /// <summary>
        /// Null-object log source: every ShouldLog query returns false and the Log methods do
        /// nothing, so nothing is written when the constructor was given no source.
        /// </summary>
        private class NullLogSource : ILogSource
        {
            #region ILogSource Members

            public string Code
            {
                get { return string.Empty; }
            }

            public string Name
            {
                get { return string.Empty; }
            }

            public bool ShouldLogError
            {
                get { return false; }
            }

            public bool ShouldLogWarning
            {
                get { return false; }
            }

            public bool ShouldLogInformation
            {
                get { return false; }
            }

            public bool ShouldLogVerbose
            {
                get { return false; }
            }

            public bool ShouldLog(LogLevel level)
            {
                return false;
            }

            public bool ShouldLogCategory(string categoryCode)
            {
                return false;
            }

            public void Log(LogLevel level, string category, string logMessage)
            {
            }

            public void LogFormat(LogLevel level, string categoryCode, string logMessageFormat, params object[] args)
            {
            }

            #endregion
        }

        #endregion
    }
}
