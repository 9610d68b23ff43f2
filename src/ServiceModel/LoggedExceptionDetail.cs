#region

using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using System.ServiceModel;
using Ixriren.Framework.ServiceModel.Dispatcher;

#endregion

namespace Ixriren.Framework.ServiceModel
{
    /// <summary>
    /// Represents a custom fault
    /// to be returned to the client by a WCF service
    /// </summary>
    [DataContract(Namespace = "http://www.vendor.example/fault")]
    public class LoggedExceptionDetail : ExceptionDetail
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="LoggedExceptionDetail"/> class.
        /// </summary>
        /// <param name="exception">The exception the detail shall be based on.</param>
        internal LoggedExceptionDetail(Exception exception) : base(exception)
        {
            // TrackingId stays null when the exception's Data has no entry under
            // TrackingIdExceptionAttribute. A present entry must hold a Guid or null, otherwise
            // the cast throws InvalidCastException.
            TrackingId = !exception.Data.Contains(ExceptionErrorHandler.TrackingIdExceptionAttribute) ? (Guid?)null : (Guid?)exception.Data[ExceptionErrorHandler.TrackingIdExceptionAttribute];
        }

        /// <summary>
        /// Gets the tracking identifier.
        /// </summary>
        /// <value>The tracking identifier.</value>
        [DataMember]
        [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "TrackingId")]
        public Guid? TrackingId { get; private set; }
    }
}
