using Ixriren.Framework.ServiceModel.Dispatcher;
using System.ServiceModel.Description;
using System.ServiceModel.Channels;
using System.ServiceModel.Dispatcher;

namespace Ixriren.Framework.ServiceModel.Description
{
	/// <summary>
	///   Endpoint behavior designed to allow windows communication foundation services to return web faults with the http 200
	///   status.
	/// This allows HTTP clients that are unable to retrieve soap body for http 500 errors to process the fault entirely.
	/// </summary>
	internal class ForceHttp200OnFaultEndpointBehavior : IEndpointBehavior
	{
		#region IEndpointBehavior Members
		/// <summary>
		/// Applies the dispatch behavior.
		/// </summary>
		/// <param name="endpoint">The endpoint.</param>
		/// <param name="endpointDispatcher">The endpoint dispatcher.</param>
		public void ApplyDispatchBehavior(System.ServiceModel.Description.ServiceEndpoint endpoint, System.ServiceModel.Dispatcher.EndpointDispatcher endpointDispatcher)
		{
            // endpointDispatcher is dereferenced just below, so a null argument is rejected here
            // instead of ending in a NullReferenceException.
            Check.CheckIsNotNull(endpointDispatcher, () => { Check.ThrowNull("endpointDispatcher"); });

			FaultDispatchMessageInspector faultInspector = new FaultDispatchMessageInspector();
			// The inspector is attached only on the dispatch side, and ApplyClientBehavior is
			// empty, so client proxies using this endpoint are unchanged. Every message this
			// endpoint dispatches passes through the inspector.
			endpointDispatcher.DispatchRuntime.MessageInspectors.Add(faultInspector);
		}
		/// <summary>
		/// Adds the binding parameters.
		/// </summary>
		/// <param name="endpoint">The endpoint.</param>
		/// <param name="bindingParameters">The binding parameters.</param>
		public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters)
		{
		}

		/// <summary>
		/// Applies the client behavior.
		/// </summary>
		/// <param name="endpoint">The endpoint.</param>
		/// <param name="clientRuntime">The client runtime.</param>
		public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime)
		{
		}
		/// <summary>
		/// Validates the specified endpoint.
		/// </summary>
		/// <param name="endpoint">The endpoint.</param>
		public void Validate(ServiceEndpoint endpoint)
		{
		}
		#endregion
	}
}
