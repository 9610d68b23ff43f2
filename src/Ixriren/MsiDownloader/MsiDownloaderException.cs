using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Runtime.Serialization;
using Ixriren.Framework;

namespace Ixriren.MsiDownloader
{
	/// <summary>
	/// Exception for the MsiDownloaderException component.
	/// </summary>
	[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "The class is large since it is auto-generated but still readable.")]
	[Serializable]
    [GeneratedCode("CbpExceptionConstantsGenerator", "14.0.23107.0")]
    public class MsiDownloaderException : FrameworkException
    {
        /// <summary>
        /// Initializes a new instance of the
        /// <see cref="MsiDownloaderException"/> class.
        /// </summary>
        /// <param name="id">Id to use for the exception.</param>
        /// <param name="cause">Cause to use for the exception.</param>
        /// <param name="toDo">ToDo to use for the exception.</param>
        [ExcludeFromCodeCoverage]
        protected MsiDownloaderException(string id, string cause, string toDo)
            : this(id, cause, toDo, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the
        /// <see cref="MsiDownloaderException"/> class.
        /// </summary>
        /// <param name="id">Id to use for the exception.</param>
        /// <param name="cause">Cause to use for the exception.</param>
        /// <param name="toDo">ToDo to use for the exception.</param>
        /// <param name="inner">
        /// <see langword="Exception"/> to consider inner
        /// the created <see langword="Exception"/>.
        /// </param>
        protected MsiDownloaderException(string id, string cause, string toDo, Exception inner)
            : base(id, cause, toDo, inner)
        {
        }

        /// <summary>
        /// Initializes a new instance of the
        /// <see cref="MsiDownloaderException"/> class
        /// with serialized data.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo"/>
        /// that holds the serialized object data about
        /// the exception being thrown.</param>
        /// <param name="context">The <see cref="StreamingContext"/>
        /// that contains contextual information about
        /// the source or destination.</param>
        [ExcludeFromCodeCoverage]
        protected MsiDownloaderException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        #region InvalidHost

        /// <summary>
        /// Initializes a new instance of the
        /// <see cref="MsiDownloaderException"/> class.
        /// </summary>
        /// <remarks>
        /// Assigns the following data to the thrown exception.
        /// <para>Id: {TopLevelId}.KIT00001</para>
        /// <para>Cause: The downloader can not be launched. The host {0} is invalid.</para>
        /// <para>ToDo: Please contact your consultant.</para>
        /// </remarks>
        /// <param name="arg0">Argument for message at position 0.</param>
        [ExcludeFromCodeCoverage]
        public static MsiDownloaderException Create_InvalidHost(object arg0)
        {
            return Create_InvalidHost(arg0, null);
        }

        /// <summary>
        /// Initializes a new instance of the
        /// <see cref="MsiDownloaderException"/> class.
        /// </summary>
		/// <remarks>
		/// Assigns the following data to the thrown exception.
		/// <para>Id: {TopLevelId}.KIT00001</para>
		/// <para>Cause: The downloader can not be launched. The host {0} is invalid.</para>
		/// <para>ToDo: Please contact your consultant.</para>
		/// </remarks>
        /// <param name="arg0">Argument for message at position 0.</param>
        /// <param name="inner">
        /// <see langword="Exception"/> to consider inner
        /// the created <see langword="Exception"/>.
        /// </param>
        public static MsiDownloaderException Create_InvalidHost(object arg0, Exception inner)
        {
            string id = MsiDownloaderExceptionConstants.InvalidHost_Id;
            string cause = MsiDownloaderExceptionConstants.GetInvalidHost_Cause(arg0);
            string toDo = MsiDownloaderExceptionConstants.InvalidHost_ToDo;

            return new MsiDownloaderException(id, cause, toDo, inner);
        }

        #endregion

        #region InvalidApplicationPath

        /// <summary>
        /// Initializes a new instance of the
        /// <see cref="MsiDownloaderException"/> class.
        /// </summary>
        /// <remarks>
        /// Assigns the following data to the thrown exception.
        /// <para>Id: {TopLevelId}.KIT00002</para>
        /// <para>Cause: The downloader can not be launched. The directory path {0} is invalid.</para>
        /// <para>ToDo: Please contact your consultant.</para>
        /// </remarks>
        /// <param name="arg0">Argument for message at position 0.</param>
        [ExcludeFromCodeCoverage]
        public static MsiDownloaderException Create_InvalidApplicationPath(object arg0)
        {
            return Create_InvalidApplicationPath(arg0, null);
        }

        /// <summary>
        /// Initializes a new instance of the
        /// <see cref="MsiDownloaderException"/> class.
        /// </summary>
        /// <remarks>
        /// Assigns the following data to the thrown exception.
        /// <para>Id: {TopLevelId}.KIT00002</para>
        /// <para>Cause: The downloader can not be launched. The directory path {0} is invalid.</para>
        /// <para>ToDo: Please contact your consultant.</para>
        /// </remarks>
        /// <param name="arg0">Argument for message at position 0.</param>
        /// <param name="inner">
        /// <see langword="Exception"/> to consider inner
        /// the created <see langword="Exception"/>.
        /// </param>
        public static MsiDownloaderException Create_InvalidApplicationPath(object arg0, Exception inner)
        {
            string id = MsiDownloaderExceptionConstants.InvalidApplicationPath_Id;
            string cause = MsiDownloaderExceptionConstants.GetInvalidApplicationPath_Cause(arg0);
            string toDo = MsiDownloaderExceptionConstants.InvalidApplicationPath_ToDo;

            return new MsiDownloaderException(id, cause, toDo, inner);
        }

        #endregion

        #region InstallationError

        /// <summary>
        /// Initializes a new instance of the
        /// <see cref="MsiDownloaderException"/> class.
        /// </summary>
        /// <remarks>
        /// Assigns the following data to the thrown exception.
        /// <para>Id: {TopLevelId}.KIT00003</para>
        /// <para>Cause: Cannot launch the executable.</para>
        /// <para>ToDo: Please contact your consultant.</para>
        /// </remarks>
        [ExcludeFromCodeCoverage]
        public static MsiDownloaderException Create_InstallationError()
        {
            return Create_InstallationError(null);
        }

        /// <summary>
        /// Initializes a new instance of the
        /// <see cref="MsiDownloaderException"/> class.
        /// </summary>
        /// <remarks>
        /// Assigns the following data to the thrown exception.
        /// <para>Id: {TopLevelId}.KIT00003</para>
        /// <para>Cause: Cannot launch the executable.</para>
        /// <para>ToDo: Please contact your consultant.</para>
        /// </remarks>
        /// <param name="inner">
        /// <see langword="Exception"/> to consider inner
        /// the created <see langword="Exception"/>.
        /// </param>
        public static MsiDownloaderException Create_InstallationError(Exception inner)
        {
            string id = MsiDownloaderExceptionConstants.InstallationError_Id;
            string cause = MsiDownloaderExceptionConstants.InstallationError_Cause;
            string toDo = MsiDownloaderExceptionConstants.InstallationError_ToDo;

            return new MsiDownloaderException(id, cause, toDo, inner);
        }

        #endregion

        #region InvalidAuthenticationInfo

        /// <summary>
        /// Initializes a new instance of the
        /// <see cref="MsiDownloaderException"/> class.
        /// </summary>
        /// <remarks>
        /// Assigns the following data to the thrown exception.
        /// <para>Id: {TopLevelId}.KIT00004</para>
        /// <para>Cause: The downloader can not be launched. The authentication parameters are invalid.</para>
        /// <para>ToDo: Please contact your consultant.</para>
        /// </remarks>
        [ExcludeFromCodeCoverage]
        public static MsiDownloaderException Create_InvalidAuthenticationInfo()
        {
            return Create_InvalidAuthenticationInfo(null);
        }

        /// <summary>
        /// Initializes a new instance of the
        /// <see cref="MsiDownloaderException"/> class.
        /// </summary>
        /// <remarks>
        /// Assigns the following data to the thrown exception.
        /// <para>Id: {TopLevelId}.KIT00004</para>
        /// <para>Cause: The downloader can not be launched. The authentication parameters are invalid.</para>
        /// <para>ToDo: Please contact your consultant.</para>
        /// </remarks>
        /// <param name="inner">
        /// <see langword="Exception"/> to consider inner
        /// the created <see langword="Exception"/>.
        /// </param>
        public static MsiDownloaderException Create_InvalidAuthenticationInfo(Exception inner)
        {
            string id = MsiDownloaderExceptionConstants.InvalidAuthenticationInfo_Id;
            string cause = MsiDownloaderExceptionConstants.InvalidAuthenticationInfo_Cause;
            string toDo = MsiDownloaderExceptionConstants.InvalidAuthenticationInfo_ToDo;

            return new MsiDownloaderException(id, cause, toDo, inner);
        }

        #endregion

        #region InvalidApplicationParametersEncoding

        /// <summary>
        /// Initializes a new instance of the
        /// <see cref="MsiDownloaderException"/> class.
        /// </summary>
        /// <remarks>
        /// Assigns the following data to the thrown exception.
        /// <para>Id: {TopLevelId}.KIT00005</para>
        /// <para>Cause: The downloader can not be launched. The application parameters are invalid.</para>
        /// <para>ToDo: Please contact your consultant.</para>
        /// </remarks>
        [ExcludeFromCodeCoverage]
        public static MsiDownloaderException Create_InvalidApplicationParametersEncoding()
        {
            return Create_InvalidApplicationParametersEncoding(null);
        }

        /// <summary>
        /// Initializes a new instance of the
        /// <see cref="MsiDownloaderException"/> class.
        /// </summary>
        /// <remarks>
        /// Assigns the following data to the thrown exception.
        /// <para>Id: {TopLevelId}.KIT00005</para>
        /// <para>Cause: The downloader can not be launched. The application parameters are invalid.</para>
        /// <para>ToDo: Please contact your consultant.</para>
        /// </remarks>
        /// <param name="inner">
        /// <see langword="Exception"/> to consider inner
        /// the created <see langword="Exception"/>.
        /// </param>
        public static MsiDownloaderException Create_InvalidApplicationParametersEncoding(Exception inner)
        {
            string id = MsiDownloaderExceptionConstants.InvalidApplicationParametersEncoding_Id;
            string cause = MsiDownloaderExceptionConstants.InvalidApplicationParametersEncoding_Cause;
            string toDo = MsiDownloaderExceptionConstants.InvalidApplicationParametersEncoding_ToDo;

            return new MsiDownloaderException(id, cause, toDo, inner);
        }

        #endregion

        #region MsiInstallerServiceNotAvailable

        /// <summary>
        /// Initializes a new instance of the
        /// <see cref="MsiDownloaderException"/> class.
        /// </summary>
        /// <remarks>
        /// Assigns the following data to the thrown exception.
        /// <para>Id: {TopLevelId}.KIT00006</para>
        /// <para>Cause: The MsiInstaller Service is not available.</para>
        /// <para>ToDo: Please install the MsiInstaller Service.</para>
        /// </remarks>
        [ExcludeFromCodeCoverage]
        public static MsiDownloaderException Create_MsiInstallerServiceNotAvailable()
        {
            return Create_MsiInstallerServiceNotAvailable(null);
        }

        /// <summary>
        /// Initializes a new instance of the
        /// <see cref="MsiDownloaderException"/> class.
        /// </summary>
        /// <remarks>
        /// Assigns the following data to the thrown exception.
        /// <para>Id: {TopLevelId}.KIT00006</para>
        /// <para>Cause: The MsiInstaller Service is not available.</para>
        /// <para>ToDo: Please install the MsiInstaller Service.</para>
        /// </remarks>
        /// <param name="inner">
        /// <see langword="Exception"/> to consider inner
        /// the created <see langword="Exception"/>.
        /// </param>
        public static MsiDownloaderException Create_MsiInstallerServiceNotAvailable(Exception inner)
        {
            string id = MsiDownloaderExceptionConstants.MsiInstallerServiceNotAvailable_Id;
            string cause = MsiDownloaderExceptionConstants.MsiInstallerServiceNotAvailable_Cause;
            string toDo = MsiDownloaderExceptionConstants.MsiInstallerServiceNotAvailable_ToDo;

            return new MsiDownloaderException(id, cause, toDo, inner);
        }

        #endregion

        #region MsiInstallerServiceCannotHaveDependencies

        /// <summary>
        /// Initializes a new instance of the
        /// <see cref="MsiDownloaderException"/> class.
        /// </summary>
        /// <remarks>
        /// Assigns the following data to the thrown exception.
        /// <para>Id: {TopLevelId}.KIT00007</para>
        /// <para>Cause: Cannot start the MsiInstaller service.</para>
        /// <para>ToDo: Please contact your consultant.</para>
        /// </remarks>
        [ExcludeFromCodeCoverage]
        public static MsiDownloaderException Create_MsiInstallerServiceCannotHaveDependencies()
        {
            return Create_MsiInstallerServiceCannotHaveDependencies(null);
        }

        /// <summary>
        /// Initializes a new instance of the
        /// <see cref="MsiDownloaderException"/> class.
        /// </summary>
        /// <remarks>
        /// Assigns the following data to the thrown exception.
        /// <para>Id: {TopLevelId}.KIT00007</para>
        /// <para>Cause: Cannot start the MsiInstaller service.</para>
        /// <para>ToDo: Please contact your consultant.</para>
        /// </remarks>
        /// <param name="inner">
        /// <see langword="Exception"/> to consider inner
        /// the created <see langword="Exception"/>.
        /// </param>
        public static MsiDownloaderException Create_MsiInstallerServiceCannotHaveDependencies(Exception inner)
        {
            string id = MsiDownloaderExceptionConstants.MsiInstallerServiceCannotHaveDependencies_Id;
            string cause = MsiDownloaderExceptionConstants.MsiInstallerServiceCannotHaveDependencies_Cause;
            string toDo = MsiDownloaderExceptionConstants.MsiInstallerServiceCannotHaveDependencies_ToDo;

            return new MsiDownloaderException(id, cause, toDo, inner);
        }

        #endregion

        #region MsiInstallerServiceNotResponding

        /// <summary>
        /// Initializes a new instance of the
        /// <see cref="MsiDownloaderException"/> class.
        /// </summary>
        /// <remarks>
        /// Assigns the following data to the thrown exception.
        /// <para>Id: {TopLevelId}.KIT00008</para>
        /// <para>Cause: The MsiInstaller Service is taking too long to respond.</para>
        /// <para>ToDo: Please check the service manager or restart this application.</para>
        /// </remarks>
        [ExcludeFromCodeCoverage]
        public static MsiDownloaderException Create_MsiInstallerServiceNotResponding()
        {
            return Create_MsiInstallerServiceNotResponding(null);
        }

        /// <summary>
        /// Initializes a new instance of the
        /// <see cref="MsiDownloaderException"/> class.
        /// </summary>
        /// <remarks>
        /// Assigns the following data to the thrown exception.
        /// <para>Id: {TopLevelId}.KIT00008</para>
        /// <para>Cause: The MsiInstaller Service is taking too long to respond.</para>
        /// <para>ToDo: Please check the service manager or restart this application.</para>
        /// </remarks>
        /// <param name="inner">
        /// <see langword="Exception"/> to consider inner
        /// the created <see langword="Exception"/>.
        /// </param>
        public static MsiDownloaderException Create_MsiInstallerServiceNotResponding(Exception inner)
        {
            string id = MsiDownloaderExceptionConstants.MsiInstallerServiceNotResponding_Id;
            string cause = MsiDownloaderExceptionConstants.MsiInstallerServiceNotResponding_Cause;
            string toDo = MsiDownloaderExceptionConstants.MsiInstallerServiceNotResponding_ToDo;

            return new MsiDownloaderException(id, cause, toDo, inner);
        }

        #endregion
    }

	/// <summary>
    /// Defines the exception constants for the MsiDownloaderException component.
	/// </summary>
	/// <remarks>
	/// This class is used to add <see cref="FrameworkIdentity"/> to exceptions.
	/// <para/>
    /// The <see cref="FrameworkIdentity.TopLevelId"/> is <c>KIT</c>,
    /// the exceptions of the MsiDownloaderException component start at <c>00001</c>.
	/// </remarks>
    public static class MsiDownloaderExceptionConstants
    {
        #region InvalidHost

        /// <summary>
        /// ID for the InvalidHost exception.
		/// </summary>
        public static string InvalidHost_Id
        {
            get
            {
                return "KIT00001";
            }
        }

        /// <summary>
        /// Gets the cause message for the InvalidHost exception.
        /// </summary>
        /// <param name="arg0">Argument for message at position 0.</param>
        public static string GetInvalidHost_Cause(object arg0)
        {
            return string.Format(CultureInfo.CurrentCulture, ExceptionResources.MsiDownloader.InvalidHost_Cause, arg0);
        }

        /// <summary>
        /// Gets the ToDo message for the InvalidHost exception.
        /// </summary>
        public static string InvalidHost_ToDo
        {
            get
            {
                return ExceptionResources.MsiDownloader.InvalidHost_ToDo;
            }
        }

        #endregion

        #region InvalidApplicationPath

        /// <summary>
        /// ID for the InvalidApplicationPath exception.
		/// </summary>
        public static string InvalidApplicationPath_Id
        {
            get
            {
                return "KIT00002";
            }
        }

        /// <summary>
        /// Gets the cause message for the InvalidApplicationPath exception.
        /// </summary>
        /// <param name="arg0">Argument for message at position 0.</param>
        public static string GetInvalidApplicationPath_Cause(object arg0)
        {
            return string.Format(CultureInfo.CurrentCulture, ExceptionResources.MsiDownloader.InvalidApplicationPath_Cause, arg0);
        }

        /// <summary>
        /// Gets the ToDo message for the InvalidApplicationPath exception.
        /// </summary>
        public static string InvalidApplicationPath_ToDo
        {
            get
            {
                return ExceptionResources.MsiDownloader.InvalidApplicationPath_ToDo;
            }
        }

        #endregion

        #region InstallationError

        /// <summary>
        /// ID for the InstallationError exception.
		/// </summary>
        public static string InstallationError_Id
        {
            get
            {
                return "KIT00003";
            }
        }

        /// <summary>
        /// Gets the cause message for the InstallationError exception.
        /// </summary>
        public static string InstallationError_Cause
        {
            get
            {
                return ExceptionResources.MsiDownloader.InstallationError_Cause;
            }
        }

        /// <summary>
        /// Gets the ToDo message for the InstallationError exception.
        /// </summary>
        public static string InstallationError_ToDo
        {
            get
            {
                return ExceptionResources.MsiDownloader.InstallationError_ToDo;
            }
        }

        #endregion

        #region InvalidAuthenticationInfo

        /// <summary>
        /// ID for the InvalidAuthenticationInfo exception.
		/// </summary>
        public static string InvalidAuthenticationInfo_Id
        {
            get
            {
                return "KIT00004";
            }
        }

        /// <summary>
        /// Gets the cause message for the InvalidAuthenticationInfo exception.
        /// </summary>
        public static string InvalidAuthenticationInfo_Cause
        {
            get
            {
                return ExceptionResources.MsiDownloader.InvalidAuthenticationInfo_Cause;
            }
        }

        /// <summary>
        /// Gets the ToDo message for the InvalidAuthenticationInfo exception.
        /// </summary>
        public static string InvalidAuthenticationInfo_ToDo
        {
            get
            {
                return ExceptionResources.MsiDownloader.InvalidAuthenticationInfo_ToDo;
            }
        }

        #endregion

        #region InvalidApplicationParametersEncoding

        /// <summary>
        /// ID for the InvalidApplicationParametersEncoding exception.
		/// </summary>
        public static string InvalidApplicationParametersEncoding_Id
        {
            get
            {
                return "KIT00005";
            }
        }

        /// <summary>
        /// Gets the cause message for the InvalidApplicationParametersEncoding exception.
        /// </summary>
        public static string InvalidApplicationParametersEncoding_Cause
        {
            get
            {
                return ExceptionResources.MsiDownloader.InvalidApplicationParametersEncoding_Cause;
            }
        }

        /// <summary>
        /// Gets the ToDo message for the InvalidApplicationParametersEncoding exception.
        /// </summary>
        public static string InvalidApplicationParametersEncoding_ToDo
        {
            get
            {
                return ExceptionResources.MsiDownloader.InvalidApplicationParametersEncoding_ToDo;
            }
        }

        #endregion

        #region MsiInstallerServiceNotAvailable

        /// <summary>
        /// ID for the MsiInstallerServiceNotAvailable exception.
		/// </summary>
        public static string MsiInstallerServiceNotAvailable_Id
        {
            get
            {
                return "KIT00006";
            }
        }

        /// <summary>
        /// Gets the cause message for the MsiInstallerServiceNotAvailable exception.
        /// </summary>
        public static string MsiInstallerServiceNotAvailable_Cause
        {
            get
            {
                return ExceptionResources.MsiDownloader.MsiInstallerServiceNotAvailable_Cause;
            }
        }

        /// <summary>
        /// Gets the ToDo message for the MsiInstallerServiceNotAvailable exception.
        /// </summary>
        public static string MsiInstallerServiceNotAvailable_ToDo
        {
            get
            {
                return ExceptionResources.MsiDownloader.MsiInstallerServiceNotAvailable_ToDo;
            }
        }

        #endregion

        #region MsiInstallerServiceCannotHaveDependencies

        /// <summary>
        /// ID for the MsiInstallerServiceCannotHaveDependencies exception.
		/// </summary>
        public static string MsiInstallerServiceCannotHaveDependencies_Id
        {
            get
            {
                return "KIT00007";
            }
        }

        /// <summary>
        /// Gets the cause message for the MsiInstallerServiceCannotHaveDependencies exception.
        /// </summary>
        public static string MsiInstallerServiceCannotHaveDependencies_Cause
        {
            get
            {
                return ExceptionResources.MsiDownloader.MsiInstallerServiceCannotHaveDependencies_Cause;
            }
        }

        /// <summary>
        /// Gets the ToDo message for the MsiInstallerServiceCannotHaveDependencies exception.
        /// </summary>
        public static string MsiInstallerServiceCannotHaveDependencies_ToDo
        {
            get
            {
                return ExceptionResources.MsiDownloader.MsiInstallerServiceCannotHaveDependencies_ToDo;
            }
        }

        #endregion

        #region MsiInstallerServiceNotResponding

        /// <summary>
        /// ID for the MsiInstallerServiceNotResponding exception.
		/// </summary>
        public static string MsiInstallerServiceNotResponding_Id
        {
            get
            {
                return "KIT00008";
            }
        }

        /// <summary>
        /// Gets the cause message for the MsiInstallerServiceNotResponding exception.
        /// </summary>
        public static string MsiInstallerServiceNotResponding_Cause
        {
            get
            {
                return ExceptionResources.MsiDownloader.MsiInstallerServiceNotResponding_Cause;
            }
        }

        /// <summary>
        /// Gets the ToDo message for the MsiInstallerServiceNotResponding exception.
        /// </summary>
        public static string MsiInstallerServiceNotResponding_ToDo
        {
            get
            {
                return ExceptionResources.MsiDownloader.MsiInstallerServiceNotResponding_ToDo;
            }
        }

        #endregion
    }
}
