using System;
using System.Globalization;
using Ixriren.Framework.Diagnostics;
using Ixriren.Framework.Services.Diagnostics;

namespace Ixriren.Framework.Services
{
	/// <summary>
	///  The entry points for the log messages and exceptions.
	/// </summary>
	internal static class ServicesMessageConstants
	{
		/// <summary>
		/// Gets the message id.
		/// </summary>
		public static string AllSubFeaturesFailed_Id { get { return "AllSubFeaturesFailed"; } }

		/// <summary>
		/// Looks up a localized resource of type System.String that resembles the following:
		///  All subfeatures failed: 
		///{0}
		/// </summary>
		public static string AllSubFeaturesFailed { get { return ServicesMessage.AllSubFeaturesFailed; } }

		/// <summary>
		/// Gets the message id.
		/// </summary>
		public static string AssemblyServiceDiscoveryFailure_Id { get { return "AssemblyServiceDiscoveryFailure"; } }

		/// <summary>
		/// Returns a string that formats the AssemblyServiceDiscoveryFailure resource with the given arguments.
		/// </summary>
		/// <param name="arg0">Format item 0.</param>
		/// <param name="arg1">Format item 1.</param>
		/// <returns>The formated string.</returns>
		public static string GetAssemblyServiceDiscoveryFailure(object arg0, object arg1)
		{
			// Formats with the current culture, so numbers and dates in the message follow the
			// calling thread's UI locale rather than the invariant culture.
			return string.Format(CultureInfo.CurrentCulture, ServicesMessage.AssemblyServiceDiscoveryFailure, arg0, arg1);
		}

		/// <summary>
		/// Gets the message id.
		/// </summary>
		public static string AssemblyTypeLoadFailure_Id { get { return "AssemblyTypeLoadFailure"; } }

		/// <summary>
		/// Returns a string that formats the AssemblyTypeLoadFailure resource with the given arguments.
		/// </summary>
		/// <param name="arg0">Format item 0.</param>
		/// <returns>The formated string.</returns>
		public static string GetAssemblyTypeLoadFailure(object arg0)
		{
			// The resource text must hold exactly one placeholder {0}; a {1} in the translated
			// text makes string.Format throw FormatException at log time.
			return string.Format(CultureInfo.CurrentCulture, ServicesMessage.AssemblyTypeLoadFailure, arg0);
		}

		/// <summary>
		/// Gets the message id.
		/// </summary>
		public static string IXRIREN_FRAMEWORK_SERVICES_MONITORING_PROTOCOL_HTTP_Id { get { return "IXRIREN_FRAMEWORK_SERVICES_MONITORING_PROTOCOL_HTTP"; } }

		/// <summary>
		/// Looks up a localized resource of type System.String that resembles the following:
		///  the protocol must be http
		/// </summary>
		public static string IXRIREN_FRAMEWORK_SERVICES_MONITORING_PROTOCOL_HTTP { get { return ServicesMessage.IXRIREN_FRAMEWORK_SERVICES_MONITORING_PROTOCOL_HTTP; } }

		/// <summary>
		/// Gets the message id.
		/// </summary>
		public static string IXRIREN_FRAMEWORK_SERVICES_MONITORING_PROTOCOL_NETTCP_Id { get { return "IXRIREN_FRAMEWORK_SERVICES_MONITORING_PROTOCOL_NETTCP"; } }

		/// <summary>
		/// Looks up a localized resource of type System.String that resembles the following:
		///  the protocol must be net.tcp
		/// </summary>
		public static string IXRIREN_FRAMEWORK_SERVICES_MONITORING_PROTOCOL_NETTCP { get { return ServicesMessage.IXRIREN_FRAMEWORK_SERVICES_MONITORING_PROTOCOL_NETTCP; } }

		/// <summary>
		/// Gets the message id.
		/// </summary>
		public static string ConfigurationElementNotFound_Id { get { return "ConfigurationElementNotFound"; } }

