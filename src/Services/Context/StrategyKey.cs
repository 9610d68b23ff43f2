/*
 * Entry of the context service's strategy cache that ties context type T to the strategy chosen
 * for it. Through IStrategyKeyAccessor it lets non-generic code call that strategy for T. Key and
 * ContextType are both typeof(T), so every instance for the same T carries the same key.
 */
using System;
using System.Diagnostics.CodeAnalysis;

using Ixriren.Framework.Collections.Caches;

namespace Ixriren.Framework.Services.Context
{
    internal class StrategyKey<T> : ICacheable, IStrategyKeyAccessor
            where T : IContext
    {
        public object Key
        {
            get { return typeof(T); }
        }

        public string CacheName
        {
            get { return ContextService.StrategyCacheName; }
        }

        public Type ContextType
        {
            get { return typeof(T); }
        }

        public IContextStrategy Strategy { get; set; }

        public void SetStrategy(object strategy)
        {
            try
            {
                // An object that is not a strategy is reported as a context error wrapping the
                // cast exception, rather than as a bare InvalidCastException.
                this.Strategy = (IContextStrategy)strategy;
            }
            catch (InvalidCastException ex)
            {
                throw ContextException.Create_StrategyError(ex);
            }
        }

        public IContext GetContext(IHub hub, Collections.Caches.ICache<object, object> cache)
        {
            return Strategy.GetContext<T>(hub, cache);
        }

        public bool TryGetContext(IHub hub, ICache<object, object> cache, out IContext context)
        {
            T localContext;
            bool retrieved = Strategy.TryGetContext<T>(hub, cache, out localContext);
            // T is constrained to IContext, so it converts directly; on a miss this passes on
            // default(T).
            context = localContext;
            return retrieved;
        }

        public void SetContext(IHub hub, ICache<object, object> cache, IContext context)
        {
            Strategy.PutContext<T>(hub, cache, (T)context);
        }
    }
}
