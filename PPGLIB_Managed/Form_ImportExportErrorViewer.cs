using System;
using System.Drawing;
using System.Windows.Forms;

namespace PPGLIB_Managed
{
    /// <summary>
    /// Shows the log of an import or export: the rows that were rejected, one message a line.
    /// </summary>
    public class Form_ImportExportErrorViewer : Form
    {
        #region フィールド
        private TextBox textBox_Log;
        private Button button_Close;
        #endregion

        #region プロパティ
        public string Title
        {
            get { return Text; }
            set { Text = value; }
        }

        public string LogText
        {
            get { return textBox_Log.Text; }
            set { textBox_Log.Text = value; }
        }
        #endregion

        #region コンストラクタ
        public Form_ImportExportErrorViewer()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.textBox_Log = new TextBox();
            this.button_Close = new Button();
            this.SuspendLayout();
            // 
            // textBox_Log
            // 
            this.textBox_Log.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.textBox_Log.BackColor = SystemColors.Window;
            this.textBox_Log.Location = new Point(12, 12);
            this.textBox_Log.Multiline = true;
            this.textBox_Log.Name = "textBox_Log";
            this.textBox_Log.ReadOnly = true;
            this.textBox_Log.ScrollBars = ScrollBars.Both;
            this.textBox_Log.Size = new Size(560, 300);
            this.textBox_Log.TabIndex = 1;
            this.textBox_Log.WordWrap = false;
            // 
            // button_Close
            // 
            this.button_Close.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.button_Close.DialogResult = DialogResult.Cancel;
            this.button_Close.Location = new Point(497, 322);
            this.button_Close.Name = "button_Close";
            this.button_Close.Size = new Size(75, 25);
            this.button_Close.TabIndex = 0;
            this.button_Close.Text = "Close";
            // 
            // Form_ImportExportErrorViewer
            // 
            this.AcceptButton = this.button_Close;
            this.CancelButton = this.button_Close;
            this.ClientSize = new Size(584, 359);
            this.Controls.Add(this.textBox_Log);
            this.Controls.Add(this.button_Close);
            this.MinimizeBox = false;
            this.MinimumSize = new Size(300, 200);
            this.Name = "Form_ImportExportErrorViewer";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Log View";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        #region メソッド
        /// <summary>
        /// Shows the log until the user closes it, then releases the form.
        /// </summary>
        public void ShowImportExportError()
        {
            // Places the caret at the start with nothing highlighted.
            textBox_Log.Select(0, 0);
            // Enter and Esc both close through button_Close.
            ActiveControl = button_Close;
            ShowDialog();
            // Forms shown with ShowDialog are not disposed on close, so it happens here; the
            // instance cannot be shown again.
            Dispose();
        }
        #endregion
    }
}
