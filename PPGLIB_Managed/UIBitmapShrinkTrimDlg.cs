/*
 * Shows a modal dialog that asks whether a picture larger than the screen is shrunk to fit or
 * trimmed to the screen size. ShowShrinkTrimDlg opens it over the owner, and Result reads the
 * radio buttons once it closes. Enter and Esc act as OK and Cancel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PPGLIB_Managed
{
    /// <summary>
    /// Asks how a picture larger than the screen is taken in: shrunk to fit the screen, or trimmed
    /// to the screen size.
    /// </summary>
    public class UIBitmapShrinkTrimDlg : Form
    {
        public enum ShrinkORTrim
        {
            Shrink,
            Trim,
        }

        #region フィールド
        private Label label_Message;
        private RadioButton radioButton_Shrink;
        private RadioButton radioButton_Trim;
        private Button button_OK;
        private Button button_Cancel;
        #endregion

        #region プロパティ
        public ShrinkORTrim Result
        {
            // Shrink starts checked, so Result is Shrink unless Trim was picked. Result reads the
            // buttons even after Cancel, so callers check the DialogResult first.
            get { return radioButton_Trim.Checked ? ShrinkORTrim.Trim : ShrinkORTrim.Shrink; }
        }
        #endregion

        #region コンストラクタ
        public UIBitmapShrinkTrimDlg()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.label_Message = new Label();
            this.radioButton_Shrink = new RadioButton();
            this.radioButton_Trim = new RadioButton();
            this.button_OK = new Button();
            this.button_Cancel = new Button();
            this.SuspendLayout();
            // 
            // label_Message
            // 
            this.label_Message.Location = new Point(12, 12);
            this.label_Message.Name = "label_Message";
            this.label_Message.Size = new Size(300, 32);
            this.label_Message.Text = "The picture is larger than the screen. How should it be taken in?";
            // 
            // radioButton_Shrink
            // 
            this.radioButton_Shrink.Checked = true;
            this.radioButton_Shrink.Location = new Point(24, 50);
            this.radioButton_Shrink.Name = "radioButton_Shrink";
            this.radioButton_Shrink.Size = new Size(288, 20);
            this.radioButton_Shrink.TabIndex = 0;
            this.radioButton_Shrink.TabStop = true;
            this.radioButton_Shrink.Text = "Shrink the picture to fit the screen";
            // 
            // radioButton_Trim
            // 
            this.radioButton_Trim.Location = new Point(24, 74);
            this.radioButton_Trim.Name = "radioButton_Trim";
            this.radioButton_Trim.Size = new Size(288, 20);
            this.radioButton_Trim.TabIndex = 1;
            this.radioButton_Trim.Text = "Trim the picture to the screen size";
            // 
            // button_OK
            // 
            this.button_OK.DialogResult = DialogResult.OK;
            this.button_OK.Location = new Point(156, 108);
            this.button_OK.Name = "button_OK";
            this.button_OK.Size = new Size(75, 25);
            this.button_OK.TabIndex = 2;
            this.button_OK.Text = "OK";
            // 
            // button_Cancel
            // 
            this.button_Cancel.DialogResult = DialogResult.Cancel;
            this.button_Cancel.Location = new Point(237, 108);
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.Size = new Size(75, 25);
            this.button_Cancel.TabIndex = 3;
            this.button_Cancel.Text = "Cancel";
            // 
            // UIBitmapShrinkTrimDlg
            // 
            this.AcceptButton = this.button_OK;
            this.CancelButton = this.button_Cancel;
            this.ClientSize = new Size(324, 145);
            this.Controls.Add(this.label_Message);
            this.Controls.Add(this.radioButton_Shrink);
            this.Controls.Add(this.radioButton_Trim);
            this.Controls.Add(this.button_OK);
            this.Controls.Add(this.button_Cancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UIBitmapShrinkTrimDlg";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Shrink / Trim";
            this.ResumeLayout(false);
        }
        #endregion

        #region メソッド
        /// <summary>
        /// Shows the dialog; with OK, Result tells the choice.
        /// </summary>
        public DialogResult ShowShrinkTrimDlg(IWin32Window owner)
        {
            return ShowDialog(owner);
        }
        #endregion
    }
}
