using System.Diagnostics.CodeAnalysis;
using System.Globalization;

namespace Ixriren.MsiDownloader
{
    /// <summary>
    /// Defines the message
    /// constants for the MsiDownloader component.
    /// </summary>
    /// <remarks>
    /// This class defines message constants used in trace
    /// trace output etc. Constants in all languages are
    /// included, so the component will produce identical
    /// trace output regardless of the UI language.
    /// <para/>
    /// The messages' <c>ID</c> consists of the message's
    /// class <c>FullName</c> + <c>MessageSeverity</c>
    /// + the message <c>Name</c>.<br></br>
    /// This guarantees uniqueness across all components.
    /// <para/>
    /// Each message has two properties:<br></br>
    /// The propertyname is usually
    /// the same as the value, including the <c>ID</c>.
    /// The <c>ID</c> property name does not follow
    /// the convention with the parameters and is simply
    /// the constant name with <c>_Id</c> appended.
    /// Using either of these should give the same result.
    /// </remarks>
    [ExcludeFromCodeCoverage]
    internal static class MsiDownloaderMessageConstants
    {
        #region AlreadyInstalled

        /// <summary>
        /// The ID of the <see cref="AlreadyInstalled"/> message.
        /// </summary>
        /// <remarks>
        /// The message with this ID has this content.
        /// <para/>
        /// <c>{0} is already installed. Do you want to continue?</c>
        /// </remarks>
        public static string AlreadyInstalled_Id
        {
            get
            {
                // Every ID is the bare message name, the same as its property name, and is a fixed
                // literal that never varies with the UI language.
                return @"AlreadyInstalled";
            }
        }

        /// <summary>
        /// {0} is already installed. Do you want to continue?
        /// </summary>
        public static string AlreadyInstalled
        {
            get
            {
                // Unlike the ID, the text comes from MsiDownloaderMessage. It takes no arguments.
                return MsiDownloaderMessage.AlreadyInstalled;
            }
        }

        #endregion

        #region AutomaticExecution

        /// <summary>
        /// The ID of the <see cref="AutomaticExecution"/> message.
        /// </summary>
        /// <remarks>
        /// The message with this ID has this content.
        /// <para/>
        /// <c>The install will be starting automatically in 5 seconds.</c>
        /// </remarks>
        public static string AutomaticExecution_Id
        {
            get
            {
                return @"AutomaticExecution";
            }
        }

        /// <summary>
        /// The install will be starting automatically in 5 seconds.
        /// </summary>
        public static string AutomaticExecution
        {
            get
            {
                // The number of seconds is part of the text itself, not a format argument.
                return MsiDownloaderMessage.AutomaticExecution;
            }
        }

        #endregion

        #region CertificateChaining

        /// <summary>
        /// The ID of the <see cref="CertificateChaining"/> message.
        /// </summary>
        /// <remarks>
        /// The message with this ID has this content.
        /// <para/>
        /// <c>The certificate chain could not be established.</c>
        /// </remarks>
        public static string CertificateChaining_Id
        {
            get
            {
                // Only the ID is a literal. The text below is looked up each time the property is
                // read.
                return @"CertificateChaining";
            }
        }

        /// <summary>
        /// The certificate chain could not be established.
        /// </summary>
        public static string CertificateChaining
        {
            get
            {
                return MsiDownloaderMessage.CertificateChaining;
            }
        }

        #endregion

        #region CertificateContinue

        /// <summary>
        /// The ID of the <see cref="CertificateContinue"/> message.
        /// </summary>
        /// <remarks>
        /// The message with this ID has this content.
        /// <para/>
        /// <c>Do you want to proceed in initializing the connection with the being validation of SSL Certificate (Not recommanded) ?.</c>
        /// </remarks>
        public static string CertificateContinue_Id
        {
            get
            {
                return @"CertificateContinue";
            }
        }

        /// <summary>
        /// Do you want to proceed in initializing the connection with the being validation of SSL Certificate (Not recommanded)?
        /// </summary>
        public static string CertificateContinue
        {
            get
            {
                // The text is returned as-is. Nothing is formatted into it.
                return MsiDownloaderMessage.CertificateContinue;
            }
        }

