namespace Ixriren.Framework.Configuration
{
    using System;
    using System.Configuration;
    using System.IO;
    using System.Linq;
    using System.Xml.Linq;

    /// <summary>
    /// Gestionnaire de configuration pour les applications Ixriren
    /// </summary>
    [Obsolete("Reserved for Ixriren Live Update")]
#pragma warning disable CA1063 // Implement IDisposable Correctly
    public class IxrirenConfigurationManager : IDisposable
#pragma warning restore CA1063 // Implement IDisposable Correctly
    {
        /// <summary>
        /// Liste des chemins où se trouvent les fichiers de configuration non fusionnés
        /// </summary>
        private string[] _paths;

        /// <summary>
        /// Configuration manager
        /// </summary>
        private System.Configuration.Configuration _configuration;

        /// <summary>
        /// Indique si l'objet a été disposé ou non
        /// </summary>
        private bool disposed;

        /// <summary>
        /// Initializes a new instance of the <see cref="IxrirenConfigurationManager"/> class.
        /// </summary>
        /// <param name="paths">The paths.</param>
        public IxrirenConfigurationManager(params string[] paths)
        {
            _paths = paths;
        }

        /// <summary>
        /// Gets the section.
        /// </summary>
        /// <typeparam name="T">Type de la section</typeparam>
        /// <param name="sectionName">Name of the section.</param>
        /// <returns>The section</returns>
        public T GetSection<T>(string sectionName) where T : ConfigurationSection
        {
            // This overload never throws and returns null when the section is absent.
            return GetSection<T>(sectionName, false);
        }

        /// <summary>
        /// Gets the section.
        /// </summary>
        /// <typeparam name="T">Type de la section</typeparam>
        /// <param name="sectionName">Name of the section.</param>
        /// <param name="defaultValue">The default value.</param>
        /// <returns>The section</returns>
        public T GetSection<T>(string sectionName, T defaultValue) where T : ConfigurationSection
        {
            // The fallback is applied only when the section is null. Blank names also lead to the
            // fallback.
            var section = GetSection<T>(sectionName, false);
            if (section == null)
            {
                section = defaultValue;
            }

            return section;
        }

        /// <summary>
        /// Gets the section.
        /// </summary>
        /// <typeparam name="T">Type de la section</typeparam>
        /// <param name="sectionName">Name of the section.</param>
        /// <param name="throwError">if set to <c>true</c> [throw error].</param>
        /// <returns>The section</returns>
        /// <exception cref="System.ArgumentNullException">sectionName</exception>
        /// <exception cref="System.InvalidOperationException">The configuration section is null</exception>
        public T GetSection<T>(string sectionName, bool throwError) where T : ConfigurationSection
        {
            // A blank name returns null without reading any files unless throwError is set.
            if (string.IsNullOrWhiteSpace(sectionName))
            {
                if (throwError)
                {
                    throw new ArgumentNullException(nameof(sectionName));
                }

                return default(T);
            }

            T section = null;
            if (_configuration == null)
            {
                // The configuration is read lazily on the first request and reused afterwards.
                ReadConfiguration(_paths);
            }

            if (_configuration != null)
            {
                section = _configuration.GetSection<T>(sectionName);
            }

            if (throwError && section == null)
            {
                throw new InvalidOperationException(CbpMessageIDConstants.GetConfigurationSectionIsNull(sectionName));
            }

            return section;
        }

        /// <summary>
        /// Saves the configuration.
        /// </summary>
        public void Save()
        {
            // Saves into the first path. This throws when the manager was built with no paths.
            SaveAs(_paths.First());
        }

        /// <summary>
        /// Saves the configuration As.
        /// </summary>
        /// <param name="path">The path.</param>
        public void SaveAs(string path)
        {
            // Returns silently for a blank or missing folder, so nothing is written.
            if (string.IsNullOrWhiteSpace(path) || !Directory.Exists(Path.IsPathRooted(path) ? path : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, path)))
            {
                return;
            }

            this.InternalSave(path);
        }

