namespace Ixriren.MsiDownloader.ExceptionResources {
    /// <summary>
    ///   Une classe de ressource fortement typée destinée, entre autres, à la consultation des chaînes localisées.
    /// </summary>
    // Cette classe a été générée automatiquement par la classe StronglyTypedResourceBuilder
    // à l'aide d'un outil, tel que ResGen ou Visual Studio.
    // Pour ajouter ou supprimer un membre, modifiez votre fichier .ResX, puis réexécutez ResGen
    // avec l'option /str ou régénérez votre projet VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class MsiDownloader {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal MsiDownloader() {
        }
        
        /// <summary>
        ///   Retourne l'instance ResourceManager mise en cache utilisée par cette classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Ixriren.MsiDownloader.Properties.MsiDownloader", typeof(MsiDownloader).Assembly);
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
        ///   Recherche une chaîne localisée semblable à L&apos;installation n&apos;a pas pu aboutir. Certains produits peuvent être déjà installés ou non supportés..
        /// </summary>
        internal static string InstallationError_Cause {
            get {
                return ResourceManager.GetString("InstallationError_Cause", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Pour résoudre ce problème, veuillez contacter votre support technique..
        /// </summary>
        internal static string InstallationError_ToDo {
            get {
                return ResourceManager.GetString("InstallationError_ToDo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Les paramètres saisis pour l&apos;installation sont incorrects..
        /// </summary>
        internal static string InvalidApplicationParametersEncoding_Cause {
            get {
                return ResourceManager.GetString("InvalidApplicationParametersEncoding_Cause", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Pour résoudre ce problème, veuillez vérifier les paramètres..
        /// </summary>
        internal static string InvalidApplicationParametersEncoding_ToDo {
            get {
                return ResourceManager.GetString("InvalidApplicationParametersEncoding_ToDo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Le chemin d&apos;installation est spécifié est incorrect..
        /// </summary>
        internal static string InvalidApplicationPath_Cause {
            get {
                return ResourceManager.GetString("InvalidApplicationPath_Cause", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Pour résoudre ce problème, veuillez vérifier les paramètres..
        /// </summary>
        internal static string InvalidApplicationPath_ToDo {
            get {
                return ResourceManager.GetString("InvalidApplicationPath_ToDo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Les chemins d&apos;authentification pour l&apos;accès aux fichiers sont incorrects..
        /// </summary>
        internal static string InvalidAuthenticationInfo_Cause {
            get {
                return ResourceManager.GetString("InvalidAuthenticationInfo_Cause", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Pour résoudre ce problème, veuillez vérifier les paramètres et réessayer..
        /// </summary>
        internal static string InvalidAuthenticationInfo_ToDo {
            get {
                return ResourceManager.GetString("InvalidAuthenticationInfo_ToDo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Le nom du site est incorrect..
        /// </summary>
        internal static string InvalidHost_Cause {
            get {
                return ResourceManager.GetString("InvalidHost_Cause", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Pour résoudre ce problème, veuillez vérifier le nom du site donné et réessayer..
        /// </summary>
        internal static string InvalidHost_ToDo {
            get {
                return ResourceManager.GetString("InvalidHost_ToDo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à L&apos;installateur MSI ne doit pas avoir de dépendance..
        /// </summary>
        internal static string MsiInstallerServiceCannotHaveDependencies_Cause {
            get {
                return ResourceManager.GetString("MsiInstallerServiceCannotHaveDependencies_Cause", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Pour résoudre ce problème, veuillez contacter votre support technique..
        /// </summary>
        internal static string MsiInstallerServiceCannotHaveDependencies_ToDo {
            get {
                return ResourceManager.GetString("MsiInstallerServiceCannotHaveDependencies_ToDo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à L&apos;installateur MSI n&apos;est pas disponible..
        /// </summary>
        internal static string MsiInstallerServiceNotAvailable_Cause {
            get {
                return ResourceManager.GetString("MsiInstallerServiceNotAvailable_Cause", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Pour résoudre ce problème, veuillez contacter votre support technique..
        /// </summary>
        internal static string MsiInstallerServiceNotAvailable_ToDo {
            get {
                return ResourceManager.GetString("MsiInstallerServiceNotAvailable_ToDo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à L&apos;installateur MSI ne répond pas..
        /// </summary>
        internal static string MsiInstallerServiceNotResponding_Cause {
            get {
                return ResourceManager.GetString("MsiInstallerServiceNotResponding_Cause", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Pour résoudre ce problème, veuillez contacter votre support technique..
        /// </summary>
        internal static string MsiInstallerServiceNotResponding_ToDo {
            get {
                return ResourceManager.GetString("MsiInstallerServiceNotResponding_ToDo", resourceCulture);
            }
        }
    }
}
