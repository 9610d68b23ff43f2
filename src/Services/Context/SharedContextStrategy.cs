/*
 * Keeps one context per type in the shared storage, keyed only by the context type, so every
 * thread sees and overwrites the same value. GetContext throws when none is stored and
 * TryGetContext reports false instead. PutContext replaces any earlier value and ClearContext
 * removes it. The hub argument is not used, and unlike the threaded strategy no lock is taken on
 * the storage.
 */
using System.Diagnostics.CodeAnalysis;

using Ixriren.Framework.Collections.Caches;

namespace Ixriren.Framework.Services.Context
{
    /// <summary>
    /// Stratégie de partage des contextes d'exécution par service de type AppDomain
    /// </summary>
    public class SharedContextStrategy : IContextStrategy
    {
        #region IContextStrategy Members

        public T GetContext<T>(IHub hub, ICache<object, object> storage)
            where T : IContext
        {
            T context;
            if (!TryGetContext<T>(hub, storage, out context))
                throw ContextException.Create_MissingSharedContext(typeof(T));
            else
                return context;
        }

        public bool TryGetContext<T>(IHub hub, ICache<object, object> storage, out T context)
            where T : IContext
        {
            Check.CheckIsNotNull(storage, () => Check.ThrowNull("storage"));

            object holder;
            if (storage.TryGet(typeof(T), out holder))
            {
                // The cast relies on the entry under typeof(T) having been stored by
                // PutContext<T>.
                context = (T)holder;
                return true;
            }

            context = default(T);
            return false;
        }

        public void PutContext<T>(IHub hub, ICache<object, object> storage, T value)
            where T : IContext
        {
            Check.CheckIsNotNull(storage, () => Check.ThrowNull("storage"));

            storage.Put(typeof(T), value);
        }

        [SuppressMessage("Microsoft.Design", "CA1004:GenericMethodsShouldProvideTypeParameter")]
        public void ClearContext<T>(IHub hub, ICache<object, object> storage)
            where T : IContext
        {
            Check.CheckIsNotNull(storage, () => Check.ThrowNull("storage"));

            storage.Remove(typeof(T));
        }

        #endregion
    }
}
