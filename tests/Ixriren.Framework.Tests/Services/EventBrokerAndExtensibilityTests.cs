/*
 * Tests the event broker and the extensibility service on a hub created per test. The broker tests
 * publish events and check that only subscribers of the matching event type receive them,
 * including publishing under an explicit runtime type. The extensibility test checks that only
 * types marked with [Extension] are returned for an interface or abstract base, and that repeat
 * calls give the same instances.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixriren.Framework.Services;
using Ixriren.Framework.Services.EventBroker;
using Ixriren.Framework.Services.Extensibility;
using Xunit;

namespace Ixriren.Framework.Tests.Services
{
    public class KitEvent
    {
        public string Kit { get; set; }
    }

    public class KitInstalledEvent : KitEvent
    {
    }

    public interface IGreeter
    {
        string Greet();
    }

    public abstract class Farewell
    {
        public abstract string Leave();
    }

    /// <summary>
    /// Marked types are what GetExtensions returns; UnmarkedGreeter implements IGreeter too but is
    /// left out.
    /// </summary>
    [Extension]
    public class EnglishGreeter : IGreeter
    {
        public string Greet() { return "hello"; }
    }

    [Extension]
    public class FrenchGreeter : EnglishGreeter
    {
    }

    public class UnmarkedGreeter : IGreeter
    {
        public string Greet() { return "hi"; }
    }

    [Extension]
    public class EnglishFarewell : Farewell
    {
        public override string Leave() { return "bye"; }
    }

    public class EventBrokerAndExtensibilityTests
    {
        private readonly IHub _hub;

        public EventBrokerAndExtensibilityTests()
        {
            _hub = HubFactory.CreateInstance("broker-" + Guid.NewGuid().ToString("N"));
            _hub.RegisterService<IEventBrokerService, EventBrokerServiceFactory>();
            _hub.RegisterService<IExtensibilityService, ExtensibilityServiceFactory>();
        }

        [Fact]
        public void PublishedEventsReachTheSubscribersOfTheirType()
        {
            var broker = _hub.GetService<IEventBrokerService>();
            var received = new List<string>();
            var otherType = new List<object>();
            broker.GetEvent<KitEvent>().Subscribe(e => received.Add(e.Kit));
            // A subscriber of another event type, used to show that publishing a KitEvent does not
            // reach it.
            broker.GetEvent<string>().Subscribe(otherType.Add);

            broker.Publish(new KitEvent { Kit = "k1" });

            Assert.Equal(new[] { "k1" }, received);
            Assert.Empty(otherType);
        }

        [Fact]
        public void PublishingUnderARuntimeTypeNeedsAnAssignableEvent()
        {
            var broker = _hub.GetService<IEventBrokerService>();
            var received = new List<string>();
            broker.GetEvent<KitEvent>().Subscribe(e => received.Add(e.Kit));

            // Publishing a derived event under its base type reaches the base type's subscribers;
            // the reverse, a base instance under a derived type, throws InvalidOperationException.
            broker.Publish(typeof(KitEvent), new KitInstalledEvent { Kit = "k2" });

            Assert.Equal(new[] { "k2" }, received);
            Assert.Throws<InvalidOperationException>(() => broker.Publish(typeof(KitInstalledEvent), new KitEvent()));
        }

        [Fact]
        public void ExtensionsAreTheMarkedTypesOfTheApplicationAssemblies()
        {
            var extensibility = _hub.GetService<IExtensibilityService>();

            var greeters = extensibility.GetExtensions<IGreeter>().ToArray();

            // Sorting by name gives EnglishGreeter then FrenchGreeter, whatever order the service
            // returns them in.
            Assert.Equal(new[] { typeof(EnglishGreeter), typeof(FrenchGreeter) }, greeters.Select(g => g.GetType()).OrderBy(t => t.Name));
            Assert.Equal("bye", extensibility.GetExtensions<Farewell>().Single().Leave());
            // A second call returns the same first instance, so extensions keep their order and
            // instances across calls.
            Assert.Same(greeters[0], extensibility.GetExtensions<IGreeter>().First());
        }
    }
}
