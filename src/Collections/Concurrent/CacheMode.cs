namespace Ixriren.Framework.Collections.Concurrent
{
    /// <summary>
    /// What a <see cref="ConcurrentCache{TKey,TValue}"/> keeps: nothing, the least recently used or
    /// the least frequently used entries out.
    /// </summary>
    public enum CacheMode
    {
        None,
        Lru,
        Lfu
    }
}
