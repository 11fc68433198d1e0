/*
 * Provides a modal progress dialog whose background work is supplied by overriding
 * AsynchronizeMain. When the dialog is first shown it calls Setup and then starts the
 * BackgroundWorker, which runs AsynchronizeMain off the UI thread. Progress reports either start a
 * new stage, shown by its message, or give a percentage within the current stage, and the bar adds
 * up the shares of the finished stages. On completion the result chooses a message and the
 * DialogResult that closes the dialog.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;

namespace Calvelin.Scaner.SS
{
    /// <summary>
    /// 進捗表示ダイアログの基底クラスです.
    /// 表示されるとSetup関数を呼び、AsynchronizeMain関数をBackgroundWorkerで実行します.
    /// </summary>
    public class ProgressBox : Form
    {
        protected List<string> ProgressMessages = new List<string>();
        /// <summary>
        /// Each stage's share of the bar, indexed like ProgressMessages.
        /// </summary>
        protected List<int> ProgressPercentages = new List<int>();   // 各段階が占めるバーの割合
        protected SntlMsgId msgId_Complete;
        protected SntlMsgId msgId_Failure;
        protected SntlMsgId msgId_Cancel;
        /// <summary>
        /// Public flag read by MainForm after a scanner read to decide whether to mark the database
        /// modified.
        /// </summary>
        public bool bInitialRequest = false;

        private int Stage = 0;
        private Label messageLabel;
        private ProgressBar progressBar;
        private Button cancelButton;
        private BackgroundWorker worker;

        public ProgressBox()
        {
            InitializeComponent();
        }

        protected virtual void Setup()
        {
        }

        public virtual void AsynchronizeMain(BackgroundWorker Worker, DoWorkEventArgs Event)
        {
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // Setup runs before the worker starts, so anything it prepares, such as the stage
            // lists, is in place before progress reports arrive.
            Setup();
            worker.RunWorkerAsync();
        }

        private void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            AsynchronizeMain(worker, e);
        }

        /// <summary>
        /// Reportなら段階のメッセージとその段階の開始位置を、数値ならその段階内の位置を表示します.
        /// </summary>
        internal void worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            Report report = e.UserState as Report;
            int percentage = 0;
            if (report != null)
            {
                // Stages past the last message are clamped to it, so stage 7 with three messages
                // shows the third message.
                Stage = Math.Min(report.Stage, ProgressMessages.Count - 1);
                messageLabel.Text = ProgressMessages[Stage];
            }
            else if (Stage < ProgressPercentages.Count)
            {
                // Percentage within the stage is scaled by that stage's share: with shares 20, 50,
                // 30 in stage 1, a report of 40 gives 50 * 40 / 100 = 20, plus 20 for stage 0
                // below, so the bar shows 40.
                percentage = ProgressPercentages[Stage] * e.ProgressPercentage / 100;
            }
            for (int i = 0; i < Stage && i < ProgressPercentages.Count; i++)
            {
                percentage += ProgressPercentages[i];
            }
            // Clamped so shares that sum past the bar's maximum cannot make the assignment throw.
            progressBar.Value = Math.Min(percentage, progressBar.Maximum);
        }

        private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Cancelled)
            {
                DialogResult = DialogResult.Cancel;
            }
            else if (e.Error != null || e.Result != null)
            {
                SentinelMessage.Show(msgId_Failure, e.Error != null ? e.Error.Message : e.Result.ToString());
                DialogResult = DialogResult.Abort;
            }
            else
            {
                SentinelMessage.Show(msgId_Complete, SntlMsgLevel.Information);
                DialogResult = DialogResult.OK;
            }
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            if (SentinelMessage.Show(msgId_Cancel, SntlMsgLevel.Confirm) == DialogResult.OK)
            {
                // CancelAsync only requests cancellation; the dialog closes when AsynchronizeMain
                // returns with the cancellation recorded.
                worker.CancelAsync();
            }
        }

        #region Component designer generated code

        private void InitializeComponent()
        {
            this.messageLabel = new System.Windows.Forms.Label();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.cancelButton = new System.Windows.Forms.Button();
            this.worker = new System.ComponentModel.BackgroundWorker();
            this.SuspendLayout();
            // 
            // messageLabel
            // 
            this.messageLabel.Location = new System.Drawing.Point(12, 12);
            this.messageLabel.Name = "messageLabel";
            this.messageLabel.Size = new System.Drawing.Size(300, 20);
            // 
            // progressBar
            // 
            this.progressBar.Location = new System.Drawing.Point(12, 38);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(300, 20);
            // 
            // cancelButton
            // 
            this.cancelButton.Location = new System.Drawing.Point(237, 68);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.Text = "Cancel";
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // worker
            // 
            this.worker.WorkerReportsProgress = true;
            this.worker.WorkerSupportsCancellation = true;
            this.worker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.worker_DoWork);
            this.worker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.worker_ProgressChanged);
            this.worker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.worker_RunWorkerCompleted);
            // 
            // ProgressBox
            // 
            this.ClientSize = new System.Drawing.Size(324, 103);
            this.Controls.Add(this.messageLabel);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.cancelButton);
            this.ControlBox = false;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "ProgressBox";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }

        #endregion
    }
} // namespace Calvelin.Scaner.SS
