namespace Ixriren.Framework.Diagnostics
{
    /// <summary>
    /// A category of log entries: its name and the code that switches it on or off.
    /// </summary>
    public interface ILogCategory
    {
        string Category { get; }

        string CategoryCode { get; }
    }
}
