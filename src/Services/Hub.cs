/*
 * Hosts named services, keyed by name and usually by an interface's full type name, and creates
 * and starts each one lazily the first time it is asked for. Two concurrent dictionaries hold the
 * shared state. _registeredServices holds descriptions, which come from the description provider
 * or from RegisterService. _instancesService holds instance definitions, which are created on
 * demand or registered directly. Most public members pass through CheckOrStart, so the first such
 * call starts the hub: it registers a configuration service, loads the provider's descriptions,
 * registers and starts a log service, and resolves the auto-start services. GetService maps a name
 * to a definition through GetOrAdd and OnLazyCreateService, and StartServiceIfNeeded then starts
 * the instance under _lck; Stop undoes all of this in a fixed order.
 */
using Ixriren.Framework.Diagnostics;
using Ixriren.Framework.Reflection;
using Ixriren.Framework.Services.Configuration;
using Ixriren.Framework.Services.Log;
using Ixriren.Framework.Services.Monitoring;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;

#pragma warning disable 1591

namespace Ixriren.Framework.Services
{

    /// <summary>
    /// The hub is also a MonitorableElement and publishes its service counts and names through the
    /// two overrides at the end of the class.
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    [DebuggerDisplay("Name={Name}"), DebuggerTypeProxy(typeof(HubDebuggerViewer))]
	internal class Hub : MonitorableElement, IHub
	{

		#region Private fields
		/// <summary>
		/// Représente le chemin sur lequel les fichiers de configuration sont accessibles
		/// </summary>
		private string _rootConfigPath;
        /// <summary>
        /// One lock serves both the lazy hub start in CheckOrStart and each service start in
        /// StartServiceIfNeeded. Monitor locks are reentrant, so Start, which runs under this lock,
        /// can itself resolve and start services on the same thread.
        /// </summary>
        private object _lck = new object();
        /// <summary>
        /// True only while Start runs. Services resolved during Start call back into CheckOrStart
        /// while IsStarted is still false, and this flag makes the nested Start(null) return at
        /// once instead of starting the hub twice.
        /// </summary>
        private bool _starting;
        /// <summary>
        /// True only while Stop runs. CheckOrStart throws while it is set, so a service calling
        /// back into the hub during shutdown gets an exception rather than a lookup.
        /// </summary>
        private bool _stopping;
        /// <summary>
        /// Instance definitions keyed by service name. GetService adds them lazily, the instance
        /// and factory overloads of RegisterService add them eagerly, and Stop clears them.
        /// </summary>
        private ConcurrentDictionary<string, ServiceInstanceDefinition> _instancesService;
        /// <summary>
        /// Descriptions keyed by RegisterAs. They are filled by the provider in Start and by
        /// RegisterService(description), and they are read by lazy creation, ServiceExists,
        /// GetServicesAs and RegisteredServices.
        /// </summary>
        private ConcurrentDictionary<string, IApplicationServiceDescription> _registeredServices;
        #endregion
        #region Ctor

        /// <summary>
        /// Création du Hub
        /// </summary>
        /// <param name="name">Nom du Hub</param>
        /// <param name="configurationDirectory">
        /// le nom du répertoire qui contient la configuration des services (facultatif)
        /// s'il est null ou vide alors les services sont lus depuis la configuration (fichiers de configuration et section ixriren.services/>
        /// </param>
        /// <param name="provider">Le provider de description de services (facultatif)</param>
        public Hub(string name, string configurationDirectory, IServiceDescriptionProvider provider)
        {
            // The constructor only stores values. Nothing is loaded or started until the first
            // call that reaches CheckOrStart.
            _name = name;
            _registeredServices = new ConcurrentDictionary<string, IApplicationServiceDescription>();
            _instancesService = new ConcurrentDictionary<string, ServiceInstanceDefinition>();
            DescriptionsProvider = provider;
            // When this is null or empty, Start looks up RootConfigPath for the hub entry whose
            // Name matches this hub in ServicesConfiguration.
            _rootConfigPath = configurationDirectory;
        }



        #endregion

        #region instance creation

        /// <summary>
        /// Value factory for GetOrAdd in GetInstanceService. If a description exists for the name,
        /// it builds a definition from the description's implementation type. Otherwise it builds a
        /// definition whose creator asks ServiceLocator. An exception thrown here reaches the
        /// GetService caller, nothing is stored, and the next call tries again.
        /// </summary>
        private ServiceInstanceDefinition OnLazyCreateService(string serviceName)
        {
            IApplicationServiceDescription desc;

           
            if (_registeredServices.TryGetValue(serviceName, out desc))
            {
                Type tImplementation = null;

                    try
                    {
                        // Reading Implementation can load a type and can throw. The failure is
                        // logged and rethrown wrapped with the service name and the type string.
                        tImplementation = desc.Implementation;
                    }
                    catch (Exception e)
                    {

                        // Log resolves ILogService through this hub, so even this error message
                        // goes through GetService.
                        if (this.Log.ShouldLogError) { this.Log.LogFormat(LogLevel.Error, LogCategory, "error during loading type '{0}'", desc.ImplementationAsString); }

                        throw HubManagerException.Create_SERVICE_IMPL_LOAD_ERROR(serviceName, desc.ImplementationAsString, e);
                    }

                
                // An Implementation that resolves to null without throwing is reported as an
                // implementation not found for the description's RegisterAs.
                if (tImplementation == null)
                {
                    throw HubManagerException.Create_SERVICE_IMPL_NOT_FOUND_CAUSE(desc.RegisterAs, desc.ImplementationAsString);
                }

                  // The creator does not capture tImplementation. It resolves the type again from
                  // TypeAsString each time it runs, so that string must be a loadable
                  // assembly-qualified name. Activator.CreateInstance(Type) also needs the type to
                  // have a public parameterless constructor.
                  Func<ServiceInstanceDefinition, object> creator =
                    x =>
                    {
                        return Activator.CreateInstance(Type.GetType(x.TypeAsString));
                    };

                var svc = CreateServiceInstanceDefinition(tImplementation, serviceName, creator);
                // This value is what the creator above passes to Type.GetType.
                svc.TypeAsString = desc.Implementation.AssemblyQualifiedName;
                // The hosting mode comes from ServiceHostingAttribute on the implementation, or
                // Singleton if the attribute is absent.
                svc.HostingMode = GetHostingMode(tImplementation);

                return svc;
            }

            // This is the fallback when no description exists. The creator throws
            // service-not-found when ServiceLocator is null or returns null. On success it records
            // the concrete type name and hosting mode on the definition, so TypeAsString stays
            // null until the first creation.
            Func<ServiceInstanceDefinition, object> creatorService = x => ServiceLocator.ThrowIfNull(() => ServiceNotFound(x.RegisterAs)).With(y => y.GetService(x.RegisterAs)).ThrowIfNull(() => ServiceNotFound(x.RegisterAs)).Returns(y => { var tService = y.GetType(); x.TypeAsString = tService.AssemblyQualifiedName; x.HostingMode = GetHostingMode(tService); return y; });

            return CreateServiceInstanceDefinition(null, serviceName, creatorService);
        }

