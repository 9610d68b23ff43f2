/*
 * Finds plugin types by reading assembly metadata with Mono.Cecil, then creates instances of those
 * that implement or derive from a requested type. The first request scans the application base
 * directory and each private bin path entry, keeping the top-level types marked with
 * ExtensionAttribute. That list is built once under a lock and shared by all requested types. Each
 * requested type filters the list by interface or base-class name and caches the instances it
 * created.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Reflection;

using Ixriren.Framework.Diagnostics;
using Ixriren.Framework.IO;
using Ixriren.Framework.Linq;

using Mono.Cecil;

namespace Ixriren.Framework.Services.Extensibility
{
	/// <summary>
	/// Extensibility service implementation.
	/// </summary>
	internal class ExtensibilityService : BasicApplicationService, IExtensibilityService
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ExtensibilityService"/> class.
		/// </summary>
		public ExtensibilityService()
			: base(ServicesLogSourceReference.Instance)
		{
		}

		/// <summary>
		/// Gets the extension.
		/// </summary>
		/// <returns>
		///   The extension.
		/// </returns>
		public IEnumerable<T> GetExtensions<T>()
		{
			// ToArray runs the lazy LoadExtensions iterator at once, so the created instances are
			// cached and handed back again on later calls for the same T.
			return Extensions.GetOrAdd(typeof(T), t => LoadExtensions(t).ToArray()).Cast<T>();
		}

		private IEnumerable<object> LoadExtensions(Type type)
		{
			using (var profiler = Profiler.Start("LoadExtensions<" + type.FullName + ">", Log, "Introspection"))
			{
				foreach (var typeDefinition in GetExtensions())
				{
					// Interfaces match by full name on the type or its base classes; other types
					// match by full name along the base-class chain, so a marked type never
					// matches its own name.
					if (type.IsInterface ? HasInterface(typeDefinition, type.FullName) : HasBaseType(typeDefinition, type.FullName))
					{
						// The runtime type is loaded by its assembly-qualified name, and Activator
						// needs a public parameterless constructor.
						yield return Activator.CreateInstance(Type.GetType(Assembly.CreateQualifiedName(typeDefinition.Module.Assembly.FullName, typeDefinition.FullName)));
					}
				}

				// This runs only after the caller has enumerated every result.
				Profiler.Stop(profiler, "LoadExtensions<" + type.FullName + "> done.");
			}
		}

		[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
		private IEnumerable<TypeDefinition> GetExtensions()
		{
			// The unlocked read skips the lock once the scan is done; the second check under the
			// lock stops a waiting thread from scanning again.
			if (_Extensions != null)
			{
				return _Extensions;
			}

			lock (_ExtensionsLock)
			{
				if (_Extensions != null)
				{
					return _Extensions;
				}

				var extensions = new List<TypeDefinition>();

				var attributeType = typeof(ExtensionAttribute);
				using (var profiler = Profiler.Start("GetExtensionAssemblies()", Log, "Introspection"))
				{
					var directories
						= EnumerableExtension.Prepend((AppDomain.CurrentDomain.SetupInformation.PrivateBinPath ?? "")
							.Split(';', StringSplitOptions.RemoveEmptyEntries),
							AppDomain.CurrentDomain.SetupInformation.ApplicationBase);

					// Each directory is added to the shared resolver, so Resolve can find base
					// types declared in other assemblies.
					directories.ToArray().ForEach((x, i) => ((ExtensionAssemblyResolver)_readerParameters.AssemblyResolver).AddSearchDirectory(x));

					foreach (var assemblyPath in directories
						.SelectMany(DirectoryHelper.EnumerateAssemblies))
					{
						AssemblyDefinition assembly = null;
						// An unreadable file is logged and leaves assembly null, so it is skipped.
						ExceptionHelper.TryCatch(
							() => assembly = AssemblyDefinition.ReadAssembly(assemblyPath, _readerParameters),
							ex => Log.LogFormat(LogLevel.Error, "Introspection", "Error reading assembly file '{0}' : {1}", assemblyPath, ex));

						Profiler.Step(profiler, "LoadingAssembly(" + assemblyPath + ") done.");

						if (assembly == null)
							continue;

						// The attribute is compared by namespace and name because Cecil reads
						// metadata without loading the attribute type.
						foreach (var type in assembly.MainModule.Types.Where(t => t.CustomAttributes.Any(ca => ca.AttributeType.Namespace == attributeType.Namespace && ca.AttributeType.Name == attributeType.Name)))
						{
							extensions.Add(type);
						}
					}

					Profiler.Stop(profiler, "GetExtensionAssemblies() done.");
				}

				_Extensions = extensions;
			}

			return _Extensions;
		}

		private bool HasInterface(TypeDefinition type, string interfaceFullName)
		{
			// Resolve can return null for a base it cannot find, which ends the walk with false.
			return type != null && (type.Interfaces.Any(i => i.FullName.Equals(interfaceFullName))
				|| (type.BaseType != null && HasInterface(type.BaseType.Resolve(), interfaceFullName)));
		}

		private bool HasBaseType(TypeDefinition type, string typeFullName)
		{
			return type != null && type.BaseType != null && (type.BaseType.FullName.Equals(typeFullName) || HasBaseType(type.BaseType.Resolve(), typeFullName));
		}

		private class ExtensionAssemblyResolver : DefaultAssemblyResolver
		{
			public override AssemblyDefinition Resolve(AssemblyNameReference name)
			{
				return base.Resolve(name);
			}
		}

		public static class DirectoryHelper
		{
			internal static Func<string, IEnumerable<string>> EnumerateAssembliesFunc;

			public static IEnumerable<string> EnumerateAssemblies(string directory)
			{
				// When set, this delegate replaces the file-system search.
				if (EnumerateAssembliesFunc != null)
				{
					return EnumerateAssembliesFunc(directory);
				}

				return Directory.EnumerateFiles(directory, "*.dll").Where(f => FileHelper.IsAssembly(f));
			}
		}

		private readonly ConcurrentDictionary<Type, IEnumerable<Object>> Extensions = new ConcurrentDictionary<Type, IEnumerable<object>>();

		private readonly object _ExtensionsLock = new object();
		private IList<TypeDefinition> _Extensions;

		/// <summary>
		/// One resolver serves every scan, so search directories accumulate on it.
		/// </summary>
		private readonly ReaderParameters _readerParameters = new ReaderParameters
		{
			AssemblyResolver = new ExtensionAssemblyResolver()
		};
	}
}
