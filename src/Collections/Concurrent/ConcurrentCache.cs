/*
 * Caches values by key in a ConcurrentDictionary, wrapping each value in a node that records a hit
 * count and a sequence number for its last access. GetOrAdd trims the dictionary first when it has
 * reached Size, then adds or fetches the node and reads its value, which itself counts as an
 * access. Trimming ranks a snapshot of the entries by recency (Lru) or by hits then recency (Lfu),
 * and removes the lowest-ranked Threshold entries through TryRemove. In None mode nothing is
 * stored and the factory runs on every call.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Ixriren.Framework.Collections.Concurrent
{
    [SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix", Justification = "Règle de nommage à la con...")]
    public class ConcurrentCache<TKey, TValue> : IEnumerable<KeyValuePair<TKey, TValue>>
    {
        private ConcurrentDictionary<TKey, CacheNode<TValue>> Entries;

        public ConcurrentCache(CacheMode mode, int size, int threshold)
        {
            Mode = mode;
            Size = Math.Max(size, 1);
            // Threshold is how many entries one trim evicts, kept between 1 and Size; for example,
            // size 100 with threshold 0 gives 1, and with threshold 500 gives 100.
            Threshold = Math.Min(Math.Max(threshold, 1), Size);
            Entries = new ConcurrentDictionary<TKey, CacheNode<TValue>>();
        }

        /// <summary>
        /// The default evicts a tenth of the size; for size 5 the integer division gives 0, which
        /// the main constructor raises to 1.
        /// </summary>
        public ConcurrentCache(CacheMode mode, int size)
            : this(mode, size, size / 10)
        {
        }

        public CacheMode Mode { get; private set; }

        public int Size { get; private set; }

        public int Threshold { get; private set; }

        public int Count
        {
            get { return Entries.Count; }
        }

        public TValue GetOrAdd(TKey key, TValue value)
        {
            return GetOrAdd(key, k => value);
        }

        public TValue GetOrAdd(TKey key, Func<TKey, TValue> valueFactory)
        {
            if (Mode == CacheMode.None)
            {
                // Nothing is cached, so the factory runs again on each call for the same key.
                return valueFactory(key);
            }

            // Trimming runs before the add, so a miss on a full cache first makes room.
            TrimExcessEntriesIfNeeded();

            // Reading Value bumps the node's hits and last-access stamp, so both a new entry and
            // an existing one count as accessed.
            return Entries.GetOrAdd(key, k => new CacheNode<TValue>(valueFactory(k))).Value;
        }

        public void Clear()
        {
            Entries.Clear();
        }

        public bool TryRemove(TKey key)
        {
            TValue tmp;
            return TryRemove(key, out tmp);
        }

        public bool TryRemove(TKey key, out TValue value)
        {
            CacheNode<TValue> node = null;
            if (Entries.TryRemove(key, out node))
            {
                value = node.Value;
                return true;
            }

            value = default(TValue);
            return false;
        }

        private void TrimExcessEntriesIfNeeded()
        {
            if (Entries.Count >= Size)
            {
                IEnumerable<TKey> keysToRemove = Enumerable.Empty<TKey>();
                switch (Mode)
                {
                    case CacheMode.Lru:
                        // Most recent comes first, so skipping Size - Threshold keeps the newest
                        // entries; with Size 100, Threshold 10 and 100 entries, the 10 oldest are
                        // removed.
                        keysToRemove = Entries.ToArray().OrderByDescending(e => e.Value.LastAccess).Skip(Size - Threshold).Select(e => e.Key);
                        break;
                    case CacheMode.Lfu:
                        // Entries with equal hit counts are ordered by recency, so among the least
                        // used, the least recently touched fall into the removed tail.
                        keysToRemove = Entries.ToArray().OrderByDescending(e => e.Value.Hits).ThenByDescending(e => e.Value.LastAccess).Skip(Size - Threshold).Select(e => e.Key);
                        break;
                    default:
                        // Any other mode leaves the dictionary untouched, so it can grow past
                        // Size.
                        return;
                }

                foreach (var key in keysToRemove)
                {
                    TryRemove(key);
                }
            }
        }

        public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator()
        {
            foreach (var n in Entries)
            {
                // Reading n.Value.Value counts as an access, so enumerating raises every entry's
                // hits and refreshes its recency.
                yield return new KeyValuePair<TKey, TValue>(n.Key, n.Value.Value);
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        private class CacheNode<T>
        {
            private T _Value;
            /// <summary>
            /// Because it is static, one counter is shared by all nodes of the same constructed
            /// type across cache instances; it gives LastAccess an order, not a time.
            /// </summary>
            private static ulong CacheAccessCount = 0;

            public CacheNode(T value)
            {
                _Value = value;
                OnAccessed();
            }

            internal ulong LastAccess { get; private set; }

            internal ulong Hits { get; private set; }

            public T Value
            {
                get
                {
                    OnAccessed();
                    return _Value;
                }
            }

            private void OnAccessed()
            {
                // not thread-safe! but that's by-design, we don't care about an LRU or LFU queue
                // we don't want a perfect queue, just one that gets us close enough
                LastAccess = CacheAccessCount++;
                Hits++;
            }
        }
    }
}
