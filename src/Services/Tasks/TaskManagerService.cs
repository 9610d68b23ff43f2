/*
 * Starts tasks, continuations and timers so that the work sees the caller's threaded context
 * values. Each method looks up IContextService from CurrentHub and passes it to the
 * ThreadContextualStartNew and ThreadContextualContinueWith extensions, which the
 * ServiceDependency attribute backs by declaring the context service as required. The timer method
 * does the capture and restore itself through TaskFactoryExtensions.
 */
namespace Ixriren.Framework.Services.Tasks
{
	using System.Threading;
	using System.Threading.Tasks;

	using Ixriren.Framework.Services.Context;

	[ServiceDependency(typeof(IContextService))]
	internal class TaskManagerService : BasicApplicationService, ITaskManagerService
	{
		public TaskManagerService()
			: base(ServicesLogSourceReference.Instance)
		{
		}

		public Task ThreadContextualStartNew(System.Action action)
		{
			return System.Threading.Tasks.Task.Factory.ThreadContextualStartNew(action, CurrentHub.GetService<IContextService>());
		}

		public Task ThreadContextualStartNew(System.Action action, CancellationToken cancellationToken)
		{
			return System.Threading.Tasks.Task.Factory.ThreadContextualStartNew(action, cancellationToken, CurrentHub.GetService<IContextService>());
		}

		public Task<T> ThreadContextualStartNew<T>(System.Func<T> function)
		{
			return System.Threading.Tasks.Task.Factory.ThreadContextualStartNew(function, CurrentHub.GetService<IContextService>());
		}

		public Task<T> ThreadContextualStartNew<T>(System.Func<T> function, CancellationToken cancellationToken)
		{
			return System.Threading.Tasks.Task.Factory.ThreadContextualStartNew(function, cancellationToken, CurrentHub.GetService<IContextService>());
		}

		public Task ThreadContextualContinueWith(Task task, System.Action<Task> action)
		{
			return task.ThreadContextualContinueWith(action, CurrentHub.GetService<IContextService>());
		}

		public Task ThreadContextualContinueWith(Task task, System.Action<Task> action, CancellationToken cancellationToken)
		{
			return task.ThreadContextualContinueWith(action, cancellationToken, CurrentHub.GetService<IContextService>());
		}

		public Timer TimerContextualStartNew<T>(System.Action<T> action, T state, long dueTime, long period)
		{
			// The snapshot is taken now, on the calling thread, and the same snapshot is reused on
			// every tick. dueTime and period are in milliseconds, as System.Threading.Timer
			// expects.
			var threadedContexts = TaskFactoryExtensions.GetCloneableThreadedContexts(CurrentHub.GetService<IContextService>());
			return new Timer(
				x =>
				{
					// The callback runs on a thread-pool thread, so the contexts are restored
					// there before the action runs. The context service is looked up again at each
					// tick.
					TaskFactoryExtensions.SetCloneableThreadContexts(CurrentHub.GetService<IContextService>(), threadedContexts);
					// The state given to the Timer is the typed state argument, boxed as object,
					// so it is cast back to T here.
					action((T)x);
					return;
				},
				state,
				dueTime,
				period);
		}
	}
}
