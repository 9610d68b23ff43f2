/*
 * Holds the command-line options for the downloader and derives values from them: the kit service
 * URI, the decrypted password and the decoded application parameters. The options are filled from
 * attributed properties. Check validates them and normalizes ApplicationPath, so it must run
 * before KitsServicesUri is relied on. ParseArgsFromExeName can instead build the same option
 * strings from the executable's own file name. The file-name lookup is a static, replaceable
 * delegate.
 */
using Ixriren.Framework;
using Ixriren.Framework.Console;
using Ixriren.Framework.Deployment;
using Ixriren.Framework.Security;
using Ixriren.Framework.Security.Cryptography;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security;
using System.Text;

namespace Ixriren.MsiDownloader
{
    internal class MsiDownloaderOptions
    {
        /// <summary>
        /// Executable names starting with this prefix, in any case, are not decoded for options by
        /// ParseArgsFromExeName.
        /// </summary>
        private const string COMMON_EXECUTABLE_NAME = "BravaRix";
        private const string PRODUCT_PARAMETER = "PRODUCTID";
        private const string EXE_PARAMETER = "EXEID";
        private const string HOST_PARAMETER = "HOST";
        private const string PORT_PARAMETER = "PORT";
        private const string PATH_PARAMETER = "APPPATH";
        private const string NOEXEC_PARAMETER = "NOEXEC";
        private const string APPPARAMS_PARAMETER = "APPPARAMS";
        private const string LOGIN_PARAMETER = "LOGIN";
        private const string DOMAIN_PARAMETER = "DOMAIN";
        private const string PASSWORD_PARAMETER = "PASSWORD";
        private const string STANDALONE_INSTALLER_PARAMETER = "STANDALONEINSTALLER";

        private const string PRODUCT_ID_TO_UNINSTALL = "PRODUCTTOUNINSTALL";

        /// <summary>
        /// Produces option strings such as "/PORT:8080" or "/NOEXEC:True" (bool formats as True).
        /// </summary>
        private const string OPTION_VALUE_FORMAT = "/{0}:{1}";
        private const string PATH_SEPARATOR = "/";
        /// <summary>
        /// Port 443 selects the https template; any other port uses http.
        /// </summary>
        private const string HTTP_TEMPLATE = "http://{0}:{1}";
        private const string HTTPS_TEMPLATE = "https://{0}:{1}";

        [CommandLineOption(name: PRODUCT_PARAMETER, Help = "Identifiant du produit à installer", Required = true)]
        public string ProductId
        {
            get;
            set;
        }

        [CommandLineOption(name: EXE_PARAMETER, Help = "Identifiant de l'exécutable à lancer en fin d'installation", Required = false)]
        public string ExecutableId
        {
            get;
            set;
        }

        [CommandLineOption(name: HOST_PARAMETER, Help = "Serveur hôte fournissant le kit", Required = true)]
        public string Host
        {
            get;
            set;
        }

        [CommandLineOption(name: PORT_PARAMETER, Help = "Numéro de port à accéder sur le serveur hôte", Required = true)]
        public uint Port
        {
            get;
            set;
        }

        [CommandLineOption(name: PATH_PARAMETER, Help = "Chemin de l'application Web de téléchargement de kit sur le serveur hôte", Required = false)]
        public string ApplicationPath
        {
            get;
            set;
        }

        [CommandLineOption(name: NOEXEC_PARAMETER, Help = "Spécifie si l'exécutable ne doit pas être lancé à la fin de l'installation", Required = false)]
        public bool NoExecution
        {
            get;
            set;
        }

        /// <summary>
        /// Base64 text of UTF-8 strings separated by zero bytes, decoded by
        /// DecodedApplicationParameters.
        /// </summary>
        [CommandLineOption(name: APPPARAMS_PARAMETER, Help = "Spécifie les paramètres à passer à l'exécutable en fin d'installation, sous forme Base64 hexadécimale", Required = false)]
        public string ApplicationParameters
        {
            get;
            set;
        }

        [CommandLineOption(name: LOGIN_PARAMETER, Help = "Login de l'utilisateur qui doit être utilisé pour accéder à l'application Web", Required = false)]
        public string Login
        {
            get;
            set;
        }

        [CommandLineOption(name: DOMAIN_PARAMETER, Help = "Domaine de l'utilisateur qui doit être utilisé pour accéder à l'application Web", Required = false)]
        public string Domain
        {
            get;
            set;
        }

