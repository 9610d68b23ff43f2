namespace Ixriren.MsiDownloader {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    // Cette classe a été générée automatiquement par la classe StronglyTypedResourceBuilder
    // à l'aide d'un outil, tel que ResGen ou Visual Studio.
    // Pour ajouter ou supprimer un membre, modifiez votre fichier .ResX, puis réexécutez ResGen
    // avec l'option /str ou régénérez votre projet VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class MsiDownloaderMessage {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal MsiDownloaderMessage() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Ixriren.MsiDownloader.Properties.MsiDownloaderMessage", typeof(MsiDownloaderMessage).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Remplace la propriété CurrentUICulture du thread actuel pour toutes
        ///   les recherches de ressources à l'aide de cette classe de ressource fortement typée.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à {0} already installed.
        /// </summary>
        internal static string AlreadyInstalled {
            get {
                return ResourceManager.GetString("AlreadyInstalled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Tentative d&apos;installation automatique pour {0}.
        /// </summary>
        internal static string AutomaticExecution {
            get {
                return ResourceManager.GetString("AutomaticExecution", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à La construction de chaîne de certificat a échouée.
        /// </summary>
        internal static string CertificateChaining {
            get {
                return ResourceManager.GetString("CertificateChaining", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Du fait d&apos;une politique de sécurité trop stricte, le téléchargement a échoué.
        ///Contactez votre technicien pour déterminer la source du problème..
        /// </summary>
        internal static string CertificateContinue {
            get {
                return ResourceManager.GetString("CertificateContinue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Le téléchargement sécurisé a échoué.
        ///Quitter l&apos;application ?.
        /// </summary>
        internal static string CertificateError {
            get {
                return ResourceManager.GetString("CertificateError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Certificat invalide.
        /// </summary>
        internal static string CertificateInvalid {
            get {
                return ResourceManager.GetString("CertificateInvalid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Le nom du serveur ne correspond pas au nom associé au certificat.
        /// </summary>
        internal static string CertificateName {
            get {
                return ResourceManager.GetString("CertificateName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Le serveur a retourné un certificat dont le nom ne correspond pas au nom du serveur.
        ///Cela peut arriver lorsque le serveur est redirigé vers un autre serveur ou un organisme spécialisé dans les contenus web.
        ///Par mesure de sécurité, le certificat reçu a été rejeté car la connexion sécurisée n&apos;a pu être établie..
        /// </summary>
        internal static string CertificateNameMismatch {
            get {
                return ResourceManager.GetString("CertificateNameMismatch", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Un certificat de sécurité n&apos;a pu être trouvé sur votre ordinateur afin de d&apos;établir une connexion sécurisée..
        /// </summary>
        internal static string CertificateNotAvailable {
            get {
                return ResourceManager.GetString("CertificateNotAvailable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à DEBUG MODE.
        /// </summary>
        internal static string DebugMode {
            get {
                return ResourceManager.GetString("DebugMode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Téléchargement.
        /// </summary>
        internal static string Download {
            get {
                return ResourceManager.GetString("Download", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Répertoire de téléchargement : {0}.
        /// </summary>
        internal static string DownloadDirectory {
            get {
                return ResourceManager.GetString("DownloadDirectory", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Téléchargement du fichier {0}.
        /// </summary>
        internal static string DownloadingMsi {
            get {
                return ResourceManager.GetString("DownloadingMsi", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à L&apos;exécutable {0} est introuvable..
        /// </summary>
        internal static string ExecutableNotFound {
            get {
                return ResourceManager.GetString("ExecutableNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Une erreur est survenue lors du démarrage de l&apos;exécutable : {0}.
        /// </summary>
        internal static string ExecutionWarning {
            get {
                return ResourceManager.GetString("ExecutionWarning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Lancement de {0}....
        /// </summary>
        internal static string ExeName {
            get {
                return ResourceManager.GetString("ExeName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Recherche d&apos;information sur le composant.
        /// </summary>
        internal static string GetInstallInfo {
            get {
                return ResourceManager.GetString("GetInstallInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Installation.
        /// </summary>
        internal static string Installation {
            get {
                return ResourceManager.GetString("Installation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Initialisation de l&apos;installation....
        /// </summary>
        internal static string InstallationInitialize {
            get {
                return ResourceManager.GetString("InstallationInitialize", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Installation de produit : {0}....
        /// </summary>
        internal static string InstallationInstallProduct {
            get {
                return ResourceManager.GetString("InstallationInstallProduct", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Les arguments fournis sont incorrect..
        /// </summary>
        internal static string InvalidArguments {
            get {
                return ResourceManager.GetString("InvalidArguments", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Lancement de l&apos;installateur....
        /// </summary>
        internal static string LaunchingInstaller {
            get {
                return ResourceManager.GetString("LaunchingInstaller", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Recherche de l&apos;exécutable....
        /// </summary>
        internal static string LocatingExecutable {
            get {
                return ResourceManager.GetString("LocatingExecutable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Mo.
        /// </summary>
        internal static string MegaByte {
            get {
                return ResourceManager.GetString("MegaByte", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Installateur.
        /// </summary>
        internal static string MsiInstaller {
            get {
                return ResourceManager.GetString("MsiInstaller", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Erreur d&apos;exécution de l&apos;installateur : {0}.
        /// </summary>
        internal static string MsiInstallerArguments {
            get {
                return ResourceManager.GetString("MsiInstallerArguments", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Impossible de décoder les paramètres de l&apos;application. {0}.
        /// </summary>
        internal static string PasswordDecryptFailure {
            get {
                return ResourceManager.GetString("PasswordDecryptFailure", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Configuration du produit.
        /// </summary>
        internal static string ProductConfiguration {
            get {
                return ResourceManager.GetString("ProductConfiguration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Fichier des produits.
        /// </summary>
        internal static string ProductsFile {
            get {
                return ResourceManager.GetString("ProductsFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Produits à installer : {0}..
        /// </summary>
        internal static string ProductsToInstall {
            get {
                return ResourceManager.GetString("ProductsToInstall", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Proxy pour le schéma {0}: {1}.
        /// </summary>
        internal static string ProxyFor {
            get {
                return ResourceManager.GetString("ProxyFor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Erreur.
        /// </summary>
        internal static string ReportError {
            get {
                return ResourceManager.GetString("ReportError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Avertissement.
        /// </summary>
        internal static string ReportWarning {
            get {
                return ResourceManager.GetString("ReportWarning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Démarrage de l&apos;exécutable....
        /// </summary>
        internal static string StartingExecutable {
            get {
                return ResourceManager.GetString("StartingExecutable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Traces des arguments passés à l&apos;utilitaire BravaRix :.
        /// </summary>
        internal static string TraceArguments {
            get {
                return ResourceManager.GetString("TraceArguments", resourceCulture);
            }
        }
    }
}
