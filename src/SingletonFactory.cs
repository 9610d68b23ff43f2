/*
 * Creates instances of types that have no public constructor by invoking their private
 * parameterless one; the factory interface method only forwards to it.
 */
using System;
using System.Reflection;

namespace Ixriren.Framework
{
	public sealed class SingletonFactory : Framework.IFactory
	{
		public SingletonFactory()
		{
		}

		internal static T CreateSingletonInstance<T>()
		{
			Type type = typeof(T);
			if (type.GetConstructors().Length > 0)
			{
				throw new SingletonException(type);
			}
			// Protected or internal parameterless constructors fail this check too, so only a
			// private one is accepted.
			ConstructorInfo constructor = type.GetConstructor(BindingFlags.Instance | BindingFlags.NonPublic, null, new Type[0], new ParameterModifier[0]);
			if (constructor == null || !constructor.IsPrivate)
			{
				throw new SingletonException(type);
			}
			return (T)constructor.Invoke(new object[0]);
		}
		
		T Framework.IFactory.CreateInstance<T>()
		{
			return SingletonFactory.CreateSingletonInstance<T>();
		}
	}
}
