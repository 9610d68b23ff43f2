namespace Ixriren.Framework.Services.Configurator
{
	using System;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.Diagnostics;
	using System.Diagnostics.CodeAnalysis;
	using System.Linq;
	using System.Linq.Expressions;
	using System.Reflection;
	using Ixriren.Framework.Diagnostics;
	using Mono.Cecil;

	internal static class HubConfiguratorHelper
	{
		[SuppressMessage("Microsoft.Performance", "CA1802:UseLiteralsWhereAppropriate", Justification = "Since the assembly is being obfuscated, this performance warning is invalid")]
		public static readonly string SERVICES_LOG_CATEGORY = "Services";
		private static readonly Type s_serviceFactoryAttribute = typeof(ServiceFactoryAttribute);
		private static readonly Type s_serviceFactoryInterface = typeof(IServiceFactory);

		#region With ServiceFactoryAttribute

		// note: same as MonoCecil version, but can't easily refactor to use single-base types
		public static string GetInterfaceNameOf(Type serviceFactory)
		{
			// Single throws if a type carries the attribute zero or several times; callers only
			// pass types already checked for the attribute.
			var contractType = (from ca in serviceFactory.GetCustomAttributesData()
								  where ca.ToString().StartsWith("[" + s_serviceFactoryAttribute.FullName, StringComparison.Ordinal)
								  select ca).Single().ConstructorArguments.First().Value as Type;

			return contractType.FullName;
		}

		// note: same as MonoCecil version, but can't easily refactor to use single-base types
		public static bool GetIsAutoStart(Type serviceFactory)
		{
			// The second constructor argument is read as the autostart flag only when it is a
			// bool; a missing or non-bool argument means false.
			CustomAttributeTypedArgument autostartAttribute = (from ca in serviceFactory.GetCustomAttributesData()
															   where ca.ToString().StartsWith("[" + s_serviceFactoryAttribute.FullName, StringComparison.Ordinal)
															   select ca).Single().ConstructorArguments.Skip(1).FirstOrDefault();
			return autostartAttribute.Value is bool && (bool)autostartAttribute.Value;
		}

		public static string GetInterfaceNameOf(TypeDefinition serviceFactory)
		{
			// Mono.Cecil version: the contract arrives as a TypeReference, and its FullName uses
			// '/' for nested types, which callers replace with '+'.
			var returnAsTypeReference = serviceFactory.CustomAttributes
				.Single(ca => ca.AttributeType.FullName.Equals(s_serviceFactoryAttribute.FullName, StringComparison.Ordinal))
				.ConstructorArguments.First().Value as TypeReference;

			return returnAsTypeReference.FullName;
		}

		// note: same as reflection version, but can't easily refactor to use single-base types
		public static bool GetIsAutoStart(TypeDefinition serviceFactory)
		{
			CustomAttributeArgument autoStartAttribute = serviceFactory.CustomAttributes
				.Single(ca => ca.AttributeType.FullName.Equals(s_serviceFactoryAttribute.FullName, StringComparison.Ordinal))
				.ConstructorArguments.Skip(1).FirstOrDefault();
			return autoStartAttribute.Value is bool && (bool)autoStartAttribute.Value;
		}

		public static bool HasServiceFactoryAttribute(TypeDefinition t)
		{
			return t.CustomAttributes.Any(ca => ca.AttributeType.FullName.Equals(s_serviceFactoryAttribute.FullName, StringComparison.Ordinal));
		}

		/// <summary>
		/// Searches interfaces across the base-class chain, since Cecil's Interfaces lists only
		/// those declared on each type itself.
		/// </summary>
		public static bool ImplementsIServiceFactoryInterface(TypeDefinition t, ApplicationFlowLogCategory applicationFlowLog)
		{
			return GetAllInterfaces(t, applicationFlowLog).Any(i => i.FullName.Equals(s_serviceFactoryInterface.FullName, StringComparison.Ordinal));
		}

		/// <summary>
		/// Includes the interfaces a type inherits (includes all the interfaces that are inherited in the hierarchy of classes)
		/// </summary>
		private static IEnumerable<TypeReference> GetAllInterfaces(TypeDefinition t, ApplicationFlowLogCategory applicationFlowLog)
		{
			var currentType = t;
			while (currentType != null)
			{
				// note: TypeReferences, but no public API in Mono.Cecil to convert to full type
				foreach (var iface in currentType.Interfaces)
					yield return iface;

				var baseType = currentType.BaseType;
				// Walking stops at the first base type that cannot be resolved, so interfaces
				// declared further up that chain are missed.
				currentType = baseType == null ? null : SafeResolve(baseType, applicationFlowLog);
				// the BaseType isn't guaranteed to resolve, e.g. if BaseType is from a secondary and not loaded yet assembly
				// in the current design, the assumption is that if we can't resolve, we can stop.
				if (baseType != null && currentType == null)
					Trace.TraceWarning("Impossible de résoudre " + baseType.FullName + ", " + baseType.Module.Assembly.FullName
									   + " lors de la lecture des interfaces de " + t.FullName + ", " + t.Module.Assembly.FullName);
				// Stopping at System.Object avoids resolving the core library, whose search
				// directory is removed by the provider.
				if (currentType != null && currentType.FullName.Equals(typeof(object).FullName))
					currentType = null;
			}
		}

		/// <summary>
		/// Returns null instead of throwing when the assembly holding the type cannot be found,
		/// logging a warning if a log is given.
		/// </summary>
		private static TypeDefinition SafeResolve(TypeReference typeReference, ApplicationFlowLogCategory applicationFlowLog)
		{
			try
			{
				return typeReference.Resolve();
			}
			catch (AssemblyResolutionException)
			{
				// note: if the base type is GACed, we can't always resolve it since the Resolve() method does not examine the GAC
				// it is okay not to find it since the base type might use the same factory as its child
				if (applicationFlowLog != null && applicationFlowLog.ShouldLog(LogLevel.Warning))
					applicationFlowLog.Log(LogLevel.Warning, ServicesMessageConstants.GetAssemblyTypeLoadFailure(typeReference.FullName));

				return null;
			}
		}

		// note: same as reflection version, but can't easily refactor to use single-base types
		public static bool HasParameterLessConstructor(TypeDefinition t)
		{
			if (t.HasMethods)
			{
				// Only a public constructor with no parameters counts; a type without methods has
				// none.
				return t.Methods.Where(x => x.IsConstructor && x.IsPublic)
						.Any(x => x.Parameters.Count == 0);
			}

			return false;
		}

		#region SubContracts

		/// <summary>
		/// The attribute takes either (contract, autostart, subcontracts) or (contract,
		/// subcontracts); a bool in second place tells them apart, e.g. (IFoo, true, [IBar]) yields
		/// IBar.
		/// </summary>
		private static IEnumerable<CustomAttributeArgument> SelectSubContractsType(CustomAttribute ca)
		{
			if (ca.ConstructorArguments[1].Value is bool)
			{
				if (ca.ConstructorArguments.Count >= 3)
					return (IEnumerable<CustomAttributeArgument>)ca.ConstructorArguments[2].Value;

				return Enumerable.Empty<CustomAttributeArgument>();
			}

			return (IEnumerable<CustomAttributeArgument>)ca.ConstructorArguments[1].Value;
		}

		// note: same as reflection version, but can't easily refactor to use single base types
		public static IEnumerable<string> GetSubcontractsFromServiceFactory(TypeDefinition serviceFactory, ApplicationFlowLogCategory applicationLogFlow)
		{
			return serviceFactory.CustomAttributes
				.Where(ca => ca.AttributeType.FullName.Equals(s_serviceFactoryAttribute.FullName, StringComparison.Ordinal)
							 && ca.ConstructorArguments.Count >= 2) // more than one arg is passed to the ServiceFactoryAttribute (type, contract)
				.SelectMany(ca => SelectSubContractsType(ca)).Select(cata => (TypeReference)cata.Value)
				.Where(type => // ensure we only return valid WCF contracts
					{
						// Resolve may return null or throw for types from unreachable assemblies,
						// so such types are skipped.
						var resolvedType = SafeResolve(type, applicationLogFlow);
						if (resolvedType == null || !resolvedType.IsInterface)
						{
							if (applicationLogFlow != null && applicationLogFlow.ShouldLog(LogLevel.Warning))
								applicationLogFlow.Log(LogLevel.Warning, ServicesMessageConstants.GetGetSubcontractsFromServiceFactoryFailure(type.FullName));
							return false;
						}
						return true;
					})
				.Select(type => type.FullName.Replace('/', '+'))
				.Distinct().ToList();
		}

		#endregion

		#endregion

		#region With Reflection

		public static bool HasServiceFactoryAttribute(Type t, ApplicationFlowLogCategory applicationLogFlow)
		{
			try
			{
				// Attributes are matched by the text of their description rather than by type
				// identity, so a copy of the attribute from another loaded assembly also matches.
				return t.GetCustomAttributesData().Any(ca => ca.ToString().StartsWith("[" + s_serviceFactoryAttribute.FullName, StringComparison.Ordinal));
			}
			catch (TypeLoadException exception)
			{
				// it's possible in this loading mode that a type cannot be loaded as we may load a type which has
				// a dependency on an assembly not loaded yet. example: cross-framework dependency
				if (applicationLogFlow != null && applicationLogFlow.ShouldLog(LogLevel.Warning))
					applicationLogFlow.Log(LogLevel.Warning, ServicesMessageConstants.GetServiceFactoryAttributeFailure(t, exception));

				// A type whose attribute data cannot load is treated as not being a factory rather
				// than stopping the scan.
				return false;
			}
		}

		public static bool ImplementsIServiceFactoryInterface(Type t)
		{
			return t.GetInterfaces().Any(i => i.FullName.Equals(s_serviceFactoryInterface.FullName, StringComparison.Ordinal));
		}

		public static bool HasParameterLessConstructor(Type t)
		{
			return t.GetConstructor(Type.EmptyTypes) != null;
		}

		#region SubContracts

		// note: same as mono.cecil version, but can't easily refactor to use single base types
		public static IEnumerable<string> GetSubcontractsFromServiceFactory(Type serviceFactory, ApplicationFlowLogCategory applicationLogFlow)
		{
			// Reflection twin of the Cecil version; subcontract types are kept only when they are
			// interfaces, and duplicates are removed.
			return serviceFactory.GetCustomAttributesData()
				.Where(ca => ca.ToString().StartsWith("[" + s_serviceFactoryAttribute.FullName, StringComparison.Ordinal)
							 && ca.ConstructorArguments.Count >= 2) // more than one arg is passed to the ServiceFactoryAttribute (type, contract)
				.SelectMany(ca => ca.ConstructorArguments[1].Value is bool
					? (ca.ConstructorArguments.Count >= 3 ? (ReadOnlyCollection<CustomAttributeTypedArgument>)ca.ConstructorArguments[2].Value : Enumerable.Empty<CustomAttributeTypedArgument>())
					: (ReadOnlyCollection<CustomAttributeTypedArgument>)ca.ConstructorArguments[1].Value)
				.Select(cata => (Type)cata.Value)
				.Where(type => // ensure we only return valid WCF contracts
					{
						if (!type.IsInterface)
						{
							if (applicationLogFlow != null && applicationLogFlow.ShouldLog(LogLevel.Warning))
								applicationLogFlow.Log(LogLevel.Warning, ServicesMessageConstants.GetGetSubcontractsFromServiceFactoryFailure(type.FullName));
							return false;
						}
						return true;
					})
				.Select(type => type.FullName)
				.Distinct().ToList();
		}

		#endregion

		#endregion
	}
}
