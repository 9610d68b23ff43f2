/*
 * Wraps another cache and fills it on demand: a lookup that misses calls a loading delegate and
 * stores what it returns. The wrapped cache is either passed to the first constructor or, with the
 * name-based constructor, fetched by name from CacheManager on first use. Every operation other
 * than the load forwards to the wrapped cache, so the name, counters, capacity and lock are the
 * wrapped cache's.
 */
using Ixriren.Framework.Threading;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Ixriren.Framework.Collections.Caches
{
	/// <summary>
    /// Cache Lazy
	/// </summary>
	public class LazyLoaderCache<T>:ICache<T> where T : ICacheable
	{
        /// <summary>
        /// Null until first use when the cache is built by name; the CacheToWrap property then sets
        /// it.
        /// </summary>
        ICache<ICacheable> _CacheToWrap;
        TryGetDelegate<T,T> _LoadingFunction;
        /// <summary>
        /// Set only by the name-based constructor, and read only when the wrapped cache has to be
        /// fetched from CacheManager.
        /// </summary>
        string _CacheName;

        /// <summary>
        /// Constructeur de l'optimiseur d'accession
        /// </summary>
        public LazyLoaderCache(ICache<ICacheable> cacheToWrap,TryGetDelegate<T,T> loadingFunction)
        {
            Check.CheckIsNotNull(loadingFunction,() =>
            {
                Check.ThrowNull("loadingFunction");
            });
            this._LoadingFunction = loadingFunction;
            this._CacheToWrap = cacheToWrap;
        }

        /// <summary>
        /// Passing null to the first constructor defers the wrapped cache. CacheToWrap later passes
        /// the name given here to CacheManager.GetOrCreate, which creates a cache if none has that
        /// name yet.
        /// </summary>
        public LazyLoaderCache(TryGetDelegate<T, T> loadingFunction, string cacheName)
            : this(null, loadingFunction)
        {
            Check.CheckIsNotNull(cacheName, () =>
            {
                Check.ThrowNull("cacheName", CbpMessageID.CacheNameMustBeSpecified);
            });
            this._CacheName = cacheName;
            this._LoadingFunction = loadingFunction;
            this._CacheToWrap = null;
        }

        ICache<ICacheable> CacheToWrap
        {
            get
            {
                //CacheToWrap peut être instancié après le constructeur
                //(utilisation de CacheManager et le Cache reel n'a pas le temps de se créer avant)
                //Pour les classes filles, c'est toujours CacheManager
                if (this._CacheToWrap == null)
                    lock (this)
                    {
                        this._CacheToWrap = CacheManager.Current.GetOrCreate(_CacheName);
                        // Throws an argument error naming the cache and this type if CacheManager
                        // returned no cache.
                        Check.ArgumentNotNull(this._CacheToWrap, string.Format(CultureInfo.CurrentCulture, "Impossible de créer le cache '{0}' depuis {1}", this._CacheName, this.GetType().FullName));
                    }

                return this._CacheToWrap;
            }

        }

        #region ICache<T> Membres


        /// <summary>
        /// <see cref="Ixriren.Framework.Collections.Caches.ICache{TKey,TValue}.Get(TKey)"/>
        /// </summary>
        public T Get(T key)
        {
            T value;
            if (!this.TryGet(key, out value))
                value = default(T);
            
            return value;
        }



        /// <summary>
        /// <see cref="Ixriren.Framework.Collections.Caches.ICache{TKey,TValue}.Put"/>
        /// </summary>
        public void Put(T keyValue)
        {
            this.CacheToWrap.Put(keyValue);
        }


        /// <summary>
        /// Permet d'avoir une version secures des valeurs
        /// </summary>
        public bool TryGet(T key, out T value)
        {
            ICacheable val;
            // Fast path: a hit in the wrapped cache returns without taking the per-key lock.
            if (!this.CacheToWrap.TryGet(key, out val))
            {
                // The lock key mixes this instance's hash with the item key's hash, so concurrent
                // misses on the same key in this cache go through one lock. Keys whose hashes
                // combine to the same value share that lock.
                using (LockManager.Lock(this.GetHashCode() ^ key.Key.GetHashCode()))
                {
                    // Second lookup under the lock: a thread that waited finds the value the first
                    // thread loaded and does not call the loader again.
                    if(!this.CacheToWrap.TryGet(key, out val))
                    {
                        // If the load succeeds, the value is stored through Put so later lookups
                        // hit. If it fails, nothing is stored, value holds whatever the loader
                        // set, and the method returns false.
                        if (_LoadingFunction(key, out value))
                        {
                            Put(value);
                            return true;
                        }
                    }
                    else
                    {
                        value = (T)val;
                        return true;
                    }
                }
                return false;
            }
            value = (T)val;
            return true;
        }


        /// <summary>
        /// <see cref="Ixriren.Framework.Collections.Caches.ICache{TKey,TValue}.Exists" />
        /// </summary>
        public bool Exists(T key)
        {
            // Checks the wrapped cache only and never triggers a load.
            return this.CacheToWrap.Exists(key);
        }


        /// <summary>
        /// <see cref="Ixriren.Framework.Collections.Caches.ICache{TKey,TValue}.Keys" />
        /// </summary>
        public IEnumerable<T> KeysValues
        {
            get
            {
                // Each element is cast to T, so an element of another ICacheable type in the
                // wrapped cache makes enumeration throw.
                foreach(ICacheable cacheable in this.CacheToWrap.KeysValues)
                    yield return (T)cacheable;
            }
        }


        /// <summary>
        /// <see cref="Ixriren.Framework.Collections.Caches.ICache{TKey,TValue}.Remove" />
        /// </summary>
        public void Remove(T key)
        {
            this.CacheToWrap.Remove(key);
        }


        /// <summary>
        /// <see cref="Ixriren.Framework.Collections.Caches.ICache{TKey,TValue}.Clear" />
        /// </summary>
        public void Clear()
        {
            this.CacheToWrap.Clear();
        }


        /// <summary>
        /// <see cref="Ixriren.Framework.Collections.Caches.ICache{TKey,TValue}.CacheName"/>
        /// </summary>
        public string CacheName
        {
            get
            {
                return this.CacheToWrap.CacheName;
            }
        }


        /// <summary>
        /// <see cref="Ixriren.Framework.Collections.Caches.ICache{TKey,TValue}.Capacity"/>
        /// </summary>
        public long Capacity
        {
            get
            {
                return this.CacheToWrap.Capacity;
            }
            set
            {
                this.CacheToWrap.Capacity = value;
            }
        }


        /// <summary>
        /// <see cref="Ixriren.Framework.Collections.Caches.ICache{TKey,TValue}.Count"/>
        /// </summary>
        public long Count
        {
            get { return this.CacheToWrap.Count; }
        }


        /// <summary>
        /// <see cref="Ixriren.Framework.Collections.Caches.ICache{TKey,TValue}.Threshold"/>
        /// </summary>
        public int Threshold
        {
            get
            {
                return this.CacheToWrap.Threshold;
            }
            set
            {
                this.CacheToWrap.Threshold = value;
            }
        }


        /// <summary>
        /// <see cref="Ixriren.Framework.Collections.Caches.ICache{TKey,TValue}.HitRatio"/>
        /// </summary>
        public double HitRatio
        {
            get { return this.CacheToWrap.HitRatio; }
        }


        /// <summary>
        /// <see cref="Ixriren.Framework.Collections.Caches.ICache{TKey,TValue}.Lock"/>
        /// </summary>
        public object Lock
        {
            get { return this.CacheToWrap.Lock; }
        }


        #endregion
    }
	
}
