namespace Ixriren.Framework
{
	/// <summary>
	/// Classe utilitaire permettant de stocker une paire d'un nom (retourné par l'emplacement de resources) et
	/// d'une valeur (le champ de l'énuméré correspondant).
	/// </summary>
	public class EnumNameValue<T>
	{
		#region Constructeur

		/// <summary>
		/// Initialise une nouvelle instance de la classe <see cref="EnumNameValue&lt;T&gt;"/>.
		/// </summary>
		internal EnumNameValue()
		{
		}

		#endregion

		#region Propriétés publiques

		/// <summary>
		/// Obtient le nom (valeur issue de la resources) d'un champ de l'énuméré.
		/// </summary>
		public string Name
		{
			// Set only from inside this assembly, so callers cannot build pairs that do not come
			// from a resource lookup.
			get;
			internal set;
		}

		/// <summary>
		/// Obtient le champ de l'énuméré correspondant.
		/// </summary>
		public T Value
		{
			get;
			internal set;
		}

		#endregion

		#region Méthodes publiques

		/// <see cref="object.ToString"/>
		/// <remarks>Retourne la property <see cref="Name"/>.</remarks>
		public override string ToString()
		{
			// Can be null when the ResourceManager lookup found no entry.
			return Name;
		}

		#endregion
	}
}
