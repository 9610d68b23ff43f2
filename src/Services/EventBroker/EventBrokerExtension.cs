using System;
using System.Reactive;
using System.Reactive.Linq;
using System.Reflection;

namespace Ixriren.Framework.Services.EventBroker
{
	/// <summary>
	/// Event broker service extension.
	/// </summary>
	public static class EventBrokerExtension
	{
		/// <summary>
		/// Publish a event for this event type with this.
		/// Based on the fact that event type should be assignable from @event type.
		/// </summary>
		/// <param name="that">The service instance.</param>
		/// <param name="eventType">Type of the event.</param>
		/// <param name="event">The event.</param>
		/// <exception cref="System.InvalidOperationException">When the event is not assignable to the event type.</exception>
		public static void Publish(this IEventBrokerService that, Type eventType, Object @event)
		{
			// All three arguments must be non-null; a null event cannot be published through this
			// path.
			Check.ArgumentNotNull(that, "that");
			Check.ArgumentNotNull(eventType, "eventType");
			Check.ArgumentNotNull(@event, "event");

			// The event must be an instance of the given type, otherwise the generic call below
			// would fail.
			if (!eventType.IsAssignableFrom(@event.GetType()))
			{
				throw new InvalidOperationException();
			}

			// Binds the generic Publish to the runtime type, so subscribers of that exact type
			// receive it.
			PublishMethod
				.MakeGenericMethod(eventType)
				.Invoke(that, new[] { @event });
		}

		private static MethodInfo PublishMethod = typeof(IEventBrokerService).GetMethod("Publish");
	}
}
