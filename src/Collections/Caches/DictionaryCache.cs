/*
 * Keeps values in a dictionary guarded by one lock object, and counts lookups and hits to report a
 * hit ratio. The two-parameter class implements the cache interface explicitly. Each explicit
 * member forwards to a protected member that does the locked work. The one-parameter subclass
 * stores each ICacheable item under its own Key and reaches those protected members through an
 * interface-typed reference to itself. Capacity and Threshold stay at zero, so entries remain
 * until they are removed or cleared.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Ixriren.Framework.Collections.Caches
{
	/// <summary>
	/// Représente un cache de type dictionnaire
	/// </summary>
	public class DictionaryCache<TKey,TValue>:ICache<TKey,TValue>
	{
		/// <summary>
		/// Clear and the Storage setter replace this field wholesale, so every member reads it anew
		/// under _Lock on each call.
		/// </summary>
		IDictionary<TKey,TValue> _Cache;
		string _CacheName;
	    /// <summary>
	    /// _Access counts every TryGet call and _Hits counts the ones that found the key. Both
	    /// change only under _Lock, and Clear resets them together.
	    /// </summary>
	    int _Access;
	    int _Hits;
        /// <summary>
        /// The one monitor for all reads and writes of the dictionary and the counters. The Lock
        /// property hands out this same object.
        /// </summary>
        object _Lock = new object();

        /// <summary>
        /// Constructeur du cache de type dictionaire
        /// </summary>
        public DictionaryCache(string cacheName)
		{
            // A null or empty name is rejected before any state is set.
            Check.CheckIsNotNullOrEmpty(cacheName,() =>
            {
                Check.ThrowNull("cacheName", CbpMessageID.CacheNameMustBeSpecified);
            });
			this._Cache = new Dictionary<TKey,TValue>();

		    this._Access = 0;
		    this._Hits = 0;
		    this._CacheName = cacheName;
		}

        /// <summary>
        /// Code in the same assembly can read or swap the backing dictionary here directly, without
        /// taking _Lock and without touching the counters.
        /// </summary>
        internal IDictionary<TKey, TValue> Storage
        {
            get { return this._Cache; }
            set { this._Cache = value; }
        }

        #region ICache<O> Members

        /// <summary>
        /// The explicit interface members are the public entry points. Each forwards to the
        /// protected member of the same name, which the subclass reaches through an interface
        /// reference.
        /// </summary>
        TValue ICache<TKey,TValue>.Get(TKey key)
        {
            return this.Get(key);
        }
        
        /// <summary>
        /// <see cref="Ixriren.Framework.Collections.Caches.ICache{TKey,TValue}.Get(TKey)"/>
        /// </summary>
		protected TValue Get(TKey key)
        {
            TValue value;
            // Because Get goes through TryGet, it counts as one access and, if the key is found,
            // one hit. A miss yields default(TValue), so here a stored default cannot be told
            // apart from a missing key.
            if (!TryGet(key, out value))
                value = default(TValue);
            
            return value;
        }

        /// <summary>
        /// <see cref="Ixriren.Framework.Collections.Caches.ICache{TKey,TValue}.TryGet(TKey,TValue%)" />
        /// </summary>
        public virtual bool TryGet(TKey key, out TValue value)
        {
            lock (this._Lock)
            {
                // The access is counted before the lookup, so misses lower the ratio. For example,
                // 3 keys found in 4 calls gives 75.
                this._Access++;
                bool found = this._Cache.TryGetValue(key, out value);
                if (found)
                    this._Hits++;
                return found;
            }
        }

        /// <summary>
        /// <see cref="Ixriren.Framework.Collections.Caches.ICache{TKey,TValue}.Exists" />
        /// </summary>
        public virtual bool Exists(TKey key)
        {
            // Not counted in HitRatio.
            lock (this._Lock)
            {
                return this._Cache.ContainsKey(key);
            }
        }

        void ICache<TKey,TValue>.Put(TKey key, TValue value)
        {
            Put(key,value);
        }

        /// <summary>
        /// <see cref="Ixriren.Framework.Collections.Caches.ICache{TKey,TValue}.Put"/>
        /// </summary>
		protected void Put(TKey key, TValue value)
		{
            lock (this._Lock)
            {
                // The indexer adds a new key or overwrites the value of an existing one. Putting
                // the same key twice keeps only the last value, and Count does not grow.
                this._Cache[key] = value;
            }
		}

        IEnumerable<TKey> ICache<TKey,TValue>.Keys
        {
            get 
            { 
                return this.Keys;
            }
        }

        /// <summary>
        /// <see cref="Ixriren.Framework.Collections.Caches.ICache{TKey,TValue}.Keys" />
        /// </summary>
        protected IEnumerable<TKey> Keys
        {
            get
            {
                // On ne retourne pas directemment le KeyCollection du dico
                // car rien n'empeche l'utilisateur de modifier la collection des clefs 
                // pendant qu'il itere dessus.
                // Une exception se produirait le plus probablement.
                lock (this._Lock)
                {
                    // The copy is taken while the lock is held, so entries added or removed after
                    // the call do not show up in it.
                    return this._Cache.Keys.ToArray();
                }
            }
        }

        IEnumerable<TValue> ICache<TKey, TValue>.Values
        {
            get 
            { 
                return this.Values;
            }
        }

        /// <summary>
        /// <see cref="Ixriren.Framework.Collections.Caches.ICache{TKey,TValue}.Values" />
        /// </summary>
		protected IEnumerable<TValue> Values
		{
			get
			{
				lock (this._Lock)
				{
					// Same snapshot approach as Keys: values are copied under the lock, so the
					// result stays fixed after the call returns.
					return _Cache.Values.ToArray();
				}
			}
		}

        void ICache<TKey,TValue>.Clear()
        {
            Clear();
        }

        /// <summary>
        /// <see cref="Ixriren.Framework.Collections.Caches.ICache{TKey,TValue}.Clear" />
        /// </summary>
		protected void Clear()
		{
            lock (this._Lock)
            {
                // A fresh dictionary replaces the old one rather than being emptied in place.
                // Snapshots already handed out keep the old entries. The counters restart at zero,
                // so HitRatio reads 0 until the next lookup.
                this._Cache = new Dictionary<TKey,TValue>();
                this._Hits = 0;
                this._Access = 0;
            }
		}

        void ICache<TKey,TValue>.Remove(TKey key)
        {
            Remove(key);
        }

        /// <summary>
        /// <see cref="Ixriren.Framework.Collections.Caches.ICache{TKey,TValue}.Remove" />
        /// </summary>
        protected void Remove(TKey key)
        {
            // Removing a key that is absent does nothing.
            lock (this._Lock)
                this._Cache.Remove(key);
        }

        /// <summary>
        /// <see cref="Ixriren.Framework.Collections.Caches.ICache{TKey,TValue}.CacheName"/>
        /// </summary>
        public string CacheName
        {
            get { return this._CacheName; }
        }

        /// <summary>
        /// <see cref="Ixriren.Framework.Collections.Caches.ICache{TKey,TValue}.Capacity"/>
        /// </summary>
        public long Capacity
        {
            get
            {
                // Always zero, and the setter discards its value: this cache has no size limit and
                // never evicts.
                return 0;
            }
            set
            {
            }
        }

        /// <summary>
        /// <see cref="Ixriren.Framework.Collections.Caches.ICache{TKey,TValue}.Count"/>
        /// </summary>
        public long Count
        {
            // Counts distinct keys, since Put overwrites duplicates.
            get { return this._Cache.Count; }
        }

        /// <summary>
        /// <see cref="Ixriren.Framework.Collections.Caches.ICache{TKey,TValue}.Threshold"/>
        /// </summary>
        public int Threshold
        {
            get
            {
                // Threshold is likewise fixed at zero, and assigned values are ignored.
                return 0;
            }
            set
            {
            }
        }

        /// <summary>
        /// <see cref="Ixriren.Framework.Collections.Caches.ICache{TKey,TValue}.HitRatio"/>
        /// </summary>
        public double HitRatio
        {
            get 
            {
                double ratio = 0.0;
                // The zero check avoids 0/0, so a new or just-cleared cache reports 0.
                if (this._Access != 0)
                    ratio = ((double)this._Hits) / ((double)this._Access);

                // The ratio is scaled to a percentage: 1 hit in 8 accesses gives 0.125 * 100 =
                // 12.5.
                return ratio * 100.0;
            }
        }

        /// <summary>
        /// <see cref="Ixriren.Framework.Collections.Caches.ICache{TKey,TValue}.Lock"/>
        /// </summary>
        public object Lock
        {
            // This is the object every member locks on, so holding it blocks all other operations
            // on this cache.
            get { return this._Lock; }
        }

		#endregion

        /// <summary>
        /// <see cref="Object.ToString"/>
        /// </summary>
        public override string ToString()
        {
            // The display text comes from a format resource filled with the cache name.
            return string.Format(CultureInfo.CurrentCulture, CbpMessageID.CacheName, this._CacheName);
        }
    }


    /// <summary>
	/// Représente un cache de type dictionnaire
	/// </summary>
	public class DictionaryCache<T>:DictionaryCache<object,T>, ICache<T> where T:class, ICacheable 
	{
		/// <summary>
		/// An interface-typed reference to this instance. Calling through it reaches the explicit
		/// ICache&lt;object,T&gt; members, and through them the protected implementations that lock
		/// and count.
		/// </summary>
		ICache<object,T> _this;

        /// <summary>
        /// Constructeur de cache
        /// </summary>
		public DictionaryCache(string cacheName)
            :base(cacheName)
		{
            this._this = this;
		}
        
        /// <summary>
        /// <see cref="Ixriren.Framework.Collections.Caches.ICache{TKey,TValue}.Get(TKey)"/>
        /// </summary>
        public T Get(T key)
        {
            // A null item is rejected. The lookup uses the item's Key, so any item whose Key
            // equals that of a stored item finds the stored value.
            Check.CheckIsNotNull(key,() =>
            {
                Check.ThrowNull("key", CbpMessageID.KeyCannotBeNull);
            });
            return this._this.Get(key.Key);
        }

        /// <summary>
        /// <see cref="Ixriren.Framework.Collections.Caches.ICache{TKey,TValue}.Put"/>
        /// </summary>
        public void Put(T keyValue)
        {
            Check.CheckIsNotNull(keyValue,() =>
            {
                Check.ThrowNull("keyValue",CbpMessageID.KeyCannotBeNull);
            });
            // A null Key is rejected as well. The item itself is the stored value, filed under its
            // Key.
            Check.CheckIsNotNull(keyValue.Key,() =>
            {
                Check.ThrowNull("keyValue.Key",CbpMessageID.KeyOfICacheableCannotBeNull);
            });
            this._this.Put(keyValue.Key, keyValue);
        }

        /// <summary>
        /// <see cref="Ixriren.Framework.Collections.Caches.ICache{TKey,TValue}.TryGet(TKey,TValue%)" />
        /// </summary>
        public bool TryGet(T key, out T value)
        {
            Check.CheckIsNotNull(key,() =>
            {
                Check.ThrowNull("key", CbpMessageID.KeyCannotBeNull);
            });
            // Uses the same key mapping as Get, but returns whether the key was found and passes
            // the value out.
            return this._this.TryGet(key.Key, out value);
        }

        /// <summary>
        /// <see cref="Ixriren.Framework.Collections.Caches.ICache{TKey,TValue}.Exists" />
        /// </summary>
        public bool Exists(T key)
        {
            Check.CheckIsNotNull(key,() =>
            {
                Check.ThrowNull("key", CbpMessageID.KeyCannotBeNull);
            });
            return this._this.Exists(key.Key);
        }

        /// <summary>
        /// <see cref="Ixriren.Framework.Collections.Caches.ICache{TKey,TValue}.Keys" />
        /// </summary>
        public IEnumerable<T> KeysValues
        {
            get
            {
                // The Values snapshot is taken when enumeration starts, so the yielded items are
                // the ones present at that moment.
                foreach (T cacheable in this._this.Values)
                    yield return cacheable;
            }
        }

        /// <summary>
        /// <see cref="Ixriren.Framework.Collections.Caches.ICache{TKey,TValue}.Remove" />
        /// </summary>
        public void Remove(T key)
        {
            Check.CheckIsNotNull(key,() =>
            {
                Check.ThrowNull("key", CbpMessageID.KeyCannotBeNull);
            });
            this._this.Remove(key.Key);
        }


        /// <summary>
        /// <see cref="Ixriren.Framework.Collections.Caches.ICache{TKey,TValue}.Clear" />
        /// </summary>
        public new void Clear()
        {
            // Hides the protected base Clear with a public one that forwards through the
            // interface, emptying the entries and resetting the hit counters.
            this._this.Clear();
        }
	}

}