        #endregion

        #region CertificateError

        /// <summary>
        /// The ID of the <see cref="CertificateError"/> message.
        /// </summary>
        /// <remarks>
        /// The message with this ID has this content.
        /// <para/>
        /// <c>{0}\r\n</c>
        /// </remarks>
        public static string CertificateError_Id
        {
            get
            {
                // This message has no plain text property, only the formatting method below.
                return @"CertificateError";
            }
        }

        /// <summary>
        /// Gets the message for the <see cref="CertificateError"/> message.
        /// </summary>
        /// <param name="arg0">Argument for message at position 0.</param>
        public static string GetCertificateError(object arg0)
        {
            // Per the remarks, the text is "{0}\r\n", so each result ends with its own line break
            // and results can be concatenated line by line. A null arg0 formats as an empty
            // string, which leaves just the line break.
            return string.Format(CultureInfo.CurrentCulture, MsiDownloaderMessage.CertificateError, arg0);
        }

        #endregion

        #region CertificateInvalid

        /// <summary>
        /// The ID of the <see cref="CertificateInvalid"/> message.
        /// </summary>
        /// <remarks>
        /// The message with this ID has this content.
        /// <para/>
        /// <c>=> {0}\r\n</c>
        /// </remarks>
        public static string CertificateInvalid_Id
        {
            get
            {
                // This ID pairs with the formatting method below, not with a property.
                return @"CertificateInvalid";
            }
        }

        /// <summary>
        /// Gets the message for the <see cref="CertificateInvalid"/> message.
        /// </summary>
        /// <param name="arg0">Argument for message at position 0.</param>
        public static string GetCertificateInvalid(object arg0)
        {
            // For example, GetCertificateInvalid("x") gives "=> x" followed by CR LF, so this
            // message appends cleanly after CertificateError.
            return string.Format(CultureInfo.CurrentCulture, MsiDownloaderMessage.CertificateInvalid, arg0);
        }

        #endregion

        #region CertificateName

        /// <summary>
        /// The ID of the <see cref="CertificateName"/> message.
        /// </summary>
        /// <remarks>
        /// The message with this ID has this content.
        /// <para/>
        /// <c>=> Certificate name : {0}</c>
        /// </remarks>
        public static string CertificateName_Id
        {
            get
            {
                return @"CertificateName";
            }
        }

        /// <summary>
        /// Gets the message for the <see cref="CertificateName"/> message.
        /// </summary>
        /// <param name="arg0">Argument for message at position 0.</param>
        public static string GetCertificateName(object arg0)
        {
            // For example, GetCertificateName("host") gives "=> Certificate name : host". Unlike
            // CertificateInvalid, it adds no line break.
            return string.Format(CultureInfo.CurrentCulture, MsiDownloaderMessage.CertificateName, arg0);
        }

        #endregion

        #region CertificateNameMismatch

        /// <summary>
        /// The ID of the <see cref="CertificateNameMismatch"/> message.
        /// </summary>
        /// <remarks>
        /// The message with this ID has this content.
        /// <para/>
        /// <c>The target name is incompatible with the certificate general name {0}.</c>
        /// </remarks>
        public static string CertificateNameMismatch_Id
        {
            get
            {
                return @"CertificateNameMismatch";
            }
        }

        /// <summary>
        /// Gets the message for the <see cref="CertificateNameMismatch"/> message.
        /// </summary>
        /// <param name="arg0">Argument for message at position 0.</param>
        public static string GetCertificateNameMismatch(object arg0)
        {
            // arg0 fills the certificate's general name into the text.
            return string.Format(CultureInfo.CurrentCulture, MsiDownloaderMessage.CertificateNameMismatch, arg0);
        }

        #endregion

        #region CertificateNotAvailable

        /// <summary>
        /// The ID of the <see cref="CertificateNotAvailable"/> message.
        /// </summary>
        /// <remarks>
        /// The message with this ID has this content.
        /// <para/>
        /// <c>No certificate was possible.</c>
        /// </remarks>
        public static string CertificateNotAvailable_Id
        {
            get
            {
                return @"CertificateNotAvailable";
            }
        }

