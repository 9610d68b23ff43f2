using System;
using System.Collections.Generic;
using System.Globalization;
using Microsoft.AspNet.SignalR.Client;
using Microsoft.AspNet.SignalR.Client.Hubs;

namespace Ixriren.MsiInstaller.Model.Client
{
    /// <summary>
    /// Client du service Installeur MSI.
    /// </summary>
    public class MsiInstallerServiceClient : IDisposable
    {
        /// <summary>
        /// Première version du service qui donne l'état de l'installation et sait l'annuler.
        /// </summary>
        private static readonly Version InstallationStatusVersion = new Version(2, 0);

        private HubConnection _connection;

        private IHubProxy _installerHub;

        private IHubProxy _systemHub;

        /// <summary>
        /// Connexion au service sur la machine et le port par défaut.
        /// </summary>
        /// <param name="installerProgression">Les évènements d'installation, ou null.</param>
        /// <param name="systemProgression">Les évènements système, ou null.</param>
        public MsiInstallerServiceClient(IInstallerProgression installerProgression, ISystemProgression systemProgression)
            : this(MsiInstallerConstants.ServiceDefaultHostName, MsiInstallerConstants.ServiceDefaultPort, installerProgression, systemProgression)
        {
        }

        /// <summary>
        /// Connexion au service sur la machine et le port donnés.
        /// </summary>
        /// <param name="hostName">Nom de la machine du service.</param>
        /// <param name="port">Port du service.</param>
        /// <param name="installerProgression">Les évènements d'installation, ou null.</param>
        /// <param name="systemProgression">Les évènements système, ou null.</param>
        public MsiInstallerServiceClient(string hostName, int port, IInstallerProgression installerProgression, ISystemProgression systemProgression)
        {
            _connection = new HubConnection(string.Format(CultureInfo.InvariantCulture, MsiInstallerConstants.ServiceAddressFormat, hostName, port));
            _installerHub = _connection.CreateHubProxy(MsiInstallerConstants.InstallerHubName);
            _systemHub = _connection.CreateHubProxy(MsiInstallerConstants.SystemHubName);
            if (installerProgression != null)
            {
                _installerHub.OnInterface(installerProgression);
            }
            // The system events are always bound: a shutdown of the service stops this connection.
            _systemHub.OnInterface<ISystemProgression>(new SystemProgression(this, systemProgression));
            try
            {
                _connection.Start().GetAwaiter().GetResult();
            }
            catch
            {
                _connection.Dispose();
                throw;
            }
        }

        /// <summary>
        /// Version du service.
        /// </summary>
        public Version GetVersion()
        {
            return _installerHub.Invoke<Version>("GetVersion").GetAwaiter().GetResult();
        }

        /// <summary>
        /// Mise à jour du service par le package MSI donné.
        /// </summary>
        /// <param name="msiFilePath">Chemin du package MSI du service.</param>
        public void SelfUpdate(string msiFilePath)
        {
            _installerHub.Invoke("SelfUpdate", msiFilePath).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Démarre l'installation des produits ; la fin est signalée par <see cref="IInstallerProgression.WorkerCompleted"/>.
        /// </summary>
        /// <param name="products">Les packages à installer, dans l'ordre.</param>
        /// <param name="productIdToUninstall">Le produit à désinstaller, ou une chaîne vide.</param>
        public void Install(List<MsiProduct> products, string productIdToUninstall)
        {
            _installerHub.Invoke("Install", products, productIdToUninstall).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Indique si le service donne l'état de l'installation en cours.
        /// </summary>
        public bool SupportsInstallationStatus
        {
            get { return GetVersion() >= InstallationStatusVersion; }
        }

        /// <summary>
        /// Indique si une installation est en cours.
        /// </summary>
        public bool InstallationInProgress()
        {
            return _installerHub.Invoke<bool>("InstallationInProgress").GetAwaiter().GetResult();
        }

        /// <summary>
        /// Erreur de la dernière installation, ou null.
        /// </summary>
        public Exception InstallationLastError()
        {
            return _installerHub.Invoke<Exception>("InstallationLastError").GetAwaiter().GetResult();
        }

        /// <summary>
        /// Indique si le service sait annuler l'installation en cours.
        /// </summary>
        public bool SupportsCancellation
        {
            get { return GetVersion() >= InstallationStatusVersion; }
        }

        /// <summary>
        /// Annule l'installation en cours.
        /// </summary>
        public void Cancel()
        {
            _installerHub.Invoke("Cancel").GetAwaiter().GetResult();
        }

        /// <summary>
        /// Ferme la connexion au service.
        /// </summary>
        internal void StopConnection()
        {
            _connection.Stop();
        }

        /// <summary>
        /// Ferme la connexion et libère ses ressources.
        /// </summary>
        public void Dispose()
        {
            _connection.Dispose();
        }
    }
}
