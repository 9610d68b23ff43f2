using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using Ixriren.Framework.Threading;

namespace Ixriren.Framework.Collections
{
    /// <summary>
    /// Représente une queue sous forme de thread unique
    /// </summary>
    /// <typeparam name="T">Type des éléments de la queue</typeparam>
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    public class ThreadedQueue<T>
    {
        private readonly Func<T, bool> _doItemWork;
        /// <summary>
        /// The volatile flags are read outside _lck in the loop condition; all writes to them
        /// happen under _lck.
        /// </summary>
        private volatile bool _running;
        private volatile bool _terminatedRequest;
        /// <summary>
        /// Nom de la queue.
        /// </summary>
        private string _queueName;

        private List<T> _queue = new List<T>();

        private int _nbTasks;
        private bool _taskStarting;
        private IAsyncTask _processingTask;

        private object _lck = new object();

        /// <summary>
        /// Initializes a new instance of the <see cref="ThreadedQueue{T}"/> class.
        /// </summary>
        /// <param name="queueName">Nom de la queue à exécuter.</param>
        /// <param name="doItemWork">Action à effectuer sur chaque élément de la queue - exécution tant que le retour de la méthode n'est pas à true</param>
        public ThreadedQueue(string queueName, Func<T, bool> doItemWork)
        {
            Check.ArgumentNotNullOrEmpty(queueName, "queueName", string.Empty);
            Check.ArgumentNotNull(doItemWork, "doItemWork");
            _doItemWork = doItemWork;
            _queueName = queueName;

            // Sequential is the default; Mode is read again at each pass, so a change takes effect
            // on the next batch.
            Mode = ThreadedQueueMode.Sequential;
        }

        /// <summary>
        /// Défini le mode d'exécution des items de la queue - par défaut : Sequential
        /// </summary>
        public ThreadedQueueMode Mode { get; set; }

        /// <summary>
        /// Ajoute un élément à la queue
        /// </summary>
        /// <param name="item">élément à ajouter</param>
        public void Enqueue(T item)
        {
            lock (SyncRoot)
            {
                _queue.Add(item);
            }
            // Every enqueue restarts processing if no worker is running, or asks the running one
            // for another pass.
            DoProcess();
        }
        
        /// <summary>
        /// Vide la queue
        /// </summary>
        public void Clear()
        {
            lock (SyncRoot)
            {
                _queue.Clear();
            }
        }

        /// <summary>
        /// Récupère le nombre d'éléments de la queue
        /// </summary>
        public int Count
        {
            get
            {
                lock (SyncRoot)
                {
                    return _queue.Count;
                }
            }
        }

        /// <summary>
        /// Copie défensive des éléments de la queue
        /// </summary>
        public IEnumerable<T> Items
        {
            get
            {
                lock (SyncRoot)
                {
                    return new List<T>(_queue);
                }
            }
        }

        /// <summary>
        /// Bloque le thread courant tant que les items de la queue n'ont pas terminé leur tâche
        /// </summary>
        public bool Wait(int timeout)
        {
            // No task, or a finished one, returns true at once without waiting.
            return _processingTask == null || _processingTask.IsCompleted || _processingTask.Wait(timeout);
        }

        /// <summary>
        /// Bloque le thread courant tant que les items de la queue n'ont pas terminé leur tâche
        /// </summary>
        public bool Wait()
        {
            return Wait(System.Threading.Timeout.Infinite);
        }

        /// <summary>
        /// Pour encadrement du mutex
        /// </summary>
        public object SyncRoot
        {
            // The list's own SyncRoot, so outside code can lock the same object around several
            // queue calls.
            get { return ((ICollection)_queue).SyncRoot; }
        }

        /// <summary>
        /// Evénement levé lorsqu'une erreur est produite lors du traitement d'un élément ou du process de la queue
        /// </summary>
        public event EventHandler<ThreadedQueueErrorEventArgs<T>> OnError;

        private void DoProcess()
        {
            lock (_lck)
            {
                // Clearing the flag tells a running worker that new items came in, so it makes
                // another pass instead of stopping.
                _terminatedRequest = false;
                // _taskStarting covers the gap before DoWork sets _running, so two enqueues never
                // start two workers.
                if (!_running && !_taskStarting)
                {
                    _taskStarting = true;
                    _processingTask = AsyncManager.Current.StartTask(_queueName, DoWork);
                }
            }
        }

        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "La complexité est amenée par les locks")]
        private void DoWork(AsyncTaskState<object> state)
        {
            lock(_lck)
            {
                _taskStarting = false;
                _running = true;
            }

            try
            {
                while (!_terminatedRequest && !state.CancelRequest)
                {
                    lock (_lck)
                    {
                        // Set before draining; an Enqueue that arrives during the pass clears it
                        // again and keeps the loop going.
                        _terminatedRequest = true;
                    }

                    var subTasks = new List<IAsyncTask<T>>();
                    var parallel = Mode == ThreadedQueueMode.Parallel;
                    while (Count > 0 && !state.CancelRequest)
                    {
                        T item;
                        lock (SyncRoot)
                        {
                            // Count is tested again under the lock, since Clear may have emptied
                            // the queue after the outer test.
                            if (Count > 0)
                            {
                                item = _queue[0];
                                _queue.RemoveAt(0);
                            }
                            else
                                break;
                        }
                        if (parallel)
                        {
                            var subTask = AsyncManager.Current.StartTask<T>(
                                string.Format(CultureInfo.CurrentCulture, "{0}.task{1}", _queueName, _nbTasks),
                                localstate =>
                                    {
                                        bool result;
                                        // In parallel mode an item that keeps returning false is
                                        // retried forever, and that sub-task never ends.
                                        do
                                        {
                                            result = _doItemWork(localstate.Argument);
                                        }
                                        while (!result);
                                    },
                                item);

                            subTasks.Add(subTask);
                        }
                        else
                        {
                            ExceptionHelper.TryCatch(
                                () =>
                                    {
                                        // In sequential mode an item that returns false goes back
                                        // to the head of the queue and is tried again at once.
                                        if (!_doItemWork(item))
                                        {
                                            lock (SyncRoot)
                                            {
                                                _queue.Insert(0, item);
                                            }
                                        }
                                    },
                                    ex =>
                                        {
                                            // An exception does not put the item back: it is
                                            // dropped after OnError is raised.
                                            if (OnError != null)
                                            {
                                                OnError(this, new ThreadedQueueErrorEventArgs<T>() { Error = ex, Item = item });
                                            }
                                        });
                        }
                    }

                    if (parallel)
                    {
                        // The pass ends only when every sub-task started in it has finished, so
                        // the batches never overlap.
                        AsyncManager.WaitFor(subTasks.ToArray());
                        if (OnError != null)
                        {
                            foreach (var subTask in subTasks)
                            {
                                if (subTask.Exception != null)
                                {
                                    OnError(this, new ThreadedQueueErrorEventArgs<T>() { Error = subTask.Exception, Item = subTask.Argument });
                                }
                            }
                        }
                    }

                    lock (_lck)
                    {
                        // Still true means no Enqueue came in during the pass, so the loop exits.
                        if (_terminatedRequest)
                        {
                            _running = false;
                            break;
                        }
                    }
                }
            }
            finally
            {
                // Also runs after a cancel or an exception, so the next Enqueue can start a new
                // worker.
                lock(_lck)
                {
                    _running = false;
                }
            }
        }
    }

    /// <summary>
    /// Arguments de l'événement levé lorsqu'une exception apparaît lors du traitement d'un item
    /// </summary>
    /// <typeparam name="T">Type des éléments de la queue</typeparam>
    public class ThreadedQueueErrorEventArgs<T> : EventArgs
    {
        /// <summary>
        /// Erreur survenue
        /// </summary>
        public Exception Error { get; internal set; }

        /// <summary>
        /// Item en cours de traitement lors de l'erreur
        /// </summary>
        public T Item { get; internal set; }
    }
}
