/*
 * Runs the MSI installation out of process. A separate installer executable is downloaded into a
 * fresh temporary folder, and the products to install are written as an XML array into the working
 * path. The executable is then started with switches naming that path and each MSI property, and
 * the caller waits for it to exit. A non-OK exit code becomes an installation exception, while
 * status text and completion go through an InstallerProgression. CheckAndDeployInstaller must run
 * before Install so the executable exists, and Dispose removes the temporary folder.
 */
using Ixriren.Framework;
using Ixriren.Framework.Deployment;
using Ixriren.Framework.Deployment.Client;
using Ixriren.Framework.Diagnostics;
using Ixriren.Framework.Services;
using Ixriren.MsiInstaller.Model;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Serialization;

namespace Ixriren.MsiDownloader.Installer
{
    /// <summary>
    /// Classe utilitaire pour générer le fichier « XML » des produits à installer et lancer l&apos;installateur.
    /// </summary>
    internal class MsiExecutableInstaller : IMsiInstaller, IDisposable
    {
        private const string MSI_INSTALLER = "IxrirenMsiInstaller.exe";
        private const string PRODUCTS_FILE = "Products.xml";
        private const string MSIINSTALLER_WORKPATH = "WORKPATH";
        private const string MSIINSTALLER_MSIARGS = "MSIARGS";
        private const string MSIINSTALLER_DEBUG = "DEBUG";

        private string _workingPath;
        private string _ixrirenMsiInstallerDirectory;
        private IMsiDownloaderProgression _progression;
        private InstallerProgression _installerProgression;

        /// <summary>
        /// Initializes a new instance of the <see cref="MsiExecutableInstaller"/> class.
        /// </summary>
        /// <param name="workingPath">Le chemin d&apos;utilisation.</param>
        /// <param name="progression">La progression.</param>
        public MsiExecutableInstaller(string workingPath, IMsiDownloaderProgression progression)
        {
            _workingPath = workingPath;
            // A random name under the temp path gives each instance its own folder for the
            // downloaded executable, which Dispose deletes.
            _ixrirenMsiInstallerDirectory = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(_ixrirenMsiInstallerDirectory);
            _progression = progression;
            _installerProgression = new InstallerProgression(_progression);
        }

        /// <summary>
        /// Downloads the installer application.
        /// </summary>
        public void CheckAndDeployInstaller()
        {
            // Saves the executable under MSI_INSTALLER inside the instance folder, the same path
            // that Install later launches.
            HubFactory.GetHub("Ixriren.MsiDownloader").GetService<IKitsProviderService>().DownloadInstallerMsi(Path.Combine(_ixrirenMsiInstallerDirectory, MSI_INSTALLER), _progression);
        }

