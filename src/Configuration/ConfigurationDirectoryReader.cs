using System.Configuration;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Ixriren.Framework.Threading;

namespace Ixriren.Framework.Configuration
{
    /// <summary>
    /// Classe de merge des configurations depuis un (ou plusieurs) répertoire(s).
    /// </summary>
    internal class ConfigurationDirectoryReader
    {
        private readonly IConfigurationViewProvider _xmlP;
        private readonly XElement _view;

       /// <summary>
       /// Initialise une nouvelle instance de <see cref="ConfigurationDirectoryReader"/>
       /// </summary>
       /// <param name="root">Chemin racine de la configuration.</param>
        public ConfigurationDirectoryReader(string root)
        {
            // Only files with the ".cegidconfig" extension take part in the merged view.
            _xmlP = new ConfigurationViewDirectoryProvider(root, ".cegidconfig");
            // The named mutex keeps other processes from reading the same root while the view is
            // built; it is released when the using block ends.
            using (new LockMutex(root))
            {
                _view = ConfigurationAggregator.GetView(_xmlP);
            }
        }

        /// <summary>
        /// Initialise une nouvelle instance de <see cref="ConfigurationDirectoryReader"/>
        /// </summary>
        /// <param name="roots">Chemins racine de la configuration.</param>
        public ConfigurationDirectoryReader(params string[] roots)
        {
            _xmlP = new ConfigurationViewDirectoriesProvider(roots, ".cegidconfig");
            // The roots are joined with commas so the same list of folders, in the same order,
            // always maps to the same mutex.
            using (new LockMutex(string.Join(",", roots)))
            {
                _view = ConfigurationAggregator.GetView(_xmlP);
            }
        }

        /// <summary>
        /// Initialise une nouvelle instance de <see cref="ConfigurationDirectoryReader"/>
        /// </summary>
        /// <param name="provider">provider</param>
        public ConfigurationDirectoryReader(IConfigurationViewProvider provider)
        {
            _xmlP = provider;
            // No mutex here: the given provider is read without any cross-process lock.
            _view = ConfigurationAggregator.GetView(_xmlP);
        }

        /// <summary>
        /// Lit la configuration en fonction du provider, via un fichier temporaire.
        /// </summary>
        /// <returns>Retourne la configuration</returns>
        internal System.Configuration.Configuration ReadConfiguration()
        {
            string tmpPath = Path.GetTempPath();

            // A random name keeps concurrent calls from overwriting each other's temporary file.
            string nomFichier = Path.ChangeExtension(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()), ".cegidconfig");
            nomFichier = Path.Combine(tmpPath, nomFichier);

            _view.Save(nomFichier, SaveOptions.None);

            var map = new ExeConfigurationFileMap { ExeConfigFilename = nomFichier };
            // The framework configuration loader reads from a file on disk, which is why the
            // merged view is saved first.
            return ConfigurationManager.OpenMappedExeConfiguration(map, ConfigurationUserLevel.None);
        }

        internal void ReadConfiguration(string configurationFile)
        {
            // The lock is keyed on the file name only, so cache files with the same name in
            // different folders share one lock.
            using (CrossProcessLockFactory.CreateCrossProcessLock(new FileInfo(configurationFile).Name))
            {
                _view.Save(configurationFile, SaveOptions.None);
            }
        }
    }
}
