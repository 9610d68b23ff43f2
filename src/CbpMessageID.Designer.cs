namespace Ixriren.Framework {
    using System;
    
    
    /// <summary>
    ///   Une classe de ressource fortement typée pour la recherche des chaînes localisées, etc.
    /// </summary>
    // Cette classe a été générée automatiquement par la classe StronglyTypedResourceBuilder
    // à l'aide d'un outil, tel que ResGen ou Visual Studio.
    // Pour ajouter ou supprimer un Nom de membre, modifiez votre fichier .ResX, puis réexécutez ResGen
    // avec l'option /str ou régénérez votre projet VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class CbpMessageID {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal CbpMessageID() {
        }
        
        /// <summary>
        ///   Retourne l'instance ResourceManager mise en cache utilisée par cette classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Ixriren.Framework.Properties.CbpMessageID", typeof(CbpMessageID).Assembly);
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
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Accès refusé.
        /// </summary>
        public static string AccessDenied {
            get {
                return ResourceManager.GetString("AccessDenied", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Accès refusé pour l&amp;apos;utilisateur {0} sur la ressource {1}
        ///{2}.
        /// </summary>
        public static string AccessDeniedReason {
            get {
                return ResourceManager.GetString("AccessDeniedReason", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Accès accordé.
        /// </summary>
        public static string AccessGranted {
            get {
                return ResourceManager.GetString("AccessGranted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Anonyme.
        /// </summary>
        public static string Anonymous {
            get {
                return ResourceManager.GetString("Anonymous", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Autorisation.
        /// </summary>
        public static string AuthorizationLogCategory {
            get {
                return ResourceManager.GetString("AuthorizationLogCategory", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Cache.
        /// </summary>
        public static string CacheName {
            get {
                return ResourceManager.GetString("CacheName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Un nom de cache doit être spécifié dans la configuration de ce cache.
        /// </summary>
        public static string CacheNameMustBeSpecified {
            get {
                return ResourceManager.GetString("CacheNameMustBeSpecified", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Le nombre d&amp;apos;éléments qu&amp;apos;un cache peut contenir doit être supérieur à 0.
        /// </summary>
        public static string CapacityInvalidRange {
            get {
                return ResourceManager.GetString("CapacityInvalidRange", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Action : {0}.
        /// </summary>
        public static string CbpException_Action {
            get {
                return ResourceManager.GetString("CbpException_Action", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Id : {0}.
        /// </summary>
        public static string CbpException_Id {
            get {
                return ResourceManager.GetString("CbpException_Id", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Exception couplée : {0}.
        /// </summary>
        public static string CbpException_InnerException {
            get {
                return ResourceManager.GetString("CbpException_InnerException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Pas d&amp;apos;action disponible.
        /// </summary>
        public static string CbpException_NoToDo {
            get {
                return ResourceManager.GetString("CbpException_NoToDo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Stack : {0}.
        /// </summary>
        public static string CbpException_Stack {
            get {
                return ResourceManager.GetString("CbpException_Stack", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Vous devez :.
        /// </summary>
        public static string CbpException_ToDo {
            get {
                return ResourceManager.GetString("CbpException_ToDo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Configuration.
        /// </summary>
        public static string ConfigurationLogCategory {
            get {
                return ResourceManager.GetString("ConfigurationLogCategory", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Section de la configuration.
        /// </summary>
        public static string ConfigurationSection {
            get {
                return ResourceManager.GetString("ConfigurationSection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à La section de configuration est nulle.
        /// </summary>
        public static string ConfigurationSectionIsNull {
            get {
                return ResourceManager.GetString("ConfigurationSectionIsNull", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Utilisation de la section de configuration.
        /// </summary>
        public static string ConfigurationSectionUsage {
            get {
                return ResourceManager.GetString("ConfigurationSectionUsage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Entering with {{{0}}}.
        /// </summary>
        public static string EnterCategoryWithScope {
            get {
                return ResourceManager.GetString("EnterCategoryWithScope", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Vérifier que le code de l&amp;apos;élément clef de ressource existe bien.
        /// </summary>
        public static string EX_ENUM_RESOURCE_NOT_FOUND_ACTION {
            get {
                return ResourceManager.GetString("EX_ENUM_RESOURCE_NOT_FOUND_ACTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Il est possible que certaines ressources aient pas été localisées pour la culture en cours &quot;{0}&quot;.
        /// </summary>
        public static string EX_ENUM_RESOURCE_NOT_FOUND_CAUSE {
            get {
                return ResourceManager.GetString("EX_ENUM_RESOURCE_NOT_FOUND_CAUSE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Vérifier que l&amp;apos;élément clef de ressource existe bien.
        /// </summary>
        public static string EX_ENUM_RESOURCE_NOT_FOUND_TODO {
            get {
                return ResourceManager.GetString("EX_ENUM_RESOURCE_NOT_FOUND_TODO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Exception.
        /// </summary>
        public static string Exception {
            get {
                return ResourceManager.GetString("Exception", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Exited {{{0} in {1} ms}}..
        /// </summary>
        public static string ExitCategoryWithScope {
            get {
                return ResourceManager.GetString("ExitCategoryWithScope", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à La bibliothèque GridViewEX nécessite la bibliothèque Framework pour fonctionner.
        /// </summary>
        public static string FrameworkAssemblyRequired {
            get {
                return ResourceManager.GetString("FrameworkAssemblyRequired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Fonction.
        /// </summary>
        public static string Function {
            get {
                return ResourceManager.GetString("Function", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Functional.
        /// </summary>
        public static string FunctionalLogCategory {
            get {
                return ResourceManager.GetString("FunctionalLogCategory", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Paramètres d&amp;apos;entrée.
        /// </summary>
        public static string InputParameters {
            get {
                return ResourceManager.GetString("InputParameters", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à La clé pour une demande de cache ne peut pas être null.
        /// </summary>
        public static string KeyCannotBeNull {
            get {
                return ResourceManager.GetString("KeyCannotBeNull", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à La valeur par défaut pour un identifiant de clé dans un cache doit être supérieure à 0.
        /// </summary>
        public static string KeyIdentifierLength {
            get {
                return ResourceManager.GetString("KeyIdentifierLength", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Un élément implémentant ICacheable ne peut pas avoir une clé de type null.
        /// </summary>
        public static string KeyOfICacheableCannotBeNull {
            get {
                return ResourceManager.GetString("KeyOfICacheableCannotBeNull", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Impossible d&amp;apos;obtenir un verrou pour {0} dans le délai imparti {1}.
        ///Rupture d&amp;apos;interblocage pour le thread {2} (au cours de l&amp;apos;attente pour le verrou {3}) due à l&amp;apos;attente des threads {4}..
        /// </summary>
        public static string LOCKMANAGER_DEADLOCK_FORMAT {
            get {
                return ResourceManager.GetString("LOCKMANAGER_DEADLOCK_FORMAT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Thread {0}:
        ///{1}.
        /// </summary>
        public static string LOCKMANAGER_STACKTRACE_FORMAT {
            get {
                return ResourceManager.GetString("LOCKMANAGER_STACKTRACE_FORMAT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Assemblies :.
        /// </summary>
        public static string Mail_Assemblies {
            get {
                return ResourceManager.GetString("Mail_Assemblies", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Culture :.
        /// </summary>
        public static string Mail_Culture {
            get {
                return ResourceManager.GetString("Mail_Culture", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Environnement :.
        /// </summary>
        public static string Mail_Environment {
            get {
                return ResourceManager.GetString("Mail_Environment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Machine :.
        /// </summary>
        public static string Mail_Machine {
            get {
                return ResourceManager.GetString("Mail_Machine", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Thread :.
        /// </summary>
        public static string Mail_Thread {
            get {
                return ResourceManager.GetString("Mail_Thread", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Utilisateur :.
        /// </summary>
        public static string Mail_User {
            get {
                return ResourceManager.GetString("Mail_User", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Expéditeur : {0}.
        /// </summary>
        public static string MailSubject {
            get {
                return ResourceManager.GetString("MailSubject", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Méthode.
        /// </summary>
        public static string Method {
            get {
                return ResourceManager.GetString("Method", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Pas de réseau actuellement!.
        /// </summary>
        public static string NoCurrentNetwork {
            get {
                return ResourceManager.GetString("NoCurrentNetwork", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Paramètres de sortie :.
        /// </summary>
        public static string OutputParameters {
            get {
                return ResourceManager.GetString("OutputParameters", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Récupérer la clef RSA.
        /// </summary>
        public static string RetrievingRSAKey {
            get {
                return ResourceManager.GetString("RetrievingRSAKey", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Null.
        /// </summary>
        public static string SCANNER_NULLTEXT {
            get {
                return ResourceManager.GetString("SCANNER_NULLTEXT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à --------------------------------.
        /// </summary>
        public static string ServersTrace {
            get {
                return ResourceManager.GetString("ServersTrace", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Étape.
        /// </summary>
        public static string Step {
            get {
                return ResourceManager.GetString("Step", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Le nom du process ne peut pas être vide dans le workflow builder.
        /// </summary>
        public static string TASK_INVALID_NAME {
            get {
                return ResourceManager.GetString("TASK_INVALID_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Technical.
        /// </summary>
        public static string TechnicalLogCategory {
            get {
                return ResourceManager.GetString("TechnicalLogCategory", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Le nombre d&amp;apos;éléments qu&amp;apos;un cache peut contenir avant d&amp;apos;expurger doit être entre 80 et 100 et inférieur au nombre d&amp;apos;éléments qu&amp;apos;un cache peut contenir.
        /// </summary>
        public static string ThresholdInvalidRange {
            get {
                return ResourceManager.GetString("ThresholdInvalidRange", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Listener Error.
        /// </summary>
        public static string TraceListenerError {
            get {
                return ResourceManager.GetString("TraceListenerError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Impossible de supprimer le conteneur.
        /// </summary>
        public static string UnableToDeleteContainer {
            get {
                return ResourceManager.GetString("UnableToDeleteContainer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Type d&amp;apos;IPermission inattendu.
        /// </summary>
        public static string UnexpectedIPermission {
            get {
                return ResourceManager.GetString("UnexpectedIPermission", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Inconnu.
        /// </summary>
        public static string Unknown {
            get {
                return ResourceManager.GetString("Unknown", resourceCulture);
            }
        }
    
        
        /// <summary>
        ///   Looks up a localized string similar to Code : {0}.
        /// </summary>
        public static string ConsoleMessageCode {
            get {
                return ResourceManager.GetString("ConsoleMessageCode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Exception : {0}.
        /// </summary>
        public static string ConsoleMessageException {
            get {
                return ResourceManager.GetString("ConsoleMessageException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Action : {0}.
        /// </summary>
        public static string ConsoleMessageExceptionAction {
            get {
                return ResourceManager.GetString("ConsoleMessageExceptionAction", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pile des exceptions :.
        /// </summary>
        public static string ConsoleMessageExceptionStack {
            get {
                return ResourceManager.GetString("ConsoleMessageExceptionStack", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to À faire : {0}.
        /// </summary>
        public static string ConsoleMessageExceptionToDo {
            get {
                return ResourceManager.GetString("ConsoleMessageExceptionToDo", resourceCulture);
            }
        }
    }
}