        /// <summary>
        /// No certificate was possible.
        /// </summary>
        public static string CertificateNotAvailable
        {
            get
            {
                // This is plain text with no placeholder.
                return MsiDownloaderMessage.CertificateNotAvailable;
            }
        }

        #endregion

        #region DebugMode

        /// <summary>
        /// The ID of the <see cref="DebugMode"/> message.
        /// </summary>
        /// <remarks>
        /// The message with this ID has this content.
        /// <para/>
        /// <c>The application is in debug mode, installation is disabled.</c>
        /// </remarks>
        public static string DebugMode_Id
        {
            get
            {
                return @"DebugMode";
            }
        }

        /// <summary>
        /// The application is in debug mode, installation is disabled.
        /// </summary>
        public static string DebugMode
        {
            get
            {
                // This is plain text with no placeholder.
                return MsiDownloaderMessage.DebugMode;
            }
        }

        #endregion

        #region Download

        /// <summary>
        /// The ID of the <see cref="Download"/> message.
        /// </summary>
        /// <remarks>
        /// The message with this ID has this content.
        /// <para/>
        /// <c>Downloading package(s)...</c>
        /// </remarks>
        public static string Download_Id
        {
            get
            {
                return @"Download";
            }
        }

        /// <summary>
        /// Downloading package(s)...
        /// </summary>
        public static string Download
        {
            get
            {
                // This is plain text with no placeholder.
                return MsiDownloaderMessage.Download;
            }
        }

        #endregion

        #region DownloadDirectory

        /// <summary>
        /// The ID of the <see cref="DownloadDirectory"/> message.
        /// </summary>
        /// <remarks>
        /// The message with this ID has this content.
        /// <para/>
        /// <c>=> Directory : {0}</c>
        /// </remarks>
        public static string DownloadDirectory_Id
        {
            get
            {
                return @"DownloadDirectory";
            }
        }

        /// <summary>
        /// Gets the message for the <see cref="DownloadDirectory"/> message.
        /// </summary>
        /// <param name="arg0">Argument for message at position 0.</param>
        public static string GetDownloadDirectory(object arg0)
        {
            // For example, GetDownloadDirectory("C:\\Temp") gives "=> Directory : C:\Temp" under
            // any culture, because a string argument is not culture-formatted.
            return string.Format(CultureInfo.CurrentCulture, MsiDownloaderMessage.DownloadDirectory, arg0);
        }

        #endregion

        #region DownloadingMsi

        /// <summary>
        /// The ID of the <see cref="DownloadingMsi"/> message.
        /// </summary>
        /// <remarks>
        /// The message with this ID has this content.
        /// <para/>
        /// <c>{0} : Downloading product. Current size is {1}</c>
        /// </remarks>
        public static string DownloadingMsi_Id
        {
            get
            {
                return @"DownloadingMsi";
            }
        }

        /// <summary>
        /// Gets the message for the <see cref="DownloadingMsi"/> message.
        /// </summary>
        /// <param name="arg0">Argument for message at position 0.</param>
        /// <param name="arg1">Argument for message at position 1.</param>
        public static string GetDownloadingMsi(object arg0, object arg1)
        {
            // arg0 is the product and arg1 the current size. Both must be passed, because the text
            // uses {0} and {1}. If arg1 is a number, it is formatted with CurrentCulture.
            return string.Format(CultureInfo.CurrentCulture, MsiDownloaderMessage.DownloadingMsi, arg0, arg1);
        }

        #endregion

        #region ExecutableNotFound

        /// <summary>
        /// The ID of the <see cref="ExecutableNotFound"/> message.
        /// </summary>
        /// <remarks>
        /// The message with this ID has this content.
        /// <para/>
        /// <c>Error when launch {0}(not found).</c>
        /// </remarks>
        public static string ExecutableNotFound_Id
        {
            get
            {
                return @"ExecutableNotFound";
            }
        }

