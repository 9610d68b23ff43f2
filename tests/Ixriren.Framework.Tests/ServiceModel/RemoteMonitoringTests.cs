/*
 * Checks that a hub's monitoring service, which configuration exposes over http on a loopback
 * address, can be read back through RemoteHubMonitoring, and that AggregateRemoteHubMonitoring
 * combines the health of the remote hubs listed in a configuration section. The constructor writes
 * the configuration folder and builds and starts the hub, so every test finds the endpoint already
 * listening. Two remote locations are configured: _location, where the hub answers, and _nowhere,
 * where no service of this class is hosted. Dispose stops the hub before it deletes the folder the
 * hub reads from.
 */
using System;
using System.IO;
using System.Linq;
using Ixriren.Framework.Services;
using Ixriren.Framework.Services.Configuration;
using Ixriren.Framework.Services.Monitoring;
using Ixriren.Framework.Tests.Services;
using Xunit;

namespace Ixriren.Framework.Tests.ServiceModel
{
    /// <summary>
    /// The remote hubs of the "remoteHubs" section.
    /// </summary>
    public class TestRemoteHubs : AggregateRemoteHubMonitoring
    {
        /// <summary>
        /// Passes "remoteHubs", the section name declared in the extra "remote" configuration file
        /// the test constructor writes.
        /// </summary>
        public TestRemoteHubs(AggregationType aggregationType, IConfigurationService configurationService)
            : base("remoteHubs", aggregationType, configurationService)
        {
        }
    }

    /// <summary>
    /// A hub's monitoring service exposed over http on 127.0.0.1, read back remotely.
    /// </summary>
    [Collection("WCF")]
    public class RemoteMonitoringTests : IDisposable
    {
        private readonly Uri _location = Loopback.NewAddress("HubMonitoring");
        /// <summary>
        /// No hub is hosted at this address, so reading it gives the Failed sub-status and the
        /// connection error comment.
        /// </summary>
        private readonly Uri _nowhere = Loopback.NewAddress("HubMonitoring");
        private readonly ConfigFolder _folder;
        private readonly IHub _hub;

        public RemoteMonitoringTests()
        {
            // Remote monitoring listens on _location's port and path, so _location reaches this
            // hub; autoIncludeRunning lets the running greeting service appear among the health
            // sub-features.
            _folder = new ConfigFolder("<monitoring><remote enabled=\"true\" protocol=\"Http\" machine=\"127.0.0.1\" port=\"" + _location.Port
                + "\" path=\"HubMonitoring\"/><monitoredServices autoIncludeRunning=\"true\"/></monitoring>");
            // The locations are listed as _location first, then _nowhere, and the aggregate test
            // expects the sub-statuses in that order.
            File.WriteAllText(Path.Combine(_folder.Path, "remote" + Ixriren.Framework.Configuration.ConfigurationConstants.ConfigurationFileExtension),
                "<configuration><configSections><section name=\"remoteHubs\" type=\"" + typeof(AggregateRemoteHubMonitoringConfigurationSection).AssemblyQualifiedName
                + "\"/></configSections><remoteHubs protocol=\"Http\"><remoteHubs><add location=\"" + _location + "\"/><add location=\"" + _nowhere
                + "\"/></remoteHubs></remoteHubs></configuration>");
            _hub = HubFactory.CreateInstance("remote-" + Guid.NewGuid().ToString("N"), _folder.Path);
            _hub.RegisterService<IGreetingService, GreetingServiceFactory>();
            _hub.RegisterService<IHubMonitoringService, HubMonitoringServiceFactory>();
            // Asking for both services starts them, so the monitoring endpoint is open before any
            // test reads it.
            _hub.GetService<IGreetingService>();
            _hub.GetService<IHubMonitoringService>();
        }

        public void Dispose()
        {
            // The hub is stopped first so it no longer uses the folder when the folder is deleted.
            _hub.Stop(null);
            _folder.Dispose();
        }

        [Fact]
        public void RemoteHubMonitoringReadsTheHubOverHttp()
        {
            var remote = new RemoteHubMonitoring(_location, Protocol.Http);

            var health = ((IHealthMonitorable)remote).Health;

            Assert.Equal(FeatureHealthStatus.Success, health.Status);
            Assert.Contains(_hub.Name, health.Name);
            Assert.Contains("GreetingService", health.SubFeaturesHealth.Select(h => h.Name));
            Assert.Contains(typeof(IGreetingService).FullName, remote.Services);
            Assert.NotEmpty(remote.GetServiceAttributes(typeof(IGreetingService).FullName));
        }

        /// <summary>
        /// Of the two remote hubs, exactly one fails: FailOnAny turns that into Failed, while
        /// FailOnAll, with one hub still succeeding, reports Warning.
        /// </summary>
        [Theory]
        [InlineData(AggregationType.FailOnAny, FeatureHealthStatus.Failed)]
        [InlineData(AggregationType.FailOnAll, FeatureHealthStatus.Warning)]
        public void AggregateRemoteHubMonitoringCombinesTheRemoteHubsOfItsConfiguration(AggregationType aggregationType, FeatureHealthStatus status)
        {
            var hubs = new TestRemoteHubs(aggregationType, _hub.GetService<IConfigurationService>());

            var health = ((IHealthMonitorable)hubs).Health;

            Assert.Equal(status, health.Status);
            Assert.Equal(new[] { FeatureHealthStatus.Success, FeatureHealthStatus.Failed }, health.SubFeaturesHealth.Select(h => h.Status).ToArray());
            // The last sub-feature is _nowhere, whose comment carries the connection error
            // message.
            Assert.Equal(ServicesMessageConstants.RemoteHubMonitoringConnectionError, health.SubFeaturesHealth.Last().Comment);
        }
    }
}
