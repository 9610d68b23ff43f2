namespace Ixriren.Framework
{
    /// <summary>
    /// Names a log source: its code and its display name.
    /// </summary>
    public interface ILogSourceReference
    {
        string Source { get; }

        string SourceCode { get; }
    }
}
