using System;
using System.Globalization;

namespace Ixriren.Framework.Deployment.Client
{
    /// <summary>
    /// Definition container for DeploymentException exceptions.
    /// </summary>
    public static class DeploymentExceptionConstants
    {
        #region SetupFailed constants

        /// <summary>
        /// Gets the id of exception SetupFailed.
        /// </summary>
        public static string SetupFailed_Id { get { return "DEC00001"; } }

        /// <summary>
        /// Get Cause Information.
        /// </summary>
        /// <returns>Value of property DEC00001.Cause</returns>
        /// <param name="arg0">Parameter 'msiInstallError'</param>
        public static string GetSetupFailed_Cause(object arg0)
        {
            // The current culture is used because this text becomes the user-facing cause, with
            // the installer error inserted as {0}.
            return String.Format(CultureInfo.CurrentCulture, ExceptionResources.Deployment.SetupFailed_Cause, arg0);
        }

        /// <summary>
        /// Get ToDo Information.
        /// </summary>
        /// <returns>Value of property DEC00001.ToDo</returns>
        public static string SetupFailed_ToDo
        {
            get
            {
                return ExceptionResources.Deployment.SetupFailed_ToDo;
            }
        }
        #endregion
    }
}
