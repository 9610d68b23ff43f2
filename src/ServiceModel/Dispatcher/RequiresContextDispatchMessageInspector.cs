using System;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Dispatcher;
using System.Diagnostics;
using System.Globalization;

namespace Ixriren.Framework.ServiceModel.Dispatcher
{
    /// <summary>
    /// Vérifie qu'une opération de service a bien été créée avec un système de contexte donné en interceptant sa communication.
    /// </summary>
    internal class RequiresContextDispatchMessageInspector : IDispatchMessageInspector
    {
        /// <summary>
        /// Obtient le contexte requis
        /// </summary>
        public Type ContextType { get; private set; }

        /// <summary>
        /// Created with the type of required context.
        /// </summary>
        /// <param name="contextType">Required context type</param>
        public RequiresContextDispatchMessageInspector(Type contextType)
        {
            // The type is stored as given and is not checked.
            ContextType = contextType;
        }

        /// <summary>
        /// Invoqué avant que le contrôle soit retourné au client-appelé par le dispatcher.
        /// Dans le dispatcher, il permet de check la validité du contexte du requester.
        /// </summary>
        /// <param name="request">Request message, passed in by reference. This value can be changed in order to provide a different request context to the service operation.</param>
        /// <param name="channel">The channel object which contains state-sensitive information about the client.</param>
        /// <param name="instanceContext">The InstanceContext object that represents the service instance.</param>
        /// <returns>
        /// Supposed to contain correlation data that is used to correlate information between the BeforeSendReply method and the AfterReceiveRequest method. This return value is invalid if the SOAP message endpoint is one-way.
        /// </returns>
        public object AfterReceiveRequest(ref Message request, IClientChannel channel, InstanceContext instanceContext)
        {
            // Both arguments are required, because the check below uses the channel address and
            // the instance context.
            Check.CheckIsNotNull(instanceContext, () => Check.ThrowNull("instanceContext"));
            Check.CheckIsNotNull(channel, () => Check.ThrowNull("channel"));

            // Whether the context is present is decided by the current HubOperationContext, not by
            // this inspector.
            if (!HubOperationContext.Current.HasContext(ContextType))
            {
                // The trace names the blocked address and the missing context type.
                Trace.WriteLine(String.Format(CultureInfo.CurrentCulture, "RequiresContextDispatchMessageInspector a bloqué un appel entrant à '{0}' car le contexte de type '{1}' n'a pas été fourni",
                    channel.LocalAddress.ToString(),
                    ContextType.FullName));
                // The call is not failed with a fault here. The instance context is aborted and
                // the request message is left unchanged.
                instanceContext.Abort();
            }

            // No correlation state is needed, because BeforeSendReply does nothing.
            return null;
        }

        /// <summary>
        /// Invoqué pendant que la réponse est reçue par le dispatcher et avant que le message ne soit envoyé au client.
        /// </summary>
        /// <param name="reply">Reply message, passed in by reference. This value can be changed in order to provide a different reply to the client.</param>
        /// <param name="correlationState">Correlation state that is returned from the AfterReceiveRequest method. This value is null if the SOAP message endpoint has an IsOneway value of true.</param>
        public void BeforeSendReply(ref Message reply, object correlationState)
        { }
    }
}
