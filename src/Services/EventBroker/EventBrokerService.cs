using System;
using System.Collections.Concurrent;
using System.Linq;

using System.Reactive.Subjects;
using System.Reactive.Linq;

using Ixriren.Framework;
using Ixriren.Framework.Diagnostics;

namespace Ixriren.Framework.Services.EventBroker
{
	/// <summary>
	/// Event broker implementation.
	/// </summary>
	internal class EventBrokerService : BasicApplicationService, IEventBrokerService
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="EventBrokerService"/> class.
		/// </summary>
		public EventBrokerService()
			: base(ServicesLogSourceReference.Instance)
		{
		}

		/// <summary>
		/// Gets the event.
		/// </summary>
		/// <typeparam name="TEvent">The type of the event.</typeparam>
		/// <returns> The event. </returns>
		public IObservable<TEvent> GetEvent<TEvent>()
		{
			// One subject per exact event type; subscribers of a base type do not see events
			// published as a derived type.
			return ((ISubject<TEvent>)_subjects.GetOrAdd(typeof(TEvent), t => new Subject<TEvent>())).AsObservable();
		}

		/// <summary>
		/// Publish the event.
		/// </summary>
		/// <typeparam name="TEvent">The type of the event.</typeparam>
		/// <param name="event">The event.</param>
		public void Publish<TEvent>(TEvent @event)
		{
			// With no subscriber ever requested for this type, no subject exists and the event is
			// dropped.
			IDisposable subject;
			if (_subjects.TryGetValue(typeof(TEvent), out subject))
			{
				((ISubject<TEvent>)subject).OnNext(@event);
			}
		}

		/// <summary>
		/// Called when service has stopped.
		/// </summary>
		protected override void OnStop()
		{
			// Disposing the subjects ends them; the cleared map lets new subjects be created if
			// the service is used again.
			_subjects.Values.ToList().ForEach(v => v.Dispose());
			_subjects.Clear();
			base.OnStop();
		}

		private readonly ConcurrentDictionary<Type, IDisposable> _subjects = new ConcurrentDictionary<Type, IDisposable>();
	}
}
