using System.Collections.Generic;

namespace Ixriren.Framework.Collections.Caches
{
    /// <summary>
    /// A named cache of values by key.
    /// </summary>
    public interface ICache<TKey, TValue>
    {
        TValue Get(TKey key);

        bool TryGet(TKey key, out TValue value);

        bool Exists(TKey key);

        void Put(TKey key, TValue value);

        IEnumerable<TKey> Keys { get; }

        IEnumerable<TValue> Values { get; }

        void Clear();

        void Remove(TKey key);

        string CacheName { get; }

        long Capacity { get; set; }

        long Count { get; }

        int Threshold { get; set; }

        double HitRatio { get; }

        object Lock { get; }
    }

    /// <summary>
    /// A named cache of values that carry their own key (see <see cref="ICacheable"/>).
    /// </summary>
    public interface ICache<T>
    {
        T Get(T key);

        void Put(T keyValue);

        bool TryGet(T key, out T value);

        bool Exists(T key);

        IEnumerable<T> KeysValues { get; }

        void Remove(T key);

        void Clear();

        string CacheName { get; }

        long Capacity { get; set; }

        long Count { get; }

        int Threshold { get; set; }

        double HitRatio { get; }

        object Lock { get; }
    }
}
