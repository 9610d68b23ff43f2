#region Using directives

using System;
using System.Configuration;
using System.Diagnostics.CodeAnalysis;

using Ixriren.Framework.Configuration;

#endregion

namespace Ixriren.Framework.Services.Configuration
{
	/// <summary>
	/// Configure un service chargé par la ruche.
	/// </summary>
	public class HubConfigurationServiceElement : NamedConfigurationElement
	{
		#region Properties

		/// <summary>
		/// Nom complet de l'assembly contenant le service.
		/// </summary>
		[ConfigurationProperty("type", IsRequired = true)]
		public string Implementation
		{
			// Required; a registration without a "type" attribute makes the configuration fail to
			// load.
			get { return (string)this["type"]; }
			set { this["type"] = value; }
		}

		/// <summary>
		/// Nom du Service Delphi a lancer en plus de l'implementation
		/// </summary>
		[ConfigurationProperty("factoryServiceName", IsRequired = false, DefaultValue = null)]
		[Obsolete("Cette propriété servait pour de l'interopérabilité Delphi.")]
		public string FactoryServiceName
		{
			// Marked obsolete but still declared, so existing configuration files that set it keep
			// loading.
			get { return (string)this["factoryServiceName"]; }
			set { this["factoryServiceName"] = value; }
		}

		/// <summary>
		/// Demande le démarrage automatique du service avec la ruche.
		/// </summary>
		[ConfigurationProperty("autostart", IsRequired = false, DefaultValue = false)]
		public bool AutoStart
		{
			// Defaults to false; only true makes BaseConfigurator resolve the service right after
			// registration.
			get { return (bool)this["autostart"]; }
			set { this["autostart"] = value; }
		}

		#endregion
	}
}
