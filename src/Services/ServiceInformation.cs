using System.Collections.Generic;
using System.Diagnostics;
using System;
using Ixriren.Framework.Common.Helpers;

namespace Ixriren.Framework.Services
{
	/// <summary>
	/// Conteneur d'informations sérialisable sur un service
	/// </summary>
	[DebuggerDisplay("Loaded={Loaded}, HostingMode={HostingMode}, RegisterAs={RegisterAs}")]
	public class ServiceInformation
	{
		/// <summary>
		/// Clé sous laquelle le service est enregistré
		/// </summary>
		public string RegisterAs { get; set; }

		/// <summary>
		/// Chaîne de caractère identifiant les types qui implémentent les interfaces de services
		/// </summary>
		public string ImplementationType { get; set; }

		/// <summary>
		/// Service instancié ou non
		/// </summary>
		public bool Loaded { get; set;  }

		/// <summary>
		/// Instance au sein du hub
		/// </summary>
		public Object Instance { get; set; }

		/// <summary>
		/// Description du service contenue dans un attribut
		/// </summary>
		public string Description { get; set; }

		/// <summary>
		/// Liste des services requis par le service décrit
		/// </summary>
		public string Dependencies { get; set; }

		/// <summary>
		/// Identifie si le service est un singleton ou s'il est instancié
		/// </summary>
		public ServiceHostingMode HostingMode { get; set; }

		/// <summary>
		/// Sous-contrats pris en charge par le service primaire
		/// </summary>
		public IEnumerable<string> Subcontracts { get; set; }
	}

	/// <summary>
	/// <see cref="ServiceInformation"/> comparison utility class.
	/// </summary>
	public class ServiceInformationComparer : IEqualityComparer<ServiceInformation>
	{
		/// <summary>
		/// <see cref="IEqualityComparer{T}.Equals"/>
		/// </summary>
		public bool Equals(ServiceInformation x, ServiceInformation y)
		{
			// Two nulls are equal; one null and one not are unequal, before RegisterAs is ever
			// read.
			if (x == null && y == null)
				return true;

			if (x == null || y == null)
				return false;

			// Identity is RegisterAs alone and is case-sensitive; a non-null item with a null
			// RegisterAs throws NullReferenceException here.
			return x.RegisterAs.Equals(y.RegisterAs);
		}

		/// <summary>
		/// <see cref="IEqualityComparer{T}.GetHashCode"/>
		/// </summary>
		public int GetHashCode(ServiceInformation obj)
		{
			// Unlike Equals, null is rejected here, so sets built with this comparer cannot hold a
			// null item.
			if (obj == null)
				throw new ArgumentNullException("obj");

			return obj.RegisterAs.GetHashCode();
		}
	}
}
