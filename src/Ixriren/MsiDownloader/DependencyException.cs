using System;

namespace Ixriren.MsiDownloader
{
    /// <summary>
    /// Levée quand un produit du kit ne peut pas être téléchargé (fichier MSI manquant).
    /// </summary>
    internal class DependencyException : Exception
    {
        public DependencyException(string message)
            : base(message)
        {
        }
    }
}
