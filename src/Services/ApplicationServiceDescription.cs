using System;
using System.Collections.Generic;
using System.Linq;
using Ixriren.Framework.Common.Helpers;
using Ixriren.Framework.Services.Description;
using System.Diagnostics;
using Ixriren.Framework.Services.Diagnostics;

namespace Ixriren.Framework.Services
{
	/// <summary>
	/// Describe un service géré par le hub
	/// </summary>
	[Serializable]
	[DebuggerDisplay("RegisterAs={RegisterAs}, Implementation={Implementation}")]
	internal class ApplicationServiceDescription : IApplicationServiceDescription
	{
		#region Constructors

		/// <summary>
		/// Constructeur principal
		/// </summary>
		/// <param name="registerAs">
		/// <see cref="IApplicationServiceDescription.RegisterAs"/>
		/// </param>
		/// <param name="implementation">
		/// <see cref="IApplicationServiceDescription.Implementation"/>
		/// </param>
		/// <param name="autoStart">
		/// <see cref="IApplicationServiceDescription.AutoStart"/>
		/// </param>
		/// <param name="hostingMode">
		/// <see cref="IApplicationServiceDescription.HostingMode"/>
		/// </param>
		internal ApplicationServiceDescription(string registerAs, Type implementation, bool autoStart, ServiceHostingMode hostingMode, Object provider)
			: this(registerAs, implementation, autoStart, hostingMode, provider, Enumerable.Empty<string>())
		{
		}

		/// <summary>
		/// Constructeur principal
		/// </summary>
		/// <param name="registerAs">
		/// <see cref="IApplicationServiceDescription.RegisterAs"/>
		/// </param>
		/// <param name="implementation">
		/// <see cref="IApplicationServiceDescription.Implementation"/>
		/// </param>
		/// <param name="autoStart">
		/// <see cref="IApplicationServiceDescription.AutoStart"/>
		/// </param>
		/// <param name="hostingMode">
		/// <see cref="IApplicationServiceDescription.HostingMode"/>
		/// </param>
		internal ApplicationServiceDescription(string registerAs, Type implementation, bool autoStart, ServiceHostingMode hostingMode, Object provider, IEnumerable<string> subcontracts)
			: this(registerAs, implementation.AssemblyQualifiedName, autoStart, hostingMode, provider, subcontracts)
		{
			// Caching the given Type here spares the Implementation getter a Type.GetType lookup
			// by name, which could otherwise fail or resolve differently.
			_implementation = implementation;
		}

		/// <summary>
		/// Constructeur principal
		/// </summary>
		/// <param name="registerAs">
		/// <see cref="IApplicationServiceDescription.RegisterAs"/>
		/// </param>
		/// <param name="implementationAsString">
		/// <see cref="IApplicationServiceDescription.ImplementationAsString"/>
		/// </param>
		/// <param name="autoStart">
		/// <see cref="IApplicationServiceDescription.AutoStart"/>
		/// </param>
		/// <param name="hostingMode">
		/// <see cref="IApplicationServiceDescription.HostingMode"/>
		/// </param>
		internal ApplicationServiceDescription(string registerAs, string implementationAsString, bool autoStart, ServiceHostingMode hostingMode, Object provider)
			: this(registerAs, implementationAsString, autoStart, hostingMode, provider, Enumerable.Empty<string>())
		{
		}

		/// <summary>
		/// Constructeur principal
		/// </summary>
		/// <param name="registerAs">
		/// <see cref="IApplicationServiceDescription.RegisterAs"/>
		/// </param>
		/// <param name="implementationAsString">
		/// <see cref="IApplicationServiceDescription.ImplementationAsString"/>
		/// </param>
		/// <param name="autoStart">
		/// <see cref="IApplicationServiceDescription.AutoStart"/>
		/// </param>
		/// <param name="hostingMode">
		/// <see cref="IApplicationServiceDescription.HostingMode"/>
		/// </param>
		internal ApplicationServiceDescription(string registerAs, string implementationAsString, bool autoStart, ServiceHostingMode hostingMode, Object provider, IEnumerable<string> subContracts)
		{
			// Base constructor for every overload; no argument is checked here, so a null
			// registerAs or implementation name is stored as is.
			RegisterAs = registerAs;
			ImplementationAsString = implementationAsString;
			AutoStart = autoStart;
			Provider = provider;
			HostingMode = hostingMode;
			Subcontracts = subContracts;
		}

		#endregion

		#region IApplicationServiceDescription Members

		public string RegisterAs { get; private set; }				// get implementé implicitement via la propriété sérialisée

		public string ImplementationAsString { get; private set; }	// Readonly pour obtenir la version sérialisée

		/// <summary>
		/// Excluded from serialization; after deserialization the field is null and Implementation
		/// resolves the type again from ImplementationAsString.
		/// </summary>
		[NonSerialized]
		Type _implementation = null;

		public Type Implementation											// Propriété calculée
		{
			get
			{
				if (_implementation == null)
				{
					// Double-checked lock: the outer test skips locking once resolved, the inner
					// one stops two threads from both resolving. The lock is static, so it is
					// shared by all descriptions.
					lock (s_lock)
					{
						if (_implementation == null)
						{
							// throwOnError makes an unresolvable name raise TypeLoadException here
							// instead of caching null and retrying on every access.
							_implementation = Type.GetType(ImplementationAsString, throwOnError:true);
						}
					}
				}
				return _implementation;
			}
		}

		public bool AutoStart { get; private set; }					// Readonly via auto implémentation

		public ServiceHostingMode HostingMode { get; private set; }	// Readonly via auto implémentation

		public Object Provider { get; private set; }				// Readonly via auto implémentation

		public IEnumerable<string> Subcontracts { get; private set; }

		#endregion

		private static Object s_lock = new Object();
	}
}
