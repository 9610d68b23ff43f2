/*
 * A shared dictionary maps each key to an entry object that serves as its Monitor. Lock counts the
 * caller as a user, then enters that entry; Release leaves it and drops the entry once no user is
 * left.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace Ixriren.Framework.Threading
{
    /// <summary>
    /// Locks by key value: two equal keys (a boxed int, a string...) share one lock, while a
    /// Monitor on each box would exclude nothing. The lock is reentrant for its owner thread.
    /// </summary>
    public static class LockManager
    {
        /// <summary>
        /// Guarded by locking on itself. Keys compare by Equals and GetHashCode, so equal boxed
        /// values find the same entry.
        /// </summary>
        private static readonly Dictionary<object, LockEntry> _locks = new Dictionary<object, LockEntry>();

        public static IDisposable Lock(object key)
        {
            Check.ArgumentNotNull(key, "key");
            LockEntry entry;
            lock (_locks)
            {
                if (!_locks.TryGetValue(key, out entry))
                {
                    entry = new LockEntry();
                    _locks.Add(key, entry);
                }

                // Counting happens before Monitor.Enter, so a releasing thread cannot remove an
                // entry that another thread waits on. Entering outside the dictionary lock keeps
                // other keys free.
                entry.Users++;
            }

            Monitor.Enter(entry);
            return new Releaser(key, entry);
        }

        private static void Release(object key, LockEntry entry)
        {
            Monitor.Exit(entry);
            lock (_locks)
            {
                // Example: two threads on key 5 make Users 2. The first release leaves 1 and keeps
                // the entry; the second reaches 0 and removes it.
                if (--entry.Users == 0)
                {
                    _locks.Remove(key);
                }
            }
        }

        private sealed class LockEntry
        {
            public int Users;
        }

        private sealed class Releaser : IDisposable
        {
            private readonly object _key;
            private LockEntry _entry;

            public Releaser(object key, LockEntry entry)
            {
                _key = key;
                _entry = entry;
            }

            public void Dispose()
            {
                // Exchange makes a second Dispose do nothing, so the count drops once per Lock.
                var entry = Interlocked.Exchange(ref _entry, null);
                if (entry != null)
                {
                    Release(_key, entry);
                }
            }
        }
    }
}
