using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace Ixriren.Framework.Services
{
    /// <summary>
    /// Usine de base pour les services
    /// </summary>
    public class BaseServiceFactory : IServiceFactory
    {
        private Type _serviceImplementationType;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="serviceImplementationType">Type implemententant le service</param>
        protected BaseServiceFactory(Type serviceImplementationType)
        {
            Check.CheckIsNotNull(serviceImplementationType, () => { Check.ThrowNull("serviceImplementationType"); });

            // Only a public instance constructor with no parameters is found. Checking it here
            // makes a wrong type fail when the factory is built, not on the first
            // Activator.CreateInstance call.
            if (serviceImplementationType.GetConstructor(new Type[] { }) == null)
                throw new ArgumentException("Le paramètre serviceImplementationType doit posséder un constructeur public sans paramètres.");

            _serviceImplementationType = serviceImplementationType;
        }

        /// <summary>
        /// Type implementing the service.
        /// </summary>
        protected Type ServiceImplementationType
        {
            get
            {
                return _serviceImplementationType;
            }
        }

        /// <seealso cref="IServiceFactory.CreateInstance()" />
        public T CreateInstance<T>()
        {
            return (T)CreateInstance(null, typeof(T));
        }

        /// <seealso cref="IFactory.CreateInstance(string)" />
        [Obsolete("Utiliser CreateInstance(IHub, string)")]
        public object CreateInstance(string serviceType)
        {
            // Type.GetType returns null for a name it cannot resolve, and IsCastableTo then fails
            // inside IsSubclassOf with ArgumentNullException.
            return CreateInstance(null, Type.GetType(serviceType));
        }

        /// <seealso cref="IFactory.CreateInstance(string)" />
        [Obsolete("Utiliser CreateInstance(IHub, string)")]
        public object CreateInstance(Type serviceType)
        {
            return CreateInstance(null, serviceType);
        }

        /// <seealso cref="IServiceFactory.CreateInstance(string, Hub)" />
        public virtual object CreateInstance(IHub hub, Type serviceType)
        {
            // serviceType must be the implementation type, a base class of it, or an interface it
            // implements. The hub is not used, and a new instance is created on every call.
            if (!IsCastableTo(_serviceImplementationType, serviceType))
                throw HubManagerException.Create_ServiceDoesNotMatchImplementation(serviceType, _serviceImplementationType);
            
            return Activator.CreateInstance(_serviceImplementationType);
        }

        /// <summary>
        /// Covers identity, class inheritance and interfaces, including interfaces inherited from
        /// base types. Generic variance is not considered: a type implementing
        /// IEnumerable&lt;string&gt; is not castable to IEnumerable&lt;object&gt; here.
        /// </summary>
        internal static bool IsCastableTo(Type originalType, Type destinationType)
        {
            return originalType.Equals(destinationType) ||
                   originalType.IsSubclassOf(destinationType) ||
                   originalType.GetInterfaces().Any(i => i.Equals(destinationType));
        }
    }

    /// <summary>
    /// Usine de base pour les services
	/// </summary>
	/// <typeparam name="T">Type du service</typeparam>
    /// <remarks>Par defaut le service sera instancié en singleton (le même objet retourné)</remarks>
    public class BaseServiceFactory<T> : BaseServiceFactory, IServiceFactory<T>
	{
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="serviceImplementationType">
        /// Type implementing the service.
        /// Must be castable to <typeparamref name="T"/>.
        /// </param>
        /// <exception cref="HubManagerException">
        /// <paramref name="serviceImplementationType"/> must inherits or implements <typeparamref name="T"/>.
        /// </exception>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Argument is validated through the base call")]
        protected BaseServiceFactory(Type serviceImplementationType)
            : base(serviceImplementationType)
		{
			// The base constructor has already rejected null, so this check only has to compare
			// against T. A mismatch fails when the factory is built.
			if (!IsCastableTo(serviceImplementationType, typeof(T)))
			{
				throw HubManagerException.Create_ServiceDoesNotMatchImplementation(typeof(T), serviceImplementationType);
			}
        }

        /// <seealso cref="IServiceFactory{T}.CreateInstance()"/>
        public T CreateInstance()
		{
			return CreateInstance(null);
		}

        /// <seealso cref="IServiceFactory{T}.CreateInstance(Hub)"/>
        public virtual T CreateInstance(IHub hub)
        {
            // Creates a new instance on every call. The type was checked against T once, in the
            // constructor.
            return (T) Activator.CreateInstance(ServiceImplementationType);
        }

        /// <seealso cref="IServiceFactory.CreateInstance(IHub, Type)"/>
        public sealed override object CreateInstance(IHub hub, Type serviceType)
        {
            // Sealed so that the non-generic path always goes through CreateInstance(IHub).
            // serviceType is not examined here, and subclasses override only the typed overload.
            return CreateInstance(hub);
        }
    }
}
