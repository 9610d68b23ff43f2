/*
 * Refreshes a local cache file from an HTTP or HTTPS configuration address, sending a hash of the
 * cache's current content as an entity tag so the server can answer "not modified".
 * ReadConfiguration downloads under a cross-process lock, treats a not-modified reply as success
 * and wraps any other web failure.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using Ixriren.Framework.Net;
using Ixriren.Framework.Threading;

namespace Ixriren.Framework.Configuration
{
    /// <summary>
    /// Fournisseur de configuration à partir de HTTP.
    /// </summary>
    public class ConfigurationHttpHandler : BaseConfigurationHandler
    {
        private const string IFNONEMATCH_HEADER = "If-None-Match";

        /// <summary>
        /// Static, so every handler instance in the process creates its clients through this one
        /// factory, and replacing it affects all of them.
        /// </summary>
        internal static IWebClientFactory _webClientFactory = new SystemWebClientFactory();
        /// <summary>
        /// Default not-modified test: a response exists and its status is 304. A null response
        /// counts as a failure.
        /// </summary>
        internal Func<HttpWebResponse, bool> _isNotModifiedResponse = r => { return r != null && r.StatusCode == HttpStatusCode.NotModified; };

        /// <summary>
        /// Initializes a new instance of the <see cref="ConfigurationHttpHandler"/> class.
        /// </summary>
        /// <param name="configurationPath">Chemin vers la configuration (http/https)</param>
        public ConfigurationHttpHandler(Uri configurationPath)
            : base(configurationPath)
        {
            Check.CheckIsNotNull(configurationPath, () => Check.ThrowNull("configurationPath"));
            // Throws unless the upper-cased scheme is HTTP or HTTPS; "Http" passes, "ftp" is
            // rejected.
            if (configurationPath.Scheme.ToUpperInvariant() != ConfigurationFactory.HTTP_SCHEME &
                configurationPath.Scheme.ToUpperInvariant() != ConfigurationFactory.HTTPS_SCHEME)
            {
                throw CommonException.Create_CONFIGURATION_BADURISCHEME(configurationPath.Scheme);
            }
        }

        internal Func<HttpWebResponse, bool> IsNotModifiedResponse
        {
            get { return _isNotModifiedResponse; }
            set { _isNotModifiedResponse = value; }
        }

        /// <summary>
        /// Méthode permettant de lire la configuration
        /// </summary>
        /// <param name="configurationPath">Chemin absolu de la ressource de configuration à utiliser.</param>
        /// <param name="configurationCachePath">Chemin du fichier cache utilisé pour cette ressource.</param>
        protected override void ReadConfiguration(Uri configurationPath, string configurationCachePath)
        {
            using (IWebClient client = _webClientFactory.CreateInstance())
            {
                // compute file hash
                string cacheHash = null;
                if (File.Exists(configurationCachePath))
                {
                    using (MD5 md5Hash = MD5.Create())
                    {
                        // Hashes the file's text encoded as UTF-16, then Base64-encodes it; the
                        // server matches only if it builds its entity tag the same way.
                        cacheHash = Convert.ToBase64String(md5Hash.ComputeHash(Encoding.Unicode.GetBytes(File.ReadAllText(configurationCachePath))));
                    }
                }

                ExceptionHelper.TryCatch<WebException, NotSupportedException>(
                    () =>
                    {
                        // get configuration from URI
                        if (cacheHash != null)
                        {
                            // Entity tags are quoted strings, hence the added quotes. Sent only
                            // when a cache file exists, so a first read always downloads.
                            client.Headers.Add(IFNONEMATCH_HEADER, "\"" + cacheHash + "\"");
                        }

                        // The lock is named from the file name alone, so same-named caches in
                        // different folders share one lock. The file is rewritten only after the
                        // download returns.
                        using (CrossProcessLockFactory.CreateCrossProcessLock(new FileInfo(configurationCachePath).Name))
                        {
                            // update cache
                            File.WriteAllText(configurationCachePath, client.DownloadString(configurationPath));
                        }
                    },
                    e =>
                    {
                        WebException webE = e as WebException;
                        HttpWebResponse webResponse = webE != null ? webE.Response as HttpWebResponse : null;
                        // A 304 reaches this handler as a WebException with ProtocolError status;
                        // the existing cache file is then kept as is.
                        if (webE != null && webE.Status == WebExceptionStatus.ProtocolError && IsNotModifiedResponse(webResponse))
                        {
                            // we are already using the latest configuration: no change here
                        }
                        else
                        {
                            throw CommonException.Create_CONFIGURATION_WEBERROR(configurationPath, e);
                        }
                    });
            }
        }
    }
}
