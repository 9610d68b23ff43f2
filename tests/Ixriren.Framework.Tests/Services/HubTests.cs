/*
 * Tests hub behaviour: configurator-built hubs, lazy service creation, singleton versus per-call
 * hosting, lookup by subcontract, dependencies, stopping and restarting a service, start failures,
 * unresolved descriptions, and HubFactory's name registry. Every test uses a unique hub name,
 * since HubFactory keeps hubs by name across tests.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixriren.Framework.Services;
using Xunit;

namespace Ixriren.Framework.Tests.Services
{
    public class HubTests
    {
        private static string NewName()
        {
            return "hub-" + Guid.NewGuid().ToString("N");
        }

        [Fact]
        public void CreateHubFromAConfiguratorServesItsServicesStarted()
        {
            var name = NewName();
            var hub = HubConfigurator.CreateHub(name, new TestHubConfigurator());

            Assert.Equal(name + ": hello Ann", hub.GetService<IGreetingService>().Greet("Ann"));
        }

        [Fact]
        public void ServicesAreCreatedOnFirstUse()
        {
            var hub = HubConfigurator.CreateHub(NewName(), new TestHubConfigurator());
            var greeting = typeof(IGreetingService).FullName;

            // Before first use the service is registered but has no instance and is not loaded.
            Assert.DoesNotContain(hub.InstanceServices, s => s.RegisterAs == greeting);
            Assert.False(hub.RegisteredServices.Single(s => s.RegisterAs == greeting).Loaded);

            hub.GetService<IGreetingService>();

            Assert.True(hub.InstanceServices.Single(s => s.RegisterAs == greeting).Loaded);
        }

        /// <summary>
        /// A singleton factory returns the same instance for both calls; a per-call factory returns
        /// a new one each time.
        /// </summary>
        [Theory]
        [InlineData(typeof(GreetingServiceFactory), true)]
        [InlineData(typeof(PerCallGreetingServiceFactory), false)]
        public void HostingModeOfTheFactoryDecidesWhetherTheInstanceIsShared(Type factory, bool shared)
        {
            var hub = HubFactory.CreateInstance(NewName());
            // Registered under the custom name "greeting" rather than the interface's full name,
            // so lookup is by that string.
            hub.RegisterService(factory, "greeting");

            var first = (IGreetingService)hub.GetService("greeting");
            var second = (IGreetingService)hub.GetService("greeting");

            Assert.Equal(shared, ReferenceEquals(first, second));
            Assert.Equal(hub.Name + ": hello Bob", second.Greet("Bob"));
        }

        [Fact]
        public void GetServicesAsFindsAServiceByTheSubcontractsOfItsRegisteredFactory()
        {
            var hub = HubFactory.CreateInstance(NewName());
            hub.RegisterService<IGreetingService, GreetingServiceFactory>();

            // IMonitorable is not the registration name; the service is found through the
            // subcontracts its factory declares.
            Assert.Same(hub.GetService<IGreetingService>(), hub.GetServicesAs<IMonitorable>().Single());
        }

        [Fact]
        public void ADependencyIsStartedBeforeTheServiceThatUsesIt()
        {
            var hub = HubConfigurator.CreateHub(NewName(), new TestHubConfigurator());

            Assert.Equal(hub.Name + ": hello Cy!", hub.GetService<IPoliteService>().Welcome("Cy"));
            var polite = hub.InstanceServices.Single(s => s.RegisterAs == typeof(IPoliteService).FullName);
            // Dependencies is a semicolon-separated string of registration names; the greeting
            // service is among them for the polite service.
            Assert.Contains(typeof(IGreetingService).FullName, polite.Dependencies.Split(';'));
        }

        [Fact]
        public void StopServiceStopsTheInstanceAndTheNextUseStartsItAgain()
        {
            var hub = HubConfigurator.CreateHub(NewName(), new TestHubConfigurator());
            var greeting = hub.GetService<IGreetingService>();

            hub.StopService<IGreetingService>();

            Assert.False(((IBasicApplicationService)greeting).IsStarted);
            // StopService keeps the instance: the next GetService returns the same object and
            // starts it again.
            Assert.Same(greeting, hub.GetService<IGreetingService>());
            Assert.True(((IBasicApplicationService)greeting).IsStarted);
            Assert.Throws<HubManagerException>(() => hub.StopService("no.such.Service"));
        }

        [Fact]
        public void AServiceThatFailsToStartIsReportedWithItsCause()
        {
            var hub = HubFactory.CreateInstance(NewName());
            // The delegate supplies the instance; its start failure comes back as a
            // HubManagerException naming the service, with the original exception inside.
            hub.RegisterService<IPoliteService>(() => new BrokenService());

            var e = Assert.Throws<HubManagerException>(() => hub.GetService<IPoliteService>());

            Assert.Contains(typeof(IPoliteService).FullName, e.Message);
            Assert.IsType<InvalidOperationException>(e.InnerException);
        }

        [Fact]
        public void ADescriptionWithoutImplementationIsReportedWithItsTypeName()
        {
            var hub = HubFactory.CreateInstance(NewName());
            // The cast picks the overload that takes a description.
            hub.RegisterService((IApplicationServiceDescription)new UnresolvedDescription());

            var e = Assert.Throws<HubManagerException>(() => hub.GetService("unresolved"));

            // With Implementation null, the error message uses ImplementationAsString.
            Assert.Contains("Missing.Type, Missing.Assembly", e.Message);
        }

        [Fact]
        public void HubFactoryFindsAndRemovesHubsByName()
        {
            var name = NewName();
            var hub = HubFactory.CreateInstance(name);

            Assert.Same(hub, HubFactory.GetHub(name));
            HubFactory.RemoveHub(name);
            Assert.Null(HubFactory.GetHub(name));

            // Two hubs with one name make GetHub ambiguous, so it throws; KeepAlive keeps both
            // reachable until after that assertion.
            var twins = new[] { HubFactory.CreateInstance(name), HubFactory.CreateInstance(name) };
            Assert.Throws<HubManagerException>(() => HubFactory.GetHub(name));
            GC.KeepAlive(twins);
        }

        /// <summary>
        /// A description whose Implementation is null while ImplementationAsString names a type,
        /// used to drive the unresolved-type error.
        /// </summary>
        private class UnresolvedDescription : IApplicationServiceDescription
        {
            public string RegisterAs { get { return "unresolved"; } }

            public string ImplementationAsString { get { return "Missing.Type, Missing.Assembly"; } }

            public Type Implementation { get { return null; } }

            public bool AutoStart { get { return false; } }

            public ServiceHostingMode HostingMode { get { return ServiceHostingMode.Singleton; } }

            public object Provider { get { return null; } }

            public IEnumerable<string> Subcontracts { get { return Enumerable.Empty<string>(); } }
        }
    }
}
