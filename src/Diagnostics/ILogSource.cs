namespace Ixriren.Framework.Diagnostics
{
    /// <summary>
    /// A source of log entries, filtered by level and category.
    /// </summary>
    public interface ILogSource
    {
        string Code { get; }

        string Name { get; }

        bool ShouldLogError { get; }

        bool ShouldLogWarning { get; }

        bool ShouldLogInformation { get; }

        bool ShouldLogVerbose { get; }

        bool ShouldLog(LogLevel level);

        bool ShouldLogCategory(string category);

        void Log(LogLevel level, string category, string message);

        void LogFormat(LogLevel level, string category, string format, params object[] args);
    }
}
