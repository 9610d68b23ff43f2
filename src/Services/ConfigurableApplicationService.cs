/*
 * Gives a service a typed configuration section that is loaded lazily from the hub's
 * IConfigurationService on the first read of Configuration and cached for the service's lifetime.
 * Start logs which section name and type the service uses. The first load logs the loaded
 * contents. A LogService instance skips both log calls. Monitoring exposes the section's raw XML,
 * so a monitor read can itself trigger the load.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics.CodeAnalysis;
using Ixriren.Framework.Configuration;
using Ixriren.Framework.Diagnostics;
using Ixriren.Framework.Services.Configuration;
using Ixriren.Framework.Services.Log;

namespace Ixriren.Framework.Services
{
	/// <summary>
	/// Base class for an application service that loads a custom configuration
	/// </summary>
	/// <typeparam name="TConfigurationSection">Type of configuration section object</typeparam>
    [ServiceDependency(typeof(IConfigurationService))]
    public abstract class ConfigurableApplicationService<TConfigurationSection> : BasicApplicationService
		where TConfigurationSection : ConfigurationSection, new()
	{
	    [SuppressMessage("Microsoft.Performance", "CA1802:UseLiteralsWhereAppropriate", Justification = "Since the assembly is being obfuscated, this performance warning is invalid")]
	    internal static readonly string MONITORABLE_CONFIGURATION = "Configuration";

		private string _configurationSection;

		private TConfigurationSection _section;
		private readonly object _sectionLock = new object();

        /// <summary>
		/// Constructor
		/// </summary>
        protected ConfigurableApplicationService(string logSourceCode, string configurationSection)
            : base(logSourceCode)
        {
            // The section name is stored unchecked and is only used later, when Configuration
            // first loads the section.
            _configurationSection = configurationSection;
        }
        /// <summary>
        /// Constructor
        /// </summary>
        protected ConfigurableApplicationService(ILogSourceReference logSourceReference, string configurationSection)
            : base(logSourceReference)
        {
            _configurationSection = configurationSection;
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Validated through base implementation.")]
        protected override void OnStart()
        {
            base.OnStart();

            // A LogService instance skips this usage logging.
            if (!(this is LogService))
            {
                this.Log.LogConfiguration(GetType().Name)
                    .LogSectionUsage(() => _configurationSection, () => typeof(TConfigurationSection));
            }
        }

		/// <summary>
		/// Gets the configuration for this service
		/// </summary>
		protected TConfigurationSection Configuration
		{
			get
			{
				// Double-checked locking: the outer test avoids taking the lock once the section
				// is cached, and the inner test keeps two racing threads from both loading it.
				if (_section == null)
				{
					lock (_sectionLock)
					{
						if (_section == null)
						{
                            // CurrentHub throws when the service has not been started, so reading
                            // Configuration before Start fails here. A started hub without an
                            // IConfigurationService gets a default-constructed section.
                            if (CurrentHub == null || !CurrentHub.ServiceExists<IConfigurationService>())
                            {
                                _section = new TConfigurationSection();
                            }
                            else
                            {
                                var configuration = CurrentHub.GetService<IConfigurationService>();
                                // A fresh default instance is passed alongside the section name,
                                // and whatever GetSection returns becomes the cached section.
                                _section = configuration.GetSection<TConfigurationSection>(_configurationSection, new TConfigurationSection());
                            }

							// Logging happens once, inside the lock, right after the single load.
							if (!(this is LogService))
							{
								this.Log.LogConfiguration(GetType().Name)
									.LogSection(() => _section);
							}
						}
					}
				}

				return _section;
			}
		}

		#region Monitoring
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
		protected override void GetMonitorableAttributes(IDictionary<string, Type> monitorableAttributes)
		{
			base.GetMonitorableAttributes(monitorableAttributes);

            monitorableAttributes.Add(MONITORABLE_CONFIGURATION, typeof(string));
		}

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        protected override void OnStartMonitoring(IDictionary<string, Func<object>> monitorableFunc)
		{
			base.OnStartMonitoring(monitorableFunc);

            // Evaluated on each monitor read. The first read loads the section through
            // Configuration if nothing has loaded it yet.
            monitorableFunc.Add(MONITORABLE_CONFIGURATION, delegate
                                                               {
                                                                   // A section without SectionInformation reports null
                                                                   // instead of XML.
                                                                   if (Configuration.SectionInformation == null)
                                                                       return null;

                                                                   return Configuration.SectionInformation.GetRawXml();
                                                               });

		}
		#endregion
	}

}