        /// <summary>
        /// Gets the message for the <see cref="ExecutableNotFound"/> message.
        /// </summary>
        /// <param name="arg0">Argument for message at position 0.</param>
        public static string GetExecutableNotFound(object arg0)
        {
            // arg0 fills the executable name in the text. For example,
            // GetExecutableNotFound("a.exe") gives "Error when launch a.exe(not found).".
            return string.Format(CultureInfo.CurrentCulture, MsiDownloaderMessage.ExecutableNotFound, arg0);
        }

        #endregion

        #region ExecutionWarning

        /// <summary>
        /// The ID of the <see cref="ExecutionWarning"/> message.
        /// </summary>
        /// <remarks>
        /// The message with this ID has this content.
        /// <para/>
        /// <c>Warning when starting {0} process</c>
        /// </remarks>
        public static string ExecutionWarning_Id
        {
            get
            {
                return @"ExecutionWarning";
            }
        }

        /// <summary>
        /// Gets the message for the <see cref="ExecutionWarning"/> message.
        /// </summary>
        /// <param name="arg0">Argument for message at position 0.</param>
        public static string GetExecutionWarning(object arg0)
        {
            // arg0 fills the process name in the text.
            return string.Format(CultureInfo.CurrentCulture, MsiDownloaderMessage.ExecutionWarning, arg0);
        }

        #endregion

        #region ExeName

        /// <summary>
        /// The ID of the <see cref="ExeName"/> message.
        /// </summary>
        /// <remarks>
        /// The message with this ID has this content.
        /// <para/>
        /// <c>=> Executable name : {0}</c>
        /// </remarks>
        public static string ExeName_Id
        {
            get
            {
                return @"ExeName";
            }
        }

        /// <summary>
        /// Gets the message for the <see cref="ExeName"/> message.
        /// </summary>
        /// <param name="arg0">Argument for message at position 0.</param>
        public static string GetExeName(object arg0)
        {
            // This message follows the same "=> ... : {0}" pattern as the other detail lines.
            return string.Format(CultureInfo.CurrentCulture, MsiDownloaderMessage.ExeName, arg0);
        }

        #endregion

        #region ProductConfiguration

        /// <summary>
        /// The ID of the <see cref="ProductConfiguration"/> message.
        /// </summary>
        /// <remarks>
        /// The message with this ID has this content.
        /// <para/>
        /// <c>Product configuration(s)</c>
        /// </remarks>
        public static string ProductConfiguration_Id
        {
            get
            {
                return @"ProductConfiguration";
            }
        }

        /// <summary>
        /// Product configuration(s)
        /// </summary>
        public static string ProductConfiguration
        {
            get
            {
                // The download code passes this text as the progress label for configuration
                // downloads.
                return MsiDownloaderMessage.ProductConfiguration;
            }
        }

        #endregion

        #region GetInstallInfo

        /// <summary>
        /// The ID of the <see cref="GetInstallInfo"/> message.
        /// </summary>
        /// <remarks>
        /// The message with this ID has this content.
        /// <para/>
        /// <c>Getting installation server informations...</c>
        /// </remarks>
        public static string GetInstallInfo_Id
        {
            get
            {
                return @"GetInstallInfo";
            }
        }

        /// <summary>
        /// Getting installation server informations...
        /// </summary>
        public static string GetInstallInfo
        {
            get
            {
                // This is plain text with no placeholder.
                return MsiDownloaderMessage.GetInstallInfo;
            }
        }

        #endregion

        #region Installation

        /// <summary>
        /// The ID of the <see cref="Installation"/> message.
        /// </summary>
        /// <remarks>
        /// The message with this ID has this content.
        /// <para/>
        /// <c>Installation</c>
        /// </remarks>
        public static string Installation_Id
        {
            get
            {
                return @"Installation";
            }
        }

        /// <summary>
        /// Installation
        /// </summary>
        public static string Installation
        {
            get
            {
                // This is plain text with no placeholder.
                return MsiDownloaderMessage.Installation;
            }
        }

        #endregion