        /// <summary>
        /// Declared to return an Exception, but the body throws it. ThrowIfNull therefore never
        /// receives a value from this delegate, and the not-found exception escapes straight from
        /// the call.
        /// </summary>
        private static Exception ServiceNotFound(string registerAs)
        {
            throw HubManagerException.Create_SERVICE_NOT_FOUND(registerAs);
        }

        /// <summary>
        /// retourne la strategie de crreation de service.
        /// l'attribut ServiceHostingAttribute, sinon le mode est Singleton
        /// </summary>
        private static ServiceHostingMode GetHostingMode(Type tImplementation)
        {
            // A null type, as with locator-based or factory definitions, falls straight through to
            // Singleton. For example, a class with no ServiceHostingAttribute is hosted as
            // Singleton.
            if (tImplementation != null)
            {
                var attDesc = tImplementation.Attributes<ServiceHostingAttribute>(false).FirstOrDefault();

                if (attDesc != null)
                {
                    return attDesc.HostingMode;
                }
            }
            return ServiceHostingMode.Singleton;
        }

        /// <summary>
        /// Gets the instance from the definition and, if it is an IBasicApplicationService that is
        /// not yet started, starts it exactly once. The check is repeated under _lck because two
        /// threads may both see IsStarted false. A start failure is logged and rethrown wrapped,
        /// and Loaded is then left unchanged.
        /// </summary>
        private object StartServiceIfNeeded(ServiceInstanceDefinition svcInstance)
        {
            var instance = svcInstance.CreateInstance(this);

            var svc = instance as IBasicApplicationService;
            if (svc != null && !svc.IsStarted)
            {
                lock (_lck)
                {
                    if (!svc.IsStarted)
                    {
                        // Measures only svc.Start. The elapsed milliseconds appear in the
                        // information log once the start succeeds.
                        Stopwatch sw = new Stopwatch();

                        if (this.Log.ShouldLogInformation)
                        {
                            this.Log.LogFormat(LogLevel.Information, LogCategory, "Starting service '{0}'", svcInstance.RegisterAs);
                        }

                        sw.Start();

                        try
                        {
                            svc.Start(this);
                        }
                        catch (Exception e)
                        {
                            var e2 = HubManagerException.Create_SERVICE_START_EX_CAUSE(svcInstance.RegisterAs, e);

                            if (this.Log.ShouldLogError)
                            {
                                this.Log.LogFormat(LogLevel.Error, LogCategory, e2.ToString());
                            }

                            // The definition stays in _instancesService after a failed start, so
                            // the next GetService for this name calls Start on the service again.
                            throw e2;
                        }

                        sw.Stop();
                        if (this.Log.ShouldLogInformation)
                        {
                            this.Log.LogFormat(LogLevel.Information, LogCategory, "Service '{0}' started in {1} ms", svcInstance.RegisterAs, sw.ElapsedMilliseconds);
                        }
                    }
                }
            }
            // Reached for every successful resolution, including instances that are not
            // IBasicApplicationService.
            svcInstance.Loaded = true;
            return instance;
        }
        #endregion


        /// <summary>
        /// Starts the hub on first use with a double check under _lck. Once the hub is started, it
        /// only throws while Stop is in progress. During Start itself, IsStarted is false and
        /// _starting makes the nested Start(null) return, so calls made from inside Start carry on.
        /// </summary>
        [DebuggerStepThrough, DebuggerNonUserCode]
        private void CheckOrStart()
        {
            if (!IsStarted)
            {
                lock (_lck)
                {
                    if (!IsStarted)
                    {
                        // Start does not read its IHub argument, so null is passed.
                        Start(null);
                    }
                }
            }
            else if (_stopping)
            {
                // une meilleure gestion des erreurs avec le ConfigurationService lors de crash ou autre
                // le configurationService est Dispose (resources wcf sur disque) quand le Hub est Stoppé.
                // Une fois le stop du configurationService réalisé, les services métier doivent être Dispose 
                // afin de libérer les ressources.
                // cependant ils peuvent faire des appels sur le configurationService  
                // cela peut se produire sur des traitements en cours d'exécution ou de fermeture 
                //            
                throw HubManagerException.Create_SERVICE_GET_WHILE_HUB_STOPPING();
            }

        }
        #region static helpers

