/*
 * Finds service factories inside DLLs that are embedded as manifest resources of one assembly, and
 * turns each into a service description. GetServiceDescriptions reads each embedded DLL's bytes
 * and loads it with Assembly.Load. It then reflects over the loaded types and keeps concrete
 * classes that carry ServiceFactoryAttribute, implement IServiceFactory and have a parameterless
 * constructor. Each match becomes a singleton, non-autostart EmbeddedServiceDescription with this
 * configurator as provider.
 */
namespace Ixriren.Framework.Services.Configurator
{
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Linq;
	using System.Reflection;
	using System.Security;

	public class EmbeddedAssembliesConfigurator : BaseConfigurator
	{
		#region Constructors

		/// <summary>
		/// Uses the entry assembly as the owner of the embedded resources.
		/// </summary>
		public EmbeddedAssembliesConfigurator()
			: this(Assembly.GetEntryAssembly())
		{
		}

		public EmbeddedAssembliesConfigurator(Assembly resourceOwner)
			: base()
		{
			ResourceOwner = resourceOwner;
		}

		#endregion

		#region Method

		protected override IEnumerable<IApplicationServiceDescription> GetServiceDescriptions(IHub hub)
		{
			List<IApplicationServiceDescription> descriptions = new List<IApplicationServiceDescription>();

			// Matches the suffix case-insensitively, so a resource named "Lib.Services.DLL" is
			// included.
			string[] resources = (from n in ResourceOwner.GetManifestResourceNames()
								  where n.EndsWith(".dll", StringComparison.OrdinalIgnoreCase)
								  select n).ToArray();
			foreach (string fileName in resources)
			{
				Assembly currentAssembly = null;
				// A BadImageFormatException or SecurityException goes to an empty handler, so
				// currentAssembly stays null and that resource is skipped.
				ExceptionHelper.TryCatch<BadImageFormatException, SecurityException>(
						() =>
						{
							using (Stream assemblyResourceStream = ResourceOwner.GetManifestResourceStream(fileName))
							{
								if (assemblyResourceStream != null)
								{
									var bytes = new byte[assemblyResourceStream.Length];
									assemblyResourceStream.Read(bytes, 0, bytes.Length);
									currentAssembly = Assembly.Load(bytes);
								}
							}
						},
						(exception) => { });

				if (currentAssembly != null)
				{
					try
					{
						// A null log is passed, so the helper's attribute check logs nothing when
						// a type fails to load.
						var serviceFactories = from t in currentAssembly.GetTypes()
											   where HubConfiguratorHelper.HasServiceFactoryAttribute(t, null)
												  && HubConfiguratorHelper.ImplementsIServiceFactoryInterface(t)
												  && t.IsClass
												  && !t.IsAbstract
												  && HubConfiguratorHelper.HasParameterLessConstructor(t)
											   select new EmbeddedServiceDescription
											   {
												   // The registered name is the FullName of the
												   // contract type given as the attribute's first
												   // constructor argument.
												   RegisterAs = HubConfiguratorHelper.GetInterfaceNameOf(t),
												   ImplementationAsString = t.AssemblyQualifiedName,
												   Implementation = t,
												   AutoStart = false,
												   HostingMode = ServiceHostingMode.Singleton,
												   Provider = this,
												   Subcontracts = HubConfiguratorHelper.GetSubcontractsFromServiceFactory(t, null)
											   };

						// A ReflectionTypeLoadException thrown while the types are read or
						// filtered drops every description from this assembly, not just the
						// failing type.
						descriptions.AddRange(serviceFactories);
					}
					catch (ReflectionTypeLoadException)
					{
						//do nothing
					}
				}
			}

			return descriptions;
		}

		#endregion

		private Assembly ResourceOwner { get; set; }

		#region ServiceDescription

		private class EmbeddedServiceDescription : IApplicationServiceDescription
		{
			public bool AutoStart { get; set; }

			public ServiceHostingMode HostingMode { get; set; }

			public Type Implementation { get; set; }

			public string ImplementationAsString { get; set; }

			public object Provider { get; set; }

			public string RegisterAs { get; set; }

			public IEnumerable<string> Subcontracts { get; set; }
		}

		#endregion
	}
}
