/*
 * Discovers service factories by reading assembly files from one directory with Mono.Cecil,
 * without loading them into the process. The constructor fixes ServicesPath, and
 * GetServiceDescriptions passes GetDescriptionsWithLog to the log source's application-flow call.
 * GetDescriptionsWithLog walks FilteredAssemblyFiles and reads each file. It keeps types that pass
 * IsValidType and maps them through CreateDescription. Files that cannot be read are logged as
 * warnings and skipped, so one bad file does not stop discovery.
 */
namespace Ixriren.Framework.Services.Configurator
{
	using System;
	using System.Collections.Generic;
	using System.Diagnostics.CodeAnalysis;
	using System.Globalization;
	using System.IO;
	using System.Linq;
	using System.Linq.Expressions;
	using System.Reflection;
	using Ixriren.Framework.Diagnostics;
	using Ixriren.Framework.IO;
	using Ixriren.Framework.Services.Configuration;
	using Mono.Cecil;

	internal class MonoCecilServiceDescriptionProvider : IServiceDescriptionProvider
	{
		public MonoCecilServiceDescriptionProvider(bool includeExecutables, string headerFilter)
			: this(null, includeExecutables, headerFilter)
		{
		}

		public MonoCecilServiceDescriptionProvider(string servicesPath, bool includeExecutables, string headerFilter)
			: this(servicesPath, includeExecutables, headerFilter, null)
		{
		}

		public MonoCecilServiceDescriptionProvider(string servicesPath, bool includeExecutables, string headerFilter, ILogSource logSource)
		{
			this.ServicesPath = servicesPath;
			this.IncludeExecutables = includeExecutables;
			this.HeaderFilter = headerFilter;

			// A NullLogSource answers false to every ShouldLog query, so a provider built without
			// a log source still has a non-null LogSource.
			this.LogSource = logSource ?? new NullLogSource();

			// Relative paths are anchored to the application base directory, so "Services" becomes
			// BaseDirectory combined with "Services". A null or empty path falls back to the base
			// directory itself.
			if (!string.IsNullOrEmpty(servicesPath))
			{
				if (Path.IsPathRooted(servicesPath))
					this.ServicesPath = servicesPath;
				else
					this.ServicesPath = Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, servicesPath);
			}
			else
				ServicesPath = System.AppDomain.CurrentDomain.BaseDirectory;
		}

		public IEnumerable<IApplicationServiceDescription> GetServiceDescriptions(IConfigurationService configurationService)
		{
			return LogSource.LogApplicationFlow(
				ServicesMessageConstants.ServicesDiscovery,
				applicationFlowLog => GetDescriptionsWithLog(applicationFlowLog));
		}

		private List<IApplicationServiceDescription> GetDescriptionsWithLog(ApplicationFlowLogCategory applicationFlowLog)
		{
			// The resolver searches only ServicesPath. Base types from elsewhere then fail to
			// resolve, and the helper's interface walk stops at that point.
			var assemblyResolver = new DefaultAssemblyResolver();
			// remove default search directories to leave as little as needed
			foreach (var searchDirectory in assemblyResolver.GetSearchDirectories())
				assemblyResolver.RemoveSearchDirectory(searchDirectory);
			assemblyResolver.AddSearchDirectory(this.ServicesPath);

			var descriptions = new List<IApplicationServiceDescription>();
			foreach (var fileName in FilteredAssemblyFiles)
			{
				if (applicationFlowLog.ShouldLogStepDetail)
					applicationFlowLog.LogStepDetail(ServicesMessageConstants.LoadAssembly, fileName);

				AssemblyDefinition assembly = null;
				// A read failure, such as a file that is not a managed assembly, leaves assembly
				// null. The warning is then logged and the file is skipped.
				ExceptionHelper.TryCatch(
					() => { assembly = AssemblyDefinition.ReadAssembly(fileName, new ReaderParameters { AssemblyResolver = assemblyResolver }); },
					exception =>
						{
							if (applicationFlowLog.ShouldLog(LogLevel.Warning))
								applicationFlowLog.Log(LogLevel.Warning, ServicesMessageConstants.GetAssemblyServiceDiscoveryFailure(fileName, exception));
						});

				if (assembly != null)
				{
					if (applicationFlowLog.ShouldLogStepDetail)
						applicationFlowLog.LogStepDetail(ServicesMessageConstants.LoadAssemblyTypes, fileName);

					ApplicationServiceDescription[] descriptionsFromAssembly =
						assembly.MainModule.GetTypes()
							.Where(t => IsValidType(t, applicationFlowLog))
							.Select(sf => this.CreateDescription(sf, applicationFlowLog)).ToArray();

					if (applicationFlowLog.ShouldLog(LogLevel.Information))
					{
						foreach (var d in descriptionsFromAssembly)
						{
							applicationFlowLog.Log(LogLevel.Information, ServicesMessageConstants.GetDiscoveredService(d.RegisterAs, d.ImplementationAsString));
						}
					}

					descriptions.AddRange(descriptionsFromAssembly);
				}
			}

			return descriptions;
		}

