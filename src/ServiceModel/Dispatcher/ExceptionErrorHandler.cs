using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Dispatcher;

namespace Ixriren.Framework.ServiceModel.Dispatcher
{
    /// <summary>
    /// Traite les exceptions non gérées au niveau du dispatcher.
    /// </summary>
    public class ExceptionErrorHandler : IErrorHandler
    {
        private ChannelDispatcher _channelDispatcher;
        /// <summary>
        /// The same key is used by LogOperationInvoker to store the logical operation id in the
        /// exception data.
        /// </summary>
        private const string TRACKINGID = "TrackingId";

        /// <summary>
        /// Constructeur
        /// </summary>
        /// <param name="channelDispatcher">ChannelDispatcher dans lequel la WcfOperationOperation est exécutée</param>
        public ExceptionErrorHandler(ChannelDispatcher channelDispatcher)
        {
            _channelDispatcher = channelDispatcher;
        }

        /// <summary>
        /// Détails pour traiter les exceptions
        /// </summary>
        public bool IncludeDetails
        {
            get
            {
                return _channelDispatcher.IncludeExceptionDetailInFaults;
            }
        }

        /// <summary>
        /// TrackingId attribue d'une exception
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "TrackingId")]
        public static string TrackingIdExceptionAttribute
        {
            get
            {
                return TRACKINGID;
            }
        }

        #region IErrorHandler Members
        /// <summary>
        /// S'il y a une erreur
        /// </summary>
        /// <param name="error">Erreur</param>
        /// <returns>Si l'erreur n'est pas une FaultException</returns>
        public bool HandleError(Exception error)
        {
            // A FaultException thrown by the service passes through as is. Every other exception
            // is handled here.
            return (!(error is FaultException));
        }

        /// <summary>
        /// Fournie un message d'erreur
        /// </summary>
        /// <param name="error">Erreur</param>
        /// <param name="version">Version du message d'erreur provenant de fault</param>
        /// <param name="fault">Message d'erreur créé pour le retour</param>
        public void ProvideFault(Exception error, MessageVersion version, ref Message fault)
        {
            if (error is FaultException)
                return;

            FaultException faultException = CreateFaultException(error);
            // The fault message is created with an empty action.
            fault = Message.CreateMessage(version, faultException.CreateMessageFault(), string.Empty);
        }

        /// <summary>
        /// Creation d'une FaultException à partir d'une exception
        /// </summary>
        /// <param name="error">Exception à la base pour la création FaultException</param>
        /// <returns>FaultException créée à partir du paramètre exception</returns>
        [SuppressMessage("Microsoft.Globalization", "CA1303:Do not pass literals as localized parameters", MessageId = "System.ServiceModel.FaultReasonText.#ctor(System.String,System.Globalization.CultureInfo)", Justification = "C'est un espace...")]
        private FaultException CreateFaultException(Exception error)
        {
            BusinessException businessException = error as BusinessException;
            // Business errors keep their CbpErrorId. All other errors get the internal error code.
            // Both use FaultNamespace.
            FaultCode code = new FaultCode(businessException != null ? businessException.CbpErrorId : Constants.InternalErrorFaultCode, Constants.FaultNamespace);
            string message = error.Message;
            // Only non-business errors hide their message when details are off. A business message
            // always reaches the client.
            if (businessException == null && !IncludeDetails)
            {
                message = ServiceModelMessageConstants.InternalError;
                // The reference is added only if the logging invoker stored a tracking id.
                if (error.Data.Contains(TRACKINGID))
                    message = message + " " + ServiceModelMessageConstants.GetInternalErrorReference(error.Data[TRACKINGID]);
            }

            // Without details, the client gets only a reason in the current culture and a code.
            if (!IncludeDetails)
            {
                return new FaultException(new FaultReason(new FaultReasonText(message, CultureInfo.CurrentCulture)), code);
            }
            else
            {
                // With details, a CbpException carries its own detail type. Any other exception is
                // wrapped in LoggedExceptionDetail.
                CbpException cbpException = error as CbpException;
                if (cbpException != null)
                {
                    return new FaultException<CbpExceptionDetail>(new CbpExceptionDetail(cbpException), message, code);
                }
                return new FaultException<LoggedExceptionDetail>(new LoggedExceptionDetail(error), message, code);
            }
        }
        #endregion
    }
}
