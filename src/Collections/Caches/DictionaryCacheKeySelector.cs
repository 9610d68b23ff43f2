/*
 * Caches values of any type T under a key that a caller-supplied selector computes from each
 * value. Each value is wrapped in a CacheItem whose Key runs the selector on the wrapped value,
 * and the wrappers go into an inner DictionaryCache. Looking up any value that selects the same
 * key therefore finds the stored one. Name, size, counters and lock all come from that inner
 * cache.
 */
using Ixriren.Framework.Collections.Caches;
using System;
using System.Collections;
using System.Collections.Generic;

namespace Ixriren.Framework.Collections.Caches
{
    /// <remarks>Suppression du 'CA1710 : Les éléments doivent contenir un suffixe correct' car le comportement
    /// DicionnaryCacheKeySelector est unique, du fait de la specification, selon ses classes dervivées </remarks>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix", Justification = "FUSOB")]
    public class DictionaryCacheKeySelector<T> : ICache<T>, IEnumerable<T>
    {
        /// <summary>
        /// The inner store, holding CacheItem wrappers under their selected keys.
        /// </summary>
        DictionaryCache<CacheItem> _dico;
        Func<T, object> _keySelector;

        public DictionaryCacheKeySelector(string cacheName, Func<T, object> keySelector)
        {
            Check.ArgumentNotNull(keySelector, nameof(keySelector));

            _keySelector = keySelector;
            _dico = new DictionaryCache<CacheItem>(cacheName);
        }        

        public T Get(T key)
        {
            // A throwaway CacheItem carries the probe value only so that its selected key can be
            // computed. For example, with the selector x => x.Id, Get on any value with Id 5
            // returns the value stored with Id 5.
            CacheItem ci = this._dico.Get(new CacheItem(this, key));
            if (ci != null)
                return ci.Data;

            return default(T);
        }

        public void Put(T keyValue)
        {
            // The selector runs here to pick the dictionary key, and the inner Put rejects a null
            // selected key.
            this._dico.Put(new CacheItem(this, keyValue));
        }

        public bool TryGet(T key, out T value)
        {
            // Uses the inner Get, so a miss shows up as a null CacheItem. The lookup still counts
            // toward the hit ratio, because the inner Get goes through TryGet.
            var cacheItem = this._dico.Get(new CacheItem(this, key));

            if (cacheItem != null)
            {
                value = cacheItem.Data;
                return true;
            }

            value = default(T);
            return false;
        }

        public bool Exists(T key)
        {
            return this._dico.Exists(new CacheItem(this, key));
        }

        public IEnumerable<T> KeysValues
        {
            get
            {
                foreach (CacheItem value in this._dico.KeysValues)
                    yield return value.Data;
            }
        }

        public void Remove(T key)
        {
            this._dico.Remove(new CacheItem(this, key));
        }

        public void Clear()
        {
            this._dico.Clear();
        }

        public string CacheName
        {
            get { return this._dico.CacheName; }
        }

        public long Capacity
        {
            get
            {
                return this._dico.Capacity;
            }
            set
            {
                this._dico.Capacity = value;
            }
        }

        public long Count
        {
            get { return this._dico.Count; }
        }

        public int Threshold
        {
            get
            {
                return this._dico.Threshold;
            }
            set
            {
                this._dico.Threshold = value;
            }
        }

        public double HitRatio
        {
            get { return this._dico.HitRatio; }
        }

        public object Lock
        {
            get { return this._dico.Lock; }
        }

        public IEnumerator<T> GetEnumerator()
        {
            return this.KeysValues.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.KeysValues.GetEnumerator();
        }

        class CacheItem : ICacheable
        {
            DictionaryCacheKeySelector<T> _owner;
            T _Data;

            public CacheItem(DictionaryCacheKeySelector<T> owner, T data)
            {
                _owner = owner;
                _Data = data;
            }

            public T Data { get { return this._Data; } }

            public object Key
            {
                // Computed on every read by calling the owner's selector. The result is never
                // stored in the item.
                get { return _owner._keySelector(_Data); }
            }


            public string CacheName
            {
                get { return _owner.CacheName; }
            }
        }
    }
}
