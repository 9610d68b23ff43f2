namespace Ixriren.Framework.Services
{
    using System;
    using System.CodeDom;
    using System.CodeDom.Compiler;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;

    /// <summary>
    /// Méthodes d'extensions pour IHub.
    /// </summary>
    public static class IHubExtension
    {
        /// <summary>
        /// Attributes are matched by full type name text rather than by Type identity.
        /// </summary>
        private static readonly string ServiceFactoryTypeFullName = typeof(ServiceFactoryAttribute).FullName;

        /// <summary>
        /// Enregistre un service si celui-ci n'existe pas.
        /// </summary>
        /// <typeparam name="TInterface">Type du service.</typeparam>
        /// <param name="hub">Instance de hub.</param>
        /// <param name="instance">Instance du service.</param>
        public static void RegisterIfNeeded<TInterface>(this IHub hub, TInterface instance)
        {
            Check.ArgumentNotNull(hub, "hub");

            // Check and register are two separate hub calls; an existing registration is kept and
            // the given instance is dropped.
            if (!hub.ServiceExists<TInterface>())
            {
                hub.RegisterService<TInterface>(instance);
            }
        }

        /// <summary>
        /// Enregistre un service si celui-ci n'existe pas.
        /// </summary>
        /// <typeparam name="TInterface">Type du service.</typeparam>
        /// <typeparam name="TFactory">Type du factory.</typeparam>
        /// <param name="hub">Instance de hub.</param>
        [SuppressMessage("Microsoft.Design", "CA1004:GenericMethodsShouldProvideTypeParameter", Justification = "Par simplicité d'écriture")]
        public static void RegisterIfNeeded<TInterface, TFactory>(this IHub hub)
             where TFactory : IServiceFactory, new()
        {
            Check.ArgumentNotNull(hub, "hub");

            // The factory type is registered only when TInterface is absent, so an earlier
            // registration wins.
            if (!hub.ServiceExists<TInterface>())
            {
                hub.RegisterService<TInterface, TFactory>();
            }
        }

        /// <summary>
        /// Enregistre un service si celui-ci n'existe pas.
        /// </summary>
        /// <typeparam name="TInterface">Type du service.</typeparam>
        /// <param name="hub">Instance du hub.</param>
        /// <param name="factory">Fonction de création du service.</param>
        public static void RegisterIfNeeded<TInterface>(this IHub hub, Func<TInterface> factory)
        {
            Check.ArgumentNotNull(hub, "hub");

            if (!hub.ServiceExists<TInterface>())
            {
                hub.RegisterService<TInterface>(factory);
            }
        }

        /// <summary>
        /// Enregistre un service si celui-ci n'existe pas.
        /// </summary>
        /// <typeparam name="TInterface">Type du service.</typeparam>
        /// <param name="hub">Instance du hub.</param>
        /// <param name="factory">Fonction de création du service.</param>
        /// <param name="hostingMode">Mode d'hébergement souhaité du service.</param>
        public static void RegisterIfNeeded<TInterface>(this IHub hub, Func<TInterface> factory, ServiceHostingMode hostingMode)
        {
            Check.ArgumentNotNull(hub, "hub");

            if (!hub.ServiceExists<TInterface>())
            {
                hub.RegisterService<TInterface>(factory, hostingMode);
            }
        }

        /// <summary>
        /// Enregistre tous les services d'un assemblage.
        /// </summary>
        /// <param name="hub">Instance du hub.</param>
        /// <param name="assembly">Instance de l'assemblage.</param>
        /// <param name="replaceExisting">Retourne uniquement si l'assemblage doit remplacé un enregistrement existant.</param>
        public static void RegisterServices(this IHub hub, System.Reflection.Assembly assembly, bool replaceExisting)
        {
            // Only assembly is checked; a null hub fails later, when the first candidate is
            // filtered or registered.
            Check.ArgumentNotNull(assembly, "assembly");

            // GetTypes throws if any type in the assembly cannot be loaded, and then nothing from
            // the assembly is registered.
            assembly.GetTypes()
                .Where(x => HasServiceFactoryAttribute(x) && x.IsClass && !x.IsAbstract && Inherited(typeof(BaseServiceFactory).FullName, x.BaseType) && HasParameterLessConstructor(x))
                .Select(f => new Pair<Type, Type>(f, GetInterfaceOfFactory(f)))
                .Where(p => replaceExisting || !hub.ServiceExists(p.Interface))
                .ToList()
                .ForEach(p => hub.RegisterService(p.Interface, p.Factory));
        }

        /// <summary>
        /// Walks the base chain comparing full names, starting from the type handed in.
        /// </summary>
        private static bool Inherited(string baseClass, Type x)
        {
            var baseType = x;
            while (baseType != null)
            {
                if (baseClass == baseType.FullName)
                {
                    return true;
                }

                baseType = baseType.BaseType;
            }

            return false;
        }

        private static bool HasServiceFactoryAttribute(System.Type x)
        {
            // Compares the text form of each attribute, such as
            // "[Namespace.ServiceFactoryAttribute(...)]", with an ordinal prefix match; a
            // different attribute whose name begins with the same text would also match.
            return x.GetCustomAttributesData().Where(a => a.ToString().StartsWith("[" + ServiceFactoryTypeFullName, StringComparison.Ordinal)).Count() > 0;
        }

        private static bool HasParameterLessConstructor(System.Type x)
        {
            // Only a public parameterless constructor counts, since GetConstructor with an empty
            // type array searches public instance constructors.
            return x.GetConstructor(new Type[0]) != null;
        }

        private static Type GetInterfaceOfFactory(Type svcFactory)
        {
            // SingleOrDefault throws when more than one matching attribute is present on the type.
            var attr = svcFactory.GetCustomAttributesData().Where(a => a.ToString().StartsWith("[" + ServiceFactoryTypeFullName, StringComparison.Ordinal)).SingleOrDefault();

            if (attr != null)
            {
                // The first constructor argument of the attribute is taken as the service
                // interface.
                return (Type)attr.ConstructorArguments.First().Value;
            }

            // With no attribute the factory type itself is returned; RegisterServices only calls
            // this for types that passed the attribute filter.
            return svcFactory;
        }

        /// <summary>
        /// Récupère un service en le créant si celui-ci n'existe pas.
        /// </summary>
        /// <typeparam name="TInterface">Type du service.</typeparam>
        /// <typeparam name="TDefaultFactory">Type du factory du service à enregistrer s'il n'existe pas.</typeparam>
        /// <param name="hub">Instance de hub.</param>
        /// <returns>Instance du service</returns>
        [SuppressMessage("Microsoft.Design", "CA1004:GenericMethodsShouldProvideTypeParameter", Justification = "Question d'écriture")]
        public static TInterface GetService<TInterface, TDefaultFactory>(this IHub hub)
            where TDefaultFactory : IServiceFactory, new()
        {
            Check.ArgumentNotNull(hub, "hub");

            // The default factory is registered only when none exists, and after that the service
            // is always resolved through the hub.
            if (!hub.ServiceExists<TInterface>())
            {
                hub.RegisterService<TInterface, TDefaultFactory>();
            }

            return hub.GetService<TInterface>();
        }
    }
}