        #region InstallationInitialize

        /// <summary>
        /// The ID of the <see cref="InstallationInitialize"/> message.
        /// </summary>
        /// <remarks>
        /// The message with this ID has this content.
        /// <para/>
        /// <c>Initialize components installer</c>
        /// </remarks>
        public static string InstallationInitialize_Id
        {
            get
            {
                return @"InstallationInitialize";
            }
        }

        /// <summary>
        /// Initialize components installer
        /// </summary>
        public static string InstallationInitialize
        {
            get
            {
                // This is plain text with no placeholder.
                return MsiDownloaderMessage.InstallationInitialize;
            }
        }

        #endregion

        #region InstallationInstallProduct

        /// <summary>
        /// The ID of the <see cref="InstallationInstallProduct"/> message.
        /// </summary>
        /// <remarks>
        /// The message with this ID has this content.
        /// <para/>
        /// <c>Install {0}</c>
        /// </remarks>
        public static string InstallationInstallProduct_Id
        {
            get
            {
                return @"InstallationInstallProduct";
            }
        }

        /// <summary>
        /// Gets the message for the <see cref="InstallationInstallProduct"/> message.
        /// </summary>
        /// <param name="arg0">Argument for message at position 0.</param>
        public static string GetInstallationInstallProduct(object arg0)
        {
            // For example, GetInstallationInstallProduct("P") gives "Install P".
            return string.Format(CultureInfo.CurrentCulture, MsiDownloaderMessage.InstallationInstallProduct, arg0);
        }

        #endregion

        #region InvalidArguments

        /// <summary>
        /// The ID of the <see cref="InvalidArguments"/> message.
        /// </summary>
        /// <remarks>
        /// The message with this ID has this content.
        /// <para/>
        /// <c>The application does not support its execution from the command line.</c>
        /// </remarks>
        public static string InvalidArguments_Id
        {
            get
            {
                return @"InvalidArguments";
            }
        }

        /// <summary>
        /// The application does not support its execution from the command line.
        /// </summary>
        public static string InvalidArguments
        {
            get
            {
                // This is plain text with no placeholder.
                return MsiDownloaderMessage.InvalidArguments;
            }
        }

        #endregion

        #region LaunchingInstaller

        /// <summary>
        /// The ID of the <see cref="LaunchingInstaller"/> message.
        /// </summary>
        /// <remarks>
        /// The message with this ID has this content.
        /// <para/>
        /// <c>Launch Windows Installer synchronous installation</c>
        /// </remarks>
        public static string LaunchingInstaller_Id
        {
            get
            {
                return @"LaunchingInstaller";
            }
        }

        /// <summary>
        /// Launch Windows Installer synchronous installation
        /// </summary>
        public static string LaunchingInstaller
        {
            get
            {
                // This is plain text with no placeholder.
                return MsiDownloaderMessage.LaunchingInstaller;
            }
        }

        #endregion

        #region LocatingExecutable

        /// <summary>
        /// The ID of the <see cref="LocatingExecutable"/> message.
        /// </summary>
        /// <remarks>
        /// The message with this ID has this content.
        /// <para/>
        /// <c>Locating executable...</c>
        /// </remarks>
        public static string LocatingExecutable_Id
        {
            get
            {
                return @"LocatingExecutable";
            }
        }

        /// <summary>
        /// Locating executable...
        /// </summary>
        public static string LocatingExecutable
        {
            get
            {
                // This is plain text with no placeholder.
                return MsiDownloaderMessage.LocatingExecutable;
            }
        }

        #endregion

        #region MegaByte

        /// <summary>
        /// The ID of the <see cref="MegaByte"/> message.
        /// </summary>
        /// <remarks>
        /// The message with this ID has this content.
        /// <para/>
        /// <c>{0} MB</c>
        /// </remarks>
        public static string MegaByte_Id
        {
            get
            {
                return @"MegaByte";
            }
        }

