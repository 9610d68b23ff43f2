/*
 * Resolves log sources by code and builds the trace listeners they write to, all from the log
 * configuration section. OnStart creates the root source from the configuration element carrying
 * the root code. GetLogSource then builds every other source on first request, hands it that root,
 * and caches it by code. Listeners come from GetOrCreateListener, either by reflection from a
 * configured type name or by name from another configured element or Trace.Listeners; each is
 * cached under its name so later requests reuse one instance. Health and the monitoring hooks read
 * the same configuration and listener cache, and OnStop clears both caches.
 */
namespace Ixriren.Framework.Services.Log
{
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Configuration;
    using System.Diagnostics;
    using System.Globalization;
    using System.IO;
    using System.Linq;

    using Ixriren.Framework.Diagnostics;
    using Ixriren.Framework.Services.Configuration;
    using Ixriren.Framework.Services.Log.ExceptionResources;
    using Ixriren.Framework.Services.Monitoring;

    /// <summary>
    /// The Hosting Log Service used to access the log sources configured for the application
    /// </summary>
    [ServiceDependency(typeof(IConfigurationService))]
    [ServiceDescription("Service d'émission de traces")]
    internal class LogService : ConfigurableApplicationService<LogConfigurationSection>, ILogService
    {
        #region fields
        /// <summary>
        /// Monitoring key formats: {0} is filled with a source code or listener name under the
        /// invariant culture, so a source coded App yields keys such as
        /// ConfiguredSource(App).Level.
        /// </summary>
        private const string MONITORABLE_SOURCES = "ConfiguredSources";
        private const string MONITORABLE_SOURCE_NAME = "ConfiguredSource({0}).Name";
        private const string MONITORABLE_SOURCE_ENABLED = "ConfiguredSource({0}).Enabled";
        private const string MONITORABLE_SOURCE_LEVEL = "ConfiguredSource({0}).Level";
        private const string MONITORABLE_SOURCE_CATEGORIES = "ConfiguredSource({0}).Categories";

        private const string MONITORABLE_LISTENERS = "Listeners";
        private const string MONITORABLE_LISTENER_TYPE = "Listener({0}).Type";
        private const string MONITORABLE_LISTENER_ERROR = "Listener({0}).Error";
        private const string MONITORABLE_LISTENER_INITIALIZEDATA = "Listener({0}).InitializeData";

        /// <summary>
        /// Null until OnStart and again after OnStop; GetLogSource passes whatever value it holds
        /// at that moment to each new source.
        /// </summary>
        private RootLogSourceInstance _rootSource;
        /// <summary>
        /// Non-root sources keyed by code, created at most once per key and kept until OnStop.
        /// </summary>
        private ConcurrentDictionary<string, ILogSource> _sources;
        /// <summary>
        /// Listeners keyed by configured name. The same instance can sit under more than one name
        /// when an untyped reference resolves to a typed element.
        /// </summary>
        private IDictionary<string, TraceListener> _sharedlisteners;
        #endregion

        #region constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="LogService"/> class.
        /// </summary>
        public LogService()
            : base(ServicesLogSourceReference.Instance, ConfigurationConstants.Log)
        {
            // Both collections are created once here. OnStop clears them rather than replacing
            // them, so a restarted service starts from empty caches.
            _sources = new ConcurrentDictionary<string, ILogSource>();
            _sharedlisteners = new Dictionary<string, TraceListener>();
        }
        #endregion

        #region override

        /// <summary>
        /// called when Service is starting, override to do initialization
        /// </summary>
        protected override void OnStart()
        {
            base.OnStart();
            // SingleOrDefault passes null when no source is configured with the root code and
            // throws InvalidOperationException when more than one is.
            _rootSource = new RootLogSourceInstance(this, this.Configuration.Sources.SingleOrDefault(x => x.Name == RootLogSourceReference.Instance.SourceCode));
        }

        /// <summary>
        /// called when Service is stopping, override to do clean
        /// </summary>
        protected override void OnStop()
        {
            _rootSource = null;
            // Dropping cached sources makes GetLogSource build fresh instances after a restart,
            // each bound to the new root source.
            _sources.Clear();
            _sharedlisteners.Clear();
            base.OnStop();
        }

        /// <summary>
        /// Gets the sources definition.
        /// </summary>
        internal IEnumerable<LogSourceConfigurationElement> SourcesDefinition
        {
            get
            {
                // An empty array stands in for a missing configuration, whereas the other members
                // read Configuration.Sources directly.
                if (Configuration != null)
                    return Configuration.Sources;

                return new LogSourceConfigurationElement[0];
            }
        }

