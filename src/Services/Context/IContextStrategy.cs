/*
 * A strategy decides where a context of a given type lives. Each call is given the hub and an
 * object-keyed cache to keep it in, and gets, tries to get, puts or clears one context type.
 */
using Ixriren.Framework.Collections.Caches;

namespace Ixriren.Framework.Services.Context
{
    /// <summary>
    /// Stratégie de stockage des contextes (par thread, partagée...).
    /// </summary>
    public interface IContextStrategy
    {
        T GetContext<T>(IHub hub, ICache<object, object> storage) where T : IContext;

        bool TryGetContext<T>(IHub hub, ICache<object, object> storage, out T context) where T : IContext;

        void PutContext<T>(IHub hub, ICache<object, object> storage, T value) where T : IContext;

        void ClearContext<T>(IHub hub, ICache<object, object> storage) where T : IContext;
    }
}
