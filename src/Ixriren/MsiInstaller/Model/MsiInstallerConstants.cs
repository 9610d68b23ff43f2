using System;
using System.Collections.Generic;
using System.IO;

namespace Ixriren.MsiInstaller.Model
{
    /// <summary>
    /// Constantes du service Installeur MSI.
    /// </summary>
    public static class MsiInstallerConstants
    {
        #region Constantes

        private const string SERVICE_UPGRADECODE = "{9A0AE55F-8D02-497A-A3B2-DFEBBB04105A}";
        private const string SERVICE_PRODUCTID = "E_CEGIDMSIINSTALLER";

        private const string SERVICE_ADDRESS_FORMAT = @"http://{0}:{1}/IxrirenMsiInstallerService/";

        private const string DEFAULT_HOSTNAME = "localhost";
        private const int DEFAULT_PORT = 8086;

        private const string INSTALLER_TRACE_SOURCE = "Ixriren.MsiInstaller";

        private const string INSTALLER_LOG_FILE = @"Ixriren/IxrirenMsiInstaller/Worker.log";

        private const string IXRIREN_CERTIFICATE_COMMON_NAME = "IXRIREN";
        private const string IXRIREN_CERTIFICATE_ORGANIZATION = "IXRIREN";
        private const string IXRIREN_CERTIFICATE_LOCALITY = "LYON";
        private const string IXRIREN_CERTIFICATE_STATEORPROVINCENAME = "RHONE";
        private const string IXRIREN_CERTIFICATE_COUNTRYNAME = "FR";

        private const string IXRIREN_LOCAL_CERTIFICATE_COMMON_NAME = "IXRIREN BETA - Usage Interne seulement";
        private const string IXRIREN_LOCAL_CERTIFICATE_ORGANIZATION = "IXRIREN";
        private const string IXRIREN_LOCAL_CERTIFICATE_LOCALITY = "BOULOGNES";
        private const string IXRIREN_LOCAL_CERTIFICATE_STATEORPROVINCENAME = "92";
        private const string IXRIREN_LOCAL_CERTIFICATE_COUNTRYNAME = "FR";

        private const int MSI_LOG_FILES_DAYS = 30;

        /// <summary>
        /// Guid de produit Ixriren Desktop Service.
        /// </summary>
        public static Guid ServiceUpgradeCode
        {
            get { return new Guid(SERVICE_UPGRADECODE); }
        }

        /// <summary>
        /// ProductId du produit Ixriren Desktop Service.
        /// </summary>
        public static string ServiceProductId
        {
            get { return SERVICE_PRODUCTID; }
        }

        /// <summary>
        /// Format d'adresse du service Ixriren Desktop Service.
        /// </summary>
        public static string ServiceAddressFormat
        {
            get { return SERVICE_ADDRESS_FORMAT; }
        }

        /// <summary>
        /// Nom de machine par défaut du service.
        /// </summary>
        public static string ServiceDefaultHostName
        {
            get { return DEFAULT_HOSTNAME; }
        }

        /// <summary>
        /// Port du service.
        /// </summary>
        public static int ServiceDefaultPort
        {
            get { return DEFAULT_PORT; }
        }

        internal const string INSTALLER_HUB = "Installer";
        internal const string SYSTEM_HUB = "System";

        /// <summary>
        /// Nom du Hub des évènements Métier.
        /// </summary>
        public static string InstallerHubName
        {
            get { return INSTALLER_HUB; }
        }

        /// <summary>
        /// Nom du Hub des évènements système.
        /// </summary>
        public static string SystemHubName
        {
            get { return SYSTEM_HUB; }
        }

        /// <summary>
        /// Source de trace du service Ixriren Desktop Service.
        /// </summary>
        public static string InstallerTraceSourceName
        {
            get { return INSTALLER_TRACE_SOURCE; }
        }

        /// <summary>
        /// Retourne le nom du fichier de log du service Ixriren Desktop Service.
        /// </summary>
        public static string InstallerLogFile
        {
            // The relative path is resolved under the machine-wide application data folder, so
            // every user of the machine shares one log location.
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), INSTALLER_LOG_FILE); }
        }

        /// <summary>
        /// Retourne la durée souhaitée des fichiers de log du serveur.
        /// </summary>
        public static TimeSpan MsiLogFilesMaxAge
        {
            // The value gives a span of 30 days, with zero hours, minutes and seconds.
            get { return new TimeSpan(MSI_LOG_FILES_DAYS, 0, 0, 0); }
        }

        /// <summary>
        /// Noms des certificats valides de l'éditeur.
        /// </summary>
        public static IEnumerable<CertificateDescription> ValidCertificates
        {
            get
            {
                // A certificate matches when all five fields are equal to one of these two
                // descriptions; the order of the entries carries no meaning.
                yield return
                    new CertificateDescription()
                    {
                        CommonName = MsiInstallerConstants.IXRIREN_CERTIFICATE_COMMON_NAME,
                        Organization = MsiInstallerConstants.IXRIREN_CERTIFICATE_ORGANIZATION,
                        Locality = IXRIREN_CERTIFICATE_LOCALITY,
                        StateOrProvinceName = IXRIREN_CERTIFICATE_STATEORPROVINCENAME,
                        CountryName = IXRIREN_CERTIFICATE_COUNTRYNAME
                    };
                yield return
                    new CertificateDescription()
                    {
                        CommonName = IXRIREN_LOCAL_CERTIFICATE_COMMON_NAME,
                        Organization = IXRIREN_LOCAL_CERTIFICATE_ORGANIZATION,
                        Locality = IXRIREN_LOCAL_CERTIFICATE_LOCALITY,
                        StateOrProvinceName = IXRIREN_LOCAL_CERTIFICATE_STATEORPROVINCENAME,
                        CountryName = IXRIREN_LOCAL_CERTIFICATE_COUNTRYNAME
                    };
            }
        }
        #endregion
    }
}
