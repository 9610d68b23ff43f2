/*
 * Adds expiry to lazy loading: when TryGet finds a cached value, it checks it with an expiry
 * delegate and reloads it if stale. The constructor builds the store, LRU or dictionary by
 * CacheType, and wraps it in a LazyLoaderCache whose loader is TryLazyLoad, which calls the
 * caller's loading delegate. The inner cache loads misses, while expired hits are reloaded here.
 * All other members forward to the inner cache.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ixriren.Framework.Collections.Caches
{
    /// <summary>
    /// Version de LazyLoaderCache prenant en compte l'expiration des données
    /// </summary>
    public class LazyLoaderVersioningCache<T> : ICache<T> where T : IVersionCacheable
    {
        private LazyLoaderCache<IVersionCacheable> _lazyCache;
        private TryGetDelegate<T, T> _loadingFunction;
        private Func<T, bool> _isExpiredFunction;


        /// <summary>
        /// Constructeur de l'optimiseur d'accession
        /// </summary>
        public LazyLoaderVersioningCache(string cacheName, CacheType cacheType, TryGetDelegate<T, T> loadingFunction, Func<T, bool> isExpiredFunction)
        {
            ICache<ICacheable> cache;
            // Any CacheType other than Lru gives an unbounded DictionaryCache.
            if (cacheType == CacheType.Lru)
                cache = new LruCache<ICacheable>(cacheName);
            else
                cache = new DictionaryCache<ICacheable>(cacheName);


            _loadingFunction = loadingFunction;
            _isExpiredFunction = isExpiredFunction;
            // TryLazyLoad is passed as a virtual method group, so a subclass override is what the
            // inner cache calls on a miss.
            _lazyCache = new LazyLoaderCache<IVersionCacheable>(cache, TryLazyLoad);
        }

        /// <summary>
        /// Methode de lecture de chargement
        /// </summary>
        protected TryGetDelegate<T, T> LoadingFunction
        {
            get { return _loadingFunction; }
        }

        /// <summary>
        /// Methode d'expiration
        /// </summary>
        protected Func<T, bool> ExpiredFunction
        {
            get { return _isExpiredFunction; }
        }

        /// <summary>
        /// Permet de savoir si un objet est expirée
        /// </summary>
        protected virtual bool IsExpired(T data)
        {
            // A null expiry delegate means values never expire.
            return _isExpiredFunction != null && _isExpiredFunction(data);
        }



        /// <summary>
        /// Bridges the inner cache's IVersionCacheable delegate to the typed loading delegate. The
        /// key is cast to T, so only T keys may reach it. With no loading delegate, nothing loads
        /// and the method returns false with a null value.
        /// </summary>
        protected virtual bool TryLazyLoad(IVersionCacheable key, out IVersionCacheable value)
        {
            if (_loadingFunction != null)
            {
                T outValue;
                var result = _loadingFunction((T)key, out outValue);
                value = outValue;
                return result;
            }
            value = null;
            return false;
        }


        /// <summary>
        /// <see cref="Ixriren.Framework.Collections.Caches.ICache{TKey,TValue}.Get(TKey)"/>
        /// </summary>
        public T Get(T key)
        {
            T value;
            // The found flag is discarded, so callers cannot tell a miss from a stored default
            // value.
            this.TryGet(key, out value);
            return value;
        }

        /// <summary>
        /// <see cref="Ixriren.Framework.Collections.Caches.ICache{TKey,TValue}.Put"/>
        /// </summary>
        public void Put(T keyValue)
        {
            // Stores directly, with no expiry check and no load.
            this._lazyCache.Put(keyValue);
        }

        /// <summary>
        /// <see cref="Ixriren.Framework.Collections.Caches.ICache{TKey,TValue}.TryGet(TKey,TValue%)" />
        /// </summary>
        public bool TryGet(T key, out T value)
        {
            value = default(T);

            // Il faut locker ! Le lock est fait sur la clef de l'objet.
            using (Ixriren.Framework.Threading.LockManager.Lock(key.Key))
            {
                //est-ce que la data est dans le cache
                if (this._lazyCache.Exists(key))
                {
                    //le retourner mais vérifier s'il n'est pas expirée
                    IVersionCacheable val = this._lazyCache.Get(key);
                    // An expired value is replaced only if reloading succeeds. For example, if the
                    // expiry delegate returns true and the loader returns false, the old entry
                    // stays cached and is still returned with true.
                    if (IsExpired((T)val) && TryLazyLoad(val, out var newValue))
                    {
                        this._lazyCache.Put(newValue);
                        val = newValue;
                    }
                    value = (T)val;
                    return true;
                }

                // Not cached: the inner TryGet calls TryLazyLoad and stores a successful result.
                // This all happens while this key's lock is held, so the inner cache's own per-key
                // lock is taken inside this one.
                var found = this._lazyCache.TryGet(key, out var loadedValue);
                {
                    value = (T)loadedValue;
                    return found;
                }
            }
        }

        /// <summary>
        /// <see cref="Ixriren.Framework.Collections.Caches.ICache{TKey,TValue}.Exists" />
        /// </summary>
        public bool Exists(T key)
        {
            // Reports presence only; it neither loads nor checks expiry.
            return this._lazyCache.Exists(key);
        }

        /// <summary>
        /// <see cref="Ixriren.Framework.Collections.Caches.ICache{TKey,TValue}.Keys" />
        /// </summary>
        public IEnumerable<T> KeysValues
        {
            get 
            {
                // Cast<T> is lazy: elements are cast as they are enumerated, and one that is not a
                // T throws at that point.
                return this._lazyCache.KeysValues.Cast<T>();
            }
        }

        /// <summary>
        /// <see cref="Ixriren.Framework.Collections.Caches.ICache{TKey,TValue}.Remove" />
        /// </summary>
        public void Remove(T key)
        {
            this._lazyCache.Remove(key);
        }

        /// <summary>
        /// <see cref="Ixriren.Framework.Collections.Caches.ICache{TKey,TValue}.Clear" />
        /// </summary>
        public void Clear()
        {
            this._lazyCache.Clear();
        }


        /// <summary>
        /// <see cref="Ixriren.Framework.Collections.Caches.ICache{TKey,TValue}.CacheName"/>
        /// </summary>
        public string CacheName
        {
            get { return this._lazyCache.CacheName; }
        }


        /// <summary>
        /// <see cref="Ixriren.Framework.Collections.Caches.ICache{TKey,TValue}.Capacity"/>
        /// </summary>
        public long Capacity
        {
            get
            {
                return this._lazyCache.Capacity;
            }
            set
            {
                this._lazyCache.Capacity = value;
            }
        }


        /// <summary>
        /// <see cref="Ixriren.Framework.Collections.Caches.ICache{TKey,TValue}.Count"/>
        /// </summary>
        public long Count
        {
            get { return this._lazyCache.Count; }
        }


        /// <summary>
        /// <see cref="Ixriren.Framework.Collections.Caches.ICache{TKey,TValue}.Threshold"/>
        /// </summary>
        public int Threshold
        {
            get
            {
                return this._lazyCache.Threshold;
            }
            set
            {
                this._lazyCache.Threshold = value;
            }
        }


        /// <summary>
        /// <see cref="Ixriren.Framework.Collections.Caches.ICache{TKey,TValue}.HitRatio"/>
        /// </summary>
        public double HitRatio
        {
            get { return this._lazyCache.HitRatio; }
        }


        /// <summary>
        /// <see cref="Ixriren.Framework.Collections.Caches.ICache{TKey,TValue}.Lock"/>
        /// </summary>
        public object Lock
        {
            get { return this._lazyCache.Lock; }
        }
    }
}
