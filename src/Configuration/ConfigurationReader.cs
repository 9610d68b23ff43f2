using System;
using System.Configuration;

namespace Ixriren.Framework.Configuration
{
    /// <summary>
    /// Permet de manipuler les configurations Ixriren de façon unitaire ou par lot
    /// </summary>
    public static class ConfigurationReader
    {
        /// <summary>
        /// Shared by every caller in the process; ConfigPath resets the cached configuration
        /// whenever this path changes.
        /// </summary>
        private static string _defaultConfigurationPath;
        private static IConfiguration _defaultConfiguration;

        /// <summary>
        /// Chemin de base à récupérer.
        /// </summary>
        public static string ConfigPath
        {
            get { return _defaultConfigurationPath; }
            set
            {
                // Setting the same path again keeps the cached configuration, so it is not rebuilt
                // for nothing.
                if (value != _defaultConfigurationPath)
                {
                    _defaultConfigurationPath = value;
                    // Dropping the cache forces DefaultConfiguration to build again from the new
                    // path on its next read.
                    _defaultConfiguration = null;
                }
            }
        }

        /// <summary>
        /// Accède à la configuration par défaut à partir de l'emplacement par défaut courant.
        /// </summary>
        [Obsolete("This property will generate a temporary configuration file leak. Please use ConfigurationFactory.GetConfiguration and Dispose.")]
        public static System.Configuration.Configuration DefaultConfiguration
        {
            get
            {
                if (_defaultConfiguration == null)
                {
                    // Double-checked creation: the outer test skips the lock once built, the inner
                    // test stops two threads that both saw null from building it twice.
                    lock (_defaultConfigurationLock)
                    {
                        if (_defaultConfiguration == null)
                        {
                            _defaultConfiguration = ConfigurationFactory.GetConfiguration(_defaultConfigurationPath);
                        }
                    }
                }
                return _defaultConfiguration.Configuration;
            }
        }
        private static readonly object _defaultConfigurationLock = new object();

        /// <summary>
        /// Lit une configuration à partir d'un répertoire.
        /// </summary>
        /// <param name="directory">Répertoire dont on souhaite lire la configuration.</param>
        /// <returns>La configuration de ce répertoire.</returns>
        [Obsolete("This property will generate a temporary configuration file leak. Please use ConfigurationFactory.GetConfiguration and Dispose.")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "Accès historique qui a toujours 'laissé' les fichiers sur disque...")]
        public static System.Configuration.Configuration FromDirectory(string directory)
        {
            // A null or blank directory falls back to the shared default path.
            if (string.IsNullOrWhiteSpace(directory))
            {
                directory = _defaultConfigurationPath;
            }
            // The handler is never disposed here, so each call leaves its temporary file behind.
            var config = new ConfigurationDirectoryHandler(directory);
            return config.Configuration;
        }
    }
}
