/*
 * Runs the downloads client against a local HttpListener that answers each request with a scripted
 * status. The tests check the request paths, how 404 and 401 surface as exceptions, and the Basic
 * answer to a challenge. The constructor reserves a loopback port and starts the listener on the
 * /kits/ prefix, and Dispose closes it. Each test calls Answer before making the client call, so a
 * pool thread is already serving when the request arrives. The task that Answer returns gives the
 * path that was requested.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel.Security;
using System.Text;
using System.Threading.Tasks;
using Ixriren.Framework.Deployment;
using Ixriren.Framework.Deployment.Client.KitsDownloaderService;
using Ixriren.Framework.ServiceModel;
using Xunit;

namespace Ixriren.Framework.Tests.Deployment
{
    /// <summary>
    /// The downloads client as the kits provider and the authentication helper rely on it: plain
    /// GETs, a 404 as the WebException with its response, a 401 as a MessageSecurityException
    /// around it, and the credentials of the context on the challenge.
    /// </summary>
    public sealed class KitsDownloaderServiceClientTests : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly string _serviceUrl;

        public KitsDownloaderServiceClientTests()
        {
            // Port 0 lets the system choose a free port. The TcpListener is stopped again so that
            // HttpListener can take the same port.
            var tcp = new TcpListener(IPAddress.Loopback, 0);
            tcp.Start();
            var port = ((IPEndPoint)tcp.LocalEndpoint).Port;
            tcp.Stop();
            // The prefix ends with a slash and covers every path under /kits/, including the
            // service address built below.
            _listener.Prefixes.Add("http://127.0.0.1:" + port + "/kits/");
            _listener.Start();
            _serviceUrl = "http://127.0.0.1:" + port + "/kits/KitsDownloaderService.svc";
        }

        public void Dispose()
        {
            _listener.Close();
        }

        [Fact]
        public void NotFoundIsTheWebExceptionAndUnauthorizedAMessageSecurityException()
        {
            var client = new KitsDownloaderServiceClientWrapper(_serviceUrl, null);

            // With no authorization expected, Answer serves a single request, so the 404 is the
            // only reply.
            var answer = Answer(404, null);
            var notFound = Assert.Throws<WebException>(() => client.BravaRixOptions());
            // The operation name is appended to the service address as a path segment.
            Assert.Equal("/kits/KitsDownloaderService.svc/BravaRixOptions", answer.Result);
            Assert.Equal(HttpStatusCode.NotFound, ((HttpWebResponse)notFound.Response).StatusCode);

            Answer(401, null);
            var refused = Assert.Throws<MessageSecurityException>(() => client.DownloadKitConfiguration("P1"));
            // The WebException that carries the 401 response is kept as the inner exception, so
            // its status and challenge header can still be read.
            var response = (HttpWebResponse)((WebException)refused.InnerException).Response;
            Assert.Equal(HttpStatusCode.Unauthorized, response.StatusCode);
            Assert.Equal("Basic realm=\"Kits\"", response.Headers["WWW-Authenticate"]);
        }

        [Fact]
        public void BasicContextAnswersTheChallengeWithDomainAndUser()
        {
            var context = new Credentials { ClientCredential = new NetworkCredential("ann", "pw", "DOM"), AuthenticationType = AuthenticationType.Basic };
            var client = new KitsDownloaderServiceClientWrapper(_serviceUrl, context);

            // The first request gets a 401 with the challenge. The loop in Answer keeps serving
            // until a request carries exactly this domain-qualified Basic header, and then replies
            // 200 with the body 3.
            var answer = Answer(401, "Basic " + Convert.ToBase64String(Encoding.ASCII.GetBytes("DOM\\ann:pw")));
            using (var reader = new StreamReader(client.DownloadMsiInstaller("P 1", "p1.msi")))
            {
                Assert.Equal("3", reader.ReadToEnd());
            }

            // Query values are escaped, so the blank in P 1 is sent as %20.
            Assert.Equal("/kits/KitsDownloaderService.svc/DownloadMsiInstaller?productId=P%201&msiId=p1.msi", answer.Result);
            Answer(200, null);
            // A plain 200 with body 3 is read as the flags value, which is InstallWithStandalone
            // combined with NoExecution.
            Assert.Equal(DownloaderOptions.InstallWithStandalone | DownloaderOptions.NoExecution, client.BravaRixOptions());
        }

        /// <summary>
        /// Answers the next request with the status, or once the authorization is sent with 200
        /// and "3"; gives the path and query asked for.
        /// </summary>
        private Task<string> Answer(int status, string authorization)
        {
            return Task.Run(() =>
            {
                while (true)
                {
                    var context = _listener.GetContext();
                    // A request passes when the scripted status is already 200, or when it carries
                    // exactly the expected Authorization header.
                    var accepted = status == 200 || (authorization != null && context.Request.Headers["Authorization"] == authorization);
                    context.Response.StatusCode = accepted ? 200 : status;
                    // Only a refused 401 gets the Basic challenge header; that header is what
                    // makes a client with credentials send them.
                    if (status == 401 && !accepted)
                        context.Response.AddHeader("WWW-Authenticate", "Basic realm=\"Kits\"");
                    var body = Encoding.ASCII.GetBytes(accepted ? "3" : string.Empty);
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.Close();
                    // One reply is enough when no authorization is expected. Otherwise refused
                    // requests are answered and the loop waits for the next one.
                    if (accepted || authorization == null)
                        return context.Request.Url.PathAndQuery;
                }
            });
        }

        private sealed class Credentials : ICredentialsContext
        {
            public NetworkCredential ClientCredential { get; set; }

            public AuthenticationType? AuthenticationType { get; set; }

            public string Realm { get; set; }

            /// <summary>
            /// MemberwiseClone is a shallow copy, so a clone shares the same NetworkCredential.
            /// </summary>
            public object Clone()
            {
                return MemberwiseClone();
            }
        }
    }
}
