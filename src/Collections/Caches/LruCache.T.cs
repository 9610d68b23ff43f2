using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Ixriren.Framework.Collections.Caches
{
    /// <summary>
    /// cache "Least recently used" implementation
    /// </summary>
    [SuppressMessage(
        "Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Lru",
        Justification = "Last Recently Used acronym")]
    public class LruCache<T> : LruCache<object, T>, ICache<T> where T : class, ICacheable
    {
        /// <summary>
        /// ctor
        /// the capacity will be unlimited
        /// </summary>
        /// <param name="cacheName">Cache name</param>
        public LruCache(string cacheName)
            : base(cacheName)
        {
        }

        /// <summary>
        /// ctor
        /// a rebuild will be performed when the count will be equal to the checkCapacity + threshold
        /// </summary>
        /// <param name="cacheName">Cache name</param>
        /// <param name="capacity">cache capacity</param>
        public LruCache(string cacheName, long capacity)
            : base(cacheName, capacity, 0)
        {
        }

        /// <summary>
        /// ctor
        /// a rebuild will be performed when the count will be equal to the checkCapacity + threshold
        /// </summary>
        /// <param name="cacheName">Cache name</param>
        /// <param name="capacity">cache capacity</param>
        /// <param name="threshold">additionnal entry number accepted</param>
        public LruCache(string cacheName, long capacity, int threshold)
            : base(cacheName, capacity, threshold)
        {
        }

        /// <summary>
        /// get the cache entry for the key. null if no entry is founded for the key
        /// </summary>
        T ICache<T>.Get(T key)
        {
            // The item only carries the lookup key; the value found is the cached instance stored
            // under that key, not the argument.
            Check.CheckIsNotNull(key, () => Check.ThrowNull("key", CbpMessageID.KeyCannotBeNull));
            return Get(key.Key);
        }

        /// <summary>
        /// put the new entry into cache. if an entry with the same key exists, it will be overwritten
        /// </summary>
        void ICache<T>.Put(T keyValue)
        {
            Check.CheckIsNotNull(keyValue, () => Check.ThrowNull("keyValue", CbpMessageID.KeyCannotBeNull));
            // A null Key would fail as a dictionary key, so it is rejected here with its own
            // message.
            Check.CheckIsNotNull(keyValue.Key, () => Check.ThrowNull("keyValue.Key", CbpMessageID.KeyOfICacheableCannotBeNull));

            // The item is its own value, stored under its Key. A later item with an equal Key
            // replaces it and becomes the most recently used.
            base.Put(keyValue.Key, keyValue);
        }

        /// <summary>
        /// tries to get the value the specified key
        /// </summary>
        bool ICache<T>.TryGet(T key, out T value)
        {
            Check.CheckIsNotNull(key, () => Check.ThrowNull("key", CbpMessageID.KeyCannotBeNull));
            // This goes through TryGet, so the lookup is counted in HitRatio and a hit moves the
            // key to most recently used.
            return base.TryGet(key.Key, out value);
        }

        /// <summary>
        /// check if an entry exists for the key
        /// </summary>
        bool ICache<T>.Exists(T key)
        {
            Check.CheckIsNotNull(key, () => Check.ThrowNull("key", CbpMessageID.KeyCannotBeNull));
            // Unlike TryGet, this neither counts an access nor changes the eviction order.
            return Exists(key.Key);
        }

        /// <summary>
        /// enumerable with all entries in the cache
        /// </summary>
        IEnumerable<T> ICache<T>.KeysValues
        {
            get { return KeysValues; }
        }

        /// <summary>
        /// enumerable with all entries in the cache
        /// </summary>
        protected IEnumerable<T> KeysValues
        {
            // Values are the cached items themselves, which also carry their keys, so one sequence
            // serves as both keys and values.
            get { return Values; }
        }

        /// <summary>
        /// remove the entry for this key from the cache
        /// if no values is associated with the key, nothing is done
        /// </summary>
        void ICache<T>.Remove(T key)
        {
            Check.CheckIsNotNull(key, () => Check.ThrowNull("key", CbpMessageID.KeyCannotBeNull));
            // If nothing is cached under the item's Key, nothing is removed.
            base.Remove(key.Key);
        }

        /// <summary>
        /// clear the cache
        /// </summary>
        void ICache<T>.Clear()
        {
            Clear();
        }
    }
}
