/*
 * Tests the context service: contexts set on a thread, how they reach task manager tasks,
 * continuations and timer callbacks, thread-bound versus shared strategies, lookup by the exact
 * registered type, and scopes that restore the previous value. The helper methods control which
 * thread code runs on, since thread-bound contexts are only visible on the thread that set them.
 * Also covers the ThreadContextualThen and CultureContextualStartNew extensions, which run work
 * under the caller's contexts or cultures.
 */
using System;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;
using Ixriren.Framework.Services;
using Ixriren.Framework.Services.Context;
using Ixriren.Framework.Services.Tasks;
using Ixriren.Framework.Threading.Tasks;
using Xunit;

namespace Ixriren.Framework.Tests.Services
{
    /// <summary>
    /// Being ICloneable is what lets this context reach task manager tasks as a copy; the
    /// non-cloneable ticket context stays behind.
    /// </summary>
    public interface IUserContext : IContext, ICloneable
    {
        string User { get; }
    }

    public class UserContext : IUserContext
    {
        public string User { get; set; }

        public object Clone()
        {
            return new UserContext { User = User };
        }
    }

    public interface ITicketContext : IContext
    {
        string Ticket { get; }
    }

    public class TicketContext : ITicketContext
    {
        public string Ticket { get; set; }
    }

    public class ContextTests
    {
        private readonly IHub _hub;
        private readonly IContextService _contexts;

        /// <summary>
        /// xUnit builds a new instance per test, so every test gets a fresh hub with its own
        /// context and task manager services.
        /// </summary>
        public ContextTests()
        {
            _hub = HubFactory.CreateInstance("context-" + Guid.NewGuid().ToString("N"));
            _hub.RegisterService<IContextService, ContextServiceFactory>();
            _hub.RegisterService<ITaskManagerService, TaskManagerServiceFactory>();
            _contexts = _hub.GetService<IContextService>();
        }

        /// <summary>
        /// A new dedicated thread is joined before the result is read, so the function sees none of
        /// the calling thread's thread-bound contexts.
        /// </summary>
        private T OnAnotherThread<T>(Func<T> function)
        {
            var result = default(T);
            var thread = new Thread(() => result = function());
            thread.Start();
            thread.Join();
            return result;
        }

        /// <summary>
        /// Waits without letting the task run inline on this thread.
        /// </summary>
        private static T Completed<T>(Task<T> task)
        {
            // Spinning instead of calling Wait keeps the task from being inlined on this thread,
            // where it would see the caller's contexts whether or not they were handed over.
            SpinWait.SpinUntil(() => task.IsCompleted);
            return task.Result;
        }

        [Fact]
        public void CloneableContextsOfTheCallerReachTheTaskManagerTasks()
        {
            var user = new UserContext { User = "ann" };
            _contexts.SetContext<IUserContext>(user);
            _contexts.SetContext<ITicketContext>(new TicketContext { Ticket = "t1" });
            var tasks = _hub.GetService<ITaskManagerService>();

            // The task gets a clone of the caller's user context: same User, different instance.
            var seen = Completed(tasks.ThreadContextualStartNew(() => _contexts.GetContext<IUserContext>()));
            // The ticket context is not cloneable, so the task finds none.
            var ticketSeen = Completed(tasks.ThreadContextualStartNew(() => _contexts.HasContext<ITicketContext>()));
            string continued = null;
            tasks.ThreadContextualContinueWith(Task.Delay(1), t => continued = _contexts.GetContext<IUserContext>().User).Wait();

            Assert.Equal("ann", seen.User);
            Assert.NotSame(user, seen);
            Assert.False(ticketSeen);
            Assert.Equal("ann", continued);
        }

        [Fact]
        public void TimerCallbacksRunWithTheContextsOfTheTimerCreator()
        {
            _contexts.SetContext<IUserContext>(new UserContext { User = "eve" });
            var seen = new TaskCompletionSource<string>();

            // Due time 0 and period Timeout.Infinite fire the callback once, right away, with
            // "tick:" as its state.
            using (_hub.GetService<ITaskManagerService>().TimerContextualStartNew<string>(
                state =>
                {
                    // The timer callback runs off the test thread, so its exception is routed into
                    // the completion source rather than lost.
                    try { seen.TrySetResult(state + _contexts.GetContext<IUserContext>().User); }
                    catch (Exception e) { seen.TrySetException(e); }
                },
                "tick:", 0, Timeout.Infinite))
            {
                Assert.True(seen.Task.Wait(5000));
            }

            Assert.Equal("tick:eve", seen.Task.Result);
        }

