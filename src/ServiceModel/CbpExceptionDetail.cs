#region

using System.Runtime.Serialization;

#endregion

namespace Ixriren.Framework.ServiceModel
{
    /// <summary>
    /// Represents a custom fault
    /// to be returned to the client by a WCF service
    /// </summary>
    [DataContract(Namespace = "http://www.vendor.example/fault")]
    public class CbpExceptionDetail : LoggedExceptionDetail
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CbpExceptionDetail"/> class.
        /// </summary>
        /// <param name="exception">The exception the detail shall be based on.</param>
        internal CbpExceptionDetail(CbpException exception) : base(exception)
        {
            // Carries the error id and to-do text from the exception into the fault contract, in
            // addition to the details the base class takes from the exception.
            Id = exception.CbpErrorId;
            ToDo = exception.ToDo;
        }

        /// <summary>
        /// The Id of the Exception
        /// </summary>
        [DataMember]
        public string Id { get; private set; }

        /// <summary>
        /// The todo list associated with this exception
        /// </summary>
        [DataMember]
        public string ToDo { get; private set; }
    }
}
