namespace Ixriren.Framework.Linq
{
    /// <summary>
    /// An item of a join with what was joined to it.
    /// </summary>
    internal class JoinGroup<TSource, TJoined>
    {
        public JoinGroup(TSource source, TJoined joined)
        {
            Source = source;
            Joined = joined;
        }

        public TSource Source { get; private set; }

        public TJoined Joined { get; private set; }
    }
}
