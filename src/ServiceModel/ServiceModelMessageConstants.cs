/*
 * Exposes localized message text from the ServiceModelMessage resources, each entry paired with an
 * _Id property returning its resource key name. Entries with placeholders are exposed as Get
 * methods that fill them with string.Format. Warning 1591 is disabled because these public members
 * carry no XML documentation.
 */
#pragma warning disable 1591
using System.Globalization;

namespace Ixriren.Framework.ServiceModel
{
    internal static class ServiceModelMessageConstants
    {
        public static string CredentialsContextValue_Id { get { return "CredentialsContextValue"; } }
        /// <summary>
        /// Formats with the current culture, so numbers or dates passed as arguments follow the
        /// caller's regional settings rather than the invariant culture.
        /// </summary>
        public static string GetCredentialsContextValue(object arg0, object arg1) { return string.Format(System.Globalization.CultureInfo.CurrentCulture,ServiceModelMessage.CredentialsContextValue, arg0, arg1); }

        public static string HubName_Id { get { return "HubName"; } }
        public static string GetHubName(object arg0) { return string.Format(System.Globalization.CultureInfo.CurrentCulture, ServiceModelMessage.HubName, arg0); }

        public static string InternalError_Id { get { return "InternalError"; } }
        public static string InternalError { get { return ServiceModelMessage.InternalError; } }

        public static string ProxyCredentialsContextValue_Id { get { return "ProxyCredentialsContextValue"; } }
        /// <summary>
        /// ProxyCredentialsContext.ToString calls this with the login as arg0 and the
        /// authentication type text as arg1.
        /// </summary>
        public static string GetProxyCredentialsContextValue(object arg0, object arg1) { return string.Format(System.Globalization.CultureInfo.CurrentCulture,ServiceModelMessage.ProxyCredentialsContextValue, arg0, arg1); }

        public static string ServiceModelLogSource_Id { get { return "ServiceModelLogSource"; } }
        public static string ServiceModelLogSource { get { return ServiceModelMessage.ServiceModelLogSource; } }

        public static string TechnicalExceptionTracking_Id { get { return "TechnicalExceptionTracking"; } }
        public static string GetTechnicalExceptionTracking(object arg0) { return string.Format(System.Globalization.CultureInfo.CurrentCulture,ServiceModelMessage.TechnicalExceptionTracking, arg0); }

        public static string InternalErrorReference_Id { get { return "InternalErrorReference"; } }
        public static string GetInternalErrorReference(object arg0) { return string.Format(System.Globalization.CultureInfo.CurrentCulture,ServiceModelMessage.InternalErrorReference, arg0); }
    }
}
#pragma warning restore 1591