        /// <summary>
        /// adds the shared listener.
        /// </summary>
        /// <param name="name">The name of listener.</param>
        /// <param name="listener">The shared instance of listener.</param>
        private void AddSharedListener(string name, TraceListener listener)
        {
            // The first registration under a name wins; later calls with the same name are
            // ignored, so the instance already cached keeps being returned.
            if (!_sharedlisteners.ContainsKey(name))
                _sharedlisteners.Add(name, listener);
        }

        /// <summary>
        /// Gets or Create Shared Listener instance.
        /// </summary>
        /// <param name="listener">The description of Listener.</param>
        internal TraceListener GetOrCreateListener(LogListenerConfigurationElement listener)
        {
            TraceListener result = null;
            string typename = listener.TypeName;
            // With no type name the element only refers to a listener by name, which is resolved
            // from the cache, then typed configuration, then Trace.Listeners.
            if (string.IsNullOrEmpty(typename))
            {
                // looks for shared instance of listener
                if (!_sharedlisteners.TryGetValue(listener.Name, out result))
                {
                    // looks for configured shared Trace.Listeners, with a valid type.
                    LogListenerConfigurationElement tracelistener = GetLogListenerFromName(listener.Name);

                    // The found element has a non-empty TypeName, so the recursive call takes the
                    // reflection branch and cannot loop. It also registers the instance under this
                    // same name, which makes the next AddSharedListener a no-op.
                    if (tracelistener != null)
                    {
                        // if we have found a configured shared trace listener
                        // we create an instance of it.
                        result = this.GetOrCreateListener(tracelistener);

                        // adds it to _shared listeners
                        // don't forget to associate it to the current name.
                        this.AddSharedListener(listener.Name, result);

                        // Whatever the recursion yields is returned, null included, without a
                        // fallback to Trace.Listeners.
                        return result;
                    }

                    // looks for a trace listener in the Trace.Listeners static collection
                    result = Trace.Listeners[listener.Name];
                    // The Trace.Listeners indexer returns null for an unknown name, which becomes
                    // the LOG_LISTENER_NOT_FOUND exception.
                    if (result == null)
                        throw LogException.Create_LOG_LISTENER_NOT_FOUND(listener.Name);

                    AddSharedListener(listener.Name, result);
                }
            }
            else
            {
                // Type.GetType only finds a name that is not assembly-qualified in the calling
                // assembly or mscorlib. The second lookup searches the assembly that defines
                // TraceListener, so a name such as System.Diagnostics.TextWriterTraceListener also
                // resolves.
                Type type = Type.GetType(typename);
                if (type == null)
                {
                    type = typeof(TraceListener).Assembly.GetType(typename);
                    // An unknown type is only written to the trace output. No exception is raised,
                    // and the method returns null.
                    if (type == null)
                        Trace.WriteLine(string.Format(CultureInfo.CurrentCulture, "unknown type of listener : '{0}'", typename));
                }

                // IsSubclassOf is false for TraceListener itself, so only derived types are
                // instantiated.
                if (type != null && type.IsSubclassOf(typeof(TraceListener)))
                {
                    // InitializeData is passed as the single constructor argument, so the type
                    // needs a constructor taking one string when it is set.
                    if (string.IsNullOrEmpty(listener.InitializeData))
                        result = (TraceListener)Activator.CreateInstance(type);
                    else
                        result = (TraceListener)Activator.CreateInstance(type, listener.InitializeData);

                    // File listeners also get the rolling, backup, size and directory settings
                    // copied from the configuration element.
                    var customListener = result as CustomFileTraceListener;
                    if (customListener != null)
                    {
                        customListener.Rolling = listener.Rolling;
                        customListener.MaxBackups = listener.MaxBackups;
                        customListener.MaxFileSize = listener.MaxFileSize;
                        customListener.CreateDirectory = listener.CreateDirectory;

                        if (!string.IsNullOrEmpty(customListener.FileName))
                        {
                            // A relative file name is anchored at the application location rather
                            // than the working directory, so logs\app.log lands under the
                            // application folder.
                            if (!Path.IsPathRooted(customListener.FileName))
                                customListener.FileName = Path.Combine(AppDomain.CurrentDomain.GetApplicationLocation(), customListener.FileName);
                        }
                    }
                }
                else if (type != null)
                {
                    // A type that does not derive from TraceListener is reported here and leaves
                    // result null.
                    Trace.WriteLine(string.Format(CultureInfo.CurrentCulture, "'{0}' must be derived from TraceListener", type.FullName));
                }

                // Only a listener created in this branch is initialized and cached, so a failed
                // creation is attempted again on the next request.
                if (result != null)
                {
                    listener.Initialize(result);
                    AddSharedListener(listener.Name, result);
                }
            }

            // Null is possible only on the typed path; the untyped path either returns an instance
            // or throws, except for the case at 216.
            return result;
        }

