namespace Ixriren.Framework.Services
{
    using System;
    using System.CodeDom.Compiler;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.Serialization;


    [Serializable]
    [GeneratedCode("CbpExceptionConstantsGenerator", "10.6.1.843")]
    public class HubManagerException : FrameworkException
    {
        [ExcludeFromCodeCoverage]
        protected HubManagerException(string id, string cause, string toDo)
            : this(id, cause, toDo, null)
        {
        }


        protected HubManagerException(string id, string cause, string toDo, Exception inner)
            : base(id, cause, toDo, inner)
        {
        }


        [ExcludeFromCodeCoverage]
        protected HubManagerException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }


        [ExcludeFromCodeCoverage]
        public static HubManagerException Create_EX_REGISTER_PROVIDERCAUSE(object arg0)
        {
            return Create_EX_REGISTER_PROVIDERCAUSE(arg0, null);
        }


        public static HubManagerException Create_EX_REGISTER_PROVIDERCAUSE(object arg0, Exception inner)
        {
            string id = HubManagerExceptionConstants.EX_REGISTER_PROVIDERCAUSE_Id;
            string cause = HubManagerExceptionConstants.GetEX_REGISTER_PROVIDERCAUSE_Cause(arg0);
            string toDo = HubManagerExceptionConstants.GetEX_REGISTER_PROVIDERCAUSE_ToDo(arg0);
            return new HubManagerException(id, cause, toDo, inner);
        }


        [ExcludeFromCodeCoverage]
        public static HubManagerException Create_EX_PROVIDER_NOT_REGISTERED_CAUSE1(object arg0)
        {
            return Create_EX_PROVIDER_NOT_REGISTERED_CAUSE1(arg0, null);
        }


        public static HubManagerException Create_EX_PROVIDER_NOT_REGISTERED_CAUSE1(object arg0, Exception inner)
        {
            string id = HubManagerExceptionConstants.EX_PROVIDER_NOT_REGISTERED_CAUSE1_Id;
            string cause = HubManagerExceptionConstants.GetEX_PROVIDER_NOT_REGISTERED_CAUSE1_Cause(arg0);
            string toDo = HubManagerExceptionConstants.EX_PROVIDER_NOT_REGISTERED_CAUSE1_ToDo;
            return new HubManagerException(id, cause, toDo, inner);
        }


        [ExcludeFromCodeCoverage]
        public static HubManagerException Create_NoCurrentHubServiceNotStarted()
        {
            return Create_NoCurrentHubServiceNotStarted(null);
        }


        public static HubManagerException Create_NoCurrentHubServiceNotStarted(Exception inner)
        {
            string id = HubManagerExceptionConstants.NoCurrentHubServiceNotStarted_Id;
            string cause = HubManagerExceptionConstants.NoCurrentHubServiceNotStarted_Cause;
            string toDo = HubManagerExceptionConstants.NoCurrentHubServiceNotStarted_ToDo;
            return new HubManagerException(id, cause, toDo, inner);
        }


        [ExcludeFromCodeCoverage]
        public static HubManagerException Create_SERVICE_DESCRIPTION_ERROR(object arg0)
        {
            return Create_SERVICE_DESCRIPTION_ERROR(arg0, null);
        }


        public static HubManagerException Create_SERVICE_DESCRIPTION_ERROR(object arg0, Exception inner)
        {
            string id = HubManagerExceptionConstants.SERVICE_DESCRIPTION_ERROR_Id;
            string cause = HubManagerExceptionConstants.GetSERVICE_DESCRIPTION_ERROR_Cause(arg0);
            string toDo = HubManagerExceptionConstants.SERVICE_DESCRIPTION_ERROR_ToDo;
            return new HubManagerException(id, cause, toDo, inner);
        }


        [ExcludeFromCodeCoverage]
        public static HubManagerException Create_SERVICE_DESCRIPTION_ProviderError(object arg0)
        {
            return Create_SERVICE_DESCRIPTION_ProviderError(arg0, null);
        }


