/*
 * Monitors the services held by the current hub and can expose that view to other processes over
 * WCF. OnStart snapshots the configuration; when remote access is enabled, StartWithLog builds a
 * net.tcp or HTTP address, hosts this very instance and records any failure instead of throwing,
 * and OnStop or Dispose tears that host down. HubHealth gathers the configured and, optionally,
 * running health-monitorable services into one tree, which the remote contract converts into
 * serializable RemoteFeatureHealth objects. GetServiceAttributes reads a service's monitored
 * attributes under a shared lock and renders each value as a string, and four extra attributes
 * report on the host itself.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Channels;
using Ixriren.Framework.Diagnostics;
using Ixriren.Framework.Reflection;
using Ixriren.Framework.Services.Configuration;

namespace Ixriren.Framework.Services.Monitoring
{
	/// <summary>
	/// Service responsible for monitoring the services hosted in a <see cref="IHub"/> instance.
	/// </summary>
	[ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
	[ServiceDependency(typeof(IConfigurationService))]
	internal class HubMonitoringService : ConfigurableApplicationService<HubMonitoringConfigurationSection>, IHubMonitoringService, IRemoteHubMonitoringService, IDisposable
	{
		/// <summary>
		/// Name of the configuration section containing the information for this service.
		/// </summary>
		[SuppressMessage("Microsoft.Performance", "CA1802:UseLiteralsWhereAppropriate", Justification = "Since the assembly is being obfuscated, this performance warning is invalid")]
		private static readonly string CONFIGURATION_SECTION = @"ixriren.framework.services/monitoring";

		/// <summary>
		/// Scheme used to generate the URI on which the service is hosted.
		/// </summary>
		[SuppressMessage("Microsoft.Performance", "CA1802:UseLiteralsWhereAppropriate", Justification = "Since the assembly is being obfuscated, this performance warning is invalid")]
		private static readonly string REMOTING_URI = @"{0}://{1}:{2}/{3}";

		/// <summary>
		/// Protocol used to link to the service.
		/// </summary>
		[SuppressMessage("Microsoft.Performance", "CA1802:UseLiteralsWhereAppropriate", Justification = "Since the assembly is being obfuscated, this performance warning is invalid")]
		private static readonly string NETTCP = @"net.tcp";

		/// <summary>
		/// Protocol used to link to the service.
		/// </summary>
		[SuppressMessage("Microsoft.Performance", "CA1802:UseLiteralsWhereAppropriate", Justification = "Since the assembly is being obfuscated, this performance warning is invalid")]
		private static readonly string HTTP = @"http";

		/// <summary>
		/// Separator used between path components in the path to access the service.
		/// </summary>
		[SuppressMessage("Microsoft.Performance", "CA1802:UseLiteralsWhereAppropriate", Justification = "Since the assembly is being obfuscated, this performance warning is invalid")]
		private static readonly string REMOTING_PATH_SEPARATOR = @"/";

		/// <summary>
		/// Name of the service used to provide remote access.
		/// </summary>
		[SuppressMessage("Microsoft.Performance", "CA1802:UseLiteralsWhereAppropriate", Justification = "Since the assembly is being obfuscated, this performance warning is invalid")]
		private static readonly string REMOTING_SERVICE = @"HubMonitoringService";

		/// <summary>
		/// Separator used for a list of services.
		/// </summary>
		[SuppressMessage("Microsoft.Performance", "CA1802:UseLiteralsWhereAppropriate", Justification = "Since the assembly is being obfuscated, this performance warning is invalid")]
		private static readonly string MESSAGE_LIST_SEPARATOR = @", ";

		/// <summary>
		/// Name of an attribute used to monitor whether remote monitoring is enabled or not.
		/// </summary>
		[SuppressMessage("Microsoft.Performance", "CA1802:UseLiteralsWhereAppropriate", Justification = "Since the assembly is being obfuscated, this performance warning is invalid")]
		private static readonly string MONITORABLE_REMOTE_ENABLED = @"RemoteMonitoringEnabled";

		/// <summary>
		/// Name of an attribute used to monitor the URI of the service access.
		/// </summary>
		[SuppressMessage("Microsoft.Performance", "CA1802:UseLiteralsWhereAppropriate", Justification = "Since the assembly is being obfuscated, this performance warning is invalid")]
		private static readonly string MONITORABLE_REMOTE_URI = @"RemoteMonitoringUri";

		/// <summary>
		/// Name of an attribute used to monitor whether an exception was thrown during hosting.
		/// </summary>
		[SuppressMessage("Microsoft.Performance", "CA1802:UseLiteralsWhereAppropriate", Justification = "Since the assembly is being obfuscated, this performance warning is invalid")]
		private static readonly string MONITORABLE_REMOTE_EXCEPTION = @"RemoteMonitoringException";

		/// <summary>
		/// Name of an attribute used to monitor the <see cref="CommunicationState"/> of the service host.
		/// </summary>
		[SuppressMessage("Microsoft.Performance", "CA1802:UseLiteralsWhereAppropriate", Justification = "Since the assembly is being obfuscated, this performance warning is invalid")]
		private static readonly string MONITORABLE_REMOTE_STATE = @"RemoteMonitoringState";

		/// <summary>
		/// Configuration for this service.
		/// </summary>
		private HubMonitoringConfigurationSection _configuration;

		/// <summary>
		/// The URI to which the hub monitoring service is bound.
		/// </summary>
		private Uri _serviceHostUri;

		/// <summary>
		/// Host for the hub monitoring service.
		/// </summary>
		private ServiceHost _serviceHost;

		/// <summary>
		/// Last exception thrown when starting the remote access.
		/// </summary>
		private Exception _serviceHostException;

		/// <summary>
		/// Object for thread synchronization of monitoring requests.
		/// </summary>
		private static object s_lock = new object();

		/// <summary>
		/// Initializes a new instance of the <see cref="HubMonitoringService"/> class
		/// </summary>
		public HubMonitoringService()
			: base(ServicesLogSourceReference.Instance, CONFIGURATION_SECTION)
		{
		}

		/// <summary>
		/// Starts the service
		/// </summary>
		protected override void OnStart()
		{
			base.OnStart();

			// Kept in a field because HubHealth, StartWithLog and the monitoring getters all read
			// _configuration, so none of them works before OnStart has set it.
			_configuration = Configuration;

			// With remote access disabled no host is created, so _serviceHost and _serviceHostUri
			// stay null and the remote URI and state attributes read null.
			if (_configuration.Remote.Enabled)
			{
				// StartWithLog is handed over as a callback, so the hosting steps are written
				// under the RemoteMonitoring application-flow entry.
				this.Log.LogApplicationFlow(ServicesMessageConstants.RemoteMonitoring, StartWithLog);
			}
		}

		/// <summary>
		/// Starts the service with logging.
		/// </summary>
		/// <param name="applicationFlowLog">Log writer to which the application flow is to be written.</param>
		private void StartWithLog(ApplicationFlowLogCategory applicationFlowLog)
		{
			// Set to null because it is assigned only inside the try block yet used after it; it
			// is read only when the URI was built, which means a protocol branch ran.
			Binding binding = null;
			try
			{
				string remotePrefix;
				// Scheme and binding are chosen together, with security off on both; clients must
				// use matching bindings or the connection fails.
				switch (_configuration.Remote.Protocol)
				{
					case Protocol.NetTcp:
						remotePrefix = NETTCP;
						binding = new NetTcpBinding(SecurityMode.None);
						break;

					case Protocol.Http:
						remotePrefix = HTTP;
						binding = new BasicHttpBinding(BasicHttpSecurityMode.None);
						break;

					default:
						// Any other Protocol value throws before a URI exists, so no host is
						// created on this pass.
						throw MonitoringException.Create_InvalidProtocol(_configuration.Remote.Protocol);
				}
				// A null or empty machine name falls back to the local machine name.
				string remoteMachine = string.IsNullOrEmpty(_configuration.Remote.Machine) ? Environment.MachineName : _configuration.Remote.Machine;
				string remotePath = string.IsNullOrEmpty(_configuration.Remote.Path)
					? string.Join(REMOTING_PATH_SEPARATOR, AssemblyHelper.EntryAssemblyFile.Name, AssemblyHelper.EntryAssemblyVersion.ToString(2), REMOTING_SERVICE, CurrentHubName)
					: _configuration.Remote.Path;

				string uri = string.Format(CultureInfo.InvariantCulture, REMOTING_URI, remotePrefix, remoteMachine, _configuration.Remote.Port, remotePath);
				_serviceHostUri = new Uri(uri);
			}
			catch (CbpException cbpException)
			{
				// The failure is recorded rather than rethrown, so start-up continues and its
				// message is exposed through the RemoteMonitoringException attribute.
				_serviceHostException = cbpException;
			}

			// Hosting goes ahead only once a URI is assigned; after a caught failure on a first
			// start the field stays null and this block is skipped.
			if (_serviceHostUri != null)
			{
				// Passing the instance itself makes WCF serve every remote call on this same
				// object, which requires the InstanceContextMode.Single behavior on the class.
				// Remote callers therefore see the same hub state as local ones.
				this._serviceHost = new ServiceHost(this);
				// Only the remote contract is exposed, so remote clients receive
				// RemoteFeatureHealth rather than the local IFeatureHealth view.
				this._serviceHost.AddServiceEndpoint(typeof(IRemoteHubMonitoringService), binding, _serviceHostUri);

				// Opening can fail, for example on an address already in use. Those two exception
				// types go to _serviceHostException instead of stopping the service, and the host
				// is kept so its state stays visible through RemoteMonitoringState.
				ExceptionHelper.TryCatch<CommunicationException, InvalidOperationException>(
					() =>
					{
						// The URI is logged before Open, so the attempted address reaches the flow
						// log even when opening fails.
						applicationFlowLog.LogStep(ServicesMessageConstants.GetStartingRemote(_serviceHostUri));
						this._serviceHost.Open();
					},
					(exception) =>
					{
						_serviceHostException = exception;
					});
			}
		}

		/// <summary>
		/// Stops the service
		/// </summary>
		protected override void OnStop()
		{
			if (_serviceHost != null)
			{
				// A faulted host cannot be closed gracefully because Close would throw, so it is
				// aborted instead.
				if (_serviceHost.State == CommunicationState.Faulted)
				{
					_serviceHost.Abort();
				}
				else
				{
					_serviceHost.Close();
				}
				// Clearing the field makes a following Dispose do nothing and makes
				// RemoteMonitoringState read null.
				_serviceHost = null;
			}

			// Base stop runs only after the host is closed, so no remote call arrives while the
			// base is stopping.
			base.OnStop();
		}

		/// <summary>
		/// Disposes the service host to provide remote access, if one is still open
		/// </summary>
		public void Dispose()
		{
			// Same teardown as OnStop, for an instance disposed without being stopped; after
			// OnStop the field is null and nothing happens here.
			if (_serviceHost != null)
			{
				if (_serviceHost.State == CommunicationState.Faulted)
				{
					_serviceHost.Abort();
				}
				else
				{
					_serviceHost.Close();
				}
				_serviceHost = null;
			}
		}

		/// <summary>
		/// Gets the health of the current <see cref="IHub"/> instance.
		/// </summary>
		public IFeatureHealth HubHealth
		{
			get
			{
				// Configured names come first. The query is lazy and is evaluated again each time
				// it is enumerated below.
				IEnumerable<string> monitoredServices = _configuration.MonitoredServices.Services.Select((se) => { return se.Name; });

				if (_configuration.MonitoredServices.AutoIncludeRunning)
				{
					// Running instances implementing IHealthMonitorable are added under their
					// registered names. Union drops duplicates, so configured {A, B} plus running
					// {B, C} give {A, B, C}.
					monitoredServices = monitoredServices.Union(CurrentHub.InstanceServices
																		.Where(si => si.Instance is IHealthMonitorable)
																		.Select(si => si.RegisterAs));
				}

				// A name counts as missing when the hub has no such service or the service cannot
				// report health. The query is lazy, so Any and the Join below each run it again.
				IEnumerable<string> missingServices = monitoredServices.Where((sn) => { return !CurrentHub.ServiceExists(sn) || !(CurrentHub.GetService(sn) is IHealthMonitorable); });
				if (missingServices.Any())
				{
					// One missing service fails the whole hub with a single flat health that has
					// no sub-features; the names are joined with a comma and space, for example A,
					// C.
					return new FeatureHealth(ServicesMessageConstants.GetHubFeatureName(CurrentHubName),
											 ServicesMessageConstants.GetHubMissingServices(String.Join(MESSAGE_LIST_SEPARATOR, missingServices)),
											 FeatureHealthStatus.Failed);
				}

				// ToArray reads each service's Health exactly once, so the returned tree is a
				// fixed snapshot rather than a query that would call Health on every enumeration.
				// With no monitored services the array is empty.
				IEnumerable<IFeatureHealth> subFeaturesHealth =
					monitoredServices.Select((s) => { return (CurrentHub.GetService(s) as IHealthMonitorable).Health; })
									 .ToArray();

				return new AggregateFeatureHealth(ServicesMessageConstants.GetHubFeatureName(CurrentHubName), subFeaturesHealth);
			}
		}

		/// <summary>
		/// Gets the health of the current <see cref="IHub"/> instance.
		/// </summary>
		RemoteFeatureHealth IRemoteHubMonitoringService.HubHealth
		{
			get
			{
				// Remote callers get the same tree as local ones, converted level by level into
				// data-contract objects WCF can serialize.
				return ToRemoteFeatureHealth(HubHealth);
			}
		}

		/// <summary>
		/// Gets the names of the services managed by the current <see cref="IHub"/> instance.
		/// </summary>
		public IEnumerable<string> Services
		{
			// Selects instances implementing IMonitorable, a different test from the
			// IHealthMonitorable check in HubHealth. The query is lazy and reflects the hub when
			// it is enumerated.
			get { return CurrentHub.InstanceServices.Where(si => si.Instance is IMonitorable).Select(si => si.RegisterAs); }
		}

		/// <summary>
		/// Returns the attribute values for the requested service.
		/// </summary>
		/// <param name="service">Service for which to get the attribute values.</param>
		/// <returns>List of attribute name and values.</returns>
		public IDictionary<string, string> GetServiceAttributes(string service)
		{
			// Comes back empty when the named service does not resolve to an IMonitorable.
			IDictionary<string, string> attributes = new Dictionary<string, string>();

			IMonitorable monitorable = CurrentHub.GetService(service) as IMonitorable;
			if (monitorable != null)
			{
				// s_lock is static, so attribute reads are serialized across all instances and one
				// request's Start/Stop pair never overlaps another's.
				lock (s_lock)
				{
					// Monitoring is switched on only for this read and switched off in finally,
					// even when reading or converting a value throws.
					monitorable.StartMonitoring();
					try
					{
						// Values for every metadata key are materialized and sorted by name; the
						// indexer below overwrites rather than throws if a key repeats.
						foreach (KeyValuePair<string, object> attribute in monitorable.GetAttributeValues(monitorable.MonitoringMetadata.Keys).ToArray().OrderBy((kvp) => kvp.Key))
						{
							// Each value becomes a string, so the dictionary can cross the WCF
							// boundary.
							attributes[attribute.Key] = ConvertValue(attribute.Value);
						}
					}
					finally
					{
						monitorable.StopMonitoring();
					}
				}
			}

			return attributes;
		}

		/// <summary>
		/// Gets the names and types of the attributes monitored by this instance.
		/// </summary>
		/// <param name="monitorableAttributes">Dictionary of monitorable attribute names and types.</param>
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Argument is validated through the base call")]
		protected override void GetMonitorableAttributes(IDictionary<string, Type> monitorableAttributes)
		{
			// The base adds its attributes first. Add throws on a name already present, so these
			// four must not clash with the base's names.
			base.GetMonitorableAttributes(monitorableAttributes);

			monitorableAttributes.Add(MONITORABLE_REMOTE_ENABLED, typeof(bool));
			monitorableAttributes.Add(MONITORABLE_REMOTE_URI, typeof(Uri));
			monitorableAttributes.Add(MONITORABLE_REMOTE_EXCEPTION, typeof(Exception));
			// Nullable because no state exists while there is no host.
			monitorableAttributes.Add(MONITORABLE_REMOTE_STATE, typeof(CommunicationState?));
		}

		/// <summary>
		/// Actions to take when monitoring is enabled.
		/// </summary>
		/// <param name="monitorableFunc">Dictionary of monitorable attributes for an instance.</param>
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Argument is validated through the base call")]
		protected override void OnStartMonitoring(IDictionary<string, Func<object>> monitorableFunc)
		{
			// Each entry is a getter called at read time, so values reflect the fields at that
			// moment rather than when monitoring started. Keys match those declared in
			// GetMonitorableAttributes.
			base.OnStartMonitoring(monitorableFunc);

			monitorableFunc.Add(MONITORABLE_REMOTE_ENABLED, () => { return _configuration.Remote.Enabled; });
			monitorableFunc.Add(MONITORABLE_REMOTE_URI, () => { return _serviceHostUri; });
			// Only the message is exposed, or null when hosting never failed.
			monitorableFunc.Add(MONITORABLE_REMOTE_EXCEPTION, () => { return _serviceHostException == null ? null : _serviceHostException.Message; });
			// Null means no host: remote access disabled, hosting skipped, or already stopped or
			// disposed.
			monitorableFunc.Add(MONITORABLE_REMOTE_STATE, () => { return _serviceHost == null ? (CommunicationState?)null : _serviceHost.State; });
		}

		/// <summary>
		/// Converts the <see cref="IFeatureHealth"/> into a RemoteFeatureHealth.
		/// </summary>
		/// <param name="featureHealth">Feature status to convert.</param>
		/// <returns>Remotable object which contains the feature status.</returns>
		private static RemoteFeatureHealth ToRemoteFeatureHealth(IFeatureHealth featureHealth)
		{
			// Recurses through the whole tree. ToArray is needed because the data contract holds
			// sub-features as an array, and it evaluates each level once during conversion.
			return new RemoteFeatureHealth
			{
				Name = featureHealth.Name,
				Comment = featureHealth.Comment,
				Status = featureHealth.Status,
				SubFeaturesHealth = featureHealth.SubFeaturesHealth.Select((fh) => { return ToRemoteFeatureHealth(fh); }).ToArray()
			};
		}

		/// <summary>
		/// Converts model types to remote serializables.
		/// </summary>
		/// <param name="value">Value to convert.</param>
		/// <returns>Converted value.</returns>
		private static string ConvertValue(object value)
		{
			if (value == null)
			{
				// Null becomes the literal text null, so the dictionary never holds a null value.
				return @"null";
			}

			// String sequences are joined one item per line, so {a, b} becomes a, a line break,
			// then b. A single string is not an IEnumerable<string> and falls through to the
			// converter.
			IEnumerable<string> strings = value as IEnumerable<string>;
			if (strings != null)
			{
				return String.Join(Environment.NewLine, strings);
			}

			// Everything else is rendered by the TypeDescriptor converter for its type, with
			// ToString as the fallback when no converter is returned.
			var converter = System.ComponentModel.TypeDescriptor.GetConverter(value);
			if (converter == null)
			{
				return value.ToString();
			}

			return converter.ConvertToString(value);
		}
	}
}