        /// <summary>
        /// Tries to found a LogListenerConfigurationElement with TypeName set.
        /// </summary>
        /// <param name="listenerName">Name of the listener.</param>
        /// <returns></returns>
        private LogListenerConfigurationElement GetLogListenerFromName(string listenerName)
        {
            // All listener elements are flattened across every source, and the first match in
            // configuration order is kept. The name comparison is ordinal and case-sensitive, and
            // elements without a type name are skipped.
            var result = from logsource in this.Configuration.Sources
                         from loglistener in logsource.Listeners
                         select new
                         {
                             logsource,
                             loglistener
                         }
                           into a
                           where listenerName.Equals(a.loglistener.Name) && !String.IsNullOrEmpty(a.loglistener.TypeName)
                           select a.loglistener;
            return result.FirstOrDefault();
        }

        /// <summary>
        /// Gets the instance of <see cref="ILogSource"/> with the specified code
        /// </summary>
        /// <param name="code">The code of the log source</param>
        /// <returns>A new instance of the log source, or an already existing log source</returns>
        /// <exception cref="ArgumentNullException"><c>code</c> is a <c>null</c> reference.</exception>
        /// <exception cref="ArgumentException"><c>code</c> is the empty string ("").</exception>
        public ILogSource GetLogSource(string code)
        {
            // Null or empty codes are rejected before any lookup.
            Check.CheckIsNotNullOrEmpty(code, () => Check.ThrowNull("code"));

            // The root code is refused here because the root instance is reachable only through
            // RootSource.
            if (code == RootLogSourceReference.Instance.SourceCode)
                throw LogException.Create_LOG_ROOT_RESERVED();

            // GetOrAdd can run the factory more than once under contention, but only one instance
            // is stored and returned for a code. An unconfigured code gets a null element, and
            // duplicate configured names make SingleOrDefault throw.
            return _sources.GetOrAdd(code, (_) => new LogSourceInstance(this, _rootSource, code, Configuration.Sources.SingleOrDefault(x => x.Name == code)));
        }

