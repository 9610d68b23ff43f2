/*
 * Checks the credentials updater that a new hub provides. With no handler set it refuses to
 * update. Once a handler is set, it asks the handler with the resource and the current user name,
 * and it writes the returned credential only into the credentials context of the thread that
 * called it. The authentication type and realm in that context are kept. When the handler returns
 * no credential, the update is refused and the calling thread's context is left as it was.
 */
using System;
using System.Net;
using System.Threading;
using Ixriren.Framework.ServiceModel;
using Ixriren.Framework.Services;
using Ixriren.Framework.Services.Context;
using Xunit;

namespace Ixriren.MsiDownloader.Tests
{
    /// <summary>
    /// The credentials updater of the program's hub asks the handler the window gives it, and
    /// stores the answer in the credentials context of the thread that asked (the retried call).
    /// </summary>
    public sealed class CredentialsUpdaterServiceTests
    {
        [Fact]
        public void UpdateStoresTheHandlersCredentialOnTheCallingThreadOnly()
        {
            // A unique hub name keeps this hub apart from any hub registered under the program's
            // own name, and the finally block removes it by the same name.
            var hubName = "CredentialsUpdater" + Guid.NewGuid();
            var hub = HubConfigurator.CreateHub(hubName, new MsiDownloaderHubConfigurator());
            try
            {
                var contexts = hub.GetService<IContextService>();
                // The cast is to the concrete updater because SetCredentialHandler is called on it
                // below.
                var updater = (CredentialsUpdaterService)hub.GetService<ICredentialsUpdaterService>();
                var handler = new Handler { Answer = new NetworkCredential("ann", "pw", "DOM") };
                var current = new NetworkCredential("old", "x");
                // This is the test thread's own context, and the assertion after the worker
                // finishes checks that it still holds current.
                contexts.SetContext<ICredentialsContext>(new CredentialsContext { ClientCredential = current, AuthenticationType = AuthenticationType.Basic, Realm = "Kits" });

                // No handler has been set yet, so the update is refused before anything is asked.
                Assert.False(updater.UpdateCredentials(new Uri("http://srv/kits/")));

                updater.SetCredentialHandler(handler);
                var updated = false;
                ICredentialsContext workerContext = null;
                // The worker sets its own context first because the update writes into the context
                // of the calling thread, and the result is read back on that same thread.
                var worker = new Thread(() =>
                {
                    contexts.SetContext<ICredentialsContext>(new CredentialsContext { ClientCredential = current, AuthenticationType = AuthenticationType.Basic, Realm = "Kits" });
                    updated = updater.UpdateCredentials(new Uri("http://srv/kits/"));
                    workerContext = contexts.GetContext<ICredentialsContext>();
                });
                worker.Start();
                worker.Join();

                Assert.True(updated);
                // The handler records the URI's string, a space and the current user name, so this
                // expected value proves both arguments reached it.
                Assert.Equal("http://srv/kits/ old", handler.Asked);
                Assert.Same(handler.Answer, workerContext.ClientCredential);
                Assert.Equal(AuthenticationType.Basic, workerContext.AuthenticationType);
                Assert.Equal("Kits", workerContext.Realm);
                // The credential on the test thread is still the old one, which shows the worker's
                // update did not leak across threads.
                Assert.Same(current, contexts.GetContext<ICredentialsContext>().ClientCredential);

                // A null answer makes the handler return false, so the updater must report failure
                // and leave the context alone.
                handler.Answer = null;
                Assert.False(updater.UpdateCredentials(new Uri("http://srv/kits/")));
                Assert.Same(current, contexts.GetContext<ICredentialsContext>().ClientCredential);
            }
            finally
            {
                HubFactory.RemoveHub(hubName);
            }
        }

        private sealed class Handler : ICredentialsHandler
        {
            public NetworkCredential Answer { get; set; }

            public string Asked { get; private set; }

            public bool UpdateCredentials(string resource, NetworkCredential currentCredential, out NetworkCredential newCredential)
            {
                // This records what the updater passed in, for the assertion on Asked.
                Asked = resource + " " + currentCredential.UserName;
                newCredential = Answer;
                return Answer != null;
            }

            /// <summary>
            /// The proxy path is not exercised by this test, so any call to it fails the test.
            /// </summary>
            public bool UpdateProxyCredentials(string resource, NetworkCredential currentCredential, out NetworkCredential newCredential)
            {
                throw new NotSupportedException();
            }
        }
    }
}
