using System.Globalization;

namespace Ixriren.Framework.Services.Monitoring
{
	/// <summary>
	/// Class defining all the constants related to <see cref="MonitoringException"/> instances.
	/// </summary>
	public static class MonitoringExceptionConstants
	{
		/// <summary>
		/// Exception identifier for 'GetAttributeValueError'.
		/// </summary>
        public static string GetAttributeValueError_Id { get { return "CBP50004"; } }

		/// <summary>
		/// Cause of the exception for 'GetAttributeValueError' for a given set of message arguments.
		/// </summary>
		/// <param name="arg0">Message argument.</param>
		/// <param name="arg1">Message argument.</param>
		/// <returns>Cause for a given  set of message arguments.</returns>
        public static string GetGetAttributeValueError_Cause(object arg0, object arg1) { return string.Format(CultureInfo.CurrentCulture, ExceptionResources.Monitoring.GetAttributeValueError_Cause, arg0, arg1); }

		/// <summary>
		/// Resolution of the exception for 'GetAttributeValueError' for a given set of message arguments.
		/// </summary>
		/// <param name="arg0">Message argument.</param>
		/// <returns>Resolution for a given  set of message arguments.</returns>
        public static string GetGetAttributeValueError_ToDo(object arg0) { return string.Format(CultureInfo.CurrentCulture, ExceptionResources.Monitoring.GetAttributeValueError_ToDo, arg0); }

		/// <summary>
		/// Exception identifier for 'InvalidProtocol'.
		/// </summary>
        public static string InvalidProtocol_Id { get { return "CBP50040"; } }

		/// <summary>
		/// Cause of the exception for 'InvalidProtocol' for a given set of message arguments.
		/// </summary>
		/// <param name="arg0">Message argument.</param>
		/// <returns>Cause for a given  set of message arguments.</returns>
        public static string GetInvalidProtocol_Cause(object arg0) { return string.Format(CultureInfo.CurrentCulture, ExceptionResources.Monitoring.InvalidProtocol_Cause, arg0); }

		/// <summary>
		/// Resolution of the exception for 'InvalidProtocol'.
		/// </summary>
        public static string InvalidProtocol_ToDo { get { return ExceptionResources.Monitoring.InvalidProtocol_ToDo; } }

		/// <summary>
		/// Exception identifier for 'InvalidAggregationType'.
		/// </summary>
        public static string InvalidAggregationType_Id { get { return "CBP50041"; } }

		/// <summary>
		/// Cause of the exception for 'InvalidAggregationType' for a given set of message arguments.
		/// </summary>
		/// <param name="arg0">Message argument.</param>
		/// <returns>Cause for a given  set of message arguments.</returns>
        public static string GetInvalidAggregationType_Cause(object arg0) { return string.Format(CultureInfo.CurrentCulture, ExceptionResources.Monitoring.InvalidAggregationType_Cause, arg0); }

		/// <summary>
		/// Resolution of the exception for 'InvalidAggregationType'.
		/// </summary>
        public static string InvalidAggregationType_ToDo { get { return ExceptionResources.Monitoring.InvalidAggregationType_ToDo; } }

		/// <summary>
		/// Exception identifier for 'InvalidFeatureHealthStatus'.
		/// </summary>
        public static string InvalidFeatureHealthStatus_Id { get { return "CBP50042"; } }

		/// <summary>
		/// Cause of the exception for 'InvalidFeatureHealthStatus' for a given set of message arguments.
		/// </summary>
		/// <param name="arg0">Message argument.</param>
		/// <returns>Cause for a given  set of message arguments.</returns>
        public static string GetInvalidFeatureHealthStatus_Cause(object arg0) { return string.Format(CultureInfo.CurrentCulture, ExceptionResources.Monitoring.InvalidFeatureHealthStatus_Cause, arg0); }

		/// <summary>
		/// Resolution of the exception for 'InvalidFeatureHealthStatus'.
		/// </summary>
        public static string InvalidFeatureHealthStatus_ToDo { get { return ExceptionResources.Monitoring.InvalidFeatureHealthStatus_ToDo; } }

		/// <summary>
		/// Exception identifier for 'MonitoringStarted'.
		/// </summary>
        public static string MonitoringStarted_Id { get { return "CBP50043"; } }

		/// <summary>
		/// Cause of the exception for 'MonitoringStarted'.
		/// </summary>
        public static string MonitoringStarted_Cause { get { return ExceptionResources.Monitoring.MonitoringStarted_Cause; } }

		/// <summary>
		/// Resolution of the exception for 'MonitoringStarted'.
		/// </summary>
        public static string MonitoringStarted_ToDo { get { return ExceptionResources.Monitoring.MonitoringStarted_ToDo; } }

		/// <summary>
		/// Exception identifier for 'MonitoringNotStarted'.
		/// </summary>
        public static string MonitoringNotStarted_Id { get { return "CBP50044"; } }

		/// <summary>
		/// Cause of the exception for 'MonitoringNotStarted'.
		/// </summary>
        public static string MonitoringNotStarted_Cause { get { return ExceptionResources.Monitoring.MonitoringNotStarted_Cause; } }

		/// <summary>
		/// Resolution of the exception for 'MonitoringNotStarted'.
		/// </summary>
        public static string MonitoringNotStarted_ToDo { get { return ExceptionResources.Monitoring.MonitoringNotStarted_ToDo; } }

	}
}
