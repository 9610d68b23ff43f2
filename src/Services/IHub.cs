using System;
using System.Collections.Generic;

namespace Ixriren.Framework.Services
{
    /// <summary>
    /// Hub de services : enregistre, crée, démarre et arrête les services applicatifs.
    /// </summary>
    public interface IHub : IApplicationServiceHost, IHubAdmin, IBasicApplicationService
    {
        /// <summary>
        /// Nom du hub.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Fournisseur des descriptions de services lues au démarrage du hub.
        /// </summary>
        IServiceDescriptionProvider DescriptionsProvider { get; set; }

        /// <summary>
        /// Localisateur interrogé pour les services qui n'ont pas de description.
        /// </summary>
        IServiceLocator ServiceLocator { get; set; }

        /// <summary>
        /// Levé quand le hub a fini de démarrer.
        /// </summary>
        event EventHandler<EventArgs> HubStarted;

        bool ServiceExists<T>();

        bool ServiceExists(string serviceName);

        bool ServiceExists(Type interfaceType);

        void RegisterService<TInterface, TFactory>() where TFactory : IServiceFactory, new();

        void RegisterService<TFactory>(string serviceName) where TFactory : IServiceFactory, new();

        void RegisterService(Type interfaceType, Type factoryType);

        void RegisterService(Type factoryType, string serviceName);

        void RegisterService(IApplicationServiceDescription serviceDescription);

        void RegisterService<TInterface>(TInterface instance);

        void RegisterService<TInterface>(TInterface instance, string serviceName);

        void RegisterService<TInterface>(Func<TInterface> factory);

        void RegisterService<TInterface>(Func<TInterface> factory, ServiceHostingMode hostingMode);

        void RegisterService<TInterface>(string serviceName, Func<TInterface> factory, ServiceHostingMode hostingMode);

        void RegisterService(Type interfaceType, object instance);

        [Obsolete("Utiliser la méthode RegisterServiceFactory")]
        void RegisterService(IServiceFactory factory, string serviceName);

        void RegisterServiceFactory(IServiceFactory factory, string serviceName);

        void RegisterService(object instance, string serviceName);

        void UnregisterService(Type interfaceType);

        void UnregisterService<T>();

        void UnregisterService(string serviceName);

        void StartService(string serviceName);

        void StartService<T>();

        void StopService(string serviceName);

        void StopService<T>();

        /// <summary>
        /// Services dont la fabrique déclare le sous-contrat <typeparamref name="TSubContract"/>.
        /// </summary>
        IEnumerable<TSubContract> GetServicesAs<TSubContract>();

        /// <summary>
        /// Positionne le chemin d'accès aux fichiers de configuration des services (arrête le hub).
        /// </summary>
        void SetConfigurationPath(string rootConfigPath);
    }
}
