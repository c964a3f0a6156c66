/*
 * Builds one label and text box row per project language from the library's language list, shows
 * the form modally, and on OK copies each text box back into the caller's array by index.
 * ShowAllLanguageEditDialog is the entry point: it stores the library that LoadLanguageRows and
 * GetLanguageFont read, builds the rows, then shows the form. MaxLength, MultiLine and FontInfo
 * must be set before that call, because they are read only while the rows are built. _textBoxList
 * keeps the text boxes in language order, so box i always maps to arrayString[i].
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using PPGLIB_Managed;

namespace Manage_PropertyList
{
    /// <summary>
    /// Edits one text in all languages of the project: one row per language, its name and a text
    /// box. On OK the texts are written back into the caller's array (one element per language).
    /// In Manage_PropertyList because UILanguageTextBox_OnList names it without a using of
    /// PPGLIB_Managed.
    /// </summary>
    public class Form_AllLanguageEdit : Form
    {
        /// <summary>
        /// Pixel heights of one language row; the chosen height is used both for the row style and
        /// for the dialog height computed in LoadLanguageRows.
        /// </summary>
        private const int RowHeight_Single = 24;
        private const int RowHeight_Multi = 64;

        private System.ComponentModel.IContainer components = null;
        private TableLayoutPanel tableLayoutPanel_Language;
        private Panel panel_Bottom;
        private Button button_OK;
        private Button button_Cancel;
        /// <summary>
        /// Filled in language order, so list index, language index and array index are the same
        /// number.
        /// </summary>
        private List<TextBox> _textBoxList = new List<TextBox>();
        private ManagedLibrary _manageLIB;

        //文字列の最大文字数 (0 以下なら制限なし)
        public int MaxLength { get; set; }
        //複数行の文字列か
        public bool MultiLine { get; set; }
        //文字列のフォント (FontType 1 なら言語ごとのフォント)
        public FONTINFO FontInfo { get; set; }

        public Form_AllLanguageEdit()
        {
            InitializeComponent();
            MaxLength = 0;
            MultiLine = false;
            FontInfo = new FONTINFO();
        }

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
            this.tableLayoutPanel_Language = new TableLayoutPanel();
            this.panel_Bottom = new Panel();
            this.button_OK = new Button();
            this.button_Cancel = new Button();
            this.panel_Bottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel_Language
            // 
            this.tableLayoutPanel_Language.AutoScroll = true;
            this.tableLayoutPanel_Language.ColumnCount = 2;
            this.tableLayoutPanel_Language.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 110F));
            this.tableLayoutPanel_Language.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel_Language.Dock = DockStyle.Fill;
            this.tableLayoutPanel_Language.Name = "tableLayoutPanel_Language";
            this.tableLayoutPanel_Language.Padding = new Padding(8, 8, 8, 0);
            this.tableLayoutPanel_Language.TabIndex = 0;
            // 
            // panel_Bottom
            // 
            this.panel_Bottom.Controls.Add(this.button_OK);
            this.panel_Bottom.Controls.Add(this.button_Cancel);
            this.panel_Bottom.Dock = DockStyle.Bottom;
            this.panel_Bottom.Name = "panel_Bottom";
            this.panel_Bottom.Size = new Size(434, 40);
            this.panel_Bottom.TabIndex = 1;
            // 
            // button_OK
            // 
            this.button_OK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.button_OK.DialogResult = DialogResult.OK;
            this.button_OK.Location = new Point(266, 8);
            this.button_OK.Name = "button_OK";
            this.button_OK.Size = new Size(75, 23);
            this.button_OK.TabIndex = 0;
            this.button_OK.Text = "OK";
            this.button_OK.UseVisualStyleBackColor = true;
            // 
            // button_Cancel
            // 
            this.button_Cancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.button_Cancel.DialogResult = DialogResult.Cancel;
            this.button_Cancel.Location = new Point(349, 8);
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.Size = new Size(75, 23);
            this.button_Cancel.TabIndex = 1;
            this.button_Cancel.Text = "Cancel";
            this.button_Cancel.UseVisualStyleBackColor = true;
            // 
            // Form_AllLanguageEdit
            // 
            this.AcceptButton = this.button_OK;
            this.CancelButton = this.button_Cancel;
            this.ClientSize = new Size(434, 300);
            this.Controls.Add(this.tableLayoutPanel_Language);
            this.Controls.Add(this.panel_Bottom);
            this.Font = ManagedLibrary.SetLanguageCulture_Direct();
            this.FormBorderStyle = FormBorderStyle.Sizable;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new Size(300, 140);
            this.Name = "Form_AllLanguageEdit";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Edit All Languages";
            this.panel_Bottom.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        //全言語の文字列を編集する。OK なら arrayString (言語ごとの文字列) に書き戻す
        public DialogResult ShowAllLanguageEditDialog(ManagedLibrary manageLIB, string[] arrayString, IWin32Window owner)
        {
            _manageLIB = manageLIB;
            // A null library or array returns Cancel without showing the form, and the caller's
            // array is left untouched.
            if (_manageLIB == null || arrayString == null)
                return DialogResult.Cancel;

            LoadLanguageRows(arrayString);

            DialogResult result = ShowDialog(owner);
            if (result == DialogResult.OK)
            {
                // Bounded by both counts: with 3 languages and a 2-element array only [0] and [1]
                // are written; with a longer array the trailing elements keep their old values.
                for (int i = 0; i < _textBoxList.Count && i < arrayString.Length; i++)
                {
                    arrayString[i] = _textBoxList[i].Text;
                }
            }
            return result;
        }

        //言語ごとに名前と文字列の行を作る
        private void LoadLanguageRows(string[] arrayString)
        {
            List<LANGINFO> languageList = _manageLIB.ArrayLangInfo;
            int rowHeight = MultiLine ? RowHeight_Multi : RowHeight_Single;

            tableLayoutPanel_Language.SuspendLayout();
            // Everything is cleared first, so a second call on the same form rebuilds the rows
            // instead of adding to them.
            tableLayoutPanel_Language.Controls.Clear();
            tableLayoutPanel_Language.RowStyles.Clear();
            _textBoxList.Clear();
            // One row more than the languages: the last row is the Percent filler added after the
            // loop, which takes the leftover height so the language rows keep their fixed height.
            tableLayoutPanel_Language.RowCount = languageList.Count + 1;
            for (int i = 0; i < languageList.Count; i++)
            {
                Label label = new Label();
                label.AutoSize = false;
                label.Dock = DockStyle.Fill;
                label.Text = languageList[i].Name;
                // In multi-line mode the name sits at the top, level with the first line of text.
                label.TextAlign = MultiLine ? ContentAlignment.TopLeft : ContentAlignment.MiddleLeft;

                TextBox textBox = new TextBox();
                textBox.Dock = DockStyle.Fill;
                textBox.Multiline = MultiLine;
                // With AcceptsReturn, Enter adds a new line in a multi-line box instead of
                // pressing the OK AcceptButton; single-line boxes leave Enter to OK.
                textBox.AcceptsReturn = MultiLine;
                textBox.ScrollBars = MultiLine ? ScrollBars.Vertical : ScrollBars.None;
                // A value of zero or less keeps the TextBox default limit.
                if (MaxLength > 0)
                    textBox.MaxLength = MaxLength;
                textBox.Font = GetLanguageFont(i);
                // Languages beyond the end of the array start with an empty box.
                textBox.Text = i < arrayString.Length ? arrayString[i] : "";
                // Tab moves through the languages in list order.
                textBox.TabIndex = i;

                tableLayoutPanel_Language.RowStyles.Add(new RowStyle(SizeType.Absolute, rowHeight));
                tableLayoutPanel_Language.Controls.Add(label, 0, i);
                tableLayoutPanel_Language.Controls.Add(textBox, 1, i);
                _textBoxList.Add(textBox);
            }
            //残りの高さ
            tableLayoutPanel_Language.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tableLayoutPanel_Language.ResumeLayout(true);

            //言語が多ければ 10 行まで広げる
            int rows = Math.Min(Math.Max(languageList.Count, 1), 10);
            ClientSize = new Size(ClientSize.Width, tableLayoutPanel_Language.Padding.Vertical + rows * rowHeight + 8 + panel_Bottom.Height);
        }

        //文字列を編集するフォント (書体だけ、大きさはダイアログに合わせる)
        private Font GetLanguageFont(int language)
        {
            FONTINFO fontInfo = FontInfo;
            if (fontInfo.FontType == 1)
            {
                fontInfo = _manageLIB.GetLanguageFontInfo(language, 0);
            }
            // No face name means the text box keeps the dialog's own font.
            if (string.IsNullOrEmpty(fontInfo.Name))
                return Font;
            // The size comes from the dialog font rounded to whole points, e.g. 9.0pt gives 9;
            // classic fonts get that value converted by EZH_FontPoint2Classic. Style flags are
            // cleared so that only the typeface differs from the dialog.
            fontInfo.Size = ManagedLibrary.IsClassicFont(fontInfo.Name) ? _manageLIB.EZH_FontPoint2Classic((int)Math.Round(Font.SizeInPoints)) : (int)Math.Round(Font.SizeInPoints);
            fontInfo.Bold = 0;
            fontInfo.Italic = 0;
            fontInfo.UnderLine = 0;
            fontInfo.StrikeOut = 0;
            return _manageLIB.GetFont(fontInfo);
        }
    }
}
