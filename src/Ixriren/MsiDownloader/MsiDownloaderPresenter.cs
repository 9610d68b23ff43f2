#region Using Directives

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Security;
using System.Security.AccessControl;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;
using Ixriren.Framework;
using Ixriren.Framework.Deployment;
using Ixriren.Framework.Deployment.Client;
using Ixriren.Framework.Deployment.WindowsInstaller;
using Ixriren.Framework.Services;
using Ixriren.Framework.Services.Context;
using Ixriren.Framework.ServiceModel;

using Ixriren.MsiDownloader.Installer;
using Ixriren.MsiInstaller.Model;
using Microsoft.Win32;

#endregion Using Directives

namespace Ixriren.MsiDownloader
{
    #region Usings

    using System.ComponentModel;

    #endregion Usings

    /// <summary>
    /// Classe du présentateur.
    /// </summary>
    internal class MsiDownloaderPresenter
    {
        #region Constantes

        /// <summary>
        /// Définit le nom du composant hôte IIS
        /// </summary>
        private const string MSI_HOST = "IISSERVERHOST";

        /// <summary>
        /// Définit le nom du composant port hôte IIS
        /// </summary>
        private const string MSI_PORT = "IISSERVERPORT";

        /// <summary>
        /// Définit le nom de propriété utilisé pour déterminer le répertoire virtuel de l'application.
        /// </summary>
        private const string MSI_APP = "IISSERVERAPP";

        /// <summary>
        /// Définit le nom du composant de fichier de configuration de l'application.
        /// </summary>
        private const string MSI_APPCONFIG = "IISAPPCONFIG";

        /// <summary>
        /// Nom de la propriété indiquant le protocol à utiliser pour accéder à l'hôte
        /// </summary>
        private const string MSI_PROTOCOL = "IISPROTOCOL";

        /// <summary>
        /// L'extension de fichier de configuration recherchée.
        /// </summary>
        private const string CONFIGURATION_EXTENSION = ".configuration";

        /// <summary>
        /// L'extension de fichier exécutable.
        /// </summary>
        private const string EXECUTABLE_EXTENSION = ".exe";

        /// <summary>
        /// L'endroit de la base de registre où les informations de distribution sont stockées.
        /// </summary>
        private const string DISTRIBUTION_REGISTRY_PATH = @"SOFTWARE\Ixriren\{0}";

        /// <summary>
        /// L'endroit de la base de registre où les informations de distribution sont stockées.
        /// </summary>
        private const string DISTRIBUTION_REGISTRY_PATH_64 = @"SOFTWARE\Wow6432Node\Ixriren\{0}";

        /// <summary>
        /// Valeur du registre uniquement disponible après l'installation d'un produit et fait partie
        /// de la recherche du produit ainsi que la recherche de l'exécutable.
        /// </summary>
        private const string UPGRADE_CODE_REGISTRY_VALUE = "UpgradeCode";

        /// <summary>
        /// Contient le répertoire dans lequel l'application principale à été installée.
        /// </summary>
        private const string INSTALLDIR_REGISTRY_VALUE = "INSTALLDIR";

        #endregion Constantes

        #region Fields

        /// <summary>
        /// Les options de fonctionnement de l'utilitaire.
        /// </summary>
        private MsiDownloaderOptions _options;

        /// <summary>
        /// Le composant de progression.
        /// </summary>
        private IMsiDownloaderProgression _progression;

        /// <summary>
        /// Le contexte de téléchargement / installation.
        /// </summary>
        private MsiDownloaderContext _context;

        /// <summary>
        /// Le service assurant la gestion du contexte.
        /// </summary>
        private IContextService _contextService;

        /// <summary>
        /// Le service gérant l'actualisation des produits.
        /// </summary>
        private IKitsProviderService _kitsProviderService;

        /// <summary>
        /// Le service d'installation des produits .NET.
        /// </summary>
        private Installer.IMsiInstaller _msiInstaller;

        private bool _productInstallation;

        /// <summary>
        /// Actions list
        /// </summary>
        private Action _doDownload = null;

