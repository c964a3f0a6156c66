/*
 * Shows one keypad screen's bitmap in a modal dialog with a scrollable panel, and titles it with
 * the screen's name. The dialog is sized to the bitmap, and the bitmap is released when the dialog
 * closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PPGLIB_Managed
{
    /// <summary>
    /// Shows a keypad screen as the editor draws it (EZH_GetScreenBitmap).
    /// </summary>
    public class UIKeypadPreviewDlg : Form
    {
        #region フィールド
        private Panel panel_Preview;
        private PictureBox pictureBox_Preview;
        private Button button_Close;
        #endregion

        #region コンストラクタ
        public UIKeypadPreviewDlg()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.panel_Preview = new Panel();
            this.pictureBox_Preview = new PictureBox();
            this.button_Close = new Button();
            this.panel_Preview.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_Preview)).BeginInit();
            this.SuspendLayout();
            // 
            // panel_Preview
            // 
            this.panel_Preview.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.panel_Preview.AutoScroll = true;
            this.panel_Preview.BorderStyle = BorderStyle.Fixed3D;
            this.panel_Preview.Controls.Add(this.pictureBox_Preview);
            this.panel_Preview.Location = new Point(12, 12);
            this.panel_Preview.Name = "panel_Preview";
            this.panel_Preview.Size = new Size(260, 200);
            // 
            // pictureBox_Preview
            // 
            this.pictureBox_Preview.Location = new Point(0, 0);
            this.pictureBox_Preview.Name = "pictureBox_Preview";
            this.pictureBox_Preview.SizeMode = PictureBoxSizeMode.AutoSize;
            // 
            // button_Close
            // 
            this.button_Close.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.button_Close.DialogResult = DialogResult.Cancel;
            this.button_Close.Location = new Point(197, 222);
            this.button_Close.Name = "button_Close";
            this.button_Close.Size = new Size(75, 25);
            this.button_Close.TabIndex = 0;
            this.button_Close.Text = "Close";
            // 
            // UIKeypadPreviewDlg
            // 
            this.AcceptButton = this.button_Close;
            this.CancelButton = this.button_Close;
            this.ClientSize = new Size(284, 259);
            this.Controls.Add(this.panel_Preview);
            this.Controls.Add(this.button_Close);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UIKeypadPreviewDlg";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Keypad Preview";
            this.panel_Preview.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_Preview)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion

        #region メソッド
        /// <summary>
        /// Shows the keypad screen screenNumber (a user keypad or one of the editor's system
        /// keypads) until the dialog is closed.
        /// </summary>
        public DialogResult ShowKeypadPreview(ManagedLibrary library, int screenNumber, IWin32Window owner)
        {
            SCREENINFO screenInfo = new SCREENINFO(screenNumber, "");
            // The system-keypad lookup takes the number by ref, so the number used for the bitmap
            // below is the one that lookup leaves.
            string name = screenInfo.IsUserKeypad ? library.EZH_GetScreenNameEx(screenNumber) : library.EZH_GetSystemKeypadScreenName(ref screenNumber);
            if (name.Length > 0)
            {
                Text = "Keypad Preview - " + name;
            }

            // The bitmap is disposed after the dialog closes. The finally block detaches it from
            // the PictureBox first, so the control no longer holds a disposed image.
            using (Bitmap bitmap = library.EZH_GetScreenBitmap(screenNumber))
            {
                pictureBox_Preview.Image = bitmap;
                if (bitmap != null)
                {
                    // 画面に収まる範囲でビットマップの大きさに合わせる
                    Rectangle area = Screen.FromPoint(Cursor.Position).WorkingArea;
                    // The space the window uses around the panel's client area, added back so the
                    // panel can hold the whole bitmap.
                    Size extra = new Size(ClientSize.Width - panel_Preview.ClientSize.Width, ClientSize.Height - panel_Preview.ClientSize.Height);
                    // The width is at least 200 and at most 9/10 of the working area; for example,
                    // a 100-pixel bitmap gives 200, and a 1000-pixel working area caps the width
                    // at 900. Scrolling covers anything cut off.
                    ClientSize = new Size(Math.Min(Math.Max(bitmap.Width + extra.Width, 200), area.Width * 9 / 10),
                        Math.Min(bitmap.Height + extra.Height, area.Height * 9 / 10));
                }
                try
                {
                    return ShowDialog(owner);
                }
                finally
                {
                    pictureBox_Preview.Image = null;
                }
            }
        }
        #endregion
    }
}