        /// <summary>
        /// Gets the message for the <see cref="MegaByte"/> message.
        /// </summary>
        /// <param name="arg0">Argument for message at position 0.</param>
        public static string GetMegaByte(object arg0)
        {
            // CurrentCulture decides the decimal separator. With the remarks' text, 1.5 gives "1.5
            // MB" under an English culture and "1,5 MB" under a French one.
            return string.Format(CultureInfo.CurrentCulture, MsiDownloaderMessage.MegaByte, arg0);
        }

        #endregion

        #region MsiInstaller

        /// <summary>
        /// The ID of the <see cref="MsiInstaller"/> message.
        /// </summary>
        /// <remarks>
        /// The message with this ID has this content.
        /// <para/>
        /// <c>MSI Installer</c>
        /// </remarks>
        public static string MsiInstaller_Id
        {
            get
            {
                return @"MsiInstaller";
            }
        }

        /// <summary>
        /// MSI Installer
        /// </summary>
        public static string MsiInstaller
        {
            get
            {
                // The download code passes this text as the progress label when downloading the
                // setup package.
                return MsiDownloaderMessage.MsiInstaller;
            }
        }

        #endregion

        #region MsiInstallerArguments

        /// <summary>
        /// The ID of the <see cref="MsiInstallerArguments"/> message.
        /// </summary>
        /// <remarks>
        /// The message with this ID has this content.
        /// <para/>
        /// <c> => MSI Installer Arguments : {0}</c>
        /// </remarks>
        public static string MsiInstallerArguments_Id
        {
            get
            {
                return @"MsiInstallerArguments";
            }
        }

        /// <summary>
        /// Gets the message for the <see cref="MsiInstallerArguments"/> message.
        /// </summary>
        /// <param name="arg0">Argument for message at position 0.</param>
        public static string GetMsiInstallerArguments(object arg0)
        {
            // The text begins with a space before "=>", unlike the other detail lines. Trimming
            // that space changes the trace layout.
            return string.Format(CultureInfo.CurrentCulture, MsiDownloaderMessage.MsiInstallerArguments, arg0);
        }

        #endregion

        #region PasswordDecryptFailure

        /// <summary>
        /// The ID of the <see cref="PasswordDecryptFailure"/> message.
        /// </summary>
        /// <remarks>
        /// The message with this ID has this content.
        /// <para/>
        /// <c>The password could not be decrypted for the account {0}</c>
        /// </remarks>
        public static string PasswordDecryptFailure_Id
        {
            get
            {
                return @"PasswordDecryptFailure";
            }
        }

        /// <summary>
        /// Gets the message for the <see cref="PasswordDecryptFailure"/> message.
        /// </summary>
        /// <param name="arg0">Argument for message at position 0.</param>
        public static string GetPasswordDecryptFailure(object arg0)
        {
            // arg0 is the account name. It is placed into the text as given.
            return string.Format(CultureInfo.CurrentCulture, MsiDownloaderMessage.PasswordDecryptFailure, arg0);
        }

        #endregion

        #region ProductsFile

        /// <summary>
        /// The ID of the <see cref="ProductsFile"/> message.
        /// </summary>
        /// <remarks>
        /// The message with this ID has this content.
        /// <para/>
        /// <c> => Products file : {0}</c>
        /// </remarks>
        public static string ProductsFile_Id
        {
            get
            {
                return @"ProductsFile";
            }
        }

        /// <summary>
        /// Gets the message for the <see cref="ProductsFile"/> message.
        /// </summary>
        /// <param name="arg0">Argument for message at position 0.</param>
        public static string GetProductsFile(object arg0)
        {
            // The text begins with a space before "=>", so it lines up with the other argument
            // lines.
            return string.Format(CultureInfo.CurrentCulture, MsiDownloaderMessage.ProductsFile, arg0);
        }

        #endregion

        #region ProductsToInstall

        /// <summary>
        /// The ID of the <see cref="ProductsToInstall"/> message.
        /// </summary>
        /// <remarks>
        /// The message with this ID has this content.
        /// <para/>
        /// <c>{0} product(s) available to install</c>
        /// </remarks>
        public static string ProductsToInstall_Id
        {
            get
            {
                return @"ProductsToInstall";
            }
        }