		/// <summary>
		/// Looks up a localized resource of type System.String that resembles the following:
		///  Unable to find framework services configuration for the specified hub {0}.
		/// </summary>
		public static string ConfigurationElementNotFound { get { return ServicesMessage.ConfigurationElementNotFound; } }

		/// <summary>
		/// Gets the message id.
		/// </summary>
		public static string ConfiguringRemoteFailure_Id { get { return "ConfiguringRemoteFailure"; } }

		/// <summary>
		/// Returns a string that formats the ConfiguringRemoteFailure resource with the given arguments.
		/// </summary>
		/// <param name="arg0">Format item 0.</param>
		/// <returns>The formated string.</returns>
		public static string GetConfiguringRemoteFailure(object arg0)
		{
			// Resource and argument count must agree, because a translation that adds a
			// placeholder fails only when this error path runs.
			return string.Format(CultureInfo.CurrentCulture, ServicesMessage.ConfiguringRemoteFailure, arg0);
		}

		/// <summary>
		/// Gets the message id.
		/// </summary>
		public static string DiscoveredService_Id { get { return "DiscoveredService"; } }

		/// <summary>
		/// Returns a string that formats the DiscoveredService resource with the given arguments.
		/// </summary>
		/// <param name="arg0">Format item 0.</param>
		/// <param name="arg1">Format item 1.</param>
		/// <returns>The formated string.</returns>
		public static string GetDiscoveredService(object arg0, object arg1)
		{
			// Two format items; every localized copy of the DiscoveredService resource must keep
			// both {0} and {1} or formatting throws.
			return string.Format(CultureInfo.CurrentCulture, ServicesMessage.DiscoveredService, arg0, arg1);
		}

		/// <summary>
		/// Gets the message id.
		/// </summary>
		public static string EX_EVALUATOR_VAR_ISNULL_CAUSE_Id { get { return "EX_EVALUATOR_VAR_ISNULL_CAUSE"; } }

		/// <summary>
		/// Returns a string that formats the EX_EVALUATOR_VAR_ISNULL_CAUSE resource with the given arguments.
		/// </summary>
		/// <param name="arg0">Format item 0.</param>
		/// <returns>The formated string.</returns>
		public static string GetEX_EVALUATOR_VAR_ISNULL_CAUSE(object arg0)
		{
			// A null arg0 is formatted as an empty string by string.Format, so the message still
			// builds when the null variable itself is the argument.
			return string.Format(CultureInfo.CurrentCulture, ServicesMessage.EX_EVALUATOR_VAR_ISNULL_CAUSE, arg0);
		}

		/// <summary>
		/// Gets the message id.
		/// </summary>
		public static string EX_EVALUATOR_VAR_ISNULL_TODO_Id { get { return "EX_EVALUATOR_VAR_ISNULL_TODO"; } }

		/// <summary>
		/// Returns a string that formats the EX_EVALUATOR_VAR_ISNULL_TODO resource with the given arguments.
		/// </summary>
		/// <param name="arg0">Format item 0.</param>
		/// <returns>The formated string.</returns>
		public static string GetEX_EVALUATOR_VAR_ISNULL_TODO(object arg0)
		{
			// Follows the same single-argument rule as the cause message, so the two can be logged
			// together for one null variable.
			return string.Format(CultureInfo.CurrentCulture, ServicesMessage.EX_EVALUATOR_VAR_ISNULL_TODO, arg0);
		}

		/// <summary>
		/// Gets the message id.
		/// </summary>
		public static string ExtensionFactoryInvalidInterface_Id { get { return "ExtensionFactoryInvalidInterface"; } }

		/// <summary>
		/// Returns a string that formats the ExtensionFactoryInvalidInterface resource with the given arguments.
		/// </summary>
		/// <param name="arg0">Format item 0.</param>
		/// <param name="arg1">Format item 1.</param>
		/// <param name="arg2">Format item 2.</param>
		/// <returns>The formated string.</returns>
		public static string GetExtensionFactoryInvalidInterface(object arg0, object arg1, object arg2)
		{
			// Three format items; extra arguments are ignored but a missing one throws, so callers
			// must always pass all three.
			return string.Format(CultureInfo.CurrentCulture, ServicesMessage.ExtensionFactoryInvalidInterface, arg0, arg1, arg2);
		}