        public static HubManagerException Create_SERVICE_DESCRIPTION_ProviderError(object arg0, Exception inner)
        {
            string id = HubManagerExceptionConstants.SERVICE_DESCRIPTION_ProviderError_Id;
            string cause = HubManagerExceptionConstants.GetSERVICE_DESCRIPTION_ProviderError_Cause(arg0);
            string toDo = HubManagerExceptionConstants.GetSERVICE_DESCRIPTION_ProviderError_ToDo(arg0);
            return new HubManagerException(id, cause, toDo, inner);
        }


        [ExcludeFromCodeCoverage]
        public static HubManagerException Create_SERVICE_LOCATOR_FAILED(object arg0)
        {
            return Create_SERVICE_LOCATOR_FAILED(arg0, null);
        }


        public static HubManagerException Create_SERVICE_LOCATOR_FAILED(object arg0, Exception inner)
        {
            string id = HubManagerExceptionConstants.SERVICE_LOCATOR_FAILED_Id;
            string cause = HubManagerExceptionConstants.GetSERVICE_LOCATOR_FAILED_Cause(arg0);
            string toDo = HubManagerExceptionConstants.SERVICE_LOCATOR_FAILED_ToDo;
            return new HubManagerException(id, cause, toDo, inner);
        }


        [ExcludeFromCodeCoverage]
        public static HubManagerException Create_SERVICE_NOT_FOUND(object arg0)
        {
            return Create_SERVICE_NOT_FOUND(arg0, null);
        }


        public static HubManagerException Create_SERVICE_NOT_FOUND(object arg0, Exception inner)
        {
            string id = HubManagerExceptionConstants.SERVICE_NOT_FOUND_Id;
            string cause = HubManagerExceptionConstants.GetSERVICE_NOT_FOUND_Cause(arg0);
            string toDo = HubManagerExceptionConstants.SERVICE_NOT_FOUND_ToDo;
            return new HubManagerException(id, cause, toDo, inner);
        }


        [ExcludeFromCodeCoverage]
        public static HubManagerException Create_SERVICE_GET_WHILE_HUB_STOPPING()
        {
            return Create_SERVICE_GET_WHILE_HUB_STOPPING(null);
        }


        public static HubManagerException Create_SERVICE_GET_WHILE_HUB_STOPPING(Exception inner)
        {
            string id = HubManagerExceptionConstants.SERVICE_GET_WHILE_HUB_STOPPING_Id;
            string cause = HubManagerExceptionConstants.SERVICE_GET_WHILE_HUB_STOPPING_Cause;
            string toDo = HubManagerExceptionConstants.SERVICE_GET_WHILE_HUB_STOPPING_ToDo;
            return new HubManagerException(id, cause, toDo, inner);
        }


        [ExcludeFromCodeCoverage]
        public static HubManagerException Create_SERVICE_IMPL_NOT_FOUND_CAUSE(object arg0, object arg1)
        {
            return Create_SERVICE_IMPL_NOT_FOUND_CAUSE(arg0, arg1, null);
        }


        public static HubManagerException Create_SERVICE_IMPL_NOT_FOUND_CAUSE(object arg0, object arg1, Exception inner)
        {
            string id = HubManagerExceptionConstants.SERVICE_IMPL_NOT_FOUND_CAUSE_Id;
            string cause = HubManagerExceptionConstants.GetSERVICE_IMPL_NOT_FOUND_CAUSE_Cause(arg0, arg1);
            string toDo = HubManagerExceptionConstants.SERVICE_IMPL_NOT_FOUND_CAUSE_ToDo;
            return new HubManagerException(id, cause, toDo, inner);
        }


        [ExcludeFromCodeCoverage]
        public static HubManagerException Create_HUBNAME_NOT_NULL()
        {
            return Create_HUBNAME_NOT_NULL(null);
        }


        public static HubManagerException Create_HUBNAME_NOT_NULL(Exception inner)
        {
            string id = HubManagerExceptionConstants.HUBNAME_NOT_NULL_Id;
            string cause = HubManagerExceptionConstants.HUBNAME_NOT_NULL_Cause;
            string toDo = HubManagerExceptionConstants.HUBNAME_NOT_NULL_ToDo;
            return new HubManagerException(id, cause, toDo, inner);
        }


        [ExcludeFromCodeCoverage]
        public static HubManagerException Create_OnLazyCreateService_CAUSE(object arg0, object arg1)
        {
            return Create_OnLazyCreateService_CAUSE(arg0, arg1, null);
        }


