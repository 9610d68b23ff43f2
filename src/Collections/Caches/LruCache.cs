#region Usings

using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

#endregion

namespace Ixriren.Framework.Collections.Caches
{
    /// <summary>
    /// cache "Least recently used" implementation
    /// </summary>
    [SuppressMessage(
        "Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Lru",
        Justification = "Last Recently Used acronym")]
    public class LruCache<TKey, TValue> : ICache<TKey, TValue>
    {
        /// <summary>
        /// Each entry keeps its own node in _LRU, so a hit or overwrite can move or unlink it in
        /// constant time instead of searching the list.
        /// </summary>
        private Dictionary<TKey, KeyValuePair<LinkedListNode<TKey>, TValue>> _KeyedValues; // contains <key, <node in lru list, value>>
        /// <summary>
        /// Ordered from least recently used at First to most recently used at Last; only that order
        /// decides which key is dropped.
        /// </summary>
        private LinkedList<TKey> _LRU;

        private string _CacheName;
        private long _Capacity;
        private int _Threshold;
        private int _Access;
        private int _Hits;

        /// <summary>
        /// ctor
        /// the capacity will be unlimited
        /// </summary>
        /// <param name="cacheName">Cache name</param>
        public LruCache(string cacheName)
            : this(cacheName, 0) 
        {
        }

        /// <summary>
        /// ctor
        /// a rebuild will be performed when the count will be equal to the checkCapacity + threshold
        /// </summary>
        /// <param name="cacheName">Cache name</param>
        /// <param name="capacity">cache capacity</param>
        public LruCache(string cacheName, long capacity)
            : this(cacheName, capacity, 0)
        {
        }

        private object _Lock = new object();
        /// <summary>
        /// ctor
        /// a rebuild will be performed when the count will be equal to the checkCapacity + threshold
        /// </summary>
        /// <param name="cacheName">Cache name</param>
        /// <param name="capacity">cache capacity</param>
        /// <param name="threshold">additionnal entry number accepted</param>
        public LruCache(string cacheName, long capacity, int threshold)
        {
            Check.CheckIsNotNullOrEmpty(cacheName, () => Check.ThrowNull("cacheName", CbpMessageID.CacheNameMustBeSpecified));

            _KeyedValues = new Dictionary<TKey, KeyValuePair<LinkedListNode<TKey>, TValue>>();
            _LRU = new LinkedList<TKey>();
            _Capacity = capacity;
            _Threshold = threshold;
            _Access = 0;
            _Hits = 0;

            _CacheName = cacheName;
        }

        /// <summary>
        /// event called when the cache count raise the capacity + threshold
        /// </summary>
        public event EventHandler<CacheCapacityReachedEventArgs<TKey>> CapacityReached;

        private void Rebuild()
        {
            // Only compacts when shrinking made the count exceed the new limit; with capacity 0
            // the cache is unlimited and nothing is rebuilt.
            if (_Capacity > 0 && _LRU.Count > _Capacity + _Threshold)
            {
                var oldLru = _LRU;
                var oldValues = _KeyedValues;

                lock (_Lock)
                {
                    _LRU = new LinkedList<TKey>();
                    _KeyedValues = new Dictionary<TKey, KeyValuePair<LinkedListNode<TKey>, TValue>>();


                    // Replays the old entries oldest first, so the order is kept and each Put past
                    // the limit drops the current oldest. With capacity 5, threshold 1 and 10
                    // entries, every Put after the 6th drops one entry, leaving 6.
                    for (LinkedListNode<TKey> k = oldLru.First; k != null; k = k.Next)
                    {
                        // The value is read from the old dictionary because the fields now point
                        // at the new, empty ones.
                        Put(k.Value, oldValues[k.Value].Value);
                    }
                }
            }
        }

        private void DoCapacityReached()
        {
            // Drops exactly one entry per call; Put calls it after each insert, so the count stays
            // at most capacity + threshold.
            if (_LRU.Count > 0)
            {
                LinkedListNode<TKey> lt = _LRU.First;
                if (CapacityReached != null)
                {
                    // Listeners see the oldest key and may change ProposedKey to have a different
                    // entry removed instead.
                    CacheCapacityReachedEventArgs<TKey> args = new CacheCapacityReachedEventArgs<TKey>(lt.Value);
                    CapacityReached(this, args);
                    // If the proposed key is not cached, Remove does nothing and the cache stays
                    // one over its limit until the next Put.
                    Remove(args.ProposedKey);
                }
                else
                {
                    Remove(lt.Value);
                }
            }
        }

        /// <summary>
        /// get the cache entry for the key. default value if no entry is founded for the key
        /// </summary>
        public TValue Get(TKey key)
        {
            TValue res;
            if (!TryGet(key, out res))
                res = default(TValue);

            return res;
        }

