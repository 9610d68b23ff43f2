using System;

namespace Ixriren.MsiInstaller.Model
{
    /// <summary>
    /// Évènements de progression envoyés par le service Installeur MSI (Hub « Installer »).
    /// </summary>
    /// <remarks>
    /// Every member is declared here, not inherited, because the hub events are bound from
    /// <c>typeof(IInstallerProgression).GetMethods()</c>; name is the MSI product name.
    /// </remarks>
    public interface IInstallerProgression
    {
        /// <summary>
        /// L'installation démarre.
        /// </summary>
        void WorkerInitializing();

        /// <summary>
        /// Début de l'installation d'un produit.
        /// </summary>
        void WorkerBeginInstall(string name);

        /// <summary>
        /// Fin de l'installation d'un produit.
        /// </summary>
        void WorkerEndInstall(string name);

        /// <summary>
        /// L'installation est terminée, en succès ou en échec.
        /// </summary>
        void WorkerCompleted();

        /// <summary>
        /// L'installation d'un produit a échoué.
        /// </summary>
        void WorkerFailed(Exception exception, string name);

        /// <summary>
        /// Début du package MSI.
        /// </summary>
        void MsiBeginInstall(string name);

        /// <summary>
        /// Fin du package MSI.
        /// </summary>
        void MsiEndInstall(string name);

        /// <summary>
        /// Pas de progression du package MSI.
        /// </summary>
        void MsiSetIncrement(string name, int value);

        /// <summary>
        /// Maximum de progression du package MSI.
        /// </summary>
        void MsiSetMaximum(string name, int value);

        /// <summary>
        /// Position de progression du package MSI.
        /// </summary>
        void MsiSetPosition(string name, int value);

        /// <summary>
        /// Avance la progression du package MSI d'un pas.
        /// </summary>
        void MsiStepForward(string name);
    }
}
