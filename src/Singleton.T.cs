using System;
using System.Diagnostics.CodeAnalysis;
using Ixriren.Framework.Windows;

namespace Ixriren.Framework
{
	/// <summary>
	/// Singleton generic class. This is a doublon check locked.
	/// </summary>
	/// <typeparam name="T">Type of influceable class.</typeparam>
	/// <typeparam name="TSingletonFactory">Type of factory.</typeparam>
	[SuppressMessage("Microsoft.Design", "CA1053:StaticHolderTypesShouldNotHaveConstructors",
		Justification = "The class has derived types")]
	public class Singleton<T, TSingletonFactory>
		where T : class
		where TSingletonFactory : IFactory, new()
	{
		#region Singleton

		/// <summary>
		/// Implementation for singleton design patern. This a doublon check locked.
		/// </summary>
        [SuppressMessage("Microsoft.Design", "CA1000:DoNotDeclareStaticMembersOnGenericTypes")]
		public static T Instance
		{
			get
			{
				// Double-checked locking: the first test avoids the lock once the instance exists,
				// and the second stops two threads from both creating one.
				if (_instance == null)
				{
					lock (_lock)
					{
						if (_instance == null)
						{
							// If the factory throws or returns null, _instance stays null and the
							// next access tries again.
							_instance = new TSingletonFactory().CreateInstance<T>();
						}
					}
				}
				return _instance;
			}
		}

		//Default value for generic
		private static object _lock = new object();
		private static T _instance = default(T);

		#endregion
	}
}
