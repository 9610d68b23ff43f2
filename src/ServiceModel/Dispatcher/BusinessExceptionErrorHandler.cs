using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Dispatcher;

namespace Ixriren.Framework.ServiceModel.Dispatcher
{
    /// <summary>
    /// Valide s'il existe des BusinessExceptions dans le stack trace pour être retourné au client
    /// </summary>
    public class BusinessExceptionErrorHandler : IErrorHandler
    {
        /// <summary>
        /// Instancie un BusinessExceptionErrorHandler avec le ChannelDispatcher passé en paramètre
        /// </summary>
        /// <param name="channelDispatcher">Channel Dispatcher dans lequel la WcfOperationOperation est exécutée</param>
        public BusinessExceptionErrorHandler(ChannelDispatcher channelDispatcher)
        {
            this.ChannelDispatcher = channelDispatcher;
        }

        /// <summary>
        /// Channel Dispatcher dans lequel la WcfOperationOperation est exécutée
        /// </summary>
        private ChannelDispatcher ChannelDispatcher { get; set; }

        #region IErrorHandler Members

        /// <summary>
        /// Vérifie si la erreur contenu dans le stack trace est une BusinessException
        /// </summary>
        /// <param name="error">l'erreur</param>
        /// <returns>True s'il existe une BusinessException dans le stack trace</returns>
        public bool HandleError(Exception error)
        {
            // Only a BusinessException is reported as handled. Any other exception returns false
            // and is left to the other error handlers.
            return (error is BusinessException);
        }

        /// <summary>
        /// Provides a fault message to return to the client
        /// </summary>
        /// <param name="error">l'erreur</param>
        /// <param name="version">La version du message</param>
        /// <param name="fault">Le message d'erreur</param>
        public void ProvideFault(Exception error, MessageVersion version, ref Message fault)
        {
            // Other exceptions leave the fault untouched, so another handler can build it.
            BusinessException businessException = error as BusinessException;
            if (businessException == null)
                return;

            // The detail includes exception internals only when the dispatcher allows it. The
            // reason is Cause, the code is CbpErrorId in the service namespace, and the action is
            // FailedAction.
            FaultException<CbpFaultDetail> faultException =
                new FaultException<CbpFaultDetail>(
                        new BusinessFaultDetail(businessException, this.ChannelDispatcher.IncludeExceptionDetailInFaults),
                        businessException.Cause,
                        new FaultCode(businessException.CbpErrorId, Constants.ServiceModelNamespace),
                        businessException.FailedAction);

            var faultMessage = faultException.CreateMessageFault();

            fault = Message.CreateMessage(version,
                                          faultMessage,
                                          businessException.ToDo);
        }

        #endregion
    }
}
