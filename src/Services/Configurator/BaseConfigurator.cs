#region Using directives

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Ixriren.Framework.Configuration;
using Ixriren.Framework.Diagnostics;
using Ixriren.Framework.Services.Log;

#endregion

namespace Ixriren.Framework.Services.Configurator
{
	/// <summary>
	/// [en] Provide a common behavior for hub configurator.<br/>
	/// [fr] Fournit un comportement commun aux configurateurs des ruches.
	/// </summary>
	public abstract class BaseConfigurator : IHubConfigurator
	{
		#region Mthodes

		/// <summary>
		/// [en] Configure the hub according to the section <see cref="HubConfigurationSection"/> in configuration service.<br/>
		/// [fr] Configure la ruche la lumire des paramtres volus de la section configuration <see cref="HubConfigurationSection"/> dans le configurateur.
		/// </summary>
		/// <param name="hub">The hub to configure.</param>
		/// <exception cref="ArgumentNullException">When hub is <see langword="null"/>.</exception>
		public void Configure(IHub hub)
		{
			Check.CheckIsNotNull(hub, () => Check.ThrowNull("hub"));

			// Resolving the log source requires the hub to be an IApplicationServiceHost with an
			// ILogService registered.
			ILogSource source = ((IApplicationServiceHost)hub).GetService<ILogService>().GetLogSource(ServicesLogSourceReference.Instance.SourceCode);
			source.LogApplicationFlow(ServicesMessageConstants.HubConfiguration, applicationFlowLog => {
				List<IApplicationServiceDescription> forcedServiceDescriptions = new List<IApplicationServiceDescription>();

				// Runs before any description is enumerated, so derived classes can prepare the
				// hub before GetServiceDescriptions is evaluated.
				BeforeConfigure(hub);

				// Descriptions are enumerated lazily here, so discovery work happens inside the
				// logged application flow.
				foreach (IApplicationServiceDescription serviceDescription in GetServiceDescriptions(hub))
				{
					// The first description for a given RegisterAs wins; later duplicates are
					// skipped and only logged as warnings.
					if (!hub.ServiceExists(serviceDescription.RegisterAs))
					{
						hub.RegisterService(serviceDescription);
						// Only descriptions that were actually registered are queued for
						// autostart; a skipped duplicate is never started, even if marked
						// AutoStart.
						if (serviceDescription.AutoStart)
						{
							forcedServiceDescriptions.Add(serviceDescription);
						}
					}
					else
					{
						if (applicationFlowLog.ShouldLog(LogLevel.Warning))
							applicationFlowLog.Log(LogLevel.Warning,
								ServicesMessageConstants.GetServiceNotRegistered(
									serviceDescription.ImplementationAsString, serviceDescription.RegisterAs));
					}
				}

				// Runs after every registration and before any autostart, so services that are
				// started can resolve all the registered ones.
				AfterConfigure(hub);

				// Manual starting
				forcedServiceDescriptions.ForEach(asd => hub.GetService(asd.RegisterAs));
			});
		}

		/// <summary>
		/// Called before Services registration.
		/// </summary>
		/// <param name="hub">The hub to configure.</param>
		protected virtual void BeforeConfigure(IHub hub)
		{}

		/// <summary>
		/// Called after Services registration.
		/// </summary>
		/// <param name="hub">The hub to configure.</param>
		protected virtual void AfterConfigure(IHub hub)
		{}

		/// <summary>
		/// When implemented by derived classes, returns the application service description that will be used on Hub Services registration.
		/// </summary>
		/// <param name="hub">The hub global configuration.</param>
		/// <returns></returns>
		protected abstract IEnumerable<IApplicationServiceDescription> GetServiceDescriptions(IHub hub);

		/// <summary>
		/// Create a service description without subcontracts.
		/// </summary>
		/// <param name="registerAs">The regiser as.</param>
		/// <param name="serviceType">Type of the service.</param>
		/// <returns></returns>
		protected IApplicationServiceDescription CreateServiceDescription(string registerAs, Type serviceType)
		{
			// Services created by these helpers never autostart, are hosted as singletons and name
			// this configurator as their provider.
			return new ApplicationServiceDescription(registerAs, serviceType, false, ServiceHostingMode.Singleton, this, Enumerable.Empty<string>());
		}

		/// <summary>
		/// Create a service description with subcontracts.
		/// </summary>
		/// <param name="registerAs">The regiser as.</param>
		/// <param name="serviceType">Type of the service.</param>
		/// <param name="subcontracts">The subcontracts.</param>
		/// <returns></returns>
		protected IApplicationServiceDescription CreateServiceDescription(string registerAs, Type serviceType, IEnumerable<string> subcontracts)
		{
			return new ApplicationServiceDescription(registerAs, serviceType, false, ServiceHostingMode.Singleton, this, subcontracts);
		}

		/// <summary>
		/// Create a service description from an assembly name and a type name.
		/// </summary>
		/// <param name="registerAs">The regiser as.</param>
		/// <param name="assemblyName">Name of the assembly.</param>
		/// <param name="serviceTypeName">Name of the service type.</param>
		/// <param name="derivedTypes">The derived types.</param>
		/// <returns></returns>
		protected IApplicationServiceDescription CreateServiceDescription(string registerAs, string assemblyName, string serviceTypeName, IEnumerable<string> derivedTypes)
		{
			// Builds an assembly-qualified name such as "My.Type, MyAssembly" using invariant
			// formatting.
			return new ApplicationServiceDescription(registerAs, string.Format(CultureInfo.InvariantCulture, "{0}, {1}", serviceTypeName, assemblyName),
				false, ServiceHostingMode.Singleton, this, derivedTypes);
		}
		#endregion
	}
}
