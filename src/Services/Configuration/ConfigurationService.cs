using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using Ixriren.Framework.Configuration;
using Ixriren.Framework.Services.Configuration.InteropServices;
using Ixriren.Framework.Services.Monitoring;

namespace Ixriren.Framework.Services.Configuration
{
	/// <summary>
	/// Implémentation du service de configuration.
	/// </summary>
	public sealed class ConfigurationService : MonitorableElement, IConfigurationService, IConfigurationServiceCOM, IDisposable
	{

		#region Clés de monitoring

		private const string MONITORABLE_ROOT_CONFIG_PATH = "RootConfigPath";
		private const string MONITORABLE_CONFIG_PATH = "ConfigPath";
		private const string MONITORABLE_ACTUAL_CONFIG_FILE = "ActualConfigFile";
		private const string MONITORABLE_CONFIG_SECTIONS_COUNT = "SectionsCount";
		private const string MONITORABLE_CONFIG_SECTIONS = "Sections";

		#endregion

		/// <summary>
		/// Constructeur par défaut.
		/// </summary>
		/// <seealso cref="Default"/>
		public ConfigurationService()
		{
		}

		/// <summary>
		/// Destructeur par défaut.
		/// </summary>
		~ConfigurationService()
		{
			// The finalizer calls the public Dispose, so it disposes the current configuration;
			// Dispose then suppresses any further finalization.
			Dispose();
		}

		#region IConfigurationService Membres

		static object _defaultConfigurationLock = new object();
		private static volatile ConfigurationService _defaultConfiguration;

		/// <summary>
		/// Retourne le service de configuration défini comme par défaut.
		/// </summary>
		/// <remarks>
		/// La propriété retourne des instances thread-safe.
		/// </remarks>
		public static ConfigurationService Default
		{
			get
			{
				// The lock guarantees a single shared instance is created even when several
				// threads read Default at the same time.
				lock(_defaultConfigurationLock)
				{
					if (_defaultConfiguration == null)
					{
						_defaultConfiguration = new ConfigurationService();
					}
				}
				return _defaultConfiguration;
			}
		}

		private string _rootConfigPath;

		private IConfiguration _currentConfiguration;

		private object _configurationLock = new object();

		/// <summary>
		/// The configuration is built lazily from _rootConfigPath on first use, with a check before
		/// and inside the lock so the factory runs once per root path.
		/// </summary>
		private IConfiguration CurrentConfiguration
		{
			get
			{
				if (_currentConfiguration == null)
				{
					lock (_configurationLock)
					{
						if (_currentConfiguration == null)
						{
							_currentConfiguration = ConfigurationFactory.GetConfiguration(_rootConfigPath);
						}
					}
				}

				return _currentConfiguration;
			}
		}

		/// <summary>
		/// Retourne la section de configuration désignée par le nom spécifié.
		/// </summary>
		/// <typeparam name="T">Type de la section à retourner.</typeparam>
		/// <param name="sectionName">Nom de la section à retourner.</param>
		/// <returns>Une section de configuration de type <typeparamref name="T"/>, ou <c>null</c> si elle n'existe pas.</returns>
		/// <remarks>
		/// La résolution automatique du nom de la section est supportée.
		/// </remarks>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1004", Justification = "Pas vraiment de moyen de faire autrement, et parallèle assez naturel de la fonction SetProperty.")]
		public T GetSection<T>(string sectionName) where T : ConfigurationSection
		{
			return GetSection<T>(sectionName, default(T));
		}

		/// <summary>
		/// Retourne la section de configuration désignée par le nom spécifié.
		/// </summary>
		/// <typeparam name="T">Type de la section à retourner.</typeparam>
		/// <param name="sectionName">Nom de la section à retourner.</param>
		/// <param name="defaultValue">Section à retourner si aucune section désignée par <paramref name="sectionName"/> n'existe dans la configuration.</param>
		/// <returns>Une section de configuration de type <typeparamref name="T"/>, ou la valeur de <paramref name="defaultValue"/> si elle n'existe pas.</returns>
		/// <remarks>
		/// La résolution automatique du nom de la section est supportée.
		/// </remarks>
		public T GetSection<T>(string sectionName, T defaultValue) where T : ConfigurationSection
		{
			return InternalGetSection<T>(sectionName, defaultValue);
		}