        /// <summary>
        /// Wraps an existing instance in a FactoryPassThrough under typeof(T).FullName and calls
        /// CreateInstance once at once. Loaded is set only if that call returns non-null. The
        /// instance must not be null, because GetType is called on it.
        /// </summary>
        [DebuggerNonUserCode]
        private static ServiceInstanceDefinition CreateServiceInstance<T>(IHub hub, object instance)
        {
            ServiceInstanceDefinition svcInstance = CreateServiceInstanceDefinition(instance.GetType(), typeof(T).FullName, x => new FactoryPassThrough(instance));
            if (svcInstance.CreateInstance(hub) != null)
                svcInstance.Loaded = true;
            return svcInstance;
        }

        /// <summary>
        /// Same as CreateServiceInstance, except that the caller chooses the Loaded value applied
        /// when CreateInstance returns non-null. Start uses this for the configuration and log
        /// services.
        /// </summary>
        [DebuggerNonUserCode]
        private static ServiceInstanceDefinition CreateServiceInstanceDefinition<T>(IHub hub, object instance, bool isLoaded)
        {
            ServiceInstanceDefinition svcInstance = CreateServiceInstanceDefinition(instance.GetType(), typeof(T).FullName, x => { return new FactoryPassThrough(instance); });
            if (svcInstance.CreateInstance(hub) != null)
                svcInstance.Loaded = isLoaded;
            return svcInstance;
        }
        
        /// <summary>
        /// Uses the type's full name as the service name. RegisterService(Type, object) passes the
        /// interface type here, so the name and TypeAsString both describe the interface.
        /// </summary>
        [DebuggerNonUserCode]
        private static ServiceInstanceDefinition CreateServiceInstanceDefinition(Type tImplementation, Func<ServiceInstanceDefinition, object> creator)
        {
            return CreateServiceInstanceDefinition(tImplementation, tImplementation.FullName, creator);
        }

        /// <summary>
        /// Every definition is built here. A null type leaves TypeAsString null, and HostingMode
        /// keeps its default until a caller sets it.
        /// </summary>
        [DebuggerNonUserCode]
        private static ServiceInstanceDefinition CreateServiceInstanceDefinition(Type tImplementation, string alias, Func<ServiceInstanceDefinition, object> creator)
        {
            return new ServiceInstanceDefinition()
            {
                RegisterAs = alias,
                InstanceCreator = creator,
                TypeAsString = tImplementation != null ? tImplementation.AssemblyQualifiedName : null
            };
        }

        /// <summary>
        /// Builds a definition with no type and no creator. Stop uses it only to obtain the key
        /// under which the configuration service is stored.
        /// </summary>
        [DebuggerNonUserCode]
        private static ServiceInstanceDefinition CreateServiceInstanceDefinition(string alias)
        {
            return CreateServiceInstanceDefinition(null, alias, null);
        }



        #endregion

        #region properties
        /// <summary>
        /// Uses the runtime type name, so a subclass would log under its own name.
        /// </summary>
        private string LogCategory { get { return GetType().Name; } }

        private readonly string _name;

        /// <summary>
        /// Resolved through GetService on every access, which goes through CheckOrStart. In Start
        /// the log service is registered before StartAutoStartServices, which is the first step
        /// there that logs.
        /// </summary>
        private ILogSource Log { get { return this.GetService<ILogService>().GetLogSource(ServicesLogSourceReference.Instance.SourceCode); } }

        #endregion

        #region  Service management

        #region ServiceExists

        /// <summary>
        /// The name checked is typeof(T).FullName. For example, ServiceExists&lt;Ns.IFoo&gt;()
        /// checks "Ns.IFoo".
        /// </summary>
        [DebuggerStepThrough, DebuggerNonUserCode]
        public bool ServiceExists<T>()
        {
            return ServiceExists(typeof(T).FullName);
        }

        [DebuggerStepThrough, DebuggerNonUserCode]
        public bool ServiceExists(string serviceName)
        {
            Check.CheckIsNotNullOrEmpty(serviceName, () => Check.ThrowNull("serviceName", ServicesMessageConstants.SERVICE_NAME_ISNULLOREMPTY));
            CheckOrStart();
            // True if either dictionary holds the name. Nothing is created or started by this
            // check.
            return _instancesService.ContainsKey(serviceName) || _registeredServices.ContainsKey(serviceName);
        }

        [DebuggerStepThrough, DebuggerNonUserCode, SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public bool ServiceExists(Type interfaceType)
        {
            // Null is rejected here before the full name is read.
            Check.ArgumentNotNull(interfaceType, nameof(interfaceType));
            return ServiceExists(interfaceType.FullName);
        }


        #endregion

        #region Service consumption

        #region GetService

        /// <summary>
        /// The untyped result is cast to T, so a service whose instance does not implement T fails
        /// with InvalidCastException here.
        /// </summary>
        [DebuggerStepThrough, DebuggerNonUserCode]
        public T GetService<T>()
        {
            CheckOrStart();
            return (T)GetService(typeof(T).FullName);
        }

        [DebuggerStepThrough, DebuggerNonUserCode, SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "")]
        public object GetService(Type serviceType)
        {
            Check.ArgumentNotNull(serviceType, nameof(serviceType));
            CheckOrStart();
            return GetService(serviceType.FullName);
        }

