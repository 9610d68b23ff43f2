using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Ixriren.Framework.Reflection;

namespace Ixriren.Framework.Configuration
{
    /// <summary>
    /// Handles the configuration files output.
    /// </summary>
    public static class ConfigurationWriter
    {
        private const string COMMON_CONFIG_FILE = "Common.cegidconfig";
        private const string SPECIFIC_CONFIG_FILE = "Specific.cegidconfig";
        private const string CONFIG_TECHNICAL_SECTION = "configSections";


        /// <summary>
        /// Cleans the folder.
        /// </summary>
        /// <param name="folder">The folder to clean.</param>
        private static void CleanFolder(string folder)
        {
            //on prends toutes les anciennes configurations, vu qu'on va les regénérer.
            if (Directory.Exists(folder))
            {
                // Only top-level files with this extension are removed; other files and subfolders
                // stay.
                foreach (var fileName in Directory.GetFiles(folder, "*.cegidconfig", SearchOption.TopDirectoryOnly))
                {
                    if (File.Exists(fileName))
                    {
                        File.Delete(fileName);
                    }
                }
            }
        }

        /// <summary>
        /// Saves to config folder.
        /// </summary>
        /// <param name="configurationFilePath">The configuration file path.</param>
        /// <param name="folder">The destination folder.</param>
        private static void SaveToConfigFolder(string configurationFilePath, string folder)
        {
            //on charge le doc depuis le chemin.
            var xMyDoc = XDocument.Load(configurationFilePath);

            // The old files are removed before writing, so sections dropped from the configuration
            // do not linger.
            CleanFolder(folder);

            //on prends tous les parents.
            foreach (var parent in xMyDoc.Root.Elements())
            {
                //on va chercher le chemin.
                var fichier = Path.Combine(folder, parent.Name + ".cegidconfig");

                //on crée un nouveau doc cegidconfig.
                new XDocument(new XElement("configuration", parent)).Save(fichier);
            }

            // Remove versions in the configuration files
            ConfigurationHelper.RemoveVersionInConfigurationFile(Path.Combine(folder, CONFIG_TECHNICAL_SECTION + ".cegidconfig"));
        }

        /// <summary>
        /// Removes the sections by rule.
        /// </summary>
        /// <param name="sectionGroup">The section group.</param>
        /// <param name="isExcluded">The bloc to determine if a section is to be excluded.</param>
        private static void RemoveSectionsByRule(ConfigurationSectionGroup sectionGroup, Func<ConfigurationSection, bool> isExcluded)
        {
            // ToArray takes a snapshot because groups are removed while iterating; children are
            // processed first so emptied groups can be dropped.
            foreach (var group in sectionGroup.SectionGroups.OfType<ConfigurationSectionGroup>().ToArray())
            {
                RemoveSectionsByRule(group, isExcluded);
                if (group.Sections.Count == 0 && group.SectionGroups.Count == 0)
                {
                    sectionGroup.SectionGroups.Remove(group.Name);
                }
            }

            // Iterates backwards so RemoveAt does not shift indexes still to be visited.
            for (int i = sectionGroup.Sections.Count - 1; i >= 0; i--)
            {
                bool exclude = false;
                try
                {
                    ConfigurationSection section = sectionGroup.Sections[i];
                    // Only sections declared in this file are candidates; inherited ones are kept.
                    // Mono never sets IsDeclared: there, a section written in the file stands for it.
                    bool declared = section.SectionInformation.IsDeclared || (Type.GetType("Mono.Runtime") != null && section.ElementInformation.IsPresent);
                    exclude = declared && isExcluded(section);
                }
                catch (ConfigurationErrorsException)
                {
                    // it means the type is probably not available
                    // so we except here it the excluded action is looking for a type
                    // i.e. with the CommonConfigurationAttribute

                    exclude = isExcluded(new FakeConfigurationSection());
                }
                if (exclude)
                {
                    sectionGroup.Sections.RemoveAt(i);
                }
            }
        }