        public static HubManagerException Create_OnLazyCreateService_CAUSE(object arg0, object arg1, Exception inner)
        {
            string id = HubManagerExceptionConstants.OnLazyCreateService_CAUSE_Id;
            string cause = HubManagerExceptionConstants.GetOnLazyCreateService_CAUSE_Cause(arg0, arg1);
            string toDo = HubManagerExceptionConstants.OnLazyCreateService_CAUSE_ToDo;
            return new HubManagerException(id, cause, toDo, inner);
        }


        [ExcludeFromCodeCoverage]
        public static HubManagerException Create_SERVICE_START_EX_CAUSE(object arg0)
        {
            return Create_SERVICE_START_EX_CAUSE(arg0, null);
        }


        public static HubManagerException Create_SERVICE_START_EX_CAUSE(object arg0, Exception inner)
        {
            string id = HubManagerExceptionConstants.SERVICE_START_EX_CAUSE_Id;
            string cause = HubManagerExceptionConstants.GetSERVICE_START_EX_CAUSE_Cause(arg0);
            string toDo = HubManagerExceptionConstants.SERVICE_START_EX_CAUSE_ToDo;
            return new HubManagerException(id, cause, toDo, inner);
        }


        [ExcludeFromCodeCoverage]
        public static HubManagerException Create_SERVICE_FAIL_WHILE_STOPPING(object arg0)
        {
            return Create_SERVICE_FAIL_WHILE_STOPPING(arg0, null);
        }


        public static HubManagerException Create_SERVICE_FAIL_WHILE_STOPPING(object arg0, Exception inner)
        {
            string id = HubManagerExceptionConstants.SERVICE_FAIL_WHILE_STOPPING_Id;
            string cause = HubManagerExceptionConstants.GetSERVICE_FAIL_WHILE_STOPPING_Cause(arg0);
            string toDo = HubManagerExceptionConstants.SERVICE_FAIL_WHILE_STOPPING_ToDo;
            return new HubManagerException(id, cause, toDo, inner);
        }


        [ExcludeFromCodeCoverage]
        public static HubManagerException Create_SERVICE_DEFINED_MORE_THAN_ONE_CAUSE(object arg0)
        {
            return Create_SERVICE_DEFINED_MORE_THAN_ONE_CAUSE(arg0, null);
        }


        public static HubManagerException Create_SERVICE_DEFINED_MORE_THAN_ONE_CAUSE(object arg0, Exception inner)
        {
            string id = HubManagerExceptionConstants.SERVICE_DEFINED_MORE_THAN_ONE_CAUSE_Id;
            string cause = HubManagerExceptionConstants.GetSERVICE_DEFINED_MORE_THAN_ONE_CAUSE_Cause(arg0);
            string toDo = HubManagerExceptionConstants.SERVICE_DEFINED_MORE_THAN_ONE_CAUSE_ToDo;
            return new HubManagerException(id, cause, toDo, inner);
        }


        [ExcludeFromCodeCoverage]
        public static HubManagerException Create_SERVICE_IMPL_LOAD_ERROR(object arg0, object arg1)
        {
            return Create_SERVICE_IMPL_LOAD_ERROR(arg0, arg1, null);
        }


        public static HubManagerException Create_SERVICE_IMPL_LOAD_ERROR(object arg0, object arg1, Exception inner)
        {
            string id = HubManagerExceptionConstants.SERVICE_IMPL_LOAD_ERROR_Id;
            string cause = HubManagerExceptionConstants.GetSERVICE_IMPL_LOAD_ERROR_Cause(arg0);
            string toDo = HubManagerExceptionConstants.GetSERVICE_IMPL_LOAD_ERROR_ToDo(arg1);
            return new HubManagerException(id, cause, toDo, inner);
        }


        [ExcludeFromCodeCoverage]
        public static HubManagerException Create_SERVICEFACTORY_CREATE_ERROR(object arg0, object arg1)
        {
            return Create_SERVICEFACTORY_CREATE_ERROR(arg0, arg1, null);
        }


