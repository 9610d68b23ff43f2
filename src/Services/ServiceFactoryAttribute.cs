using System;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;

namespace Ixriren.Framework.Services
{
	/// <summary>
	/// Décore une classe pour la définir comme factory de service
	/// </summary>
	[SuppressMessage("Microsoft.Design", "CA1019:DefineAccessorsForAttributeArguments", Justification = "Properties should not return arrays")]
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
	public sealed class ServiceFactoryAttribute : Attribute
	{
		/// <summary>
		/// Initialise une nouvelle instance Ixriren.Framework.Services.ServiceFactoryAttribute.
		/// </summary>
		/// <param name="serviceInterfaceType">Type de service géré par la factory</param>
		public ServiceFactoryAttribute(Type serviceInterfaceType)
			: this(serviceInterfaceType, new Type[0])
		{
		}

		/// <summary>
		/// Initialise une nouvelle instance de la classe Ixriren.Framework.Services.ServiceFactoryAttribute
		/// prenant en charge des sous-contrats du service.
		/// </summary>
		/// <param name="serviceInterfaceType">Type de service géré par la factory</param>
		/// <param name="subcontracts">Sous-contrats pris en charge par le service primaire</param>
		public ServiceFactoryAttribute(Type serviceInterfaceType, params Type[] subcontracts)
			: this(serviceInterfaceType, false, subcontracts)
		{ }

		/// <summary>
		/// Initialise une nouvelle instance de la classe Ixriren.Framework.Services.ServiceFactoryAttribute
		/// pouvant spécifier une instance est à démarrer automatiquement.
		/// </summary>
		/// <param name="serviceInterfaceType">Type de service géré par la factory</param>
		/// <param name="autoStart">Indique si une instance est à démarrer automatiquement</param>
		public ServiceFactoryAttribute(Type serviceInterfaceType, bool autoStart)
			: this(serviceInterfaceType, autoStart, new Type[0])
		{ }

		/// <summary>
		/// Initialise une nouvelle instance de la classe Ixriren.Framework.Services.ServiceFactoryAttribute
		/// pouvant spécifier une instance est à démarrer automatiquement et prenant en charge des sous-contrats du service.
		/// </summary>
		/// <param name="serviceInterfaceType">Type de service géré par la factory</param>
		/// <param name="autoStart">Indique si une instance est à démarrer automatiquement</param>
		/// <param name="subcontracts">Sous-contrats pris en charge par le service primaire</param>
		public ServiceFactoryAttribute(Type serviceInterfaceType, bool autoStart, params Type[] subcontracts)
		{
			// Both checks run before any assignment, so a failed construction never leaves a
			// half-built attribute.
			if (serviceInterfaceType == null)
				throw new ArgumentNullException("serviceInterfaceType");

			// Passing a null array explicitly to the params overload lands here; an omitted list
			// arrives as an empty array instead.
			if (subcontracts == null)
				throw new ArgumentNullException("subcontracts");

			ServiceInterfaceType = serviceInterfaceType;
			// Wraps the caller's array without copying, so the collection is read-only to users of
			// the attribute.
			_subcontracts = new ReadOnlyCollection<Type>(subcontracts);
			AutoStart = autoStart;
		}

		/// <summary>
		/// Type de service géré par la factory
		/// </summary>
		public Type ServiceInterfaceType { get; private set; }

		private ReadOnlyCollection<Type> _subcontracts;
		/// <summary>
		/// Sous-contrats pris en charge par le service primaire
		/// </summary>
		/// <remarks>
		/// Les sous-contrats sont accessibles via l'interface principale du service. Lors de la récupération
		/// ou de la création d'un service [contract 1], le hub vérifie dans le même temps si ce même service
		/// n'implémente pas d'autres interfaces ([subcontract 0], [subcontract 1], etc.)
		/// </remarks>
		public ReadOnlyCollection<Type> Subcontracts
		{
			get { return _subcontracts; }
		}

		/// <summary>
		/// Indique si une instance est à démarrer automatiquement.
		/// </summary>
		public bool AutoStart { get; private set; }
	}
}
