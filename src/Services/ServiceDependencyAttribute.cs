using System;
using Ixriren.Framework.Common.Helpers;

namespace Ixriren.Framework.Services
{
	/// <summary>
	/// Decorates types that must be instantiated by the Framework
	/// </summary>
	/// <remarks>"You have to put an attribute on a service implementation in order to not break the old behaviours"</remarks>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class ServiceDependencyAttribute : Attribute
	{
		private Type _dependency;
		/// <summary>
		/// Initializes a new instance of the <see cref="ServiceDependencyAttribute"/> class
		/// </summary>
		/// <param name="dependency">a <see cref="Type"/> assignable to a class tagged with the <see cref="ServiceAttribute"/> defining what's required by a marked service</param>
		public ServiceDependencyAttribute(Type dependency)
		{
			// Rejects null when the attribute is constructed, which is when its usage is read
			// through reflection rather than at compile time.
			Check.ArgumentNotNull(dependency, "dependency");
			_dependency = dependency;
		}

		/// <summary>
		/// Gets the dependency of a service.
		/// </summary>
		/// <value>A type assignable to a class tagged with a <see cref="ServiceDependencyAttribute"/>.</value>
		public Type Dependency
		{
			get { return _dependency; }
		}

	}
}
