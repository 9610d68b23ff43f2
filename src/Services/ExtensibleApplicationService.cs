/*
 * Extends the configurable service so that, on start, it reads a factory type name from its
 * section, loads and instantiates that factory, and stores the extension it creates. An empty
 * factory name leaves no extension. A type that cannot be loaded, or that does not implement
 * IApplicationServiceExtensionFactory<TExtension>, produces a warning, when warnings are enabled,
 * and also leaves Extension at its default. Monitoring reports the runtime type of the loaded
 * extension.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics.CodeAnalysis;
using Ixriren.Framework.Configuration;
using Ixriren.Framework.Diagnostics;
using Ixriren.Framework.Services.Configuration;

namespace Ixriren.Framework.Services
{
    /// <summary>
    /// Base class for an application service that can be extended thanks to an extension factory.
    /// </summary>
    /// <typeparam name="TExtension">Type d'extension de l'objet</typeparam>
    /// <typeparam name="TConfigurationSection">Type de la configuration de l'extension</typeparam>
    [ServiceDependency(typeof(IConfigurationService))]
    public abstract class ExtensibleApplicationService<TExtension, TConfigurationSection> : ConfigurableApplicationService<TConfigurationSection>
        where TConfigurationSection : ExtensionConfigurationSection, new()
    {
        [SuppressMessage("Microsoft.Performance", "CA1802:UseLiteralsWhereAppropriate", Justification = "Since the assembly is being obfuscated, this performance warning is invalid")]
        internal static readonly string MONITORABLE_EXTENSION = "Extension";

        /// <summary>
        /// Constructor
        /// </summary>
        protected ExtensibleApplicationService(string logSourceName, string extensionConfigurationSection)
            : base(logSourceName, extensionConfigurationSection)
        {
        }

        /// <summary>
        /// Constructor (log source reference version)
        /// </summary>
        protected ExtensibleApplicationService(ILogSourceReference logSourceReference, string extensionConfigurationSection)
            : base(logSourceReference, extensionConfigurationSection)
        {
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Validated through base implementation.")]
        protected override void OnStart()
        {
            // The base start must run first: it logs the section usage. Start has already set the
            // hub that Configuration and the factory call need.
            base.OnStart();

            LoadExtension();
        }

        /// <summary>
        /// Gets the loaded extension
        /// </summary>
        protected TExtension Extension
        {
            get;
            // Only LoadExtension assigns this. If no extension loads, it keeps its default (null
            // for reference types).
            private set;
        }

        /// <summary>
        /// Method loading and instantiating the extension in <see cref="Extension"/>
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Design to no longer bubble up exceptions. A warning is logged instead")]
        private void LoadExtension()
        {
            // This read triggers the lazy section load if nothing has loaded it yet.
            string extensionFactory = Configuration.Factory;

            // A null or empty factory name means no extension, and nothing is logged.
            if (!String.IsNullOrEmpty(extensionFactory))
            {
                Type factoryType = null;
                Exception loadingException = null;
                // Load failures of the four listed exception types are captured into
                // loadingException instead of being thrown from start.
                ExceptionHelper.TryCatch<System.IO.FileNotFoundException, System.IO.FileLoadException, TypeLoadException, BadImageFormatException>(
                    () =>
                    {
                        // throwOnError is true, so an unresolvable name raises an exception
                        // instead of returning null. That is why factoryType is non-null when no
                        // exception was captured.
                        factoryType = Type.GetType(extensionFactory, true);
                    },
                    exception =>
                    {
                        loadingException = exception;
                    });

                if (loadingException != null)
                {
                    if (Log.ShouldLogWarning)
                    {
                        Log.LogFormat(LogLevel.Warning, LogCategory,
                                      ServicesMessageConstants.GetUnknownExtensionFactoryType(extensionFactory, GetType(), loadingException));
                    }
                    // The method returns whether or not the warning was logged, so a bad factory
                    // name never stops the service from starting.
                    return;
                }

                // Activator.CreateInstance needs a public parameterless constructor. The as-cast
                // yields null when the type does not implement the expected factory interface, and
                // that null is handled just below.
                var extensionFactoryInstance = Activator.CreateInstance(factoryType) as IApplicationServiceExtensionFactory<TExtension>;

                if (extensionFactoryInstance == null)
                {
                    if (Log.ShouldLogWarning)
                    {
                        Log.LogFormat(LogLevel.Warning, LogCategory,
                                      ServicesMessageConstants.GetExtensionFactoryInvalidInterface(extensionFactory, GetType(),
                                                                                                   typeof(IApplicationServiceExtensionFactory<TExtension>)));
                    }

                    return;
                }

                // The factory receives the hub the service runs in.
                Extension = extensionFactoryInstance.CreateExtension(CurrentHub);
            }
        }

        #region Monitoring
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        protected override void GetMonitorableAttributes(IDictionary<string, Type> monitorableAttributes)
        {
            base.GetMonitorableAttributes(monitorableAttributes);

            monitorableAttributes.Add(MONITORABLE_EXTENSION, typeof(Type));
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        protected override void OnStartMonitoring(IDictionary<string, Func<object>> monitorableFunc)
        {
            base.OnStartMonitoring(monitorableFunc);
            // This reports the extension's runtime type, which can be a subtype of TExtension, or
            // null when no extension was loaded.
            monitorableFunc.Add(MONITORABLE_EXTENSION, () => Extension == null ? null : Extension.GetType());
        }
        #endregion
    }
}
