namespace Ixriren.Framework.Collections
{
    /// <summary>
    /// How a <see cref="ThreadedQueue{T}"/> works its items: one after the other, or each in its
    /// own task.
    /// </summary>
    public enum ThreadedQueueMode
    {
        Sequential,
        Parallel
    }
}
