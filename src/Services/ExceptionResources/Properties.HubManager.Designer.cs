namespace Ixriren.Framework.Services.ExceptionResources {
    /// <summary>
    ///   Une classe de ressource fortement typée destinée, entre autres, à la consultation des chaînes localisées.
    /// </summary>
    // Cette classe a été générée automatiquement par la classe StronglyTypedResourceBuilder
    // à l'aide d'un outil, tel que ResGen ou Visual Studio.
    // Pour ajouter ou supprimer un membre, modifiez votre fichier .ResX, puis réexécutez ResGen
    // avec l'option /str ou régénérez votre projet VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class HubManager {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal HubManager() {
        }
        
        /// <summary>
        ///   Retourne l'instance ResourceManager mise en cache utilisée par cette classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Ixriren.Framework.Services.Properties.HubManager", typeof(HubManager).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Remplace la propriété CurrentUICulture du thread actuel pour toutes
        ///   les recherches de ressources à l'aide de cette classce de ressource fortement typée.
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
        
        internal static string EX_CIRCULAR_REFERENCE_CAUSE_Cause {
            get {
                return ResourceManager.GetString("EX_CIRCULAR_REFERENCE_CAUSE_Cause", resourceCulture);
            }
        }
        
        internal static string EX_CIRCULAR_REFERENCE_CAUSE_ToDo {
            get {
                return ResourceManager.GetString("EX_CIRCULAR_REFERENCE_CAUSE_ToDo", resourceCulture);
            }
        }
        
        internal static string EX_EVALUATE_RECURSIVE_Cause {
            get {
                return ResourceManager.GetString("EX_EVALUATE_RECURSIVE_Cause", resourceCulture);
            }
        }
        
        internal static string EX_EVALUATE_RECURSIVE_ToDo {
            get {
                return ResourceManager.GetString("EX_EVALUATE_RECURSIVE_ToDo", resourceCulture);
            }
        }
        
        internal static string EX_EVALUATOR_VAR_ISNULL_CAUSE_Cause {
            get {
                return ResourceManager.GetString("EX_EVALUATOR_VAR_ISNULL_CAUSE_Cause", resourceCulture);
            }
        }
        
        internal static string EX_EVALUATOR_VAR_ISNULL_CAUSE_ToDo {
            get {
                return ResourceManager.GetString("EX_EVALUATOR_VAR_ISNULL_CAUSE_ToDo", resourceCulture);
            }
        }
        
        internal static string EX_INVALID_DEFINENAME_CAUSE_Cause {
            get {
                return ResourceManager.GetString("EX_INVALID_DEFINENAME_CAUSE_Cause", resourceCulture);
            }
        }
        
        internal static string EX_INVALID_DEFINENAME_CAUSE_ToDo {
            get {
                return ResourceManager.GetString("EX_INVALID_DEFINENAME_CAUSE_ToDo", resourceCulture);
            }
        }
        
        internal static string EX_INVALID_XCONFIGPATH_CAUSE_Cause {
            get {
                return ResourceManager.GetString("EX_INVALID_XCONFIGPATH_CAUSE_Cause", resourceCulture);
            }
        }
        
        internal static string EX_INVALID_XCONFIGPATH_CAUSE_ToDo {
            get {
                return ResourceManager.GetString("EX_INVALID_XCONFIGPATH_CAUSE_ToDo", resourceCulture);
            }
        }
        
        internal static string EX_MEDIAPROVIDER_GIVES_NULLDOCUMENT_CAUSE_Cause {
            get {
                return ResourceManager.GetString("EX_MEDIAPROVIDER_GIVES_NULLDOCUMENT_CAUSE_Cause", resourceCulture);
            }
        }
        
        internal static string EX_MEDIAPROVIDER_GIVES_NULLDOCUMENT_CAUSE_ToDo {
            get {
                return ResourceManager.GetString("EX_MEDIAPROVIDER_GIVES_NULLDOCUMENT_CAUSE_ToDo", resourceCulture);
            }
        }
        
        internal static string EX_MEDIAPROVIDER_NEEDED_CAUSE_Cause {
            get {
                return ResourceManager.GetString("EX_MEDIAPROVIDER_NEEDED_CAUSE_Cause", resourceCulture);
            }
        }
        
        internal static string EX_MEDIAPROVIDER_NEEDED_CAUSE_ToDo {
            get {
                return ResourceManager.GetString("EX_MEDIAPROVIDER_NEEDED_CAUSE_ToDo", resourceCulture);
            }
        }
        
        internal static string EX_NAMESPACE_NOT_EXISTS_CAUSE_Cause {
            get {
                return ResourceManager.GetString("EX_NAMESPACE_NOT_EXISTS_CAUSE_Cause", resourceCulture);
            }
        }
        
        internal static string EX_NAMESPACE_NOT_EXISTS_CAUSE_ToDo {
            get {
                return ResourceManager.GetString("EX_NAMESPACE_NOT_EXISTS_CAUSE_ToDo", resourceCulture);
            }
        }
        
        internal static string EX_NO_DEFINENAME_CAUSE_Cause {
            get {
                return ResourceManager.GetString("EX_NO_DEFINENAME_CAUSE_Cause", resourceCulture);
            }
        }
        
        internal static string EX_NO_DEFINENAME_CAUSE_ToDo {
            get {
                return ResourceManager.GetString("EX_NO_DEFINENAME_CAUSE_ToDo", resourceCulture);
            }
        }
        
        internal static string EX_PROTOCOL_NOT_YET_REGISTERED_CAUSE_Cause {
            get {
                return ResourceManager.GetString("EX_PROTOCOL_NOT_YET_REGISTERED_CAUSE_Cause", resourceCulture);
            }
        }
        
        internal static string EX_PROTOCOL_NOT_YET_REGISTERED_CAUSE_ToDo {
            get {
                return ResourceManager.GetString("EX_PROTOCOL_NOT_YET_REGISTERED_CAUSE_ToDo", resourceCulture);
            }
        }
        
        internal static string EX_PROVIDER_NOT_REGISTERED_CAUSE_Cause {
            get {
                return ResourceManager.GetString("EX_PROVIDER_NOT_REGISTERED_CAUSE_Cause", resourceCulture);
            }
        }
        
        internal static string EX_PROVIDER_NOT_REGISTERED_CAUSE_ToDo {
            get {
                return ResourceManager.GetString("EX_PROVIDER_NOT_REGISTERED_CAUSE_ToDo", resourceCulture);
            }
        }
        
        internal static string EX_PROVIDER_NOT_REGISTERED_CAUSE1_Cause {
            get {
                return ResourceManager.GetString("EX_PROVIDER_NOT_REGISTERED_CAUSE1_Cause", resourceCulture);
            }
        }
        
        internal static string EX_PROVIDER_NOT_REGISTERED_CAUSE1_ToDo {
            get {
                return ResourceManager.GetString("EX_PROVIDER_NOT_REGISTERED_CAUSE1_ToDo", resourceCulture);
            }
        }
        
        internal static string EX_REGISTER_PROVIDERCAUSE_Cause {
            get {
                return ResourceManager.GetString("EX_REGISTER_PROVIDERCAUSE_Cause", resourceCulture);
            }
        }
        
        internal static string EX_REGISTER_PROVIDERCAUSE_ToDo {
            get {
                return ResourceManager.GetString("EX_REGISTER_PROVIDERCAUSE_ToDo", resourceCulture);
            }
        }
        
        internal static string EX_RESERVED_PROTOCOL_CAUSE_Cause {
            get {
                return ResourceManager.GetString("EX_RESERVED_PROTOCOL_CAUSE_Cause", resourceCulture);
            }
        }
        
        internal static string EX_RESERVED_PROTOCOL_CAUSE_ToDo {
            get {
                return ResourceManager.GetString("EX_RESERVED_PROTOCOL_CAUSE_ToDo", resourceCulture);
            }
        }
        
        internal static string EX_ROOTPATH_CANNOT_BE_CHANGED_Cause {
            get {
                return ResourceManager.GetString("EX_ROOTPATH_CANNOT_BE_CHANGED_Cause", resourceCulture);
            }
        }
        
        internal static string EX_ROOTPATH_CANNOT_BE_CHANGED_ToDo {
            get {
                return ResourceManager.GetString("EX_ROOTPATH_CANNOT_BE_CHANGED_ToDo", resourceCulture);
            }
        }
        
        internal static string EX_ROUTINGTABLE_ALREADY_REGISTERED_CAUSE_Cause {
            get {
                return ResourceManager.GetString("EX_ROUTINGTABLE_ALREADY_REGISTERED_CAUSE_Cause", resourceCulture);
            }
        }
        
        internal static string EX_ROUTINGTABLE_ALREADY_REGISTERED_CAUSE_ToDo {
            get {
                return ResourceManager.GetString("EX_ROUTINGTABLE_ALREADY_REGISTERED_CAUSE_ToDo", resourceCulture);
            }
        }
        
        internal static string EX_UNKNOWN_PROTOCOL_CAUSE_Cause {
            get {
                return ResourceManager.GetString("EX_UNKNOWN_PROTOCOL_CAUSE_Cause", resourceCulture);
            }
        }
        
        internal static string EX_UNKNOWN_PROTOCOL_CAUSE_ToDo {
            get {
                return ResourceManager.GetString("EX_UNKNOWN_PROTOCOL_CAUSE_ToDo", resourceCulture);
            }
        }
        
        internal static string EX_XML_CORRUPTED_CAUSE_Cause {
            get {
                return ResourceManager.GetString("EX_XML_CORRUPTED_CAUSE_Cause", resourceCulture);
            }
        }
        
        internal static string EX_XML_CORRUPTED_CAUSE_ToDo {
            get {
                return ResourceManager.GetString("EX_XML_CORRUPTED_CAUSE_ToDo", resourceCulture);
            }
        }
        
        internal static string HUBNAME_NOT_NULL_Cause {
            get {
                return ResourceManager.GetString("HUBNAME_NOT_NULL_Cause", resourceCulture);
            }
        }
        
        internal static string HUBNAME_NOT_NULL_ToDo {
            get {
                return ResourceManager.GetString("HUBNAME_NOT_NULL_ToDo", resourceCulture);
            }
        }
        
        internal static string HubNameAlreadyExists_Cause {
            get {
                return ResourceManager.GetString("HubNameAlreadyExists_Cause", resourceCulture);
            }
        }
        
        internal static string HubNameAlreadyExists_ToDo {
            get {
                return ResourceManager.GetString("HubNameAlreadyExists_ToDo", resourceCulture);
            }
        }
        
        internal static string HubNameIsNotUnique_Cause {
            get {
                return ResourceManager.GetString("HubNameIsNotUnique_Cause", resourceCulture);
            }
        }
        
        internal static string HubNameIsNotUnique_ToDo {
            get {
                return ResourceManager.GetString("HubNameIsNotUnique_ToDo", resourceCulture);
            }
        }
        
        internal static string NoCurrentHubServiceNotStarted_Cause {
            get {
                return ResourceManager.GetString("NoCurrentHubServiceNotStarted_Cause", resourceCulture);
            }
        }
        
        internal static string NoCurrentHubServiceNotStarted_ToDo {
            get {
                return ResourceManager.GetString("NoCurrentHubServiceNotStarted_ToDo", resourceCulture);
            }
        }
        
        internal static string OnLazyCreateService_CAUSE_Cause {
            get {
                return ResourceManager.GetString("OnLazyCreateService_CAUSE_Cause", resourceCulture);
            }
        }
        
        internal static string OnLazyCreateService_CAUSE_ToDo {
            get {
                return ResourceManager.GetString("OnLazyCreateService_CAUSE_ToDo", resourceCulture);
            }
        }
        
        internal static string SERVICE_DEFINED_MORE_THAN_ONE_CAUSE_Cause {
            get {
                return ResourceManager.GetString("SERVICE_DEFINED_MORE_THAN_ONE_CAUSE_Cause", resourceCulture);
            }
        }
        
        internal static string SERVICE_DEFINED_MORE_THAN_ONE_CAUSE_ToDo {
            get {
                return ResourceManager.GetString("SERVICE_DEFINED_MORE_THAN_ONE_CAUSE_ToDo", resourceCulture);
            }
        }
        
        internal static string SERVICE_DESCRIPTION_ERROR_Cause {
            get {
                return ResourceManager.GetString("SERVICE_DESCRIPTION_ERROR_Cause", resourceCulture);
            }
        }
        
        internal static string SERVICE_DESCRIPTION_ERROR_ToDo {
            get {
                return ResourceManager.GetString("SERVICE_DESCRIPTION_ERROR_ToDo", resourceCulture);
            }
        }
        
        internal static string SERVICE_DESCRIPTION_ProviderError_Cause {
            get {
                return ResourceManager.GetString("SERVICE_DESCRIPTION_ProviderError_Cause", resourceCulture);
            }
        }
        
        internal static string SERVICE_DESCRIPTION_ProviderError_ToDo {
            get {
                return ResourceManager.GetString("SERVICE_DESCRIPTION_ProviderError_ToDo", resourceCulture);
            }
        }
        
        internal static string SERVICE_FAIL_WHILE_STOPPING_Cause {
            get {
                return ResourceManager.GetString("SERVICE_FAIL_WHILE_STOPPING_Cause", resourceCulture);
            }
        }
        
        internal static string SERVICE_FAIL_WHILE_STOPPING_ToDo {
            get {
                return ResourceManager.GetString("SERVICE_FAIL_WHILE_STOPPING_ToDo", resourceCulture);
            }
        }
        
        internal static string SERVICE_GET_WHILE_HUB_STOPPING_Cause {
            get {
                return ResourceManager.GetString("SERVICE_GET_WHILE_HUB_STOPPING_Cause", resourceCulture);
            }
        }
        
        internal static string SERVICE_GET_WHILE_HUB_STOPPING_ToDo {
            get {
                return ResourceManager.GetString("SERVICE_GET_WHILE_HUB_STOPPING_ToDo", resourceCulture);
            }
        }
        
        internal static string SERVICE_IMPL_LOAD_ERROR_Cause {
            get {
                return ResourceManager.GetString("SERVICE_IMPL_LOAD_ERROR_Cause", resourceCulture);
            }
        }
        
        internal static string SERVICE_IMPL_LOAD_ERROR_ToDo {
            get {
                return ResourceManager.GetString("SERVICE_IMPL_LOAD_ERROR_ToDo", resourceCulture);
            }
        }
        
        internal static string SERVICE_IMPL_NOT_FOUND_CAUSE_Cause {
            get {
                return ResourceManager.GetString("SERVICE_IMPL_NOT_FOUND_CAUSE_Cause", resourceCulture);
            }
        }
        
        internal static string SERVICE_IMPL_NOT_FOUND_CAUSE_ToDo {
            get {
                return ResourceManager.GetString("SERVICE_IMPL_NOT_FOUND_CAUSE_ToDo", resourceCulture);
            }
        }
        
        internal static string SERVICE_LOCATOR_FAILED_Cause {
            get {
                return ResourceManager.GetString("SERVICE_LOCATOR_FAILED_Cause", resourceCulture);
            }
        }
        
        internal static string SERVICE_LOCATOR_FAILED_ToDo {
            get {
                return ResourceManager.GetString("SERVICE_LOCATOR_FAILED_ToDo", resourceCulture);
            }
        }
        
        internal static string SERVICE_NOT_FOUND_Cause {
            get {
                return ResourceManager.GetString("SERVICE_NOT_FOUND_Cause", resourceCulture);
            }
        }
        
        internal static string SERVICE_NOT_FOUND_ToDo {
            get {
                return ResourceManager.GetString("SERVICE_NOT_FOUND_ToDo", resourceCulture);
            }
        }
        
        internal static string SERVICE_START_EX_CAUSE_Cause {
            get {
                return ResourceManager.GetString("SERVICE_START_EX_CAUSE_Cause", resourceCulture);
            }
        }
        
        internal static string SERVICE_START_EX_CAUSE_ToDo {
            get {
                return ResourceManager.GetString("SERVICE_START_EX_CAUSE_ToDo", resourceCulture);
            }
        }
        
        internal static string ServiceDoesNotMatchImplementation_Cause {
            get {
                return ResourceManager.GetString("ServiceDoesNotMatchImplementation_Cause", resourceCulture);
            }
        }
        
        internal static string ServiceDoesNotMatchImplementation_ToDo {
            get {
                return ResourceManager.GetString("ServiceDoesNotMatchImplementation_ToDo", resourceCulture);
            }
        }
        
        internal static string SERVICEFACTORY_CREATE_ERROR_Cause {
            get {
                return ResourceManager.GetString("SERVICEFACTORY_CREATE_ERROR_Cause", resourceCulture);
            }
        }
        
        internal static string SERVICEFACTORY_CREATE_ERROR_ToDo {
            get {
                return ResourceManager.GetString("SERVICEFACTORY_CREATE_ERROR_ToDo", resourceCulture);
            }
        }
        
        internal static string VAR_REPLACEMENT_ERROR_Cause {
            get {
                return ResourceManager.GetString("VAR_REPLACEMENT_ERROR_Cause", resourceCulture);
            }
        }
        
        internal static string VAR_REPLACEMENT_ERROR_ToDo {
            get {
                return ResourceManager.GetString("VAR_REPLACEMENT_ERROR_ToDo", resourceCulture);
            }
        }
    }
}