        private static bool IsCommonConfiguration(ConfigurationSection section)
        {
            return section.GetType().Attributes<CommonConfigurationAttribute>(true).Any(); 
        }

        private static void CheckConfigurationAndFolder(System.Configuration.Configuration configuration, string folder)
        {
            if (configuration == null)
            {
                throw CommonException.Create_CONFIGURATION_SAVENOCONF();
            }
            if (folder == null || !Directory.Exists(folder))
            {
                throw CommonException.Create_CONFIGURATION_SAVENOFOLDER(folder);
            }
            // Saving first flushes pending changes, so the file copied afterwards is current.
            configuration.Save();
        }

        /// <summary>
        /// Saves the specified configuration.
        /// <para>Calculates the split between common and specific options.</para>
        /// </summary>
        /// <param name="configuration">The configuration.</param>
        /// <param name="folder">The folder path.</param>
        public static void Save(System.Configuration.Configuration configuration, string folder)
        {
            CheckConfigurationAndFolder(configuration, folder);
            // Without a common subfolder, every section goes to the folder as-is.
            if (!ConfigurationHelper.HasCommonFolder(folder))
            {
                SaveWithoutSplitting(configuration, folder);
                return;
            }

            string tempDirectory = Path.GetTempPath();
            Guid guid = Guid.NewGuid();

            string workingPath = Path.Combine(tempDirectory, guid.ToString());

            try
            {
                var commonTempFileName = Path.Combine(workingPath, COMMON_CONFIG_FILE);
                var specificTempFileName = Path.Combine(workingPath, SPECIFIC_CONFIG_FILE);

                Directory.CreateDirectory(workingPath);
                // Two copies of the same file are made, then trimmed in opposite ways so each
                // section ends up in exactly one of them.
                File.Copy(configuration.FilePath, commonTempFileName);
                File.Copy(configuration.FilePath, specificTempFileName);

                //on crée le mapping avec le fichier qui permet de brouiller les configurations dans le cas d'une configuration shardée
                var commonConfig = ConfigurationManager.OpenMappedExeConfiguration(new ExeConfigurationFileMap { ExeConfigFilename = commonTempFileName }, ConfigurationUserLevel.None);
                var specificConfig = ConfigurationManager.OpenMappedExeConfiguration(new ExeConfigurationFileMap { ExeConfigFilename = specificTempFileName }, ConfigurationUserLevel.None);

                //on enlève tous les groupes qui ne sont pas commun
                RemoveSectionsByRule(commonConfig.RootSectionGroup,
                    s => !IsCommonConfiguration(s)
                );

                //on enlève tous les groupes commun
                RemoveSectionsByRule(specificConfig.RootSectionGroup,
                    IsCommonConfiguration
                );

                //on save les configurations
                commonConfig.Save();
                specificConfig.Save();

                //On dé-fusionne le doc.
                //Le common copie de ref va dans la partie commune du répertoir idem pour le spécific
                SaveToConfigFolder(commonTempFileName, ConfigurationHelper.CommonFolder(folder));
                SaveToConfigFolder(specificTempFileName, folder);
            }
            finally
            {
                // The temporary working folder is removed even when splitting fails.
                if (Directory.Exists(workingPath))
                {
                    Directory.Delete(workingPath, true);
                }
            }
        }

        /// <summary>
        /// Saves the configuration's section in its separate files in the folder,
        /// recreating the configSections file.
        /// </summary>
        /// <param name="configuration">The configuration.</param>
        /// <param name="folder">The folder.</param>
        public static void SaveWithoutSplitting(System.Configuration.Configuration configuration, string folder)
        {
            CheckConfigurationAndFolder(configuration, folder);
            //grace à save(), on arrive jusqu'ici avec un fichier de conf à jour.
            SaveToConfigFolder(configuration.FilePath, folder);
        }
     

        class FakeConfigurationSection : ConfigurationSection
        {
            public FakeConfigurationSection() { }
        }
    }
    
}
