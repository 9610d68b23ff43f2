/*
 * Combines the health of several remote hubs into one feature health. AggregateRemoteHubMonitoring
 * reads a configuration section once, lazily and under a lock, to get the hub locations and the
 * protocol. Each read of Health builds a RemoteHubMonitoring for every location, collects their
 * healths and hands them to AggregateFeatureHealth. AggregateFeatureHealth derives a status and a
 * comment from those healths and the chosen AggregationType. If the section is missing, there are
 * no locations, and the result is a Warning.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixriren.Framework.Services.Configuration;
using System.Configuration;
using Ixriren.Framework.Configuration;


namespace Ixriren.Framework.Services.Monitoring
{
    public class AggregateFeatureHealth : FeatureHealth
    {
        public AggregateFeatureHealth(string name, IEnumerable<IFeatureHealth> subFeaturesHealth)
            : this(name, subFeaturesHealth, AggregationType.FailOnAny) { }

        /// <summary>
        /// GetComment calls GetStatus again, so the sub-features are enumerated several times
        /// during construction; Health passes an array for this reason.
        /// </summary>
        public AggregateFeatureHealth(string name, IEnumerable<IFeatureHealth> subFeaturesHealth, AggregationType aggregationType)
            : base(name, GetComment(subFeaturesHealth, aggregationType), GetStatus(subFeaturesHealth, aggregationType), subFeaturesHealth)
        { }

        /// <summary>
        /// Picks the message for the status derived from the sub-features, so the comment always
        /// agrees with the status that the base constructor receives.
        /// </summary>
        private static string GetComment(IEnumerable<IFeatureHealth> subFeaturesHealth, AggregationType aggregationType)
        {
            FeatureHealthStatus status = GetStatus(subFeaturesHealth, aggregationType);

            switch (status)
            {
                case FeatureHealthStatus.Success:
                    return String.Empty;
                case FeatureHealthStatus.Warning:
                    // An empty list is the only Warning case that is not caused by a sub-feature's
                    // state, so it gets its own message before the aggregation type is checked.
                    if (subFeaturesHealth.Count() == 0)
                    {
                        return ServicesMessageConstants.SubFeaturesEmptyWarning;
                    }

                    switch (aggregationType)
                    {
                        case AggregationType.FailOnAll:
                            return ServicesMessageConstants.SubFeaturesWarningOrFailed;
                        case AggregationType.FailOnAny:
                            return ServicesMessageConstants.SubFeaturesWarning;
                        default:
                            throw MonitoringException.Create_InvalidAggregationType(aggregationType);
                    }
                case FeatureHealthStatus.Failed:
                    switch (aggregationType)
                    {
                        case AggregationType.FailOnAll:
                            return ServicesMessageConstants.AllSubFeaturesFailed;
                        case AggregationType.FailOnAny:
                            return ServicesMessageConstants.OneSubFeatureFailed;
                        default:
                            throw MonitoringException.Create_InvalidAggregationType(aggregationType);
                    }
                default:
                    throw MonitoringException.Create_InvalidFeatureHealthStatus(status);
            }
        }

        /// <summary>
        /// Example: for statuses {Success, Failed, Unused}, FailOnAny gives Failed and FailOnAll
        /// gives Warning; all Unused gives Success; no sub-features gives Warning.
        /// </summary>
        private static FeatureHealthStatus GetStatus(IEnumerable<IFeatureHealth> subFeaturesHealth, AggregationType aggregationType)
        {
            if (subFeaturesHealth.Count() == 0)
            {
                return FeatureHealthStatus.Warning;
            }

            // Unused counts as healthy, so features that are switched off do not degrade the
            // aggregate.
            if (subFeaturesHealth.All(fh => fh.Status == FeatureHealthStatus.Success || fh.Status == FeatureHealthStatus.Unused))
            {
                return FeatureHealthStatus.Success;
            }

            switch (aggregationType)
            {
                case AggregationType.FailOnAll:
                    return subFeaturesHealth.All(fh => fh.Status == FeatureHealthStatus.Failed) ? FeatureHealthStatus.Failed : FeatureHealthStatus.Warning;
                case AggregationType.FailOnAny:
                    return subFeaturesHealth.Any(fh => fh.Status == FeatureHealthStatus.Failed) ? FeatureHealthStatus.Failed : FeatureHealthStatus.Warning;
                default:
                    throw MonitoringException.Create_InvalidAggregationType(aggregationType);
            }
        }
    }

    public abstract class AggregateRemoteHubMonitoring : MonitorableElement
    {
        /// <summary>
        /// Guards the one-time read of the configuration; _locations staying null is the "not yet
        /// initialised" marker.
        /// </summary>
        private object _initialisationLock;
        private String _configurationSection;
        private IConfigurationService _configurationService;
        private IEnumerable<Uri> _locations;
        private Protocol _protocol;
        private AggregationType _aggregationType;

        protected AggregateRemoteHubMonitoring(String configurationSection, AggregationType aggregationType)
            : this(configurationSection, aggregationType, ConfigurationService.Default) { }

        protected AggregateRemoteHubMonitoring(String configurationSection, AggregationType aggregationType, IConfigurationService configurationService)
        {
            _initialisationLock = new object();

            _configurationSection = configurationSection;
            _configurationService = configurationService;
            _aggregationType = aggregationType;
        }

        /// <summary>
        /// Defaults to the runtime type name, so each subclass reports under its own name without
        /// overriding.
        /// </summary>
        protected virtual String FeatureName
        {
            get { return GetType().Name; }
        }

        protected override IFeatureHealth Health
        {
            get
            {
                // Every read creates fresh monitors and queries each hub anew. ToArray fixes the
                // results so that the repeated enumerations in AggregateFeatureHealth do not query
                // the hubs again.
                IEnumerable<IFeatureHealth> healths = Locations.Select<Uri, IHealthMonitorable>(l => new RemoteHubMonitoring(l, Protocol)).Select(rh => rh.Health).ToArray();
                return new AggregateFeatureHealth(FeatureName, healths, _aggregationType);
            }
        }

        private IEnumerable<Uri> Locations
        {
            get
            {
                InitializeIfNeeded();
                return _locations;
            }
        }

        private Protocol Protocol
        {
            get 
            {
                InitializeIfNeeded();
                return _protocol;
            }
        }

        /// <summary>
        /// The check is repeated inside the lock so that only one thread loads the section, while
        /// later calls skip the lock entirely.
        /// </summary>
        private void InitializeIfNeeded()
        {
            if (_locations == null)
            {
                lock (_initialisationLock)
                {
                    if (_locations == null)
                    {
                        AggregateRemoteHubMonitoringConfigurationSection settings = null;
                        settings = _configurationService.GetSection<AggregateRemoteHubMonitoringConfigurationSection>(_configurationSection);
                        
                        if (settings != null)
                        {
                            // Select is deferred, so each Uri is built whenever the locations are
                            // enumerated; a malformed location throws when Health is read, not
                            // here.
                            _locations = settings.RemoteHubs.Select(rh => new Uri(rh.Location));
                            _protocol = settings.Protocol;
                        }
                        else
                        {
                            // With no section, the empty list makes the aggregate a Warning with
                            // the empty-sub-features comment.
                            _locations = Enumerable.Empty<Uri>();
                            _protocol = Services.Monitoring.Protocol.NetTcp;
                        }
                    }
                }
            }
        }
    }

    public class AggregateRemoteHubMonitoringConfigurationSection : ConfigurationSection
    {
        [ConfigurationProperty("protocol", DefaultValue = Protocol.NetTcp)]
        public Protocol Protocol
        {
            get { return (Protocol)this["protocol"]; }
            set { this["protocol"] = value; }
        }

        [ConfigurationProperty("remoteHubs")]
        [ConfigurationCollection(typeof(RemoteHubsConfigurationCollection), AddItemName = "add", ClearItemsName = "clear", RemoveItemName = "remove")]
        public RemoteHubsConfigurationCollection RemoteHubs
        {
            get { return (RemoteHubsConfigurationCollection)this["remoteHubs"]; }
        }
    }

    public class RemoteHubsConfigurationCollection : ConfigurationElementCollection<RemoteHub>
    { }

    public class RemoteHub : KeyedConfigurationElement
    { 
        [ConfigurationProperty("location")]
        public string Location
        {
            get { return (String)this["location"]; }
            set { this["location"] = value; }
        }

        /// <summary>
        /// The location string serves as this element's key within the remote hubs collection.
        /// </summary>
        public override object Key()
        {
            return Location;
        }
    }
}