        /// <summary>
        /// Validates the name, ensures the hub is started, gets or creates the definition, and
        /// starts the instance. CheckOrStart must come before GetInstanceService, because the
        /// provider's descriptions are loaded during Start, and lazy creation chooses between a
        /// description and ServiceLocator based on them.
        /// </summary>
        [DebuggerStepThrough, DebuggerNonUserCode]
        public object GetService(string serviceName)
        {
            return serviceName
                 .Do(x => { Check.CheckIsNotNullOrEmpty(x, () => Check.ThrowNull("serviceName", ServicesMessageConstants.SERVICE_NAME_ISNULLOREMPTY)); })
                 .Do(x => CheckOrStart())
                 .With(x => GetInstanceService(x))
                 .With(x => StartServiceIfNeeded(x));
        }

        /// <summary>
        /// Once a definition is stored for a name, later calls return it. Under contention
        /// ConcurrentDictionary may run OnLazyCreateService more than once, but it keeps only one
        /// result.
        /// </summary>
        private ServiceInstanceDefinition GetInstanceService(string serviceName)
        {
            return _instancesService.GetOrAdd(serviceName, OnLazyCreateService);
        }

        #endregion


        #region RegisterService

        #region RegisterService (from factory)

        /// <summary>
        /// Registers a factory type under the interface's full name as a description. The service
        /// is created only when first resolved.
        /// </summary>
        [DebuggerStepThrough, DebuggerNonUserCode]
        public void RegisterService<TInterface, TFactory>()
             where TFactory : IServiceFactory, new()
        {
            RegisterService<TFactory>(typeof(TInterface).FullName);
        }

        [DebuggerStepThrough, DebuggerNonUserCode]
        public void RegisterService<TFactory>(String serviceName) where TFactory : IServiceFactory, new()
        {
            RegisterService(typeof(TFactory), serviceName);
        }

