using Ixriren.Framework.Deployment;

namespace Ixriren.MsiDownloader
{
    /// <summary>
    /// Contexte de téléchargement / installation d'un kit.
    /// </summary>
    internal class MsiDownloaderContext
    {
        /// <summary>
        /// Répertoire de travail où sont téléchargés la configuration et les MSI.
        /// </summary>
        public string WorkingPath { get; set; }

        /// <summary>
        /// Produit principal du kit (celui demandé).
        /// </summary>
        public ProductDescription MainKitProduct { get; set; }

        /// <summary>
        /// Produits du kit restant à installer, dépendances en premier.
        /// </summary>
        public ProductDescription[] KitProducts { get; set; }

        /// <summary>
        /// Chemin du fichier de configuration du kit téléchargé.
        /// </summary>
        public string KitConfigurationFileName { get; set; }
    }
}
