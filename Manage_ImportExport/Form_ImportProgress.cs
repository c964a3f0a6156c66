/*
 * Shows import progress in a modal dialog that a worker thread updates and closes. ShowProgress
 * resets IsShown and blocks in ShowDialog; the worker calls CloseOK or CloseError, and CloseWith
 * either marshals the close onto the UI thread or, when the window is not shown yet, keeps the
 * result in pendingResult for OnShown to apply.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Manage_ImportExport
{
    /// <summary>
    /// インポートの進捗ダイアログ。ShowProgress で表示し、ワーカーが CloseOK (OK) または CloseError (Abort) で閉じる。
    /// Cancel ボタン (IsEnableCancel) は Cancel で閉じる。
    /// </summary>
    public class Form_ImportProgress : Form
    {
        private ProgressBar progressBar;
        private Button button_Cancel;
        //ワーカーが表示される前に閉じたときの結果 (表示されたときに閉じる)
        private readonly object closeLock = new object();
        private DialogResult pendingResult = DialogResult.None;

        public Form_ImportProgress()
        {
            this.progressBar = new ProgressBar { Location = new Point(12, 12), Size = new Size(320, 23), Minimum = 0 };
            this.button_Cancel = new Button { Text = "Cancel", Location = new Point(257, 45), Size = new Size(75, 23), DialogResult = DialogResult.Cancel };
            this.ClientSize = new Size(344, 80);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.button_Cancel);
            this.CancelButton = this.button_Cancel;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            // With no title-bar buttons, the dialog ends through Cancel or the worker's close
            // calls rather than a title-bar close.
            this.ControlBox = false;
        }

        //表示された (ワーカーはこれを待ってから閉じる)
        public bool IsShown { get; private set; }

        public bool IsEnableCancel
        {
            get { return button_Cancel.Enabled; }
            set { button_Cancel.Enabled = value; }
        }

        public int Maximum
        {
            get { return progressBar.Maximum; }
            // A negative maximum becomes 0.
            set { progressBar.Maximum = Math.Max(value, 0); }
        }

        //進捗 (0～Maximum に収める)
        public int Current
        {
            get { return progressBar.Value; }
            // With Maximum 100, 150 is stored as 100 and -5 as 0, so a worker overshooting its
            // count does not make the ProgressBar throw.
            set { progressBar.Value = Math.Min(Math.Max(value, 0), progressBar.Maximum); }
        }

        public DialogResult ShowProgress()
        {
            IsShown = false;
            return ShowDialog();
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            DialogResult pending;
            // Setting IsShown and taking the pending result in one lock means a concurrent
            // CloseWith either stores its result before this reads it or sees IsShown true, so the
            // result cannot be lost.
            lock (closeLock)
            {
                IsShown = true;
                pending = pendingResult;
                pendingResult = DialogResult.None;
            }
            // The worker finished before the window was shown.
            if (pending != DialogResult.None)
            {
                CloseWith(pending);
            }
        }

        //ワーカーから閉じる
        public void CloseOK()
        {
            CloseWith(DialogResult.OK);
        }

        public void CloseError()
        {
            CloseWith(DialogResult.Abort);
        }

        private void CloseWith(DialogResult result)
        {
            lock (closeLock)
            {
                if (!IsShown)
                {
                    // A second call before showing overwrites the first.
                    pendingResult = result;
                    return;
                }
            }
            if (InvokeRequired)
            {
                // Invoke blocks the worker until the UI thread has run CloseWith again, where
                // IsShown is already true.
                Invoke(new Action<DialogResult>(CloseWith), result);
                return;
            }
            // Setting DialogResult ends ShowDialog, which hands this value back to the caller of
            // ShowProgress.
            DialogResult = result;
            Close();
        }
    }
}