		/// <summary>
		/// Gets the message id.
		/// </summary>
		public static string FrameworkVersionNotConfigured_Id { get { return "FrameworkVersionNotConfigured"; } }

		/// <summary>
		/// Returns a string that formats the FrameworkVersionNotConfigured resource with the given arguments.
		/// </summary>
		/// <param name="arg0">Format item 0.</param>
		/// <param name="arg1">Format item 1.</param>
		/// <returns>The formated string.</returns>
		public static string GetFrameworkVersionNotConfigured(object arg0, object arg1)
		{
			// Both arguments are formatted under CurrentCulture, so the message can vary in form
			// between machines with different locales.
			return string.Format(CultureInfo.CurrentCulture, ServicesMessage.FrameworkVersionNotConfigured, arg0, arg1);
		}

		/// <summary>
		/// Gets the message id.
		/// </summary>
		public static string GenericCallsNotSupported_Id { get { return "GenericCallsNotSupported"; } }

		/// <summary>
		/// Looks up a localized resource of type System.String that resembles the following:
		///  Generic calls to GetDescription are not supported
		/// </summary>
		public static string GenericCallsNotSupported { get { return ServicesMessage.GenericCallsNotSupported; } }

		/// <summary>
		/// Gets the message id.
		/// </summary>
		public static string HubConfiguration_Id { get { return "HubConfiguration"; } }

		/// <summary>
		/// Looks up a localized resource of type System.String that resembles the following:
		///  Hub configuration
		/// </summary>
		public static string HubConfiguration { get { return ServicesMessage.HubConfiguration; } }

		/// <summary>
		/// Gets the message id.
		/// </summary>
		public static string HubFeature_Id { get { return "HubFeature"; } }

		/// <summary>
		/// Looks up a localized resource of type System.String that resembles the following:
		///  Hub
		/// </summary>
		public static string HubFeature { get { return ServicesMessage.HubFeature; } }

		/// <summary>
		/// Gets the message id.
		/// </summary>
		public static string HubFeatureName_Id { get { return "HubFeatureName"; } }

		/// <summary>
		/// Returns a string that formats the HubFeatureName resource with the given arguments.
		/// </summary>
		/// <param name="arg0">Format item 0.</param>
		/// <returns>The formated string.</returns>
		public static string GetHubFeatureName(object arg0)
		{
			// Id and formatter share the resource name HubFeatureName; renaming one without the
			// other breaks the id lookup of this message.
			return string.Format(CultureInfo.CurrentCulture, ServicesMessage.HubFeatureName, arg0);
		}

		/// <summary>
		/// Gets the message id.
		/// </summary>
		public static string HubManager_ServiceInstanceNotAvailable_Id { get { return "HubManager_ServiceInstanceNotAvailable"; } }

		/// <summary>
		/// Returns a string that formats the HubManager_ServiceInstanceNotAvailable resource with the given arguments.
		/// </summary>
		/// <param name="arg0">Format item 0.</param>
		/// <returns>The formated string.</returns>
		public static string GetHubManager_ServiceInstanceNotAvailable(object arg0)
		{
			// The id string equals the resource key; log consumers filtering on the id rely on
			// this literal staying unchanged.
			return string.Format(CultureInfo.CurrentCulture, ServicesMessage.HubManager_ServiceInstanceNotAvailable, arg0);
		}

		/// <summary>
		/// Gets the message id.
		/// </summary>
		public static string HubMissingServices_Id { get { return "HubMissingServices"; } }

		/// <summary>
		/// Returns a string that formats the HubMissingServices resource with the given arguments.
		/// </summary>
		/// <param name="arg0">Format item 0.</param>
		/// <returns>The formated string.</returns>
		public static string GetHubMissingServices(object arg0)
		{
			// One format item only; the list of missing services has to be joined into a single
			// argument before the call.
			return string.Format(CultureInfo.CurrentCulture, ServicesMessage.HubMissingServices, arg0);
		}

