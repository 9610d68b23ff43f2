/*
 * Attaches a caller-supplied context object to every outgoing request from a client endpoint.
 * ApplyClientBehavior registers the instance as a message inspector. BeforeSendRequest then writes
 * the current Context onto each request. Plain HTTP messages get it as an XML-serialized HTTP
 * header, and SOAP messages get it as a message header. Replies are not inspected.
 */
using System;
using System.IO;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace Ixriren.Framework.ServiceModel.Description
{
	internal class ContextEndpointBehavior<TContext>
		: IEndpointBehavior, IClientMessageInspector
	{
	    public ContextEndpointBehavior() { }

	    /// <summary>
	    /// Read again on every send, so a change affects later requests. Null sends nothing.
	    /// </summary>
	    public TContext Context { get; set; }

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
			// do nothing here
		}
		/// <summary>
		/// See <see cref="IClientMessageInspector.BeforeSendRequest"/>.
		/// </summary>
		public object BeforeSendRequest(ref Message request, IClientChannel channel)
		{
            Check.CheckIsNotNull(request, () => Check.ThrowNull("request"));
            if (Context != null)
            {
                var context = Context;
                // The runtime type, not TContext, names the header and drives serialization, so a
                // derived instance is written as its own type.
                var contextType = context.GetType();
                // MessageVersion.None means there is no SOAP envelope, so the context has to
                // travel in an HTTP header.
                if (request.Version == MessageVersion.None)
                {
                    var requestProperty = request.Properties[HttpRequestMessageProperty.Name] as HttpRequestMessageProperty;

                    StringBuilder stringBuilder = new StringBuilder();
                    // Indent is off, so no line breaks are added between elements of the header
                    // value.
                    using (XmlWriter xmlWriter = XmlWriter.Create(stringBuilder, new XmlWriterSettings { Indent = false }))
                    {
                        XmlSerializer serializer = new XmlSerializer(contextType);
                        serializer.Serialize(xmlWriter, Context);

                        requestProperty.Headers.Add(Constants.IxrirenHttpHeaderPrefix + contextType.Name, stringBuilder.ToString());
                    }
                }
                else
                {
                    // mustUnderstand is false, so a receiver that does not know the header may
                    // ignore it.
                    var header = MessageHeader.CreateHeader(contextType.Name, GetNamespace(contextType), context, false);
                    request.Headers.Add(header);
                }
            }
			return null;
		}

        private static string GetNamespace(Type type)
        {
            return HubOperationContext.GetNamespace(type);
        }
	}
}