        /// <summary>
        /// tries to get the value the specified key
        /// </summary>
        public virtual bool TryGet(TKey key, out TValue value)
        {
            lock (_Lock)
            {
                value = default(TValue);
                // Every lookup counts as an access, so misses lower HitRatio.
                ++_Access;

                var kp = default(KeyValuePair<LinkedListNode<TKey>, TValue>);
                bool exists = _KeyedValues.TryGetValue(key, out kp);

                if (exists)
                {
                    value = kp.Value;
                    // Moving the node to the end marks the key as most recently used, putting it
                    // last in line for eviction.
                    _LRU.Remove(kp.Key);
                    _LRU.AddLast(kp.Key);

                    ++_Hits;
                }

                return exists;
            }
        }

        /// <summary>
        /// check if an entry exists for the key
        /// </summary>
        public bool Exists(TKey key)
        {
            return _KeyedValues.ContainsKey(key);
        }

        /// <summary>
        /// put the new entry into cache. if an entry with the same key exists, it will be overwritten
        /// </summary>
        public virtual void Put(TKey key, TValue value)
        {
            lock (_Lock)
            {
                var kp = default(KeyValuePair<LinkedListNode<TKey>, TValue>);
                // On overwrite the old node is unlinked first so _LRU never holds the same key
                // twice.
                if (_KeyedValues.TryGetValue(key, out kp))
                {
                    _LRU.Remove(kp.Key);
                    _KeyedValues.Remove(key);
                }

                kp = new KeyValuePair<LinkedListNode<TKey>, TValue>(new LinkedListNode<TKey>(key), value);
                _KeyedValues[key] = kp;
                _LRU.AddLast(kp.Key);

                // The limit is capacity + threshold, not capacity. With capacity 100 and threshold
                // 10, the 111th entry drops the oldest.
                if (_Capacity > 0 && _LRU.Count > _Capacity + _Threshold)
                    DoCapacityReached();
            }
        }

        /// <summary>
        /// enumerable with all keys in the cache
        /// </summary>
        public IEnumerable<TKey> Keys
        {
            get { return _KeyedValues.Keys; }
        }

        /// <summary>
        /// enumerable with all values in the cache
        /// </summary>
        public IEnumerable<TValue> Values
        {
            get
            {
                foreach (var v in _KeyedValues.Values)
                {
                    yield return v.Value;
                }
            }
        }

        /// <summary>
        /// clear the cache
        /// </summary>
        public void Clear()
        {
            lock (_Lock)
            {
                _KeyedValues.Clear();
                _LRU.Clear();

                _Hits = 0;
                _Access = 0;
            }
        }

        /// <summary>
        /// remove the entry for this key from the cache
        /// if no values is associated with the key, nothing is done
        /// </summary>
        public virtual void Remove(TKey key)
        {
            // Locked here too. Put and DoCapacityReached call it while already holding _Lock, which is reentrant.
            lock (_Lock)
            {
                var kp = default(KeyValuePair<LinkedListNode<TKey>, TValue>);
                if (_KeyedValues.TryGetValue(key, out kp))
                {
                    _LRU.Remove(kp.Key);
                    _KeyedValues.Remove(key);
                }
            }
        }

        /// <summary>
        /// cache name
        /// </summary>
        public string CacheName
        {
            get { return _CacheName; }
        }

        /// <summary>
        /// set or get the maximum number of item the cache can hold
        /// when capacity is changed, a rebuild is performed
        /// capacity is always >= 0. Zero means that the cache is unnlimited
        /// </summary>
        public long Capacity
        {
            get { return _Capacity; }
            set
            {
                if (value != _Capacity)
                {
                    Check.CheckIsTrue(value >= 0, () => Check.ThrowInvalidOperation(CbpMessageID.CapacityInvalidRange));

                    _Capacity = value;
                    Rebuild();
                }
            }
        }

        /// <summary>
        /// item count in the cache
        /// </summary>
        public long Count
        {
            get { return _KeyedValues.Count; }
        }

        /// <summary>
        /// set or get the tolerance count for the cache before performing a rebuild to reduce the number of entries
        /// it will trigger rebuild cache when Count = Capacity + Threshold
        /// when threshold is changed a rebuild is performed with the new Threshold
        /// Threshold is always >= 0 and <= Capacity
        /// </summary>
        public int Threshold
        {
            get { return _Threshold; }
            set
            {
                if (_Threshold != value)
                {
                    // Threshold cannot exceed Capacity, so with capacity 0 only a threshold of 0
                    // passes this check.
                    Check.CheckIsTrue(value >= 0 && value <= Capacity, () => Check.ThrowInvalidOperation(CbpMessageID.ThresholdInvalidRange));

                    _Threshold = value;
                    Rebuild();
                }
            }
        }

        /// <summary>
        /// return the hit ratio in percentage (0 to 100)
        /// it is computed as number of hits / number of access
        /// </summary>
        public double HitRatio
        {
            // Returns 0 before any access instead of dividing by zero. 3 hits out of 4 accesses
            // gives 75.
            get { return ((_Access != 0) ? ((double)_Hits / (double)_Access) : 0d) * 100.0; }
        }

        /// <summary>
        /// gets the object used as locker for thread safe access
        /// </summary>
        public object Lock
        {
            get
            {
                // Callers can lock on this object to group several cache calls into one atomic
                // step.
                return _Lock;
            }
        }
    }
}