		/// <summary>
		/// Gets the message id.
		/// </summary>
		public static string InconsistentAssemblyVersion_Id { get { return "InconsistentAssemblyVersion"; } }

		/// <summary>
		/// Returns a string that formats the InconsistentAssemblyVersion resource with the given arguments.
		/// </summary>
		/// <param name="arg0">Format item 0.</param>
		/// <returns>The formated string.</returns>
		public static string GetInconsistentAssemblyVersion(object arg0)
		{
			// Single placeholder; a null argument yields an empty slot rather than an exception.
			return string.Format(CultureInfo.CurrentCulture, ServicesMessage.InconsistentAssemblyVersion, arg0);
		}

		/// <summary>
		/// Gets the message id.
		/// </summary>
		public static string INVALID_LOGSOURCENAME_Id { get { return "INVALID_LOGSOURCENAME"; } }

		/// <summary>
		/// Looks up a localized resource of type System.String that resembles the following:
		///  logSourceName are not valid
		/// </summary>
		public static string INVALID_LOGSOURCENAME { get { return ServicesMessage.INVALID_LOGSOURCENAME; } }

		/// <summary>
		/// Gets the message id.
		/// </summary>
		public static string LoadAssembly_Id { get { return "LoadAssembly"; } }

		/// <summary>
		/// Looks up a localized resource of type System.String that resembles the following:
		///  Loading assembly
		/// </summary>
		public static string LoadAssembly { get { return ServicesMessage.LoadAssembly; } }

		/// <summary>
		/// Gets the message id.
		/// </summary>
		public static string LoadAssemblyTypes_Id { get { return "LoadAssemblyTypes"; } }

		/// <summary>
		/// Looks up a localized resource of type System.String that resembles the following:
		///  Loading assembly types
		/// </summary>
		public static string LoadAssemblyTypes { get { return ServicesMessage.LoadAssemblyTypes; } }

		/// <summary>
		/// Gets the message id.
		/// </summary>
		public static string LogFeature_Id { get { return "LogFeature"; } }

		/// <summary>
		/// Looks up a localized resource of type System.String that resembles the following:
		///  Log
		/// </summary>
		public static string LogFeature { get { return ServicesMessage.LogFeature; } }

		/// <summary>
		/// Gets the message id.
		/// </summary>
		public static string LogInError_Id { get { return "LogInError"; } }

		/// <summary>
		/// Looks up a localized resource of type System.String that resembles the following:
		///  Unable to create logger for LogSource {0} because {1}
		/// </summary>
		public static string LogInError { get { return ServicesMessage.LogInError; } }

		/// <summary>
		/// Gets the message id.
		/// </summary>
		public static string LogLevelFeature_Id { get { return "LogLevelFeature"; } }

		/// <summary>
		/// Looks up a localized resource of type System.String that resembles the following:
		///  Level
		/// </summary>
		public static string LogLevelFeature { get { return ServicesMessage.LogLevelFeature; } }

		/// <summary>
		/// Gets the message id.
		/// </summary>
		public static string LogStatusFeature_Id { get { return "LogStatusFeature"; } }

		/// <summary>
		/// Looks up a localized resource of type System.String that resembles the following:
		///  Status
		/// </summary>
		public static string LogStatusFeature { get { return ServicesMessage.LogStatusFeature; } }

		/// <summary>
		/// Gets the message id.
		/// </summary>
		public static string LogTooVerbose_Id { get { return "LogTooVerbose"; } }

		/// <summary>
		/// Looks up a localized resource of type System.String that resembles the following:
		///  The verbose log level must be used only in development environment
		/// </summary>
		public static string LogTooVerbose { get { return ServicesMessage.LogTooVerbose; } }

		/// <summary>
		/// Gets the message id.
		/// </summary>
		public static string NoSectionParent_Id { get { return "NoSectionParent"; } }

