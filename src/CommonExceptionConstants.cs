using System.Diagnostics.CodeAnalysis;
using Ixriren.Framework;

namespace Ixriren.Framework
{
    /// <summary>
    /// Commons constant exceptions
    /// </summary>
    public static class CommonExceptionConstants
    {
        /// <summary>
        /// CONFIGURATION_BADURISCHEME
        /// </summary>
        public static string CONFIGURATION_BADURISCHEME_Id
        {
            // The identifier is a literal rather than a resource lookup, so it stays fixed
            // whatever texts the resources return. Both Create_CONFIGURATION_BADURISCHEME
            // overloads pass it to the exception as its id.
            get { return "CBP50050"; }
        }

        /// <summary>
        /// This is the method form used for errors that carry a value. The factory hands over arg0
        /// unchanged, and the inner exception it receives plays no part in the text.
        /// </summary>
        public static string GetCONFIGURATION_BADURISCHEME_Cause(object arg0)
        {
            // CurrentCulture is read at call time, so any number or date in arg0 is formatted by
            // the calling thread's culture. A null arg0 is formatted as an empty string, so a null
            // scheme still yields the resource text with nothing where the value goes.
            return string.Format(System.Globalization.CultureInfo.CurrentCulture, ExceptionResources.Common.CONFIGURATION_BADURISCHEME_Cause, arg0);
        }

        /// <summary>
        /// The to-do text takes no argument, so it is returned exactly as the resource gives it,
        /// with no formatting step.
        /// </summary>
        public static string CONFIGURATION_BADURISCHEME_ToDo
        {
            get { return ExceptionResources.Common.CONFIGURATION_BADURISCHEME_ToDo; }
        }

        /// <summary>
        /// CONFIGURATION_BADURI
        /// </summary>
        public static string CONFIGURATION_BADURI_Id
        {
            get { return "CBP50051"; }
        }

        public static string GetCONFIGURATION_BADURI_Cause(object arg0)
        {
            return string.Format(System.Globalization.CultureInfo.CurrentCulture, ExceptionResources.Common.CONFIGURATION_BADURI_Cause, arg0);
        }

        public static string CONFIGURATION_BADURI_ToDo
        {
            get { return ExceptionResources.Common.CONFIGURATION_BADURI_ToDo; }
        }

        /// <summary>
        /// CONFIGURATION_MISSINGDIRECTORY
        /// </summary>
        public static string CONFIGURATION_MISSINGDIRECTORY_Id
        {
            get { return "CBP50052"; }
        }

        public static string GetCONFIGURATION_MISSINGDIRECTORY_Cause(object arg0)
        {
            return string.Format(System.Globalization.CultureInfo.CurrentCulture, ExceptionResources.Common.CONFIGURATION_MISSINGDIRECTORY_Cause, arg0);
        }

        public static string CONFIGURATION_MISSINGDIRECTORY_ToDo
        {
            get { return ExceptionResources.Common.CONFIGURATION_MISSINGDIRECTORY_ToDo; }
        }

        /// <summary>
        /// CONFIGURATION_NOCONFIGURATIONFILE
        /// </summary>
        public static string CONFIGURATION_NOCONFIGURATIONFILE_Id
        {
            get { return "CBP50053"; }
        }

        public static string GetCONFIGURATION_NOCONFIGURATIONFILE_Cause(object arg0)
        {
            return string.Format(System.Globalization.CultureInfo.CurrentCulture, ExceptionResources.Common.CONFIGURATION_NOCONFIGURATIONFILE_Cause, arg0);
        }

        public static string CONFIGURATION_NOCONFIGURATIONFILE_ToDo
        {
            get { return ExceptionResources.Common.CONFIGURATION_NOCONFIGURATIONFILE_ToDo; }
        }

        /// <summary>
        /// CONFIGURATION_WEBERROR
        /// </summary>
        public static string CONFIGURATION_WEBERROR_Id
        {
            get { return "CBP50054"; }
        }

        public static string GetCONFIGURATION_WEBERROR_Cause(object arg0)
        {
            return string.Format(System.Globalization.CultureInfo.CurrentCulture, ExceptionResources.Common.CONFIGURATION_WEBERROR_Cause, arg0);
        }

        public static string CONFIGURATION_WEBERROR_ToDo
        {
            get { return ExceptionResources.Common.CONFIGURATION_WEBERROR_ToDo; }
        }

        /// <summary>
        /// CONFIGURATION_SAVENOCONF
        /// </summary>
        public static string CONFIGURATION_SAVENOCONF_Id
        {
            get { return "CBP50055"; }
        }

        /// <summary>
        /// This error carries no value, so its cause is a property rather than a Get method, and
        /// Create_CONFIGURATION_SAVENOCONF reads it directly. The text skips string.Format, so any
        /// braces in it stay literal.
        /// </summary>
        public static string CONFIGURATION_SAVENOCONF_Cause
        {
            get { return ExceptionResources.Common.CONFIGURATION_SAVENOCONF_Cause; }
        }

        public static string CONFIGURATION_SAVENOCONF_ToDo
        {
            get { return ExceptionResources.Common.CONFIGURATION_SAVENOCONF_ToDo; }
        }

        /// <summary>
        /// CONFIGURATION_SAVENOFOLDER
        /// </summary>
        public static string CONFIGURATION_SAVENOFOLDER_Id
        {
            // Identifiers are not contiguous from one entry to the next, so none can be derived
            // from another; each must be read from its own property.
            get { return "CBP50056"; }
        }

