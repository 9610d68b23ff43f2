using System;

namespace Ixriren.Framework.IO
{
    /// <summary>
    /// Watches the files of a folder that match a filter, and tells the names of those that change.
    /// </summary>
    public interface IDomainFileWatcher
    {
        string Domain { get; }

        string Path { get; }

        string Filter { get; }

        TimeSpan Throttle { get; }

        IObservable<string> GetObservable();
    }
}