        [DebuggerStepThrough, DebuggerNonUserCode, SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public void RegisterService(Type interfaceType, Type factoryType)
        {
            // Note the argument order: the Type,String overload expects the factory first and the
            // name second.
            Check.CheckIsNotNull(interfaceType, () => Check.ThrowNull(nameof(interfaceType)));
            RegisterService(factoryType, interfaceType.FullName);
        }

        [DebuggerStepThrough, DebuggerNonUserCode]
        public void RegisterService(Type factoryType, String serviceName)
        {
            Check.CheckIsNotNull(factoryType, () => Check.ThrowNull(nameof(factoryType)));

            // SingleOrDefault throws if more than one ServiceFactoryAttribute is returned. With
            // none, the factory declares no subcontracts.
            ServiceFactoryAttribute attFactory = factoryType.GetCustomAttributes(typeof(ServiceFactoryAttribute), false).Cast<ServiceFactoryAttribute>().SingleOrDefault();

            // Subcontract full names are what GetServicesAs matches against.
            IEnumerable<string> subcontracts = attFactory == null ? Enumerable.Empty<string>() : attFactory.Subcontracts.Select(c => c.FullName);

            // The factory's assembly-qualified name becomes the description's implementation
            // string, and the hosting mode is fixed to Singleton.
            RegisterService((IApplicationServiceDescription)new ApplicationServiceDescription(serviceName, factoryType.AssemblyQualifiedName, false, ServiceHostingMode.Singleton, this, subcontracts));
        }

        [DebuggerStepThrough, DebuggerNonUserCode, SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public void RegisterService(IApplicationServiceDescription serviceDescription)
        {
            Check.CheckIsNotNull(serviceDescription, () => Check.ThrowNull(nameof(serviceDescription)));
            CheckOrStart();

            // The indexer replaces any description with the same name, whereas Start throws on
            // duplicates. An instance definition already stored under that name still wins in
            // GetService, because GetOrAdd returns the existing entry.
            _registeredServices[serviceDescription.RegisterAs] = serviceDescription;

        }

        #endregion

        #region RegisterService (from instance)


        /// <summary>
        /// Registers under typeof(TInterface).FullName and replaces any definition under that name.
        /// The replaced instance is not stopped here.
        /// </summary>
        [DebuggerStepThrough, DebuggerNonUserCode]
        public void RegisterService<TInterface>(TInterface instance)
        {
            CheckOrStart();
            ServiceInstanceDefinition svcDef = CreateServiceInstance<TInterface>(this, instance);
            // Sets Loaded even when CreateInstance returned null and CreateServiceInstance left it
            // unset.
            svcDef.Loaded = true;
            RegisterInstanceService(svcDef.RegisterAs, svcDef);
        }

        [DebuggerStepThrough, DebuggerNonUserCode]
        public void RegisterService<TInterface>(TInterface instance, string serviceName)
        {
            Check.CheckIsNotNullOrEmpty(serviceName, () => Check.ThrowNull("serviceName", ServicesMessageConstants.SERVICE_NAME_ISNULLOREMPTY));

            CheckOrStart();
            ServiceInstanceDefinition svcDef = CreateServiceInstance<TInterface>(this, instance);
            // The definition was built under typeof(TInterface).FullName, so its RegisterAs is
            // renamed to match the key used below.
            svcDef.RegisterAs = serviceName;

            svcDef.Loaded = true;
            RegisterInstanceService(serviceName, svcDef);
        }

        /// <summary>
        /// Stores svcInst whether or not the key exists, so the last registration for a name wins.
        /// </summary>
        private void RegisterInstanceService(string serviceName, ServiceInstanceDefinition svcInst)
        {
            _instancesService.AddOrUpdate(serviceName, svcInst, (_, __) => svcInst);
        }

        [DebuggerStepThrough, DebuggerNonUserCode]
        public void RegisterService<TInterface>(Func<TInterface> factory)
        {
            // Defaults to Singleton hosting under the interface's full name.
            RegisterService(typeof(TInterface).FullName, factory, ServiceHostingMode.Singleton);
        }

        [DebuggerStepThrough, DebuggerNonUserCode]
        public void RegisterService<TInterface>(Func<TInterface> factory, ServiceHostingMode hostingMode)
        {
            RegisterService(typeof(TInterface).FullName, factory, hostingMode);
        }

        [DebuggerStepThrough, DebuggerNonUserCode]
        public void RegisterService<TInterface>(string serviceName, Func<TInterface> factory, ServiceHostingMode hostingMode)
        {
            // Only the factory is checked here. The creator below sets Loaded each time it runs
            // and then calls the factory.
            Check.CheckIsNotNull(factory, () => Check.ThrowNull(nameof(factory), ServicesMessageConstants.SERVICE_FACTORY_ISNULL));
            CheckOrStart();

            Func<ServiceInstanceDefinition, object> fCreatorFct = x =>
            { x.Loaded = true; return factory(); };

            // No type is given, so TypeAsString stays null and monitoring prints "null" as its
            // implementation type.
            var svcInstance = CreateServiceInstanceDefinition(null, serviceName, fCreatorFct);
            // The requested hosting mode is stored on the definition, which decides how often the
            // creator runs.
            svcInstance.HostingMode = hostingMode;
            RegisterInstanceService(serviceName, svcInstance);
        }

        [DebuggerStepThrough, DebuggerNonUserCode]
        public void RegisterService(Type interfaceType, object instance)
        {
            CheckOrStart();
            // Nothing is created at once. The pass-through wrapper is resolved on the first
            // GetService.
            ServiceInstanceDefinition svcInstance = CreateServiceInstanceDefinition(interfaceType, x => new FactoryPassThrough(instance));
            svcInstance.Loaded = true;
            RegisterInstanceService(svcInstance.RegisterAs, svcInstance);
        }

        #endregion

        /// <summary>
        /// Kept only for callers of the old name; it forwards to RegisterServiceFactory.
        /// </summary>
        [DebuggerStepThrough, DebuggerNonUserCode, Obsolete("Utiliser la méthode RegisterServiceFactory")]
        public void RegisterService(IServiceFactory factory, string serviceName)
        {
            RegisterServiceFactory(factory, serviceName);
        }

        [DebuggerStepThrough, DebuggerNonUserCode]
        public void RegisterServiceFactory(IServiceFactory factory, string serviceName)
        {
            Check.CheckIsNotNullOrEmpty(serviceName, () => Check.ThrowNull("serviceName", ServicesMessageConstants.SERVICE_NAME_ISNULLOREMPTY));
            CheckOrStart();

            // The creator hands back the factory object itself, and the definition turns it into
            // an instance. The name is validated but the factory is not checked for null.
            var svcInstance = CreateServiceInstanceDefinition(null, serviceName, x => factory);
            RegisterInstanceService(svcInstance.RegisterAs, svcInstance);
        }

        [DebuggerStepThrough, DebuggerNonUserCode]
        public void RegisterService(object instance, string serviceName)
        {
            Check.CheckIsNotNullOrEmpty(serviceName, () => Check.ThrowNull("serviceName", ServicesMessageConstants.SERVICE_NAME_ISNULLOREMPTY));
            CheckOrStart();
            // Unlike the generic instance overloads, this one does not set Loaded. Loaded becomes
            // true when GetService first resolves the name.
            var svcInstance = CreateServiceInstanceDefinition(null, serviceName, x => new FactoryPassThrough(instance));

            RegisterInstanceService(serviceName, svcInstance);
        }


        #endregion

        #region UnregisterService

        [DebuggerStepThrough, DebuggerNonUserCode, SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "C'est fait par le Check.xxxx")]
        public void UnregisterService(Type interfaceType)
        {
            Check.ArgumentNotNull(interfaceType, nameof(interfaceType));
            // Unregisters under the type's full name, the same key the generic overloads use.
            UnregisterService(interfaceType.FullName);
        }

        [DebuggerStepThrough, DebuggerNonUserCode]
        public void UnregisterService<T>()
        {
            UnregisterService(typeof(T).FullName);
        }

        [DebuggerStepThrough, DebuggerNonUserCode]
        public void UnregisterService(string serviceName)
        {
            Check.CheckIsNotNullOrEmpty(serviceName, () => Check.ThrowNull("serviceName", ServicesMessageConstants.SERVICE_NAME_ISNULLOREMPTY));
            CheckOrStart();


            ServiceInstanceDefinition svcInstance;
            // Only the instance definition is removed, and its instance is not stopped. A
            // description with the same name stays, so a later GetService creates a fresh instance
            // from it.
            _instancesService.TryRemove(serviceName, out svcInstance);
        }

        #endregion

        #endregion

        #endregion

        #region Hub interface

        #region Start / Stop

        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "Obligatoire car le HUB n'est pas IDisposable"), DebuggerStepThrough, DebuggerNonUserCode]
        public void Start(IHub hub)
        {
            // Returns at once if the hub is already started or a Start is already under way, which
            // covers the nested Start(null) from CheckOrStart.
            if (!IsStarted && !_starting)
            {
                _starting = true;
                try
                {
                    // A new configuration service is created on every start. Stop disposes the
                    // previous one.
                    ConfigurationService confSvc = new ConfigurationService();
                    // An explicit directory wins; otherwise the configured hub entry with this
                    // name is used. That lookup uses SingleOrDefault, so two entries with the same
                    // hub name throw, and no entry leaves the default path.
                    if (!String.IsNullOrEmpty(_rootConfigPath))
                        confSvc.RootConfigPath = _rootConfigPath;
                    else
                    {
                        //on prend le RootConfigPath en configuration
                        string rootPath = ServicesConfiguration.Current.Hubs.Where(h => h.Name == _name).Select(h => h.RootConfigPath).SingleOrDefault();
                        if (!String.IsNullOrEmpty(rootPath))
                        {
                            confSvc.RootConfigPath = rootPath;
                        }
                    }

                    // Registered first so that the provider and every later service can resolve
                    // IConfigurationService.
                    var confSvcDef = CreateServiceInstanceDefinition<IConfigurationService>(this, confSvc, true);
                    RegisterInstanceService(confSvcDef.RegisterAs, confSvcDef);

                    if (DescriptionsProvider != null)
                    {
                        IEnumerable<IApplicationServiceDescription> defs = null;
                        try
                        {
                            // The provider receives the configuration service directly. ToArray
                            // forces a lazy sequence to run inside this try, so its errors are
                            // also wrapped with the provider's type.
                            var defsTemp = DescriptionsProvider.GetServiceDescriptions(confSvc);
                            if (defsTemp != null)
                            {
                                defs = defsTemp.ToArray();
                            }
                        }
                        catch (Exception ex)
                        {
                            throw HubManagerException.Create_SERVICE_DESCRIPTION_ProviderError(DescriptionsProvider.GetType(), ex);
                        }

                        if (defs != null)
                        {
                            foreach (IApplicationServiceDescription desc in defs)
                            {
                                // A name that the provider returns twice throws here. Descriptions
                                // added before the duplicate stay in _registeredServices.
                                if (_registeredServices.ContainsKey(desc.RegisterAs))
                                {
                                    throw HubManagerException.Create_SERVICE_DEFINED_MORE_THAN_ONE_CAUSE(desc.RegisterAs);
                                }
                                _registeredServices.TryAdd(desc.RegisterAs, desc);
                            }
                        }
                    }

                    // The log service is registered and started directly, not through
                    // StartServiceIfNeeded, so its own start is not timed or logged.
                    LogService logService = new LogService();
                    ServiceInstanceDefinition logSvcDef = CreateServiceInstanceDefinition<ILogService>(this, logService, true);
                    RegisterInstanceService(logSvcDef.RegisterAs, logSvcDef);
                    ((IBasicApplicationService)logService).Start(this);
                    // This runs last, so auto-start services can already resolve configuration,
                    // logging and every description.
                    StartAutoStartServices();
                }
                finally
                {
                    // This runs even when a step above throws. The hub is then marked started with
                    // whatever was registered so far, and CheckOrStart does not retry the start.
                    IsStarted = true;
                    _starting = false;
                }

                // Skipped when Start throws, because an exception leaves the method after the
                // finally block.
                HubStarted?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Empty on purpose; the hub has nothing to do in this phase.
        /// </summary>
        [DebuggerStepThrough, DebuggerNonUserCode]
        public void Stopping(IHub hub)
        {

        }

        /// <summary>
        /// Resolves, and so creates and starts, every description marked AutoStart. It iterates a
        /// snapshot, because resolving can trigger other registrations.
        /// </summary>
        private void StartAutoStartServices()
        {
            if (_registeredServices.Count > 0)
            {
                if (this.Log.ShouldLogInformation)
                {
                    this.Log.LogFormat(LogLevel.Information, LogCategory, "Starting autostart services for '{0}'", Name);
                }

                foreach (var sd in _registeredServices.Values.ToArray())
                {
                    if (sd.AutoStart)
                    {
                        // Called during Start, this goes through CheckOrStart, which returns at
                        // once because _starting is set.
                        GetService(sd.RegisterAs);
                    }
                }

                if (this.Log.ShouldLogInformation)
                {
                    this.Log.LogFormat(LogLevel.Information, LogCategory, "autostart services end for '{0}'", Name);
                }
            }
        }

        /// <summary>
        /// Shutdown order: Stopping for every started service except the configuration service,
        /// then removal and Dispose of the configuration service, then Stop for the rest, then
        /// clearing both dictionaries. The configuration service stays reachable during the
        /// Stopping phase so that services can still read configuration.
        /// </summary>
        [DebuggerStepThrough, DebuggerNonUserCode]
        public void Stop(IHub hub)
        {

            if (IsStarted)
            {
                try
                {
                    // Filters a snapshot of the definitions, but the LINQ query is deferred, so
                    // IsStarted is read while the loop below runs.
                    IEnumerable<IBasicApplicationService> basicServices = _instancesService.Values.ToArray().Select(o => new { o, svc = o.ActualInstance as IBasicApplicationService }).Where(a => a.svc != null && a.svc.IsStarted && !(a.svc is IConfigurationService)).Select(a => a.o.ActualInstance as IBasicApplicationService);

                    _stopping = true;

                    foreach (var svc in basicServices)
                    {
                        try
                        {
                            // The first failure aborts the loop and the rest of Stop. Only the
                            // outer finally block then runs, resetting the flags while leaving
                            // both dictionaries filled.
                            svc.Stopping(this);
                        }
                        catch (Exception e)
                        {
                            throw HubManagerException.Create_SERVICE_FAIL_WHILE_STOPPING(svc.GetType(), e);
                        }
                    }

                    // The definition is built only for its RegisterAs, the full name of
                    // IConfigurationService.
                    ServiceInstanceDefinition configDef = CreateServiceInstanceDefinition(typeof(IConfigurationService).FullName);

                    ServiceInstanceDefinition sDef;
                    // The entry is removed before it is disposed, so from here on the
                    // configuration service can no longer be resolved from this hub.
                    if (_instancesService.TryRemove(configDef.RegisterAs, out sDef))
                    {
                        ConfigurationService confSvc = sDef.ActualInstance as ConfigurationService;
                        if (confSvc != null)
                        {
                            confSvc.Dispose();
                        }
                    }

                    // The configuration service is already removed, so this snapshot holds only
                    // the other started services.
                    basicServices = _instancesService.Values.ToArray().Select(o => new { o, svc = o.ActualInstance as IBasicApplicationService }).Where(a => a.svc != null && a.svc.IsStarted).Select(a => a.o.ActualInstance as IBasicApplicationService);

                    try
                    {
                        foreach (var svc in basicServices)
                        {
                            try
                            {
                                svc.Stop(this);
                            }
                            catch (Exception e)
                            {
                                // The first Stop failure ends the loop, and any remaining services
                                // are not stopped.
                                throw HubManagerException.Create_SERVICE_FAIL_WHILE_STOPPING(svc.GetType(), e);
                            }
                        }
                    }
                    finally
                    {
                        // Runs even after a Stop failure, so the next start begins with empty
                        // dictionaries.
                        _instancesService.Clear();
                        _registeredServices.Clear();
                    }
                }
                finally
                {
                    _stopping = false;
                    // The next call that reaches CheckOrStart starts the hub again from scratch.
                    IsStarted = false;
                }
            }
        }

        /// <summary>
        /// Indique si le Hub est démarré
        /// </summary>
        public bool IsStarted { get; private set; }

        #endregion

        #region Starting services

        /// <summary>
        /// Starting means resolving: GetService creates the instance if needed and starts it.
        /// </summary>
        public void StartService(string serviceName)
        {
            GetService(serviceName);
        }

        public void StartService<T>()
        {
            GetService(typeof(T).FullName);
        }

        /// <summary>
        /// Sets Loaded to false and stops the instance if it is started. The definition stays, so a
        /// later GetService that receives the same instance starts it again. A name known only as a
        /// description is accepted without doing anything. A name in neither dictionary throws
        /// not-found.
        /// </summary>
        public void StopService(string serviceName)
        {
            Check.CheckIsNotNullOrEmpty(serviceName, () => Check.ThrowNull("serviceName", ServicesMessageConstants.SERVICE_NAME_ISNULLOREMPTY));
            CheckOrStart();
            ServiceInstanceDefinition svcInstance;
            if (_instancesService.TryGetValue(serviceName, out svcInstance))
            {
                svcInstance.Loaded = false;
                var bServ = svcInstance.ActualInstance as IBasicApplicationService;
                if (bServ != null)
                {
                    if (bServ.IsStarted)
                    {
                        bServ.Stop(this);
                    }
                }
            }
            else if (!_registeredServices.ContainsKey(serviceName))
            {
                throw HubManagerException.Create_SERVICE_NOT_FOUND(serviceName);
            }
        }

        /// <summary>
        /// Stops the service registered under typeof(T).FullName.
        /// </summary>
        public void StopService<T>()
        {
            StopService(typeof(T).FullName);
        }

        #endregion

        #region HubStarted event
        /// <summary>
        /// Raised at the end of a Start that completed without throwing.
        /// </summary>
        public event EventHandler<EventArgs> HubStarted;
        #endregion

        #region Query on services
        /// <summary>
        /// An iterator, so nothing runs until the result is enumerated. It walks only the
        /// descriptions whose subcontract list contains typeof(TSubContract).FullName, resolving
        /// and starting each one. An instance that does not implement the type is logged as a
        /// warning and skipped.
        /// </summary>
        public IEnumerable<TSubContract> GetServicesAs<TSubContract>()
        {
            Type type = typeof(TSubContract);

            foreach (var desc in _registeredServices.Where(desc => desc.Value.Subcontracts.Contains(type.FullName)))
            {
                object obj = GetService(desc.Key);

                if (obj is TSubContract)
                {
                    yield return (TSubContract)obj;
                }
                else
                {
                    if (Log.ShouldLogWarning)
                    {
                        Log.LogFormat(LogLevel.Warning, LogCategory, string.Format("The service named {0} does not implement the interface {1}, while its factory indicates it should", desc.Key, type.FullName));
                    }
                }
            }

        }

        /// <summary>
        /// Combines the live instances with the descriptions that have no live instance yet, so
        /// each name appears once. Descriptions listed this way report Loaded as false.
        /// </summary>
        public IEnumerable<ServiceInformation> RegisteredServices
        {
            get
            {
                CheckOrStart();
                var instances = InstanceServices;


                // Reading Implementation for each description can load its type.
                var registered =
                    _registeredServices.Select(desc => new { desc, insts = instances.Select(i => i.RegisterAs) })
                        .Where(a => !a.insts.Contains(a.desc.Key))
                        .Select(a => new ServiceInformation
                                         {
                                             RegisterAs = a.desc.Value.RegisterAs,
                                             ImplementationType = a.desc.Value.Implementation.AssemblyQualifiedName,
                                             Loaded = false,
                                             Subcontracts = a.desc.Value.Subcontracts
                                         });

                return instances.Union(registered);
            }
        }

        /// <summary>
        /// Lists only definitions whose ActualInstance is not null, so registered but
        /// never-resolved entries are left out. The query is deferred and is rebuilt on each
        /// enumeration.
        /// </summary>
        public IEnumerable<ServiceInformation> InstanceServices
        {
            get
            {


                CheckOrStart();
                return _instancesService.Values
                            .Select(svc => new { svc, args = GetDescription(svc) })
                            .Where(a => a.svc.ActualInstance != null)
                            .Select(a => new ServiceInformation
                            {
                                ImplementationType = a.svc.TypeAsString,
                                Instance = a.svc.ActualInstance,
                                Loaded = a.svc.Loaded,
                                RegisterAs = a.svc.RegisterAs,
                                Description = a.args[0],
                                Dependencies = a.args[1]
                            });
            }
        }

        /// <summary>
        /// Returns a two-element array: the description, then the dependencies joined by ";". For
        /// example, ServiceDependencyAttribute for NsA.IA and NsB.IB gives "NsA.IA;NsB.IB". A
        /// CbpException from ActualInstance puts a not-available message into both elements.
        /// </summary>
        private static string[] GetDescription(ServiceInstanceDefinition svc)
        {
            string[] toReturn = new string[2];
            object instance = null;
            try
            {
                instance = svc.ActualInstance;
            }
            catch (CbpException ex)
            {
                toReturn[0] = ServicesMessageConstants.GetHubManager_ServiceInstanceNotAvailable(ex.Message);
                toReturn[1] = toReturn[0];
            }

            if (instance != null)
            {
                var desc = instance.GetType()
                            .Attributes<ServiceDescriptionAttribute>(true)
                            .FirstOrDefault();

                if (desc != null)
                {
                    toReturn[0] = desc.Description;
                }

                toReturn[1] = string.Join(";", instance.GetType()
                             .Attributes<ServiceDependencyAttribute>(true)
                             .Select(sda => sda.Dependency.FullName));
            }

            return toReturn;
        }
        #endregion

        /// <summary>
        /// Positionne le chemin d'accès aux fichiers de configuration des services
        /// </summary>
        /// <param name="rootConfigPath">Root configuration path (ne doit pas être `null` sinon la méthode ne fait rien)</param>
        /// <remarks>Attention : un Stop() est exécuté</remarks>
        public void SetConfigurationPath(string rootConfigPath)
        {
            // A null or empty path leaves everything unchanged. Any other value is stored and the
            // hub is stopped, so the next call restarts it with the new path.
            if (!string.IsNullOrEmpty(rootConfigPath))
            {
                this._rootConfigPath = rootConfigPath;
                this.Stop(null);
            }
        }

        #endregion

        #region IHubAdmin (obsolete members)

        /// <summary>
        /// Liste des Hubs définis
        /// </summary>
        [Obsolete("Utilisez la propriété 'HubFactory.Hubs'")]
        public IEnumerable<IHub> Hubs { get { return HubFactory.Hubs; } }

        #endregion

        #region IHOst

        /// <summary>
        /// Also the key used to find this hub's RootConfigPath in the configuration.
        /// </summary>
        public String Name { get { return _name; } }

        /// <summary>
        /// Read only during Start. A provider set later is used on the next start.
        /// </summary>
        public IServiceDescriptionProvider DescriptionsProvider { get; set; }

        /// <summary>
        /// Consulted only for names that have no description, and only when the instance is
        /// created.
        /// </summary>
        public IServiceLocator ServiceLocator { get; set; }

        #endregion

        #region MonitorableElement

        /// <summary>
        /// Each name declared here must match a key added in OnStartMonitoring.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Déjà fait par l'ancêtre")]
        protected override void GetMonitorableAttributes(IDictionary<string, Type> monitorableAttributes)
        {
            base.GetMonitorableAttributes(monitorableAttributes);
            monitorableAttributes.Add("HubName", typeof(string));
            monitorableAttributes.Add("RegisteredServicesCount", typeof(int));
            monitorableAttributes.Add("InstanceServicesCount", typeof(int));
            monitorableAttributes.Add("StartedServicesCount", typeof(int));
            monitorableAttributes.Add("RegisteredServices", typeof(IEnumerable<string>));
            monitorableAttributes.Add("BasicApplicationServicesCount", typeof(int));
            monitorableAttributes.Add("MonitorableServices", typeof(IEnumerable<string>));
        }

        /// <summary>
        /// Keeps the instances that are of type T and, when the predicate is not null, pass it. The
        /// result is taken as an array, so the count reflects one moment.
        /// </summary>
        private IEnumerable<T> InstanceServicesAsArray<T>(Func<T, bool> predicate) where T : class
        {
            return ServiceInformationAs<T>().Where(x => predicate == null || predicate((T)x.Instance)).Select(x => x.Instance).Cast<T>().ToArray();
        }

        /// <summary>
        /// The reference comparison with default(T) keeps only instances that the as T cast
        /// accepted.
        /// </summary>
        private IEnumerable<ServiceInformation> ServiceInformationAs<T>() where T : class
        {
            return InstanceServices.Select(x => new Tuple<ServiceInformation, T>(x, x.Instance as T)).Where(x => x.Item2 != default(T)).Select(x => x.Item1);
        }

        /// <summary>
        /// Each value is computed on demand. Most of them go through InstanceServices or
        /// RegisteredServices, which call CheckOrStart, so reading a monitored value can start a
        /// stopped hub.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "c'est fait dans l'ancêtre")]
        protected override void OnStartMonitoring(IDictionary<string, Func<object>> monitorableFunc)
        {
            base.OnStartMonitoring(monitorableFunc);
            monitorableFunc.Add("HubName", () => Name);
            monitorableFunc.Add("RegisteredServicesCount", () => RegisteredServices.Count());
            monitorableFunc.Add("InstanceServicesCount", () => InstanceServices.Count());
            monitorableFunc.Add("StartedServicesCount", () => this.InstanceServicesAsArray<IBasicApplicationService>(x => x.IsStarted).Count());
            monitorableFunc.Add("RegisteredServices", () => RegisteredServices.Select(svc => String.Format(CultureInfo.CurrentCulture, "{0};{1}", svc.RegisterAs, svc.ImplementationType ?? "null")).ToArray());
            monitorableFunc.Add("BasicApplicationServicesCount", () => InstanceServicesAsArray<IBasicApplicationService>(null).Count());
            monitorableFunc.Add("MonitorableServices", () => this.ServiceInformationAs<IMonitorable>().Select(x => x.RegisterAs).ToArray());
        }
        #endregion
    }
}