		/// <summary>
		/// Mono.Cecil writes nested type names with '/', while reflection uses '+'. For example,
		/// "Ns.Outer/Inner" becomes "Ns.Outer+Inner". The implementation string takes the form
		/// "type, assembly full name".
		/// </summary>
		private ApplicationServiceDescription CreateDescription(TypeDefinition sf, ApplicationFlowLogCategory applicationFlowLog)
		{
			var registerAs = HubConfiguratorHelper.GetInterfaceNameOf(sf);
			var autostart = HubConfiguratorHelper.GetIsAutoStart(sf);
			var subcontracts = HubConfiguratorHelper.GetSubcontractsFromServiceFactory(sf, applicationFlowLog);

			return new ApplicationServiceDescription(
				registerAs.Replace('/', '+'),
				string.Format(CultureInfo.InvariantCulture, "{0}, {1}", sf.FullName.Replace('/', '+'), sf.Module.Assembly.FullName),
				autostart,
				ServiceHostingMode.Singleton,
				this,
				subcontracts);
		}

		/// <summary>
		/// Only concrete classes are examined. All three helper checks run before their results are
		/// combined, so the interface walk can log warnings even for a type without the attribute.
		/// </summary>
		private static bool IsValidType(TypeDefinition t, ApplicationFlowLogCategory applicationFlowLog)
		{
			if (t.IsClass && !t.IsAbstract)
			{
				var hasServiceFactoryAttribute = HubConfiguratorHelper.HasServiceFactoryAttribute(t);
				var implementsIServiceFactoryInterface = HubConfiguratorHelper.ImplementsIServiceFactoryInterface(t, applicationFlowLog);
				var hasParameterLessConstructor = HubConfiguratorHelper.HasParameterLessConstructor(t);

				return hasServiceFactoryAttribute && implementsIServiceFactoryInterface && hasParameterLessConstructor;
			}

			return false;
		}

		/// <summary>
		/// HeaderFilter is a file-name prefix; for example, "Ixriren." yields the pattern
		/// "Ixriren.*.dll". The directory is rescanned on every read of this property.
		/// </summary>
		private IEnumerable<string> FilteredAssemblyFiles
		{
			get
			{
				// These two files are excluded by full path, compared case-insensitively.
				var ignoredAssemblies = new[]
											{
												Path.Combine(this.ServicesPath, "Ixriren.Framework.Data.Oracle.dll"), // framework
												Path.Combine(this.ServicesPath, "Ixriren.Erp.Data.Oracle.dll") // erp
											};

				// Tous les DLL ou EXE d'un même espace nom
				var assemblies = Directory.GetFiles(this.ServicesPath, HeaderFilter + "*.dll").Except(ignoredAssemblies, StringComparer.OrdinalIgnoreCase);
				// Union removes duplicate paths when executables are added.
				if (IncludeExecutables)
					assemblies = assemblies.Union(Directory.GetFiles(this.ServicesPath, HeaderFilter + "*.exe"));

				// Keeps only the files that FileHelper.IsAssembly accepts.
				return assemblies.Where(f => FileHelper.IsAssembly(f));
			}
		}

		private ILogSource LogSource { get; set; }

		public string ServicesPath { get; private set; }

		public bool IncludeExecutables { get; private set; }

		public string HeaderFilter { get; private set; }

		#region NullLogSource

		/// <summary>
		/// Empty class - use when no logging is available.
		/// </summary>
		private class NullLogSource : ILogSource
		{
			public string Code
			{
				get
				{
					return string.Empty;
				}
			}

			public string Name
			{
				get
				{
					return string.Empty;
				}
			}

			public bool ShouldLogError
			{
				get
				{
					return false;
				}
			}

			public bool ShouldLogWarning
			{
				get
				{
					return false;
				}
			}

			public bool ShouldLogInformation
			{
				get
				{
					return false;
				}
			}

			public bool ShouldLogVerbose
			{
				get
				{
					return false;
				}
			}

			/// <summary>
			/// Returns false for every level, so callers that check ShouldLog first never build a
			/// message.
			/// </summary>
			public bool ShouldLog(LogLevel level)
			{
				return false;
			}

			public bool ShouldLogCategory(string categoryCode)
			{
				return false;
			}

			public void Log(LogLevel level, string category, string logMessage)
			{
			}

			public void LogFormat(LogLevel level, string categoryCode, string logMessageFormat, params object[] args)
			{
			}
		}

		#endregion
	}
}
