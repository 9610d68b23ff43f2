using System;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using System.Text;
using System.Threading.Tasks;
using Ixriren.Framework.Deployment.Client.KitsService;
using Xunit;

namespace Ixriren.Framework.Tests.Deployment
{
    /// <summary>
    /// Over a binding without transport credentials (the downloader's configuration endpoint
    /// under Mono) the kits service client sends the Basic user the channel provider gives it, so
    /// a call retried after the credential prompt can pass.
    /// </summary>
    public sealed class KitsServiceClientTests
    {
        [Fact]
        public void BasicUserGoesAsTheAuthorizationHeaderOverABindingWithoutTransportCredentials()
        {
            var tcp = new TcpListener(IPAddress.Loopback, 0);
            tcp.Start();
            var port = ((IPEndPoint)tcp.LocalEndpoint).Port;
            tcp.Stop();
            using (var listener = new HttpListener())
            {
                listener.Prefixes.Add("http://127.0.0.1:" + port + "/kits/");
                listener.Start();
                var authorization = Task.Run(() =>
                {
                    var context = listener.GetContext();
                    context.Response.StatusCode = 401;
                    context.Response.Close();
                    return context.Request.Headers["Authorization"];
                });
                var client = new KitsServiceClient(new BasicHttpBinding(BasicHttpSecurityMode.None), new EndpointAddress("http://127.0.0.1:" + port + "/kits/KitsService.svc"));
                client.ClientCredentials.UserName.UserName = "DOM\\ann";
                client.ClientCredentials.UserName.Password = "pw";

                Assert.ThrowsAny<Exception>(() => client.GetKitDescription("P1"));

                Assert.Equal("Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes("DOM\\ann:pw")), authorization.Result);
                client.Abort();
            }
        }
    }
}