        private Action _doInstall = null;

        private Action _doExecute = null;

        private Action<Task> _doReportCompletion = null;

        #endregion Fields

        #region Methodes

        /// <summary>
        /// Initialise une nouvelle instance de <see cref="MsiDownloaderPresenter"/>.
        /// </summary>
        /// <param name="options">Le contexte de téléchargement.</param>
        /// <param name="progression">Le composant de progression.</param>
        public MsiDownloaderPresenter(MsiDownloaderOptions options, IMsiDownloaderProgression progression)
        {
            Check.CheckIsNotNull(options, () => Check.ThrowNull("options"));
            Check.CheckIsNotNull(progression, () => Check.ThrowNull("progression"));

            _doDownload = DoDownload;
            _doInstall = DoInstall;
            _doExecute = DoExecute;
            _doReportCompletion = DoReportCompletion;

            IHub currentHub = HubFactory.GetHub("Ixriren.MsiDownloader");
            _kitsProviderService = currentHub.GetService<IKitsProviderService>();
            _contextService = currentHub.GetService<IContextService>();

            _options = options;
            _progression = progression;
            _context = new MsiDownloaderContext();

            // Each run downloads into its own random folder under the temp path, so concurrent
            // runs do not share files; the folder is deleted at completion.
            _context.WorkingPath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            if (!Directory.Exists(_context.WorkingPath))
            {
                Directory.CreateDirectory(_context.WorkingPath);
            }

            var contextService = currentHub.GetService<IContextService>();
            // The server and credentials contexts must be set before the kits service is used
            // below, because the options query already calls the server.
            contextService.SetContext<IServerContext>(new ServerContext { Location = _options.KitsServicesUri });
            // An explicit login gives a network credential; otherwise the current Windows identity
            // is used.
            if (!String.IsNullOrEmpty(_options.Login))
            {
                contextService.SetContext<ICredentialsContext>(
                    new CredentialsContext
                    {
                        ClientCredential = new NetworkCredential(_options.Login, _options.Password, _options.Domain)
                    });
            }
            else
            {
                contextService.SetContext<ICredentialsContext>(
                    new CredentialsContext { AuthenticationType = AuthenticationType.Windows, ClientCredential = null });
            }

            // The server is only queried when the caller left the installer mode unset; an
            // explicit choice in the options always wins.
            if (!_options.StandaloneInstaller.HasValue)
            {
                DownloaderOptions downloaderOptions = DownloaderOptions.None;
                try
                {
                    downloaderOptions = _kitsProviderService.BravaRixOptions;
                }
                catch (WebException wex)
                {
                    // A 404 from the server is read as the server not exposing downloader options,
                    // so the defaults (None) stay and the standalone installer is not chosen; any
                    // other web failure, or one without an HTTP response, aborts construction.
                    var httpWebResponse = wex.Response as HttpWebResponse;
                    if (httpWebResponse == null || httpWebResponse.StatusCode != HttpStatusCode.NotFound)
                    {
                        throw;
                    }
                }

                // The decision is written back into the options, so later steps and the factory
                // below always see a value.
                _options.StandaloneInstaller = downloaderOptions.HasFlag(DownloaderOptions.InstallWithStandalone);
            }

            _msiInstaller = Installer.MsiInstallerFactory.CreateInstance(
                _options.StandaloneInstaller.Value, _context.WorkingPath, _progression, _options.ProductIdToUninstall);
        }

