/*
 * Shows a fixed-size window that reports the steps and progress of a kit download, installation
 * and optional execution driven by MsiDownloaderPresenter, and asks the user for credentials when
 * asked to. The constructor registers the form as credential handler and builds the presenter;
 * each gets a wrapper holding the form and the SynchronizationContext current at construction. The
 * presenter only starts once the form is shown. From then on it calls the Report and Set methods
 * to change the step label, the detail text and the progress bar, and ReportCompletion ends the
 * application.
 */
using Ixriren.Framework.ServiceModel;
using Ixriren.Framework.Services;
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Net;
using System.Threading;
using System.Windows.Forms;

namespace Ixriren.MsiDownloader
{
    internal class MsiDownloaderForm : Form, IMsiDownloaderProgression, ICredentialsHandler
    {
        /// <summary>
        /// Created in the constructor and started from the Shown handler; ReportInstallation and
        /// the cancel button also use it.
        /// </summary>
        private MsiDownloaderPresenter _kitInstallerPresenter;

        private IContainer components;
        private Label _lblStepText;
        private ProgressBar _progressBar;
        private Panel pnlContent;
        private Label _lblStepProgressionText;
        private Button _butCancel;
        private Panel pnlStatus;

        public MsiDownloaderForm(MsiDownloaderOptions options)
        {
            InitializeComponent();
            (HubFactory.GetHub("Ixriren.MsiDownloader").GetService<ICredentialsUpdaterService>() as CredentialsUpdaterService).SetCredentialHandler(new CredentialHandlerWrapper(this, SynchronizationContext.Current));
            // The presenter talks to the form only through this wrapper, never to the form
            // directly.
            this._kitInstallerPresenter = new MsiDownloaderPresenter(options, new MsiDownloaderProgressionWrapper(this, SynchronizationContext.Current));
        }

        #region IKitDownloaderView Membres //

        public void ReportDownload()
        {
            // Download and automatic execution steps never allow cancelling; only installation
            // may.
            this.CancelEnabled(false);
            this._lblStepText.Text = MsiDownloaderMessageConstants.Download;
            DownloaderTraceSource.Trace(System.Diagnostics.TraceEventType.Information, MsiDownloaderMessageConstants.Download);
            // Clears the detail text left over from the previous step.
            this.SetProgressionText(string.Empty);
        }

        public void ReportInstallation()
        {
            // Cancel is offered only when the presenter reports both a product installation and an
            // installer that supports cancellation.
            this.CancelEnabled(this._kitInstallerPresenter.ProductInstallation && this._kitInstallerPresenter.InstallSupporsCancellation);
            this._lblStepText.Text = MsiDownloaderMessageConstants.Installation;
            DownloaderTraceSource.Trace(System.Diagnostics.TraceEventType.Information, MsiDownloaderMessageConstants.Installation);
            this.SetProgressionText(string.Empty);
        }

        public void ReportExecution()
        {
            this.CancelEnabled(false);
            this._lblStepText.Text = MsiDownloaderMessageConstants.AutomaticExecution;
            DownloaderTraceSource.Trace(System.Diagnostics.TraceEventType.Information, MsiDownloaderMessageConstants.AutomaticExecution);
            this.SetProgressionText(string.Empty);
        }

        public void ReportCompletion()
        {
            this.CancelEnabled(false);
            // Exit closes every open form and ends the message loop, so no further reports are
            // shown after this call.
            System.Windows.Forms.Application.Exit();
        }

        public void ReportWarning(string warning)
        {
            var message = MsiDownloaderMessageConstants.ReportWarning + Environment.NewLine + warning;

            DownloaderTraceSource.Trace(System.Diagnostics.TraceEventType.Warning, message);

            // Modal: the calling thread waits until the user dismisses the box; the title carries
            // the program version, unlike the window title.
            RtlAwareMessageBox.Show(this, message, MsiDownloaderMessageConstants.GetExeName(Program.ProgramVersion), MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1, (MessageBoxOptions)0);
        }

        public void ReportError(Exception exception)
        {
            var message = MsiDownloaderMessageConstants.ReportError + Environment.NewLine + exception.Message;

            DownloaderTraceSource.Trace(System.Diagnostics.TraceEventType.Error, message);

            RtlAwareMessageBox.Show(this, message, MsiDownloaderMessageConstants.GetExeName(Program.ProgramVersion), MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, (MessageBoxOptions)0);
        }
        #endregion //

        #region IKitDownloaderProgression Membres //

        public void SetProgressionText(string value)
        {
            this._lblStepProgressionText.Text = value;
        }

        public void SetMaximum(int value)
        {
            this._progressBar.Maximum = value;
        }

        public void SetPosition(int value)
        {
            // ProgressBar.Value throws ArgumentOutOfRangeException for a value outside
            // Minimum..Maximum, so SetMaximum must come first.
            this._progressBar.Value = value;
        }

        public void SetIncrement(int value)
        {
            this._progressBar.Step = value;
        }

        public void StepForward()
        {
            // Increment clamps at Maximum; with the designer Step of 4 and a Maximum of 100, 25
            // calls fill the bar.
            this._progressBar.Increment(this._progressBar.Step);
        }
        #endregion //

        #region ICredentialsHandler Members //

