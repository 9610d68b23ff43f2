using System;
using System.Collections.Generic;
using System.Linq;

namespace Ixriren.Framework.Threading
{
	/// <summary>
	/// Detects circular reference to the current object.
	/// </summary>
	/// <remarks>Not thread-protected</remarks>
	public static class ReenterProtect
	{
		/// <summary>
		/// ThreadStatic runs the field initializer only on the first thread, so other threads see
		/// null; the Locks property creates their set when needed.
		/// </summary>
		[ThreadStatic]
		private static HashSet<object> locks = new HashSet<object>();

		/// <summary>
		/// Executes the specified function only if it is not already in the calling stack.
		/// </summary>
		/// <param name="function">A function.</param>
		/// <exception cref="System.ArgumentNullException">If the given action is null.</exception>
		/// <exception cref="System.InvalidOperationException">If given action is already in calling stack.</exception>
		public static T Return<T>(Func<T> function)
		{
			Check.ArgumentNotNull(function, "function");

			// The key is the delegate type, so two different delegates of the same type also count
			// as re-entry.
			using (LockType(function.GetType()))
			{
				return function();
			}
		}

		/// <summary>
		/// Executes the specified function only if it is not already in the calling stack.
		/// </summary>
		/// <param name="function">A function.</param>
		/// <exception cref="System.ArgumentNullException">If the given action is null.</exception>
		/// <exception cref="System.InvalidOperationException">If given action is already in calling stack.</exception>
		public static TResult Return<T, TResult>(Func<T, TResult> function, T arg)
		{
			Check.ArgumentNotNull(function, "function");

			// The key is the delegate type plus the argument, so the same function may run nested
			// with a different argument.
			using (LockType(new ReenterLock(function, arg)))
			{
				return function(arg);
			}
		}

		/// <summary>
		/// Executes the specified action only if not already in the calling stack.
		/// </summary>
		/// <param name="action">An action.</param>
		/// <exception cref="System.ArgumentNullException">If the given action is null.</exception>
		/// <exception cref="System.InvalidOperationException">If given action is already in calling stack.</exception>
		public static void Execute(Action action)
		{
			Check.ArgumentNotNull(action, "action");

			using (LockType(action.GetType()))
			{
				action();
			}
		}

		private static HashSet<object> Locks
		{
			get
			{
				return locks ?? (locks = new HashSet<object>());
			}
		}

		private static IDisposable LockType(object lockObject)
		{
			if (Locks.Contains(lockObject))
				throw new InvalidOperationException();

			Locks.Add(lockObject);

			// Disposing removes the key so a later, non-nested call can run again.
			return DisposableFactory.Create(() => Locks.Remove(lockObject));
		}
		
		private class ReenterLock
		{
			private readonly object[] Args;
			private readonly Type DelegateType;

			public ReenterLock(Delegate method, params object[] args)
			{
				Args = args;
				DelegateType = method.GetType();
			}

			public override bool Equals(object obj)
			{
				var lockObj = obj as ReenterLock;

				// Zip stops at the shorter array; here both always hold exactly one argument.
				return lockObj != null
				       && lockObj.DelegateType == DelegateType
				       && lockObj.Args.Zip(Args, (o, t) => object.Equals(o, t)).All(b => b);
			}

			public override int GetHashCode()
			{
				// Hash uses only the delegate type so equal locks always hash alike, whatever
				// their arguments.
				return DelegateType.GetHashCode();
			}
		}
	}
}
