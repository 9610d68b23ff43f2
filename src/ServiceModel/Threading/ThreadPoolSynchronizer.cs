using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading;

namespace Ixriren.Framework.ServiceModel.Threading
{
    /// <summary>
    /// Contexte de synchronisation exécutant les <see cref="WorkItem"/> sur un nombre fixe de
    /// threads dédiés, tous nommés du nom du pool.
    /// </summary>
    internal class ThreadPoolSynchronizer : SynchronizationContext, IDisposable
    {
        private readonly BlockingCollection<WorkItem> _workItems = new BlockingCollection<WorkItem>();
        private readonly Thread[] _threads;

        internal ThreadPoolSynchronizer(int poolSize, string poolName)
        {
            if (poolSize <= 0)
            {
                throw new ArgumentOutOfRangeException("poolSize");
            }

            _threads = new Thread[poolSize];
            for (int i = 0; i < poolSize; i++)
            {
                _threads[i] = new Thread(Run) { Name = poolName, IsBackground = true };
                _threads[i].Start();
            }
        }

        /// <summary>
        /// Mis en file, exécuté par le premier thread libre du pool.
        /// </summary>
        public override void Post(SendOrPostCallback d, object state)
        {
            _workItems.Add(new WorkItem(d, state));
        }

        /// <summary>
        /// Exécuté par un thread du pool, l'appelant attendant la fin ; depuis un thread du pool,
        /// exécuté directement (sinon un pool d'un seul thread s'attendrait lui-même).
        /// </summary>
        public override void Send(SendOrPostCallback d, object state)
        {
            if (_threads.Contains(Thread.CurrentThread))
            {
                d(state);
                return;
            }

            using (var workItem = new WorkItem(d, state))
            {
                _workItems.Add(workItem);
                workItem.AsyncWaitHandle.WaitOne();
            }
        }

        /// <summary>
        /// Les copies partagent les threads du pool.
        /// </summary>
        public override SynchronizationContext CreateCopy()
        {
            return this;
        }

        /// <summary>
        /// Les travaux déjà en file sont exécutés, puis les threads s'arrêtent.
        /// </summary>
        public void Dispose()
        {
            _workItems.CompleteAdding();
            foreach (var thread in _threads.Where(t => t != Thread.CurrentThread))
            {
                thread.Join();
            }
        }

        private void Run()
        {
            SetSynchronizationContext(this);
            foreach (var workItem in _workItems.GetConsumingEnumerable())
            {
                workItem.CallBack();
            }
        }
    }
}
