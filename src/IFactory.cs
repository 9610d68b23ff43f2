namespace Ixriren.Framework
{
    /// <summary>
    /// Creates instances of a type.
    /// </summary>
    public interface IFactory
    {
        T CreateInstance<T>();
    }
}
