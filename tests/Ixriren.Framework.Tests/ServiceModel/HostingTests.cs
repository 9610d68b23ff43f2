/*
 * Tests hosting a hub service with HubServiceHost: calls reaching the service, client context
 * reaching the hub operation context, faults, and operation benchmarking. Host builds the host
 * without opening it, so a test can change the description first. Client and WebClient build SOAP
 * and REST clients for the same address, and Dispose closes an opened host and aborts any other.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using Ixriren.Framework.ServiceModel;
using Ixriren.Framework.ServiceModel.Description;
using Xunit;

namespace Ixriren.Framework.Tests.ServiceModel
{
    /// <summary>
    /// A hub's service hosted by HubServiceHost on 127.0.0.1, over BasicHttpBinding (SOAP) or
    /// WebHttpBinding (REST). The WCF test classes run one at a time (collection "WCF"): Mono's
    /// WCF takes seconds to warm up.
    /// </summary>
    [Collection("WCF")]
    public class HostingTests : IDisposable
    {
        /// <summary>
        /// A fresh loopback address per test instance, so hosts of different tests never share a
        /// listener.
        /// </summary>
        private readonly Uri _address = Loopback.NewAddress("Calculator.svc");
        private ServiceHost _host;

        private ServiceHost Host(bool rest = false)
        {
            // Kept in the field so Dispose can reach the host even if opening it fails.
            _host = new HubServiceHost<WcfTestHubConfigurator>(typeof(CalculatorService), new[] { _address });
            if (rest)
                _host.AddServiceEndpoint(typeof(IWebCalculator), new WebHttpBinding(), string.Empty).Behaviors.Add(new WebHttpBehavior());
            else
                _host.AddServiceEndpoint(typeof(ICalculator), new BasicHttpBinding(), string.Empty);
            return _host;
        }

        public void Dispose()
        {
            if (_host.State == CommunicationState.Opened)
                _host.Close(TimeSpan.FromSeconds(5));
            else
                _host.Abort();
        }

        private BasicClientBase<ICalculatorClient> Client()
        {
            // The 30-second send timeout leaves room for a slow first call.
            return new BasicClientBase<ICalculatorClient>(new BasicHttpBinding { SendTimeout = TimeSpan.FromSeconds(30) }, new EndpointAddress(_address));
        }

        private BasicClientBase<IWebCalculator> WebClient()
        {
            var client = new BasicClientBase<IWebCalculator>(new WebHttpBinding { SendTimeout = TimeSpan.FromSeconds(30) }, new EndpointAddress(_address));
            client.Endpoint.Behaviors.Add(new WebHttpBehavior());
            return client;
        }

        private static string CallerWithContext<T>(BasicClientBase<T> client, Func<T, string> caller)
            where T : class
        {
            // The context is set before the first call so it travels with it, and the client is
            // closed afterwards.
            client.SetContext<T, CallerContext>(new CallerContext { Name = "Ann" });
            var result = caller(client.Instance);
            client.Close();
            return result;
        }

        private static double?[] TimingsOfAnAdd<T>(BasicClientBase<T> client, Func<T, int> add)
            where T : class
        {
            var timings = new List<double?>();
            // The callback collects whatever time is reported, null included.
            client.BenchmarkNextOperation("untimed", (id, time) => timings.Add(time));
            Assert.Equal(3, add(client.Instance));
            client.Close();
            return timings.ToArray();
        }

        [Fact]
        public void ACallReachesTheHubServiceAndIsLoggedUnderItsTrackingId()
        {
            Host().Open();
            var client = Client();

            Assert.Equal(5, client.Instance.Add(2, 3));

            // The service keeps each operation under its expression, here "2+3"; its recorded log
            // lines must name the endpoint and the operation.
            var operation = CalculatorService.Operations["2+3"];
            Assert.NotNull(operation);
            Assert.Contains(OperationRecordingListener.LinesOf(operation), l => l.Contains("Calculator.svc - Add"));
            client.Close();
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void AContextSetOnTheClientReachesHubOperationContext(bool rest)
        {
            Host(rest).Open();

            var caller = rest ? CallerWithContext(WebClient(), c => c.Caller()) : CallerWithContext(Client(), c => c.Caller());

            // Over both SOAP and REST, the caller string must carry the name set on the client,
            // prefixed as shown.
            Assert.Equal("Ixriren.Framework.ServiceModel: Ann", caller);
        }

        /// <summary>
        /// Each row gives the kind of failure to raise and whether exception details go into
        /// faults. It then gives the expected fault type, code name, reason and error id, with null
        /// when the fault has no CbpExceptionDetail.
        /// </summary>
        public static IEnumerable<object[]> Faults()
        {
            yield return new object[] { "other", false, typeof(FaultException), "InternalError", ServiceModelMessageConstants.InternalError, null };
            yield return new object[] { "business", false, typeof(FaultException), "SEC00002", ServiceModelSecurityExceptionConstants.AccessDenied_Cause, null };
            yield return new object[] { "other", true, typeof(FaultException<LoggedExceptionDetail>), "InternalError", "disk full", null };
            yield return new object[] { "framework", true, typeof(FaultException<CbpExceptionDetail>), "InternalError", ServiceModelExceptionConstants.NullHub_Cause, "CBP52602" };
        }

        [Theory]
        [MemberData(nameof(Faults))]
        public void AnExceptionComesBackAsTheFrameworksFault(string kind, bool details, Type faultType, string code, string reason, string errorId)
        {
            // The debug flag has to be set before Open.
            Host().Description.Behaviors.Find<ServiceDebugBehavior>().IncludeExceptionDetailInFaults = details;
            _host.Open();
            var client = Client();
            // Applies the framework's fault handling to the client before the call.
            client.ApplyFaultBehavior();

            var fault = Assert.ThrowsAny<FaultException>(() => client.Instance.Fail(kind));

            Assert.Equal(faultType, fault.GetType());
            Assert.Equal(code, fault.Code.Name);
            Assert.Equal(Ixriren.Framework.ServiceModel.Constants.FaultNamespace, fault.Code.Namespace);
            Assert.Equal(reason, fault.Message);
            // Null unless the fault carries a CbpExceptionDetail.
            Assert.Equal(errorId, (fault as FaultException<CbpExceptionDetail>)?.Detail.Id);
        }

        [Fact]
        public void TheBenchmarkBehaviorsTimeTheNextOperationOnly()
        {
            Host().Description.Behaviors.Add(new OperationBenchmarkServiceBehavior());
            _host.Open();
            var client = Client();
            var timings = new List<KeyValuePair<string, double?>>();
            // Only the call right after this registration is timed.
            client.BenchmarkNextOperation("first", (id, time) => timings.Add(new KeyValuePair<string, double?>(id, time)));

            client.Instance.Add(1, 2);
            client.Instance.Add(3, 4);

            // Two calls yield a single timing, tagged with the given id and not negative.
            var timing = Assert.Single(timings);
            Assert.Equal("first", timing.Key);
            Assert.True(timing.Value >= 0);
            client.Close();
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void AServiceWithoutTheBenchmarkBehaviorGivesANullTime(bool rest)
        {
            Host(rest).Open();

            var timings = rest ? TimingsOfAnAdd(WebClient(), c => c.Add(1, 2)) : TimingsOfAnAdd(Client(), c => c.Add(1, 2));

            // Without the benchmark service behavior the callback still fires once, with a null
            // time.
            Assert.Equal(new double?[] { null }, timings);
        }

        [Fact]
        public void OutsideAHubServiceHostThereIsNoHubOperationContext()
        {
            // A plain ServiceHost has no hub; the exception behavior and the debug flag make the
            // failure come back as a detailed fault.
            _host = new ServiceHost(typeof(CalculatorService), _address);
            _host.AddServiceEndpoint(typeof(ICalculator), new BasicHttpBinding(), string.Empty);
            _host.Description.Behaviors.Add(new ExceptionServiceBehaviorAttribute());
            _host.Description.Behaviors.Find<ServiceDebugBehavior>().IncludeExceptionDetailInFaults = true;
            _host.Open();

            var fault = Assert.Throws<FaultException<CbpExceptionDetail>>(() => Client().Instance.Caller());

            // The detail's id must be the framework's invalid-host id.
            Assert.Equal(ServiceModelExceptionConstants.InvalidHost_Id, fault.Detail.Id);
        }
    }
}
