using System;

namespace Ixriren.Framework
{
    /// <summary>
    /// Runs an action and hands what it throws to a handler; the handler returns true when the
    /// exception is dealt with, false to let it go on.
    /// </summary>
    public interface IExceptionHandler
    {
        void TryCatch(Action action, Func<Exception, bool> handler);
    }
}
