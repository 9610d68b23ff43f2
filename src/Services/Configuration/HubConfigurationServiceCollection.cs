using Ixriren.Framework.Configuration;

namespace Ixriren.Framework.Services.Configuration
{
	/// <summary>
	/// Liste des services chargūs et les paramètres permettant leur chargement.
	/// </summary>
	public class HubConfigurationServiceCollection : ConfigurationElementCollection<HubConfigurationServiceElement>
	{
	}
}
