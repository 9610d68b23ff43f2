namespace Ixriren.Framework.Collections.Caches
{
    /// <summary>
    /// A value that carries its cache key and the name of the cache it belongs to.
    /// </summary>
    public interface ICacheable
    {
        object Key { get; }

        string CacheName { get; }
    }

    /// <summary>
    /// A cacheable value whose validity is checked before it is served again.
    /// </summary>
    public interface IVersionCacheable : ICacheable
    {
    }

    /// <summary>
    /// Tries to get the value of a key; false when there is none.
    /// </summary>
    public delegate bool TryGetDelegate<TKey, TValue>(TKey key, out TValue value);

    /// <summary>
    /// Storage used by a cache.
    /// </summary>
    public enum CacheType
    {
        Dictionary,
        Lru
    }
}
