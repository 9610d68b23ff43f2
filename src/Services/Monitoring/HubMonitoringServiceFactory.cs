namespace Ixriren.Framework.Services.Monitoring
{
	/// <summary>
	/// Factory used to create <see cref="HubMonitoringService"/> instances.
	/// </summary>
	[ServiceFactory(typeof(IHubMonitoringService), true)]
	public class HubMonitoringServiceFactory : BaseServiceFactory<IHubMonitoringService>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="HubMonitoringServiceFactory"/>.
		/// </summary>
		public HubMonitoringServiceFactory()
			: base(typeof(HubMonitoringService))
		{
		}
	}
}
