/*
 * Entry point of the downloader. It sets up file tracing and takes its arguments from the command
 * line or, when there are none, from the executable name. It then sets the TLS protocols and
 * installs a certificate callback that asks the user about invalid server certificates. The
 * options go to CbpConsole, which calls Execute to build the service hub and show the main form,
 * and the resulting code is returned as the exit code, with a message box on a usage error. The
 * static handler fields let tests replace argument reading, message boxes, assembly lookup and
 * form creation.
 */
using Ixriren.Framework;
using Ixriren.Framework.Console;
using Ixriren.Framework.Diagnostics;
using Ixriren.Framework.Services;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using Resources = Ixriren.MsiDownloader.MsiDownloaderMessageConstants;

namespace Ixriren.MsiDownloader
{
    /// <summary>
    /// Program class.
    /// </summary>
    internal static class Program
    {
#region internal

        /// <summary>
        /// Program entry point.
        /// </summary>
        [STAThread]
        internal static int Main()
        {
            // 1) Traces:
            Program.InitializeTraces();

            // Skip(1) drops the first entry of the command-line array, which is the program path,
            // so only real arguments remain.
            string[] arguments = _getCommandLineArgsHandler().Skip(1).ToArray<string>();
            if (arguments == null || arguments.Length == 0)
            {
                // An empty argument list falls back to values parsed from the executable name;
                // whichever set is chosen is what gets traced and parsed below.
                arguments = MsiDownloaderOptions.ParseArgsFromExeName().ToArray<string>();
            }

            DownloaderTraceSource.Trace(TraceEventType.Information, MsiDownloaderMessageConstants.GetExeName(ProgramVersion));
            DownloaderTraceSource.Trace(TraceEventType.Information, MsiDownloaderMessageConstants.GetTraceArguments(string.Join(", ", arguments)));

            //Forces TLS usage
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls | System.Net.SecurityProtocolType.Tls11 | System.Net.SecurityProtocolType.Tls12;

            //Wraps the application server certificate validation
            System.Net.ServicePointManager.ServerCertificateValidationCallback = RemoteCertificateValidationCallback;
            // The callback reads both lists, so they must exist before the first HTTPS request;
            // they are never cleared, so a decision lasts for the whole process.
            _acceptedCertificates = new List<Uri>();
            _refusedCertificates = new List<Uri>();

            // RunSafe receives the options object, the arguments, a check method and Execute;
            // Execute returns Ok on success and rethrows any exception it catches.
            int returnCode =
                CbpConsole.RunSafe(
                    new MsiDownloaderOptions(),
                    arguments,
                    MsiDownloaderOptions.Check,
                    options => Program.Execute(options));

            // Only the Usage code opens a message box; every other code is just returned to the
            // caller.
            if (returnCode == CbpConsoleErrorCode.Usage)
            {
                _messageBoxShowHandler(Resources.InvalidArguments, Resources.GetExeName(ProgramVersion), MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
            }

            return returnCode;
        }
#endregion

#region internals

        /// <summary>
        /// Gets the program version.
        /// </summary>
        internal static string ProgramVersion
        {
            get { return _getEntryAssemblyHandler().GetName().Version.ToString(3); }
        }

        #region internals for unit tests

        // Following properties must only be used by the unit tests assembly BravaRix.Tests and nothing else !

        private static Func<string[]> _getCommandLineArgsHandler = EnvironmentHelper.GetCommandLineArgs;
        /// <summary>
        /// These fields start as the real platform calls; the properties below let tests swap them
        /// out.
        /// </summary>
        private static Func<string, string, MessageBoxButtons, MessageBoxIcon, MessageBoxDefaultButton, MessageBoxOptions, DialogResult> _messageBoxShowHandler = MessageBox.Show;
        private static Func<System.Reflection.Assembly> _getEntryAssemblyHandler = System.Reflection.Assembly.GetEntryAssembly;
        private static Func<MsiDownloaderOptions, MsiDownloaderForm> _newMsiDownloaderFormHandler = (MsiDownloaderOptions o) =>
        {
            return new MsiDownloaderForm(o);
        };

        /// <summary>
        /// This property must only be used by the unit tests assembly BravaRix.Tests!
        /// Gets or sets a get command line arguments handler.
        /// </summary>
        [System.Obsolete("This property must only be used by the unit tests assembly BravaRix.Tests", error: false)]
        internal static Func<string[]> GetCommandLineArgsHandler
        {
            get { return _getCommandLineArgsHandler; }
            set
            {
                // Assigning null restores EnvironmentHelper.GetCommandLineArgs, so the field is
                // never left null.
                if (value != null)
                {
                    _getCommandLineArgsHandler = value;
                }
                else
                {
                    _getCommandLineArgsHandler = EnvironmentHelper.GetCommandLineArgs;
                }
            }
        }

        /// <summary>
        /// This property must only be used by the unit tests assembly BravaRix.Tests!
        /// Gets or sets a message box show handler.
        /// </summary>
        [System.Obsolete("This property must only be used by the unit tests assembly BravaRix.Tests", error: false)]
        internal static Func<string, string, MessageBoxButtons, MessageBoxIcon, MessageBoxDefaultButton, MessageBoxOptions, DialogResult> MessageBoxShowHandler
        {
            get { return _messageBoxShowHandler; }
            set
            {
                // Assigning null restores MessageBox.Show instead of storing null.
                if (value != null)
                {
                    _messageBoxShowHandler = value;
                }
                else
                {
                    _messageBoxShowHandler = MessageBox.Show;
                }
            }
        }

        /// <summary>
        /// This property must only be used by the unit tests assembly BravaRix.Tests!
        /// Gets or sets a get entry asssembly handler.
        /// </summary>
        [System.Obsolete("This property must only be used by the unit tests assembly BravaRix.Tests", error: false)]
        internal static Func<System.Reflection.Assembly> GetEntryAssemblyHandler
        {
            get { return _getEntryAssemblyHandler; }
            set
            {
                // Assigning null restores Assembly.GetEntryAssembly instead of storing null.
                if (value != null)
                {
                    _getEntryAssemblyHandler = value;
                }
                else
                {
                    _getEntryAssemblyHandler = System.Reflection.Assembly.GetEntryAssembly;
                }
            }
        }

        /// <summary>
        /// This property must only be used by the unit tests assembly BravaRix.Tests!
        /// Gets or sets a new MsiDownloaderForm handler.
        /// </summary>
        [System.Obsolete("This property must only be used by the unit tests assembly BravaRix.Tests", error: false)]
        internal static Func<MsiDownloaderOptions, MsiDownloaderForm> NewMsiDownloaderFormHandler
        {
            get { return _newMsiDownloaderFormHandler; }
            set
            {
                // Assigning null restores a factory that builds a real MsiDownloaderForm from the
                // options.
                if (value != null)
                {
                    _newMsiDownloaderFormHandler = value;
                }
                else
                {
                    _newMsiDownloaderFormHandler = (MsiDownloaderOptions o) =>
                    {
                        return new MsiDownloaderForm(o);
                    };
                }
            }
        }
#endregion

#endregion

#region private

        /// <summary>
        /// Holds the hub created in Execute, under the same name that MsiExecutableInstaller passes
        /// to HubFactory.GetHub.
        /// </summary>
        private static IHub _hub;
        /// <summary>
        /// Keys are request authorities (scheme, host and port) that the user has already accepted
        /// or refused for an invalid certificate; they are checked before asking again.
        /// </summary>
        private static IList<Uri> _acceptedCertificates;
        private static IList<Uri> _refusedCertificates;

        private static void InitializeTraces()
        {
            // The log file's parent folder is created first so that the listener can open the
            // file.
            string ixrirenDirectoryPath = (new System.IO.FileInfo(MsiDownloaderConstants.DownloaderLogFile)).Directory.FullName;
            if (!System.IO.Directory.Exists(ixrirenDirectoryPath))
            {
                System.IO.Directory.CreateDirectory(ixrirenDirectoryPath);
            }

            // Existing listeners are removed so that traces go only to the rolling log file.
            DownloaderTraceSource.Instance.Listeners.Clear();

            CustomFileTraceListener fileListener = null;

            try
            {
                fileListener = new CustomFileTraceListener(MsiDownloaderConstants.DownloaderLogFile);
                fileListener.TraceOutputOptions = TraceOptions.DateTime | TraceOptions.Timestamp | TraceOptions.ProcessId | TraceOptions.ThreadId;
                fileListener.MaxBackups = 3;
                fileListener.Rolling = true;
                DownloaderTraceSource.Instance.Listeners.Add(fileListener);

                // On retourne le listener qui sera utilisé par le processus d'écriture.
                fileListener = null;
            }
            finally
            {
                // After a successful Add, fileListener has been set to null, so this dispose runs
                // only when setup failed after construction; an added listener is left to the
                // trace source.
                if (fileListener != null)
                {
                    fileListener.Dispose();
                }
            }
        }

        private static int Execute(MsiDownloaderOptions options)
        {
            try
            {
                // Creates the hub under the name that MsiExecutableInstaller later looks up.
                _hub = HubConfigurator.CreateHub("Ixriren.MsiDownloader", new MsiDownloaderHubConfigurator());

                Application.SetCompatibleTextRenderingDefault(false);
                // Application.Run blocks until the form closes, so Ok is returned only after the
                // user has finished.
                Application.Run(_newMsiDownloaderFormHandler( options));
            }
            catch (Exception except)
            {
                // The full exception text is logged before the rethrow, so RunSafe still receives
                // the original exception.
                DownloaderTraceSource.Trace(TraceEventType.Error, except.ToString());
                throw;
            }

            return CbpConsoleErrorCode.Ok;
        }

        /// <summary>
        /// Remote certificate validation callback (asks the user whether an invalid certificate is accepted)
        /// </summary>
        /// <param name="sender">Webrequest</param>
        /// <param name="certificate">Certificate to validate</param>
        /// <param name="chain">Certificate chain</param>
        /// <param name="sslPolicyErrors">SSL Policy errors</param>
        /// <returns>true if no policy errors or if the user accepts the certificate</returns>
        private static bool RemoteCertificateValidationCallback(Object sender, System.Security.Cryptography.X509Certificates.X509Certificate certificate, System.Security.Cryptography.X509Certificates.X509Chain chain, System.Net.Security.SslPolicyErrors sslPolicyErrors)
        {
            // With no policy errors, the certificate is accepted without asking the user.
            if (sslPolicyErrors != System.Net.Security.SslPolicyErrors.None)
            {
                Uri uri = null;

                //On calcule la liste des certificats à ne pas demander à nouveaux
                if (sender is System.Net.HttpWebRequest)
                {
                    uri = new Uri((sender as System.Net.HttpWebRequest).RequestUri.GetLeftPart(UriPartial.Authority));
                }

                if (_acceptedCertificates.Contains(uri))
                {
                    return true;
                }
                if (_refusedCertificates.Contains(uri))
                {
                    return false;
                }

                // The certificate is copied from its raw bytes into an X509Certificate2 so that
                // SslErrorToString can read its subject name.
                System.Security.Cryptography.X509Certificates.X509Certificate2 oCert2 = new System.Security.Cryptography.X509Certificates.X509Certificate2(certificate.GetRawCertData());

                String msg = MsiDownloaderMessageConstants.GetCertificateInvalid(uri) + Environment.NewLine + Environment.NewLine
                             + MsiDownloaderMessageConstants.GetCertificateName(certificate.Subject) + Environment.NewLine
                             + MsiDownloaderMessageConstants.GetCertificateError(SslErrorToString(sslPolicyErrors, chain, oCert2)) + Environment.NewLine + Environment.NewLine
                             + MsiDownloaderMessageConstants.CertificateContinue;

                // Button2, the No answer, is the default choice, so only an explicit Yes accepts
                // the certificate.
                bool response = RtlAwareMessageBox.Show(null, msg, MsiDownloaderMessageConstants.GetExeName(ProgramVersion), MessageBoxButtons.YesNo, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button2, 0) == DialogResult.Yes;
                if (response)
                {
                    // The user's answer is remembered for this authority, so later requests to it
                    // skip the question.
                    _acceptedCertificates.Add(uri);

                    return response;
                }
                else
                {
                    _refusedCertificates.Add(uri);

                    return response;
                }
            }
            return true;
        }

        private static string SslErrorToString(System.Net.Security.SslPolicyErrors sslPolicyErrors, System.Security.Cryptography.X509Certificates.X509Chain chain, System.Security.Cryptography.X509Certificates.X509Certificate2 certificate)
        {
            // Certificate chain error
            if ((sslPolicyErrors & System.Net.Security.SslPolicyErrors.RemoteCertificateChainErrors) == System.Net.Security.SslPolicyErrors.RemoteCertificateChainErrors)
            {
                // Returns the text of the first chain status that is not NoError; if every status
                // is NoError, the generic chaining message is used.
                foreach (var chainstatus in chain.ChainStatus)
                {
                    if (chainstatus.Status != System.Security.Cryptography.X509Certificates.X509ChainStatusFlags.NoError)
                    {
                        return chainstatus.StatusInformation;
                    }
                }
                return MsiDownloaderMessageConstants.CertificateChaining;
            }

            // Certificate name error
            if ((sslPolicyErrors & System.Net.Security.SslPolicyErrors.RemoteCertificateNameMismatch) == System.Net.Security.SslPolicyErrors.RemoteCertificateNameMismatch)
            {
                // Reached only when the chain-error flag is absent; when both flags are set, the
                // chain message wins.
                return MsiDownloaderMessageConstants.GetCertificateNameMismatch(GetCNFromName(certificate.SubjectName));
            }

            // No certificate error
            if ((sslPolicyErrors & System.Net.Security.SslPolicyErrors.RemoteCertificateNotAvailable) == System.Net.Security.SslPolicyErrors.RemoteCertificateNotAvailable)
            {
                // Reached only when neither of the two flags above is set.
                return MsiDownloaderMessageConstants.CertificateNotAvailable;
            }

            // Other error
            return String.Empty;
        }

        private static string GetCNFromName(System.Security.Cryptography.X509Certificates.X500DistinguishedName x500DistinguishedName)
        {
            foreach (string strPartName in x500DistinguishedName.Name.Split(new char[] { ',' }))
            {
                string[] x500distinguishedNames = strPartName.Split(new char[] { '=' });
                // TrimStart removes the space that follows each comma in the formatted name, so "
                // CN" still matches.
                if (x500distinguishedNames[0].TrimStart(new char[] { ' ' }) == "CN")
                {
                    return x500distinguishedNames[1];
                }
            }
            // A name without any CN part yields an empty string.
            return string.Empty;
        }

#endregion
    }
}