        /// <summary>
        /// Internals the save.
        /// </summary>
        /// <param name="path">The path.</param>
        private void InternalSave(string path)
        {
            if (_configuration != null && path != null)
            {
                if (string.IsNullOrWhiteSpace(path))
                {
                    path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Config");
                }

                if (!Path.IsPathRooted(path))
                {
                    path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, path);
                }

                if (Directory.Exists(path))
                {
                    // The merged configuration is first saved to its own file and then reloaded as
                    // XML so that each top-level section can be written to a separate file.
                    _configuration.Save();
                    XDocument doc = XDocument.Load(_configuration.FilePath);
                    // The folder's existing files are deleted and rewritten under a mutex named
                    // after the path, so other processes do not see a half-written set.
                    using (new LockMutex(path))
                    {
                        string[] files = Directory.GetFiles(path, "*" + ConfigurationConstants.ConfigurationFileExtension, SearchOption.TopDirectoryOnly);
                        foreach (var file in files)
                        {
                            if (File.Exists(file))
                            {
                                File.Delete(file);
                            }
                        }

                        foreach (var elem in doc.Root.Elements())
                        {
                            string fileName = Path.Combine(path, elem.Name + ConfigurationConstants.ConfigurationFileExtension);
                            // Each section is wrapped in its own configuration root, one file per
                            // element name. configSections gets a file too.
                            new XDocument(new XElement("configuration", elem)).Save(fileName);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Lit la configuration.
        /// </summary>
        /// <param name="directories">The directories.</param>
        private void ReadConfiguration(System.Collections.Generic.IEnumerable<string> directories)
        {
            // Duplicate directories are dropped, keeping the first occurrence, so the same folder
            // is never merged twice.
            System.Collections.Generic.List<string> uniqueDirectories = new System.Collections.Generic.List<string>();
            foreach (var directory in directories)
            {
                if (!uniqueDirectories.Contains(directory))
                {
                    uniqueDirectories.Add(directory);
                }
            }

            System.Collections.Generic.List<string> filePaths = new System.Collections.Generic.List<string>();
            foreach (string directory in uniqueDirectories)
            {
                // Each directory is first turned into its own merged file, and those files are
                // then merged in directory order, so later directories win.
                var dirReader = new ConfigurationDirectoryReader(directory);
                System.Configuration.Configuration config = dirReader.ReadConfiguration();
                filePaths.Add(config.FilePath);
            }

            IConfigurationViewProvider fileProvider = new ConfigurationViewFileProvider(filePaths.ToArray());
            var fileReader = new ConfigurationDirectoryReader(fileProvider);
            this._configuration = fileReader.ReadConfiguration();

            // The per-directory merge files are temporary and are deleted once the combined
            // configuration is loaded.
            foreach (string filePath in filePaths)
            {
                if (File.Exists(filePath))
                {
                    File.Delete(filePath);
                }
            }
        }

        /// <summary>
        /// Finalise the instance of <see cref="IxrirenConfigurationManager"/> class
        /// <see cref="Dispose()" />
        /// </summary>
        ~IxrirenConfigurationManager()
        {
            Dispose(false);
        }

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
#pragma warning disable CA1063 // Implement IDisposable Correctly
        public void Dispose()
#pragma warning restore CA1063 // Implement IDisposable Correctly
        {
            this.Dispose(true);
#pragma warning disable CA1816 // Dispose methods should call SuppressFinalize
            GC.SuppressFinalize(this);
#pragma warning restore CA1816 // Dispose methods should call SuppressFinalize
        }

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        /// <param name="disposing">if set to <c>true</c> [disposing].</param>
        private void Dispose(bool disposing)
        {
            // Deletes the combined configuration's file. From the finalizer the path stays empty,
            // so nothing is deleted there.
            if (!disposed)
            {
                string filePath = string.Empty;
                if (disposing && _configuration != null)
                {
                    filePath = _configuration.FilePath;
                    _configuration = null;
                }

                if (File.Exists(filePath))
                {
                    File.Delete(filePath);
                }

                disposed = true;
            }
        }
    }
}
