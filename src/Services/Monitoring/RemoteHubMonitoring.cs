/*
 * Client side of the hub monitoring service. Each member opens a fresh WCF channel to the given
 * address, makes one call on IRemoteHubMonitoringService and closes the channel in finally through
 * CloseChannel. Nothing is cached between calls, so every read reflects the remote hub at that
 * moment. Connection and protocol failures do not propagate: Health turns them into a failed
 * entry, while Services and GetServiceAttributes return null.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace Ixriren.Framework.Services.Monitoring
{
	/// <summary>
	/// Class providing monitoring from a remote <see cref="IHub"/>.
	/// </summary>
	public class RemoteHubMonitoring : MonitorableElement
	{
		/// <summary>
		/// Location of the endpoint providing remote access.
		/// </summary>
		private Uri _location;

		/// <summary>
		/// Protocol used to access the remote service.
		/// </summary>
		private Protocol _protocol;

		/// <summary>
		/// Initializes a new instance of the <see cref="RemoteHubMonitoring"/> class.
		/// </summary>
		/// <param name="location">Location of the endpoint providing remote access.</param>
		/// <param name="protocol">Protocol to be used to access the remote service.</param>
		public RemoteHubMonitoring(Uri location, Protocol protocol)
		{
			// Neither value is checked here; an unsupported protocol shows up only when a member
			// builds its binding.
			_location = location;
			_protocol = protocol;
		}

		/// <summary>
		/// Gets the health of the remote <see cref="IHub"/> instance.
		/// </summary>
		protected override IFeatureHealth Health
		{
			get
			{
				FeatureHealth health = null;

				ExceptionHelper.TryCatch<MonitoringException, CommunicationException>(
					() =>
					{
						EndpointAddress address = new EndpointAddress(_location);
						Binding binding;
						// Bindings must match the host's: net.tcp with security off, or
						// BasicHttpBinding, whose default mode has no security either.
						switch (_protocol)
						{
							case Protocol.NetTcp:
								binding = new NetTcpBinding(SecurityMode.None);
								break;

							case Protocol.Http:
								binding = new BasicHttpBinding();
								break;

							default:
								throw MonitoringException.Create_InvalidProtocol(_protocol);
						}

						// CreateChannel builds a proxy without connecting; the connection opens on
						// the first call.
						IRemoteHubMonitoringService service = ChannelFactory<IRemoteHubMonitoringService>.CreateChannel(binding, address);
						RemoteFeatureHealth remoteHubHealth;
						try
						{
							remoteHubHealth = service.HubHealth;
						}
						finally
						{
							// Closing in finally releases the channel even when the call fails.
							CloseChannel(service);
						}

						// The remote hub name is combined with the address's host, so several
						// remote hubs can be told apart. The remote sub-feature array becomes the
						// children as it stands.
						health = new FeatureHealth(ServicesMessageConstants.GetRemoteHubFeature(remoteHubHealth.Name, _location.DnsSafeHost),
												   remoteHubHealth.Comment,
												   remoteHubHealth.Status,
												   remoteHubHealth.SubFeaturesHealth);
					},
					(e) =>
					{
						// A handled failure, including an unsupported protocol, yields a Failed
						// health under the generic hub feature name with a connection-error
						// comment, so callers always receive a health object.
						health = new FeatureHealth(ServicesMessageConstants.GetRemoteHubFeature(ServicesMessageConstants.HubFeature, _location.DnsSafeHost),
												   ServicesMessageConstants.RemoteHubMonitoringConnectionError,
												   FeatureHealthStatus.Failed);
					});

				return health;
			}
		}

		/// <summary>
		/// Gets the names of the services in the remote <see cref="IHub"/> instance.
		/// </summary>
		public IEnumerable<string> Services
		{
			get
			{
				IEnumerable<string> services = null;

				ExceptionHelper.TryCatch<MonitoringException, CommunicationException>(
					() =>
					{
						EndpointAddress address = new EndpointAddress(_location);
						Binding binding;
						switch (_protocol)
						{
							case Protocol.NetTcp:
								binding = new NetTcpBinding(SecurityMode.None);
								break;

							case Protocol.Http:
								binding = new BasicHttpBinding();
								break;

							default:
								throw MonitoringException.Create_InvalidProtocol(_protocol);
						}

						IRemoteHubMonitoringService service = ChannelFactory<IRemoteHubMonitoringService>.CreateChannel(binding, address);
						try
						{
							services = service.Services;
						}
						finally
						{
							CloseChannel(service);
						}
					},
					(e) =>
					{
						// The failure is dropped and services stays null, so callers must treat
						// null as an unreachable hub.
						return;
					});

				return services;
			}
		}

		/// <summary>
		/// Returns the attribute values for the requested service.
		/// </summary>
		/// <param name="service">Service for which to get the attribute values.</param>
		/// <returns>List of attribute name and values.</returns>
		public IDictionary<string, string> GetServiceAttributes(string service)
		{
			IDictionary<string, string> serviceAttributes = null;

			ExceptionHelper.TryCatch<MonitoringException, CommunicationException>(
				() =>
				{
					EndpointAddress address = new EndpointAddress(_location);
					Binding binding;
					switch (_protocol)
					{
						case Protocol.NetTcp:
							binding = new NetTcpBinding(SecurityMode.None);
							break;

						case Protocol.Http:
							binding = new BasicHttpBinding();
							break;

						default:
							throw MonitoringException.Create_InvalidProtocol(_protocol);
					}

					IRemoteHubMonitoringService remoteService = ChannelFactory<IRemoteHubMonitoringService>.CreateChannel(binding, address);
					try
					{
						serviceAttributes = remoteService.GetServiceAttributes(service);
					}
					finally
					{
						CloseChannel(remoteService);
					}
				},
				(e) =>
				{
					// As with Services, a failure leaves the result null rather than an empty
					// dictionary.
					return;
				});

			return serviceAttributes;
		}

		/// <summary>
		/// Closes the given channel, aborting it when it cannot be closed cleanly.
		/// </summary>
		/// <param name="service">Channel to be closed.</param>
		private static void CloseChannel(object service)
		{
			// Proxies built by ChannelFactory implement IClientChannel; any other object is left
			// alone.
			IClientChannel channel = service as IClientChannel;
			if (channel == null)
			{
				return;
			}

			try
			{
				// A faulted channel can only be aborted, because Close would throw.
				if (channel.State == CommunicationState.Faulted)
				{
					channel.Abort();
				}
				else
				{
					channel.Close();
				}
			}
			catch (CommunicationException)
			{
				// Close itself can fail with a communication error or a timeout. The channel is
				// then aborted so it is released and the failure does not escape.
				channel.Abort();
			}
			catch (TimeoutException)
			{
				channel.Abort();
			}
		}
	}
}
