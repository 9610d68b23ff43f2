/*
 * Tests the hub's WCF client side against a calculator service hosted on a loopback address. Each
 * test instance opens a HubServiceHost and puts a BasicAuthenticationGate in front of it. It also
 * builds a fresh hub whose server context points straight at the host, and BehindTheGate repoints
 * that context at the gate so authentication paths can be driven. Channels come from the hub's
 * channel provider, and CachedChannels reads the provider's cache size through its IMonitorable
 * attributes. CalculatorProxy and TestCredentialsUpdater are hub services the tests register, and
 * Dispose stops the hub before closing the gate and the host.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.ServiceModel;
using System.Text;
using Ixriren.Framework.ServiceModel;
using Ixriren.Framework.Services;
using Ixriren.Framework.Services.Context;
using Xunit;

namespace Ixriren.Framework.Tests.ServiceModel
{
    public class TestServerContext : IServerContext
    {
        /// <summary>
        /// The tests expect relative service paths to be resolved against this location.
        /// </summary>
        public Uri Location { get; set; }

        public object Clone()
        {
            // Copies Location into a new instance, so later changes to the original's location do
            // not reach the clone.
            return new TestServerContext { Location = Location };
        }
    }

    public interface ICalculatorProxy
    {
        int Add(int a, int b);

        int AddOnDedicatedChannel(string channelId, int a, int b);
    }

    /// <summary>
    /// A typed proxy over two rotating channels to Calculator.svc on the current server.
    /// </summary>
    public class CalculatorProxy : ProxyApplicationService<ICalculatorClient, BasicClientBase<ICalculatorClient>>, ICalculatorProxy
    {
        /// <summary>
        /// The relative path is resolved against the server context; the 2 is the rotating-channel
        /// count, which the proxy test expects as the cache size.
        /// </summary>
        public CalculatorProxy()
            : base(new Uri("Calculator.svc", UriKind.Relative), 2)
        {
        }

        public int Add(int a, int b)
        {
            // Runs on one of the rotating channels chosen by Execute.
            return Execute(client => client.Instance.Add(a, b));
        }

        public int AddOnDedicatedChannel(string channelId, int a, int b)
        {
            // This Execute overload takes an action, so the sum comes out through the captured
            // local.
            var result = 0;
            // The dedicated channel is disposed after the call; the proxy test expects it not to
            // add to the cached count.
            using (var channel = GetDedicatedChannel(channelId))
            {
                Execute(client => { result = client.Instance.Add(a, b); }, channel);
            }
            return result;
        }
    }

    public class CalculatorProxyFactory : BaseServiceFactory<ICalculatorProxy>
    {
        public CalculatorProxyFactory()
            : base(typeof(CalculatorProxy))
        {
        }
    }

    /// <summary>
    /// Gives the credential it holds, or declines when it holds none; records the notifications.
    /// </summary>
    public class TestCredentialsUpdater : ICredentialsUpdaterService
    {
        /// <summary>
        /// Used to store the held credential as the current credentials context.
        /// </summary>
        private readonly IContextService _contexts;

        public TestCredentialsUpdater(IContextService contexts, NetworkCredential credential)
        {
            _contexts = contexts;
            Credential = credential;
            // Records calls in order, as "update <uri>" or "updated <uri>", for the tests to
            // compare.
            Calls = new List<string>();
        }

        public NetworkCredential Credential { get; private set; }

        public List<string> Calls { get; private set; }

        public bool UpdateCredentials(Uri resourceUri)
        {
            Calls.Add("update " + resourceUri);
            // Without a credential it declines and leaves the context unchanged.
            if (Credential == null)
                return false;
            // Stores the credential as the current credentials context, then reports success.
            _contexts.SetContext<ICredentialsContext>(new CredentialsContext { ClientCredential = Credential });
            return true;
        }

        public bool UpdateProxyCredentials(Uri resourceUri)
        {
            // Proxy credentials are always declined.
            return false;
        }

        public void CredentialsUpdated(Uri resourceUri)
        {
            Calls.Add("updated " + resourceUri);
        }

        public void ProxyCredentialsUpdated(Uri resourceUri)
        {
        }
    }

    /// <summary>
    /// A server asking for Basic authentication (realm "Tests") in front of another: it forwards
    /// the requests of CORP\ann (password "secret") and answers 403 to CORP\bob.
    /// </summary>
    internal sealed class BasicAuthenticationGate : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly Uri _target;

        public BasicAuthenticationGate(Uri target)
        {
            _target = target;
            // A fresh loopback prefix for the gate; the listener is started before BeginGetContext
            // arms the first accept.
            Address = Loopback.NewAddress(string.Empty);
            _listener.Prefixes.Add(Address.ToString());
            _listener.Start();
            _listener.BeginGetContext(OnRequest, null);
        }

        public Uri Address { get; private set; }

        public void Dispose()
        {
            _listener.Close();
        }

        private static string Basic(string user, string password)
        {
            return "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(user + ":" + password));
        }

        private void OnRequest(IAsyncResult result)
        {
            HttpListenerContext context;
            try
            {
                // Re-arms the accept right after taking this request, so the next request is
                // queued while this one is handled.
                context = _listener.EndGetContext(result);
                _listener.BeginGetContext(OnRequest, null);
            }
            catch (Exception exception) when (exception is ObjectDisposedException || exception is HttpListenerException)
            {
                // Closing the listener ends the loop, because a pending accept then fails with one
                // of these and no further accept is armed.
                return;
            }

            using (var response = context.Response)
            {
                // The connection is closed after each answer.
                response.KeepAlive = false;
                var authorization = context.Request.Headers["Authorization"];
                // The header must match exactly. Only the accepted user reaches the service, and
                // the refused user gets 403. Anything else, including a wrong password or no
                // header at all, gets 401 with a Basic challenge for realm "Tests".
                if (authorization == Basic(@"CORP\ann", "secret"))
                {
                    Forward(context.Request, response);
                }
                else if (authorization == Basic(@"CORP\bob", "secret"))
                {
                    response.StatusCode = 403;
                }
                else
                {
                    response.StatusCode = 401;
                    response.AddHeader("WWW-Authenticate", "Basic realm=\"Tests\"");
                }
            }
        }

        private void Forward(HttpListenerRequest request, HttpListenerResponse response)
        {
            // Keeps the path and query but takes the target's host; only method, content type,
            // SOAPAction and body are copied, so the Authorization header is not passed on.
            var forwarded = (HttpWebRequest)WebRequest.Create(new Uri(_target, request.Url.PathAndQuery));
            forwarded.Method = request.HttpMethod;
            forwarded.ContentType = request.ContentType;
            forwarded.Headers["SOAPAction"] = request.Headers["SOAPAction"];
            using (var body = forwarded.GetRequestStream())
            {
                request.InputStream.CopyTo(body);
            }

            HttpWebResponse answer;
            try
            {
                answer = (HttpWebResponse)forwarded.GetResponse();
            }
            catch (WebException exception) when (exception.Response != null)
            {
                answer = (HttpWebResponse)exception.Response;
            }

            using (answer)
            {
                response.StatusCode = (int)answer.StatusCode;
                response.ContentType = answer.ContentType;
                answer.GetResponseStream().CopyTo(response.OutputStream);
            }
        }
    }

    /// <summary>
    /// The WCF client side (channel provider, authentication retry, typed proxies) of a hub,
    /// against the calculator hosted on 127.0.0.1.
    /// </summary>
    [Collection("WCF")]
    public class ClientTests : IDisposable
    {
        /// <summary>
        /// The relative path used for every channel, resolved against whatever the server context
        /// holds.
        /// </summary>
        private static readonly Uri CalculatorPath = new Uri("Calculator.svc", UriKind.Relative);

        private readonly ServiceHost _host;
        private readonly BasicAuthenticationGate _gate;
        private readonly IHub _hub;
        private readonly IContextService _contexts;

        public ClientTests()
        {
            var server = Loopback.NewAddress(string.Empty);
            // The service is hosted at the fresh address plus Calculator.svc, and the gate
            // forwards to that same address.
            _host = new HubServiceHost<WcfTestHubConfigurator>(typeof(CalculatorService), new[] { new Uri(server, CalculatorPath) });
            _host.AddServiceEndpoint(typeof(ICalculator), new BasicHttpBinding(), string.Empty);
            _host.Open();
            _gate = new BasicAuthenticationGate(server);

            // A uniquely named hub per test, so registrations and cached channels do not carry
            // over.
            _hub = HubFactory.CreateInstance("client-" + Guid.NewGuid().ToString("N"));
            _hub.RegisterService<IContextService, ContextServiceFactory>();
            _hub.RegisterService<IChannelProviderService, ChannelProviderServiceFactory>();
            _hub.RegisterService<IAuthenticationHelperService, AuthenticationHelperServiceFactory>();
            _hub.RegisterService<ICalculatorProxy, CalculatorProxyFactory>();
            _contexts = _hub.GetService<IContextService>();
            // By default channels go straight to the host, bypassing the gate.
            _contexts.SetContext<IServerContext>(new TestServerContext { Location = server });
        }

        public void Dispose()
        {
            // The hub is stopped first, so its channels are done with before the gate and the host
            // go away.
            _hub.Stop(null);
            _gate.Dispose();
            _host.Close(TimeSpan.FromSeconds(5));
        }

        private IMonitorable ChannelProvider
        {
            get { return (IMonitorable)_hub.GetService<IChannelProviderService>(); }
        }

        private int CachedChannels
        {
            get
            {
                // Monitoring is switched on only for the read and switched off in the finally,
                // even if the read throws.
                ChannelProvider.StartMonitoring();
                try
                {
                    return (int)ChannelProvider.GetAttributeValue("CachedChannelsCount");
                }
                finally
                {
                    ChannelProvider.StopMonitoring();
                }
            }
        }

        private void BehindTheGate(ICredentialsContext credentials)
        {
            // Points channels at the gate; a null leaves the credentials context as it is.
            _contexts.SetContext<IServerContext>(new TestServerContext { Location = _gate.Address });
            if (credentials != null)
                _contexts.SetContext<ICredentialsContext>(credentials);
        }

        private int AddThroughTheHelper()
        {
            var channels = _hub.GetService<IChannelProviderService>();
            // The channel is fetched inside the delegate, so each attempt the helper makes asks
            // the provider again; 20 plus 22 gives the 42 the tests expect.
            return _hub.GetService<IAuthenticationHelperService>().HandleAuthentication(
                () => channels.GetChannel<ICalculatorClient, BasicClientBase<ICalculatorClient>>(CalculatorPath).Instance.Add(20, 22));
        }

        [Fact]
        public void ChannelsAreBuiltAgainstTheServerLocationAndCached()
        {
            var channels = _hub.GetService<IChannelProviderService>();

            var channel = channels.GetChannel<ICalculatorClient, BasicClientBase<ICalculatorClient>>(CalculatorPath);

            Assert.Equal(7, channel.Instance.Add(3, 4));
            // Asking again for the same path with no key returns the cached channel, while another
            // key gets its own channel.
            Assert.Same(channel, channels.GetChannel<ICalculatorClient, BasicClientBase<ICalculatorClient>>(CalculatorPath));
            Assert.NotSame(channel, channels.GetChannel<ICalculatorClient, BasicClientBase<ICalculatorClient>>(CalculatorPath, "other"));
            // Releasing the path drops the cached channel, so the next request builds a new one.
            channels.ReleaseChannel(CalculatorPath, null);
            Assert.NotSame(channel, channels.GetChannel<ICalculatorClient, BasicClientBase<ICalculatorClient>>(CalculatorPath));
        }

        [Fact]
        public void CachedChannelsAreMonitoredWithValuesOfTheirDeclaredTypes()
        {
            _contexts.SetContext<ICredentialsContext>(new CredentialsContext { AuthenticationType = AuthenticationType.Basic, Realm = "Tests" });
            var channels = _hub.GetService<IChannelProviderService>();
            channels.GetChannel<ICalculatorClient, BasicClientBase<ICalculatorClient>>(CalculatorPath, "monitored");
            // The second request for the "monitored" key is served from the cache.
            channels.GetChannel<ICalculatorClient, BasicClientBase<ICalculatorClient>>(CalculatorPath, "monitored");

            ChannelProvider.StartMonitoring();
            var metadata = ChannelProvider.MonitoringMetadata.Where(m => m.Key.StartsWith("CachedChannel(")).ToArray();
            var values = ChannelProvider.GetAttributeValues(metadata.Select(m => m.Key));
            ChannelProvider.StopMonitoring();

            // The one cached channel exposes four CachedChannel(...) attributes. Each value must
            // be an instance of the type its metadata declares, and the Hits counter, a long, must
            // read 2.
            Assert.Equal(4, metadata.Length);
            Assert.All(metadata, m => Assert.IsAssignableFrom(m.Value, values[m.Key]));
            Assert.Equal(2L, values.Single(v => v.Key.EndsWith(".Hits")).Value);
        }

        [Fact]
        public void AProxyServiceExecutesOnRotatingAndDedicatedChannels()
        {
            var proxy = _hub.GetService<ICalculatorProxy>();

            Assert.Equal(3, proxy.Add(1, 2));
            Assert.Equal(7, proxy.Add(3, 4));
            Assert.Equal(11, proxy.Add(5, 6));
            // Three calls over two rotating channels leave two channels cached.
            Assert.Equal(2, CachedChannels);

            Assert.Equal(9, proxy.AddOnDedicatedChannel("mine", 4, 5));
            // The dedicated channel leaves the count unchanged.
            Assert.Equal(2, CachedChannels);
        }

        [Fact]
        public void AfterA401TheCallIsRetriedWithTheSchemeTheServerAsksFor()
        {
            // This updater holds no credential, so only its notifications are recorded.
            var updater = new TestCredentialsUpdater(_contexts, null);
            _hub.RegisterService<ICredentialsUpdaterService>(updater);
            // The credential is right but carries no authentication type, so the first call gets
            // the gate's 401.
            BehindTheGate(new CredentialsContext { ClientCredential = new NetworkCredential("ann", "secret", "CORP") });

            Assert.Equal(42, AddThroughTheHelper());

            var credentials = _contexts.GetContext<ICredentialsContext>();
            // After the retry, the context holds the scheme and realm taken from the challenge.
            Assert.Equal(AuthenticationType.Basic, credentials.AuthenticationType);
            Assert.Equal("Tests", credentials.Realm);
            // The updater is only told of the change and never asked, since a credential was
            // already there.
            Assert.Equal(new[] { "updated " + _gate.Address }, updater.Calls);
        }

        [Fact]
        public void AfterA401TheCredentialsUpdaterIsAskedForCredentials()
        {
            var updater = new TestCredentialsUpdater(_contexts, new NetworkCredential("ann", "secret", "CORP"));
            _hub.RegisterService<ICredentialsUpdaterService>(updater);
            // No credentials context is set, so after the 401 the helper turns to the updater, and
            // the request for credentials is its first recorded call.
            BehindTheGate(null);

            Assert.Equal(42, AddThroughTheHelper());

            Assert.Equal("update " + _gate.Address, updater.Calls[0]);
        }

        [Theory]
        [InlineData("ann", "wrong", "SEC00001")]
        [InlineData("bob", "secret", "SEC00002")]
        public void ARefusalRaisesAServiceModelSecurityException(string user, string password, string id)
        {
            // Basic is set from the start, so a wrong password brings another 401 and the refused
            // user a 403; each case must surface with its own error id.
            BehindTheGate(new CredentialsContext { ClientCredential = new NetworkCredential(user, password, "CORP"), AuthenticationType = AuthenticationType.Basic });

            var exception = Assert.Throws<ServiceModelSecurityException>(() => AddThroughTheHelper());

            Assert.Equal(id, exception.CbpErrorId);
        }
    }

    public class CredentialsContextExtensionTests
    {
        [Fact]
        public void WithoutACredentialTheUserAndDomainAreThoseOfTheProcessIdentity()
        {
            // Windows authentication with no client credential, so user and domain come from the
            // process identity.
            var integrated = new CredentialsContext { AuthenticationType = AuthenticationType.Windows };

            // Under Mono the identity's name is the POSIX user, without a domain.
            Assert.True(integrated.GetIsWindowsIntegrated());
            Assert.Equal(Environment.UserName, integrated.GetUser());
            Assert.Equal(string.Empty, integrated.GetDomain());
        }
    }
}