        [Fact]
        public void ThreadedContextsStayOnTheirThreadAndSharedOnesDoNot()
        {
            _contexts.SetContext<IUserContext>(new UserContext { User = "bob" });
            // The shared strategy is set before the ticket is stored, so "t2" is visible from any
            // thread, while the user context keeps the default per-thread behaviour.
            _contexts.SetContextStrategy<ITicketContext>(new SharedContextStrategy());
            _contexts.SetContext<ITicketContext>(new TicketContext { Ticket = "t2" });

            Assert.False(OnAnotherThread(() => _contexts.HasContext<IUserContext>()));
            // On a thread without the context, HasContext returns false while GetContext throws
            // ContextException.
            Assert.IsType<ContextException>(OnAnotherThread(() => Record.Exception(() => _contexts.GetContext<IUserContext>())));
            Assert.Equal("t2", OnAnotherThread(() => _contexts.GetContext<ITicketContext>().Ticket));
        }

        [Fact]
        public void AContextIsFoundOnlyUnderTheTypeItWasSetWith()
        {
            // The type argument is inferred as UserContext, so the context is stored under the
            // class, not under IUserContext.
            _contexts.SetContext(new UserContext { User = "cy" });

            Assert.True(_contexts.HasContext<UserContext>());
            Assert.False(_contexts.HasContext<IUserContext>());
        }

        [Fact]
        public void AScopeRestoresThePreviousContextOrClearsIt()
        {
            _contexts.SetContext<IUserContext>(new UserContext { User = "outer" });

            // Closing the scopes puts back "outer" for the user context and clears the ticket
            // context, which had no earlier value.
            using (_contexts.OpenScope<IUserContext>(new UserContext { User = "inner" }))
            using (_contexts.OpenScope<ITicketContext>(new TicketContext { Ticket = "t3" }))
            {
                Assert.Equal("inner", _contexts.GetContext<IUserContext>().User);
                Assert.Equal("t3", _contexts.GetContext<ITicketContext>().Ticket);
            }

            Assert.Equal("outer", _contexts.GetContext<IUserContext>().User);
            Assert.False(_contexts.HasContext<ITicketContext>());
        }

        [Fact]
        public void ThenRunsAfterASuccessWithTheContextsAndPassesFaultsAndCancellationsOn()
        {
            _contexts.SetContext<IUserContext>(new UserContext { User = "dee" });
            string seen = null;
            var ran = 0;

            Task.Factory.StartNew(() => { })
                .ThreadContextualThen(() => seen = _contexts.GetContext<IUserContext>().User, CancellationToken.None, _contexts)
                .Wait();
            var failure = new InvalidOperationException("download failed");
            // The continuation is skipped for a faulted antecedent and the original exception is
            // passed on; the cancelled antecedent likewise skips it, so ran stays 0.
            var faulted = Task.Factory.StartNew(() => { throw failure; })
                .ThreadContextualThen(() => ran++, CancellationToken.None, _contexts);
            // A token that is already cancelled makes StartNew return a cancelled task without
            // running the action.
            var cancelled = Task.Factory.StartNew(() => { }, new CancellationToken(true))
                .ThreadContextualThen(() => ran++, CancellationToken.None, _contexts);

            Assert.Equal("dee", seen);
            Assert.Same(failure, Assert.Throws<AggregateException>(() => faulted.Wait()).InnerException);
            Assert.Throws<AggregateException>(() => cancelled.Wait());
            Assert.True(cancelled.IsCanceled);
            Assert.Equal(0, ran);
        }

        [Fact]
        public void CultureContextualTasksRunUnderTheCallerCultures()
        {
            var previous = Thread.CurrentThread.CurrentUICulture;
            // The finally block restores the thread's UI culture so later tests on this thread
            // keep their own.
            Thread.CurrentThread.CurrentUICulture = new CultureInfo("fr-FR");
            try
            {
                Assert.Equal("fr-FR", Task.Factory.CultureContextualStartNew(() => CultureInfo.CurrentUICulture.Name).Result);
            }
            finally
            {
                Thread.CurrentThread.CurrentUICulture = previous;
            }
        }
    }
}
