using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;

namespace Ixriren.Framework
{
    /// <summary>
    /// Constantes de l'identifiant des messages localisés de Ixriren.Framework. Ces constantes sont utilisées pour véhiculer l'identifiant des messages localisés et valider à la compilation, la présence des clés dans les fichiers localization.xml de Ixriren.Framework et de l'application cliente
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static class CbpMessageIDConstants
    {
        /// <summary>
        /// Constante utilisée pour la recherche du message localisé pour la clé "AccessDenied"
        /// </summary>
        /// <remarks>
        /// Texte du message Français par défaut : L'accès à la ressource {0} est refusé à l'utilisateur {1}
        /// </remarks>
        public static string AccessDenied_Id
        {
            // Each _Id property returns the raw key used for lookup. Renaming the returned string
            // breaks the match with the localized resource entry of that key, even though the
            // property name still compiles.
            get { return "AccessDenied"; }
        }

        /// <summary>
        /// Raccourci permettant de récupérer le message localisé de Ixriren.Framework, pour le message de clé "AccessDenied"
        /// </summary>
        public static string GetAccessDenied(object arg0, object arg1)
        {
            // This formats with CurrentCulture, so numbers and dates in the arguments follow the
            // caller thread's culture. The localized text must contain exactly the placeholders
            // {0} and {1}; a template holding a higher index than the arguments supplied makes
            // string.Format throw FormatException.
            return string.Format(CultureInfo.CurrentCulture, CbpMessageID.AccessDenied, arg0, arg1);
        }


        /// <summary>
        /// Constante utilisée pour la recherche du message localisé pour la clé "AccessDeniedReason"
        /// </summary>
        /// <remarks>
        /// Texte du message Français par défaut : L'accès à la ressource {0} est refusé à l'utilisateur {1} : {2}
        /// </remarks>
        public static string AccessDeniedReason_Id
        {
            get { return "AccessDeniedReason"; }
        }

        /// <summary>
        /// Raccourci permettant de récupérer le message localisé de Ixriren.Framework, pour le message de clé "AccessDeniedReason"
        /// </summary>
        public static string GetAccessDeniedReason(object arg0, object arg1, object arg2)
        {
            // Three arguments fill {0} to {2}: resource, user and reason, in that order.
            return string.Format(CultureInfo.CurrentCulture, CbpMessageID.AccessDeniedReason, arg0, arg1, arg2);
        }


        /// <summary>
        /// Constante utilisée pour la recherche du message localisé pour la clé "AccessGranted"
        /// </summary>
        /// <remarks>
        /// Texte du message Français par défaut : L'accès à la ressource {0} est accordé à l'utilisateur {1}
        /// </remarks>
        public static string AccessGranted_Id
        {
            get { return "AccessGranted"; }
        }

        /// <summary>
        /// Raccourci permettant de récupérer le message localisé de Ixriren.Framework, pour le message de clé "AccessGranted"
        /// </summary>
        public static string GetAccessGranted(object arg0, object arg1)
        {
            return string.Format(CultureInfo.CurrentCulture, CbpMessageID.AccessGranted, arg0, arg1);
        }


        /// <summary>
        /// Constante utilisée pour la recherche du message localisé pour la clé "Anonymous"
        /// </summary>
        /// <remarks>
        /// Texte du message Français par défaut : &lt;Anonymous&gt;
        /// </remarks>
        public static string Anonymous_Id
        {
            get { return "Anonymous"; }
        }

        /// <summary>
        /// Raccourci permettant de récupérer le message localisé de Ixriren.Framework, pour le message de clé "Anonymous"
        /// </summary>
        public static string Anonymous
        {
            // This returns the localized text unformatted. Properties like this one take no
            // arguments because their default text has no placeholder.
            get { return CbpMessageID.Anonymous; }
        }


        /// <summary>
        /// Constante utilisée pour la recherche du message localisé pour la clé "AuthorizationLogCategory"
        /// </summary>
        /// <remarks>
        /// Texte du message Français par défaut : Authorization
        /// </remarks>
        public static string AuthorizationLogCategory_Id
        {
            get { return "AuthorizationLogCategory"; }
        }

        /// <summary>
        /// Raccourci permettant de récupérer le message localisé de Ixriren.Framework, pour le message de clé "AuthorizationLogCategory"
        /// </summary>
        public static string AuthorizationLogCategory
        {
            get { return CbpMessageID.AuthorizationLogCategory; }
        }


        /// <summary>
        /// Constante utilisée pour la recherche du message localisé pour la clé "CacheName"
        /// </summary>
        /// <remarks>
        /// Texte du message Français par défaut : Le nom du cache est : {0}
        /// </remarks>
        public static string CacheName_Id
        {
            get { return "CacheName"; }
        }

        /// <summary>
        /// Raccourci permettant de récupérer le message localisé de Ixriren.Framework, pour le message de clé "CacheName"
        /// </summary>
        public static string GetCacheName(object arg0)
        {
            // With "MonCache" as arg0, the default French text yields "Le nom du cache est :
            // MonCache".
            return string.Format(CultureInfo.CurrentCulture, CbpMessageID.CacheName, arg0);
        }


        /// <summary>
        /// Constante utilisée pour la recherche du message localisé pour la clé "CacheNameMustBeSpecified"
        /// </summary>
        /// <remarks>
        /// Texte du message Français par défaut : Le nom du cache doit être spécifié et non null.
        /// </remarks>
        public static string CacheNameMustBeSpecified_Id
        {
            get { return "CacheNameMustBeSpecified"; }
        }

        /// <summary>
        /// Raccourci permettant de récupérer le message localisé de Ixriren.Framework, pour le message de clé "CacheNameMustBeSpecified"
        /// </summary>
        public static string CacheNameMustBeSpecified
        {
            get { return CbpMessageID.CacheNameMustBeSpecified; }
        }


        /// <summary>
        /// Constante utilisée pour la recherche du message localisé pour la clé "CapacityInvalidRange"
        /// </summary>
        /// <remarks>
        /// Texte du message Français par défaut : La valeur de la capacité doit être un entier supérieur à 0. Action : Renseignez une capacité supérieure à 0 pour le cache.
        /// </remarks>
        public static string CapacityInvalidRange_Id
        {
            get { return "CapacityInvalidRange"; }
        }

        /// <summary>
        /// Raccourci permettant de récupérer le message localisé de Ixriren.Framework, pour le message de clé "CapacityInvalidRange"
        /// </summary>
        public static string CapacityInvalidRange
        {
            get { return CbpMessageID.CapacityInvalidRange; }
        }


        /// <summary>
        /// Constante utilisée pour la recherche du message localisé pour la clé "CbpException_Action"
        /// </summary>
        /// <remarks>
        /// Texte du message Français par défaut : Action :
        /// </remarks>
        public static string CbpException_Action_Id
        {
            get { return "CbpException_Action"; }
        }

        /// <summary>
        /// Raccourci permettant de récupérer le message localisé de Ixriren.Framework, pour le message de clé "CbpException_Action"
        /// </summary>
        public static string CbpException_Action
        {
            get { return CbpMessageID.CbpException_Action; }
        }


        /// <summary>
        /// Constante utilisée pour la recherche du message localisé pour la clé "CbpException_Id"
        /// </summary>
        /// <remarks>
        /// Texte du message Français par défaut : Id
        /// </remarks>
        public static string CbpException_Id_Id
        {
            get { return "CbpException_Id"; }
        }

        /// <summary>
        /// Raccourci permettant de récupérer le message localisé de Ixriren.Framework, pour le message de clé "CbpException_Id"
        /// </summary>
        public static string CbpException_Id
        {
            get { return CbpMessageID.CbpException_Id; }
        }


        /// <summary>
        /// Constante utilisée pour la recherche du message localisé pour la clé "CbpException_InnerException"
        /// </summary>
        /// <remarks>
        /// Texte du message Français par défaut : Inner Exception
        /// </remarks>
        public static string CbpException_InnerException_Id
        {
            get { return "CbpException_InnerException"; }
        }

        /// <summary>
        /// Raccourci permettant de récupérer le message localisé de Ixriren.Framework, pour le message de clé "CbpException_InnerException"
        /// </summary>
        public static string CbpException_InnerException
        {
            get { return CbpMessageID.CbpException_InnerException; }
        }


        /// <summary>
        /// Constante utilisée pour la recherche du message localisé pour la clé "CbpException_NoToDo"
        /// </summary>
        /// <remarks>
        /// Texte du message Français par défaut : Pas de ToDo pour cette exception
        /// </remarks>
        public static string CbpException_NoToDo_Id
        {
            get { return "CbpException_NoToDo"; }
        }

        /// <summary>
        /// Raccourci permettant de récupérer le message localisé de Ixriren.Framework, pour le message de clé "CbpException_NoToDo"
        /// </summary>
        public static string CbpException_NoToDo
        {
            get { return CbpMessageID.CbpException_NoToDo; }
        }


        /// <summary>
        /// Constante utilisée pour la recherche du message localisé pour la clé "CbpException_Stack"
        /// </summary>
        /// <remarks>
        /// Texte du message Français par défaut : Stack
        /// </remarks>
        public static string CbpException_Stack_Id
        {
            get { return "CbpException_Stack"; }
        }

        /// <summary>
        /// Raccourci permettant de récupérer le message localisé de Ixriren.Framework, pour le message de clé "CbpException_Stack"
        /// </summary>
        public static string CbpException_Stack
        {
            get { return CbpMessageID.CbpException_Stack; }
        }


        /// <summary>
        /// Constante utilisée pour la recherche du message localisé pour la clé "CbpException_ToDo"
        /// </summary>
        /// <remarks>
        /// Texte du message Français par défaut : ToDo
        /// </remarks>
        public static string CbpException_ToDo_Id
        {
            get { return "CbpException_ToDo"; }
        }

        /// <summary>
        /// Raccourci permettant de récupérer le message localisé de Ixriren.Framework, pour le message de clé "CbpException_ToDo"
        /// </summary>
        public static string CbpException_ToDo
        {
            get { return CbpMessageID.CbpException_ToDo; }
        }


        /// <summary>
        /// Constante utilisée pour la recherche du message localisé pour la clé "ConfigurationLogCategory"
        /// </summary>
        /// <remarks>
        /// Texte du message Français par défaut : Configuration
        /// </remarks>
        public static string ConfigurationLogCategory_Id
        {
            get { return "ConfigurationLogCategory"; }
        }

        /// <summary>
        /// Raccourci permettant de récupérer le message localisé de Ixriren.Framework, pour le message de clé "ConfigurationLogCategory"
        /// </summary>
        public static string ConfigurationLogCategory
        {
            get { return CbpMessageID.ConfigurationLogCategory; }
        }


        /// <summary>
        /// Constante utilisée pour la recherche du message localisé pour la clé "ConfigurationSection"
        /// </summary>
        /// <remarks>
        /// Texte du message Français par défaut : Section {0} localised in {1}
        /// </remarks>
        public static string ConfigurationSection_Id
        {
            get { return "ConfigurationSection"; }
        }

        /// <summary>
        /// Raccourci permettant de récupérer le message localisé de Ixriren.Framework, pour le message de clé "ConfigurationSection"
        /// </summary>
        public static string GetConfigurationSection(object arg0, object arg1)
        {
            return string.Format(CultureInfo.CurrentCulture, CbpMessageID.ConfigurationSection, arg0, arg1);
        }


        /// <summary>
        /// Constante utilisée pour la recherche du message localisé pour la clé "ConfigurationSectionIsNull"
        /// </summary>
        /// <remarks>
        /// Texte du message Français par défaut : Section {0} is not found in configuration file.
        /// </remarks>
        public static string ConfigurationSectionIsNull_Id
        {
            get { return "ConfigurationSectionIsNull"; }
        }

        /// <summary>
        /// Raccourci permettant de récupérer le message localisé de Ixriren.Framework, pour le message de clé "ConfigurationSectionIsNull"
        /// </summary>
        public static string GetConfigurationSectionIsNull(object arg0)
        {
            return string.Format(CultureInfo.CurrentCulture, CbpMessageID.ConfigurationSectionIsNull, arg0);
        }


        /// <summary>
        /// Constante utilisée pour la recherche du message localisé pour la clé "ConfigurationSectionUsage"
        /// </summary>
        /// <remarks>
        /// Texte du message Français par défaut : L'utilisateur {0} accède à la section de configuration {1}
        /// </remarks>
        public static string ConfigurationSectionUsage_Id
        {
            get { return "ConfigurationSectionUsage"; }
        }

        /// <summary>
        /// Raccourci permettant de récupérer le message localisé de Ixriren.Framework, pour le message de clé "ConfigurationSectionUsage"
        /// </summary>
        public static string GetConfigurationSectionUsage(object arg0, object arg1)
        {
            return string.Format(CultureInfo.CurrentCulture, CbpMessageID.ConfigurationSectionUsage, arg0, arg1);
        }


        /// <summary>
        /// Constante utilisée pour la recherche du message localisé pour la clé "EnterCategoryWithScope"
        /// </summary>
        /// <remarks>
        /// Texte du message Français par défaut : &lt;Enter-{0}&gt;
        /// </remarks>
        public static string EnterCategoryWithScope_Id
        {
            get { return "EnterCategoryWithScope"; }
        }

        /// <summary>
        /// Raccourci permettant de récupérer le message localisé de Ixriren.Framework, pour le message de clé "EnterCategoryWithScope"
        /// </summary>
        public static string EnterCategoryWithScope
        {
            // The default text contains {0} but this property does not format it. Callers must
            // apply string.Format themselves, for example "<Enter-Download>" for arg "Download".
            get { return CbpMessageID.EnterCategoryWithScope; }
        }


        /// <summary>
        /// Constante utilisée pour la recherche du message localisé pour la clé "EX_ENUM_RESOURCE_NOT_FOUND_ACTION"
        /// </summary>
        /// <remarks>
        /// Texte du message Français par défaut : The resource was not found in localization.xml. This issues is caused by the name change on the Enum.
        /// </remarks>
        public static string EX_ENUM_RESOURCE_NOT_FOUND_ACTION_Id
        {
            get { return "EX_ENUM_RESOURCE_NOT_FOUND_ACTION"; }
        }

        /// <summary>
        /// Raccourci permettant de récupérer le message localisé de Ixriren.Framework, pour le message de clé "EX_ENUM_RESOURCE_NOT_FOUND_ACTION"
        /// </summary>
        public static string EX_ENUM_RESOURCE_NOT_FOUND_ACTION
        {
            get { return CbpMessageID.EX_ENUM_RESOURCE_NOT_FOUND_ACTION; }
        }


        /// <summary>
        /// Constante utilisée pour la recherche du message localisé pour la clé "EX_ENUM_RESOURCE_NOT_FOUND_CAUSE"
        /// </summary>
        /// <remarks>
        /// Texte du message Français par défaut : La clef : {0}, n&apos;a pas pu être trouvé dans les resources
        /// </remarks>
        public static string EX_ENUM_RESOURCE_NOT_FOUND_CAUSE_Id
        {
            get { return "EX_ENUM_RESOURCE_NOT_FOUND_CAUSE"; }
        }

        /// <summary>
        /// Raccourci permettant de récupérer le message localisé de Ixriren.Framework, pour le message de clé "EX_ENUM_RESOURCE_NOT_FOUND_CAUSE"
        /// </summary>
        public static string GetEX_ENUM_RESOURCE_NOT_FOUND_CAUSE(object arg0)
        {
            // arg0 is the key that could not be found, and it is inserted into the cause text.
            return string.Format(CultureInfo.CurrentCulture, CbpMessageID.EX_ENUM_RESOURCE_NOT_FOUND_CAUSE, arg0);
        }


        /// <summary>
        /// Constante utilisée pour la recherche du message localisé pour la clé "EX_ENUM_RESOURCE_NOT_FOUND_TODO"
        /// </summary>
        /// <remarks>
        /// Texte du message Français par défaut : Add the missing key to localization.xml
        /// </remarks>
        public static string EX_ENUM_RESOURCE_NOT_FOUND_TODO_Id
        {
            get { return "EX_ENUM_RESOURCE_NOT_FOUND_TODO"; }
        }

        /// <summary>
        /// Raccourci permettant de récupérer le message localisé de Ixriren.Framework, pour le message de clé "EX_ENUM_RESOURCE_NOT_FOUND_TODO"
        /// </summary>
        public static string EX_ENUM_RESOURCE_NOT_FOUND_TODO
        {
            get { return CbpMessageID.EX_ENUM_RESOURCE_NOT_FOUND_TODO; }
        }


        /// <summary>
        /// Constante utilisée pour la recherche du message localisé pour la clé "Exception"
        /// </summary>
        /// <remarks>
        /// Texte du message Français par défaut : Une exception s&apos;est produite
        /// </remarks>
        public static string Exception_Id
        {
            get { return "Exception"; }
        }

        /// <summary>
        /// Raccourci permettant de récupérer le message localisé de Ixriren.Framework, pour le message de clé "Exception"
        /// </summary>
        public static string Exception
        {
            get { return CbpMessageID.Exception; }
        }


        /// <summary>
        /// Constante utilisée pour la recherche du message localisé pour la clé "ExitCategoryWithScope"
        /// </summary>
        /// <remarks>
        /// Texte du message Français par défaut : &lt;Exit-{0}&gt;
        /// </remarks>
        public static string ExitCategoryWithScope_Id
        {
            get { return "ExitCategoryWithScope"; }
        }

        /// <summary>
        /// Raccourci permettant de récupérer le message localisé de Ixriren.Framework, pour le message de clé "ExitCategoryWithScope"
        /// </summary>
        public static string ExitCategoryWithScope
        {
            // As with EnterCategoryWithScope, the {0} placeholder is left for the caller to fill.
            get { return CbpMessageID.ExitCategoryWithScope; }
        }


        /// <summary>
        /// Constante utilisée pour la recherche du message localisé pour la clé "FrameworkAssemblyRequired"
        /// </summary>
        /// <remarks>
        /// Texte du message Français par défaut : The assembly &apos;{0}&apos; is required (see the AssemblyBasedResourceAdapter).
        /// </remarks>
        public static string FrameworkAssemblyRequired_Id
        {
            get { return "FrameworkAssemblyRequired"; }
        }

        /// <summary>
        /// Raccourci permettant de récupérer le message localisé de Ixriren.Framework, pour le message de clé "FrameworkAssemblyRequired"
        /// </summary>
        public static string GetFrameworkAssemblyRequired(object arg0)
        {
            return string.Format(CultureInfo.CurrentCulture, CbpMessageID.FrameworkAssemblyRequired, arg0);
        }


        /// <summary>
        /// Constante utilisée pour la recherche du message localisé pour la clé "Function"
        /// </summary>
        /// <remarks>
        /// Texte du message Français par défaut : Fonction : {0}
        /// </remarks>
        public static string Function_Id
        {
            get { return "Function"; }
        }

        /// <summary>
        /// Raccourci permettant de récupérer le message localisé de Ixriren.Framework, pour le message de clé "Function"
        /// </summary>
        public static string GetFunction(object arg0)
        {
            return string.Format(CultureInfo.CurrentCulture, CbpMessageID.Function, arg0);
        }


        /// <summary>
        /// Constante utilisée pour la recherche du message localisé pour la clé "FunctionalLogCategory"
        /// </summary>
        /// <remarks>
        /// Texte du message Français par défaut : Functional
        /// </remarks>
        public static string FunctionalLogCategory_Id
        {
            get { return "FunctionalLogCategory"; }
        }

        /// <summary>
        /// Raccourci permettant de récupérer le message localisé de Ixriren.Framework, pour le message de clé "FunctionalLogCategory"
        /// </summary>
        public static string FunctionalLogCategory
        {
            get { return CbpMessageID.FunctionalLogCategory; }
        }


        /// <summary>
        /// Constante utilisée pour la recherche du message localisé pour la clé "InputParameters"
        /// </summary>
        /// <remarks>
        /// Texte du message Français par défaut : Paramètres d&apos;entrée :
        /// </remarks>
        public static string InputParameters_Id
        {
            get { return "InputParameters"; }
        }

        /// <summary>
        /// Raccourci permettant de récupérer le message localisé de Ixriren.Framework, pour le message de clé "InputParameters"
        /// </summary>
        public static string InputParameters
        {
            get { return CbpMessageID.InputParameters; }
        }


        /// <summary>
        /// Constante utilisée pour la recherche du message localisé pour la clé "KeyCannotBeNull"
        /// </summary>
        /// <remarks>
        /// Texte du message Français par défaut : La clé ne peut être ni null, ni vide, ni constituée uniquement d&apos;espaces. Action : Renseignez la clé avec une valeur correcte.
        /// </remarks>
        public static string KeyCannotBeNull_Id
        {
            get { return "KeyCannotBeNull"; }
        }

        /// <summary>
        /// Raccourci permettant de récupérer le message localisé de Ixriren.Framework, pour le message de clé "KeyCannotBeNull"
        /// </summary>
        public static string KeyCannotBeNull
        {
            get { return CbpMessageID.KeyCannotBeNull; }
        }


        /// <summary>
        /// Constante utilisée pour la recherche du message localisé pour la clé "KeyIdentifierLength"
        /// </summary>
        /// <remarks>
        /// Texte du message Français par défaut : La longueur de la clé dépasse la valeur maximum autorisée par le cache utilisé. Action : Réduisez la longueur de la clé à moins de 128 caractères.
        /// </remarks>
        public static string KeyIdentifierLength_Id
        {
            get { return "KeyIdentifierLength"; }
        }

        /// <summary>
        /// Raccourci permettant de récupérer le message localisé de Ixriren.Framework, pour le message de clé "KeyIdentifierLength"
        /// </summary>
        public static string KeyIdentifierLength
        {
            get { return CbpMessageID.KeyIdentifierLength; }
        }


        /// <summary>
        /// Constante utilisée pour la recherche du message localisé pour la clé "KeyOfICacheableCannotBeNull"
        /// </summary>
        /// <remarks>
        /// Texte du message Français par défaut : La valeur de retour de la propriété Key ne peut être ni null, ni vide, ni constituée uniquement d&apos;espaces. Action : Renseignez la clé avec une valeur correcte.
        /// </remarks>
        public static string KeyOfICacheableCannotBeNull_Id
        {
            get { return "KeyOfICacheableCannotBeNull"; }
        }

        /// <summary>
        /// Raccourci permettant de récupérer le message localisé de Ixriren.Framework, pour le message de clé "KeyOfICacheableCannotBeNull"
        /// </summary>
        public static string KeyOfICacheableCannotBeNull
        {
            get { return CbpMessageID.KeyOfICacheableCannotBeNull; }
        }


        /// <summary>
        /// Constante utilisée pour la recherche du message localisé pour la clé "LOCKMANAGER_DEADLOCK_FORMAT"
        /// </summary>
        /// <remarks>
        /// Texte du message Français par défaut : AppDomain={0}, Process={1}, ProcessName={2}, ThreadId={3}
        /// </remarks>
        public static string LOCKMANAGER_DEADLOCK_FORMAT_Id
        {
            get { return "LOCKMANAGER_DEADLOCK_FORMAT"; }
        }

        /// <summary>
        /// Raccourci permettant de récupérer le message localisé de Ixriren.Framework, pour le message de clé "LOCKMANAGER_DEADLOCK_FORMAT"
        /// </summary>
        public static string GetLOCKMANAGER_DEADLOCK_FORMAT(object arg0, object arg1, object arg2)
        {
            return string.Format(CultureInfo.CurrentCulture, CbpMessageID.LOCKMANAGER_DEADLOCK_FORMAT, arg0, arg1, arg2);
        }


        /// <summary>
        /// Constante utilisée pour la recherche du message localisé pour la clé "LOCKMANAGER_STACKTRACE_FORMAT"
        /// </summary>
        /// <remarks>
        /// Texte du message Français par défaut : StackTrace : {0}
        /// </remarks>
        public static string LOCKMANAGER_STACKTRACE_FORMAT_Id
        {
            get { return "LOCKMANAGER_STACKTRACE_FORMAT"; }
        }

        /// <summary>
        /// Raccourci permettant de récupérer le message localisé de Ixriren.Framework, pour le message de clé "LOCKMANAGER_STACKTRACE_FORMAT"
        /// </summary>
        public static string GetLOCKMANAGER_STACKTRACE_FORMAT(object arg0)
        {
            return string.Format(CultureInfo.CurrentCulture, CbpMessageID.LOCKMANAGER_STACKTRACE_FORMAT, arg0);
        }


        /// <summary>
        /// Constante utilisée pour la recherche du message localisé pour la clé "Mail_Assemblies"
        /// </summary>
        /// <remarks>
        /// Texte du message Français par défaut : Assemblies chargées :
        /// </remarks>
        public static string Mail_Assemblies_Id
        {
            get { return "Mail_Assemblies"; }
        }

        /// <summary>
        /// Raccourci permettant de récupérer le message localisé de Ixriren.Framework, pour le message de clé "Mail_Assemblies"
        /// </summary>
        public static string Mail_Assemblies
        {
            get { return CbpMessageID.Mail_Assemblies; }
        }


        /// <summary>
        /// Constante utilisée pour la recherche du message localisé pour la clé "Mail_Culture"
        /// </summary>
        /// <remarks>
        /// Texte du message Français par défaut : Culture :
        /// </remarks>
        public static string Mail_Culture_Id
        {
            get { return "Mail_Culture"; }
        }

        /// <summary>
        /// Raccourci permettant de récupérer le message localisé de Ixriren.Framework, pour le message de clé "Mail_Culture"
        /// </summary>
        public static string Mail_Culture
        {
            get { return CbpMessageID.Mail_Culture; }
        }


        /// <summary>
        /// Constante utilisée pour la recherche du message localisé pour la clé "Mail_Environment"
        /// </summary>
        /// <remarks>
        /// Texte du message Français par défaut : Environment :
        /// </remarks>
        public static string Mail_Environment_Id
        {
            get { return "Mail_Environment"; }
        }

        /// <summary>
        /// Raccourci permettant de récupérer le message localisé de Ixriren.Framework, pour le message de clé "Mail_Environment"
        /// </summary>
        public static string Mail_Environment
        {
            get { return CbpMessageID.Mail_Environment; }
        }


        /// <summary>
        /// Constante utilisée pour la recherche du message localisé pour la clé "Mail_Machine"
        /// </summary>
        /// <remarks>
        /// Texte du message Français par défaut : Machine :
        /// </remarks>
        public static string Mail_Machine_Id
        {
            get { return "Mail_Machine"; }
        }

        /// <summary>
        /// Raccourci permettant de récupérer le message localisé de Ixriren.Framework, pour le message de clé "Mail_Machine"
        /// </summary>
        public static string Mail_Machine
        {
            get { return CbpMessageID.Mail_Machine; }
        }


        /// <summary>
        /// Constante utilisée pour la recherche du message localisé pour la clé "Mail_Thread"
        /// </summary>
        /// <remarks>
        /// Texte du message Français par défaut : Thread :
        /// </remarks>
        public static string Mail_Thread_Id
        {
            get { return "Mail_Thread"; }
        }

        /// <summary>
        /// Raccourci permettant de récupérer le message localisé de Ixriren.Framework, pour le message de clé "Mail_Thread"
        /// </summary>
        public static string Mail_Thread
        {
            get { return CbpMessageID.Mail_Thread; }
        }


        /// <summary>
        /// Constante utilisée pour la recherche du message localisé pour la clé "Mail_User"
        /// </summary>
        /// <remarks>
        /// Texte du message Français par défaut : Utilisateur :
        /// </remarks>
        public static string Mail_User_Id
        {
            get { return "Mail_User"; }
        }

        /// <summary>
        /// Raccourci permettant de récupérer le message localisé de Ixriren.Framework, pour le message de clé "Mail_User"
        /// </summary>
        public static string Mail_User
        {
            get { return CbpMessageID.Mail_User; }
        }


        /// <summary>
        /// Constante utilisée pour la recherche du message localisé pour la clé "MailSubject"
        /// </summary>
        /// <remarks>
        /// Texte du message Français par défaut : Error Raised by {3} - Source: {0} - Action: {1} - {2}
        /// </remarks>
        public static string MailSubject_Id
        {
            get { return "MailSubject"; }
        }

        /// <summary>
        /// Raccourci permettant de récupérer le message localisé de Ixriren.Framework, pour le message de clé "MailSubject"
        /// </summary>
        public static string GetMailSubject(object arg0, object arg1, object arg2, object arg3)
        {
            // The default template uses the arguments out of order: {3} is placed first, then {0},
            // {1} and {2}. The argument positions matter, not their order in the text.
            return string.Format(CultureInfo.CurrentCulture, CbpMessageID.MailSubject, arg0, arg1, arg2, arg3);
        }


        /// <summary>
        /// Constante utilisée pour la recherche du message localisé pour la clé "Method"
        /// </summary>
        /// <remarks>
        /// Texte du message Français par défaut : Methode : {0}
        /// </remarks>
        public static string Method_Id
        {
            get { return "Method"; }
        }

        /// <summary>
        /// Raccourci permettant de récupérer le message localisé de Ixriren.Framework, pour le message de clé "Method"
        /// </summary>
        public static string GetMethod(object arg0)
        {
            return string.Format(CultureInfo.CurrentCulture, CbpMessageID.Method, arg0);
        }


        /// <summary>
        /// Constante utilisée pour la recherche du message localisé pour la clé "NoCurrentNetwork"
        /// </summary>
        /// <remarks>
        /// Texte du message Français par défaut : Erreur Interne : Aucun réseau sélectionné.Action : Contactez le Support.
        /// </remarks>
        public static string NoCurrentNetwork_Id
        {
            get { return "NoCurrentNetwork"; }
        }

        /// <summary>
        /// Raccourci permettant de récupérer le message localisé de Ixriren.Framework, pour le message de clé "NoCurrentNetwork"
        /// </summary>
        public static string NoCurrentNetwork
        {
            get { return CbpMessageID.NoCurrentNetwork; }
        }


        /// <summary>
        /// Constante utilisée pour la recherche du message localisé pour la clé "OutputParameters"
        /// </summary>
        /// <remarks>
        /// Texte du message Français par défaut : Paramètres de sortie :
        /// </remarks>
        public static string OutputParameters_Id
        {
            get { return "OutputParameters"; }
        }

        /// <summary>
        /// Raccourci permettant de récupérer le message localisé de Ixriren.Framework, pour le message de clé "OutputParameters"
        /// </summary>
        public static string OutputParameters
        {
            get { return CbpMessageID.OutputParameters; }
        }


        /// <summary>
        /// Constante utilisée pour la recherche du message localisé pour la clé "RetrievingRSAKey"
        /// </summary>
        /// <remarks>
        /// Texte du message Français par défaut : Action: Ensure DLL {0}&apos;s AppDomain configuration file contains &lt;RSAProviderRsaCalculator;VersionNumber=1;Keys=&lt;RSAKeyValue&gt;...&lt;BitLength&gt;...&lt;/BitLength&gt;...&lt;/RSAKeyValue&gt;&gt;, reboot Application Server.
        /// </remarks>
        public static string RetrievingRSAKey_Id
        {
            get { return "RetrievingRSAKey"; }
        }

        /// <summary>
        /// Raccourci permettant de récupérer le message localisé de Ixriren.Framework, pour le message de clé "RetrievingRSAKey"
        /// </summary>
        public static string RetrievingRSAKey
        {
            get { return CbpMessageID.RetrievingRSAKey; }
        }


        /// <summary>
        /// Constante utilisée pour la recherche du message localisé pour la clé "SCANNER_NULLTEXT"
        /// </summary>
        /// <remarks>
        /// Texte du message Français par défaut : Fermeture de balise non valide.
        /// </remarks>
        public static string SCANNER_NULLTEXT_Id
        {
            get { return "SCANNER_NULLTEXT"; }
        }

        /// <summary>
        /// Raccourci permettant de récupérer le message localisé de Ixriren.Framework, pour le message de clé "SCANNER_NULLTEXT"
        /// </summary>
        public static string SCANNER_NULLTEXT
        {
            get { return CbpMessageID.SCANNER_NULLTEXT; }
        }


        /// <summary>
        /// Constante utilisée pour la recherche du message localisé pour la clé "ServersTrace"
        /// </summary>
        /// <remarks>
        /// Texte du message Français par défaut : Erreur sur le serveur : {0}
        /// </remarks>
        public static string ServersTrace_Id
        {
            get { return "ServersTrace"; }
        }

        /// <summary>
        /// Raccourci permettant de récupérer le message localisé de Ixriren.Framework, pour le message de clé "ServersTrace"
        /// </summary>
        public static string GetServersTrace(object arg0)
        {
            return string.Format(CultureInfo.CurrentCulture, CbpMessageID.ServersTrace, arg0);
        }


        /// <summary>
        /// Constante utilisée pour la recherche du message localisé pour la clé "Step"
        /// </summary>
        /// <remarks>
        /// Texte du message Français par défaut : Étape : {0}
        /// </remarks>
        public static string Step_Id
        {
            get { return "Step"; }
        }

        /// <summary>
        /// Raccourci permettant de récupérer le message localisé de Ixriren.Framework, pour le message de clé "Step"
        /// </summary>
        public static string GetStep(object arg0)
        {
            return string.Format(CultureInfo.CurrentCulture, CbpMessageID.Step, arg0);
        }


        /// <summary>
        /// Constante utilisée pour la recherche du message localisé pour la clé "TASK_INVALID_NAME"
        /// </summary>
        /// <remarks>
        /// Texte du message Français par défaut : Le nom de la tache ne peut pas être null ou vide.
        /// </remarks>
        public static string TASK_INVALID_NAME_Id
        {
            get { return "TASK_INVALID_NAME"; }
        }

        /// <summary>
        /// Raccourci permettant de récupérer le message localisé de Ixriren.Framework, pour le message de clé "TASK_INVALID_NAME"
        /// </summary>
        public static string TASK_INVALID_NAME
        {
            get { return CbpMessageID.TASK_INVALID_NAME; }
        }


        /// <summary>
        /// Constante utilisée pour la recherche du message localisé pour la clé "TechnicalLogCategory"
        /// </summary>
        /// <remarks>
        /// Texte du message Français par défaut : Technical
        /// </remarks>
        public static string TechnicalLogCategory_Id
        {
            get { return "TechnicalLogCategory"; }
        }

        /// <summary>
        /// Raccourci permettant de récupérer le message localisé de Ixriren.Framework, pour le message de clé "TechnicalLogCategory"
        /// </summary>
        public static string TechnicalLogCategory
        {
            get { return CbpMessageID.TechnicalLogCategory; }
        }


        /// <summary>
        /// Constante utilisée pour la recherche du message localisé pour la clé "ThresholdInvalidRange"
        /// </summary>
        /// <remarks>
        /// Texte du message Français par défaut : La valeur de la priorité d&apos;éviction doit être un entier supérieur ou égal à 1 et inférieur à 100. Action : Renseignez une priorité d&apos;éviction supérieure ou égale à 1 et inférieure à 100 pour le cache.
        /// </remarks>
        public static string ThresholdInvalidRange_Id
        {
            get { return "ThresholdInvalidRange"; }
        }

        /// <summary>
        /// Raccourci permettant de récupérer le message localisé de Ixriren.Framework, pour le message de clé "ThresholdInvalidRange"
        /// </summary>
        public static string ThresholdInvalidRange
        {
            get { return CbpMessageID.ThresholdInvalidRange; }
        }


        /// <summary>
        /// Constante utilisée pour la recherche du message localisé pour la clé "TraceListenerError"
        /// </summary>
        /// <remarks>
        /// Texte du message Français par défaut : Erreur inattendue survenue lors du traitement de l&apos;entrée dans le journal suivante par la classe TraceListener {0} de type {1} : {2}
        /// </remarks>
        public static string TraceListenerError_Id
        {
            get { return "TraceListenerError"; }
        }

        /// <summary>
        /// Raccourci permettant de récupérer le message localisé de Ixriren.Framework, pour le message de clé "TraceListenerError"
        /// </summary>
        public static string GetTraceListenerError(object arg0, object arg1, object arg2)
        {
            // The arguments are the listener name, its type and the log entry, matching {0}, {1}
            // and {2} in the default text.
            return string.Format(CultureInfo.CurrentCulture, CbpMessageID.TraceListenerError, arg0, arg1, arg2);
        }


        /// <summary>
        /// Constante utilisée pour la recherche du message localisé pour la clé "UnableToDeleteContainer"
        /// </summary>
        /// <remarks>
        /// Texte du message Français par défaut : Unable to delete the specified container {0} in the file {1}
        /// </remarks>
        public static string UnableToDeleteContainer_Id
        {
            get { return "UnableToDeleteContainer"; }
        }

        /// <summary>
        /// Raccourci permettant de récupérer le message localisé de Ixriren.Framework, pour le message de clé "UnableToDeleteContainer"
        /// </summary>
        public static string GetUnableToDeleteContainer(object arg0, object arg1)
        {
            return string.Format(CultureInfo.CurrentCulture, CbpMessageID.UnableToDeleteContainer, arg0, arg1);
        }


        /// <summary>
        /// Constante utilisée pour la recherche du message localisé pour la clé "UnexpectedIPermission"
        /// </summary>
        /// <remarks>
        /// Texte du message Français par défaut : Permission {0} of type {1} was not expected
        /// </remarks>
        public static string UnexpectedIPermission_Id
        {
            get { return "UnexpectedIPermission"; }
        }

        /// <summary>
        /// Raccourci permettant de récupérer le message localisé de Ixriren.Framework, pour le message de clé "UnexpectedIPermission"
        /// </summary>
        public static string GetUnexpectedIPermission(object arg0, object arg1)
        {
            return string.Format(CultureInfo.CurrentCulture, CbpMessageID.UnexpectedIPermission, arg0, arg1);
        }


        /// <summary>
        /// Constante utilisée pour la recherche du message localisé pour la clé "Unknown"
        /// </summary>
        /// <remarks>
        /// Texte du message Français par défaut : &lt;inconnu&gt;
        /// </remarks>
        public static string Unknown_Id
        {
            get { return "Unknown"; }
        }

        /// <summary>
        /// Raccourci permettant de récupérer le message localisé de Ixriren.Framework, pour le message de clé "Unknown"
        /// </summary>
        public static string Unknown
        {
            // The default text is "<inconnu>", with angle brackets included. It is used as-is and
            // is not a format string.
            get { return CbpMessageID.Unknown; }
        }
    }
}
