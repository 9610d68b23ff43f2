namespace Ixriren.Framework.Services
{
    using System.Diagnostics.CodeAnalysis;

    using Ixriren.Framework.Services.Configurator;

    /// <summary>
    /// Créateur de configurateur de hubs.
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Configurator")]
    public static class HubConfigurator
    {
        /// <summary>
        /// Crée un hub et applique la configuration précisée dans le hubConfigurator afin de le customiser.
        /// </summary>
        /// <param name="hubName">Nom du hub.</param>
        /// <param name="hubConfigurator">Configurateur pour le hub (peut être null si pas de configuration).</param>
        /// <returns>Instance du hub.</returns>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Configurator")]
        public static IHub CreateHub(string hubName, IHubConfigurator hubConfigurator)
        {
            // The hub is created before any configuration is applied, so the configurator always
            // receives a constructed instance.
            IHub hub = HubFactory.CreateInstance(hubName);

            // A null configurator is allowed and returns the hub as HubFactory created it.
            if (hubConfigurator != null)
            {
                hubConfigurator.Configure(hub);
            }

            return hub;
        }

        /// <summary>
        /// Crée un hub en applicant `this` comme configurateur.
        /// </summary>
        /// <param name="hubConfigurator">Configurateur du hub à créer.</param>
        /// <param name="hubName">Nom du hub.</param>
        /// <returns>Instance du hub.</returns>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Configurator")]
        public static IHub CreateHub(this IHubConfigurator hubConfigurator, string hubName)
        {
            // Extension form that only swaps the argument order, so a configurator can be written
            // first in a fluent call.
            return CreateHub(hubName, hubConfigurator);
        }

        /// <summary>
        /// Retourne une instance de <see cref="AutomaticDiscoveryConfigurator"/>.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Configurator")]
        public static IHubConfigurator AutomaticDiscoveryConfigurator
        {
            get
            {
                // Each read builds a new configurator, so no state is shared between hubs
                // configured from this property.
                return new AutomaticDiscoveryConfigurator();
            }
        }

        /// <summary>
        /// Retourne une instance de <see cref="WcfHostConfigurator"/>.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Configurator")]
        public static IHubConfigurator WcfHostConfigurator
        {
            get
            {
                // Also a new instance per read, like AutomaticDiscoveryConfigurator.
                return new WcfHostConfigurator();
            }
        }
    }
}