        public static HubManagerException Create_SERVICEFACTORY_CREATE_ERROR(object arg0, object arg1, Exception inner)
        {
            string id = HubManagerExceptionConstants.SERVICEFACTORY_CREATE_ERROR_Id;
            string cause = HubManagerExceptionConstants.GetSERVICEFACTORY_CREATE_ERROR_Cause(arg0);
            string toDo = HubManagerExceptionConstants.GetSERVICEFACTORY_CREATE_ERROR_ToDo(arg1);
            return new HubManagerException(id, cause, toDo, inner);
        }


        [ExcludeFromCodeCoverage]
        public static HubManagerException Create_VAR_REPLACEMENT_ERROR(object arg0)
        {
            return Create_VAR_REPLACEMENT_ERROR(arg0, null);
        }


        public static HubManagerException Create_VAR_REPLACEMENT_ERROR(object arg0, Exception inner)
        {
            string id = HubManagerExceptionConstants.VAR_REPLACEMENT_ERROR_Id;
            string cause = HubManagerExceptionConstants.GetVAR_REPLACEMENT_ERROR_Cause(arg0);
            string toDo = HubManagerExceptionConstants.VAR_REPLACEMENT_ERROR_ToDo;
            return new HubManagerException(id, cause, toDo, inner);
        }


        [ExcludeFromCodeCoverage]
        public static HubManagerException Create_EX_CIRCULAR_REFERENCE_CAUSE(object arg0)
        {
            return Create_EX_CIRCULAR_REFERENCE_CAUSE(arg0, null);
        }


        public static HubManagerException Create_EX_CIRCULAR_REFERENCE_CAUSE(object arg0, Exception inner)
        {
            string id = HubManagerExceptionConstants.EX_CIRCULAR_REFERENCE_CAUSE_Id;
            string cause = HubManagerExceptionConstants.GetEX_CIRCULAR_REFERENCE_CAUSE_Cause(arg0);
            string toDo = HubManagerExceptionConstants.EX_CIRCULAR_REFERENCE_CAUSE_ToDo;
            return new HubManagerException(id, cause, toDo, inner);
        }


        [ExcludeFromCodeCoverage]
        public static HubManagerException Create_EX_EVALUATOR_VAR_ISNULL_CAUSE(object arg0)
        {
            return Create_EX_EVALUATOR_VAR_ISNULL_CAUSE(arg0, null);
        }


        public static HubManagerException Create_EX_EVALUATOR_VAR_ISNULL_CAUSE(object arg0, Exception inner)
        {
            string id = HubManagerExceptionConstants.EX_EVALUATOR_VAR_ISNULL_CAUSE_Id;
            string cause = HubManagerExceptionConstants.GetEX_EVALUATOR_VAR_ISNULL_CAUSE_Cause(arg0);
            string toDo = HubManagerExceptionConstants.GetEX_EVALUATOR_VAR_ISNULL_CAUSE_ToDo(arg0);
            return new HubManagerException(id, cause, toDo, inner);
        }


        [ExcludeFromCodeCoverage]
        public static HubManagerException Create_EX_INVALID_DEFINENAME_CAUSE(object arg0, object arg1)
        {
            return Create_EX_INVALID_DEFINENAME_CAUSE(arg0, arg1, null);
        }


        public static HubManagerException Create_EX_INVALID_DEFINENAME_CAUSE(object arg0, object arg1, Exception inner)
        {
            string id = HubManagerExceptionConstants.EX_INVALID_DEFINENAME_CAUSE_Id;
            string cause = HubManagerExceptionConstants.GetEX_INVALID_DEFINENAME_CAUSE_Cause(arg0);
            string toDo = HubManagerExceptionConstants.GetEX_INVALID_DEFINENAME_CAUSE_ToDo(arg1);
            return new HubManagerException(id, cause, toDo, inner);
        }


        [ExcludeFromCodeCoverage]
        public static HubManagerException Create_EX_INVALID_XCONFIGPATH_CAUSE(object arg0)
        {
            return Create_EX_INVALID_XCONFIGPATH_CAUSE(arg0, null);
        }


