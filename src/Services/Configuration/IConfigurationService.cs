using System;
using System.Configuration;

namespace Ixriren.Framework.Services.Configuration
{
    /// <summary>
    /// Service de configuration du hub : sections lues sous la racine de configuration.
    /// </summary>
    public interface IConfigurationService
    {
        /// <summary>
        /// Retourne la section désignée par son nom, ou null si elle n'existe pas.
        /// </summary>
        T GetSection<T>(string sectionName) where T : ConfigurationSection;

        /// <summary>
        /// Retourne la section désignée par son nom, ou <paramref name="defaultValue"/> si elle n'existe pas.
        /// </summary>
        T GetSection<T>(string sectionName, T defaultValue) where T : ConfigurationSection;

        /// <summary>
        /// Chemin de la configuration lue.
        /// </summary>
        Uri ConfigPath { get; }

        /// <summary>
        /// Racine des fichiers de configuration.
        /// </summary>
        string RootConfigPath { get; set; }
    }
}
