/*
 * Holds execution contexts keyed by context type and lets a per-type strategy decide how each
 * value is stored. Strategies live in a lazy-loading cache of StrategyKey entries whose loader
 * gives a type without an entry a new ThreadedContextStrategy, so per-thread storage is the
 * default. All context values, whatever their strategy, go into one shared dictionary cache that
 * each strategy indexes in its own way. A reader-writer lock guards the strategy cache: context
 * reads and writes share the read lock, while changing a strategy takes the write lock. Monitoring
 * reports the strategy of each type and a text snapshot of each stored value.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Threading;

using Ixriren.Framework.Collections.Caches;

namespace Ixriren.Framework.Services.Context
{
    /// <summary>
    /// Service de gestion des contextes
    /// </summary>
    [ServiceDescription("Ce service fournit les contextes nécessaires aux autres services.")]
    internal class ContextService : BasicApplicationService, IContextService, IDisposable
    {
        #region Fields

        /// <summary>
        /// Names under which monitoring publishes attributes. The two containing {0} are formatted
        /// with a context type or a storage key.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1802:UseLiteralsWhereAppropriate", Justification = "Since the assembly is being obfuscated, this performance warning is invalid")]
        private static readonly string MONITORABLE_CONTEXT_TYPES_COUNT = "ContextTypesCount";
        [SuppressMessage("Microsoft.Performance", "CA1802:UseLiteralsWhereAppropriate", Justification = "Since the assembly is being obfuscated, this performance warning is invalid")]
        private static readonly string MONITORABLE_CONTEXT_TYPES = "ContextTypes";
        [SuppressMessage("Microsoft.Performance", "CA1802:UseLiteralsWhereAppropriate", Justification = "Since the assembly is being obfuscated, this performance warning is invalid")]
        private static readonly string MONITORABLE_CONTEXT_TYPE_STRATEGY = "ContextType({0}).Strategy";
        [SuppressMessage("Microsoft.Performance", "CA1802:UseLiteralsWhereAppropriate", Justification = "Since the assembly is being obfuscated, this performance warning is invalid")]
        private static readonly string MONITORABLE_CONTEXT_VALUE = "Context({0}).Value";

        /// <summary>
        /// Strategy created for any context type that has none set. It must implement
        /// IContextStrategy, otherwise StrategyKey.SetStrategy throws.
        /// </summary>
        private static Type _defaultStrategy = typeof(ThreadedContextStrategy);
        private ReaderWriterLockSlim _cacheLock = new ReaderWriterLockSlim();
        private ICache<object, object> _currentCache;

        /// <summary>
        /// Keyed by context type through StrategyKey.Key, and changed under the write lock only in
        /// SetContextStrategy.
        /// </summary>
        private ICache<ICacheable> _cacheStrategies;
        private const string ContextCacheName = "ContextService_Cache";
        internal const string StrategyCacheName = "ContextService_StrategyCache";

        private const string LOGSOURCE = "Ixriren.Framework.Context";

        #endregion
        #region Constructors

        public ContextService()
            : base(LOGSOURCE)
        {
            // GetDefaultStrategy is passed in as the loader that produces an entry for a context
            // type that has none.
            _cacheStrategies = new LazyLoaderCache<ICacheable>(new DictionaryCache<ICacheable>(StrategyCacheName), GetDefaultStrategy);
            _currentCache = new DictionaryCache<object, object>(ContextCacheName);
        }

        #endregion
        #region BasicApplicationService Members

        protected override void OnStart()
        {
        }

        #endregion
        #region Helpers

        /// <summary>
        /// Récupère la stratégie par défaut
        /// </summary>
        /// <param name="desiredKey">Type de l'objet</param>
        /// <param name="value">Stratégie par défaut</param>
        /// <returns>True si récupération OK</returns>
        private bool GetDefaultStrategy(ICacheable desiredKey, out ICacheable value)
        {
            // The key is the context type, as StrategyKey exposes it, and reflection builds
            // StrategyKey for that type because the type is only known at run time. For a type C
            // this yields a StrategyKey<C> holding a fresh ThreadedContextStrategy.
            Type contextType = (Type)desiredKey.Key;
            IStrategyKeyAccessor newEntry = (IStrategyKeyAccessor)Activator.CreateInstance(typeof(StrategyKey<>).MakeGenericType(contextType));
            object defaultStrategy = Activator.CreateInstance(_defaultStrategy);

            newEntry.SetStrategy(defaultStrategy);
            value = (ICacheable)newEntry;

            // Always reports success, so loading never ends as a miss.
            return true;
        }

        private ICache<object, object> CurrentCache
        {
            get { return _currentCache; }
        }
        #endregion
        #region IContextService Members

        /// <summary>
        /// A null strategy removes the entry for T instead of storing null, leaving the loader to
        /// supply the default again. The write lock keeps context calls from running while the
        /// entry changes. Contexts already stored by the old strategy stay in the shared cache.
        /// </summary>
        public void SetContextStrategy<T>(IContextStrategy strategy)
            where T : IContext
        {
            _cacheLock.EnterWriteLock();
            try
            {
                if (strategy == null)
                {
                    _cacheStrategies.Remove(new StrategyKey<T>());
                    return;
                }

                _cacheStrategies.Put(new StrategyKey<T>() { Strategy = strategy });
            }
            finally
            {
                _cacheLock.ExitWriteLock();
            }
        }

        public void SetContext<T>(T context)
            where T : IContext
        {
            _cacheLock.EnterReadLock();
            try
            {
                // The cast holds because every entry for T is a StrategyKey<T>, whether it was put
                // by SetContextStrategy or created by the default loader.
                StrategyKey<T> sk = (StrategyKey<T>)_cacheStrategies.Get(new StrategyKey<T>());
                sk.Strategy.PutContext<T>(this.CurrentHub, this.CurrentCache, context);
            }
            finally
            {
                _cacheLock.ExitReadLock();
            }
        }

        /// <summary>
        /// Non-generic form for callers that only have a Type. It first looks for an existing entry
        /// whose ContextType matches; otherwise it builds a StrategyKey for that type by reflection
        /// so the cache can load the default. The context must be castable to IContext and to
        /// contextType, or the casts here or in StrategyKey.SetContext throw.
        /// </summary>
        public void SetContext(Type contextType, object context)
        {
            _cacheLock.EnterReadLock();
            try
            {
                IStrategyKeyAccessor sk = _cacheStrategies.KeysValues.Cast<IStrategyKeyAccessor>().Where(k => k.ContextType.Equals(contextType)).SingleOrDefault();
                // SingleOrDefault gives null when no entry for the type exists yet.
                if (sk == null)
                {
                    Type strategyKeyType = typeof(StrategyKey<>).MakeGenericType(contextType);
                    sk = (IStrategyKeyAccessor)_cacheStrategies.Get((ICacheable)Activator.CreateInstance(strategyKeyType));
                }

                sk.SetContext(this.CurrentHub, this.CurrentCache, (IContext)context);
            }
            finally
            {
                _cacheLock.ExitReadLock();
            }
        }

        public T GetContext<T>()
            where T : IContext
        {
            _cacheLock.EnterReadLock();
            try
            {
                StrategyKey<T> sk = (StrategyKey<T>)_cacheStrategies.Get(new StrategyKey<T>());
                // The strategy throws when no context of T is stored; for the threaded strategy
                // that means none stored for the calling thread.
                return sk.Strategy.GetContext<T>(this.CurrentHub, this.CurrentCache);
            }
            finally
            {
                _cacheLock.ExitReadLock();
            }
        }

        public void ClearContext<T>()
            where T : IContext
        {
            _cacheLock.EnterReadLock();
            try
            {
                StrategyKey<T> sk = (StrategyKey<T>)_cacheStrategies.Get(new StrategyKey<T>());
                sk.Strategy.ClearContext<T>(this.CurrentHub, this.CurrentCache);
            }
            finally
            {
                _cacheLock.ExitReadLock();
            }
        }

        /// <summary>
        /// Takes no lock. Returns true only when TryGet finds a strategy entry for T and that
        /// strategy holds a context of T.
        /// </summary>
        public bool HasContext<T>()
            where T : IContext
        {
            ICacheable StrategyKeyObj;
            T localContext;
            return _cacheStrategies.TryGet(new StrategyKey<T>(), out StrategyKeyObj) && ((StrategyKey<T>)StrategyKeyObj).Strategy.TryGetContext<T>(this.CurrentHub, this.CurrentCache, out localContext);
        }

        /// <summary>
        /// Collects the current context of every type whose strategy is exactly TStrategy;
        /// subclasses do not match. Types with nothing stored are left out, and with the threaded
        /// strategy only the calling thread's contexts are found.
        /// </summary>
        public IDictionary<Type, IContext> GetContexts<TStrategy>()
            where TStrategy : IContextStrategy
        {
            _cacheLock.EnterReadLock();
            try
            {
                var qsk = _cacheStrategies.KeysValues.Cast<IStrategyKeyAccessor>().Where(sk => sk.Strategy.GetType().Equals(typeof(TStrategy)));

                Dictionary<Type, IContext> ret = new Dictionary<Type, IContext>();
                foreach (var sk in qsk)
                {
                    IContext sharedCtx;
                    if (sk.TryGetContext(this.CurrentHub, this.CurrentCache, out sharedCtx))
                        ret.Add(sk.ContextType, sharedCtx);
                }

                return ret;
            }
            finally
            {
                _cacheLock.ExitReadLock();
            }
        }

        #endregion

        /// <summary>
        /// Declares a count, the list of types, one strategy attribute per registered type and one
        /// value attribute per key currently in the shared storage.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Argument is validated through the base call")]
        protected override void GetMonitorableAttributes(IDictionary<string, Type> monitorableAttributes)
        {
            base.GetMonitorableAttributes(monitorableAttributes);
            monitorableAttributes.Add(MONITORABLE_CONTEXT_TYPES_COUNT, typeof(long));
            monitorableAttributes.Add(MONITORABLE_CONTEXT_TYPES, typeof(IEnumerable<String>));

            _cacheLock.EnterReadLock();
            try
            {
                foreach (ICacheable cacheable in _cacheStrategies.KeysValues)
                {
                    Type contextType = ((IStrategyKeyAccessor)cacheable).ContextType;

                    monitorableAttributes.Add(String.Format(CultureInfo.InvariantCulture, MONITORABLE_CONTEXT_TYPE_STRATEGY, contextType), typeof(Type));
                }

                foreach (object cacheKey in _currentCache.Keys)
                {
                    monitorableAttributes.Add(String.Format(CultureInfo.InvariantCulture, MONITORABLE_CONTEXT_VALUE, cacheKey.ToString()), typeof(String));
                }
            }
            finally
            {
                _cacheLock.ExitReadLock();
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Argument is validated through the base call")]
        protected override void OnStartMonitoring(IDictionary<string, Func<object>> monitorableFunc)
        {
            base.OnStartMonitoring(monitorableFunc);
            // Counted each time the attribute is read, unlike the per-key entries below, whose
            // values are captured now.
            monitorableFunc.Add(MONITORABLE_CONTEXT_TYPES_COUNT, () => { return _cacheStrategies.Count; });

            _cacheLock.EnterReadLock();
            try
            {
                monitorableFunc.Add(MONITORABLE_CONTEXT_TYPES, () => { return _cacheStrategies.KeysValues.Select(kv => "'" + kv.Key + "'").OrderBy(cs => cs); });

                foreach (ICacheable cacheable in _cacheStrategies.KeysValues)
                {
                    IStrategyKeyAccessor accessor = (IStrategyKeyAccessor)cacheable;

                    Type contextType = accessor.ContextType;
                    // The strategy type is captured when monitoring starts, so a later
                    // SetContextStrategy is not shown.
                    Type strategyType = accessor.Strategy.GetType();
                    monitorableFunc.Add(String.Format(CultureInfo.InvariantCulture, MONITORABLE_CONTEXT_TYPE_STRATEGY, contextType), () => { return strategyType; });
                }

                // Each stored value is turned into text once, at this point. A null value shows as
                // "(null)" and a failed lookup as "(unknown)", and keys added later get no entry.
                foreach (object cacheKey in _currentCache.Keys)
                {
                    string cacheValue;
                    object retrievedValue;

                    bool isValueKnown = _currentCache.TryGet(cacheKey, out retrievedValue);
                    if (isValueKnown)
                    {
                        cacheValue = retrievedValue != null ? retrievedValue.ToString() : "(null)";
                    }
                    else
                    {
                        cacheValue = "(unknown)";
                    }
                    monitorableFunc.Add(String.Format(CultureInfo.InvariantCulture, MONITORABLE_CONTEXT_VALUE, cacheKey.ToString()), () => { return cacheValue; });
                }
            }
            finally
            {
                _cacheLock.ExitReadLock();
            }
        }

        /// <summary>
        /// Replaces the strategy cache without taking the lock.
        /// </summary>
        internal ICache<ICacheable> UnderlyingCacheStrategies
        {
            get { return _cacheStrategies; }
            set { _cacheStrategies = value; }
        }

        #region IDisposable Members

        /// <summary>
        /// Disposes only the lock. A later call that tries to enter it throws
        /// ObjectDisposedException.
        /// </summary>
        public void Dispose()
        {
            _cacheLock.Dispose();
        }

        #endregion
    }

    /// <summary>
    /// Carries the service factory attribute and has a parameterless constructor, two of the tests
    /// the discovery scan applies. It names ContextService as the implementation of
    /// IContextService.
    /// </summary>
    [ServiceFactory(typeof(IContextService))]
    public class ContextServiceFactory : BaseServiceFactory<IContextService>
    {
        public ContextServiceFactory() : base(typeof(ContextService)) { }
    }

}
