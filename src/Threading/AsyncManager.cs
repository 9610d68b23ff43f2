using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Ixriren.Framework.Threading
{
    /// <summary>
    /// A named piece of work started by the <see cref="AsyncManager"/>.
    /// </summary>
    public interface IAsyncTask
    {
        bool IsCompleted { get; }

        bool Wait(int millisecondsTimeout);
    }

    /// <summary>
    /// A task working on an argument; <see cref="Exception"/> holds what the work threw.
    /// </summary>
    public interface IAsyncTask<T> : IAsyncTask
    {
        Exception Exception { get; }

        T Argument { get; }
    }

    /// <summary>
    /// What the work of a task sees: its argument, and whether it is asked to stop.
    /// </summary>
    public class AsyncTaskState<T>
    {
        internal AsyncTaskState(T argument)
        {
            Argument = argument;
        }

        public T Argument { get; private set; }

        public bool CancelRequest { get; internal set; }
    }

    /// <summary>
    /// Starts named background tasks and waits for them.
    /// </summary>
    public class AsyncManager
    {
        private static readonly AsyncManager _current = new AsyncManager();

        private AsyncManager()
        {
        }

        public static AsyncManager Current
        {
            get { return _current; }
        }

        public IAsyncTask StartTask(string name, Action<AsyncTaskState<object>> work)
        {
            return StartTask<object>(name, work, null);
        }

        public IAsyncTask<T> StartTask<T>(string name, Action<AsyncTaskState<T>> work, T argument)
        {
            Check.ArgumentNotNull(work, "work");
            return new AsyncTask<T>(name, work, argument);
        }

        /// <summary>
        /// Blocks until every task given has ended.
        /// </summary>
        public static void WaitFor(params IAsyncTask[] tasks)
        {
            foreach (var task in tasks.Where(t => t != null))
            {
                task.Wait(Timeout.Infinite);
            }
        }

        private sealed class AsyncTask<T> : IAsyncTask<T>
        {
            private readonly Task _task;

            public AsyncTask(string name, Action<AsyncTaskState<T>> work, T argument)
            {
                Name = name;
                Argument = argument;
                var state = new AsyncTaskState<T>(argument);
                _task = Task.Factory.StartNew(() =>
                {
                    try
                    {
                        work(state);
                    }
                    catch (Exception e)
                    {
                        Exception = e;
                    }
                }, CancellationToken.None, TaskCreationOptions.LongRunning, TaskScheduler.Default);
            }

            public string Name { get; private set; }

            public T Argument { get; private set; }

            public Exception Exception { get; private set; }

            public bool IsCompleted
            {
                get { return _task.IsCompleted; }
            }

            public bool Wait(int millisecondsTimeout)
            {
                return _task.Wait(millisecondsTimeout);
            }

            public override string ToString()
            {
                return Name;
            }
        }
    }
}