        /// <summary>
        /// Démarre les tâches de l'utilitaire.
        /// </summary>
        /// <returns>Le source de jeton associé aux opérations entreprises par l'utilitaire.</returns>
        /// <exception cref="DirectoryNotFoundException">Impossible de trouver le chemin donné.</exception>
        /// <exception cref="AggregateException">
        /// Au moins une des actions à entreprise à levée une exception.
        /// </exception>
        public CancellationTokenSource Start()
        {
            var cancellationTokenSource = new CancellationTokenSource();
            try
            {
                // Runs download, install and execute in sequence on worker tasks, each carrying
                // the context service state; the completion step is chained with ContinueWith so
                // it runs even when an earlier step faults or is cancelled, and it is what
                // disposes the installer and deletes the working folder.
                Task.Factory.ThreadContextualStartNew(_doDownload, cancellationTokenSource.Token, _contextService).
                    ThreadContextualThen(_doInstall, cancellationTokenSource.Token, _contextService).
                    ThreadContextualThen(_doExecute, cancellationTokenSource.Token, _contextService).
                    ThreadContextualContinueWith(_doReportCompletion, _contextService);
                return cancellationTokenSource;
            }
            catch
            {
                // The token source is returned only when the chain was scheduled; if building the
                // chain throws, the caller never receives it, so it is disposed here before
                // rethrowing.
                cancellationTokenSource.Dispose();
                throw;
            }
        }

        /// <summary>
        /// Cancel the install.
        /// </summary>
        internal void CancelInstall()
        {
            _msiInstaller.Cancel();
        }

        /// <summary>
        /// Downloads the products of the kit that are not installed yet.
        /// </summary>
        /// <exception cref="DependencyException">a dependency is missing</exception>
        internal void DoDownload()
        {
            if (_progression != null)
            {
                _progression.ReportDownload();
            }

            ProductDescription[] productDescriptions = GetKitProducts(_options.ProductId, _progression);

            // Single throws when the server list holds the requested product zero or several times
            // (case-insensitive match), which faults the chain and is reported as an error.
            _context.MainKitProduct = productDescriptions.Single(
                pd => string.Equals(pd.ProductId, _options.ProductId, StringComparison.OrdinalIgnoreCase));

            // Only products not yet installed are kept; the main product stays in MainKitProduct
            // even when it is filtered out here, so execution can still find it.
            _context.KitProducts = productDescriptions.Where(
                pd => !new WindowsInstallerHelper().IsAlreadyInstalled(pd)).ToArray();

            DownloaderTraceSource.Trace(
                TraceEventType.Information,
                MsiDownloaderMessageConstants.GetProductsToInstall(
                    string.Join(" / ", _context.KitProducts.Select(kp => kp.ProductId))));

            if (_context.KitProducts != null && _context.KitProducts.Length > 0)
            {
                _msiInstaller.CheckAndDeployInstaller();

                _context.KitConfigurationFileName = GetKitConfiguration(_options.ProductId, _context.WorkingPath, _progression);

                // The configuration file must be downloaded before this check, since the debug
                // flag is read from it; when set, tracing is raised to Verbose for the rest of the
                // process.
                if (GetDebugMode(_context.KitConfigurationFileName))
                {
                    DownloaderTraceSource.Instance.Switch.Level = SourceLevels.Verbose;
                    DownloaderTraceSource.Trace(
                        TraceEventType.Verbose,
                        MsiDownloaderMessageConstants.DebugMode);
                    DownloaderTraceSource.Trace(
                        TraceEventType.Verbose,
                        MsiDownloaderMessageConstants.GetDownloadDirectory(_context.WorkingPath));
                }

                foreach (ProductDescription productDescription in _context.KitProducts)
                {
                    // A product without an MSI file name stops the whole download with a
                    // DependencyException before any later file is fetched.
                    if (string.IsNullOrWhiteSpace(productDescription.MsiFileName))
                    {
                        DownloaderTraceSource.Trace(
                            TraceEventType.Verbose, productDescription.ProductId + " is missing");
                        throw new DependencyException("a dependency is missing");
                    }

                    _kitsProviderService.DownloadProductMsi(
                        productDescription, Path.Combine(_context.WorkingPath, productDescription.MsiFileName), _progression);
                }
            }
            else if (_progression != null)
            {
                _progression.ReportWarning(MsiDownloaderMessageConstants.AlreadyInstalled);
            }
        }

