using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Ixriren.Framework.Collections.Caches
{
    /// <summary>
    /// Fournit l'acces aux caches configures dans l'application
    /// </summary>
    public sealed class CacheManager
    {
        /// <summary>
        /// One cache per name for the whole process, since the manager is a singleton.
        /// </summary>
        Dictionary<string,ICache<ICacheable>> _caches = new Dictionary<string,ICache<ICacheable>>();
        object _Lock = new object();

        /// <summary>
        /// Private constructor: instances come only from the Singleton factory.
        /// </summary>
        CacheManager()
        {
        }

        static ICache<ICacheable> CreateCache(string cacheName)
        {
            // The type is fixed to Dictionary, so every cache created here is a DictionaryCache.
            CacheType type = CacheType.Dictionary;
            switch (type)
            {
                case CacheType.Lru:
                    return new LruCache<ICacheable>(cacheName, 0, 0);
                case CacheType.Dictionary:
                default:
                    return new DictionaryCache<ICacheable>(cacheName);
            }
        }

        /// <summary>
        /// Retourne le manager singleton
        /// </summary>
        public static CacheManager Current
        {
            get
            {
                return Singleton<CacheManager,SingletonFactory>.Instance;
            }
        }
    

        /// <summary>
        /// Retourne un cache en fonction de l'objet versionné en parametre
        /// </summary>
        public ICache<ICacheable> GetOrCreate(ICacheable key)
        {
            // A key is required because its CacheName selects the cache.
            Check.CheckIsNotNull(key, () => Check.ThrowNull("key", CbpMessageID.KeyCannotBeNull));

            return GetOrCreate(key.CacheName);
        }

        /// <summary>
        /// Retourne un cache en fonction du nom du cache en parametre
        /// </summary>
        public ICache<ICacheable> GetOrCreate(string cacheName)
        {
            ICache<ICacheable> cache;
            // The lookup and the add are done under one lock, so concurrent callers for a new name
            // all get the same instance and Add never meets a duplicate.
            lock(_Lock)
            {
                if (!_caches.TryGetValue(cacheName, out cache))
                {
                    cache = CreateCache(cacheName);
                    _caches.Add(cacheName,cache);
                }
            }
            return cache;
        }

        /// <summary>
        /// Retourne un cache
        /// </summary>
        /// <returns>
        /// null si le cache n'est pas encore créé
        /// </returns>
        public ICache<ICacheable> Get(string cacheName)
        {
            // Reads under _Lock and never creates. Returns null for an unknown name.
            ICache<ICacheable> cache = null;
            lock(_Lock)
            {
                _caches.TryGetValue(cacheName, out cache);
            }
            return cache;
        }

        /// <summary>
        /// Retourne l'objet de cache associe a la clef
        /// </summary>
        /// <returns>
        /// null si la valeur n'est pas encore associe a la clef
        /// </returns>
        public ICacheable GetValue(ICacheable key)
        {
            // Goes through GetOrCreate, so a lookup with an unknown cache name registers an empty
            // cache.
            return GetOrCreate(key).Get(key);
        }


        /// <summary>
        /// Retourne l'objet de cache associe a la clef uniquement si il est trouve
        /// </summary>
        /// <returns>
        /// null si le cache n'est pas encore créé ou bien qu'il n'existe pas de valeur pour la clef
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Fait par le Check")]
        public bool TryGetValue(ICacheable key, out ICacheable value)
        {
            value = null;
            ICache<ICacheable> cache;
            // Unlike GetValue, this never creates a cache. A null key fails when CacheName is
            // read.
            cache = Get(key.CacheName);
            if (cache != null)
            {
                return cache.TryGet(key, out value);
            }

            return false;
        }

        /// <summary>
        /// Retourne l'objet de cache associe a la clef uniquement si il est trouve
        /// </summary>
        /// <returns>
        /// null si le cache n'est pas encore créé ou bien qu'il n'existe pas de valeur pour la clef
        /// </returns>
        public bool TryGetValue<TOut>(ICacheable key, out TOut value) where TOut : ICacheable
        {
            value = default(TOut);
            ICacheable res;
            if (TryGetValue(key, out res))
            {
                // Throws InvalidCastException if the stored object is not a TOut.
                value = (TOut)res;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Associe un objet a une clef de cache
        /// </summary>
        public void PutValue(ICacheable key)
        {
            GetOrCreate(key).Put(key);
        }

        /// <summary>
        /// Efface la valeur associe par la clef
        /// </summary>
        public void RemoveValue(ICacheable key)
        {
            Check.CheckIsNotNull(key, () => Check.ThrowNull("key", CbpMessageID.KeyCannotBeNull));
            // Never creates a cache just to remove from it.
            ICache<ICacheable> cache = Get(key.CacheName);
            if (cache != null)
                cache.Remove(key);
        }

    }
}
