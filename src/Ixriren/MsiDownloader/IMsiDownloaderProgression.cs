using System;

namespace Ixriren.MsiDownloader
{
    /// <summary>
    /// Reports the steps and the progress of the downloader (the window, or its UI thread wrapper).
    /// </summary>
    internal interface IMsiDownloaderProgression
    {
        void ReportDownload();

        void ReportInstallation();

        void ReportExecution();

        void ReportWarning(string message);

        void ReportError(Exception exception);

        void ReportCompletion();

        void SetProgressionText(string text);

        void SetMaximum(int value);

        void SetPosition(int value);

        void SetIncrement(int value);

        void StepForward();
    }
}
