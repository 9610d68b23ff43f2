/*
 * Tests how a hub finds its services: registrations in the hub section of a configuration folder,
 * automatic discovery of factories in the application directory, the AppDomain description
 * provider, and scanning embedded assemblies. IsLoaded checks that a service has a started
 * instance rather than only a registration.
 */
using System;
using System.Linq;
using Ixriren.Framework.Services;
using Ixriren.Framework.Services.Configurator;
using Ixriren.Framework.Services.EventBroker;
using Xunit;

namespace Ixriren.Framework.Tests.Services
{
    public class DiscoveryTests
    {
        /// <summary>
        /// Restricts discovery to assemblies whose names start with the tests' own prefix.
        /// </summary>
        private const string TestsAssemblyPrefix = "Ixriren.Framework.Tests";

        private static string NewName()
        {
            return "discovery-" + Guid.NewGuid().ToString("N");
        }

        /// <summary>
        /// Matches instance services by the full name of T and requires their Loaded flag.
        /// </summary>
        private static bool IsLoaded<T>(IHub hub)
        {
            return hub.InstanceServices.Any(s => s.RegisterAs == typeof(T).FullName && s.Loaded);
        }

        [Fact]
        public void ServicesRegisteredInTheHubSectionOfTheConfigurationFolderAreServed()
        {
            // Greeting is registered with autostart, so it is loaded at creation; "polite" is
            // registered and then unregistered, so it ends up absent.
            using (var folder = new ConfigFolder(
                "<hub><services><register name=\"" + typeof(IGreetingService).FullName + "\" type=\""
                + typeof(GreetingServiceFactory).AssemblyQualifiedName + "\" autostart=\"true\"/>"
                + "<register name=\"polite\" type=\"" + typeof(PoliteServiceFactory).AssemblyQualifiedName + "\"/>"
                + "<unregister name=\"polite\"/></services></hub>"))
            {
                var hub = HubFactory.CreateInstance(NewName(), folder.Path);

                Assert.True(IsLoaded<IGreetingService>(hub));
                Assert.False(hub.ServiceExists("polite"));
                Assert.Equal(hub.Name + ": hello Ed", hub.GetService<IGreetingService>().Greet("Ed"));
                hub.Stop(null);
            }
        }

        [Fact]
        public void AutomaticDiscoveryFindsServiceFactoriesInTheApplicationDirectory()
        {
            var hub = HubConfigurator.CreateHub(NewName(), new AutomaticDiscoveryConfigurator(TestsAssemblyPrefix));

            Assert.True(IsLoaded<IGreetingService>(hub));
            // Among the discovered services, greeting is the only one served as IMonitorable.
            Assert.Same(hub.GetService<IGreetingService>(), hub.GetServicesAs<IMonitorable>().Single());
            Assert.False(hub.ServiceExists<IPoliteService>());
        }

        [Fact]
        public void AppDomainProviderFindsServiceFactoriesOfTheApplicationAssemblies()
        {
            var hub = HubFactory.CreateInstance(NewName(), new AppDomainServiceDescriptionProvider(false, TestsAssemblyPrefix));

            Assert.True(IsLoaded<IGreetingService>(hub));
            Assert.Equal(hub.Name + ": hello Flo", hub.GetService<IGreetingService>().Greet("Flo"));
        }

        [Fact]
        public void EmbeddedAssembliesAreScannedWithoutAutoStart()
        {
            // Services from the scanned embedded assemblies are registered without being started,
            // and GetService still creates the event broker on demand.
            var hub = HubConfigurator.CreateHub(NewName(), new EmbeddedAssembliesConfigurator(typeof(DiscoveryTests).Assembly));

            Assert.True(hub.ServiceExists<IEventBrokerService>());
            Assert.False(IsLoaded<IEventBrokerService>(hub));
            Assert.NotNull(hub.GetService<IEventBrokerService>());
        }
    }
}
