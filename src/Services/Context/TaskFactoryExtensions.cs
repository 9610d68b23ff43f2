using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using Ixriren.Framework.Threading.Tasks;

namespace Ixriren.Framework.Services.Context
{
	/// <summary>
	/// Contextual task extension.
	/// </summary>
	public static class TaskFactoryExtensions
	{
		/// <summary>
		/// Creates and starts a task with thread contexts capture that should be cloneable.
		/// </summary>
		/// <param name="taskFactory">The task factory.</param>
		/// <param name="action">The action.</param>
		/// <param name="contextService">The context service to capture threads contexts.</param>
		/// <returns>The started task.</returns>
		public static Task ThreadContextualStartNew(this TaskFactory taskFactory, Action action, IContextService contextService)
		{
			Check.CheckIsNotNull(taskFactory, () => Check.ThrowNull("taskFactory"));

			// threaded contexts should be cloneable
			var contexts = GetCloneableThreadedContexts(contextService);

			return taskFactory.CultureContextualStartNew(
				() =>
					{
						// Clones are set on the worker thread before the action runs, so the
						// action sees the caller's contexts.
						SetCloneableThreadContexts(contextService, contexts);

						action();
					});
		}

		/// <summary>
		/// Creates and starts a task with thread contexts capture that should be cloneable.
		/// </summary>
		/// <param name="taskFactory">The task factory.</param>
		/// <param name="action">The action.</param>
		/// <param name="cancellationToken">Cancellation token.</param>
		/// <param name="contextService">The context service to capture threads contexts.</param>
		/// <returns>The started task.</returns>
		public static Task ThreadContextualStartNew(this TaskFactory taskFactory, Action action, CancellationToken cancellationToken, IContextService contextService)
		{
			Check.CheckIsNotNull(taskFactory, () => Check.ThrowNull("taskFactory"));

			// threaded contexts should be cloneable
			var contexts = GetCloneableThreadedContexts(contextService);

			return taskFactory.CultureContextualStartNew(
				() =>
					{
						// Each run gets its own clone, so the worker cannot change the caller's
						// contexts.
						SetCloneableThreadContexts(contextService, contexts);

						action();
					},
				cancellationToken);
		}

		/// <summary>
		/// Creates and starts a task with thread contexts capture that should be cloneable.
		/// </summary>
		/// <typeparam name="T">The type of the result.</typeparam>
		/// <param name="taskFactory">The task factory.</param>
		/// <param name="function">The function.</param>
		/// <param name="contextService">The context service to capture threads contexts.</param>
		/// <returns>The started task.</returns>
		public static Task<T> ThreadContextualStartNew<T>(this TaskFactory taskFactory, Func<T> function, IContextService contextService)
		{
			Check.CheckIsNotNull(taskFactory, () => Check.ThrowNull("taskFactory"));

			// threaded contexts should be cloneable
			var contexts = GetCloneableThreadedContexts(contextService);

			return taskFactory.CultureContextualStartNew(
				() =>
				{
					// Clones are installed before the function runs so its result is computed
					// under the caller's contexts.
					SetCloneableThreadContexts(contextService, contexts);

					return function();
				});
		}

		/// <summary>
		/// Creates and starts a task with thread contexts capture that should be cloneable.
		/// </summary>
		/// <typeparam name="T">The type of the result.</typeparam>
		/// <param name="taskFactory">The task factory.</param>
		/// <param name="function">The function.</param>
		/// <param name="cancellationToken">Cancellation token.</param>
		/// <param name="contextService">The context service to capture threads contexts.</param>
		/// <returns>The started task.</returns>
		public static Task<T> ThreadContextualStartNew<T>(this TaskFactory taskFactory, Func<T> function, CancellationToken cancellationToken, IContextService contextService)
		{
			Check.CheckIsNotNull(taskFactory, () => Check.ThrowNull("taskFactory"));

			// threaded contexts should be cloneable
			var contexts = GetCloneableThreadedContexts(contextService);

			return taskFactory.CultureContextualStartNew(
				() =>
				{
					// Installed before the function runs, as in the overload without a token.
					SetCloneableThreadContexts(contextService, contexts);

					return function();
				},
				cancellationToken);
		}

		/// <summary>
		/// Contexts that cannot be cloned are filtered out and do not reach the new thread.
		/// </summary>
		internal static IEnumerable<KeyValuePair<Type, IContext>> GetCloneableThreadedContexts(IContextService contextService)
		{
			// The result is materialized and cloned here, on the calling thread, before the task
			// starts.
			return contextService.GetContexts<ThreadedContextStrategy>()
				// threaded contexts should be cloneable
				.Where(kvp => kvp.Value as ICloneable != null)
				.Select(kvp => new KeyValuePair<Type, IContext>(kvp.Key, (IContext)(kvp.Value as ICloneable).Clone()))
				.ToList();
		}

		internal static void SetCloneableThreadContexts(IContextService contextService, IEnumerable<KeyValuePair<Type, IContext>> threadedContexts)
		{
			foreach (var kvp in threadedContexts)
			{
				// A new clone is made on each enumeration, so a reused sequence never shares
				// instances across threads.
				contextService.SetContext(kvp.Key, (kvp.Value as ICloneable).Clone());
			}
		}
	}
}
