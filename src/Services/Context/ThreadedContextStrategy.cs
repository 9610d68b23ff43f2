/*
 * Gives each managed thread its own context per type. Keys in the shared storage pair the context
 * type with the calling thread's managed id, and values are wrappers that record the thread, the
 * context and the last access time. Every read, write and clear runs under the storage's lock, so
 * the lookup-then-update in PutContext cannot interleave with another thread. Reading refreshes
 * LastAccess, and within this class an entry is removed only by ClearContext on the same thread.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading;

using Ixriren.Framework.Collections.Caches;

namespace Ixriren.Framework.Services.Context
{
    /// <summary>
    /// Stratégie de partage des contextes d'exécution par thread
    /// </summary>
    public class ThreadedContextStrategy : IContextStrategy
    {
        #region IContextStrategy Members

        public T GetContext<T>(IHub hub, ICache<object, object> storage)
            where T : IContext
        {
            T context;
            // The exception carries the thread id, because another thread may still hold a context
            // of T.
            if (!TryGetContext<T>(hub, storage, out context))
                throw ContextException.Create_MissingThreadContext(typeof(T), Thread.CurrentThread.ManagedThreadId);
            else
                return context;
        }

        public bool TryGetContext<T>(IHub hub, ICache<object, object> storage, out T context)
            where T : IContext
        {
            Check.CheckIsNotNull(storage, () => Check.ThrowNull("storage"));

            // The key is built from the calling thread, so a context put on one thread is not
            // found from another. If thread 7 puts a context of type C, thread 9 calling
            // TryGetContext<C> gets false.
            lock (storage.Lock)
            {
                object key = CreateKey<T>();

                object value;
                if (storage.TryGet(key, out value))
                {
                    ThreadedContextInfo tmpContext = (ThreadedContextInfo)value;
                    tmpContext.LastAccess = DateTime.Now;
                    context = (T)tmpContext.CurrentContext;
                    return true;
                }
                else
                {
                    context = default(T);
                    return false;
                }
            }
        }

        public void PutContext<T>(IHub hub, ICache<object, object> storage, T value)
            where T : IContext
        {
            Check.CheckIsNotNull(storage, () => Check.ThrowNull("storage"));

            lock (storage.Lock)
            {
                object key = CreateKey<T>();

                object _retrievedValue;
                // An existing wrapper is updated in place rather than replaced, so the storage
                // keeps the same object under the key.
                if (storage.TryGet(key, out _retrievedValue))
                {
                    ThreadedContextInfo tmpContext = (ThreadedContextInfo)_retrievedValue;
                    tmpContext.CurrentThread = Thread.CurrentThread;
                    tmpContext.LastAccess = DateTime.Now;
                    tmpContext.CurrentContext = value;
                    return;
                }

                // The first put for this thread and type creates the wrapper.
                ThreadedContextInfo threadedContext = new ThreadedContextInfo() { CurrentThread = Thread.CurrentThread, CurrentContext = value, LastAccess = DateTime.Now };
                storage.Put(key, threadedContext);
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1004:GenericMethodsShouldProvideTypeParameter")]
        public void ClearContext<T>(IHub hub, ICache<object, object> storage)
            where T : IContext
        {
            Check.CheckIsNotNull(storage, () => Check.ThrowNull("storage"));

            lock (storage.Lock)
            {
                object key = CreateKey<T>();
                storage.Remove(key);
            }
        }

        #endregion
        #region Helpers

        /// <summary>
        /// Pairs the context type with the managed thread id, giving each thread its own slot
        /// per context type. The result is a tuple of both, which is the text monitoring shows as the
        /// key.
        /// </summary>
        private static object CreateKey<T>()
            where T : IContext
        {
            return Tuple.Create(typeof(T), Thread.CurrentThread.ManagedThreadId);
        }

        #endregion
        #region Nested Types

        /// <summary>
        /// Wrapper stored for each thread and type. Its ToString is the text that context
        /// monitoring reports for the entry.
        /// </summary>
        private class ThreadedContextInfo
        {
            [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Propriété autoimplémentée")]
            public Thread CurrentThread { get; set; }
            [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Propriété autoimplémentée")]
            public DateTime LastAccess { get; set; }
            public object CurrentContext { get; set; }

            /// <summary>
            /// CurrentThread is set whenever a wrapper is created or updated in this class, so it
            /// is present when the text is built.
            /// </summary>
            public override string ToString()
            {
                return ServicesMessageConstants.GetThreadedContextValue(this.CurrentThread.ManagedThreadId, this.CurrentContext);
            }
        }

        #endregion
    }
}
