using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Web;
using Ixriren.Framework.ServiceModel;
using Ixriren.Framework.Services;
using Ixriren.Framework.Tests.Services;

namespace Ixriren.Framework.Tests.ServiceModel
{
    internal static class Loopback
    {
        /// <summary>
        /// An http address on 127.0.0.1 at a port free a moment ago.
        /// </summary>
        public static Uri NewAddress(string path)
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return new Uri("http://127.0.0.1:" + port + "/" + path);
        }
    }

    [DataContract(Namespace = "urn:ixr-tests")]
    public class CallerContext
    {
        [DataMember]
        public string Name { get; set; }
    }

    [ServiceContract(Namespace = "urn:ixr-tests")]
    public interface ICalculator
    {
        [OperationContract]
        int Add(int a, int b);

        [OperationContract]
        string Caller();

        [OperationContract]
        void Fail(string kind);
    }

    /// <summary>
    /// The REST face of the calculator, for service and client (a contract type of its own: under
    /// Mono a REST endpoint breaks the SOAP replies of the contract types it shares).
    /// </summary>
    [ServiceContract(Namespace = "urn:ixr-tests")]
    public interface IWebCalculator
    {
        [OperationContract]
        [WebGet]
        int Add(int a, int b);

        [OperationContract]
        [WebGet]
        string Caller();
    }

    /// <summary>
    /// The client's view of <see cref="ICalculator"/>: Mono's client only turns the fault details
    /// its contract declares into typed faults (and mistakes a LoggedExceptionDetail for a
    /// CbpExceptionDetail when the latter is declared first).
    /// </summary>
    [ServiceContract(Name = "ICalculator", Namespace = "urn:ixr-tests")]
    public interface ICalculatorClient
    {
        [OperationContract]
        int Add(int a, int b);

        [OperationContract]
        [FaultContract(typeof(LoggedExceptionDetail))]
        [FaultContract(typeof(CbpExceptionDetail))]
        string Caller();

        [OperationContract]
        [FaultContract(typeof(LoggedExceptionDetail))]
        [FaultContract(typeof(CbpExceptionDetail))]
        void Fail(string kind);
    }

    /// <summary>
    /// A hub service behind WCF, with the framework's exception and logging behaviors.
    /// </summary>
    public class CalculatorService : CbpWcfService, ICalculator, IWebCalculator
    {
        /// <summary>
        /// The logical operation each Add ran in, by its operands ("2+3").
        /// </summary>
        public static readonly ConcurrentDictionary<string, object> Operations = new ConcurrentDictionary<string, object>();

        public int Add(int a, int b)
        {
            var stack = Trace.CorrelationManager.LogicalOperationStack;
            Operations[a + "+" + b] = stack.Count > 0 ? stack.Peek() : null;
            return HubOperationContext.Current.Hub.GetService<ICounterService>().Add(a, b);
        }

        public string Caller()
        {
            var context = HubOperationContext.Current;
            return context.Hub.Name + ": " + (context.HasContext<CallerContext>() ? context.GetContext<CallerContext>().Name : "nobody");
        }

        public void Fail(string kind)
        {
            switch (kind)
            {
                case "business":
                    throw ServiceModelSecurityException.Create_AccessDenied();
                case "framework":
                    throw ServiceModelException.Create_NullHub();
                default:
                    throw new InvalidOperationException("disk full");
            }
        }
    }

    public interface ICounterService
    {
        int Add(int a, int b);
    }

    public class CounterService : BasicApplicationService, ICounterService
    {
        public CounterService()
            : base("Tests.Counter")
        {
        }

        public int Add(int a, int b)
        {
            return a + b;
        }
    }

    public class CounterServiceFactory : BaseServiceFactory<ICounterService>
    {
        public CounterServiceFactory()
            : base(typeof(CounterService))
        {
        }
    }

    /// <summary>
    /// Records each log line with the logical operation it was written in.
    /// </summary>
    public class OperationRecordingListener : TraceListener
    {
        public static readonly List<KeyValuePair<object, string>> Lines = new List<KeyValuePair<object, string>>();

        public OperationRecordingListener(string unused)
        {
        }

        public override void Write(string message)
        {
        }

        public override void WriteLine(string message)
        {
            Record(message);
        }

        public override void TraceEvent(TraceEventCache eventCache, string source, TraceEventType eventType, int id, string message)
        {
            Record(message);
        }

        private static void Record(string message)
        {
            var stack = Trace.CorrelationManager.LogicalOperationStack;
            lock (Lines)
            {
                Lines.Add(new KeyValuePair<object, string>(stack.Count > 0 ? stack.Peek() : null, message));
            }
        }

        public static string[] LinesOf(object operation)
        {
            lock (Lines)
            {
                return Lines.Where(l => Equals(l.Key, operation)).Select(l => l.Value).ToArray();
            }
        }
    }

    /// <summary>
    /// The hub of the WCF hosts of these tests: the counter service, and the ServiceModel log
    /// source written to <see cref="OperationRecordingListener"/>, from a configuration folder
    /// kept until the process exits.
    /// </summary>
    public class WcfTestHubConfigurator : IHubConfigurator
    {
        public void Configure(IHub hub)
        {
            var folder = new ConfigFolder("<log><sources><source name=\"" + ServiceModelLogSourceReference.Instance.SourceCode
                + "\" enabled=\"true\" level=\"Info\"><listeners><add name=\"operations\" type=\""
                + typeof(OperationRecordingListener).AssemblyQualifiedName + "\" initializeData=\"-\"/></listeners></source></sources></log>");
            AppDomain.CurrentDomain.ProcessExit += (sender, e) => folder.Dispose();
            hub.SetConfigurationPath(folder.Path);
            hub.RegisterService<ICounterService, CounterServiceFactory>();
        }
    }
}
