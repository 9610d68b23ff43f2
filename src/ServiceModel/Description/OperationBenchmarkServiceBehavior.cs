/*
 * Service half of per-call benchmarking. As a service behavior, it adds this same instance as an
 * endpoint behavior to each endpoint that lacks one, and that endpoint behavior registers it as a
 * dispatch message inspector. AfterReceiveRequest starts a Stopwatch only when the request carries
 * the benchmark header. BeforeSendReply stops it and writes the elapsed milliseconds onto the
 * reply. Per-call state moves only through the correlation state, so the one shared instance keeps
 * nothing between calls.
 */
using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;

namespace Ixriren.Framework.ServiceModel.Description
{
	internal class OperationBenchmarkServiceBehavior
		: IServiceBehavior, IEndpointBehavior, IDispatchMessageInspector
	{
		/// <summary>
		/// See <see cref="IServiceBehavior.AddBindingParameters"/>.
		/// </summary>
		public void AddBindingParameters(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase, Collection<ServiceEndpoint> endpoints, BindingParameterCollection bindingParameters)
		{
            // do nothing here
		}
		/// <summary>
		/// See <see cref="IServiceBehavior.ApplyDispatchBehavior"/>.
		/// </summary>
		public void ApplyDispatchBehavior(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase)
		{
		    Check.CheckIsNotNull(serviceDescription, () => Check.ThrowNull("serviceDescription"));
		    // Skipping endpoints that already have the behavior keeps the inspector from being
		    // registered twice on one endpoint.
		    foreach (var endpoint in serviceDescription.Endpoints.Where(e => !e.Behaviors.OfType<OperationBenchmarkServiceBehavior>().Any()))
			{
				endpoint.Behaviors.Add(this);
			}
		}
		/// <summary>
		/// See <see cref="IServiceBehavior.Validate"/>.
		/// </summary>
		public void Validate(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase) {}

		/// <summary>
		/// See <see cref="IEndpointBehavior.AddBindingParameters"/>.
		/// </summary>
		public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters) {}
		/// <summary>
		/// See <see cref="IEndpointBehavior.ApplyClientBehavior"/>.
		/// </summary>
		public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime) {}
		/// <summary>
		/// See <see cref="IEndpointBehavior.ApplyDispatchBehavior"/>.
		/// </summary>
		public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher)
		{
		    Check.CheckIsNotNull(endpointDispatcher, () => Check.ThrowNull("endpointDispatcher"));
		    endpointDispatcher.DispatchRuntime.MessageInspectors.Add(this);
		}
		/// <summary>
		/// See <see cref="IEndpointBehavior.Validate"/>.
		/// </summary>
		public void Validate(ServiceEndpoint endpoint) {}

		/// <summary>
		/// See <see cref="IDispatchMessageInspector.BeforeSendReply"/>.
		/// </summary>
		public void BeforeSendReply(ref Message reply, object correlationState)
		{
		    Check.CheckIsNotNull(reply, () => Check.ThrowNull("reply"));
            var sw = correlationState as Stopwatch;
            if (sw != null)
            {
                sw.Stop();
                // ElapsedMilliseconds is a whole number, so fractions are dropped: 125.7 ms
                // becomes 125 and is sent as "125".
                double time = sw.ElapsedMilliseconds;
                if (reply.Version == MessageVersion.None)
                {
                    var responseProperty = reply.Properties[HttpResponseMessageProperty.Name] as HttpResponseMessageProperty;
                    // Formatted with the invariant culture, which the client also uses to parse.
                    responseProperty.Headers.Add(Constants.IxrirenHttpHeaderPrefix + Constants.BenchmarkHeader, time.ToString(System.Globalization.CultureInfo.InvariantCulture));
                }
                else
                {
                    // Written as a double, which the client reads with GetHeader<double>.
                    reply.Headers.Add(MessageHeader.CreateHeader(Constants.BenchmarkHeader, Constants.ServiceModelNamespace, time));
                }
			}
		}

		/// <summary>
		/// See <see cref="IDispatchMessageInspector.AfterReceiveRequest"/>.
		/// </summary>
		public object AfterReceiveRequest(ref Message request, IClientChannel channel, InstanceContext instanceContext)
		{
            Check.CheckIsNotNull(request, () => Check.ThrowNull("request"));
			string tagValue = null;
            if (request.Version == MessageVersion.None)
			{
                var requestProperty = request.Properties[HttpRequestMessageProperty.Name] as HttpRequestMessageProperty;
			    tagValue = requestProperty.Headers[Constants.IxrirenHttpHeaderPrefix + Constants.BenchmarkHeader];
			}
			else
			{
                var tagValueIdx = request.Headers.FindHeader(Constants.BenchmarkHeader, Constants.ServiceModelNamespace);
                if (tagValueIdx != -1)
                {
                    // Only the tag's presence matters. Its value is not used here.
                    tagValue = request.Headers.GetHeader<string>(tagValueIdx);
                }
			}
		    // A null return makes BeforeSendReply add nothing. Timing covers the span from this
		    // inspector to the reply inspector.
		    return tagValue == null ? null : Stopwatch.StartNew();
		}
	}
}
