using Ixriren.Framework.Services.Configuration;

namespace Ixriren.Framework.Services.EventBroker
{
	/// <summary>
	/// Event broker service factory.
	/// </summary>
	[ServiceFactory(typeof(IEventBrokerService), true)]
	public class EventBrokerServiceFactory : BaseServiceFactory<IEventBrokerService>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="EventBrokerServiceFactory"/> class.
		/// </summary>
		public EventBrokerServiceFactory()
			: base(typeof(EventBrokerService))
		{
		}
	}
}
