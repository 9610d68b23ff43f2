#region Using directives

using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using Ixriren.Framework.Configuration;
using Ixriren.Framework.Services.Configuration;

#endregion

namespace Ixriren.Framework.Services.Configurator
{
	/// <summary>
	/// [en] Provides the component descriptions via IConfigurationServices configuration.<br/>
	/// [fr] Fournit les descriptions des composants via la configuration du service IConfigurationService.
	/// </summary>
	public class ConfigurationServiceDescriptionProvider : IServiceDescriptionProvider
	{
		/// <summary>
		/// Gets the application service descriptions from configuration services.
		/// </summary>
		/// <param name="configurationService">The service configuration service.</param>
		/// <returns></returns>
		public IEnumerable<IApplicationServiceDescription> GetServiceDescriptions(IConfigurationService configurationService)
		{
			// [en] Checking if a new scheme is used or if we're still using the old one
			// [fr] Vrification de l'utilisation du nouveau ou de l'ancien schma
			HubConfigurationSection section = configurationService.GetSection<HubConfigurationSection>(ConfigurationConstants.Hub);

			// A missing hub section yields no descriptions instead of throwing; only a trace line
			// records it.
			if (section == null)
			{
				Trace.WriteLine(
					string.Format(CultureInfo.CurrentCulture, "Hub 'Services' configuration ('{0}') is empty", ConfigurationConstants.Hub));
				// Ends the iterator, so callers receive an empty sequence.
				yield break;
			}
			else
			{
				foreach (HubConfigurationServiceElement el in section.Services)
				{
					// Each registered element becomes a singleton description with no
					// subcontracts; AutoStart comes from the "autostart" attribute.
					yield return new ApplicationServiceDescription(el.Name, el.Implementation, el.AutoStart, ServiceHostingMode.Singleton, this, Enumerable.Empty<string>());
				}
			}
		}
	}
}
