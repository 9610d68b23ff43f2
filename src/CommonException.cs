using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace Ixriren.Framework
{
    /// <summary>
    /// Commons exceptions
    /// </summary>
    [Serializable]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("CbpExceptionConstantsGenerator", "12.0.21005.78")]
    public class CommonException : FrameworkException
    {
        [ExcludeFromCodeCoverage]
        protected CommonException(string id, string cause, string toDo)
            : this(id, cause, toDo, null)
        {
        }

        protected CommonException(string id, string cause, string toDo, Exception inner)
            : base(id, cause, toDo, inner)
        {
        }

        [ExcludeFromCodeCoverage]
        protected CommonException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// Creates a CommonException for exception CBP50050 (CONFIGURATION_BADURISCHEME)
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static CommonException Create_CONFIGURATION_BADURISCHEME(object arg0)
        {
            return Create_CONFIGURATION_BADURISCHEME(arg0, null);
        }

        /// <summary>
        /// Creates a CommonException for exception CBP50050 (CONFIGURATION_BADURISCHEME)
        /// </summary>
        public static CommonException Create_CONFIGURATION_BADURISCHEME(object arg0, Exception inner)
        {
            var id = CommonExceptionConstants.CONFIGURATION_BADURISCHEME_Id;
            var cause = CommonExceptionConstants.GetCONFIGURATION_BADURISCHEME_Cause(arg0);
            var toDo = CommonExceptionConstants.CONFIGURATION_BADURISCHEME_ToDo;
            return new CommonException(id, cause, toDo, inner);
        }

        /// <summary>
        /// Creates a CommonException for exception CBP50051 (CONFIGURATION_BADURI)
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static CommonException Create_CONFIGURATION_BADURI(object arg0)
        {
            return Create_CONFIGURATION_BADURI(arg0, null);
        }

        /// <summary>
        /// Creates a CommonException for exception CBP50051 (CONFIGURATION_BADURI)
        /// </summary>
        public static CommonException Create_CONFIGURATION_BADURI(object arg0, Exception inner)
        {
            var id = CommonExceptionConstants.CONFIGURATION_BADURI_Id;
            var cause = CommonExceptionConstants.GetCONFIGURATION_BADURI_Cause(arg0);
            var toDo = CommonExceptionConstants.CONFIGURATION_BADURI_ToDo;
            return new CommonException(id, cause, toDo, inner);
        }

        /// <summary>
        /// Creates a CommonException for exception CBP50052 (CONFIGURATION_MISSINGDIRECTORY)
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static CommonException Create_CONFIGURATION_MISSINGDIRECTORY(object arg0)
        {
            return Create_CONFIGURATION_MISSINGDIRECTORY(arg0, null);
        }

        /// <summary>
        /// Creates a CommonException for exception CBP50052 (CONFIGURATION_MISSINGDIRECTORY)
        /// </summary>
        public static CommonException Create_CONFIGURATION_MISSINGDIRECTORY(object arg0, Exception inner)
        {
            var id = CommonExceptionConstants.CONFIGURATION_MISSINGDIRECTORY_Id;
            var cause = CommonExceptionConstants.GetCONFIGURATION_MISSINGDIRECTORY_Cause(arg0);
            var toDo = CommonExceptionConstants.CONFIGURATION_MISSINGDIRECTORY_ToDo;
            return new CommonException(id, cause, toDo, inner);
        }

        /// <summary>
        /// Creates a CommonException for exception CBP50053 (CONFIGURATION_NOCONFIGURATIONFILE)
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static CommonException Create_CONFIGURATION_NOCONFIGURATIONFILE(object arg0)
        {
            return Create_CONFIGURATION_NOCONFIGURATIONFILE(arg0, null);
        }

        /// <summary>
        /// Creates a CommonException for exception CBP50053 (CONFIGURATION_NOCONFIGURATIONFILE)
        /// </summary>
        public static CommonException Create_CONFIGURATION_NOCONFIGURATIONFILE(object arg0, Exception inner)
        {
            var id = CommonExceptionConstants.CONFIGURATION_NOCONFIGURATIONFILE_Id;
            var cause = CommonExceptionConstants.GetCONFIGURATION_NOCONFIGURATIONFILE_Cause(arg0);
            var toDo = CommonExceptionConstants.CONFIGURATION_NOCONFIGURATIONFILE_ToDo;
            return new CommonException(id, cause, toDo, inner);
        }

        /// <summary>
        /// Creates a CommonException for exception CBP50054 (CONFIGURATION_WEBERROR)
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static CommonException Create_CONFIGURATION_WEBERROR(object arg0)
        {
            return Create_CONFIGURATION_WEBERROR(arg0, null);
        }

        /// <summary>
        /// Creates a CommonException for exception CBP50054 (CONFIGURATION_WEBERROR)
        /// </summary>
        public static CommonException Create_CONFIGURATION_WEBERROR(object arg0, Exception inner)
        {
            var id = CommonExceptionConstants.CONFIGURATION_WEBERROR_Id;
            var cause = CommonExceptionConstants.GetCONFIGURATION_WEBERROR_Cause(arg0);
            var toDo = CommonExceptionConstants.CONFIGURATION_WEBERROR_ToDo;
            return new CommonException(id, cause, toDo, inner);
        }

        /// <summary>
        /// Creates a CommonException for exception CBP50055 (CONFIGURATION_SAVENOCONF)
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static CommonException Create_CONFIGURATION_SAVENOCONF()
        {
            return Create_CONFIGURATION_SAVENOCONF(null);
        }

        /// <summary>
        /// Creates a CommonException for exception CBP50055 (CONFIGURATION_SAVENOCONF)
        /// </summary>
        public static CommonException Create_CONFIGURATION_SAVENOCONF(Exception inner)
        {
            var id = CommonExceptionConstants.CONFIGURATION_SAVENOCONF_Id;
            var cause = CommonExceptionConstants.CONFIGURATION_SAVENOCONF_Cause;
            var toDo = CommonExceptionConstants.CONFIGURATION_SAVENOCONF_ToDo;
            return new CommonException(id, cause, toDo, inner);
        }

        /// <summary>
        /// Creates a CommonException for exception CBP50056 (CONFIGURATION_SAVENOFOLDER)
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static CommonException Create_CONFIGURATION_SAVENOFOLDER(object arg0)
        {
            return Create_CONFIGURATION_SAVENOFOLDER(arg0, null);
        }

        /// <summary>
        /// Creates a CommonException for exception CBP50056 (CONFIGURATION_SAVENOFOLDER)
        /// </summary>
        public static CommonException Create_CONFIGURATION_SAVENOFOLDER(object arg0, Exception inner)
        {
            var id = CommonExceptionConstants.CONFIGURATION_SAVENOFOLDER_Id;
            var cause = CommonExceptionConstants.GetCONFIGURATION_SAVENOFOLDER_Cause(arg0);
            var toDo = CommonExceptionConstants.CONFIGURATION_SAVENOFOLDER_ToDo;
            return new CommonException(id, cause, toDo, inner);
        }

        /// <summary>
        /// Creates a CommonException for exception CBP52414 (IDENTITY_UNKNOWN_FORMAT)
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static CommonException Create_IDENTITY_UNKNOWN_FORMAT(object arg0)
        {
            return Create_IDENTITY_UNKNOWN_FORMAT(arg0, null);
        }

        /// <summary>
        /// Creates a CommonException for exception CBP52414 (IDENTITY_UNKNOWN_FORMAT)
        /// </summary>
        public static CommonException Create_IDENTITY_UNKNOWN_FORMAT(object arg0, Exception inner)
        {
            var id = CommonExceptionConstants.IDENTITY_UNKNOWN_FORMAT_Id;
            var cause = CommonExceptionConstants.GetIDENTITY_UNKNOWN_FORMAT_Cause(arg0);
            var toDo = CommonExceptionConstants.IDENTITY_UNKNOWN_FORMAT_ToDo;
            return new CommonException(id, cause, toDo, inner);
        }

        /// <summary>
        /// Creates a CommonException for exception CBP52415 (NoEntryAssemblyVersion)
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static CommonException Create_NoEntryAssemblyVersion(object arg0)
        {
            return Create_NoEntryAssemblyVersion(arg0, null);
        }

        /// <summary>
        /// Creates a CommonException for exception CBP52415 (NoEntryAssemblyVersion)
        /// </summary>
        public static CommonException Create_NoEntryAssemblyVersion(object arg0, Exception inner)
        {
            var id = CommonExceptionConstants.NoEntryAssemblyVersion_Id;
            var cause = CommonExceptionConstants.GetNoEntryAssemblyVersion_Cause(arg0);
            var toDo = CommonExceptionConstants.NoEntryAssemblyVersion_ToDo;
            return new CommonException(id, cause, toDo, inner);
        }

        /// <summary>
        /// Creates a CommonException for exception CBP52416 (NullLogCategorySource)
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static CommonException Create_NullLogCategorySource(object arg0)
        {
            return Create_NullLogCategorySource(arg0, null);
        }

        /// <summary>
        /// Creates a CommonException for exception CBP52416 (NullLogCategorySource)
        /// </summary>
        public static CommonException Create_NullLogCategorySource(object arg0, Exception inner)
        {
            var id = CommonExceptionConstants.NullLogCategorySource_Id;
            var cause = CommonExceptionConstants.GetNullLogCategorySource_Cause(arg0);
            var toDo = CommonExceptionConstants.NullLogCategorySource_ToDo;
            return new CommonException(id, cause, toDo, inner);
        }

        /// <summary>
        /// Creates a CommonException for exception CBP52417 (EmptyCategoryCode)
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static CommonException Create_EmptyCategoryCode()
        {
            return Create_EmptyCategoryCode(null);
        }

        /// <summary>
        /// Creates a CommonException for exception CBP52417 (EmptyCategoryCode)
        /// </summary>
        public static CommonException Create_EmptyCategoryCode(Exception inner)
        {
            var id = CommonExceptionConstants.EmptyCategoryCode_Id;
            var cause = CommonExceptionConstants.EmptyCategoryCode_Cause;
            var toDo = CommonExceptionConstants.EmptyCategoryCode_ToDo;
            return new CommonException(id, cause, toDo, inner);
        }

        /// <summary>
        /// Creates a CommonException for exception CBP52418 (EmptyLogSourceCode)
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static CommonException Create_EmptyLogSourceCode()
        {
            return Create_EmptyLogSourceCode(null);
        }

        /// <summary>
        /// Creates a CommonException for exception CBP52418 (EmptyLogSourceCode)
        /// </summary>
        public static CommonException Create_EmptyLogSourceCode(Exception inner)
        {
            var id = CommonExceptionConstants.EmptyLogSourceCode_Id;
            var cause = CommonExceptionConstants.EmptyLogSourceCode_Cause;
            var toDo = CommonExceptionConstants.EmptyLogSourceCode_ToDo;
            return new CommonException(id, cause, toDo, inner);
        }

        /// <summary>
        /// Creates a CommonException for exception CBP52419 (MAILLISTENER_CONFIGURATION_ERROR)
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static CommonException Create_MAILLISTENER_CONFIGURATION_ERROR()
        {
            return Create_MAILLISTENER_CONFIGURATION_ERROR(null);
        }

        /// <summary>
        /// Creates a CommonException for exception CBP52419 (MAILLISTENER_CONFIGURATION_ERROR)
        /// </summary>
        public static CommonException Create_MAILLISTENER_CONFIGURATION_ERROR(Exception inner)
        {
            var id = CommonExceptionConstants.MAILLISTENER_CONFIGURATION_ERROR_Id;
            var cause = CommonExceptionConstants.MAILLISTENER_CONFIGURATION_ERROR_Cause;
            var toDo = CommonExceptionConstants.MAILLISTENER_CONFIGURATION_ERROR_ToDo;
            return new CommonException(id, cause, toDo, inner);
        }

        /// <summary>
        /// Creates a CommonException for exception CBP52420 (NO_APPLICATION_PLATFORM_DEFINED)
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static CommonException Create_NO_APPLICATION_PLATFORM_DEFINED()
        {
            return Create_NO_APPLICATION_PLATFORM_DEFINED(null);
        }

        /// <summary>
        /// Creates a CommonException for exception CBP52420 (NO_APPLICATION_PLATFORM_DEFINED)
        /// </summary>
        public static CommonException Create_NO_APPLICATION_PLATFORM_DEFINED(Exception inner)
        {
            var id = CommonExceptionConstants.NO_APPLICATION_PLATFORM_DEFINED_Id;
            var cause = CommonExceptionConstants.NO_APPLICATION_PLATFORM_DEFINED_Cause;
            var toDo = CommonExceptionConstants.NO_APPLICATION_PLATFORM_DEFINED_ToDo;
            return new CommonException(id, cause, toDo, inner);
        }
    }
}
