/*
 * Client half of per-call benchmarking. BeforeSendRequest tags each request with Id, as an HTTP
 * header or a SOAP header, and returns Id as correlation state. AfterReceiveReply gets that state
 * back, reads the time the service reported and passes both to BenchmarkCallback. With an empty
 * Id, requests are not tagged and the callback is never called.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;

namespace Ixriren.Framework.ServiceModel.Description
{
	internal class OperationBenchmarkClientBehavior
		: IEndpointBehavior, IClientMessageInspector
	{
	    /// <summary>
	    /// Called once per reply to a tagged request, with the request's Id and the reported time
	    /// in milliseconds, or null if the reply has no time.
	    /// </summary>
	    public Action<string, double?> BenchmarkCallback { get; set; }

	    /// <summary>
	    /// Read at send time. Null or empty turns tagging off.
	    /// </summary>
	    public string Id { get; set; }

		/// <summary>
		/// See <see cref="IEndpointBehavior.AddBindingParameters"/>.
		/// </summary>
		public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters)
		{
			// do nothing here
		}
		/// <summary>
		/// See <see cref="IEndpointBehavior.ApplyClientBehavior"/>.
		/// </summary>
		public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime)
		{
		    Check.CheckIsNotNull(clientRuntime, () => Check.ThrowNull("clientRuntime"));
            clientRuntime.MessageInspectors.Add(this);
		}
		/// <summary>
		/// See <see cref="IEndpointBehavior.ApplyDispatchBehavior"/>.
		/// </summary>
		public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher)
		{
			// do nothing here
		}
		/// <summary>
		/// See <see cref="IEndpointBehavior.Validate"/>.
		/// </summary>
		public void Validate(ServiceEndpoint endpoint)
		{
			// do nothing here
		}
		/// <summary>
		/// See <see cref="IClientMessageInspector.AfterReceiveReply"/>.
		/// </summary>
		public void AfterReceiveReply(ref Message reply, object correlationState)
		{
		    Check.CheckIsNotNull(reply, () => Check.ThrowNull("reply"));
            // This is the value BeforeSendRequest returned for the same call: the Id, or null when
            // the call was not tagged.
            var currentId = correlationState as string;
            if (currentId != null && BenchmarkCallback != null)
            {
                double? time = null;
                if (reply.Version == MessageVersion.None)
                {
                    var responseProperty = reply.Properties[HttpResponseMessageProperty.Name] as HttpResponseMessageProperty;
                    var header = responseProperty.Headers[Constants.IxrirenHttpHeaderPrefix + Constants.BenchmarkHeader];
                    // Parsed with the invariant culture, to match the service's invariant
                    // formatting: "125" gives 125.0. A reply without the header gives a null time,
                    // as on the SOAP path.
                    if (header != null)
                        time = double.Parse(header, CultureInfo.InvariantCulture);
                }
                else
                {
                    // The service writes the time as a double header, so it is read back as a
                    // double.
                    var tagValueIdx = reply.Headers.FindHeader(Constants.BenchmarkHeader, Constants.ServiceModelNamespace);
                    if (tagValueIdx != -1)
                    {
                        time = reply.Headers.GetHeader<double>(tagValueIdx);
                    }
                }
                // Called even when no time was found, so the callback must accept null.
                BenchmarkCallback(currentId, time);
			}
		}

		/// <summary>
		/// See <see cref="IClientMessageInspector.BeforeSendRequest"/>.
		/// </summary>
		public object BeforeSendRequest(ref Message request, IClientChannel channel)
		{
		    Check.CheckIsNotNull(request, () => Check.ThrowNull("request"));
            if (!string.IsNullOrEmpty(Id))
            {
                if (request.Version == MessageVersion.None)
                {
                    var requestProperty = request.Properties[HttpRequestMessageProperty.Name] as HttpRequestMessageProperty;
                    // The indexer sets the header, replacing any earlier value under the same
                    // name.
                    requestProperty.Headers[Constants.IxrirenHttpHeaderPrefix + Constants.BenchmarkHeader] = Id;
                }
                else
                {
                    request.Headers.Add(MessageHeader.CreateHeader(Constants.BenchmarkHeader, Constants.ServiceModelNamespace, Id));
                }
                // Returned as correlation state, so AfterReceiveReply knows which Id the reply
                // belongs to.
                return Id;
            }
            return null;
		}
	}
}