        public static HubManagerException Create_EX_INVALID_XCONFIGPATH_CAUSE(object arg0, Exception inner)
        {
            string id = HubManagerExceptionConstants.EX_INVALID_XCONFIGPATH_CAUSE_Id;
            string cause = HubManagerExceptionConstants.GetEX_INVALID_XCONFIGPATH_CAUSE_Cause(arg0);
            string toDo = HubManagerExceptionConstants.EX_INVALID_XCONFIGPATH_CAUSE_ToDo;
            return new HubManagerException(id, cause, toDo, inner);
        }


        [ExcludeFromCodeCoverage]
        public static HubManagerException Create_EX_MEDIAPROVIDER_GIVES_NULLDOCUMENT_CAUSE(object arg0)
        {
            return Create_EX_MEDIAPROVIDER_GIVES_NULLDOCUMENT_CAUSE(arg0, null);
        }


        public static HubManagerException Create_EX_MEDIAPROVIDER_GIVES_NULLDOCUMENT_CAUSE(object arg0, Exception inner)
        {
            string id = HubManagerExceptionConstants.EX_MEDIAPROVIDER_GIVES_NULLDOCUMENT_CAUSE_Id;
            string cause = HubManagerExceptionConstants.GetEX_MEDIAPROVIDER_GIVES_NULLDOCUMENT_CAUSE_Cause(arg0);
            string toDo = HubManagerExceptionConstants.GetEX_MEDIAPROVIDER_GIVES_NULLDOCUMENT_CAUSE_ToDo(arg0);
            return new HubManagerException(id, cause, toDo, inner);
        }


        [ExcludeFromCodeCoverage]
        public static HubManagerException Create_EX_MEDIAPROVIDER_NEEDED_CAUSE(object arg0)
        {
            return Create_EX_MEDIAPROVIDER_NEEDED_CAUSE(arg0, null);
        }


        public static HubManagerException Create_EX_MEDIAPROVIDER_NEEDED_CAUSE(object arg0, Exception inner)
        {
            string id = HubManagerExceptionConstants.EX_MEDIAPROVIDER_NEEDED_CAUSE_Id;
            string cause = HubManagerExceptionConstants.GetEX_MEDIAPROVIDER_NEEDED_CAUSE_Cause(arg0);
            string toDo = HubManagerExceptionConstants.GetEX_MEDIAPROVIDER_NEEDED_CAUSE_ToDo(arg0);
            return new HubManagerException(id, cause, toDo, inner);
        }


        [ExcludeFromCodeCoverage]
        public static HubManagerException Create_EX_NAMESPACE_NOT_EXISTS_CAUSE(object arg0, object arg1)
        {
            return Create_EX_NAMESPACE_NOT_EXISTS_CAUSE(arg0, arg1, null);
        }


        public static HubManagerException Create_EX_NAMESPACE_NOT_EXISTS_CAUSE(object arg0, object arg1, Exception inner)
        {
            string id = HubManagerExceptionConstants.EX_NAMESPACE_NOT_EXISTS_CAUSE_Id;
            string cause = HubManagerExceptionConstants.GetEX_NAMESPACE_NOT_EXISTS_CAUSE_Cause(arg0, arg1);
            string toDo = HubManagerExceptionConstants.EX_NAMESPACE_NOT_EXISTS_CAUSE_ToDo;
            return new HubManagerException(id, cause, toDo, inner);
        }


        [ExcludeFromCodeCoverage]
        public static HubManagerException Create_EX_NO_DEFINENAME_CAUSE(object arg0)
        {
            return Create_EX_NO_DEFINENAME_CAUSE(arg0, null);
        }


        public static HubManagerException Create_EX_NO_DEFINENAME_CAUSE(object arg0, Exception inner)
        {
            string id = HubManagerExceptionConstants.EX_NO_DEFINENAME_CAUSE_Id;
            string cause = HubManagerExceptionConstants.EX_NO_DEFINENAME_CAUSE_Cause;
            string toDo = HubManagerExceptionConstants.GetEX_NO_DEFINENAME_CAUSE_ToDo(arg0);
            return new HubManagerException(id, cause, toDo, inner);
        }


        [ExcludeFromCodeCoverage]
        public static HubManagerException Create_EX_PROTOCOL_NOT_YET_REGISTERED_CAUSE(object arg0)
        {
            return Create_EX_PROTOCOL_NOT_YET_REGISTERED_CAUSE(arg0, null);
        }