        /// <summary>
        /// Installs the specified context.
        /// </summary>
        internal void DoInstall()
        {
            // Nothing is installed when every kit product was already present; the execute step
            // still runs afterwards.
            if (_context.KitProducts != null && _context.KitProducts.Length > 0)
            {
                // The flag is true only while the installer runs, and the finally block clears it
                // even on failure, so ProductInstallation reflects the live state.
                _productInstallation = true;
                try
                {
                    if (_progression != null)
                    {
                        _progression.ReportInstallation();
                        _progression.SetProgressionText(MsiDownloaderMessageConstants.LaunchingInstaller);
                    }

                    IDictionary<string, string> properties = new Dictionary<string, string>();
                    properties.Add(MSI_HOST, _options.Host);
                    properties.Add(MSI_PORT, _options.Port.ToString(CultureInfo.InvariantCulture));
                    // Example: for a services URI with path "/apps/kits/Service.svc" the
                    // application value is "apps/kits".
                    properties.Add(MSI_APP, ExtractApp(_options.KitsServicesUri));
                    properties.Add(MSI_APPCONFIG, _context.KitConfigurationFileName);
                    properties.Add(MSI_PROTOCOL, _options.KitsServicesUri.Scheme);

                    _msiInstaller.Install(_context.KitProducts, properties);
                }
                finally
                {
                    _productInstallation = false;
                }
            }
        }

