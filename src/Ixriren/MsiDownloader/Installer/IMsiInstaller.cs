using System;
using System.Collections.Generic;
using Ixriren.Framework.Deployment;

namespace Ixriren.MsiDownloader.Installer
{
    /// <summary>
    /// Installe les MSI téléchargés (installateur autonome ou service d'installation).
    /// </summary>
    internal interface IMsiInstaller : IDisposable
    {
        /// <summary>
        /// Vérifie la présence de l'installateur et le déploie si besoin.
        /// </summary>
        void CheckAndDeployInstaller();

        /// <summary>
        /// Installe les produits avec les propriétés MSI données.
        /// </summary>
        void Install(IList<ProductDescription> msiProducts, IDictionary<string, string> msiParameters);

        /// <summary>
        /// Indique si une installation en cours peut être annulée.
        /// </summary>
        bool SupportsCancellation { get; }

        /// <summary>
        /// Annule l'installation en cours.
        /// </summary>
        void Cancel();
    }
}
