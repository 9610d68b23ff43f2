using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace Ixriren.Framework.Deployment.Client
{
    /// <summary>
    /// Defines an exception class generated from the DeploymentExceptions.def file 
    /// to give Exception interface to application framework services and modules on Client side. 
    /// </summary>
    [Serializable]
    [GeneratedCode("CbpExceptionConstantsGenerator", "10.3.3.107")]
    public class DeploymentException : BusinessException
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DeploymentException"/> class.
        /// </summary>
        /// <param name="id">The exception identifier.</param>
        /// <param name="cause">The exception cause. This should also contain the consequence</param>
        /// <param name="toDo">The related workaround</param>
        [ExcludeFromCodeCoverage]
        protected DeploymentException(string id, string cause, string toDo)
            : this(id, cause, toDo, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DeploymentException"/> class.
        /// </summary>
        /// <param name="id">The exception identifier.</param>
        /// <param name="cause">The exception cause. This should also contain the consequence</param>
        /// <param name="toDo">The related workaround</param>
        /// <param name="inner">The inner exception.</param>
        /// <exception cref="System.ArgumentNullException">
        /// If cause is undefined
        /// If workaround is undefined
        /// </exception>
        /// <exception cref="System.ArgumentException">
        /// If id doesn't respect the convention.
        /// </exception>
        protected DeploymentException(string id, string cause, string toDo, Exception inner)
            : base(id, cause, toDo, inner)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DeploymentException"/> class.
        /// </summary>
        /// <param name="info">The info.</param>
        /// <param name="context">The context.</param>
        [ExcludeFromCodeCoverage]
        protected DeploymentException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        #endregion Constructors

        #region SetupFailed Factory Method

        /// <summary>
        /// Create a new DeploymentException initialized with SetupFailed definition.
        /// </summary>
        /// <param name="arg0">Parameter 'msiInstallError'</param>
        /// <returns>A new instance of DeploymentException</returns>
        [ExcludeFromCodeCoverage]
        public static DeploymentException Create_SetupFailed(System.Object arg0)
        {
            return Create_SetupFailed(arg0, null);
        }

        /// <summary>
        /// Create a new DeploymentException initialized with SetupFailed definition.
        /// </summary>
        /// <param name="arg0">Parameter 'msiInstallError'</param>
        /// <param name="inner">The inner exception</param>
        /// <returns>A new instance of DeploymentException</returns>
        public static DeploymentException Create_SetupFailed(System.Object arg0, Exception inner)
        {
            string id = DeploymentExceptionConstants.SetupFailed_Id;
            string cause = DeploymentExceptionConstants.GetSetupFailed_Cause(arg0);
            string toDo = DeploymentExceptionConstants.SetupFailed_ToDo;
            return new DeploymentException(id, cause, toDo, inner);
        }

        #endregion SetupFailed Factory Method
    }
}