        /// <summary>
        /// Executes the specified context.
        /// </summary>
        internal void DoExecute()
        {
            // The installer service product is never launched, and NoExecution skips launching
            // entirely.
            if (!_options.NoExecution && !IsMsiInstallerServiceProduct(_context.MainKitProduct))
            {
                if (_progression != null)
                {
                    _progression.ReportExecution();
                }

                // Launch failures of these four kinds are turned into a warning rather than an
                // error, so the run still completes normally; any other exception faults the task.
                Exception exception = null;
                try
                {
                    if (_progression != null)
                    {
                        _progression.SetProgressionText(MsiDownloaderMessageConstants.LocatingExecutable);
                    }

                    var applicationPath = GetApplicationPath(_context.MainKitProduct, _options.ExecutableId);

                    // An empty path means the distribution key or matching product key was not
                    // found; in that case nothing is started and no warning is given.
                    if (!String.IsNullOrEmpty(applicationPath))
                    {
                        if (!File.Exists(applicationPath))
                        {
                            throw new FileNotFoundException(
                                MsiDownloaderMessageConstants.GetExecutableNotFound(applicationPath),
                                applicationPath);
                        }

                        if (_progression != null)
                        {
                            _progression.SetProgressionText(MsiDownloaderMessageConstants.StartingExecutable);
                        }

                        // Disposing the Process object only releases the handle; the started
                        // application keeps running.
                        using (var process = new Process())
                        {
                            process.StartInfo = new ProcessStartInfo(applicationPath);
                            if (_options.DecodedApplicationParameters.ToArray().Length > 0)
                            {
                                process.StartInfo.Arguments = SecuredCommandLine.SecureArguments(
                                    _options.DecodedApplicationParameters);
                            }

                            process.StartInfo.UseShellExecute = true;
                            process.StartInfo.WorkingDirectory = new FileInfo(applicationPath).DirectoryName;

                            process.Start();
                        }
                    }
                }
                catch (SecurityException sex)
                {
                    exception = sex;
                }
                catch (InvalidOperationException ioex)
                {
                    exception = ioex;
                }
                catch (FileNotFoundException fnfex)
                {
                    exception = fnfex;
                }
                catch (Win32Exception aex)
                {
                    exception = aex;
                }

                if (exception != null && _progression != null)
                {
                    _progression.ReportWarning(MsiDownloaderMessageConstants.GetExecutionWarning(exception.Message));
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether the installer object supports cancellation or not.
        /// </summary>
        internal bool InstallSupporsCancellation
        {
            get
            {
                return _msiInstaller.SupportsCancellation;
            }
        }

        /// <summary>
        /// Indicates if the installer is currently processing the product installation.
        /// </summary>
        internal bool ProductInstallation
        {
            get
            {
                return _productInstallation;
            }
        }

        /// <summary>
        /// Determines whether the specified product description is MSI server.
        /// </summary>
        /// <param name="productDescription">The product description.</param>
        private static bool IsMsiInstallerServiceProduct(ProductDescription productDescription)
        {
            // Throws when the upgrade code is not a valid GUID string, which faults the execute
            // step.
            return new Guid(productDescription.UpgradeCode).Equals(MsiInstallerConstants.ServiceUpgradeCode);
        }

        /// <summary>
        /// Reports the completion of downloader actions.
        /// </summary>
        /// <param name="previousTask">Previous executed task.</param>
        private void DoReportCompletion(Task previousTask)
        {
            // The installer is disposed and cleared here, so CancelInstall and
            // InstallSupporsCancellation must not be used after completion.
            if (_msiInstaller != null)
            {
                _msiInstaller.Dispose();
                _msiInstaller = null;
            }
            if (Directory.Exists(_context.WorkingPath))
            {
                // Deletion errors are swallowed so a locked file cannot replace the real outcome
                // of the run.
                ExceptionHelper.TryCatch(() => Directory.Delete(_context.WorkingPath, true), e => { });
            }

            if (_progression != null)
            {
                if (previousTask.IsFaulted)
                {
                    // The inner exception is preferred so the report shows the actual failure
                    // rather than the AggregateException wrapper.
                    _progression.ReportError(previousTask.Exception.InnerException ?? previousTask.Exception);
                }

                _progression.ReportCompletion();
            }
        }

        #region Internal methods

        /// <summary>
        /// DON'T USE !!! Only for tests purpose.
        /// </summary>
        [Obsolete("Cette propriété ne doit être utilisée que dans les tests pour pouvoir mocker.")]
        internal MsiDownloaderContext Context
        {
            get
            {
                return _context;
            }
        }

        /// <summary>
        /// DON'T USE !!! Only for tests purpose.
        /// </summary>
        [Obsolete("Cette propriété ne doit être utilisée que dans les tests pour pouvoir mocker.")]
        internal Action DoDownloadHandler
        {
            set
            {
                _doDownload = value;
            }
        }

        /// <summary>
        /// DON'T USE !!! Only for tests purpose.
        /// </summary>
        [Obsolete("Cette propriété ne doit être utilisée que dans les tests pour pouvoir mocker.")]
        internal Action DoInstallHandler
        {
            set
            {
                _doInstall = value;
            }
        }

        /// <summary>
        /// DON'T USE !!! Only for tests purpose.
        /// </summary>
        [Obsolete("Cette propriété ne doit être utilisée que dans les tests pour pouvoir mocker.")]
        internal Action DoExecuteHandler
        {
            set
            {
                _doExecute = value;
            }
        }

        /// <summary>
        /// DON'T USE !!! Only for tests purpose.
        /// </summary>
        [Obsolete("Cette propriété ne doit être utilisée que dans les tests pour pouvoir mocker.")]
        internal Action<Task> DoReportCompletionHandler
        {
            set
            {
                _doReportCompletion = value;
            }
        }

        #endregion Internal methods

        private ProductDescription[] GetKitProducts(string productId, IMsiDownloaderProgression progression)
        {
            if (progression != null)
            {
                progression.SetProgressionText(MsiDownloaderMessageConstants.GetInstallInfo);
            }

            return _kitsProviderService.GetKitProducts(productId).ToArray();
        }

        private string GetKitConfiguration(string productId, string workingPath, IMsiDownloaderProgression progression)
        {
            var configurationFileName = productId + CONFIGURATION_EXTENSION;
            configurationFileName = Path.Combine(workingPath, configurationFileName);

            _kitsProviderService.DownloadProductConfiguration(productId, configurationFileName, progression);

            return configurationFileName;
        }

        /// <summary>
        /// Gets the debug mode from the msi downloader configuration file.
        /// </summary>
        /// <param name="configurationFile">The configuration file name.</param>
        /// <returns>true or false depending if the debug mode is enabled or not</returns>
        private static bool GetDebugMode(string configurationFile)
        {
            try
            {
                XDocument configurationDocument;
                // DTDs are ignored so a downloaded file with a document type declaration can still
                // be read.
                using (XmlReader reader = XmlReader.Create(
                    configurationFile, new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore }))
                {
                    configurationDocument = XDocument.Load(reader);
                }

                // Any XML parse failure, missing element or non-boolean value falls back to false.
                if (configurationDocument.Document != null)
                {
                    XElement msiDownloader = configurationDocument.Document.XPathSelectElement(
                        "applicationConfigurations/msiDownloader");

                    if (msiDownloader != null && msiDownloader.Attribute("debug") != null)
                    {
                        bool value;
                        if (bool.TryParse(msiDownloader.Attribute("debug").Value, out value))
                        {
                            return value;
                        }
                    }
                }
            }
            catch (XmlException)
            {
            }

            return false;
        }

        /// <summary>
        /// Extracts app from Url.
        /// </summary>
        /// <param name="uri">The URI.</param>
        private static string ExtractApp(Uri uri)
        {
            // Drops the service file, if any, and the slashes around the folder path, and
            // unescapes it; a URI of the server root yields an empty string.
            return Uri.UnescapeDataString(new Uri(uri, ".").AbsolutePath.Trim('/'));
        }

        /// <summary>
        /// Gets the application path from the specified product description and executable identifier.
        /// </summary>
        /// <param name="product">The product.</param>
        /// <param name="executableId">The executable identifier.</param>
        private static string GetApplicationPath(ProductDescription product, string executableId)
        {
            // A 64-bit process reads the Wow6432Node branch, so the lookup targets keys written by
            // a 32-bit installer.
            var informationKey = string.Format(
                CultureInfo.InstalledUICulture, Environment.Is64BitProcess ? DISTRIBUTION_REGISTRY_PATH_64 : DISTRIBUTION_REGISTRY_PATH,
                product.Distribution);
            using (var distributionKey = Registry.LocalMachine.OpenSubKey(
                informationKey, RegistryKeyPermissionCheck.ReadSubTree,
                RegistryRights.ExecuteKey))
            {
                if (distributionKey == null)
                {
                    return String.Empty;
                }

                foreach (var subKeyName in distributionKey.GetSubKeyNames())
                {
                    using (var productKey = distributionKey.OpenSubKey(
                        subKeyName, RegistryKeyPermissionCheck.ReadSubTree, RegistryRights.ExecuteKey))
                    {
                        // The upgrade code is compared with an exact, case-sensitive string match
                        // against the kit description; the first matching subkey wins.
                        if (productKey.GetValue(UPGRADE_CODE_REGISTRY_VALUE, String.Empty).ToString().Equals(
                            product.UpgradeCode))
                        {
                            var installDir = productKey.GetValue(INSTALLDIR_REGISTRY_VALUE, string.Empty).ToString();

                            return GetApplicationPathFromRegistryKey(
                                productKey, installDir, executableId, product.ProductId);
                        }
                    }
                }
            }

            return String.Empty;
        }

        private static string GetApplicationPathFromRegistryKey(
            RegistryKey productKey, string installDir, string executableId, string defaultExecutableId)
        {
            string executable;
            // With an explicit executable id, the registry value of that name is used; the ".exe"
            // default applies only when that id equals the product id.
            if (!String.IsNullOrEmpty(executableId))
            {
                executable = productKey.GetValue(executableId, String.Empty).ToString();
                if (String.IsNullOrEmpty(executable) && (executableId == defaultExecutableId))
                {
                    executable = executableId + EXECUTABLE_EXTENSION;
                }

                // When no value is found and no default applies, the result is the install folder
                // itself, which then fails the file existence check and becomes a warning.
                return Path.Combine(installDir, executable);
            }
            else
            {
                // Without an executable id, the product id names the registry value, and
                // "productId.exe" is used when the value is absent; for example product "Gamma"
                // gives "INSTALLDIR\Gamma.exe".
                executable = productKey.GetValue(defaultExecutableId, String.Empty).ToString();
                if (String.IsNullOrEmpty(executable))
                {
                    executable = defaultExecutableId + EXECUTABLE_EXTENSION;
                }

                return Path.Combine(installDir, executable);
            }
        }

        #endregion Methodes
    }
}
