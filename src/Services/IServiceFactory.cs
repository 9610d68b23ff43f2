using System;

namespace Ixriren.Framework.Services
{
    /// <summary>
    /// Fabrique d'un service.
    /// </summary>
    public interface IServiceFactory : IFactory
    {
        /// <summary>
        /// Crée une instance du service pour le hub donné.
        /// </summary>
        object CreateInstance(IHub hub, Type serviceType);

        [Obsolete("Utiliser CreateInstance(IHub, string)")]
        object CreateInstance(string serviceType);

        [Obsolete("Utiliser CreateInstance(IHub, string)")]
        object CreateInstance(Type serviceType);
    }

    /// <summary>
    /// Fabrique typée d'un service.
    /// </summary>
    /// <typeparam name="T">Type du service.</typeparam>
    public interface IServiceFactory<T> : IServiceFactory
    {
        T CreateInstance();

        T CreateInstance(IHub hub);
    }
}