        public static HubManagerException Create_EX_PROTOCOL_NOT_YET_REGISTERED_CAUSE(object arg0, Exception inner)
        {
            string id = HubManagerExceptionConstants.EX_PROTOCOL_NOT_YET_REGISTERED_CAUSE_Id;
            string cause = HubManagerExceptionConstants.GetEX_PROTOCOL_NOT_YET_REGISTERED_CAUSE_Cause(arg0);
            string toDo = HubManagerExceptionConstants.EX_PROTOCOL_NOT_YET_REGISTERED_CAUSE_ToDo;
            return new HubManagerException(id, cause, toDo, inner);
        }


        [ExcludeFromCodeCoverage]
        public static HubManagerException Create_EX_PROVIDER_NOT_REGISTERED_CAUSE(object arg0)
        {
            return Create_EX_PROVIDER_NOT_REGISTERED_CAUSE(arg0, null);
        }


        public static HubManagerException Create_EX_PROVIDER_NOT_REGISTERED_CAUSE(object arg0, Exception inner)
        {
            string id = HubManagerExceptionConstants.EX_PROVIDER_NOT_REGISTERED_CAUSE_Id;
            string cause = HubManagerExceptionConstants.GetEX_PROVIDER_NOT_REGISTERED_CAUSE_Cause(arg0);
            string toDo = HubManagerExceptionConstants.EX_PROVIDER_NOT_REGISTERED_CAUSE_ToDo;
            return new HubManagerException(id, cause, toDo, inner);
        }


        [ExcludeFromCodeCoverage]
        public static HubManagerException Create_EX_RESERVED_PROTOCOL_CAUSE(object arg0, object arg1)
        {
            return Create_EX_RESERVED_PROTOCOL_CAUSE(arg0, arg1, null);
        }


        public static HubManagerException Create_EX_RESERVED_PROTOCOL_CAUSE(object arg0, object arg1, Exception inner)
        {
            string id = HubManagerExceptionConstants.EX_RESERVED_PROTOCOL_CAUSE_Id;
            string cause = HubManagerExceptionConstants.GetEX_RESERVED_PROTOCOL_CAUSE_Cause(arg0);
            string toDo = HubManagerExceptionConstants.GetEX_RESERVED_PROTOCOL_CAUSE_ToDo(arg1);
            return new HubManagerException(id, cause, toDo, inner);
        }


        [ExcludeFromCodeCoverage]
        public static HubManagerException Create_EX_ROOTPATH_CANNOT_BE_CHANGED()
        {
            return Create_EX_ROOTPATH_CANNOT_BE_CHANGED(null);
        }


        public static HubManagerException Create_EX_ROOTPATH_CANNOT_BE_CHANGED(Exception inner)
        {
            string id = HubManagerExceptionConstants.EX_ROOTPATH_CANNOT_BE_CHANGED_Id;
            string cause = HubManagerExceptionConstants.EX_ROOTPATH_CANNOT_BE_CHANGED_Cause;
            string toDo = HubManagerExceptionConstants.EX_ROOTPATH_CANNOT_BE_CHANGED_ToDo;
            return new HubManagerException(id, cause, toDo, inner);
        }


        [ExcludeFromCodeCoverage]
        public static HubManagerException Create_EX_ROUTINGTABLE_ALREADY_REGISTERED_CAUSE(object arg0)
        {
            return Create_EX_ROUTINGTABLE_ALREADY_REGISTERED_CAUSE(arg0, null);
        }


        public static HubManagerException Create_EX_ROUTINGTABLE_ALREADY_REGISTERED_CAUSE(object arg0, Exception inner)
        {
            string id = HubManagerExceptionConstants.EX_ROUTINGTABLE_ALREADY_REGISTERED_CAUSE_Id;
            string cause = HubManagerExceptionConstants.GetEX_ROUTINGTABLE_ALREADY_REGISTERED_CAUSE_Cause(arg0);
            string toDo = HubManagerExceptionConstants.EX_ROUTINGTABLE_ALREADY_REGISTERED_CAUSE_ToDo;
            return new HubManagerException(id, cause, toDo, inner);
        }


        [ExcludeFromCodeCoverage]
        public static HubManagerException Create_EX_UNKNOWN_PROTOCOL_CAUSE(object arg0, object arg1)
        {
            return Create_EX_UNKNOWN_PROTOCOL_CAUSE(arg0, arg1, null);
        }