		/// <summary>
		/// Retourne le chemin du fichier courant de configuration.
		/// </summary>
		public Uri ConfigPath
		{
			get
			{
				return CurrentConfiguration.ConfigurationPath;
			}
		}

		/// <summary>
		/// Retourne ou défini le répertoire de départ de la recherche de la configuration.
		/// </summary>
		/// <remarks>
		/// Une recherche de l'ensemble des fichiers de configuration est lancée à chaque fois que la propriété <c>RootConfigPath</c> change de valeur. Cette opération peut donc être lourde si les fichiers de configuration sont nombreux.
		/// </remarks>
		public string RootConfigPath
		{
			get
			{
				return _rootConfigPath;
			}
			set
			{
                // Only a real change of path drops the loaded configuration, so assigning the same
                // value keeps it and avoids a new search of the files.
                if (_rootConfigPath != value)
                {
                    lock(_configurationLock)
                    {
				        _rootConfigPath = value;

                        // The old configuration is disposed and cleared under the same lock as the
                        // lazy loader, so the next read rebuilds it from the new root path.
                        if (_currentConfiguration != null)
                        {
                            _currentConfiguration.Dispose();
                            _currentConfiguration = null;
                        }
                    }
                }
			}
		}

		#endregion

		#region IConfigurationServiceCOM Membres

		void IConfigurationServiceCOM.RegisterRoutingTable(string file)
		{
		}

		void IConfigurationServiceCOM.UnregisterRoutingTable(string file)
		{
		}

		void IConfigurationServiceCOM.UnregisterAll()
		{
		}

		/// <summary>
		/// The COM members below do nothing: registration always reports true, text getters always
		/// return an empty string and the OrDefault variants return their default value.
		/// </summary>
		bool IConfigurationServiceCOM.IsRegistered(string file)
		{
			return true;
		}

		string IConfigurationServiceCOM.GetConfigurationXml()
		{
			return string.Empty;
		}

		string IConfigurationServiceCOM.GetProperty(string configurationXPath)
		{
			return string.Empty;
		}

		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1033", Justification = "Une classe dérivée peut appeler GetProperty. L'analyse échoue simplement car le nom de la méthode sur la classe n'est pas le même que celui sur l'interface.")]
		string IConfigurationServiceCOM.GetPropertyOrDefault(string configurationXPath, string defaultValue)
		{
			return defaultValue;
		}

		void IConfigurationServiceCOM.SetProperty(string configurationXPath, string value)
		{
		}

		string IConfigurationServiceCOM.GetEvaluatedProperty(string configurationXPath)
		{
			return string.Empty;
		}

		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1033", Justification = "Une classe dérivée peut appeler GetEvaluatedProperty. L'analyse échoue simplement car le nom de la méthode sur la classe n'est pas le même que celui sur l'interface.")]
		string IConfigurationServiceCOM.GetEvaluatedPropertyOrDefault(string configurationXPath, string defaultValue)
		{
			return defaultValue;
		}

		string IConfigurationServiceCOM.RootConfigPath
		{
			get
			{
				return RootConfigPath;
			}
			set
			{
				RootConfigPath = value;
			}
		}

		string IConfigurationServiceCOM.Evaluate(string value)
		{
			return string.Empty;
		}

		#endregion

		#region IDisposable Membres

		/// <summary>
		/// Libère les ressources utilisées.
		/// </summary>
		/// <remarks>
		/// 	<note type="caution">
		///         Cela ne va ni corrompre la valeur par défaut, ni fermer ses handles.
		///     </note>
		/// </remarks>
		public void Dispose()
		{
			// The shared Default instance can be disposed this way too, but the next access to
			// CurrentConfiguration builds a fresh configuration.
			if (_currentConfiguration != null)
			{
				_currentConfiguration.Dispose();
				_currentConfiguration = null;
			}

			GC.SuppressFinalize(this);
		}

		#endregion

