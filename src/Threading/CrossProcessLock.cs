/*
 * Holds a named mutex, visible to other processes, from construction until Dispose, waiting up to
 * timeToWait when the mutex already exists.
 */
using System;
using System.Threading;

namespace Ixriren.Framework.Threading {
    internal class CrossProcessLock : IDisposable {
        private const string MUTEX_NAME = "383FC78D-044C-41BC-9F77-2128CC664FA4-";
        private Mutex _globalMutex;
        private bool _owned;

        internal CrossProcessLock(TimeSpan timeToWait, string name) {
            _globalMutex = new Mutex(true, MUTEX_NAME + name, out _owned);

            if (!_owned) {
                // On timeout the lock is built unowned, and Dispose only closes the handle.
                _owned = _globalMutex.WaitOne(timeToWait);
            }
        }

        public void Dispose() {
            if (_owned) {
                _globalMutex.ReleaseMutex();
            }

            _globalMutex.Dispose();
            _globalMutex = null;
        }
    }
}
