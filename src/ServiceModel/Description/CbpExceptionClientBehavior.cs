/*
 * Turns fault replies that carry one of four known detail types back into typed FaultException<T>
 * errors on the client. ApplyClientBehavior registers the instance as a message inspector, and
 * every reply then passes through AfterReceiveReply. For a fault, the reply's text is searched for
 * each detail type's name in a fixed order. ThrowException then reads the fault code, its
 * namespace, the reason and its language from the SOAP 1.2 or SOAP 1.1 body, deserializes the
 * detail and throws. Outgoing requests are left unchanged.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.Runtime.Serialization;

namespace Ixriren.Framework.ServiceModel.Description
{
	/// <summary>
	/// Holds no instance state, so one instance can serve as the inspector for every client runtime
	/// it is applied to.
	/// </summary>
	internal class CbpExceptionClientBehavior
		: IEndpointBehavior, IClientMessageInspector
	{
        /// <summary>
        /// SOAP 1.1 fault element names, looked up without a namespace.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1802:UseLiteralsWhereAppropriate", Justification = "Since the assembly is being obfuscated, this performance warning is invalid")]
        private static readonly string FAULT_CODE_SOAP11 = "faultcode";
        [SuppressMessage("Microsoft.Performance", "CA1802:UseLiteralsWhereAppropriate", Justification = "Since the assembly is being obfuscated, this performance warning is invalid")]
        private static readonly string FAULT_REASON_SOAP11 = "faultstring";

        /// <summary>
        /// SOAP 1.2 fault elements are looked up by local name in this namespace, with the code and
        /// reason text held in child elements.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1802:UseLiteralsWhereAppropriate", Justification = "Since the assembly is being obfuscated, this performance warning is invalid")]
        private static readonly string SOAP12_NAMESPACE = "http://www.w3.org/2003/05/soap-envelope";
        [SuppressMessage("Microsoft.Performance", "CA1802:UseLiteralsWhereAppropriate", Justification = "Since the assembly is being obfuscated, this performance warning is invalid")]
        private static readonly string FAULT_CODE_SOAP12 = "Code";
        [SuppressMessage("Microsoft.Performance", "CA1802:UseLiteralsWhereAppropriate", Justification = "Since the assembly is being obfuscated, this performance warning is invalid")]
        private static readonly string FAULT_CODE_VALUE_SOAP12 = "Value";
        [SuppressMessage("Microsoft.Performance", "CA1802:UseLiteralsWhereAppropriate", Justification = "Since the assembly is being obfuscated, this performance warning is invalid")]
        private static readonly string FAULT_REASON_SOAP12 = "Reason";
        [SuppressMessage("Microsoft.Performance", "CA1802:UseLiteralsWhereAppropriate", Justification = "Since the assembly is being obfuscated, this performance warning is invalid")]
        private static readonly string FAULT_REASON_VALUE_SOAP12 = "Text";
        /// <summary>
        /// Together with XML_NAMESPACE, this names the xml:lang attribute on the reason text.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1802:UseLiteralsWhereAppropriate", Justification = "Since the assembly is being obfuscated, this performance warning is invalid")]
        private static readonly string LANGUAGE_ATTRIBUTE = "lang";
        [SuppressMessage("Microsoft.Performance", "CA1802:UseLiteralsWhereAppropriate", Justification = "Since the assembly is being obfuscated, this performance warning is invalid")]
        private static readonly string XML_NAMESPACE = "http://www.w3.org/XML/1998/namespace";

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
            // AfterReceiveReply is only called after this registration has run.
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
			// Null and non-fault replies pass through untouched.
			if (reply != null && reply.IsFault)
			{
				// The search is by substring over the whole rendered message, so a name found
				// anywhere counts, including inside the reason text. The first match in this order
				// wins: a reply containing both CbpFaultDetail and LoggedExceptionDetail is
				// handled as CbpFaultDetail. If no name matches, the method returns and the fault
				// goes on to the default handling.
				var s = reply.ToString();
                if (s.Contains(typeof(CbpFaultDetail).Name))
                {
                    ThrowException<CbpFaultDetail>(reply);
                }
                else if (s.Contains(typeof(BusinessFaultDetail).Name))
                {
                    ThrowException<BusinessFaultDetail>(reply);
                }
                else if (s.Contains(typeof(CbpExceptionDetail).Name))
                {
                    ThrowException<CbpExceptionDetail>(reply);
                }
                else if (s.Contains(typeof(LoggedExceptionDetail).Name))
                {
                    ThrowException<LoggedExceptionDetail>(reply);
                }
			}
		}

        /// <summary>
        /// Ends with a throw on every path that completes. The reader only moves forward, so the
        /// code, the reason and then the detail must be read in the order they appear in the body.
        /// </summary>
        private static void ThrowException<T1>(Message reply)
        {
            using (var reader = reply.GetReaderAtBodyContents())
            {
                // These stay empty for any envelope version other than 1.1 or 1.2. The code then
                // goes straight to the detail and uses the detail-only constructor.
                var faultCode = string.Empty;
                var faultCodeReason = string.Empty;
                var faultCodeLang = string.Empty;
                var faultCodeNamespace = string.Empty;

                if (reply.Version.Envelope.Equals(EnvelopeVersion.Soap12))
                {
                    reader.ReadToFollowing(FAULT_CODE_SOAP12, SOAP12_NAMESPACE);
                    reader.ReadToFollowing(FAULT_CODE_VALUE_SOAP12, SOAP12_NAMESPACE);
                    // The first attribute on the Value element, whatever it is, is taken as the
                    // code's namespace. With no attribute, it stays empty.
                    if (reader.MoveToFirstAttribute())
                    {
                        faultCodeNamespace = reader.Value;
                    }
                    // Moves the reader from the attribute back to its owning element, so
                    // ReadString reads the element's text.
                    reader.MoveToContent();
                    faultCode = reader.ReadString();

                    reader.ReadToFollowing(FAULT_REASON_SOAP12, SOAP12_NAMESPACE);
                    reader.ReadToFollowing(FAULT_REASON_VALUE_SOAP12, SOAP12_NAMESPACE);
                    // If xml:lang is absent, the reader stays on the element, whose Value is
                    // empty. The language then stays empty and the short constructor is used.
                    reader.MoveToAttribute(LANGUAGE_ATTRIBUTE, XML_NAMESPACE);
                    faultCodeLang = reader.Value;
                    reader.MoveToContent();
                    faultCodeReason = reader.ReadString();
                }
                else if (reply.Version.Envelope.Equals(EnvelopeVersion.Soap11))
                {
                    reader.ReadToFollowing(FAULT_CODE_SOAP11);
                    if (reader.MoveToFirstAttribute())
                    {
                        faultCodeNamespace = reader.Value;
                    }
                    reader.MoveToContent();
                    faultCode = reader.ReadString();

                    reader.ReadToFollowing(FAULT_REASON_SOAP11);
                    reader.MoveToAttribute(LANGUAGE_ATTRIBUTE, XML_NAMESPACE);
                    faultCodeLang = reader.Value;
                    reader.MoveToContent();
                    faultCodeReason = reader.ReadString();
                }

                // The detail element must be named after T1's type name, because
                // DataContractSerializer starts reading from the element the reader is positioned
                // on.
                reader.ReadToFollowing(typeof(T1).Name);
                var detail = (T1)new DataContractSerializer(typeof(T1)).ReadObject(reader);

                // All four parts must be present before the full code and reason are rebuilt.
                if (!string.IsNullOrEmpty(faultCodeReason) && !string.IsNullOrEmpty(faultCodeLang) && !string.IsNullOrEmpty(faultCode) && !string.IsNullOrEmpty(faultCodeNamespace))
                {
                    // Strips any prefix: for "s:Client", idx is 1 and Substring(2, 6) gives
                    // "Client". Without a colon, idx is -1 and the whole string is kept.
                    var idx = faultCode.IndexOf(':');
                    throw new FaultException<T1>(detail, new FaultReason(new FaultReasonText(faultCodeReason, faultCodeLang)), new FaultCode(faultCode.Substring(idx + 1, faultCode.Length - idx - 1), faultCodeNamespace));
                }
                // Fallback that keeps only the detail, losing the code and the reason text.
                throw new FaultException<T1>(detail);
            }
        }

		/// <summary>
		/// See <see cref="IClientMessageInspector.BeforeSendRequest"/>.
		/// </summary>
		public object BeforeSendRequest(ref Message request, IClientChannel channel)
		{
			// Nothing from the request is needed when the reply arrives.
			return null;
		}
	}
}
