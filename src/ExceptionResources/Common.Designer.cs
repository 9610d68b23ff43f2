namespace Ixriren.Framework.ExceptionResources {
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
    internal class Common {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Common() {
        }
        
        /// <summary>
        ///   Retourne l'instance ResourceManager mise en cache utilisée par cette classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Ixriren.Framework.Properties.Common", typeof(Common).Assembly);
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
        
        internal static string CONFIGURATION_BADURI_Cause {
            get {
                return ResourceManager.GetString("CONFIGURATION_BADURI_Cause", resourceCulture);
            }
        }
        
        internal static string CONFIGURATION_BADURI_ToDo {
            get {
                return ResourceManager.GetString("CONFIGURATION_BADURI_ToDo", resourceCulture);
            }
        }
        
        internal static string CONFIGURATION_BADURISCHEME_Cause {
            get {
                return ResourceManager.GetString("CONFIGURATION_BADURISCHEME_Cause", resourceCulture);
            }
        }
        
        internal static string CONFIGURATION_BADURISCHEME_ToDo {
            get {
                return ResourceManager.GetString("CONFIGURATION_BADURISCHEME_ToDo", resourceCulture);
            }
        }
        
        internal static string CONFIGURATION_MISSINGDIRECTORY_Cause {
            get {
                return ResourceManager.GetString("CONFIGURATION_MISSINGDIRECTORY_Cause", resourceCulture);
            }
        }
        
        internal static string CONFIGURATION_MISSINGDIRECTORY_ToDo {
            get {
                return ResourceManager.GetString("CONFIGURATION_MISSINGDIRECTORY_ToDo", resourceCulture);
            }
        }
        
        internal static string CONFIGURATION_NOCONFIGURATIONFILE_Cause {
            get {
                return ResourceManager.GetString("CONFIGURATION_NOCONFIGURATIONFILE_Cause", resourceCulture);
            }
        }
        
        internal static string CONFIGURATION_NOCONFIGURATIONFILE_ToDo {
            get {
                return ResourceManager.GetString("CONFIGURATION_NOCONFIGURATIONFILE_ToDo", resourceCulture);
            }
        }
        
        internal static string CONFIGURATION_SAVENOCONF_Cause {
            get {
                return ResourceManager.GetString("CONFIGURATION_SAVENOCONF_Cause", resourceCulture);
            }
        }
        
        internal static string CONFIGURATION_SAVENOCONF_ToDo {
            get {
                return ResourceManager.GetString("CONFIGURATION_SAVENOCONF_ToDo", resourceCulture);
            }
        }
        
        internal static string CONFIGURATION_SAVENOFOLDER_Cause {
            get {
                return ResourceManager.GetString("CONFIGURATION_SAVENOFOLDER_Cause", resourceCulture);
            }
        }
        
        internal static string CONFIGURATION_SAVENOFOLDER_ToDo {
            get {
                return ResourceManager.GetString("CONFIGURATION_SAVENOFOLDER_ToDo", resourceCulture);
            }
        }
        
        internal static string CONFIGURATION_WEBERROR_Cause {
            get {
                return ResourceManager.GetString("CONFIGURATION_WEBERROR_Cause", resourceCulture);
            }
        }
        
        internal static string CONFIGURATION_WEBERROR_ToDo {
            get {
                return ResourceManager.GetString("CONFIGURATION_WEBERROR_ToDo", resourceCulture);
            }
        }
        
        internal static string EmptyCategoryCode_Cause {
            get {
                return ResourceManager.GetString("EmptyCategoryCode_Cause", resourceCulture);
            }
        }
        
        internal static string EmptyCategoryCode_ToDo {
            get {
                return ResourceManager.GetString("EmptyCategoryCode_ToDo", resourceCulture);
            }
        }
        
        internal static string EmptyLogSourceCode_Cause {
            get {
                return ResourceManager.GetString("EmptyLogSourceCode_Cause", resourceCulture);
            }
        }
        
        internal static string EmptyLogSourceCode_ToDo {
            get {
                return ResourceManager.GetString("EmptyLogSourceCode_ToDo", resourceCulture);
            }
        }
        
        internal static string IDENTITY_UNKNOWN_FORMAT_Cause {
            get {
                return ResourceManager.GetString("IDENTITY_UNKNOWN_FORMAT_Cause", resourceCulture);
            }
        }
        
        internal static string IDENTITY_UNKNOWN_FORMAT_ToDo {
            get {
                return ResourceManager.GetString("IDENTITY_UNKNOWN_FORMAT_ToDo", resourceCulture);
            }
        }
        
        internal static string MAILLISTENER_CONFIGURATION_ERROR_Cause {
            get {
                return ResourceManager.GetString("MAILLISTENER_CONFIGURATION_ERROR_Cause", resourceCulture);
            }
        }
        
        internal static string MAILLISTENER_CONFIGURATION_ERROR_ToDo {
            get {
                return ResourceManager.GetString("MAILLISTENER_CONFIGURATION_ERROR_ToDo", resourceCulture);
            }
        }
        
        internal static string NO_APPLICATION_PLATFORM_DEFINED_Cause {
            get {
                return ResourceManager.GetString("NO_APPLICATION_PLATFORM_DEFINED_Cause", resourceCulture);
            }
        }
        
        internal static string NO_APPLICATION_PLATFORM_DEFINED_ToDo {
            get {
                return ResourceManager.GetString("NO_APPLICATION_PLATFORM_DEFINED_ToDo", resourceCulture);
            }
        }
        
        internal static string NoEntryAssemblyVersion_Cause {
            get {
                return ResourceManager.GetString("NoEntryAssemblyVersion_Cause", resourceCulture);
            }
        }
        
        internal static string NoEntryAssemblyVersion_ToDo {
            get {
                return ResourceManager.GetString("NoEntryAssemblyVersion_ToDo", resourceCulture);
            }
        }
        
        internal static string NullLogCategorySource_Cause {
            get {
                return ResourceManager.GetString("NullLogCategorySource_Cause", resourceCulture);
            }
        }
        
        internal static string NullLogCategorySource_ToDo {
            get {
                return ResourceManager.GetString("NullLogCategorySource_ToDo", resourceCulture);
            }
        }
    }
}
