#region Using directives

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Ixriren.Framework.Configuration;
using Ixriren.Framework.Diagnostics;
using Ixriren.Framework.Services.Configuration;

#endregion

namespace Ixriren.Framework.Services.Configurator
{
	/// <summary>
	/// [en] This service description provider scans a directory for Dlls and retrieves service descriptions.<br/>
	/// Services are components exposing IServiceContractAttributes.<br/>
	/// This type inherits from <see cref="MarshalByRefObject"/>. <br/>
	/// [fr] Ce service de description retrouve les descriptions de service contenues dans les dlls du rpertoire.<br/>
	/// Les services sont des composants exposant des IServiceContractAttributes.<br/>
	/// Ce type hrite de <see cref="MarshalByRefObject"/>.
	/// </summary>
	[DebuggerDisplay("DirectoryServiceDescriptionProvider : ServicesPath={ServicesPath}, HeaderFilter={HeaderFilter}")]
	public class DirectoryServiceDescriptionProvider : MarshalByRefObject, IServiceDescriptionProvider
	{
		/// <summary>
		/// Chains to the four-argument constructor with a null log source and then repeats the same
		/// check and assignments.
		/// </summary>
		public DirectoryServiceDescriptionProvider(string servicesPath, bool includeExecutables, string headerFilter)
			: this(servicesPath, includeExecutables, headerFilter, null)
		{
			// Null or empty paths are rejected; whether the directory exists is not checked.
			Check.CheckIsNotNullOrEmpty(servicesPath, () => Check.ThrowNull("servicesPath"));

			ServicesPath = servicesPath;
			IncludeExecutables = includeExecutables;
			HeaderFilter = headerFilter;
		}

		/// <summary>
		/// The log source may be null; it is passed through to the MonoCecil provider as it is.
		/// </summary>
		public DirectoryServiceDescriptionProvider(string servicesPath, bool includeExecutables, string headerFilter, ILogSource logSource)
		{
			Check.CheckIsNotNullOrEmpty(servicesPath, () => Check.ThrowNull("servicesPath"));

			ServicesPath = servicesPath;
			IncludeExecutables = includeExecutables;
			HeaderFilter = headerFilter;
			LogSource = logSource;
		}

		/// <summary>
		/// Gets services path.
		/// </summary>
		/// <value>The services path.</value>
		public string ServicesPath
		{
			get;
			private set;
		}

		public bool IncludeExecutables
		{
			get;
			private set;
		}

		public string HeaderFilter
		{
			get;
			private set;
		}

		/// <summary>
		/// Private, so the log source can only be set through the constructor.
		/// </summary>
		private ILogSource LogSource
		{
			get;
			set;
		}

		/// <summary>
		/// Gets the application service descriptions from monocecil.
		/// </summary>
		/// <returns></returns>
		public IEnumerable<IApplicationServiceDescription> GetServiceDescriptions(IConfigurationService configurationService)
		{
			// A new MonoCecil provider is created on every call, so each enumeration scans the
			// directory again.
			return new MonoCecilServiceDescriptionProvider(ServicesPath, IncludeExecutables, HeaderFilter, LogSource).GetServiceDescriptions(configurationService);
		}
	}
}
