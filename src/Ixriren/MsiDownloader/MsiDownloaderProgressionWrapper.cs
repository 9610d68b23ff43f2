/*
 * Decorates another IMsiDownloaderProgression so that each call runs through a
 * SynchronizationContext when one is given. This lets background work update a progression object
 * that belongs to another thread. Every interface method simply forwards its call through
 * UIInvoke.
 */
using System.Threading;

namespace Ixriren.MsiDownloader
{
    internal class MsiDownloaderProgressionWrapper : IMsiDownloaderProgression
    {
        private SynchronizationContext _context;
        private IMsiDownloaderProgression _wrapped;

        public MsiDownloaderProgressionWrapper(IMsiDownloaderProgression wrapped, SynchronizationContext context)
        {
            _context = context;
            _wrapped = wrapped;
        }

        public void ReportDownload()
        {
            UIInvoke(x => x.ReportDownload());
        }

        public void ReportInstallation()
        {
            UIInvoke(x => x.ReportInstallation());
        }

        public void ReportExecution()
        {
            UIInvoke(x => x.ReportExecution());
        }

        public void ReportWarning(string warning)
        {
            UIInvoke(x => x.ReportWarning(warning));
        }

        public void ReportError(System.Exception exception)
        {
            UIInvoke(x => x.ReportError(exception));
        }

        public void ReportCompletion()
        {
            UIInvoke(x => x.ReportCompletion());
        }

        public void SetProgressionText(string value)
        {
            UIInvoke(x => x.SetProgressionText(value));
        }

        public void SetMaximum(int value)
        {
            UIInvoke(x => x.SetMaximum(value));
        }

        public void SetPosition(int value)
        {
            UIInvoke(x => x.SetPosition(value));
        }

        public void SetIncrement(int value)
        {
            UIInvoke(x => x.SetIncrement(value));
        }

        public void StepForward()
        {
            UIInvoke(x => x.StepForward());
        }

        private void UIInvoke(System.Action<IMsiDownloaderProgression> callback)
        {
            if (_context != null)
            {
                // Send is synchronous: the caller waits until the wrapped object has handled the
                // call on the context's thread, so updates keep their order. The state argument
                // goes unused, because the lambda captures the callback.
                _context.Send((view) =>
                {
                    callback(_wrapped);
                }, _wrapped);
                return;
            }

            // With no context, the call runs directly on the calling thread.
            callback(_wrapped);
        }
    }
}