        /// <summary>
        /// Gets the Health of the Service, aggregating the health of log levels and listeners.
        /// </summary>
        protected override IFeatureHealth Health
        {
            get
            {
                // TraceLevel runs Off=0, Error=1, Warning=2, Info=3, Verbose=4, so only enabled
                // sources at Verbose count as too verbose.
                bool hasTooVerboseLevel = Configuration.Sources.Any(x => x.Enabled && x.Level > TraceLevel.Info);
                // Only SecuredCallTraceListener instances report errors; any other listener type
                // never affects health.
                bool hasErrorListeners = _sharedlisteners.Values.OfType<SecuredCallTraceListener>().Any(l => l.HasError);

                if (!hasTooVerboseLevel && !hasErrorListeners)
                    return new FeatureHealth(ServicesMessageConstants.LogFeature, string.Empty, FeatureHealthStatus.Success);

                // One warning per detected problem goes into the aggregate, so it holds one or two
                // entries.
                IList<IFeatureHealth> healths = new List<IFeatureHealth>();
                if (hasTooVerboseLevel)
                {
                    healths.Add(new FeatureHealth(ServicesMessageConstants.LogLevelFeature, ServicesMessageConstants.LogTooVerbose, FeatureHealthStatus.Warning));
                }
                if (hasErrorListeners)
                {
                    healths.Add(new FeatureHealth(ServicesMessageConstants.LogStatusFeature, ServicesMessageConstants.LogInError, FeatureHealthStatus.Warning));
                }

                return new AggregateFeatureHealth(ServicesMessageConstants.LogFeature, healths);
            }
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Argument is validated through the base call")]
        protected override void GetMonitorableAttributes(IDictionary<string, Type> monitorableAttributes)
        {
            base.GetMonitorableAttributes(monitorableAttributes);
            // These keys must line up with the getters added in OnStartMonitoring. Dictionary.Add
            // throws ArgumentException on a repeated key, for example two sources configured with
            // the same name.
            monitorableAttributes.Add(MONITORABLE_SOURCES, typeof(IEnumerable<string>));
            foreach (string sourceCode in Configuration.Sources.Select(c => c.Name))
            {
                monitorableAttributes.Add(String.Format(CultureInfo.InvariantCulture, MONITORABLE_SOURCE_ENABLED, sourceCode), typeof(bool));
                monitorableAttributes.Add(String.Format(CultureInfo.InvariantCulture, MONITORABLE_SOURCE_LEVEL, sourceCode), typeof(TraceLevel));
                monitorableAttributes.Add(String.Format(CultureInfo.InvariantCulture, MONITORABLE_SOURCE_CATEGORIES, sourceCode), typeof(IEnumerable<string>));
            }

            monitorableAttributes.Add(MONITORABLE_LISTENERS, typeof(IEnumerable<string>));
            // Keys are read at call time, so only listeners already created are described.
            foreach (var listener in _sharedlisteners.Keys)
            {
                monitorableAttributes.Add(String.Format(CultureInfo.InvariantCulture, MONITORABLE_LISTENER_TYPE, listener), typeof(Type));
                monitorableAttributes.Add(String.Format(CultureInfo.InvariantCulture, MONITORABLE_LISTENER_ERROR, listener), typeof(Exception));
                monitorableAttributes.Add(String.Format(CultureInfo.InvariantCulture, MONITORABLE_LISTENER_INITIALIZEDATA, listener), typeof(string));
            }
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Argument is validated through the base call")]
        protected override void OnStartMonitoring(IDictionary<string, Func<object>> monitorableFunc)
        {
            base.OnStartMonitoring(monitorableFunc);

            StartMonitoringSources(monitorableFunc);
            StartMonitoringListeners(monitorableFunc);
        }

        private void StartMonitoringSources(IDictionary<string, Func<object>> monitorableFunc)
        {
            // The getter re-reads the configuration on each call, unlike the per-source keys,
            // which are fixed when monitoring starts.
            monitorableFunc.Add(MONITORABLE_SOURCES, () => this.Configuration.Sources.Select(c => c.Name));
            foreach (string logSourceCode in Configuration.Sources.Select(c => c.Name))
            {
                // Single throws when the source is missing or duplicated at the time the value is
                // read.
                monitorableFunc.Add(String.Format(CultureInfo.InvariantCulture, MONITORABLE_SOURCE_ENABLED, logSourceCode), () => Configuration.Sources.Single(c => c.Name == logSourceCode).Enabled);
                monitorableFunc.Add(String.Format(CultureInfo.InvariantCulture, MONITORABLE_SOURCE_LEVEL, logSourceCode), () => Configuration.Sources.Single(c => c.Name == logSourceCode).Level);
                monitorableFunc.Add(String.Format(CultureInfo.InvariantCulture, MONITORABLE_SOURCE_CATEGORIES, logSourceCode), () =>
                {
                    // The root code is served from _rootSource because GetLogSource rejects it.
                    // Any other code goes through GetLogSource, which creates and caches the
                    // source if it does not exist yet.
                    var source = logSourceCode == RootLogSourceReference.Instance.SourceCode ? _rootSource : GetLogSource(logSourceCode) as LogSourceInstanceBase;
                    if (source == null)
                        return null;
                    return source.Categories;
                });
            }
        }

        private void StartMonitoringListeners(IDictionary<string, Func<object>> monitorableFunc)
        {
            // The live key collection is returned, so this value reflects listeners created after
            // monitoring started. The per-listener getters below do not.
            monitorableFunc.Add(MONITORABLE_LISTENERS, () => this._sharedlisteners.Keys);
            foreach (var listenerName in _sharedlisteners.Keys)
            {
                // Each closure captures its own copy of the listener name.
                var currentListenerName = listenerName;
                // The indexer throws KeyNotFoundException once OnStop has cleared the cache.
                monitorableFunc.Add(String.Format(CultureInfo.InvariantCulture, MONITORABLE_LISTENER_TYPE, currentListenerName), () => this._sharedlisteners[currentListenerName].GetType());
                monitorableFunc.Add(String.Format(CultureInfo.InvariantCulture, MONITORABLE_LISTENER_ERROR, currentListenerName), () =>
                {
                    var securedListener = this._sharedlisteners[currentListenerName] as SecuredCallTraceListener;
                    if (securedListener == null)
                        return null;
                    return securedListener.Error;
                });
                // Single needs exactly one typed element with this name. A listener that came from
                // Trace.Listeners has none, so reading this value throws
                // InvalidOperationException.
                monitorableFunc.Add(String.Format(CultureInfo.InvariantCulture, MONITORABLE_LISTENER_INITIALIZEDATA, currentListenerName), () =>
                        this.Configuration.Sources.SelectMany(s => s.Listeners.ToArray())
                        .Single(s => s.Name == currentListenerName && !String.IsNullOrWhiteSpace(s.TypeName))
                        .InitializeData);
            }
        }


        /// <summary>
        /// Null before OnStart and after OnStop.
        /// </summary>
        internal RootLogSourceInstance RootSource
        {
            get { return _rootSource; }
        }
        #endregion
    }
}
