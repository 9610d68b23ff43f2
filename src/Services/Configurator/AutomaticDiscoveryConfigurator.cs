#region Using directives

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using Ixriren.Framework.Configuration;
using Ixriren.Framework.Diagnostics;
using Ixriren.Framework.Services.Configuration;
using Ixriren.Framework.Services.Log;


#endregion

namespace Ixriren.Framework.Services.Configurator
{
	/// <summary>
	/// [en] Allows to configure an hub using MonoCecil service for automatic discovery<br/>
	/// [fr] Permet de configurer une ruche en utilisant MonoCecil comme un automate de dcouverte des services
	/// </summary>
	[DebuggerDisplay("AutomaticDiscoveryConfigurator : HeaderFilter={HeaderFilter}")]
	public class AutomaticDiscoveryConfigurator : BaseConfigurator
	{
		#region Attributes

		/// <summary>
		/// Held as a static readonly field rather than a const, so the value is read at run time
		/// instead of being copied into callers.
		/// </summary>
		[SuppressMessage("Microsoft.Performance", "CA1802:UseLiteralsWhereAppropriate", Justification = "Obfuscation")]
		private static readonly string IXRIREN_HEADER_FILTER = "Ixriren";

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="AutomaticDiscoveryConfigurator"/> class.
		/// </summary>
		public AutomaticDiscoveryConfigurator() : this(IXRIREN_HEADER_FILTER)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="AutomaticDiscoveryConfigurator"/> class.
		/// </summary>
		/// <param name="headerFilter">The header filter.</param>
		public AutomaticDiscoveryConfigurator(string headerFilter)
		{
			// Stored as given and passed unchanged to every directory provider; no null or empty
			// check is made here.
			HeaderFilter = headerFilter;
		}

		#endregion

		#region Proprits

		/// <summary>
		/// Gets the Ixriren header filter.
		/// </summary>
		/// <value>The Ixriren header filter.</value>
		public string HeaderFilter { get; private set; }

		#endregion

		#region Mthodes

		/// <summary>
		/// Gets the service descriptions.
		/// </summary>
		/// <param name="hub">The hub.</param>
		/// <returns></returns>
		protected override IEnumerable<IApplicationServiceDescription> GetServiceDescriptions(IHub hub)
		{
			// Throws through Check.ThrowNull before the hub is cast, so a null hub never reaches
			// the casts below.
			Check.CheckIsNotNull(hub, () => Check.ThrowNull("hub"));

			// The hub must also be an IApplicationServiceHost; otherwise this cast throws
			// InvalidCastException.
			ILogSource source = ((IApplicationServiceHost)hub).GetService<ILogService>().GetLogSource(ServicesLogSourceReference.Instance.SourceCode);
			// [en] Go through all the services directories and extract the Services
			// [fr] Parcourir les rpertoires contenants les services et extraire les contrats de services
			return GetServicesDirectories(hub).SelectMany(
				sd => new DirectoryServiceDescriptionProvider(sd, GetIncludeExecutables(hub), HeaderFilter, source).GetServiceDescriptions(((IApplicationServiceHost)hub).GetService<IConfigurationService>()));
		}

		/// <summary>
		/// Gets services directories.
		/// </summary>
		protected virtual IEnumerable<string> GetServicesDirectories(IHub hub)
		{
			// The fresh HubConfigurationSection is the fallback when the hub section is absent, so
			// ServicesPath is then empty and resolves to the application directory.
			HubConfigurationSection section = ((IApplicationServiceHost)hub).GetService<IConfigurationService>().GetSection<HubConfigurationSection>(
				ConfigurationConstants.Hub,
				new HubConfigurationSection());

			// Relative paths are resolved against the application location, not the process
			// working directory.
			string absoluteServicesPath = GetServicesPath(section.ServicesPath);

			// Yields exactly one directory; overrides may yield several, and their descriptions
			// are concatenated in order.
			yield return absoluteServicesPath;
		}

		/// <summary>
		/// Defaults to false, so derived configurators must override this to have executables
		/// scanned as well.
		/// </summary>
		protected virtual bool GetIncludeExecutables(IHub hub)
		{
			return false;
		}

		/// <summary>
		/// Gets the absolute path for services folder.
		/// </summary>
		/// <param name="servicesPath">The services path.</param>
		/// <returns></returns>
		private static string GetServicesPath(string servicesPath)
		{
			// Null, empty and whitespace-only values all fall back to the application directory.
			if (string.IsNullOrWhiteSpace(servicesPath))
			{
				// [en] If the services path is empty, the current application directory is used
				// [fr] Si le chemin des services n'est pas fourni, le chemin de l'application est utilis
				return AppDomain.CurrentDomain.GetApplicationLocation();
			}

			// Example: "Services" becomes the application folder combined with "Services";
			// "C:\Svc" is returned unchanged.
			if (!Path.IsPathRooted(servicesPath))
			{
				// [en] If it's a relative path, concatenate with application directory
				// [fr] Si le chemin est relatif, concatner avec le chemin de l'application
				return Path.Combine(AppDomain.CurrentDomain.GetApplicationLocation(), servicesPath);
			}
			else // Absolute path
			{
				// [en] Absolute path given, so use it
				// [fr] Chemin absolu fourni, l'utiliser
				return servicesPath;
			}
		}

		#endregion
	}
}
