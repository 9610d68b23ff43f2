/*
 * Each member mirrors a Task or Timer call but carries the caller's contexts along. The task forms
 * come with and without a CancellationToken. ThreadContextualContinueWith chains an action after a
 * given task. The timer form takes a state for its action, a due time and a period.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Ixriren.Framework.Services.Tasks
{
    /// <summary>
    /// Lance des tâches qui reçoivent les contextes (clonables) du thread appelant.
    /// </summary>
    public interface ITaskManagerService
    {
        Task ThreadContextualStartNew(Action action);

        Task ThreadContextualStartNew(Action action, CancellationToken cancellationToken);

        Task<T> ThreadContextualStartNew<T>(Func<T> function);

        Task<T> ThreadContextualStartNew<T>(Func<T> function, CancellationToken cancellationToken);

        Task ThreadContextualContinueWith(Task task, Action<Task> action);

        Task ThreadContextualContinueWith(Task task, Action<Task> action, CancellationToken cancellationToken);

        Timer TimerContextualStartNew<T>(Action<T> action, T state, long dueTime, long period);
    }
}
