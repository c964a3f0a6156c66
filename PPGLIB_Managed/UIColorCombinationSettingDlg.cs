/*
 * Lets the user pick a fore and a back palette colour from two small selectors, and draws them as
 * a sample of PatternType in a preview panel. ShowColorCombinationSettingDlg sets the sample size
 * and both selectors' palette before showing the dialog modally. Afterwards,
 * SelectedForeColorIndex and SelectedBackColorIndex read the selectors. The preview draws from
 * _previewFore and _previewBack, which follow the hovered colour on PreviewChanged and go back to
 * the chosen ones on ValueChanged.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PPGLIB_Managed
{
    /// <summary>
    /// Picks the fore and back colour of a two-colour pattern from the panel's palette, with a
    /// sample of the pattern type in the size the pattern selector shows it.
    /// </summary>
    public class UIColorCombinationSettingDlg : Form
    {
        #region フィールド
        private Label label_ForeColor;
        private Label label_BackColor;
        private UIColorPalette_SmallSelector uiColorSelector_Fore;
        private UIColorPalette_SmallSelector uiColorSelector_Back;
        private Label label_Preview;
        private Panel panel_Preview;
        private Button button_OK;
        private Button button_Cancel;

        /// <summary>
        /// Size of the preview sample. It is replaced by the size passed to
        /// ShowColorCombinationSettingDlg.
        /// </summary>
        private Size _imageSize = new Size(22, 18);
        /// <summary>
        /// Colours the preview draws with. While the mouse hovers a colour they differ from the
        /// selector values.
        /// </summary>
        private int _previewFore;
        private int _previewBack;
        #endregion

        #region コンストラクタ
        public UIColorCombinationSettingDlg()
        {
            InitializeComponent();
            PatternType = ColorPatternType.NONE;

            // Black on white until the user picks.
            uiColorSelector_Fore.ColorIndex = 0;
            uiColorSelector_Back.ColorIndex = 15;
            // Starts the preview from the selector values, so it matches them before any hover
            // event.
            _previewFore = uiColorSelector_Fore.ColorIndex;
            _previewBack = uiColorSelector_Back.ColorIndex;
        }

        private void InitializeComponent()
        {
            this.label_ForeColor = new Label();
            this.label_BackColor = new Label();
            this.uiColorSelector_Fore = new UIColorPalette_SmallSelector();
            this.uiColorSelector_Back = new UIColorPalette_SmallSelector();
            this.label_Preview = new Label();
            this.panel_Preview = new Panel();
            this.button_OK = new Button();
            this.button_Cancel = new Button();
            this.SuspendLayout();
            //
            // label_ForeColor
            //
            this.label_ForeColor.AutoSize = true;
            this.label_ForeColor.Location = new Point(12, 12);
            this.label_ForeColor.Name = "label_ForeColor";
            this.label_ForeColor.Text = "Fore Color:";
            //
            // uiColorSelector_Fore
            //
            this.uiColorSelector_Fore.BorderStyle = BorderStyle.FixedSingle;
            this.uiColorSelector_Fore.Location = new Point(12, 30);
            this.uiColorSelector_Fore.Name = "uiColorSelector_Fore";
            this.uiColorSelector_Fore.PreviewChanged += new EventHandler(this.uiColorSelector_PreviewChanged);
            this.uiColorSelector_Fore.ValueChanged += new EventHandler(this.uiColorSelector_ValueChanged);
            //
            // label_BackColor
            //
            this.label_BackColor.AutoSize = true;
            this.label_BackColor.Location = new Point(this.uiColorSelector_Fore.Right + 12, 12);
            this.label_BackColor.Name = "label_BackColor";
            this.label_BackColor.Text = "Back Color:";
            //
            // uiColorSelector_Back
            //
            this.uiColorSelector_Back.BorderStyle = BorderStyle.FixedSingle;
            this.uiColorSelector_Back.Location = new Point(this.uiColorSelector_Fore.Right + 12, 30);
            this.uiColorSelector_Back.Name = "uiColorSelector_Back";
            this.uiColorSelector_Back.PreviewChanged += new EventHandler(this.uiColorSelector_PreviewChanged);
            this.uiColorSelector_Back.ValueChanged += new EventHandler(this.uiColorSelector_ValueChanged);
            //
            // label_Preview
            //
            int bottomTop = this.uiColorSelector_Fore.Bottom + 12;
            this.label_Preview.AutoSize = true;
            this.label_Preview.Location = new Point(12, bottomTop + 4);
            this.label_Preview.Name = "label_Preview";
            this.label_Preview.Text = "Preview:";
            //
            // panel_Preview
            //
            this.panel_Preview.BackColor = SystemColors.Window;
            this.panel_Preview.BorderStyle = BorderStyle.Fixed3D;
            this.panel_Preview.Location = new Point(70, bottomTop);
            this.panel_Preview.Name = "panel_Preview";
            this.panel_Preview.Size = new Size(80, 48);
            this.panel_Preview.Paint += new PaintEventHandler(this.panel_Preview_Paint);
            //
            // button_Cancel
            //
            this.button_Cancel.DialogResult = DialogResult.Cancel;
            this.button_Cancel.Location = new Point(this.uiColorSelector_Back.Right - 75, bottomTop + 25);
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.Size = new Size(75, 23);
            this.button_Cancel.Text = "Cancel";
            this.button_Cancel.UseVisualStyleBackColor = true;
            //
            // button_OK
            //
            this.button_OK.DialogResult = DialogResult.OK;
            this.button_OK.Location = new Point(this.button_Cancel.Left - 81, bottomTop + 25);
            this.button_OK.Name = "button_OK";
            this.button_OK.Size = new Size(75, 23);
            this.button_OK.Text = "OK";
            this.button_OK.UseVisualStyleBackColor = true;
            //
            // UIColorCombinationSettingDlg
            //
            this.AcceptButton = this.button_OK;
            this.CancelButton = this.button_Cancel;
            this.ClientSize = new Size(this.uiColorSelector_Back.Right + 12, bottomTop + 60);
            this.Controls.Add(this.label_ForeColor);
            this.Controls.Add(this.uiColorSelector_Fore);
            this.Controls.Add(this.label_BackColor);
            this.Controls.Add(this.uiColorSelector_Back);
            this.Controls.Add(this.label_Preview);
            this.Controls.Add(this.panel_Preview);
            this.Controls.Add(this.button_OK);
            this.Controls.Add(this.button_Cancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UIColorCombinationSettingDlg";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Color Combination";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        #region プロパティ
        /// <summary>
        /// How the sample is drawn.
        /// </summary>
        public ColorPatternType PatternType { get; set; }

        public int SelectedForeColorIndex
        {
            get { return uiColorSelector_Fore.ColorIndex; }
        }

        public int SelectedBackColorIndex
        {
            get { return uiColorSelector_Back.ColorIndex; }
        }
        #endregion

        #region メソッド
        /// <summary>
        /// Replaces the "Fore Color:" and "Back Color:" labels.
        /// </summary>
        public void SetLabelText(string foreText, string backText)
        {
            label_ForeColor.Text = foreText;
            label_BackColor.Text = backText;
        }

        /// <summary>
        /// Shows the dialog; true when the user chose OK.
        /// </summary>
        public bool ShowColorCombinationSettingDlg(Size imageSize, ManagedLibrary manageLIB)
        {
            _imageSize = imageSize;
            uiColorSelector_Fore.SetPaletteMode(manageLIB);
            uiColorSelector_Back.SetPaletteMode(manageLIB);

            // Without a library the dialog is shown with no owner.
            IWin32Window owner = (manageLIB != null) ? manageLIB.Win32Window : null;
            return (ShowDialog(owner) == DialogResult.OK);
        }
        #endregion

        #region イベントハンドラ
        private void uiColorSelector_PreviewChanged(object sender, EventArgs e)
        {
            SmallColorPaletteEventArgs arg = e as SmallColorPaletteEventArgs;
            if (arg == null)
                return;

            // Both selectors share this handler, so sender decides which preview colour follows
            // the hover.
            if (sender == uiColorSelector_Fore)
                _previewFore = arg.ColorIndex;
            else
                _previewBack = arg.ColorIndex;
            panel_Preview.Invalidate();
        }

        private void uiColorSelector_ValueChanged(object sender, EventArgs e)
        {
            // Reloads both colours from the selectors, not from the event, so any hover value left
            // in the other one is dropped.
            _previewFore = uiColorSelector_Fore.ColorIndex;
            _previewBack = uiColorSelector_Back.ColorIndex;
            panel_Preview.Invalidate();
        }

        private void panel_Preview_Paint(object sender, PaintEventArgs e)
        {
            Size clientSize = panel_Preview.ClientSize;
            // Centres the sample with integer division. For example, a 76x44 client area and a
            // 22x18 sample give an origin of (27, 13). A sample larger than the panel gets a
            // negative offset and is clipped.
            Rectangle rect = new Rectangle((clientSize.Width - _imageSize.Width) / 2, (clientSize.Height - _imageSize.Height) / 2, _imageSize.Width, _imageSize.Height);
            UIColorPalette_PatternSelector.DrawPattern(e.Graphics, rect, PatternType, _previewFore, _previewBack);
            // DrawRectangle covers width plus one pixel, so the -1 keeps the outline inside the
            // sample.
            e.Graphics.DrawRectangle(Pens.Gray, rect.X, rect.Y, rect.Width - 1, rect.Height - 1);
        }
        #endregion
    }
}
