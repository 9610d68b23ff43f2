using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Ixriren.Framework.Services.Configurator;

namespace Ixriren.Framework.Services
{
    /// <summary>
    /// Provide some functionalities to manage <see cref="IHub"/>
    /// </summary>
    public static class HubFactory
    {
        /// <summary>
        /// Weak references let hubs be collected once callers drop them; dead entries are filtered
        /// on read but stay in the list until RemoveHub.
        /// </summary>
        private static IList<WeakReference<IHub>> _hubs = new List<WeakReference<IHub>>();

        /// <summary>
        /// Gets all the <see cref="IHub"/> alive.
        /// </summary>
        public static IEnumerable<IHub> Hubs
        {
            get
            {
                // Snapshot taken under the lock so callers enumerate a copy, not the shared list.
                lock (((ICollection)_hubs).SyncRoot)
                {
                    return (from x in _hubs
                            where x.IsAlive
                            select x.Target).ToArray();
                }
            }
        }

        /// <summary>
        /// Gets default description provider
        /// </summary>
        public static IServiceDescriptionProvider DefaultDescriptionProvider
        {
            get { return new ConfigurationServiceDescriptionProvider(); }
        }

        /// <summary>
        /// Create a hub an set it as default using the specified hub name.
        /// Configuration Directory and <see cref="IServiceDescriptionProvider"/> are provided by default.
        /// </summary>
        /// <remarks>
        /// A hub can not be recreate if its name is already used by of an existing and alive <see cref="IHub"/>.
        /// Configuration directory is the same as the entry point assembly path directory.
        /// </remarks>
        /// <param name="name">Name of the hub. Can not be null.</param>
        /// <returns>New instance of <see cref="IHub"/>.</returns>
        public static IHub CreateInstance(string name)
        {
            return CreateInstance(name, DefaultDescriptionProvider);
        }

        /// <summary>
        /// Create a hub an set it as default using the specified hub name and provider of service description.
        /// Configuration directory is provided by default.
        /// </summary>
        /// <remarks>
        /// A hub can not be recreate if its name is already used by of an existing and alive <see cref="IHub"/>.
        /// </remarks>
        /// <param name="name">Name of the hub. Can not be null.</param>
        /// <param name="configurationDirectory">Directory of location of hub configuration file: Configuration is located within the directory or within a sub direcotry named "_Configurations".
        ///                                      If location is null or empty, configuration directory will be the same as the entry point assembly path directory.</param>
        /// <returns>New instance of <see cref="IHub"/>.</returns>
        public static IHub CreateInstance(string name, string configurationDirectory)
        {
            return CreateInstance(name, configurationDirectory, DefaultDescriptionProvider);
        }

        /// <summary>
        /// Create a hub an set it as default using the specified hub name and provider of service description.
        /// Configuration Directory is provided by default.
        /// </summary>
        /// <remarks>
        /// A hub can not be recreate if its name is already used by of an existing and alive <see cref="IHub"/>.
        /// </remarks>
        /// <param name="name">Name of the hub. Can not be null.</param>
        /// <param name="descriptionProvider">Description provider of all services of the hub. Can not be null.</param>
        /// <returns>New instance of <see cref="IHub"/>.</returns>
        public static IHub CreateInstance(string name, IServiceDescriptionProvider descriptionProvider)
        {
            return CreateInstance(name, null, descriptionProvider);
        }

        /// <summary>
        /// Create a hub an set it as default using the specified hub name and provider of service description.
        /// </summary>
        /// <remarks>
        /// A hub can not be recreate if its name is already used by of an existing and alive <see cref="IHub"/>.
        /// </remarks>
        /// <param name="name">Name of the hub. Can not be null.</param>
        /// <param name="configurationDirectory">Directory of location of hub configuration file: Configuration is located within the directory or within a sub direcotry named "_Configurations".
        ///                                      If location is null or empty, configuration directory will be the same as the entry point assembly path directory.</param>
        /// <param name="descriptionProvider">Description provider of all services of the hub. Can not be null.</param>
        /// <returns>New instance of <see cref="IHub"/>.</returns>
        public static IHub CreateInstance(string name, string configurationDirectory, IServiceDescriptionProvider descriptionProvider)
        {
            // The null check names "provider", not the parameter name.
            Check.ArgumentNotNull(descriptionProvider, "provider");

            // A null or empty name becomes a fresh GUID, so unnamed hubs never clash. Named
            // duplicates are not rejected here; they surface later as errors in GetHub, Exists and
            // RemoveHub.
            if (string.IsNullOrEmpty(name))
            {
                name = Guid.NewGuid().ToString();
            }

            var newHub = new Hub(name, configurationDirectory, descriptionProvider);

            lock (((ICollection)_hubs).SyncRoot)
            {
                // Only a weak reference is kept, so the caller must hold the hub to keep it alive.
                _hubs.Add(new WeakReference<IHub>(newHub));
            }

            return newHub;
        }

        /// <summary>
        /// Create and start an hub identified by a name from a configuration file.
        /// </summary>
        /// <remarks>
        /// Configuration directory is the same as the entry point assembly path directory and component description provider is <see cref="ConfigurationServiceDescriptionProvider"/>.
        /// </remarks>
        /// <param name="hubName">The name of the hub to return. Can not be null nor empty string.</param>
        /// <returns>An instance of <see cref="IHub"/>.</returns>
        public static IHub GetHub(string hubName)
        {
            try
            {
                // Returns null when no live hub has that name; throws if more than one does.
                return Hubs.SingleOrDefault(x => x.Name == hubName);
            }
            catch (InvalidOperationException exception)
            {
                throw HubManagerException.Create_HubNameIsNotUnique(hubName, exception);
            }
        }

        /// <summary>
        /// Disable and remove a started hub from the factory.
        /// </summary>
        /// <remarks>
        /// If the hub is well started it will be stopped first.
        /// After having been removed, hub instance is disposed and object will be released by the GC.
        /// </remarks>
        /// <param name="hubName">The hub name to remove. Can not be null nor empty string.</param>
        public static void RemoveHub(string hubName)
        {
            lock (((ICollection)_hubs).SyncRoot)
            {
                WeakReference<IHub> hubWithName;

                try
                {
                    // Using two step operations in order to avoid multithread issue about various iteration on the collection of the weakReferences 
                    // during the Where then SingleOrDefault method ExtensionsCollection.
                    hubWithName = (from hwr in _hubs where hwr.IsAlive && hwr.Target.Name == hubName select hwr).SingleOrDefault();
                }
                catch (InvalidOperationException exception)
                {
                    throw HubManagerException.Create_HubNameIsNotUnique(hubName, exception);
                }

                // When no hub matches, hubWithName is null and Remove simply returns false. The
                // hub itself is only dropped from the list here.
                _hubs.Remove(hubWithName);
            }
        }

        /// <summary>
        /// Checks if hub specified by its name already exists into the hub factory.
        /// </summary>
        /// <param name="hubName">The hub name to check. Should not be null or empty.</param>
        /// <returns>True if an hub exists with this name otherwise false.</returns>
        public static bool Exists(string hubName)
        {
            // Works on a snapshot, so the answer may be out of date as soon as it returns.
            IEnumerable<IHub> locals = Hubs;

            try
            {
                // Duplicate names raise the non-unique error rather than returning true.
                return locals.SingleOrDefault((svc) => svc.Name == hubName) != null;
            }
            catch (InvalidOperationException exception)
            {
                throw HubManagerException.Create_HubNameIsNotUnique(hubName, exception);
            }
        }
    }
}
