/*
 * Exercises the cache types: CacheManager.Current as a process-wide registry of named caches, the
 * LRU and dictionary caches behind ICache, a lazy loader that fills misses, a versioning loader
 * that reloads expired entries, a key-selector cache for plain objects, and ConcurrentCache in its
 * three modes. Each test builds its own caches. Tests that touch CacheManager use a fresh Guid as
 * the cache name, so they never share entries with other tests.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Ixriren.Framework.Collections.Caches;
using Ixriren.Framework.Collections.Concurrent;
using Xunit;

namespace Ixriren.Framework.Tests
{
    public class CacheTests
    {
        /// <summary>
        /// Key and CacheName identify an entry: two Items with equal name and key find the same
        /// cached value, as the lookups with fresh instances show. Only the versioning test's
        /// expiry check reads Version.
        /// </summary>
        public class Item : IVersionCacheable
        {
            public Item(string cacheName, object key, int version = 0)
            {
                CacheName = cacheName;
                Key = key;
                Version = version;
            }

            public object Key { get; private set; }

            public string CacheName { get; private set; }

            public int Version { get; private set; }
        }

        [Fact]
        public void CachesStoreAndFindItemsByKey()
        {
            var name = Guid.NewGuid().ToString();
            var stored = new Item(name, 1);
            // After PutValue the cache named name exists. A lookup with a new Item of the same
            // name and key returns the stored instance, and GetOrCreate and Get hand back the same
            // cache.
            CacheManager.Current.PutValue(stored);
            Assert.Same(stored, CacheManager.Current.GetValue(new Item(name, 1)));
            Assert.Same(CacheManager.Current.GetOrCreate(name), CacheManager.Current.Get(name));

            // A capacity of 2 is enough here because at most one entry is stored at a time.
            ICache<Item> lru = new LruCache<Item>("lru", 2);
            ICache<Item> dictionary = new DictionaryCache<Item>("dictionary");
            foreach (var cache in new[] { lru, dictionary })
            {
                cache.Put(stored);
                Assert.Same(stored, cache.Get(new Item(name, 1)));
                Assert.Null(cache.Get(new Item(name, 2)));
                // One hit on key 1 and one miss on key 2 make 1 hit in 2 lookups, which is 50
                // percent.
                Assert.Equal(50.0, cache.HitRatio);
                cache.Remove(new Item(name, 1));
                Assert.False(cache.Exists(stored));
            }
        }

        [Fact]
        public void CacheManagerNamesTheMissingKeyArgument()
        {
            Assert.Equal("key", Assert.Throws<ArgumentNullException>(() => CacheManager.Current.GetOrCreate((ICacheable)null)).ParamName);
            Assert.Equal("key", Assert.Throws<ArgumentNullException>(() => CacheManager.Current.RemoveValue(null)).ParamName);
        }

        [Fact]
        public void LruCacheDropsTheLeastRecentlyUsedPastCapacityAndThreshold()
        {
            // With capacity 3 and threshold 1, the cache holds up to 4 entries before it drops
            // one, so putting keys 1 to 4 keeps all four.
            var cache = new LruCache<int, string>("lru", 3, 1);
            for (var i = 1; i <= 4; i++)
                cache.Put(i, i.ToString());
            // Reading 1 makes it the most recent entry. When 5 pushes the count to 5, key 2 is the
            // one dropped, leaving 1, 3, 4 and 5.
            Assert.Equal("1", cache.Get(1));
            cache.Put(5, "5");
            Assert.Equal(new[] { 1, 3, 4, 5 }, cache.Keys.OrderBy(k => k));

            var proposed = new List<int>();
            // The handler is added only now, so the earlier drop of 2 is not recorded.
            cache.CapacityReached += (sender, e) => proposed.Add(e.ProposedKey);
            // The use order is 3, 4, 1, 5, 6, so 3 is dropped and reported as ProposedKey.
            cache.Put(6, "6");
            Assert.False(cache.Exists(3));

            // Capacity 2 plus threshold 1 allows 3 entries, so 4, the oldest entry left, is
            // dropped and reported as well.
            cache.Capacity = 2;
            Assert.Equal(new[] { 1, 5, 6 }, cache.Keys.OrderBy(k => k));
            Assert.Equal(new[] { 3, 4 }, proposed);
            // With capacity now 2, setting the threshold to 3 is rejected.
            Assert.Throws<InvalidOperationException>(() => cache.Threshold = 3);
        }

        [Fact]
        public void LazyLoaderLoadsOnceOnAMissEvenWhenCalledTogether()
        {
            var loads = 0;
            var name = Guid.NewGuid().ToString();
            // The loader counts its calls and sleeps 50 ms, so the eight parallel Gets overlap
            // while the first load is still running.
            var cache = new LazyLoaderCache<Item>((Item key, out Item value) =>
            {
                Interlocked.Increment(ref loads);
                Thread.Sleep(50);
                value = new Item(name, key.Key);
                return true;
            }, name);

            var found = Enumerable.Range(0, 8).AsParallel().WithDegreeOfParallelism(8).Select(i => cache.Get(new Item(name, 42))).ToList();

            // A single load means concurrent misses on one key wait for that load instead of each
            // running the loader, and every caller receives the same instance.
            Assert.Equal(1, loads);
            Assert.All(found, item => Assert.Same(found[0], item));
            // The loader cache registers itself under its name, so CacheManager finds it.
            Assert.Same(CacheManager.Current.Get(name), CacheManager.Current.GetOrCreate(name));
            Assert.Equal(1, cache.Count);
        }

        [Theory]
        [InlineData(CacheType.Dictionary)]
        [InlineData(CacheType.Lru)]
        public void VersioningCacheReloadsExpiredEntries(CacheType type)
        {
            var version = 0;
            // Each load returns a version one higher than the last: 1, then 2.
            TryGetDelegate<Item, Item> load = (Item key, out Item value) =>
            {
                value = new Item("versions", key.Key, ++version);
                return true;
            };
            // Entries with Version below 2 count as expired. The first Get loads version 1 and
            // returns it. The second finds it expired and reloads version 2. The third keeps
            // version 2 because it is no longer expired.
            var cache = new LazyLoaderVersioningCache<Item>("versions", type, load, item => item.Version < 2);

            Assert.Equal(1, cache.Get(new Item("versions", "a")).Version);
            Assert.Equal(2, cache.Get(new Item("versions", "a")).Version);
            Assert.Equal(2, cache.Get(new Item("versions", "a")).Version);
        }

        [Fact]
        public void KeySelectorCachesPlainObjectsUnderTheirSelectedKey()
        {
            // Entries are keyed by Item1, so putting (1, "uno") replaces (1, "one"), and a lookup
            // needs only Item1 to be set.
            var cache = new DictionaryCacheKeySelector<Tuple<int, string>>("selector", t => t.Item1);
            cache.Put(Tuple.Create(1, "one"));
            cache.Put(Tuple.Create(2, "two"));
            cache.Put(Tuple.Create(1, "uno"));

            Assert.Equal("uno", cache.Get(Tuple.Create(1, (string)null)).Item2);
            Assert.Equal(new[] { "two", "uno" }, cache.Select(t => t.Item2).OrderBy(s => s));
            Tuple<int, string> missing;
            Assert.False(cache.TryGet(Tuple.Create(3, ""), out missing));
        }

        [Fact]
        public void ConcurrentCacheModes()
        {
            var calls = 0;
            var none = new ConcurrentCache<int, int>(CacheMode.None, 10);
            // Mode None stores nothing: the factory runs on every call and Count stays 0.
            none.GetOrAdd(1, k => ++calls);
            none.GetOrAdd(1, k => ++calls);
            Assert.Equal(2, calls);
            Assert.Equal(0, none.Count);

            // Keys 1 to 3 are inserted, 1 is touched, then 4 and 5 are added. Once 5 arrives, the
            // two least recently used keys, 2 and 3, are dropped, leaving 1, 4 and 5.
            var lru = new ConcurrentCache<int, int>(CacheMode.Lru, 4, 2);
            for (var i = 1; i <= 3; i++)
                lru.GetOrAdd(i, i);
            lru.GetOrAdd(1, 0);
            lru.GetOrAdd(4, 4);
            lru.GetOrAdd(5, 5);
            Assert.Equal(new[] { 1, 4, 5 }, lru.Select(e => e.Key).OrderBy(k => k));

            // Use counts end as 1:1, 2:3, 3:2, 4:1, 5:1. When 5 arrives, 1 and 4 are dropped,
            // which keeps the two most used keys and the new entry.
            var lfu = new ConcurrentCache<int, int>(CacheMode.Lfu, 4, 2);
            for (var i = 1; i <= 3; i++)
                lfu.GetOrAdd(i, i);
            lfu.GetOrAdd(2, 0);
            lfu.GetOrAdd(2, 0);
            lfu.GetOrAdd(3, 0);
            lfu.GetOrAdd(4, 4);
            lfu.GetOrAdd(5, 5);
            Assert.Equal(new[] { 2, 3, 5 }, lfu.Select(e => e.Key).OrderBy(k => k));
            // For an existing key, GetOrAdd returns the stored value 2 and ignores the value
            // passed in.
            Assert.Equal(2, lfu.GetOrAdd(2, 0));
        }
    }
}
