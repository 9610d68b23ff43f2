using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;

namespace Ixriren.Framework
{
	/// <summary>
	/// Utilitaire pour l'intagration des enums matériel.
	/// </summary>
	public static class EnumHelper
	{
		internal const string ResFileExtension = ".resources";

		/// <summary>
		/// Retourne le nom d'affichage pour une valeur d'énuméré.
		/// </summary>
		/// <param name="enumValue">Valeur de l'enuméré concerné.</param>
		/// <returns>Le nom d'affichage correspondant.</returns>
		/// <exception cref="CbpException">
		///		Ressource non trouvée ou nom de type corrompu dans la ressource (le nom fourni à la création de la ressource
		///		ne correpond pas au nom Type résolu lors de l'appel).
		/// </exception>
		public static EnumNameValue<TEnum> ToNameValue<TEnum>(TEnum enumValue)
			where TEnum : struct
		{
			// Looks in the satellite assembly for the current UI culture first, falling back to
			// its parent culture and then to the assembly that declares TEnum.
			Assembly assembly = GetCultureAssembly(typeof(TEnum).Assembly);
			// Only embedded .resources streams are scanned, so resx-compiled resources under any
			// name qualify and the first matching key wins across all of them.
			foreach (string resName in assembly.GetManifestResourceNames().Where(n => n.EndsWith(ResFileExtension, StringComparison.OrdinalIgnoreCase)))
			{
				ResourceReader resReader = new ResourceReader(assembly.GetManifestResourceStream(resName));
				foreach (DictionaryEntry nodeItem in resReader)
				{
					// The key is the full type name plus the field name, upper-cased with dots
					// turned into underscores, e.g. Ixriren.Kind.Fast gives IXRIREN_KIND_FAST. A
					// value with no named field gives a null name, so the key ends in an
					// underscore.
					if (nodeItem.Key.Equals(string.Format(CultureInfo.InvariantCulture, "{0}_{1}", typeof(TEnum).ToString(), Enum.GetName(typeof(TEnum), enumValue)).ToUpper(CultureInfo.InvariantCulture).Replace('.', '_')))
					{
						return new EnumNameValue<TEnum>
						{
							Name = Convert.ToString(nodeItem.Value, CultureInfo.CurrentCulture),
							Value = enumValue
						};
					}
				}
			}
			// Reached when no stream in the chosen assembly holds the key; a key that exists only
			// in the neutral assembly is not found once a satellite assembly has been loaded.
			throw new CbpException(CbpExceptionID.EX_ENUM_RESOURCE_NOT_FOUND, "ToNameValue<T>", enumValue);
		}

		/// <summary>
		/// Retourne le nom d'affichage pour une valeur d'énuméré.
		/// </summary>
		/// <param name="enumValue">Valeur de l'énuméré concerné.</param>
		/// <param name="manager">Le manager de ressource à utiliser.</param>
		/// <returns>Le nom d'affichage correspondant.</returns>
		/// <exception cref="CbpException">
		///		Ressource non trouvée ou nom de type corrompu dans la ressource (le nom fourni à la création de la ressource
		///		ne correpond pas au nom Type résolu lors de l'appel).
		/// </exception>
		public static EnumNameValue<TEnum> ToNameValue<TEnum>(TEnum enumValue, ResourceManager manager)
			where TEnum : struct
		{
			Check.ArgumentNotNull(manager, "manager");
			EnumNameValue<TEnum> retval = new EnumNameValue<TEnum>();
			// Same key rule as the assembly scan above. GetString returns null when the key is
			// missing instead of throwing, so Name can be null here.
			retval.Name = manager.GetString(string.Format(CultureInfo.InvariantCulture, "{0}_{1}", typeof(TEnum).ToString(),
				Enum.GetName(typeof(TEnum), enumValue)).ToUpper(CultureInfo.InvariantCulture).Replace('.', '_'));
			retval.Value = enumValue;
			return retval;
		}

