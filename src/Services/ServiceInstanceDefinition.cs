/*
 * Holds what the hub needs to hand out one registered service: a creator delegate, a hosting mode
 * and, for singletons, the cached instance. CreateInstance runs the creator once and reuses its
 * result when HostingMode is Singleton, and runs it on every call otherwise. Any object the
 * creator returns that is an IServiceFactory is replaced by what that factory builds for
 * typeof(object). FactoryPassThrough wraps an existing object so that this step hands it back
 * unchanged.
 */
using System;
using Ixriren.Framework.Common.Helpers;

namespace Ixriren.Framework.Services
{
	internal class ServiceInstanceDefinition
	{
		private Object _instance;

		public string TypeAsString { get; set; }

		public string RegisterAs { get; set; }

		public Object ActualInstance { get{ return _instance; } }

		public object CreateInstance(IHub hub)
		{
			if (HostingMode == ServiceHostingMode.Singleton)
			{
				// Double-checked lock on this instance, so concurrent first calls build only one
				// singleton.
				if (_instance == null)
					lock(this)
					if (_instance == null)
						_instance = CreateInstanceFromCreator(hub);

				return _instance;
			}
			else
				return CreateInstanceFromCreator(hub);
		}

		public Func<ServiceInstanceDefinition, Object> InstanceCreator { get; set; }

		public bool Loaded { get; set; }

		public ServiceHostingMode HostingMode { get; set; }

		private object CreateInstanceFromCreator(IHub hub)
		{
			return InstanceCreator(this).Returns(y => CheckInstanceIsFactory(hub, y));
		}

		private static Object CheckInstanceIsFactory(IHub hub, Object instance)
		{
			var factoryCandidate = instance as IServiceFactory;
			if (factoryCandidate != null)
				instance = factoryCandidate.CreateInstance(hub, typeof(object));

			return instance;
		}
	}

	internal class FactoryPassThrough : IServiceFactory, IFactory
	{
		private Object _instance;

		public FactoryPassThrough(Object instance)
		{
			_instance = instance;
		}

		public object CreateInstance(string serviceType)
		{
			throw new NotSupportedException();
		}

		public object CreateInstance(Type serviceType)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// The only overload that works: it ignores hub and serviceType and returns the wrapped
		/// object.
		/// </summary>
		public Object CreateInstance(IHub hub, Type serviceType)
		{
			return _instance;
		}

		public T CreateInstance<T>()
		{
			throw new NotSupportedException();
		}
	}
}
