/*
 * Edits a font setting from a small control with a font name dropdown, a "..." button that opens
 * the full font dialog, and bold, italic and underline checkboxes. The caller calls Init to supply
 * the library, sets SelectedFont, then calls LoadExec to push that value into the controls. User
 * edits write back into _SelectedFont and raise OnSelectedFontChanged. The _Validate_FontChanged
 * flag gates every edit handler, so that control values set by code itself do not count as user
 * changes. Combo index 0 is the "Default" entry, which switches the font to the setup language's
 * font and disables the style checkboxes.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using PPGLIB_Managed;
using PPGLIB_CLI;

namespace Manage_PropertyList
{
    public class UIFontSetting_OnList : UserControl
    {
        /// <summary>
        /// Always added as the first combo item, so index 0 means the default font throughout the
        /// class.
        /// </summary>
        private const string DefaultString = "Default";
        private IContainer components = null;
        private ComboBox comboBox_Font;
        private Button button_FontDialog;
        private CheckBox checkBox_Bold;
        private CheckBox checkBox_Italic;
        private CheckBox checkBox_Underline;
        protected ManagedLibrary _manageLIB = null;
        /// <summary>
        /// Set only by SetColor, so the full dialog receives a color only after one has been
        /// accepted here.
        /// </summary>
        private bool _IsSetColor = false;
        /// <summary>
        /// Working copy of the font that the handlers edit in place and that SelectedFont exposes.
        /// </summary>
        private FONTINFO _SelectedFont;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.comboBox_Font = new ComboBox();
            this.button_FontDialog = new Button();
            this.checkBox_Bold = new CheckBox();
            this.checkBox_Italic = new CheckBox();
            this.checkBox_Underline = new CheckBox();
            this.SuspendLayout();
            // 
            // comboBox_Font
            // 
            this.comboBox_Font.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.comboBox_Font.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox_Font.FormattingEnabled = true;
            this.comboBox_Font.Location = new Point(0, 0);
            this.comboBox_Font.Margin = new Padding(0);
            this.comboBox_Font.Name = "comboBox_Font";
            this.comboBox_Font.Size = new Size(149, 21);
            this.comboBox_Font.TabIndex = 0;
            this.comboBox_Font.DropDown += new EventHandler(this.comboBox_Font_DropDown);
            this.comboBox_Font.SelectedIndexChanged += new EventHandler(this.comboBox_Font_SelectedIndexChanged);
            this.comboBox_Font.DropDownClosed += new EventHandler(this.comboBox_Font_DropDownClosed);
            // 
            // button_FontDialog
            // 
            this.button_FontDialog.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.button_FontDialog.Location = new Point(150, 0);
            this.button_FontDialog.Margin = new Padding(0);
            this.button_FontDialog.Name = "button_FontDialog";
            this.button_FontDialog.Size = new Size(30, 22);
            this.button_FontDialog.TabIndex = 1;
            this.button_FontDialog.Text = "...";
            this.button_FontDialog.UseVisualStyleBackColor = true;
            this.button_FontDialog.Click += new EventHandler(this.button_FontDialog_Click);
            // 
            // checkBox_Bold
            // 
            this.checkBox_Bold.AutoSize = true;
            this.checkBox_Bold.Location = new Point(3, 25);
            this.checkBox_Bold.Name = "checkBox_Bold";
            this.checkBox_Bold.Size = new Size(47, 17);
            this.checkBox_Bold.TabIndex = 2;
            this.checkBox_Bold.Text = "Bold";
            this.checkBox_Bold.UseVisualStyleBackColor = true;
            this.checkBox_Bold.CheckedChanged += new EventHandler(this.checkBox_Bold_CheckedChanged);
            // 
            // checkBox_Italic
            // 
            this.checkBox_Italic.AutoSize = true;
            this.checkBox_Italic.Location = new Point(56, 25);
            this.checkBox_Italic.Name = "checkBox_Italic";
            this.checkBox_Italic.Size = new Size(48, 17);
            this.checkBox_Italic.TabIndex = 3;
            this.checkBox_Italic.Text = "Italic";
            this.checkBox_Italic.UseVisualStyleBackColor = true;
            this.checkBox_Italic.CheckedChanged += new EventHandler(this.checkBox_Italic_CheckedChanged);
            // 
            // checkBox_Underline
            // 
            this.checkBox_Underline.AutoSize = true;
            this.checkBox_Underline.Location = new Point(105, 25);
            this.checkBox_Underline.Name = "checkBox_Underline";
            this.checkBox_Underline.Size = new Size(71, 17);
            this.checkBox_Underline.TabIndex = 4;
            this.checkBox_Underline.Text = "Underline";
            this.checkBox_Underline.UseVisualStyleBackColor = true;
            this.checkBox_Underline.CheckedChanged += new EventHandler(this.checkBox_Underline_CheckedChanged);
            // 
            // UIFontSetting_OnList
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = SystemColors.Window;
            this.Controls.Add(this.checkBox_Underline);
            this.Controls.Add(this.checkBox_Italic);
            this.Controls.Add(this.checkBox_Bold);
            this.Controls.Add(this.button_FontDialog);
            this.Controls.Add(this.comboBox_Font);
            this.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.Name = "UIFontSetting_OnList";
            this.Size = new Size(180, 46);
            this.KeyDown += new KeyEventHandler(this.UIFontSetting_OnList_KeyDown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public FONTINFO SelectedFont
        {
            get
            {
                return _SelectedFont;
            }
            set
            {
                _SelectedFont = value;
            }
        }
        /// <summary>
        /// 콤보 박스의 값이 변경되었을 때 | 폰트 다이얼로그에서 확인을 눌렀을 때 OnSelectedFontChanged 이벤트가 호출되는데
        /// if _Validate_FontChanged == true 에서만 호출되고 false면 호출되지 않는다.
        /// </summary>
        protected bool _Validate_FontChanged = true;
        public UIFontSetting_OnList()
        {
            InitializeComponent();
            // Stays false except between the combo's DropDown and DropDownClosed events.
            IsDrowDownVisible = false;
        }
        /// <summary>
        /// Must run before LoadExec, because LoadFontList calls _manageLIB, and the dialog button
        /// does nothing while it is null.
        /// </summary>
        public void Init(ManagedLibrary library)
        {
            _manageLIB = library;
        }

        /// <summary>
        /// The list is built only on the first call, because later calls see a non-empty combo;
        /// FontType 0 selects the stored name and styles, and any other FontType selects Default
        /// with all styles cleared.
        /// </summary>
        public void LoadExec()
        {
            // 폰트 리스트 리로드
            if (comboBox_Font.Items.Count <= 0)
            {
                LoadFontList();
            }
            // Without this, setting Text and Checked below would fire the handlers, which would
            // rewrite _SelectedFont and raise the change event.
            _Validate_FontChanged = false; // 폰트가 변경됨을 막는다
            try
            {
                // 선택된 폰트 정보를 바탕으로 UI 설정
                if (_SelectedFont.FontType == 0)
                {
                    comboBox_Font.Text = _SelectedFont.Name;
                    checkBox_Bold.Checked = _SelectedFont.Bold != 0;
                    checkBox_Italic.Checked = _SelectedFont.Italic != 0;
                    checkBox_Underline.Checked = _SelectedFont.UnderLine != 0;
                }
                else
                {
                    comboBox_Font.SelectedIndex = 0; // Default
                    checkBox_Bold.Checked = false;
                    checkBox_Italic.Checked = false;
                    checkBox_Underline.Checked = false;
                }
            }
            finally
            {
                _Validate_FontChanged = true; // 폰트가 변경됨을 막지 않는다
                // The style boxes are disabled only when Default is selected; an index of -1 also
                // counts as not Default and leaves them enabled.
                SetControlEnable(comboBox_Font.SelectedIndex != 0); // Default가 아닌 경우 컨트롤 Enable
            }
        }

        /// <summary>
        /// Only palette indexes 0 to 127 are accepted; for example 130 is ignored and leaves
        /// _IsSetColor unchanged.
        /// </summary>
        public void SetColor(int index)
        {
            if (0 <= index && index < 128)
            {
                _SelectedFont.Color = index;
                _IsSetColor = true;
            }
        }

        /// <summary>
        /// 폰트 이름 리스트를 유저 설정 언어 파일로 부터 가져와 콤보박스에 표시한다.
        /// </summary>
        private bool LoadFontList()
        {
            // Default is added before the ini reads, so if either read fails the method returns
            // false with Default as the only item.
            comboBox_Font.Items.Add(DefaultString);
            // 로케일별 폰트 이름을 표시한다.
            String iniPath = ManagedLibrary.EA_IniPath;  // 사용자가 설정한 Language.inf경로

            Hashtable UserDefaultInfTable = new Hashtable();
            List<string> infFileSectionList = new List<string>();
            bool result = CLILibrary.Call_GetPrivateProfileSection("System Language", iniPath, 1024, ref UserDefaultInfTable);
            result = result && CLILibrary.GetInfFileSectionList(iniPath, ref infFileSectionList);
            if (result == false)
            {
                return false;
            }

            foreach (string key in UserDefaultInfTable.Keys)
            {
                string value = (string)UserDefaultInfTable[key];
                List<string> divineParameter = new List<string>();
                ManagedLibrary.DivineString(value, ref divineParameter, 0, ',');
                for (int index = 0; index < divineParameter.Count; index++)
                {
                    divineParameter[index] = divineParameter[index].Trim();
                }

                // The first comma-separated, trimmed field of each System Language value names a
                // section, for example "Korean, x" gives "Font Korean"; an empty value or a
                // section not in the file falls back to "Font English".
                string sectionForSearch = (divineParameter.Count > 0) ? "Font " + divineParameter[0] : "";
                if (infFileSectionList.IndexOf(sectionForSearch) < 0)
                {
                    sectionForSearch = "Font English";    // English 검색
                }

                Hashtable InfTable = new Hashtable();
                if (CLILibrary.Call_GetPrivateProfileSection(sectionForSearch, iniPath, 4096, ref InfTable))
                {
                    List<string> fontNameList = new List<string>();
                    foreach (string fontName in InfTable.Keys)
                    {
                        string value2 = (string)InfTable[fontName];
                        // Only the section's values are used; each is converted to its locale font
                        // name, and the keys are ignored.
                        string localID = _manageLIB.EZH_GetLocaleFontName(value2);

                        fontNameList.Add(localID);
                    }
                    // Sorting happens per section and names already present are skipped, so the
                    // combo is sorted within each section's block, not as a whole.
                    fontNameList.Sort();

                    // 리스트에 있는 폰트 추가하기
                    foreach (string fontName in fontNameList)
                    {
                        if (comboBox_Font.Items.IndexOf(fontName) < 0)
                        {
                            comboBox_Font.Items.Add(fontName);
                        }
                    }
                }
            }
            return true;
        }

        protected void SetControlEnable(bool isEnable)
        {
            checkBox_Bold.Enabled = isEnable;
            checkBox_Italic.Enabled = isEnable;
            checkBox_Underline.Enabled = isEnable;
        }

        /// <summary>
        /// 폰트가 변경되었을 때 발생하는 이벤트
        /// </summary>
        public event EventHandler OnSelectedFontChanged;

        public class FontSettingEventArgs : EventArgs
        {
            public bool IsNeedClose { get; set; }
            public bool IsDirect { get; set; }
        }
        /// <summary>
        /// The combo and the checkboxes pass IsNeedClose false and IsDirect true; only the dialog's
        /// OK passes true and false.
        /// </summary>
        protected void Call_OnSelectedFontChanged(bool isNeedClose, bool isDirect)
        {
            if (OnSelectedFontChanged != null)
            {
                FontSettingEventArgs args = new FontSettingEventArgs();
                args.IsNeedClose = isNeedClose;
                args.IsDirect = isDirect;

                OnSelectedFontChanged(this, args);
            }
        }

        private void checkBox_Underline_CheckedChanged(object sender, EventArgs e)
        {
            if (_Validate_FontChanged)
            {
                // Stored as byte 1 or 0, matching the nonzero test LoadExec uses to check the box.
                _SelectedFont.UnderLine = (byte)(checkBox_Underline.Checked ? 1 : 0);
                Call_OnSelectedFontChanged(false, true);
            }
        }

        private void checkBox_Bold_CheckedChanged(object sender, EventArgs e)
        {
            if (_Validate_FontChanged)
            {
                _SelectedFont.Bold = (byte)(checkBox_Bold.Checked ? 1 : 0);
                Call_OnSelectedFontChanged(false, true);
            }
        }

        private void checkBox_Italic_CheckedChanged(object sender, EventArgs e)
        {
            if (_Validate_FontChanged)
            {
                _SelectedFont.Italic = (byte)(checkBox_Italic.Checked ? 1 : 0);
                Call_OnSelectedFontChanged(false, true);
            }
        }

        private void comboBox_Font_SelectedIndexChanged(object sender, EventArgs e)
        {
            ChangeFont_OnCombo();
        }

        /// <summary>
        /// Index 0 sets FontType 2 and takes the name from the setup language data, clearing all
        /// three styles; any other item sets FontType 0 and uses the item's text as the name.
        /// </summary>
        private void ChangeFont_OnCombo()
        {
            if (_Validate_FontChanged)
            {
                bool isDef = (comboBox_Font.SelectedIndex == 0);	// default, 아직은 default 폰트를 지원 하지 않기 때문에 Default 폰트 지정시 부팅언어의 폰트로 설정
                // The previous-font check must run before _SelectedFont.Name is replaced below.
                // Otherwise the size conversion would compare the new font with itself.
                bool preFontIsClassic = ManagedLibrary.IsClassicFont(_SelectedFont.Name);	// 변경전폰트

                _SelectedFont.FontType = (byte)(isDef ? 2 : 0);
                if (_SelectedFont.FontType != 0) // default, 부팅 언어의 폰트로 설정
                {
                    string dir = "";
                    int fontIndex = 0;
                    string fontName = "";
                    // The property value read here is passed to Get_SetupLanguageData, which
                    // returns the font name through its ref arguments.
                    int data = _manageLIB.EZH_GetPropLong(8696);
                    _manageLIB.Get_SetupLanguageData(data, ref dir, ref fontIndex, ref fontName);

                    _SelectedFont.Name = fontName;
                    _SelectedFont.Bold = 0x00;
                    _SelectedFont.Italic = 0x00;
                    _SelectedFont.UnderLine = 0x00;
                }
                else
                {
                    _SelectedFont.Name = comboBox_Font.SelectedItem.ToString();
                }
                bool crnFontIsClassic = ManagedLibrary.IsClassicFont(_SelectedFont.Name);	// 변경폰트

                // 폰트 변경 작업 : 폰트 종류에 따라 크기가 달라지니까..
                if (preFontIsClassic && !crnFontIsClassic) // 클래식 폰트에서 넘어갈 때
                {
                    _SelectedFont.Size = _manageLIB.EZH_FontClassic2Point(_SelectedFont.Size);
                }
                else if (!preFontIsClassic)
                {
                    if (crnFontIsClassic)
                    {
                        _SelectedFont.Size = _manageLIB.EZH_FontPoint2Classic(_SelectedFont.Size);
                    }
                }

                // Kept in step with the same index test LoadExec uses.
                SetControlEnable(!isDef); // default이 아닌 경우 컨트롤 Enable
                Call_OnSelectedFontChanged(false, true);
            }
        }

        public IWin32Window Owner { get; set; }

        /// <summary>
        /// Change events raised by the edit handlers are suppressed while the dialog is open; on OK
        /// the whole font is replaced and the event is raised with IsNeedClose true.
        /// </summary>
        private void button_FontDialog_Click(object sender, EventArgs e)
        {
            if (_manageLIB != null)
            {
                _Validate_FontChanged = false;
                try
                {
                    using (UIFontSettingDlg dlg = new UIFontSettingDlg())
                    {
                        dlg.SelectedFont = SelectedFont;
                        // A color is passed on only after SetColor has accepted one; otherwise the
                        // dialog keeps its own color.
                        if (_IsSetColor)
                            dlg.SetColor(SelectedFont.Color);
                        if (dlg.ShowFontSettingDlg(_manageLIB, this.Owner))
                        {
                            SelectedFont = dlg.SelectedFont;
                            Call_OnSelectedFontChanged(true, false);
                        }
                    }
                }
                finally
                {
                    _Validate_FontChanged = true;
                }
            }
        }

        public bool IsDrowDownVisible { get; set; }
        private void comboBox_Font_DropDown(object sender, EventArgs e)
        {
            IsDrowDownVisible = true;
        }
        private void comboBox_Font_DropDownClosed(object sender, EventArgs e)
        {
            IsDrowDownVisible = false;
        }
        private void UIFontSetting_OnList_KeyDown(object sender, KeyEventArgs e)
        {

        }
    }
}
