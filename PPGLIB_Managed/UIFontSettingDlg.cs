/*
 * Lets the user edit a FONTINFO: its font name, size, four styles and, optionally, a palette
 * colour, with a live sample. The caller sets SelectedFont, may call SetColor, and then calls
 * ShowFontSettingDlg. That call stores the library, has LoadExec fill the controls from
 * _selectedFont with _isUpdating set so the change handlers stay silent, and shows the dialog
 * modally. Each handler writes its control back into _selectedFont and invalidates the sample
 * panel, which draws SampleText with _manageLIB.GetFont. SetColor must come before
 * ShowFontSettingDlg, because LoadExec reads _isSetColor to decide whether the colour list
 * appears.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using PPGLIB_CLI;

namespace PPGLIB_Managed
{
    /// <summary>
    /// The font dialog of the product: the font ("Default" or one of the fonts that Language.inf
    /// offers), its size, its styles and, when SetColor was called, its colour (palette index).
    /// SelectedFont is the font shown at the start and the one chosen on OK.
    /// </summary>
    public class UIFontSettingDlg : Form
    {
        /// <summary>
        /// Always item 0 of the font list; choosing it sets FontType 2.
        /// </summary>
        private const string DefaultString = "Default";
        private const string SampleText = "AaBbYyZz";
        /// <summary>
        /// Bounds the values SetColor accepts and the number of entries in the colour list.
        /// </summary>
        private const int PaletteCount = 128;

        private System.ComponentModel.IContainer components = null;
        private Label label_Font;
        private ComboBox comboBox_Font;
        private Label label_Size;
        private UIFontSizeComboBox uiFontSizeComboBox_Size;
        private GroupBox groupBox_Style;
        private CheckBox checkBox_Bold;
        private CheckBox checkBox_Italic;
        private CheckBox checkBox_Underline;
        private CheckBox checkBox_StrikeOut;
        private Label label_Color;
        private ComboBox comboBox_Color;
        private GroupBox groupBox_Sample;
        private Panel panel_Sample;
        private Button button_OK;
        private Button button_Cancel;

        /// <summary>
        /// Null until ShowFontSettingDlg; the sample panel draws nothing while it is null.
        /// </summary>
        private ManagedLibrary _manageLIB = null;
        private FONTINFO _selectedFont = new FONTINFO();
        /// <summary>
        /// Set only by SetColor. It shows the colour controls and makes the sample use the palette
        /// colour.
        /// </summary>
        private bool _isSetColor = false;
        /// <summary>
        /// Suppresses the change handlers while code, rather than the user, sets the controls.
        /// </summary>
        private bool _isUpdating = false;

        public UIFontSettingDlg()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout and event wiring only. The handlers are attached here, before LoadExec fills the
        /// controls, which is why LoadExec works under _isUpdating.
        /// </summary>
        private void InitializeComponent()
        {
            this.label_Font = new Label();
            this.comboBox_Font = new ComboBox();
            this.label_Size = new Label();
            this.uiFontSizeComboBox_Size = new UIFontSizeComboBox();
            this.groupBox_Style = new GroupBox();
            this.checkBox_Bold = new CheckBox();
            this.checkBox_Italic = new CheckBox();
            this.checkBox_Underline = new CheckBox();
            this.checkBox_StrikeOut = new CheckBox();
            this.label_Color = new Label();
            this.comboBox_Color = new ComboBox();
            this.groupBox_Sample = new GroupBox();
            this.panel_Sample = new Panel();
            this.button_OK = new Button();
            this.button_Cancel = new Button();
            this.groupBox_Style.SuspendLayout();
            this.groupBox_Sample.SuspendLayout();
            this.SuspendLayout();
            // 
            // label_Font
            // 
            this.label_Font.AutoSize = true;
            this.label_Font.Location = new Point(12, 15);
            this.label_Font.Name = "label_Font";
            this.label_Font.Text = "Font:";
            // 
            // comboBox_Font
            // 
            this.comboBox_Font.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox_Font.FormattingEnabled = true;
            this.comboBox_Font.Location = new Point(70, 12);
            this.comboBox_Font.Name = "comboBox_Font";
            this.comboBox_Font.Size = new Size(200, 21);
            this.comboBox_Font.TabIndex = 0;
            this.comboBox_Font.SelectedIndexChanged += new EventHandler(this.comboBox_Font_SelectedIndexChanged);
            // 
            // label_Size
            // 
            this.label_Size.AutoSize = true;
            this.label_Size.Location = new Point(12, 44);
            this.label_Size.Name = "label_Size";
            this.label_Size.Text = "Size:";
            // 
            // uiFontSizeComboBox_Size
            // 
            this.uiFontSizeComboBox_Size.Location = new Point(70, 41);
            this.uiFontSizeComboBox_Size.Name = "uiFontSizeComboBox_Size";
            this.uiFontSizeComboBox_Size.Size = new Size(80, 21);
            this.uiFontSizeComboBox_Size.TabIndex = 1;
            this.uiFontSizeComboBox_Size.SelectedFontChanged += new EventHandler(this.uiFontSizeComboBox_Size_SelectedFontChanged);
            // 
            // groupBox_Style
            // 
            this.groupBox_Style.Controls.Add(this.checkBox_Bold);
            this.groupBox_Style.Controls.Add(this.checkBox_Italic);
            this.groupBox_Style.Controls.Add(this.checkBox_Underline);
            this.groupBox_Style.Controls.Add(this.checkBox_StrikeOut);
            this.groupBox_Style.Location = new Point(12, 72);
            this.groupBox_Style.Name = "groupBox_Style";
            this.groupBox_Style.Size = new Size(258, 70);
            this.groupBox_Style.TabIndex = 2;
            this.groupBox_Style.TabStop = false;
            this.groupBox_Style.Text = "Style";
            // 
            // checkBox_Bold
            // 
            this.checkBox_Bold.AutoSize = true;
            this.checkBox_Bold.Location = new Point(12, 20);
            this.checkBox_Bold.Name = "checkBox_Bold";
            this.checkBox_Bold.TabIndex = 0;
            this.checkBox_Bold.Text = "Bold";
            this.checkBox_Bold.UseVisualStyleBackColor = true;
            this.checkBox_Bold.CheckedChanged += new EventHandler(this.checkBox_Style_CheckedChanged);
            // 
            // checkBox_Italic
            // 
            this.checkBox_Italic.AutoSize = true;
            this.checkBox_Italic.Location = new Point(130, 20);
            this.checkBox_Italic.Name = "checkBox_Italic";
            this.checkBox_Italic.TabIndex = 1;
            this.checkBox_Italic.Text = "Italic";
            this.checkBox_Italic.UseVisualStyleBackColor = true;
            this.checkBox_Italic.CheckedChanged += new EventHandler(this.checkBox_Style_CheckedChanged);
            // 
            // checkBox_Underline
            // 
            this.checkBox_Underline.AutoSize = true;
            this.checkBox_Underline.Location = new Point(12, 44);
            this.checkBox_Underline.Name = "checkBox_Underline";
            this.checkBox_Underline.TabIndex = 2;
            this.checkBox_Underline.Text = "Underline";
            this.checkBox_Underline.UseVisualStyleBackColor = true;
            this.checkBox_Underline.CheckedChanged += new EventHandler(this.checkBox_Style_CheckedChanged);
            // 
            // checkBox_StrikeOut
            // 
            this.checkBox_StrikeOut.AutoSize = true;
            this.checkBox_StrikeOut.Location = new Point(130, 44);
            this.checkBox_StrikeOut.Name = "checkBox_StrikeOut";
            this.checkBox_StrikeOut.TabIndex = 3;
            this.checkBox_StrikeOut.Text = "Strikeout";
            this.checkBox_StrikeOut.UseVisualStyleBackColor = true;
            this.checkBox_StrikeOut.CheckedChanged += new EventHandler(this.checkBox_Style_CheckedChanged);
            // 
            // label_Color
            // 
            this.label_Color.AutoSize = true;
            this.label_Color.Location = new Point(12, 155);
            this.label_Color.Name = "label_Color";
            this.label_Color.Text = "Color:";
            // 
            // comboBox_Color
            // 
            this.comboBox_Color.DrawMode = DrawMode.OwnerDrawFixed;
            this.comboBox_Color.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox_Color.Location = new Point(70, 152);
            this.comboBox_Color.MaxDropDownItems = 16;
            this.comboBox_Color.Name = "comboBox_Color";
            this.comboBox_Color.Size = new Size(120, 21);
            this.comboBox_Color.TabIndex = 3;
            this.comboBox_Color.DrawItem += new DrawItemEventHandler(this.comboBox_Color_DrawItem);
            this.comboBox_Color.SelectedIndexChanged += new EventHandler(this.comboBox_Color_SelectedIndexChanged);
            // 
            // groupBox_Sample
            // 
            this.groupBox_Sample.Controls.Add(this.panel_Sample);
            this.groupBox_Sample.Location = new Point(12, 184);
            this.groupBox_Sample.Name = "groupBox_Sample";
            this.groupBox_Sample.Size = new Size(258, 90);
            this.groupBox_Sample.TabIndex = 4;
            this.groupBox_Sample.TabStop = false;
            this.groupBox_Sample.Text = "Sample";
            // 
            // panel_Sample
            // 
            this.panel_Sample.BackColor = SystemColors.Window;
            this.panel_Sample.BorderStyle = BorderStyle.FixedSingle;
            this.panel_Sample.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.panel_Sample.Location = new Point(10, 20);
            this.panel_Sample.Size = new Size(238, 60);
            this.panel_Sample.Name = "panel_Sample";
            this.panel_Sample.Paint += new PaintEventHandler(this.panel_Sample_Paint);
            // 
            // button_OK
            // 
            this.button_OK.DialogResult = DialogResult.OK;
            this.button_OK.Location = new Point(114, 286);
            this.button_OK.Name = "button_OK";
            this.button_OK.Size = new Size(75, 23);
            this.button_OK.TabIndex = 5;
            this.button_OK.Text = "OK";
            this.button_OK.UseVisualStyleBackColor = true;
            // 
            // button_Cancel
            // 
            this.button_Cancel.DialogResult = DialogResult.Cancel;
            this.button_Cancel.Location = new Point(195, 286);
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.Size = new Size(75, 23);
            this.button_Cancel.TabIndex = 6;
            this.button_Cancel.Text = "Cancel";
            this.button_Cancel.UseVisualStyleBackColor = true;
            // 
            // UIFontSettingDlg
            // 
            this.AcceptButton = this.button_OK;
            this.CancelButton = this.button_Cancel;
            this.ClientSize = new Size(282, 321);
            this.Controls.Add(this.label_Font);
            this.Controls.Add(this.comboBox_Font);
            this.Controls.Add(this.label_Size);
            this.Controls.Add(this.uiFontSizeComboBox_Size);
            this.Controls.Add(this.groupBox_Style);
            this.Controls.Add(this.label_Color);
            this.Controls.Add(this.comboBox_Color);
            this.Controls.Add(this.groupBox_Sample);
            this.Controls.Add(this.button_OK);
            this.Controls.Add(this.button_Cancel);
            this.Font = ManagedLibrary.SetLanguageCulture_Direct();
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UIFontSettingDlg";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Font";
            this.groupBox_Style.ResumeLayout(false);
            this.groupBox_Style.PerformLayout();
            this.groupBox_Sample.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        //選んだフォント (色は SetColor したときだけ)
        public FONTINFO SelectedFont
        {
            get { return _selectedFont; }
            set { _selectedFont = value; }
        }

        //色 (パレットの番号) も選べるようにする
        public void SetColor(int color)
        {
            // Colours outside 0 to 127 are ignored, and the colour list then stays hidden.
            if (0 <= color && color < PaletteCount)
            {
                _selectedFont.Color = color;
                _isSetColor = true;
            }
        }

        //ダイアログを表示する。OK なら true (SelectedFont が選んだフォント)
        public bool ShowFontSettingDlg(ManagedLibrary manageLIB, IWin32Window owner)
        {
            _manageLIB = manageLIB;
            // With no library, the dialog is not shown and false is returned.
            if (_manageLIB == null)
                return false;
            LoadExec();
            // The handlers edit _selectedFont as the user works, so SelectedFont holds those edits
            // whichever button closes the dialog.
            return ShowDialog(owner) == DialogResult.OK;
        }

        #region load

        private void LoadExec()
        {
            _isUpdating = true;
            try
            {
                LoadFontList();
                // Only FontType 0 with a name selects that name; any other type shows "Default".
                if (_selectedFont.FontType == 0 && !string.IsNullOrEmpty(_selectedFont.Name))
                {
                    //一覧に無いフォント (クラシックフォントなど) も表示する
                    if (comboBox_Font.Items.IndexOf(_selectedFont.Name) < 0)
                        comboBox_Font.Items.Add(_selectedFont.Name);
                    comboBox_Font.SelectedItem = _selectedFont.Name;
                }
                else
                {
                    // Index 0 is "Default".
                    comboBox_Font.SelectedIndex = 0;
                }
                // Any nonzero style value counts as checked.
                checkBox_Bold.Checked = _selectedFont.Bold != 0;
                checkBox_Italic.Checked = _selectedFont.Italic != 0;
                checkBox_Underline.Checked = _selectedFont.UnderLine != 0;
                checkBox_StrikeOut.Checked = _selectedFont.StrikeOut != 0;

                label_Color.Visible = _isSetColor;
                comboBox_Color.Visible = _isSetColor;
                if (_isSetColor)
                {
                    comboBox_Color.Items.Clear();
                    for (int index = 0; index < PaletteCount; index++)
                        comboBox_Color.Items.Add(index);
                    // The items were added as 0 to 127 in order, so the list index is the palette
                    // number.
                    comboBox_Color.SelectedIndex = _selectedFont.Color;
                }
            }
            finally
            {
                _isUpdating = false;
            }
            // Runs after the flag is cleared. The style group is disabled when "Default" is
            // selected.
            SetStyleEnable(comboBox_Font.SelectedIndex != 0);
            // The size list is loaded last, with the font as selected above.
            uiFontSizeComboBox_Size.LoadProperty(_selectedFont, _manageLIB);
        }

        //"Default" と、Language.inf が各言語に挙げるフォント (表示言語の名前、言語ごとに名前順)
        private void LoadFontList()
        {
            // If either profile read below fails, the list keeps only "Default".
            comboBox_Font.Items.Clear();
            comboBox_Font.Items.Add(DefaultString);

            string iniPath = ManagedLibrary.EA_IniPath;
            Hashtable languageTable = new Hashtable();
            List<string> sectionList = new List<string>();
            if (!CLILibrary.Call_GetPrivateProfileSection("System Language", iniPath, 1024, ref languageTable)
                || !CLILibrary.GetInfFileSectionList(iniPath, ref sectionList))
            {
                return;
            }
            foreach (string key in languageTable.Keys)
            {
                List<string> parameter = new List<string>();
                // The first entry DivineString puts in parameter names the language's font
                // section, "Font " plus that entry; a section not listed in the file falls back to
                // "Font English".
                ManagedLibrary.DivineString((string)languageTable[key], ref parameter, 0, ',');
                string section = "Font " + parameter[0].Trim();
                if (sectionList.IndexOf(section) < 0)
                    section = "Font English";

                Hashtable fontTable = new Hashtable();
                if (CLILibrary.Call_GetPrivateProfileSection(section, iniPath, 4096, ref fontTable))
                {
                    List<string> fontNameList = new List<string>();
                    foreach (string fontKey in fontTable.Keys)
                        fontNameList.Add(_manageLIB.EZH_GetLocaleFontName((string)fontTable[fontKey]));
                    // Sorting is per section. Hashtable keys come in no set order, so the
                    // sections' groups follow each other in hash order.
                    fontNameList.Sort();
                    foreach (string fontName in fontNameList)
                    {
                        // A font already added for another language is skipped.
                        if (comboBox_Font.Items.IndexOf(fontName) < 0)
                            comboBox_Font.Items.Add(fontName);
                    }
                }
            }
        }

        private void SetStyleEnable(bool isEnable)
        {
            groupBox_Style.Enabled = isEnable;
        }

        #endregion

        #region events

        //フォントを変える ("Default" は設定言語のフォント、スタイルなし)。
        //クラシックフォントとの間では大きさをピクセル・ポイントで変換する
        private void comboBox_Font_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Ignores changes made by code and the cleared-selection case.
            if (_isUpdating || comboBox_Font.SelectedIndex < 0)
                return;
            bool isDefault = comboBox_Font.SelectedIndex == 0;
            // Read before Name is overwritten, since the size conversion below needs both the old
            // and new kinds.
            bool preFontIsClassic = ManagedLibrary.IsClassicFont(_selectedFont.Name);

            // Type 2 marks "Default" and type 0 a named font; LoadExec treats only 0 as named.
            _selectedFont.FontType = isDefault ? 2 : 0;
            if (isDefault)
            {
                string name = "";
                int systemLanguage = 0;
                string fontName = "";
                // "Default" takes the font name that Get_SetupLanguageData returns and drops all
                // styles.
                _manageLIB.Get_SetupLanguageData(_manageLIB.EZH_GetPropLong(8696), ref name, ref systemLanguage, ref fontName);
                _selectedFont.Name = fontName;
                _selectedFont.Bold = 0;
                _selectedFont.Italic = 0;
                _selectedFont.UnderLine = 0;
                _selectedFont.StrikeOut = 0;
                // The flag keeps the style handler from running once for each of the four boxes.
                _isUpdating = true;
                checkBox_Bold.Checked = false;
                checkBox_Italic.Checked = false;
                checkBox_Underline.Checked = false;
                checkBox_StrikeOut.Checked = false;
                _isUpdating = false;
            }
            else
            {
                _selectedFont.Name = comboBox_Font.SelectedItem.ToString();
            }

            bool crnFontIsClassic = ManagedLibrary.IsClassicFont(_selectedFont.Name);
            // The size is converted only when the choice crosses between classic and other fonts;
            // within the same kind it is kept as is.
            if (preFontIsClassic && !crnFontIsClassic)
                _selectedFont.Size = _manageLIB.EZH_FontClassic2Point(_selectedFont.Size);
            else if (!preFontIsClassic && crnFontIsClassic)
                _selectedFont.Size = _manageLIB.EZH_FontPoint2Classic(_selectedFont.Size);

            SetStyleEnable(!isDefault);
            // Reloads the size list so it shows the possibly converted size.
            uiFontSizeComboBox_Size.LoadProperty(_selectedFont, _manageLIB);
            panel_Sample.Invalidate();
        }

        private void uiFontSizeComboBox_Size_SelectedFontChanged(object sender, EventArgs e)
        {
            _selectedFont.Size = uiFontSizeComboBox_Size.SelectedFont.Size;
            panel_Sample.Invalidate();
        }

        private void checkBox_Style_CheckedChanged(object sender, EventArgs e)
        {
            if (_isUpdating)
                return;
            // All four flags are read again on each change, whichever box raised it.
            _selectedFont.Bold = checkBox_Bold.Checked ? 1 : 0;
            _selectedFont.Italic = checkBox_Italic.Checked ? 1 : 0;
            _selectedFont.UnderLine = checkBox_Underline.Checked ? 1 : 0;
            _selectedFont.StrikeOut = checkBox_StrikeOut.Checked ? 1 : 0;
            panel_Sample.Invalidate();
        }

        private void comboBox_Color_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_isUpdating || comboBox_Color.SelectedIndex < 0)
                return;
            // The list index is the palette number.
            _selectedFont.Color = comboBox_Color.SelectedIndex;
            panel_Sample.Invalidate();
        }

        //色の見本と番号
        private void comboBox_Color_DrawItem(object sender, DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index >= 0)
            {
                // A 28-pixel swatch in the item's palette colour, followed by its number.
                Rectangle swatch = new Rectangle(e.Bounds.X + 2, e.Bounds.Y + 2, 28, e.Bounds.Height - 5);
                using (SolidBrush brush = new SolidBrush(ManagedLibrary.GetColor(e.Index)))
                {
                    e.Graphics.FillRectangle(brush, swatch);
                }
                e.Graphics.DrawRectangle(Pens.Black, swatch);
                Rectangle textBounds = new Rectangle(swatch.Right + 6, e.Bounds.Y, e.Bounds.Right - swatch.Right - 6, e.Bounds.Height);
                TextRenderer.DrawText(e.Graphics, e.Index.ToString(), e.Font, textBounds, e.ForeColor, TextFormatFlags.Left | TextFormatFlags.VerticalCenter);
            }
            e.DrawFocusRectangle();
        }

        private void panel_Sample_Paint(object sender, PaintEventArgs e)
        {
            if (_manageLIB == null)
                return;
            // Without SetColor, the sample uses the system window text colour.
            Color color = _isSetColor ? ManagedLibrary.GetColor(_selectedFont.Color) : SystemColors.WindowText;
            // A new font is made for each paint and disposed right after drawing.
            using (Font font = _manageLIB.GetFont(_selectedFont))
            {
                TextRenderer.DrawText(e.Graphics, SampleText, font, panel_Sample.ClientRectangle, color,
                    TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.NoPrefix);
            }
        }

        #endregion
    }
}