		/// <summary>
		/// Looks up a localized resource of type System.String that resembles the following:
		///  There is no parent section for the specified hub or the config is bad 
		/// </summary>
		public static string NoSectionParent { get { return ServicesMessage.NoSectionParent; } }

		/// <summary>
		/// Gets the message id.
		/// </summary>
		public static string OneSubFeatureFailed_Id { get { return "OneSubFeatureFailed"; } }

		/// <summary>
		/// Looks up a localized resource of type System.String that resembles the following:
		///  One or more sub-features failed: 
		///{0}
		/// </summary>
		public static string OneSubFeatureFailed { get { return ServicesMessage.OneSubFeatureFailed; } }

		/// <summary>
		/// Gets the message id.
		/// </summary>
		public static string RemoteHubFeature_Id { get { return "RemoteHubFeature"; } }

		/// <summary>
		/// Returns a string that formats the RemoteHubFeature resource with the given arguments.
		/// </summary>
		/// <param name="arg0">Format item 0.</param>
		/// <param name="arg1">Format item 1.</param>
		/// <returns>The formated string.</returns>
		public static string GetRemoteHubFeature(object arg0, object arg1)
		{
			// Two format items under CurrentCulture; the resource must keep {0} and {1}.
			return string.Format(CultureInfo.CurrentCulture, ServicesMessage.RemoteHubFeature, arg0, arg1);
		}

		/// <summary>
		/// Gets the message id.
		/// </summary>
		public static string RemoteHubMonitoringConnectionError_Id { get { return "RemoteHubMonitoringConnectionError"; } }

		/// <summary>
		/// Looks up a localized resource of type System.String that resembles the following:
		///  Unable to reach remote hub monitoring margin / The remote application should be online, check the connection parameters
		/// </summary>
		public static string RemoteHubMonitoringConnectionError { get { return ServicesMessage.RemoteHubMonitoringConnectionError; } }

		/// <summary>
		/// Gets the message id.
		/// </summary>
		public static string RemoteMonitoring_Id { get { return "RemoteMonitoring"; } }

		/// <summary>
		/// Looks up a localized resource of type System.String that resembles the following:
		///  Monitoring
		/// </summary>
		public static string RemoteMonitoring { get { return ServicesMessage.RemoteMonitoring; } }

		/// <summary>
		/// Gets the message id.
		/// </summary>
		public static string RootLogSource_Id { get { return "RootLogSource"; } }

		/// <summary>
		/// Looks up a localized resource of type System.String that resembles the following:
		///  The root of the application's log sources
		/// </summary>
		public static string RootLogSource { get { return ServicesMessage.RootLogSource; } }

		/// <summary>
		/// Gets the message id.
		/// </summary>
		public static string SERVICE_FACTORY_ISNULL_Id { get { return "SERVICE_FACTORY_ISNULL"; } }

		/// <summary>
		/// Looks up a localized resource of type System.String that resembles the following:
		///  The Factory serviceFactory is null
		/// </summary>
		public static string SERVICE_FACTORY_ISNULL { get { return ServicesMessage.SERVICE_FACTORY_ISNULL; } }

		/// <summary>
		/// Gets the message id.
		/// </summary>
		public static string SERVICE_NAME_ISNULLOREMPTY_Id { get { return "SERVICE_NAME_ISNULLOREMPTY"; } }

		/// <summary>
		/// Looks up a localized resource of type System.String that resembles the following:
		///  The serviceName is null or empty
		/// </summary>
		public static string SERVICE_NAME_ISNULLOREMPTY { get { return ServicesMessage.SERVICE_NAME_ISNULLOREMPTY; } }

		/// <summary>
		/// Gets the message id.
		/// </summary>
		public static string ServiceFactoryAttributeFailure_Id { get { return "ServiceFactoryAttributeFailure"; } }