		/// <summary>
		///  Met à disposition les éléments monitorables du service.
		/// </summary>
		/// <param name="monitorableAttributes">Liste des attributs monitorables pour le service de configuration. La clef est le nom de l'attribut monitorable, la valeur est le type de l'attribut monitorable (seulement <see cref="int"/>, <see cref="long"/>, <see cref="string"/> et <see cref="DateTime"/> sont autorisés).
		/// </param>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Argument is validated through the base call")]
		protected override void GetMonitorableAttributes(IDictionary<string, Type> monitorableAttributes)
		{
			// The keys added here must match those registered in OnStartMonitoring, and
			// Dictionary.Add throws if a metadata key repeats a fixed key.
			base.GetMonitorableAttributes(monitorableAttributes);

			monitorableAttributes.Add(MONITORABLE_ROOT_CONFIG_PATH, typeof(string));
			monitorableAttributes.Add(MONITORABLE_CONFIG_PATH, typeof(System.Uri));
			monitorableAttributes.Add(MONITORABLE_ACTUAL_CONFIG_FILE, typeof(string));
			monitorableAttributes.Add(MONITORABLE_CONFIG_SECTIONS_COUNT, typeof(int));
			monitorableAttributes.Add(MONITORABLE_CONFIG_SECTIONS, typeof(IEnumerable<string>));

			foreach (KeyValuePair<string, object> item in this.CurrentConfiguration.ConfigurationMetadata)
			{
				// A null metadata value is declared as object, because no runtime type can be read
				// from it.
				monitorableAttributes.Add(item.Key, item.Value != null ? item.Value.GetType() : typeof(object));
			}
		}

		/// <summary>
		/// Commence la mise en surveillance de l'élément monitorable.
		/// </summary>
		/// <param name="monitorableFunc">Liste des attributs monitorables de l'élément monitorable.</param>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Argument is validated through the base call")]
		protected override void OnStartMonitoring(IDictionary<string, Func<object>> monitorableFunc)
		{
			base.OnStartMonitoring(monitorableFunc);

			// Each lambda reads its value when monitoring asks for it, so it reflects a later
			// change of RootConfigPath.
			monitorableFunc.Add(MONITORABLE_ROOT_CONFIG_PATH, () => RootConfigPath);
			monitorableFunc.Add(MONITORABLE_CONFIG_PATH, () => ConfigPath);
			monitorableFunc.Add(MONITORABLE_ACTUAL_CONFIG_FILE, () => CurrentConfiguration.Configuration.FilePath);
			monitorableFunc.Add(MONITORABLE_CONFIG_SECTIONS_COUNT, () => DeclaredSections(CurrentConfiguration.Configuration.RootSectionGroup).Count());
			monitorableFunc.Add(MONITORABLE_CONFIG_SECTIONS, () => DeclaredSections(CurrentConfiguration.Configuration.RootSectionGroup).Select(s => s.SectionInformation.SectionName).OrderBy(n => n));

			foreach (var metadata in this.CurrentConfiguration.ConfigurationMetadata)
			{
				//	Notez la capture de metadata.
				monitorableFunc.Add(metadata.Key, () => metadata.Value);
			}
		}

		/// <summary>
		/// The walk is depth-first, yielding the declared sections of a group before those of its
		/// subgroups; sections inherited without a declaration are skipped.
		/// </summary>
		private IEnumerable<ConfigurationSection> DeclaredSections(ConfigurationSectionGroup sectionGroup)
		{
			foreach(ConfigurationSection section in sectionGroup.Sections.OfType<ConfigurationSection>().Where(s => s.SectionInformation.IsDeclared))
			{
				yield return section;
			}

			foreach(ConfigurationSectionGroup subGroup in sectionGroup.SectionGroups)
			{
				foreach(ConfigurationSection section in DeclaredSections(subGroup))
				{
					yield return section;
				}
			}
		}

		private T InternalGetSection<T>(string sectionName, T defaultValue) where T : ConfigurationSection
		{
			// A missing section or one of another type gives null through the as cast, and either
			// case falls back to defaultValue.
			T value = CurrentConfiguration.Configuration.GetSection(sectionName) as T;
			if(value == null)
			{
				value = defaultValue;
			}
			return value;
		}
	}
}