        /// <summary>
        /// Starts the installation.
        /// </summary>
        public void Install(IList<ProductDescription> msiProducts, IDictionary<string, string> msiParameters)
        {
            _installerProgression.WorkerInitializing();

            string productFilePath = System.IO.Path.Combine(_workingPath, PRODUCTS_FILE);
            // FileMode.CreateNew throws if Products.xml already exists in the working path, so the
            // file must not be left over from an earlier run.
            using (Stream s = new FileStream(productFilePath, FileMode.CreateNew, FileAccess.Write))
            using (XmlTextWriter writer = new XmlTextWriter(s, Encoding.Unicode))
            {
                XmlSerializer serializer = new XmlSerializer(typeof(ProductDescription[]));
                serializer.Serialize(writer, msiProducts.ToArray<ProductDescription>());
                DownloaderTraceSource.Trace(System.Diagnostics.TraceEventType.Verbose, MsiDownloaderMessageConstants.GetProductsFile(productFilePath));
            }

            IList<string> msiArguments = new List<string>();
            foreach (var item in msiParameters)
            {
                // Each parameter becomes NAME=value with no quoting here; for example, key PROP
                // with value 1 gives PROP=1.
                msiArguments.Add(BuildMsiArgument(item.Key, item.Value));
            }

            IList<string> arguments = new List<string>();
            arguments.Add(BuildMsiInstallerArgument(MSIINSTALLER_WORKPATH, _workingPath));
            // The work path switch comes first, then one /MSIARGS: switch per parameter in
            // dictionary order; for example, {PROP=1} yields /WORKPATH:<path> followed by
            // /MSIARGS:PROP=1.
            arguments = arguments.Concat(msiArguments.Select(a => BuildMsiInstallerArgument(MSIINSTALLER_MSIARGS, a))).ToList<string>();
            // The debug switch is added only when the trace level is exactly Verbose; it is built
            // from the boolean true, so it reads /DEBUG:True.
            if (DownloaderTraceSource.Instance.Switch.Level == SourceLevels.Verbose)
            {
                arguments.Add(BuildMsiInstallerArgument(MSIINSTALLER_DEBUG, true));
            }

            // Exécution du package.
            using (Process p = new Process())
            {
                p.StartInfo = new ProcessStartInfo(Path.Combine( _ixrirenMsiInstallerDirectory, MSI_INSTALLER));

                p.StartInfo.WorkingDirectory = _workingPath;
                // Each switch is quoted as a whole, so spaces inside paths or values stay within a
                // single argument.
                p.StartInfo.Arguments = string.Join(" ", arguments.Select(a => QuoteArgument(a)));
                DownloaderTraceSource.Trace(System.Diagnostics.TraceEventType.Verbose, MsiDownloaderMessageConstants.GetMsiInstallerArguments(p.StartInfo.Arguments));
                p.Start();
                // Blocks until the installer process exits; only its exit code comes back to this
                // process.
                p.WaitForExit();

                // Any code other than Ok throws, and in that case WorkerCompleted is never
                // reached.
                if (p.ExitCode != Ixriren.Framework.Console.CbpConsoleErrorCode.Ok)
                {
                    throw MsiDownloaderException.Create_InstallationError();
                }
            }

            _installerProgression.WorkerCompleted();
        }

        /// <summary>
        /// In progress installation can be cancelled.
        /// </summary>
        public bool SupportsCancellation
        {
            get { return false; }
        }

        /// <summary>
        /// Cancel installation now.
        /// </summary>
        public void Cancel()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Releases resources.
        /// </summary>
        public void Dispose()
        {
            if (Directory.Exists(_ixrirenMsiInstallerDirectory))
            {
                // Deletion errors go to an empty handler, so Dispose does not throw when files in
                // the folder cannot be removed.
                ExceptionHelper.TryCatch(() => {Directory.Delete(_ixrirenMsiInstallerDirectory, true);}, e => {});
            }
        }

        /// <summary>
        /// Builds the MSI argument.
        /// </summary>
        private static string BuildMsiArgument(string argumentName, string argumentValue)
        {
            return argumentName + "=" + argumentValue;
        }

        /// <summary>
        /// Builds the MSI installer argument.
        /// </summary>
        private static string BuildMsiInstallerArgument(string argumentName, object argumentValue)
        {
            return "/" + argumentName + ":" + argumentValue.ToString();
        }

        /// <summary>
        /// Quotes a command line argument, escaping quotes and trailing backslashes.
        /// </summary>
        private static string QuoteArgument(string argument)
        {
            // Backslashes that directly precede a double quote are doubled, and the quote itself
            // is escaped; for example, a\"b becomes a\\\"b and x"y becomes x\"y.
            string escaped = Regex.Replace(argument, @"(\\*)""", @"$1$1\""");
            // Trailing backslashes are doubled so they do not escape the closing quote added next;
            // for example, C:\dir\ is wrapped as "C:\dir\\".
            escaped = Regex.Replace(escaped, @"(\\+)$", @"$1$1");
            return "\"" + escaped + "\"";
        }
    }
}
