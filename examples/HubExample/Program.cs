/*
 * Builds a hub whose configurator registers a context service and a task manager, sets the calling
 * thread's user context, then runs a function as a task that reads that context back and prints
 * the greeting. The context must be set before the task is started, because the task manager is
 * meant to hand the caller's cloneable contexts to the task. Clone is what gives the worker its
 * copy.
 */
using System;
using Ixriren.Framework.Services;
using Ixriren.Framework.Services.Context;
using Ixriren.Framework.Services.Tasks;

namespace HubExample
{
    /// <summary>
    /// The user on whose behalf work runs; cloneable, so it follows the work onto worker threads.
    /// </summary>
    public interface IUserContext : IContext, ICloneable
    {
        string User { get; }
    }

    public class UserContext : IUserContext
    {
        public string User { get; set; }

        /// <summary>
        /// Returns a new UserContext with the same User string, so changing User on the copy leaves
        /// the caller's context unchanged.
        /// </summary>
        public object Clone()
        {
            return new UserContext { User = User };
        }
    }

    /// <summary>
    /// Registers the services this program uses.
    /// </summary>
    public class ExampleConfigurator : IHubConfigurator
    {
        public void Configure(IHub hub)
        {
            hub.RegisterService<IContextService, ContextServiceFactory>();
            hub.RegisterService<ITaskManagerService, TaskManagerServiceFactory>();
        }
    }

    public static class Program
    {
        public static int Main(string[] args)
        {
            IHub hub = HubConfigurator.CreateHub("example", new ExampleConfigurator());

            var contexts = hub.GetService<IContextService>();
            // With no argument the user is "Ann"; otherwise the first argument is used, so running
            // with Bob greets Bob.
            contexts.SetContext<IUserContext>(new UserContext { User = args.Length > 0 ? args[0] : "Ann" });

            var tasks = hub.GetService<ITaskManagerService>();
            // Result blocks Main until the task ends. If the function throws, Result rethrows the
            // failure wrapped in an AggregateException.
            string greeting = tasks.ThreadContextualStartNew(
                () => "Hello " + contexts.GetContext<IUserContext>().User + ", from a worker thread of hub '" + hub.Name + "'").Result;

            Console.WriteLine(greeting);
            hub.Stop(null);
            return 0;
        }
    }
}
