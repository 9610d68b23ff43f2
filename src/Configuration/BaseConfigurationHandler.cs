using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Security.Cryptography;
using System.Security.Principal;
using System.Text;

using Ixriren.Framework.Threading;
using System.Diagnostics.CodeAnalysis;

namespace Ixriren.Framework.Configuration
{
    /// <summary>
    /// Base configuration handler
    /// </summary>
    /// <remarks>
    /// Use as a base class for all configuration handelr
    /// </remarks>
    public abstract class BaseConfigurationHandler : IConfiguration
    {
        internal Func<string> ApplicationPlatformProvider
        {
            get { return _applicationPlatformProvider; }
            set { _applicationPlatformProvider = value; }
        }

        private Uri _configurationPath;
        private System.Configuration.Configuration _configuration;
        private string _configurationCachePath;
        private DateTime _configurationCacheDate;
        private bool _disposed;

        private const string CONFIG_CACHE_PATH = "ConfigCachePath";
        private const string CONFIG_CACHE_DATE = "ConfigCacheDate";

        private object _configurationLock = new object();

        /// <summary>
        /// Replaceable within the assembly so the platform lookup can be swapped out; an empty name
        /// selects the local, uncached path.
        /// </summary>
        Func<string> _applicationPlatformProvider = () => ApplicationPlatform.Name;

        /// <summary>
        /// Initialize a new instance of the base configuration handler
        /// </summary>
        /// <param name="configurationPath">Configuration path to read</param>
        protected BaseConfigurationHandler(Uri configurationPath)
        {
            this._configurationPath = configurationPath;
        }

        /// <summary>
        /// Finalize an instance of the base configuration handler
        /// </summary>
        ~BaseConfigurationHandler()
        {
            Dispose(false);
        }

        /// <summary>
        /// Configuration path to read.
        /// </summary>
        public Uri ConfigurationPath
        {
            get { return this._configurationPath; }
        }

        /// <summary>
        /// Configuration instance to return.
        /// </summary>
        public System.Configuration.Configuration Configuration
        {
            get
            {
                if (this._configuration == null)
                {
                    // The check is repeated inside the lock so that concurrent callers build the
                    // configuration only once.
                    lock (this._configurationLock)
                    {
                        // We need to lock the code because the UAC can take a while to respond,
                        // it will cancel the application and prevent the caching due to the exception.

                        if (this._configuration == null)
                        {
                            string applicationPlatform = ApplicationPlatformProvider();

                            string fileName;
                            if (!string.IsNullOrEmpty(applicationPlatform))
                            {
                                string md5;
                                using (MD5 md5Hash = MD5.Create())
                                {
                                    // The cache name is an MD5 of path plus Windows user name, so
                                    // each user and source gets a stable file, e.g. 16 bytes
                                    // giving 32 hex characters.
                                    byte[] data = md5Hash.ComputeHash(Encoding.Unicode.GetBytes(this._configurationPath + WindowsIdentity.GetCurrent().Name));
                                    md5 = ByteArrayToString(data);
                                }
                                fileName = Path.ChangeExtension(Path.Combine(ConfigurationConstants.ConfigurationCacheFolder, md5), ".cegidconfig");
                            }
                            else
                            {
                                // Without a platform, a random temporary file is used, so nothing
                                // is shared between runs.
                                fileName = Path.ChangeExtension(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()), ".cegidconfig");
                            }

                            // We need a function to read the configuration, since it is a Microsoft one or a Ixriren one
                            this.ReadConfiguration(this._configurationPath, fileName);

                            string configFileToLoad;
                            // If it is not a local application, copy the original file to a new file and load it
                            if (!string.IsNullOrEmpty(applicationPlatform))
                            {
                                string relativeFileName = Path.GetRandomFileName();
                                
                                configFileToLoad = Path.ChangeExtension(Path.Combine(Path.GetDirectoryName(fileName), relativeFileName), ".cegidconfig");
                                // The copy runs under a lock named after the cache file, so
                                // another process cannot rewrite it mid-copy.
                                using (CrossProcessLockFactory.CreateCrossProcessLock(new FileInfo(fileName).Name))
                                {
                                    // The configuration loads a private copy, leaving the shared
                                    // cache file free for other processes; Dispose deletes that
                                    // copy.
                                    File.Copy(fileName, configFileToLoad);
                                }
                                this._configurationCachePath = fileName;
                                // The cache path and its timestamp are published through
                                // ConfigurationMetadata.
                                this._configurationCacheDate = new FileInfo(this._configurationCachePath).LastWriteTime;
                            }
                            else
                            {
                                configFileToLoad = fileName;
                            }
                            this._configuration = ConfigurationManager.OpenMappedExeConfiguration(new ExeConfigurationFileMap { ExeConfigFilename = configFileToLoad }, ConfigurationUserLevel.None);
                        }
                    }
                }

                return this._configuration;
            }
        }

        /// <summary>
        /// Metadata lists received during the configuration (list of caches)
        /// </summary>
        public virtual IEnumerable<KeyValuePair<string, object>> ConfigurationMetadata
        {
            get
            {
                // Trigger the lazy initialization;
                var _ = this.Configuration;

                if (!string.IsNullOrEmpty(_configurationCachePath))
                {
                    yield return new KeyValuePair<string, object>(CONFIG_CACHE_PATH, _configurationCachePath);
                    yield return new KeyValuePair<string, object>(CONFIG_CACHE_DATE, _configurationCacheDate);
                }
            }
        }

        /// <summary>
        /// Use to read the configuration from the stuff that know how to do it
        /// </summary>
        /// <param name="configurationPath">Configuration path</param>
        /// <param name="configurationCachePath">Path of the file to write the configuration to</param>
        protected abstract void ReadConfiguration(Uri configurationPath, string configurationCachePath);

        /// <summary>
        /// Clear all temporay files
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Clear all temporary resource
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The disposal work runs only for an explicit Dispose; a finalizer run removes no
                // files.
                lock (this._configurationLock)
                {
                    if (!this._disposed)
                    {
                        this._disposed = true;

                        if (this._configuration != null)
                        {
                            // Deletes the loaded file, which is the private copy or the temporary
                            // file, never the shared cache.
                            SafeDelete(this._configuration.FilePath);

                            this._configuration = null;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Convert array of bytes into a string
        /// </summary>
        /// <param name="array">An array of bytes.</param>
        /// <returns>Hexadecimal representation of string.</returns>
        private static string ByteArrayToString(byte[] array)
        {
            var builder = new StringBuilder(array.Length * 2);
            foreach (var b in array)
                builder.AppendFormat("{0:x2}", b);
            return builder.ToString();
        }

        /// <summary>
        /// Try to delete a file ignoring any existing issue (locked, not exists).
        /// </summary>
        /// <param name="fileName">The file to delete.</param>
        private static void SafeDelete(string fileName)
        {
            // Delete errors such as locked or missing files are swallowed.
            ExceptionHelper.TryCatch(() => File.Delete(fileName), (e) => { });
        }
    }
}
