using System;

namespace Ixriren.Framework.Services
{
	/// <summary>
	/// Décore une classe pour définir son mode de diffusion comme singleton ou instance.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
	public sealed class ServiceHostingAttribute : Attribute
	{
		/// <summary>
		/// Initialise une nouvelle instance de la classe
		/// </summary>
		public ServiceHostingAttribute(ServiceHostingMode hostingMode)
		{
			// Any enum value, even one not defined, is stored without validation.
			HostingMode = hostingMode;
		}

		/// <summary>
		/// Mode de diffusion du service pour le singleton.
		/// </summary>
		public ServiceHostingMode HostingMode { get; private set; }
	}
}