        /// <summary>
        /// Gets the message for the <see cref="ProductsToInstall"/> message.
        /// </summary>
        /// <param name="arg0">Argument for message at position 0.</param>
        public static string GetProductsToInstall(object arg0)
        {
            // For example, GetProductsToInstall(3) gives "3 product(s) available to install". Zero
            // is formatted the same way, giving "0 product(s)...".
            return string.Format(CultureInfo.CurrentCulture, MsiDownloaderMessage.ProductsToInstall, arg0);
        }

        #endregion

        #region ProxyFor

        /// <summary>
        /// The ID of the <see cref="ProxyFor"/> message.
        /// </summary>
        /// <remarks>
        /// The message with this ID has this content.
        /// <para/>
        /// <c> => Proxy : {0}</c>
        /// </remarks>
        public static string ProxyFor_Id
        {
            get
            {
                return @"ProxyFor";
            }
        }

        /// <summary>
        /// Gets the message for the <see cref="ProxyFor"/> message.
        /// </summary>
        /// <param name="arg0">Argument for message at position 0.</param>
        public static string GetProxyFor(object arg0)
        {
            // The text begins with a space before "=>". arg0 fills in the proxy.
            return string.Format(CultureInfo.CurrentCulture, MsiDownloaderMessage.ProxyFor, arg0);
        }

        #endregion

        #region ReportError

        /// <summary>
        /// The ID of the <see cref="ReportError"/> message.
        /// </summary>
        /// <remarks>
        /// The message with this ID has this content.
        /// <para/>
        /// <c>An error occurred</c>
        /// </remarks>
        public static string ReportError_Id
        {
            get
            {
                return @"ReportError";
            }
        }

        /// <summary>
        /// An error occurred
        /// </summary>
        public static string ReportError
        {
            get
            {
                // This is plain text with no placeholder.
                return MsiDownloaderMessage.ReportError;
            }
        }

        #endregion

        #region ReportWarning

        /// <summary>
        /// The ID of the <see cref="ReportWarning"/> message.
        /// </summary>
        /// <remarks>
        /// The message with this ID has this content.
        /// <para/>
        /// <c>An warning occurred</c>
        /// </remarks>
        public static string ReportWarning_Id
        {
            get
            {
                return @"ReportWarning";
            }
        }

        /// <summary>
        /// An warning occurred
        /// </summary>
        public static string ReportWarning
        {
            get
            {
                // This is plain text with no placeholder.
                return MsiDownloaderMessage.ReportWarning;
            }
        }

        #endregion

        #region StartingExecutable

        /// <summary>
        /// The ID of the <see cref="StartingExecutable"/> message.
        /// </summary>
        /// <remarks>
        /// The message with this ID has this content.
        /// <para/>
        /// <c>Starting executable...</c>
        /// </remarks>
        public static string StartingExecutable_Id
        {
            get
            {
                return @"StartingExecutable";
            }
        }

        /// <summary>
        /// Starting executable...
        /// </summary>
        public static string StartingExecutable
        {
            get
            {
                // This is plain text with no placeholder.
                return MsiDownloaderMessage.StartingExecutable;
            }
        }

        #endregion

        #region TraceArguments

        /// <summary>
        /// The ID of the <see cref="TraceArguments"/> message.
        /// </summary>
        /// <remarks>
        /// The message with this ID has this content.
        /// <para/>
        /// <c> => Executable arguments : {0}</c>
        /// </remarks>
        public static string TraceArguments_Id
        {
            get
            {
                return @"TraceArguments";
            }
        }

        /// <summary>
        /// Gets the message for the <see cref="TraceArguments"/> message.
        /// </summary>
        /// <param name="arg0">Argument for message at position 0.</param>
        public static string GetTraceArguments(object arg0)
        {
            // The text begins with a space before "=>". arg0 is inserted as a single value, so a
            // null gives an empty argument list in the text.
            return string.Format(CultureInfo.CurrentCulture, MsiDownloaderMessage.TraceArguments, arg0);
        }

        #endregion
    }
}
