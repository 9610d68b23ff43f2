/*
 * Wraps a Monitor on a private object and writes a trace warning each time a thread waits longer
 * than a timeout to acquire it. Lock returns an IDisposable that releases the monitor when
 * disposed. The warning names the holder and requester, their thread ids, the total wait and the
 * number of other waiting threads.
 */
using System;
using System.Diagnostics;
using System.Threading;

namespace Ixriren.Framework.Diagnostics
{
    internal class SmartLock
    {
        public string Name { get; private set; }
        public int WarningTimeout { get; private set; }

        private Thread HolderThread;
        private string HolderName = string.Empty;
        private object synchronizer = new object();

        /// <summary>
        /// Number of threads currently inside the wait loop of Lock. It rises on entry and falls
        /// once each thread acquires the monitor.
        /// </summary>
        private int LockedCount = 0;

        public SmartLock(string name, int warningTimeout)
        {
            Name = name;
            WarningTimeout = warningTimeout;
        }

        public IDisposable Lock(string holderName)
        {
            // Re-entrant call by the holder returns a do-nothing disposable, so only the outermost
            // release exits the monitor.
            if (HolderThread == Thread.CurrentThread)
            {
                return DisposableFactory.Create(() => { });
            }

            var success = false;
            var firstLock = true;
            long totalWaitedTime = 0;
            // The first wait uses WarningTimeout and later waits use at least 1000 ms. With
            // WarningTimeout 200, warnings report 200, 1200, 2200 ms and so on.
            int timeout = WarningTimeout;
            // On effectue les tests d'entrée dans le Lock de manière concurrente... Et pour cause...
            // sinon on a un soucis avec le LockedCount +
            //                            while
            //                            -
            //                          .finally
            using (var LockingCount = DisposableFactory.Create(() =>
                                                                   {
                                                                       LockedCount++;
                                                                   },
                                                               () =>
                                                                   {
                                                                       LockedCount--;
                                                                   }))
            {
                while (!success)
                {
                    success = Monitor.TryEnter(synchronizer, timeout);
                    if (!success)
                    {
                        totalWaitedTime += timeout;
                        Trace.TraceWarning(
                            "SMARTLOCK : Le verrou '{0}' est détenu depuis {5}ms par '{1}' [Thread:{3}] et a été réclamé par '{2}' [Thread:{4}]{6}.",
                            Name,
                            HolderName,
                            holderName,
                            HolderThread?.ManagedThreadId,
                            Thread.CurrentThread.ManagedThreadId,
                            totalWaitedTime,
                            LockedCount > 1 ? " ainsi que par " + (LockedCount - 1) + " autre(s) threads" : "");
                        if (firstLock)
                        {
                            firstLock = false;
                            timeout = Math.Max(1000,
                                               WarningTimeout);
                        }
                    }
                }
            }

            // Holder fields are set after the counting scope has ended, so this thread is no
            // longer counted as waiting.
            HolderName = holderName;
            HolderThread = Thread.CurrentThread;
            return DisposableFactory.Create(Unlock);
        }

        private void Unlock()
        {
            // A call from any thread other than the recorded holder does nothing.
            if (HolderThread == Thread.CurrentThread)
            {
                HolderName = string.Empty;
                HolderThread = null;
                Monitor.Exit(synchronizer);
            }
        }
    }
}