        public bool UpdateCredentials(string resource, NetworkCredential currentCredential, out NetworkCredential newCredential)
        {
            // The dialog is disposed when the method returns, after its Credential has been read.
            using (var form = new CredentialsForm())
            {
                form.Credential = currentCredential;
                form.Resource = resource;

                var dlgResult = form.ShowDialog(this);

                if (dlgResult == DialogResult.OK)
                {
                    newCredential = form.Credential;
                }
                else
                {
                    // Any result other than OK, including closing the dialog, counts as a refusal
                    // with no credential.
                    newCredential = null;
                }

                return dlgResult == DialogResult.OK;
            }
        }

        public bool UpdateProxyCredentials(string resource, NetworkCredential currentCredential, out NetworkCredential newCredential)
        {
            using (var form = new CredentialsForm())
            {
                form.Credential = currentCredential;
                // Same flow as UpdateCredentials; only the resource shown to the user is reworded
                // as a proxy for that resource.
                form.Resource = MsiDownloaderMessageConstants.GetProxyFor(resource);

                var dlgResult = form.ShowDialog(this);

                if (dlgResult == DialogResult.OK)
                {
                    newCredential = form.Credential;
                }
                else
                {
                    newCredential = null;
                }

                return dlgResult == DialogResult.OK;
            }
        }
        #endregion //

        #region Form Events //

        private void KitInstallerForm_Load(object sender, EventArgs e)
        {
            // The window title uses an empty version, while message boxes pass
            // Program.ProgramVersion.
            this.Text = MsiDownloaderMessageConstants.GetExeName(string.Empty);
        }

        private void KitInstallerForm_Shown(object sender, EventArgs e)
        {
            // Starting here rather than in Load means the window is already visible when the first
            // progress report arrives.
            this._kitInstallerPresenter.Start();
        }

        private void butCancel_Click(object sender, EventArgs e)
        {
            // The button is clickable only while CancelEnabled(true) is in force.
            this._kitInstallerPresenter.CancelInstall();
        }
        #endregion //

        #region Internal //

        private void CancelEnabled(bool enabled)
        {
            this._butCancel.Enabled = enabled;
            if (enabled)
            {
                this._butCancel.BackColor = Color.White;
            }
            else
            {
                // Same grey as the designer gives the button initially.
                this._butCancel.BackColor = Color.FromArgb(171, 171, 171);
            }
        }
        #endregion //

        #region IDisposable membres //

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }
        #endregion //

        #region Windows Form Designer generated code //

        /// <summary>
        /// ApplyResources loads each control's localized size, position and text from the form's
        /// resources. Suspend and Resume layout around the setup avoid relayout for every property
        /// change.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA2204:Literals should be spelled correctly", MessageId = "Yourcegid")]
        [SuppressMessage("Microsoft.Globalization", "CA1303:Do not pass literals as localized parameters", MessageId = "System.Windows.Forms.Control.set_Text(System.String)")]
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(MsiDownloaderForm));
            this._lblStepText = new Label();
            this._progressBar = new ProgressBar();
            this._butCancel = new Button();
            this._lblStepProgressionText = new Label();
            this.pnlContent = new Panel();
            this.pnlStatus = new Panel();
            this.pnlContent.SuspendLayout();
            this.pnlStatus.SuspendLayout();
            this.SuspendLayout();
            //
            // _lblStepText
            //
            this._lblStepText.BackColor = Color.Transparent;
            resources.ApplyResources(this._lblStepText, "_lblStepText");
            this._lblStepText.Name = "_lblStepText";
            //
            // _progressBar
            //
            this._progressBar.ForeColor = Color.FromArgb(139, 165, 190);
            resources.ApplyResources(this._progressBar, "_progressBar");
            this._progressBar.Name = "_progressBar";
            this._progressBar.Step = 4;
            //
            // _butCancel
            //
            this._butCancel.BackColor = Color.FromArgb(171, 171, 171);
            resources.ApplyResources(this._butCancel, "_butCancel");
            this._butCancel.Name = "_butCancel";
            this._butCancel.UseVisualStyleBackColor = true;
            this._butCancel.Click += new EventHandler(this.butCancel_Click);
            //
            // _lblStepProgressionText
            //
            this._lblStepProgressionText.BackColor = Color.Transparent;
            resources.ApplyResources(this._lblStepProgressionText, "_lblStepProgressionText");
            this._lblStepProgressionText.Name = "_lblStepProgressionText";
            //
            // pnlContent
            //
            this.pnlContent.Controls.Add(this._lblStepText);
            this.pnlContent.Controls.Add(this._lblStepProgressionText);
            resources.ApplyResources(this.pnlContent, "pnlContent");
            this.pnlContent.Name = "pnlContent";
            //
            // pnlStatus
            //
            this.pnlStatus.BackColor = Color.FromArgb(95, 120, 144);
            this.pnlStatus.Controls.Add(this._progressBar);
            this.pnlStatus.Controls.Add(this._butCancel);
            resources.ApplyResources(this.pnlStatus, "pnlStatus");
            this.pnlStatus.Name = "pnlStatus";
            //
            // MsiDownloaderForm
            //
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(243, 247, 251);
            this.ControlBox = false;
            this.Controls.Add(this.pnlContent);
            this.Controls.Add(this.pnlStatus);
            this.ForeColor = Color.FromArgb(95, 120, 144);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MsiDownloaderForm";
            this.Load += new EventHandler(this.KitInstallerForm_Load);
            this.Shown += new EventHandler(this.KitInstallerForm_Shown);
            this.pnlContent.ResumeLayout(false);
            this.pnlStatus.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion //
    }
}