        public static string GetCONFIGURATION_SAVENOFOLDER_Cause(object arg0)
        {
            return string.Format(System.Globalization.CultureInfo.CurrentCulture, ExceptionResources.Common.CONFIGURATION_SAVENOFOLDER_Cause, arg0);
        }

        public static string CONFIGURATION_SAVENOFOLDER_ToDo
        {
            get { return ExceptionResources.Common.CONFIGURATION_SAVENOFOLDER_ToDo; }
        }

        /// <summary>
        /// IDENTITY_UNKNOWN_FORMAT
        /// </summary>
        public static string IDENTITY_UNKNOWN_FORMAT_Id
        {
            get { return "CBP52414"; }
        }

        public static string GetIDENTITY_UNKNOWN_FORMAT_Cause(object arg0)
        {
            return string.Format(System.Globalization.CultureInfo.CurrentCulture, ExceptionResources.Common.IDENTITY_UNKNOWN_FORMAT_Cause, arg0);
        }

        public static string IDENTITY_UNKNOWN_FORMAT_ToDo
        {
            get { return ExceptionResources.Common.IDENTITY_UNKNOWN_FORMAT_ToDo; }
        }

        /// <summary>
        /// NoEntryAssemblyVersion
        /// </summary>
        public static string NoEntryAssemblyVersion_Id
        {
            get { return "CBP52415"; }
        }

        public static string GetNoEntryAssemblyVersion_Cause(object arg0)
        {
            return string.Format(System.Globalization.CultureInfo.CurrentCulture, ExceptionResources.Common.NoEntryAssemblyVersion_Cause, arg0);
        }

        public static string NoEntryAssemblyVersion_ToDo
        {
            get { return ExceptionResources.Common.NoEntryAssemblyVersion_ToDo; }
        }

        /// <summary>
        /// NullLogCategorySource
        /// </summary>
        public static string NullLogCategorySource_Id
        {
            get { return "CBP52416"; }
        }

        /// <summary>
        /// This error takes a value, while its neighbours EmptyCategoryCode and EmptyLogSourceCode
        /// do not. Their factories differ to match: a one-argument Create_NullLogCategorySource
        /// against parameterless Create_EmptyCategoryCode and Create_EmptyLogSourceCode.
        /// </summary>
        public static string GetNullLogCategorySource_Cause(object arg0)
        {
            return string.Format(System.Globalization.CultureInfo.CurrentCulture, ExceptionResources.Common.NullLogCategorySource_Cause, arg0);
        }

        public static string NullLogCategorySource_ToDo
        {
            get { return ExceptionResources.Common.NullLogCategorySource_ToDo; }
        }

        /// <summary>
        /// EmptyCategoryCode
        /// </summary>
        public static string EmptyCategoryCode_Id
        {
            get { return "CBP52417"; }
        }

        /// <summary>
        /// The cause is a plain resource read because Create_EmptyCategoryCode takes no value to
        /// format into it.
        /// </summary>
        public static string EmptyCategoryCode_Cause
        {
            get { return ExceptionResources.Common.EmptyCategoryCode_Cause; }
        }

        public static string EmptyCategoryCode_ToDo
        {
            get { return ExceptionResources.Common.EmptyCategoryCode_ToDo; }
        }

        /// <summary>
        /// EmptyLogSourceCode
        /// </summary>
        public static string EmptyLogSourceCode_Id
        {
            get { return "CBP52418"; }
        }

        public static string EmptyLogSourceCode_Cause
        {
            get { return ExceptionResources.Common.EmptyLogSourceCode_Cause; }
        }

        public static string EmptyLogSourceCode_ToDo
        {
            get { return ExceptionResources.Common.EmptyLogSourceCode_ToDo; }
        }

        /// <summary>
        /// MAILLISTENER_CONFIGURATION_ERROR
        /// </summary>
        public static string MAILLISTENER_CONFIGURATION_ERROR_Id
        {
            get { return "CBP52419"; }
        }

        /// <summary>
        /// This is a plain property like the other no-value causes. The matching factory,
        /// Create_MAILLISTENER_CONFIGURATION_ERROR, accepts only an optional inner exception.
        /// </summary>
        public static string MAILLISTENER_CONFIGURATION_ERROR_Cause
        {
            get { return ExceptionResources.Common.MAILLISTENER_CONFIGURATION_ERROR_Cause; }
        }

        public static string MAILLISTENER_CONFIGURATION_ERROR_ToDo
        {
            get { return ExceptionResources.Common.MAILLISTENER_CONFIGURATION_ERROR_ToDo; }
        }

        /// <summary>
        /// NO_APPLICATION_PLATFORM_DEFINED
        /// </summary>
        public static string NO_APPLICATION_PLATFORM_DEFINED_Id
        {
            // Nothing here checks for duplicate identifiers, so a new entry must pick one that no
            // other Id property returns.
            get { return "CBP52420"; }
        }

        public static string NO_APPLICATION_PLATFORM_DEFINED_Cause
        {
            get { return ExceptionResources.Common.NO_APPLICATION_PLATFORM_DEFINED_Cause; }
        }

        public static string NO_APPLICATION_PLATFORM_DEFINED_ToDo
        {
            get { return ExceptionResources.Common.NO_APPLICATION_PLATFORM_DEFINED_ToDo; }
        }
    }
}
