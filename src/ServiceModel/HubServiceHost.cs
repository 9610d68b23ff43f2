using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Description;
using Ixriren.Framework.Services;
using Ixriren.Framework.Services.Configurator;

namespace Ixriren.Framework.ServiceModel
{
    /// <summary>
    /// Hôte de service avec un <see cref="IHub"/>
    /// </summary>
    public class HubServiceHost : HubServiceHost<WcfHostConfigurator>
    {
        /// <summary>
        /// Initializes a new instance of HubServiceHost.
        /// </summary>
        /// <param name="serviceType">Service type.</param>
        /// <param name="baseAddresses">Base addreses.</param>
        public HubServiceHost(Type serviceType, Uri[] baseAddresses)
            : base(serviceType, baseAddresses)
        {
        }
    }

    /// <summary>
    /// Représente un hôte destiné aux services WCF. Cette classe est statique et mono.
    /// </summary>
    // Certaines classes du Framework ont besoin de connaître le Hub courant pour les opérations le consommant (events handlers, contextes, intercepteurs, etc.).
    // Comme les WCF créés dans l'environnement cible gèrent simplement leur cycle de vie par endpoints configurables via web.config, cet hôte suppose l'existence d'un seul hub par processus. De ce fait, il est indispensable que les ressources consommées par ce hub respectent également ce fonctionnement mono-hub par machine.
    public class HubServiceHost<T> : ServiceHost, IHubServiceHost where T : IHubConfigurator, new()
    {

        #region Constantes

        private const string DEFAULT_HUB_NAME = "Ixriren.Framework.ServiceModel";
        #endregion

        #region Variables Statiques.

        /// <summary>
        /// Static per closed generic type, so each configurator T has its own hub.
        /// </summary>
        private static IHub s_serviceHostHub;
        private static object s_lock = new object();
        #endregion

        /// <summary>
        /// Initialise une nouvelle instance de la classe <see cref="HubServiceHost"/>
        /// </summary>
        /// <param name="serviceType">Type du service à hôter.</param>
        /// <param name="baseAddresses">Tableau contenant les adresses de base du service.</param>
        public HubServiceHost(Type serviceType, Uri[] baseAddresses)
            : base(serviceType, baseAddresses) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="HubServiceHost"/> class.
        /// </summary>
        /// <param name="singletonInstance">The singleton instance.</param>
        /// <param name="baseAddresses">The base addresses.</param>
        public HubServiceHost(object singletonInstance, params Uri[] baseAddresses)
            : base(singletonInstance, baseAddresses) { }

        #region Propriétés

        /// <summary>
        /// Obtient le hub courant.
        /// </summary>
        public IHub CurrentHub { get; protected set; }

        #endregion

        #region IHubServiceHost

        ///<inheritdoc/>
        protected override void OnOpen(TimeSpan timeout)
        {
            //On initialise le Hub courant
            CreateHub();
            base.OnOpen(timeout);
        }

        /// <summary>
        /// Adds the service class's behavior attributes (e.g. those of <see cref="CbpWcfService"/>)
        /// missing from the description: Mono's WCF leaves them out, Windows' already has them.
        /// </summary>
        protected override void OnOpening()
        {
            foreach (var behavior in Description.ServiceType.GetCustomAttributes(true).OfType<IServiceBehavior>().Where(b => !Description.Behaviors.Contains(b.GetType())))
                Description.Behaviors.Add(behavior);
            base.OnOpening();
        }

        ///<inheritdoc/>
        protected override void OnClosed()
        {
            base.OnClosed();
        }

        #endregion

        /// <summary>
        /// Hub courant du <see cref="HubServiceHost"/>.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1000:DoNotDeclareStaticMembersOnGenericTypes")]
        public static IHub CurrentServiceHostHub
        {
            get
            {
                // Double-checked lock: concurrent host openings create only one hub.
                if (s_serviceHostHub == null)
                {
                    lock (s_lock)
                    {
                        if (s_serviceHostHub == null)
                        {
                            s_serviceHostHub = HubConfigurator.CreateHub(DEFAULT_HUB_NAME, new T());
                        }
                    }
                }

                return s_serviceHostHub;
            }
        }

        #region Méthodes

        /// <summary>
        /// Crée un <see cref="IHub"/>.
        /// </summary>
        protected virtual void CreateHub()
        {
            CurrentHub = CurrentServiceHostHub;
        }
        
        #endregion

    }
}
