namespace Ixriren.Framework.Configuration
{
	using System;
	using System.Configuration;

	/// <summary>
	/// Classe ConfigurationExtension.
	/// </summary>
	public static class ConfigurationExtension
	{
		/// <summary>
		/// Récupère la section de configuration spécifié du type spécifié
		/// </summary>
		/// <typeparam name="T">Type de la section souhaitée</typeparam>
		/// <param name="configuration">Configuration à partir de laquelle les sections sont récupérées</param>
		/// <param name="sectionName">Nom de la section de configuration</param>
		/// <returns>Section de configuration du type spécifié</returns>
		public static T GetSection<T>(this System.Configuration.Configuration configuration, string sectionName) where T : ConfigurationSection
		{
			// A null configuration throws through Check.ThrowNull. A missing section, or one of
			// another type, returns null instead.
			Check.CheckIsNotNull(configuration, () =>
					{
						Check.ThrowNull("configuration");
					});

			var section = configuration.GetSection(sectionName);
			// The "as" cast turns a section of the wrong type into null rather than throwing.
			return section as T;
		}
	}
}
