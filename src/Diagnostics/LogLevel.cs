namespace Ixriren.Framework.Diagnostics
{
    /// <summary>
    /// Level of a log entry. Each value plus one is the matching <see cref="System.Diagnostics.TraceLevel"/>.
    /// </summary>
    public enum LogLevel
    {
        Error = 0,
        Warning = 1,
        Information = 2,
        Verbose = 3
    }
}