        /// <summary>
        /// Base64 text of encrypted UTF-16 bytes, turned back into a password by the Password
        /// property.
        /// </summary>
        [CommandLineOption(name: PASSWORD_PARAMETER, Help = "Mot de passe chiffré de l'utilisateur qui doit être utilisé pour accéder à l'application Web", Required = false)]
        public string CryptedPassword
        {
            get;
            set;
        }

        [CommandLineOption(name: STANDALONE_INSTALLER_PARAMETER, Help = "Spécifie si l'exécutable IxrirenMsiInstaller autonome doit être utilisé", Required = false)]
        public bool? StandaloneInstaller
        {
            get;
            set;
        }

        [CommandLineOption(name: PRODUCT_ID_TO_UNINSTALL, Help = "Identifiant du produit à désinstaller", Required = false)]
        public string ProductIdToUninstall
        {
            get;
            set;
        }

        public Uri KitsServicesUri
        {
            get
            {
                var hostUri = new Uri(string.Format(CultureInfo.InvariantCulture, Port == 443 ? HTTPS_TEMPLATE : HTTP_TEMPLATE, Host, Port));

                if (!string.IsNullOrEmpty(ApplicationPath))
                {
                    return new Uri(hostUri, ApplicationPath);
                }
                else
                {
                    return hostUri;
                }
            }
        }

        #region Credentials //
        public SecureString Password
        {
            get
            {
                // Returns null when no password was given; otherwise each read decodes again and
                // returns a new SecureString the caller must dispose.
                if (CryptedPassword != null)
                {
                    string credential;
                    try
                    {
                        // Base64-decodes, decrypts with VolatileKeyCrypto, then reads the bytes as
                        // UTF-16; a bad encoding or a decryption failure is traced and rethrown
                        // unchanged.
                        credential = Encoding.Unicode.GetString(VolatileKeyCrypto.Decrypt(Convert.FromBase64String(CryptedPassword)));
                    }
                    catch (Exception exception)
                    {
                        DownloaderTraceSource.Trace(System.Diagnostics.TraceEventType.Error, MsiDownloaderMessageConstants.GetPasswordDecryptFailure(exception.ToString()));
                        throw;
                    }

                    SecureString result = null;
                    try
                    {
                        result = new SecureString();
                        result.Import(credential);
                    }
                    catch
                    {
                        // Disposes the partly filled string if Import fails, so the password is
                        // not left in an undisposed SecureString.
                        result?.Dispose();
                        throw;
                    }

                    return result;
                }

                return null;
            }
        }
        #endregion //

        public IEnumerable<string> DecodedApplicationParameters
        {
            get
            {
                if (!string.IsNullOrEmpty(ApplicationParameters))
                {
                    // Base64 decoding runs as soon as the property is read, so a malformed string
                    // throws here. Splitting and UTF-8 decoding are deferred until the result is
                    // enumerated.
                    return SplitParameters(Convert.FromBase64String(ApplicationParameters)).Select(p => Encoding.UTF8.GetString(p));
                }

                return Enumerable.Empty<string>();
            }
        }

        #region Check process //
        /// <summary>
        /// Splits on zero bytes and drops empty pieces: {65, 0, 0, 66, 67, 0} yields {65} and {66,
        /// 67}. Leading, doubled and trailing zeros produce nothing.
        /// </summary>
        private static IEnumerable<byte[]> SplitParameters(byte[] applicationParameters)
        {
            var parameter = new List<byte>();
            for (int i = 0; i < applicationParameters.Length; i++)
            {
                if (applicationParameters[i] == 0)
                {
                    if (parameter.Count() > 0)
                    {
                        yield return parameter.ToArray();
                    }

                    parameter.Clear();
                }
                else
                {
                    parameter.Add(applicationParameters[i]);
                }
            }

            if (parameter.Count() > 0)
            {
                yield return parameter.ToArray();
            }
        }

