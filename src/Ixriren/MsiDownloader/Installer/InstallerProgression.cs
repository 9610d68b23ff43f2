/*
 * Adapts installer worker and MSI callbacks onto an IMsiDownloaderProgression. Status text is
 * forwarded when the worker starts and when each product begins, and progress-bar calls pass
 * straight through. Completion and failure are only recorded in fields, which the caller reads
 * once the run is over. Per-product end events and the MSI begin and end events do nothing.
 */
using Ixriren.Framework;
using Ixriren.MsiInstaller.Model;
using System;

namespace Ixriren.MsiDownloader.Installer
{
    internal class InstallerProgression : IInstallerProgression
    {
        private IMsiDownloaderProgression _progression;
        /// <summary>
        /// Set only by WorkerCompleted and never reset, so one instance describes a single run.
        /// </summary>
        private bool _installationCompleted;
        private Exception _installationError;

        public InstallerProgression(IMsiDownloaderProgression progression)
        {
            _progression = progression;
        }

        public bool InstallationCompleted { get { return _installationCompleted; } }

        public Exception InstallationError { get { return _installationError; } }

        public void WorkerInitializing()
        {
            _progression.SetProgressionText(MsiDownloaderMessageConstants.InstallationInitialize);
        }

        public void WorkerBeginInstall(string msiProductName)
        {
            _progression.SetProgressionText(MsiDownloaderMessageConstants.GetInstallationInstallProduct(msiProductName));
        }

        public void WorkerEndInstall(string msiProductName)
        {
        }

        public void WorkerCompleted()
        {
            _installationCompleted = true;
        }

        public void WorkerFailed(Exception exception, string msiProductName)
        {
            Check.CheckIsNotNull(exception, () => Check.ThrowNull("exception"));

            // A later failure overwrites an earlier one, so only the last reported exception is
            // kept.
            _installationError = exception;
        }

        public void MsiBeginInstall(string msiProductName)
        {
        }

        public void MsiEndInstall(string msiProductName)
        {
        }

        /// <summary>
        /// The product name is dropped on every Msi* call, so progress from several products drives
        /// one shared bar.
        /// </summary>
        public void MsiSetIncrement(string msiProductName, int value)
        {
            _progression.SetIncrement(value);
        }

        public void MsiSetMaximum(string msiProductName, int value)
        {
            _progression.SetMaximum(value);
        }

        public void MsiSetPosition(string msiProductName, int value)
        {
            _progression.SetPosition(value);
        }

        public void MsiStepForward(string msiProductName)
        {
            _progression.StepForward();
        }
    }
}
