/*
 * Tests hub monitoring, where a configuration in a temporary folder names one service to monitor
 * and sets autoIncludeRunning. CreateHub registers the greeting service and the monitoring service
 * on a uniquely named hub. The tests read aggregated hub health, the attributes of a monitored
 * service, the hub's own monitoring attributes and the framework status service's health. Tests
 * that use a folder stop the hub before the folder is disposed.
 */
using System;
using System.Linq;
using System.Reflection;
using Ixriren.Framework.Services;
using Ixriren.Framework.Services.Monitoring;
using Xunit;

namespace Ixriren.Framework.Tests.Services
{
    public class MonitoringTests
    {
        private static IHub CreateHub(ConfigFolder folder)
        {
            var hub = HubFactory.CreateInstance("monitoring-" + Guid.NewGuid().ToString("N"), folder.Path);
            hub.RegisterService<IGreetingService, GreetingServiceFactory>();
            hub.RegisterService<IHubMonitoringService, HubMonitoringServiceFactory>();
            return hub;
        }

        /// <summary>
        /// The service is named by its full type name, so the value is spliced into the XML without
        /// escaping.
        /// </summary>
        private static ConfigFolder Monitored(string service)
        {
            return new ConfigFolder("<monitoring><monitoredServices autoIncludeRunning=\"true\"><services><add name=\""
                + service + "\"/></services></monitoredServices></monitoring>");
        }

        [Fact]
        public void HubHealthAggregatesTheMonitoredAndRunningServices()
        {
            using (var folder = Monitored(typeof(IGreetingService).FullName))
            {
                var hub = CreateHub(folder);

                // The greeting service is never fetched here; it appears in the health only
                // because the configuration lists it.
                var health = hub.GetService<IHubMonitoringService>().HubHealth;

                // The aggregate health is named "Hub (" plus the hub name plus ")", and each
                // monitored service contributes a sub-feature.
                Assert.Equal("Hub (" + hub.Name + ")", health.Name);
                Assert.Equal(FeatureHealthStatus.Success, health.Status);
                Assert.Contains("GreetingService", health.SubFeaturesHealth.Select(h => h.Name));
                hub.Stop(null);
            }
        }

        [Fact]
        public void AMissingMonitoredServiceFailsTheHubHealth()
        {
            using (var folder = Monitored("no.such.Service"))
            {
                var hub = CreateHub(folder);

                var health = hub.GetService<IHubMonitoringService>().HubHealth;

                // A listed name with no registered service fails the whole hub health, and the
                // comment names the missing service.
                Assert.Equal(FeatureHealthStatus.Failed, health.Status);
                Assert.Contains("no.such.Service", health.Comment);
                hub.Stop(null);
            }
        }

        [Fact]
        public void AttributesOfAMonitorableServiceAreReadAsText()
        {
            using (var folder = Monitored(typeof(IGreetingService).FullName))
            {
                var hub = CreateHub(folder);
                // Fetches the greeting service first so that it is running before its attributes
                // are read through the monitoring service.
                hub.GetService<IGreetingService>();
                var monitoring = hub.GetService<IHubMonitoringService>();

                Assert.Contains(typeof(IGreetingService).FullName, monitoring.Services);
                // LogSourceCode is the code that GreetingService passes to its base constructor.
                Assert.Equal("Tests.Greeting", monitoring.GetServiceAttributes(typeof(IGreetingService).FullName)["LogSourceCode"]);
                hub.Stop(null);
            }
        }

        [Fact]
        public void EveryDeclaredAttributeOfTheHubHasAValue()
        {
            var hub = HubFactory.CreateInstance("monitored-" + Guid.NewGuid().ToString("N"));
            hub.RegisterService<IGreetingService, GreetingServiceFactory>();
            hub.GetService<IGreetingService>();
            // The hub itself is monitorable, with no configuration folder involved.
            var monitorable = (IMonitorable)hub;

            // Reads every declared attribute between StartMonitoring and StopMonitoring, taking
            // the names from MonitoringMetadata.
            monitorable.StartMonitoring();
            var values = monitorable.GetAttributeValues(monitorable.MonitoringMetadata.Keys);
            monitorable.StopMonitoring();

            Assert.All(values, v => Assert.NotNull(v.Value));
            // InstanceServicesCount comes back as a boxed int equal to the number of services the
            // hub enumerates.
            Assert.Equal(hub.InstanceServices.Count(), (int)values["InstanceServicesCount"]);
        }

        /// <summary>
        /// Framework assemblies are those sharing the framework's public key token; in this unsigned
        /// build the tests assembly is one of them, with another version.
        /// </summary>
        [Fact]
        public void FrameworkStatusGivesTheFrameworkVersionAndFailsOnAnotherVersion()
        {
            var hub = HubFactory.CreateInstance("status-" + Guid.NewGuid().ToString("N"));
            hub.RegisterService<IFrameworkStatusService, FrameworkStatusServiceFactory>();

            var status = hub.GetService<IFrameworkStatusService>();
            var health = ((IHealthMonitorable)status).Health;

            Assert.Equal(typeof(IHub).Assembly.GetName().Version, status.FrameworkVersion);
            // The health is named after the product attribute of the assembly that holds IHub.
            Assert.Equal(typeof(IHub).Assembly.GetCustomAttribute<AssemblyProductAttribute>().Product, health.Name);
            var tests = typeof(MonitoringTests).Assembly.GetName();
            Assert.Equal(typeof(IHub).Assembly.GetName().GetPublicKeyToken(), tests.GetPublicKeyToken());
            Assert.NotEqual(status.FrameworkVersion, tests.Version);
            // The tests assembly matches the framework's token with a different version, so the
            // status reports Failed and its comment quotes the framework version.
            Assert.Equal(FeatureHealthStatus.Failed, health.Status);
            Assert.Contains(status.FrameworkVersion.ToString(), health.Comment);
        }
    }
}