		/// <summary>
		/// Returns a string that formats the ServiceFactoryAttributeFailure resource with the given arguments.
		/// </summary>
		/// <param name="arg0">Format item 0.</param>
		/// <param name="arg1">Format item 1.</param>
		/// <returns>The formated string.</returns>
		public static string GetServiceFactoryAttributeFailure(object arg0, object arg1)
		{
			// Two format items; a translation dropping a placeholder is silently tolerated, adding
			// one throws.
			return string.Format(CultureInfo.CurrentCulture, ServicesMessage.ServiceFactoryAttributeFailure, arg0, arg1);
		}

		/// <summary>
		/// Gets the message id.
		/// </summary>
		public static string ServiceNotRegistered_Id { get { return "ServiceNotRegistered"; } }

		/// <summary>
		/// Returns a string that formats the ServiceNotRegistered resource with the given arguments.
		/// </summary>
		/// <param name="arg0">Format item 0.</param>
		/// <param name="arg1">Format item 1.</param>
		/// <returns>The formated string.</returns>
		public static string GetServiceNotRegistered(object arg0, object arg1)
		{
			// Two arguments, formatted with CurrentCulture like every other formatter in this
			// class.
			return string.Format(CultureInfo.CurrentCulture, ServicesMessage.ServiceNotRegistered, arg0, arg1);
		}

		/// <summary>
		/// Gets the message id.
		/// </summary>
		public static string ServicesDiscovery_Id { get { return "ServicesDiscovery"; } }

		/// <summary>
		/// Looks up a localized resource of type System.String that resembles the following:
		///  Services discovery
		/// </summary>
		public static string ServicesDiscovery { get { return ServicesMessage.ServicesDiscovery; } }

		/// <summary>
		/// Gets the message id.
		/// </summary>
		public static string ServicesLogSource_Id { get { return "ServicesLogSource"; } }

		/// <summary>
		/// Looks up a localized resource of type System.String that resembles the following:
		///  Ixriren Framework Services
		/// </summary>
		public static string ServicesLogSource { get { return ServicesMessage.ServicesLogSource; } }

		/// <summary>
		/// Gets the message id.
		/// </summary>
		public static string StartingRemote_Id { get { return "StartingRemote"; } }

		/// <summary>
		/// Returns a string that formats the StartingRemote resource with the given arguments.
		/// </summary>
		/// <param name="arg0">Format item 0.</param>
		/// <returns>The formated string.</returns>
		public static string GetStartingRemote(object arg0)
		{
			// Single placeholder; callers pass the item being started as arg0.
			return string.Format(CultureInfo.CurrentCulture, ServicesMessage.StartingRemote, arg0);
		}

		/// <summary>
		/// Gets the message id.
		/// </summary>
		public static string StartingRemoteFailure_Id { get { return "StartingRemoteFailure"; } }

		/// <summary>
		/// Returns a string that formats the StartingRemoteFailure resource with the given arguments.
		/// </summary>
		/// <param name="arg0">Format item 0.</param>
		/// <param name="arg1">Format item 1.</param>
		/// <returns>The formated string.</returns>
		public static string GetStartingRemoteFailure(object arg0, object arg1)
		{
			// Two format items; both must be supplied even when the second carries no detail.
			return string.Format(CultureInfo.CurrentCulture, ServicesMessage.StartingRemoteFailure, arg0, arg1);
		}

		/// <summary>
		/// Gets the message id.
		/// </summary>
		public static string GetSubcontractsFromServiceFactoryFailure_Id { get { return "GetSubcontractsFromServiceFactoryFailure"; } }

		/// <summary>
		/// Returns a string that formats the GetSubcontractsFromServiceFactoryFailure resource with the given arguments.
		/// </summary>
		/// <param name="arg0">Format item 0.</param>
		/// <returns>The formated string.</returns>
		public static string GetGetSubcontractsFromServiceFactoryFailure(object arg0)
		{
			// The method name doubles "Get" because every formatter prefixes the resource key with
			// Get, and this key itself starts with Get.
			return string.Format(CultureInfo.CurrentCulture, ServicesMessage.GetSubcontractsFromServiceFactoryFailure, arg0);
		}