        public static HubManagerException Create_EX_UNKNOWN_PROTOCOL_CAUSE(object arg0, object arg1, Exception inner)
        {
            string id = HubManagerExceptionConstants.EX_UNKNOWN_PROTOCOL_CAUSE_Id;
            string cause = HubManagerExceptionConstants.GetEX_UNKNOWN_PROTOCOL_CAUSE_Cause(arg0, arg1);
            string toDo = HubManagerExceptionConstants.EX_UNKNOWN_PROTOCOL_CAUSE_ToDo;
            return new HubManagerException(id, cause, toDo, inner);
        }


        [ExcludeFromCodeCoverage]
        public static HubManagerException Create_EX_XML_CORRUPTED_CAUSE(object arg0)
        {
            return Create_EX_XML_CORRUPTED_CAUSE(arg0, null);
        }


        public static HubManagerException Create_EX_XML_CORRUPTED_CAUSE(object arg0, Exception inner)
        {
            string id = HubManagerExceptionConstants.EX_XML_CORRUPTED_CAUSE_Id;
            string cause = HubManagerExceptionConstants.GetEX_XML_CORRUPTED_CAUSE_Cause(arg0);
            string toDo = HubManagerExceptionConstants.EX_XML_CORRUPTED_CAUSE_ToDo;
            return new HubManagerException(id, cause, toDo, inner);
        }


        [ExcludeFromCodeCoverage]
        public static HubManagerException Create_EX_EVALUATE_RECURSIVE()
        {
            return Create_EX_EVALUATE_RECURSIVE(null);
        }


        public static HubManagerException Create_EX_EVALUATE_RECURSIVE(Exception inner)
        {
            string id = HubManagerExceptionConstants.EX_EVALUATE_RECURSIVE_Id;
            string cause = HubManagerExceptionConstants.EX_EVALUATE_RECURSIVE_Cause;
            string toDo = HubManagerExceptionConstants.EX_EVALUATE_RECURSIVE_ToDo;
            return new HubManagerException(id, cause, toDo, inner);
        }


        [ExcludeFromCodeCoverage]
        public static HubManagerException Create_HubNameAlreadyExists(object arg0)
        {
            return Create_HubNameAlreadyExists(arg0, null);
        }


        public static HubManagerException Create_HubNameAlreadyExists(object arg0, Exception inner)
        {
            string id = HubManagerExceptionConstants.HubNameAlreadyExists_Id;
            string cause = HubManagerExceptionConstants.GetHubNameAlreadyExists_Cause(arg0);
            string toDo = HubManagerExceptionConstants.HubNameAlreadyExists_ToDo;
            return new HubManagerException(id, cause, toDo, inner);
        }


        [ExcludeFromCodeCoverage]
        public static HubManagerException Create_HubNameIsNotUnique(object arg0)
        {
            return Create_HubNameIsNotUnique(arg0, null);
        }


        public static HubManagerException Create_HubNameIsNotUnique(object arg0, Exception inner)
        {
            string id = HubManagerExceptionConstants.HubNameIsNotUnique_Id;
            string cause = HubManagerExceptionConstants.GetHubNameIsNotUnique_Cause(arg0);
            string toDo = HubManagerExceptionConstants.HubNameIsNotUnique_ToDo;
            return new HubManagerException(id, cause, toDo, inner);
        }


        [ExcludeFromCodeCoverage]
        public static HubManagerException Create_ServiceDoesNotMatchImplementation(object arg0, object arg1)
        {
            return Create_ServiceDoesNotMatchImplementation(arg0, arg1, null);
        }


        public static HubManagerException Create_ServiceDoesNotMatchImplementation(object arg0, object arg1, Exception inner)
        {
            string id = HubManagerExceptionConstants.ServiceDoesNotMatchImplementation_Id;
            string cause = HubManagerExceptionConstants.GetServiceDoesNotMatchImplementation_Cause(arg0, arg1);
            string toDo = HubManagerExceptionConstants.ServiceDoesNotMatchImplementation_ToDo;
            return new HubManagerException(id, cause, toDo, inner);
        }

    }
}
