/*
 * Rewrites the HTTP status of every fault reply to 200 OK and leaves other replies alone; request
 * handling does nothing and returns no correlation state.
 */
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Dispatcher;
using Ixriren.Framework.Services;

namespace Ixriren.Framework.ServiceModel.Dispatcher
{
    /// <summary>
    /// Inspecteur de message au niveau du dispatcher afin de normaliser le code de statut
    /// de la réponse HTTP.
    /// </summary>
    class FaultDispatchMessageInspector : IDispatchMessageInspector
    {
        #region IDispatchMessageInspector Members
        public void BeforeSendReply(ref Message reply, object correlationState)
        {
            Check.CheckIsNotNull(reply, () => Check.ThrowNull("reply"));

            if (reply.IsFault)
            {
                HttpResponseMessageProperty response = new HttpResponseMessageProperty();
                response.StatusCode = HttpStatusCode.OK;

                // Assigning through the indexer replaces any response property already on the
                // reply, so a status or headers set on it earlier are discarded.
                reply.Properties[HttpResponseMessageProperty.Name] = response;
            }
        }

        public object AfterReceiveRequest(ref Message request, IClientChannel channel, InstanceContext instanceContext)
        { return null; }
        #endregion
    }
}