		/// <summary>
		/// Retourne un tableau des noms d'affichage pour tous les champs d'un énuméré.
		/// </summary>
		/// <returns>Un tableau composé du nom d'affichage et de la valeur de chaque champ de l'énuméré.</returns>
		/// <exception cref="CbpException">
		///		Ressource non trouvée ou nom de type corrompu dans la ressource (le nom fourni à la création de la ressource
		///		ne correpond pas au nom Type résolu lors de l'appel).
		/// </exception>
		public static EnumNameValue<TEnum>[] ToNameValues<TEnum>()
			where TEnum : struct
		{
			// Every field is looked up separately, so one missing resource makes the whole call
			// throw. Values that share a number appear once per name Enum.GetValues yields.
			return Enum.GetValues(typeof(TEnum)).Cast<TEnum>().Select(value => ToNameValue(value)).ToArray();
		}

		/// <summary>
		/// Retourne un tableau des noms d'affichage pour tous les champs d'un énuméré.
		/// </summary>
		/// <param name="manager">Le manager de ressource à utiliser.</param>
		/// <returns>Un tableau composé du nom d'affichage et de la valeur de chaque champ de l'énuméré.</returns>
		/// <exception cref="CbpException">
		///		Ressource non trouvée ou nom de type corrompu dans la ressource (le nom fourni à la création de la ressource
		///		ne correpond pas au nom Type résolu lors de l'appel).
		/// </exception>
		public static EnumNameValue<TEnum>[] ToNameValues<TEnum>(ResourceManager manager)
			where TEnum : struct
		{
			return Enum.GetValues(typeof(TEnum)).Cast<TEnum>().Select(value => ToNameValue(value, manager)).ToArray();
		}

		/// <summary>
		/// Retourne l'ensemble des informations <see cref="FieldInfo"/> d'un énuméré.
		/// </summary>
		/// <typeparam name="TEnum">Type d'énuméré concerné.</typeparam>
		/// <returns>Ensemble des informations de chaque champ de l'énuméré.</returns>
		[SuppressMessage("Microsoft.Design", "CA1004:GenericMethodsShouldProvideTypeParameter",
			Justification = "Par commodité d'écriture")]
		public static IEnumerable<FieldInfo> GetFields<TEnum>()
			where TEnum : struct
		{
			return GetFields(typeof(TEnum));
		}

		/// <summary>
		/// Retourne l'ensemble des informations <see cref="FieldInfo"/> d'un énuméré.
		/// </summary>
		/// <param name="enumType">Type d'énuméré concerné.</param>
		/// <returns>Ensemble des informations de chaque champ de l'énuméré.</returns>
		public static IEnumerable<FieldInfo> GetFields(Type enumType)
		{
			Check.ArgumentNotNull(enumType, "enumType");
			// Only public static fields are returned, which for an enum are exactly its named
			// members; value__ is an instance field and is left out.
			return enumType.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.GetField);
		}

		/// <summary>
		/// Retourne l'information <see cref="FieldInfo"/> d'une valeur d'un énuméré.
		/// </summary>
		/// <param name="enumValue">Valeur de l'énuméré.</param>
		/// <returns>Les information du champ correspondant.</returns>
		public static FieldInfo GetField(Enum enumValue)
		{
			Check.ArgumentNotNull(enumValue, "enumValue");
			Type enumType = enumValue.GetType();
			// A value with no named field (for example a combination of flags) gives a null name,
			// and GetField then throws ArgumentNullException.
			return enumType.GetField(Enum.GetName(enumType, enumValue), BindingFlags.Static | BindingFlags.Public | BindingFlags.GetField);
		}

		private static Assembly GetCultureAssembly(Assembly typeAssembly)
		{
			try
			{
				// GetSatelliteAssembly throws FileNotFoundException when no satellite exists for
				// that culture.
				return typeAssembly.GetSatelliteAssembly(CultureInfo.CurrentUICulture);
			}
			catch (FileNotFoundException)
			{
				try
				{
					// The invariant culture is its own parent, so this test does not stop the
					// fallback at the invariant culture.
					if (CultureInfo.CurrentUICulture.Parent != null)
						return typeAssembly.GetSatelliteAssembly(CultureInfo.CurrentUICulture.Parent);
					else
						return typeAssembly;
				}
				catch (FileNotFoundException)
				{
					return typeAssembly;
				}
			}
		}
	}
}
