using System;
using System.Threading;
using System.Threading.Tasks;

using Ixriren.Framework.Threading.Tasks;

namespace Ixriren.Framework.Services.Context
{
	/// <summary>
	/// Contextual task extension.
	/// </summary>
	public static class TaskExtensions
	{
		/// <summary>
		/// Creates a continuation that executes when the target <see cref="T:System.Threading.Tasks.Task"/> completes.
		/// </summary>
		/// <param name="task">The task</param>
		/// <param name="action">An action to run according to the specified continuation options.</param>
		/// <param name="contextService">The context service to capture threads contexts.</param>
		/// <returns>A new continuation <see cref="T:System.Threading.Tasks.Task"/>.</returns>
		public static Task ThreadContextualContinueWith(this Task task, Action<Task> action, IContextService contextService)
		{
			Check.CheckIsNotNull(task, () => Check.ThrowNull("task"));

			// Contexts are captured on the calling thread before the continuation is scheduled,
			// since it may run on another thread.
			var contexts = TaskFactoryExtensions.GetCloneableThreadedContexts(contextService);

			return task.ContinueWith(
				t =>
				{
					// The continuation thread gets fresh clones, so changes there do not reach the
					// captured originals.
					TaskFactoryExtensions.SetCloneableThreadContexts(contextService, contexts);
					action(t);
				});
		}

		/// <summary>
		/// Creates a continuation that executes when the target <see cref="T:System.Threading.Tasks.Task" /> completes.
		/// </summary>
		/// <param name="task">The task.</param>
		/// <param name="action">An action to run according to the specified continuation options.</param>
		/// <param name="cancellationToken">A <see cref="T:System.Threading.CancellationToken" /> that will be assigned to the new continuation task.</param>
		/// <param name="contextService">The context service to capture threads contexts.</param>
		/// <returns>
		/// A new continuation <see cref="T:System.Threading.Tasks.Task" />.
		/// </returns>
		public static Task ThreadContextualContinueWith(this Task task, Action<Task> action, CancellationToken cancellationToken, IContextService contextService)
		{
			Check.CheckIsNotNull(task, () => Check.ThrowNull("task"));

			// Capture happens here, on the caller, for the same reason as the overload without a
			// token.
			var contexts = TaskFactoryExtensions.GetCloneableThreadedContexts(contextService);

			return task.ContinueWith(
				t =>
				{
					TaskFactoryExtensions.SetCloneableThreadContexts(contextService, contexts);
					action(t);
				},
				cancellationToken);
		}

		/// <summary>
		/// Creates a continuation that runs <paramref name="action"/> only when the target <see cref="T:System.Threading.Tasks.Task"/> ran to completion.
		/// </summary>
		/// <param name="task">The task.</param>
		/// <param name="action">The action to run after the task.</param>
		/// <param name="cancellationToken">A <see cref="T:System.Threading.CancellationToken" /> that will be assigned to the new continuation task.</param>
		/// <param name="contextService">The context service to capture threads contexts.</param>
		/// <returns>
		/// A task that completes when the action has run, or that takes the fault or the cancellation of the target task.
		/// </returns>
		public static Task ThreadContextualThen(this Task task, Action action, CancellationToken cancellationToken, IContextService contextService)
		{
			Check.CheckIsNotNull(task, () => Check.ThrowNull("task"));

			var contexts = TaskFactoryExtensions.GetCloneableThreadedContexts(contextService);

			return task.ContinueWith(
				t =>
				{
					// A faulted or cancelled task is handed back as is, so Unwrap passes its
					// state on and the action does not run.
					if (t.Status != TaskStatus.RanToCompletion)
					{
						return t;
					}

					TaskFactoryExtensions.SetCloneableThreadContexts(contextService, contexts);
					action();
					return t;
				},
				cancellationToken,
				TaskContinuationOptions.None,
				TaskScheduler.Default).Unwrap();
		}

		/// <summary>
		/// Ignores the exceptions of the task.
		/// </summary>
		/// <param name="task">The task.</param>
		/// <returns>
		/// Continuation task.
		/// </returns>
		public static Task IgnoreExceptions(this Task task)
		{
			Check.CheckIsNotNull(task, () => Check.ThrowNull("task"));

			// Runs only when the task faults; reading the exception marks it as observed so it is
			// not reported as unobserved.
			return task.ContinueWith(
				t =>
				{
					// Returning early leaves nothing to observe when no exception is present.
					if (t == null) { return; }
					if (t.Exception == null) { return; }
					var _ = t.Exception.InnerException;
				},
				TaskContinuationOptions.OnlyOnFaulted);
		}
	}
}
