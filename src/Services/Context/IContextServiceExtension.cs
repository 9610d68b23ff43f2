using System;

namespace Ixriren.Framework.Services.Context
{
	/// <summary>
	/// Provide some useful extension with thread context support.
	/// </summary>
	public static class IContextServiceExtension
	{
		/// <summary>
		/// Creates a context scope that recovers precedent context or clear context on dispose.
		/// </summary>
		/// <typeparam name="TContext">The type of the context.</typeparam>
		/// <param name="service">The service.</param>
		/// <param name="context">The context.</param>
		/// <returns>The scope to dispose.</returns>
		public static IDisposable OpenScope<TContext>(this IContextService service, TContext context)
			where TContext : IContext
		{
			// The current context is read now, at creation, so disposing restores the value seen
			// here, not at scope entry.
			Check.CheckIsNotNull(service, () => Check.ThrowNull("service"));

			if (service.HasContext<TContext>())
			{
				var oldContext = service.GetContext<TContext>();
				return
					DisposableFactory.Create(
						() => service.SetContext(context),
						() => service.SetContext(oldContext));
			}

			// With no prior context the scope removes the type entirely on dispose rather than
			// leaving the new one set.
			return
				DisposableFactory.Create(
					() => service.SetContext(context),
					() => service.ClearContext<TContext>());
		}
	}
}
