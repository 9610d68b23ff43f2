namespace Ixriren.Framework {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class CbpExceptionID {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal CbpExceptionID() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Ixriren.Framework.Properties.CbpExceptionID", typeof(CbpExceptionID).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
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
        ///   Looks up a localized string similar to AesCryptoServiceProvider must be used with the generated key. SecurityHelper.GenerateAesKeyAndIncrementOfCounter must be used to generate and increment a new secured key and counter..
        /// </summary>
        internal static string AesMustUseGeneratedKey {
            get {
                return ResourceManager.GetString("AesMustUseGeneratedKey", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to La clé d&apos;échange fournit était lisible ou invalide, Action : Vérifiez la clé..
        /// </summary>
        internal static string CRYPTO_BAD_EXCHANGE_KEY {
            get {
                return ResourceManager.GetString("CRYPTO_BAD_EXCHANGE_KEY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Identifier spécifié est incorrect.
        /// </summary>
        internal static string CRYPTO_BAD_IDENTIFIER {
            get {
                return ResourceManager.GetString("CRYPTO_BAD_IDENTIFIER", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to La clé de signature fournit était lisible ou invalide, Action : Vérifiez la clé..
        /// </summary>
        internal static string CRYPTO_BAD_SIGNATURE_KEY {
            get {
                return ResourceManager.GetString("CRYPTO_BAD_SIGNATURE_KEY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Une erreur est survenue lors de l&apos;énumération des conteneurs.
        /// </summary>
        internal static string CRYPTO_CONTAINER_ENUMERATE {
            get {
                return ResourceManager.GetString("CRYPTO_CONTAINER_ENUMERATE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Le conteneur est déjà présent avec un type différent..
        /// </summary>
        internal static string CRYPTO_CONTAINER_EXISTS {
            get {
                return ResourceManager.GetString("CRYPTO_CONTAINER_EXISTS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Une erreur est survenue lors de la suppression du conteneur.
        /// </summary>
        internal static string CRYPTO_CONTAINER_OPEN2 {
            get {
                return ResourceManager.GetString("CRYPTO_CONTAINER_OPEN2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Erreur : Division par 0 impossible..
        /// </summary>
        internal static string DIVISION_PAR_ZERO {
            get {
                return ResourceManager.GetString("DIVISION_PAR_ZERO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error creating Mutex.
        /// </summary>
        internal static string ErrorCreatingMutex {
            get {
                return ResourceManager.GetString("ErrorCreatingMutex", resourceCulture);
            }
        }
		
        /// <summary>
        ///   Looks up a localized string similar to Resource not found for.
        /// </summary>
        internal static string EX_ENUM_RESOURCE_NOT_FOUND {
            get {
                return ResourceManager.GetString("EX_ENUM_RESOURCE_NOT_FOUND", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The LockManager&apos;s Exit method is invoked when the thread is not in the lockManager&apos;s access list..
        /// </summary>
        internal static string EX_LOCKMANAGER_DEADLOCK_CAUSE {
            get {
                return ResourceManager.GetString("EX_LOCKMANAGER_DEADLOCK_CAUSE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The owner thread tries to enter again the lockManager..
        /// </summary>
        internal static string EX_LOCKMANAGER_EXIT_CAUSE {
            get {
                return ResourceManager.GetString("EX_LOCKMANAGER_EXIT_CAUSE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The thread tries, for the first time, to exit the lockManager and is different of the owner thread.
        /// </summary>
        internal static string EX_LOCKMANAGER_OWNINGTHREAD_CAUSE {
            get {
                return ResourceManager.GetString("EX_LOCKMANAGER_OWNINGTHREAD_CAUSE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The registered instance does not belong to the expected type because another registration has already been done..
        /// </summary>
        internal static string EX_SINGLETON_CAUSE {
            get {
                return ResourceManager.GetString("EX_SINGLETON_CAUSE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to File not found.
        /// </summary>
        internal static string FILE_NOT_FOUND {
            get {
                return ResourceManager.GetString("FILE_NOT_FOUND", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid key for OptionString. Must be a number..
        /// </summary>
        internal static string INVALID_OPTIONSTRING {
            get {
                return ResourceManager.GetString("INVALID_OPTIONSTRING", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Clé invalide pour une option de type OptionString. Doit être un nombre..
        /// </summary>
        internal static string INVALID_OPTIONSTRING_KEY {
            get {
                return ResourceManager.GetString("INVALID_OPTIONSTRING_KEY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The key you have provided is not a valid Advanced Encryption Standard (AES) key..
        /// </summary>
        internal static string InvalidAesKey {
            get {
                return ResourceManager.GetString("InvalidAesKey", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Signature is invalid.
        /// </summary>
        internal static string InvalidSignature {
            get {
                return ResourceManager.GetString("InvalidSignature", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Aucune ressource de type IDataRecordQueryResult présente pour l&apos;IQueryable concerné: {0}.
        /// </summary>
        internal static string IQUERYABLE_DATA_SOULD_NOT_BE_EMPTY {
            get {
                return ResourceManager.GetString("IQUERYABLE_DATA_SOULD_NOT_BE_EMPTY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Aucun prédicat sur le l&apos;IQueryable concerné : {0}.
        /// </summary>
        internal static string IQUERYABLE_PREDICATES_SOULD_NOT_BE_EMPTY {
            get {
                return ResourceManager.GetString("IQUERYABLE_PREDICATES_SOULD_NOT_BE_EMPTY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Object synchronization method was called from an unsynchronized block of code. Pb with Threads Blocking, Dead Lock. AppDomain={0}, Process={1}, ProcessName={2}, ThreadId={3}.
        /// </summary>
        internal static string MutexNotOwned {
            get {
                return ResourceManager.GetString("MutexNotOwned", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Type not supported for OptionString. Not number and not string..
        /// </summary>
        internal static string OPTIONSTRING_TYPE_NOTSUPPORTED {
            get {
                return ResourceManager.GetString("OPTIONSTRING_TYPE_NOTSUPPORTED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Parameter should not be empty (null, empty string, ...).
        /// </summary>
        internal static string PARAM_NOT_EMPTY {
            get {
                return ResourceManager.GetString("PARAM_NOT_EMPTY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Parameter should not be nil (null).
        /// </summary>
        internal static string PARAM_NOT_NIL {
            get {
                return ResourceManager.GetString("PARAM_NOT_NIL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Le nom Tob ne doit pas être vide dans le cas où ni IDataReader ni DataRow ne sont fournis..
        /// </summary>
        internal static string PLUGIN_TOBHELPER_EMPTYTOBNAME {
            get {
                return ResourceManager.GetString("PLUGIN_TOBHELPER_EMPTYTOBNAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to La structure du Tob doit exister avant le transfert entre le résultat et le Tob..
        /// </summary>
        internal static string PLUGIN_TOBHELPER_STUCTEXISTE {
            get {
                return ResourceManager.GetString("PLUGIN_TOBHELPER_STUCTEXISTE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Impossible de trouver un TOB correspondant au nom &apos;{0}&apos;.
        /// </summary>
        internal static string PLUGIN_TOBHELPER_TOBNOTFOUND {
            get {
                return ResourceManager.GetString("PLUGIN_TOBHELPER_TOBNOTFOUND", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Performance Counter {0} on Category {1} on Machine {2} has not started yet. You musn&apos;t try to stop it..
        /// </summary>
        internal static string PROFILER_COUNTER_NOT_RUNNING {
            get {
                return ResourceManager.GetString("PROFILER_COUNTER_NOT_RUNNING", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Performance Counter {0} on Category {1} on Machine {2} is already started..
        /// </summary>
        internal static string PROFILER_COUNTER_RUNNING {
            get {
                return ResourceManager.GetString("PROFILER_COUNTER_RUNNING", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to TASK_TASK_COMPLETED.
        /// </summary>
        internal static string TASK_Completed_CAUSE {
            get {
                return ResourceManager.GetString("TASK_Completed_CAUSE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unable to access CSP. Rights for folder {0} likely not granted for current user.
        /// </summary>
        internal static string UnableToAccessCryptoServiceProvider {
            get {
                return ResourceManager.GetString("UnableToAccessCryptoServiceProvider", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Clé inconnue pour une option de type OptionString. Doit être 1 ou 2..
        /// </summary>
        internal static string UNKNOWN_OPTIONSTRING_KEY {
            get {
                return ResourceManager.GetString("UNKNOWN_OPTIONSTRING_KEY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Erreur de validation du document XML par rapport à son schéma: {0}.
        /// </summary>
        internal static string XmlSchemaValidator_ERROR {
            get {
                return ResourceManager.GetString("XmlSchemaValidator_ERROR", resourceCulture);
            }
        }
    
        
        /// <summary>
        ///   Looks up a localized string similar to CBP50141;"L&apos;option {0} est présente plusieurs fois dans la ligne de commande.";"Ne spécifiez chaque option qu&apos;une seule fois.".
        /// </summary>
        internal static string COMMANDLINE_DUPLICATE_OPTION {
            get {
                return ResourceManager.GetString("COMMANDLINE_DUPLICATE_OPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CBP50140;"Ligne de commande incorrecte.";"Vérifiez la syntaxe de la ligne de commande.".
        /// </summary>
        internal static string COMMANDLINE_GENERAL {
            get {
                return ResourceManager.GetString("COMMANDLINE_GENERAL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CBP50144;"L&apos;option {0} n&apos;est pas reconnue.";"Consultez l&apos;aide pour la liste des options disponibles.".
        /// </summary>
        internal static string COMMANDLINE_INVALID_OPTION {
            get {
                return ResourceManager.GetString("COMMANDLINE_INVALID_OPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CBP50146;"Le paramètre n° {0} est invalide.";"Vérifiez la valeur du paramètre.".
        /// </summary>
        internal static string COMMANDLINE_INVALID_PARAMETER {
            get {
                return ResourceManager.GetString("COMMANDLINE_INVALID_PARAMETER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CBP50145;"La valeur &apos;{1}&apos; est invalide pour l&apos;option {0}.";"Vérifiez la valeur de l&apos;option.".
        /// </summary>
        internal static string COMMANDLINE_INVALID_VALUE {
            get {
                return ResourceManager.GetString("COMMANDLINE_INVALID_VALUE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CBP50148;"Options ou paramètres obligatoires manquants : {0}.";"Spécifiez toutes les options et tous les paramètres obligatoires.".
        /// </summary>
        internal static string COMMANDLINE_MISSING_OPTION_OR_PARAMETER {
            get {
                return ResourceManager.GetString("COMMANDLINE_MISSING_OPTION_OR_PARAMETER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CBP50143;"L&apos;option {0} nécessite une valeur.";"Spécifiez une valeur pour cette option.".
        /// </summary>
        internal static string COMMANDLINE_MISSING_VALUE {
            get {
                return ResourceManager.GetString("COMMANDLINE_MISSING_VALUE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CBP50142;"L&apos;option {0} est spécifiée plusieurs fois.";"Ne spécifiez cette option qu&apos;une seule fois.".
        /// </summary>
        internal static string COMMANDLINE_MULTIPLE_OPTION {
            get {
                return ResourceManager.GetString("COMMANDLINE_MULTIPLE_OPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CBP50147;"Le paramètre n° {0} n&apos;est pas attendu.";"Consultez l&apos;aide pour la liste des paramètres attendus.".
        /// </summary>
        internal static string COMMANDLINE_UNKNOWN_PARAMETER {
            get {
                return ResourceManager.GetString("COMMANDLINE_UNKNOWN_PARAMETER", resourceCulture);
            }
        }
    }
}
