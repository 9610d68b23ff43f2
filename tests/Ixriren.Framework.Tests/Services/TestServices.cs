/*
 * Supplies small services for the hub tests, each passing its log source code to
 * BasicApplicationService. GreetingService is the base case, PoliteService depends on it and binds
 * it when started, and BrokenService always fails on start. Each factory only hands its
 * implementation type to BaseServiceFactory, and attributes on the classes declare the hosting
 * mode, monitoring interface and dependency. TestHubConfigurator registers the greeting and polite
 * services together.
 */
using System;
using Ixriren.Framework.Services;

namespace Ixriren.Framework.Tests.Services
{
    public interface IGreetingService
    {
        string Greet(string name);
    }

    /// <summary>
    /// Needs its hub (CurrentHub) to answer, so it only works once the hub has started it.
    /// </summary>
    public class GreetingService : BasicApplicationService, IGreetingService
    {
        public GreetingService()
            : base("Tests.Greeting")
        {
        }

        public string Greet(string name)
        {
            // With a hub named "main", Greet("Ann") returns "main: hello Ann".
            return CurrentHubName + ": hello " + name;
        }
    }

    /// <summary>
    /// Declares IMonitorable for the greeting service; the monitoring tests depend on this to read
    /// its attributes.
    /// </summary>
    [ServiceFactory(typeof(IGreetingService), true, typeof(IMonitorable))]
    public class GreetingServiceFactory : BaseServiceFactory<IGreetingService>
    {
        public GreetingServiceFactory()
            : base(typeof(GreetingService))
        {
        }
    }

    /// <summary>
    /// Builds the same GreetingService as GreetingServiceFactory, but is marked with the Instance
    /// hosting mode.
    /// </summary>
    [ServiceHosting(ServiceHostingMode.Instance)]
    public class PerCallGreetingServiceFactory : BaseServiceFactory<IGreetingService>
    {
        public PerCallGreetingServiceFactory()
            : base(typeof(GreetingService))
        {
        }
    }

    public interface IPoliteService
    {
        string Welcome(string name);
    }

    /// <summary>
    /// Gets the greeting service when it starts.
    /// </summary>
    [ServiceDependency(typeof(IGreetingService))]
    public class PoliteService : BasicApplicationService, IPoliteService
    {
        /// <summary>
        /// Assigned only in OnStart, so Welcome works only once the hub has started this service.
        /// </summary>
        private IGreetingService _greeting;

        public PoliteService()
            : base("Tests.Polite")
        {
        }

        protected override void OnStart()
        {
            _greeting = CurrentHub.GetService<IGreetingService>();
        }

        public string Welcome(string name)
        {
            // With the greeting above, this gives "main: hello Ann!".
            return _greeting.Greet(name) + "!";
        }
    }

    public class PoliteServiceFactory : BaseServiceFactory<IPoliteService>
    {
        public PoliteServiceFactory()
            : base(typeof(PoliteService))
        {
        }
    }

    /// <summary>
    /// OnStart always throws, so any attempt to start this service fails with "cannot start".
    /// </summary>
    public class BrokenService : BasicApplicationService, IPoliteService
    {
        public BrokenService()
            : base("Tests.Broken")
        {
        }

        protected override void OnStart()
        {
            throw new InvalidOperationException("cannot start");
        }

        public string Welcome(string name)
        {
            return name;
        }
    }

    /// <summary>
    /// Registers the test services the way a program's configurator does.
    /// </summary>
    public class TestHubConfigurator : IHubConfigurator
    {
        public void Configure(IHub hub)
        {
            hub.RegisterService<IGreetingService, GreetingServiceFactory>();
            hub.RegisterService<IPoliteService, PoliteServiceFactory>();
        }
    }
}
