/*
 * Tests the threading helpers: ThreadedQueue in sequential and parallel modes, LockManager's
 * per-key locks, ReenterProtect's refusal of nested calls, and cross-process locks. Gates,
 * barriers and short timed waits force the order of events. Short waits show that something is
 * blocked, while long ones bound a deadlock so it fails instead of hanging.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Ixriren.Framework.Collections;
using Ixriren.Framework.Threading;
using Xunit;

namespace Ixriren.Framework.Tests
{
    public class ThreadingTests
    {
        [Fact]
        public void SequentialQueueWorksItemsInOrderRetryingFalseResults()
        {
            // Holds the worker back until all five items are queued, so the order seen is the
            // queue's and not the enqueue timing.
            var gate = new ManualResetEventSlim();
            var done = new List<int>();
            var retried = false;
            var queue = new ThreadedQueue<int>("sequential", item =>
            {
                gate.Wait();
                done.Add(item);
                // Item 4 throws; the test expects one error event naming that item, and item 5 is
                // still processed afterwards.
                if (item == 4)
                    throw new InvalidOperationException("four");
                // On the first pass for item 3 the assignment sets retried and the handler returns
                // false, so the queue works item 3 again, giving 1, 2, 3, 3, 4, 5.
                if (item == 3 && !retried)
                    return !(retried = true);
                return true;
            });
            var errors = new List<ThreadedQueueErrorEventArgs<int>>();
            queue.OnError += (sender, e) => errors.Add(e);

            for (var i = 1; i <= 5; i++)
                queue.Enqueue(i);
            gate.Set();

            Assert.True(queue.Wait(10000));
            Assert.Equal(new[] { 1, 2, 3, 3, 4, 5 }, done);
            Assert.Equal(4, Assert.Single(errors).Item);
            Assert.Equal("four", errors[0].Error.Message);
            Assert.Equal(0, queue.Count);
        }

        [Fact]
        public void ParallelQueueWorksItemsTogether()
        {
            // Each item's first attempt must meet the others at a three-party barrier, which only
            // succeeds if all three are being worked at the same time.
            var barrier = new Barrier(3);
            var tries = new ConcurrentDictionary<int, int>();
            var queue = new ThreadedQueue<int>("parallel", item =>
            {
                if (tries.AddOrUpdate(item, 1, (k, n) => n + 1) == 1 && !barrier.SignalAndWait(10000))
                    throw new TimeoutException();
                if (item == 2)
                    throw new InvalidOperationException("two");
                // Item 3 returns false on its first try and true on its second, so it is retried
                // exactly once. Item 2 throws, and the single entry in errors shows it is reported
                // and not retried.
                return tries[item] > 1 || item != 3;
            }) { Mode = ThreadedQueueMode.Parallel };
            var errors = new ConcurrentBag<int>();
            queue.OnError += (sender, e) => errors.Add(e.Item);

            lock (queue.SyncRoot)
            {
                for (var i = 1; i <= 3; i++)
                    queue.Enqueue(i);
            }

            Assert.True(queue.Wait(20000));
            Assert.Equal(new[] { 2 }, errors);
            Assert.Equal(2, tries[3]);
        }

        [Fact]
        public void LockManagerExcludesEqualKeysUntilTheLastRelease()
        {
            Task same;
            // Taking key 42 again on the same thread does not block, so the lock is reentrant for
            // its holder.
            using (LockManager.Lock(42))
            {
                using (LockManager.Lock(42))
                {
                }

                same = Task.Factory.StartNew(() => LockManager.Lock(42).Dispose(), TaskCreationOptions.LongRunning);
                // Key 43 is independent and is taken at once, while another thread asking for 42
                // is still waiting after 200 ms.
                Assert.True(Task.Factory.StartNew(() => LockManager.Lock(43).Dispose(), TaskCreationOptions.LongRunning).Wait(5000));
                Assert.False(same.Wait(200));
            }

            // The waiting thread gets key 42 only after the outer, last hold is released.
            Assert.True(same.Wait(5000));
        }

        [Fact]
        public void ReenterProtectRefusesNestedCalls()
        {
            Func<int, int> nested = null;
            // Recursion through the same delegate with a smaller argument is allowed, giving 3 for
            // 3.
            nested = n => n == 0 ? 0 : ReenterProtect.Return(nested, n - 1) + 1;
            Assert.Equal(3, ReenterProtect.Return(nested, 3));

            Func<int, int> same = null;
            // Calling again with the same delegate and the same argument is refused with
            // InvalidOperationException, and Execute likewise refuses an action that re-enters
            // itself.
            same = n => ReenterProtect.Return(same, n);
            Assert.Throws<InvalidOperationException>(() => ReenterProtect.Return(same, 1));

            Action action = null;
            action = () => ReenterProtect.Execute(action);
            Assert.Throws<InvalidOperationException>(() => ReenterProtect.Execute(action));
            Assert.Equal(1, ReenterProtect.Return(() => 1));
        }

        [Fact]
        public void CrossProcessLockWaitsForItsHolder()
        {
            // A fresh GUID name keeps any other process or test from holding this lock.
            var name = Guid.NewGuid().ToString("N");
            Task waiting;
            using (CrossProcessLockFactory.CreateCrossProcessLock(name))
            {
                // A second acquisition under the same name, made on another thread, waits until
                // the first holder is disposed.
                waiting = Task.Factory.StartNew(() => CrossProcessLockFactory.CreateCrossProcessLock(name).Dispose(), TaskCreationOptions.LongRunning);
                Assert.False(waiting.Wait(200));
            }

            Assert.True(waiting.Wait(5000));
        }
    }
}
