using System;

namespace Ixriren.Framework.Services
{
    /// <summary>
    /// Hôte de services applicatifs : donne accès aux services par leur contrat ou par leur nom.
    /// </summary>
    public interface IApplicationServiceHost : IServiceProvider
    {
        /// <summary>
        /// Retourne le service enregistré sous le nom complet de <typeparamref name="T"/>.
        /// </summary>
        T GetService<T>();

        /// <summary>
        /// Retourne le service enregistré sous le nom donné.
        /// </summary>
        object GetService(string serviceName);
    }
}