        internal static void Check(MsiDownloaderOptions options)
        {
            // CheckHostName accepts DNS names and IPv4 or IPv6 addresses; anything it cannot
            // classify is rejected.
            if (Uri.CheckHostName(options.Host) == UriHostNameType.Unknown)
            {
                throw MsiDownloaderException.Create_InvalidHost(options.Host);
            }

            if (!string.IsNullOrEmpty(options.ApplicationPath))
            {
                // The path is escaped first, so spaces and similar characters do not fail the
                // relative-URI check.
                if (!Uri.IsWellFormedUriString(Uri.EscapeUriString(options.ApplicationPath), UriKind.Relative))
                {
                    throw MsiDownloaderException.Create_InvalidApplicationPath(options.ApplicationPath);
                }

                // A trailing slash makes KitsServicesUri a directory, so URIs resolved against it
                // are appended rather than replacing its last segment.
                if (!options.ApplicationPath.EndsWith(PATH_SEPARATOR, StringComparison.OrdinalIgnoreCase))
                {
                    options.ApplicationPath += PATH_SEPARATOR;
                }
            }

            // Login, domain and password go together: supplying one or two of them without the
            // others, for example a login and domain with no password, is rejected.
            if (!string.IsNullOrEmpty(options.Login) || !string.IsNullOrEmpty(options.Domain) || !string.IsNullOrEmpty(options.CryptedPassword))
            {
                if (string.IsNullOrEmpty(options.Login) || string.IsNullOrEmpty(options.Domain) || string.IsNullOrEmpty(options.CryptedPassword))
                {
                    throw MsiDownloaderException.Create_InvalidAuthenticationInfo();
                }
            }

            // Reads DecodedApplicationParameters only to trigger its Base64 decode; a failure
            // comes back as an invalid-encoding error carrying the original exception.
            ExceptionHelper.TryCatch(() => { var applicationParameters = options.DecodedApplicationParameters; }, exception => { throw MsiDownloaderException.Create_InvalidApplicationParametersEncoding(exception); });

            return;
        }

        internal static IEnumerable<string> ParseArgsFromExeName()
        {
            // Goes through the replaceable handler rather than calling Path.GetFileName directly.
            var exeName = _pathGetFileNameHandler(Assembly.GetExecutingAssembly().Location);

            var wellFormed = false;
            DownloaderOptions downloaderOptions = DownloaderOptions.None;
            string productId = string.Empty;
            string host = string.Empty;
            uint port = 0;
            IList<string> appPath = new List<string>();
            if (!exeName.StartsWith(COMMON_EXECUTABLE_NAME, StringComparison.OrdinalIgnoreCase))
            {
                // The first character of the name is taken as the separator, and everything after
                // its last occurrence, such as the extension, is cut: "_a_b_.exe" becomes "_a_b_".
                var separator = exeName.First();
                exeName = exeName.Substring(0, exeName.LastIndexOf(separator) + 1);
                wellFormed = KitInstallerHelper.TryDecodeKitPath(exeName, separator, out downloaderOptions, out productId, out host, out port, out appPath);
            }

            // Yields nothing when the name has the common prefix or cannot be decoded, leaving the
            // options to the real command line. As an iterator, none of this runs until the result
            // is enumerated.
            if (wellFormed)
            {
                yield return string.Format(CultureInfo.InvariantCulture, OPTION_VALUE_FORMAT, PRODUCT_PARAMETER, productId);
                yield return string.Format(CultureInfo.InvariantCulture, OPTION_VALUE_FORMAT, HOST_PARAMETER, host);
                yield return string.Format(CultureInfo.InvariantCulture, OPTION_VALUE_FORMAT, PORT_PARAMETER, port);
                if (downloaderOptions.Has(DownloaderOptions.InstallWithStandalone))
                {
                    yield return string.Format(CultureInfo.InvariantCulture, OPTION_VALUE_FORMAT, STANDALONE_INSTALLER_PARAMETER, true);
                }

                if (downloaderOptions.Has(DownloaderOptions.NoExecution))
                {
                    yield return string.Format(CultureInfo.InvariantCulture, OPTION_VALUE_FORMAT, NOEXEC_PARAMETER, true);
                }

                if (appPath.Count() > 0)
                {
                    // Path segments are joined with "/", so {"a", "b"} yields "/APPPATH:a/b".
                    yield return string.Format(CultureInfo.InvariantCulture, OPTION_VALUE_FORMAT, PATH_PARAMETER, string.Join(PATH_SEPARATOR, appPath));
                }
            }
        }

#pragma warning disable CA2211 // Non-constant fields should not be visible
        [Obsolete("This property must only be used by the unit tests assembly BravaRix.Tests")]
        internal static Func<string, string> PathGetFileNameHandler
        {
            get
            {
                return _pathGetFileNameHandler;
            }

            set
            {
                // Setting null restores Path.GetFileName, so the handler is never null.
                if (value != null)
                {
                    _pathGetFileNameHandler = value;
                }
                else
                {
                    _pathGetFileNameHandler = Path.GetFileName;
                }
            }
        }

        private static Func<string, string> _pathGetFileNameHandler = Path.GetFileName;
#pragma warning restore CA2211 // Non-constant fields should not be visible
        #endregion //
    }
}