		/// <summary>
		/// Gets the message id.
		/// </summary>
		public static string SubFeaturesEmptyWarning_Id { get { return "SubFeaturesEmptyWarning"; } }

		/// <summary>
		/// Looks up a localized resource of type System.String that resembles the following:
		///  One or more sub-features are not available.
		/// </summary>
		public static string SubFeaturesEmptyWarning { get { return ServicesMessage.SubFeaturesEmptyWarning; } }

		/// <summary>
		/// Gets the message id.
		/// </summary>
		public static string SubFeaturesWarning_Id { get { return "SubFeaturesWarning"; } }

		/// <summary>
		/// Looks up a localized resource of type System.String that resembles the following:
		///  One or more sub-features are not available: 
		///{0}
		/// </summary>
		public static string SubFeaturesWarning { get { return ServicesMessage.SubFeaturesWarning; } }

		/// <summary>
		/// Gets the message id.
		/// </summary>
		public static string SubFeaturesWarningOrFailed_Id { get { return "SubFeaturesWarningOrFailed"; } }

		/// <summary>
		/// Looks up a localized resource of type System.String that resembles the following:
		///  One or more sub-features are not available or failed: 
		///{0}
		/// </summary>
		public static string SubFeaturesWarningOrFailed { get { return ServicesMessage.SubFeaturesWarningOrFailed; } }

		/// <summary>
		/// Gets the message id.
		/// </summary>
		public static string ThreadedContextValue_Id { get { return "ThreadedContextValue"; } }

		/// <summary>
		/// Returns a string that formats the ThreadedContextValue resource with the given arguments.
		/// </summary>
		/// <param name="arg0">Format item 0.</param>
		/// <param name="arg1">Format item 1.</param>
		/// <returns>The formated string.</returns>
		public static string GetThreadedContextValue(object arg0, object arg1)
		{
			// Two format items; a null value formats as empty instead of throwing.
			return string.Format(CultureInfo.CurrentCulture, ServicesMessage.ThreadedContextValue, arg0, arg1);
		}

		/// <summary>
		/// Gets the message id.
		/// </summary>
		public static string UnknownExtensionFactoryType_Id { get { return "UnknownExtensionFactoryType"; } }

		/// <summary>
		/// Returns a string that formats the UnknownExtensionFactoryType resource with the given arguments.
		/// </summary>
		/// <param name="arg0">Format item 0.</param>
		/// <param name="arg1">Format item 1.</param>
		/// <param name="arg2">Format item 2.</param>
		/// <returns>The formated string.</returns>
		public static string GetUnknownExtensionFactoryType(object arg0, object arg1, object arg2)
		{
			// Three format items, same contract as GetExtensionFactoryInvalidInterface.
			return string.Format(CultureInfo.CurrentCulture, ServicesMessage.UnknownExtensionFactoryType, arg0, arg1, arg2);
		}

		/// <summary>
		/// Gets the message id.
		/// </summary>
		public static string UnsupportedSaveMode_Id { get { return "UnsupportedSaveMode"; } }

		/// <summary>
		/// Returns a string that formats the UnsupportedSaveMode resource with the given arguments.
		/// </summary>
		/// <param name="arg0">Format item 0.</param>
		/// <returns>The formated string.</returns>
		public static string GetUnsupportedSaveMode(object arg0)
		{
			// Single placeholder; the argument is rendered with ToString under CurrentCulture.
			return string.Format(CultureInfo.CurrentCulture, ServicesMessage.UnsupportedSaveMode, arg0);
		}

		/// <summary>
		/// Gets the message id.
		/// </summary>
		public static string WarningCoreDll_Id { get { return "WarningCoreDll"; } }

		/// <summary>
		/// Looks up a localized resource of type System.String that resembles the following:
		///  Warning : The following required assemblies could not be found:
		///  - Ixriren.Core.dll
		///Therefore some services could not be initialized. Please make sure the assemblies
		///have been properly deployed then restart the application.
		/// </summary>
		public static string WarningCoreDll { get { return ServicesMessage.WarningCoreDll; } }
	}
}
