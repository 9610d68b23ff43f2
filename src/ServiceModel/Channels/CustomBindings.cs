/*
 * Builds a WCF custom binding that carries MTOM-encoded messages over named pipes with Windows
 * stream security. The three binding elements are added in the order encoding, security,
 * transport, because a CustomBinding expects its transport element last. Message and buffer size
 * quotas are raised to int.MaxValue, and both send and receive timeouts are set to 72 hours.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel.Configuration;
using System.ServiceModel.Channels;
using System.Net.Security;

namespace Ixriren.Framework.ServiceModel.Channels
{
	/// <summary>
    /// Classe contenant les paramètrages spécifiques de Net Pipe utilisé pour les services WCF.
    /// </summary>
    public static class CustomBindings
    {
        /// <summary>
        /// Construit le binding net pipe.
        /// </summary>
        /// <returns>Le binding.</returns>
        public static Binding CreateCustomNetPipeBinding() {
            MtomMessageEncodingBindingElement encoding = new MtomMessageEncodingBindingElement();

            WindowsStreamSecurityBindingElement security = new WindowsStreamSecurityBindingElement();
            // With ProtectionLevel.None, the Windows stream upgrade still takes part in the
            // channel stack, but messages are neither signed nor encrypted.
            security.ProtectionLevel = ProtectionLevel.None;

            NamedPipeTransportBindingElement transportElement = new NamedPipeTransportBindingElement();
            List<BindingElement> elements = new List<BindingElement>();

            transportElement.MaxBufferSize = int.MaxValue;
            transportElement.MaxReceivedMessageSize = int.MaxValue;

            // These are pool counts of pooled writers and readers, not byte sizes: 512 * 1024 =
            // 524288 of each.
            encoding.MaxWritePoolSize = 512 * 1024;
            encoding.MaxReadPoolSize = 512 * 1024;
            encoding.MaxBufferSize = int.MaxValue;
            encoding.ReaderQuotas.MaxArrayLength = int.MaxValue;
            // These two quotas stay at the WCF defaults (16384 characters, depth 32), while the
            // other reader quotas are lifted to int.MaxValue.
            encoding.ReaderQuotas.MaxNameTableCharCount = 16384;
            encoding.ReaderQuotas.MaxBytesPerRead = int.MaxValue;
            encoding.ReaderQuotas.MaxDepth = 32;
            encoding.ReaderQuotas.MaxStringContentLength = int.MaxValue;

            elements.Add(encoding);
            elements.Add(security);
            elements.Add(transportElement);

            // The list order set above is the stack order of the binding.
            return new CustomBinding(elements) { ReceiveTimeout = TimeSpan.FromHours(72), SendTimeout = TimeSpan.FromHours(72) };
        }
    }
}
