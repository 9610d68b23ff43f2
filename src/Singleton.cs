namespace Ixriren.Framework
{
	/// <summary>
	/// Implementation for classe <see cref="Singleton&lt;T, TSingletonFactory&gt;"/>.
	/// </summary>
	/// <typeparam name="T">The Singleton type.</typeparam>
	public sealed class Singleton<T>: Singleton<T, SingletonFactory>
		where T : class
	{
	}
}
