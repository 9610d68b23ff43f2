using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;

namespace Ixriren.Framework.Configuration
{
    /// <summary>
    /// Gestionnaire de configurations par fichier.
    /// </summary>
    public class ConfigurationDirectoryHandler : BaseConfigurationHandler
    {
        private const string CONFIG_COMMON_PATH = "ConfigCommonPath";
        private bool _disableDirectoryException = false;
        private string _configurationCommonPath;
        private bool _includeCommon;

        /// <summary>
        /// Initializes a new instance of the <see cref="ConfigurationDirectoryHandler"/> class.
        /// </summary>
        /// <param name="rootConfigurationPath">Chemin du répertoire de configuration.</param>
        [SuppressMessage("Microsoft.Design", "CA1057:StringUriOverloadsCallSystemUriOverloads", Justification = "Must call the other 'string' constructor to share same behaviour")]
        public ConfigurationDirectoryHandler(string rootConfigurationPath)
            : this(rootConfigurationPath, true)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ConfigurationDirectoryHandler"/> class.
        /// </summary>
        /// <param name="rootConfigurationPath">Chemin du répertoire de configuration.</param>
        /// <param name="includeCommon">Régit l'inclusion de la ConfigCommon.</param>
        public ConfigurationDirectoryHandler(string rootConfigurationPath, bool includeCommon)
            : this(ConfigurationFactory.GetAbsoluteConfigPath(rootConfigurationPath), includeCommon)
        {
            // With an empty path the default folder is used, and a missing or empty folder is then
            // tolerated instead of raising an error.
            _disableDirectoryException = string.IsNullOrEmpty(rootConfigurationPath);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ConfigurationDirectoryHandler"/> class.
        /// </summary>
        /// <param name="configurationPath">Chemin du répertoire de configuration</param>
        public ConfigurationDirectoryHandler(Uri configurationPath)
            : this(configurationPath, true)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ConfigurationDirectoryHandler"/> class.
        /// </summary>
        /// <param name="configurationPath">Chemin du répertoire de configuration.</param>
        /// <param name="includeCommon">Régit l'inclusion de la ConfigCommon.</param>
        public ConfigurationDirectoryHandler(Uri configurationPath, bool includeCommon)
            : base(configurationPath)
        {
            Check.CheckIsNotNull(configurationPath, () => Check.ThrowNull("configurationPath"));
            _includeCommon = includeCommon;

            // Only file URIs are accepted here; http and https go to ConfigurationHttpHandler.
            if (configurationPath.Scheme.ToUpperInvariant() != ConfigurationFactory.FILE_SCHEME)
            {
                throw CommonException.Create_CONFIGURATION_BADURISCHEME(configurationPath.Scheme);
            }
        }

        /// <summary>
        /// Méta-données de la configuration.
        /// </summary>
        public override IEnumerable<KeyValuePair<string, object>> ConfigurationMetadata
        {
            get
            {
                foreach (var item in base.ConfigurationMetadata)
                {
                    yield return item;
                }

                // ConfigCommonPath is reported only after a read has found the common folder.
                if (!string.IsNullOrEmpty(_configurationCommonPath))
                {
                    yield return new KeyValuePair<string, object>(CONFIG_COMMON_PATH, _configurationCommonPath);
                }
            }
        }

        /// <summary>
        /// Méthode permettant de lire la configuration
        /// </summary>
        /// <param name="configurationPath">Chemin absolu de la ressource de configuration à utiliser.</param>
        /// <param name="configurationCachePath">Chemin du fichier cache utilisé pour cette ressource.</param>
        protected override void ReadConfiguration(Uri configurationPath, string configurationCachePath)
        {
            Check.CheckIsNotNull(configurationPath, () => Check.ThrowNull("configurationPath"));

            string configurationDirectory = configurationPath.LocalPath;

            // The check fails both when the folder cannot be read and when it holds no
            // .cegidconfig file at its top level.
            if (!_disableDirectoryException)
            {
                ExceptionHelper.TryCatch<UnauthorizedAccessException, DirectoryNotFoundException, IOException>(
                    () =>
                {
                    if (System.IO.Directory.GetFiles(configurationDirectory, "*.cegidconfig", SearchOption.TopDirectoryOnly).Count() == 0)
                    {
                        throw CommonException.Create_CONFIGURATION_NOCONFIGURATIONFILE(configurationDirectory);
                    }
                },
                e => { throw CommonException.Create_CONFIGURATION_MISSINGDIRECTORY(configurationDirectory); });
            }

            // The local folder comes first in the list and the common folder second, and the merge
            // follows that order.
            IList<string> directoryPathList = new List<string> { configurationDirectory };

            if (_includeCommon)
            {
                // The common folder is the sibling "ConfigCommon" of the configuration folder; for
                // example, C:\App\Config gives C:\App\ConfigCommon.
                string configurationCommon = Path.GetFullPath((Path.Combine(configurationDirectory, "../ConfigCommon")));
                // A missing common folder is skipped without error.
                if (System.IO.Directory.Exists(configurationCommon))
                {
                    directoryPathList.Add(configurationCommon);
                    _configurationCommonPath = configurationCommon;
                }
            }

            var reader = new ConfigurationDirectoryReader(directoryPathList.ToArray());
            reader.ReadConfiguration(configurationCachePath);
        }
    }
}
