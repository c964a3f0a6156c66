/*
 * Keeps one encoded string per language in _arrayString and shows the decoded form of the entry
 * for Language in an inner text box. LoadProperty splits the '\t'-joined text into that array;
 * LoadProperty and Language both size the array through SetArrayLength and redisplay. ShowText
 * writes the box under _isUpdating, so that write is not taken back in as an edit. Each edit by
 * the user runs EncodeText: a success is stored and raises EmbeddedTextChanged, while a failure
 * shows a red message and leaves the array unchanged. The all-language button stores a new array
 * only when every language encodes, and both it and the context menu end by raising OnMenuClosed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using PPGLIB_Managed;

namespace Manage_PropertyList
{
    /// <summary>
    /// Editor of a text that can hold embedded tag data, one text per language (the languages
    /// separated by '\t', as UILanguageTextBox_OnList2 edits plain language texts).
    /// Each language's text is stored encoded (EmbeddedStruct). The box shows the text of Language
    /// in the form the import and export files use (DecodeEmbeddedText_ForExport), and a text
    /// typed there is encoded back (EncodeEmbeddedText_ForImport): while it does not encode (a tag
    /// that is not in the project, a text longer than MaxLength) the error is shown under the box
    /// and Value keeps the last text that did. The button edits all languages at once.
    /// </summary>
    public class UIEmbeddedTextBox_OnList : UserControl
    {
        #region プロパティ、メンバ変数
        /// <summary>
        /// Used both to split the text in LoadProperty and to join the entries in Value, so the two
        /// always agree.
        /// </summary>
        private const char LanguageSeparator = '\t';

        private TextBox textBox_Main;
        private Panel panel_Bottom;
        private Label label_Error;
        private Button button_AllLanguageEdit;
        private ToolTip toolTip_Error;
        private System.ComponentModel.IContainer components = null;

        //コンテキストメニューStrip
        private MyTextBoxContextMenuStrip _TextBoxContextMenu = new MyTextBoxContextMenuStrip();

        /// <summary>
        /// Stays null until LoadProperty is called. While it is null, text is neither decoded nor
        /// encoded, and the all-language button does nothing.
        /// </summary>
        private ManagedLibrary _manageLIB = null;
        //言語ごとのエンコードされた文字列
        private string[] _arrayString = new string[] { "" };

        private int _language = 0;
        private int _maxLength = 200;
        /// <summary>
        /// True while ShowText writes the box, so textBox_Main_TextChanged skips encoding and
        /// raises no event.
        /// </summary>
        private bool _isUpdating = false;
        //全言語編集のダイアログを出している
        private bool _isDialogShown = false;
        #endregion

        #region イベント
        //表示している言語の文字列が変わった (エンコードできたとき)
        public event EventHandler EmbeddedTextChanged;
        //全言語編集で文字列が変わった
        public event EventHandler OnAllLanguageChanged;
        //編集を終えた (Esc、1行のときは Enter)
        public event EventHandler OnEditFinished;
        //メニュー (右クリックメニュー、全言語編集のダイアログ) が閉じた
        public event EventHandler OnMenuClosed;
        #endregion

        #region 基本
        public UIEmbeddedTextBox_OnList()
        {
            InitializeComponent();

            ((Bitmap)button_AllLanguageEdit.Image).MakeTransparent();

            // The custom menu acts on the inner text box. Its open and close events drive the
            // enabled states and MenuVisible.
            _TextBoxContextMenu.OnRightClickOpening += new EventHandler(_TextBoxContextMenu_OnRightClickOpening);
            _TextBoxContextMenu.OnRightClickClosed += new EventHandler(_TextBoxContextMenu_OnRightClickClosed);
            _TextBoxContextMenu.OnUndoClick += new EventHandler(_TextBoxContextMenu_OnUndoClick);
            _TextBoxContextMenu.OnCutClick += new EventHandler(_TextBoxContextMenu_OnCutClick);
            _TextBoxContextMenu.OnCopyClick += new EventHandler(_TextBoxContextMenu_OnCopyClick);
            _TextBoxContextMenu.OnPasteClick += new EventHandler(_TextBoxContextMenu_OnPasteClick);
            _TextBoxContextMenu.OnDeleteClick += new EventHandler(_TextBoxContextMenu_OnDeleteClick);
            _TextBoxContextMenu.OnSelectAllClick += new EventHandler(_TextBoxContextMenu_OnSelectAllClick);
            this.textBox_Main.ContextMenuStrip = _TextBoxContextMenu;
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.textBox_Main = new TextBox();
            this.panel_Bottom = new Panel();
            this.label_Error = new Label();
            this.button_AllLanguageEdit = new Button();
            this.toolTip_Error = new ToolTip(this.components);
            this.panel_Bottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // textBox_Main
            // 
            this.textBox_Main.BorderStyle = BorderStyle.None;
            this.textBox_Main.Dock = DockStyle.Fill;
            this.textBox_Main.Margin = new Padding(0);
            this.textBox_Main.MaxLength = 0;
            this.textBox_Main.Name = "textBox_Main";
            this.textBox_Main.TabIndex = 0;
            this.textBox_Main.TextChanged += new EventHandler(this.textBox_Main_TextChanged);
            this.textBox_Main.KeyDown += new KeyEventHandler(this.textBox_Main_KeyDown);
            // 
            // panel_Bottom
            // 
            this.panel_Bottom.BackColor = SystemColors.Control;
            this.panel_Bottom.Controls.Add(this.label_Error);
            this.panel_Bottom.Controls.Add(this.button_AllLanguageEdit);
            this.panel_Bottom.Dock = DockStyle.Bottom;
            this.panel_Bottom.Margin = new Padding(0);
            this.panel_Bottom.Name = "panel_Bottom";
            this.panel_Bottom.Size = new Size(148, 26);
            this.panel_Bottom.TabIndex = 1;
            // 
            // label_Error
            // 
            this.label_Error.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.label_Error.AutoEllipsis = true;
            this.label_Error.ForeColor = Color.Red;
            this.label_Error.Location = new Point(2, 1);
            this.label_Error.Name = "label_Error";
            this.label_Error.Size = new Size(111, 24);
            this.label_Error.TabIndex = 2;
            this.label_Error.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // button_AllLanguageEdit
            // 
            this.button_AllLanguageEdit.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.button_AllLanguageEdit.BackColor = SystemColors.Control;
            this.button_AllLanguageEdit.Image = global::Manage_PropertyList.Properties.Resources.TextEdit;
            this.button_AllLanguageEdit.Location = new Point(115, 1);
            this.button_AllLanguageEdit.Margin = new Padding(0);
            this.button_AllLanguageEdit.Name = "button_AllLanguageEdit";
            this.button_AllLanguageEdit.Size = new Size(31, 24);
            this.button_AllLanguageEdit.TabIndex = 0;
            this.button_AllLanguageEdit.UseVisualStyleBackColor = true;
            this.button_AllLanguageEdit.Click += new EventHandler(this.button_AllLanguageEdit_Click);
            // 
            // UIEmbeddedTextBox_OnList
            // 
            this.BackColor = SystemColors.Window;
            this.BorderStyle = BorderStyle.FixedSingle;
            this.Controls.Add(this.textBox_Main);
            this.Controls.Add(this.panel_Bottom);
            this.Name = "UIEmbeddedTextBox_OnList";
            this.Size = new Size(148, 98);
            this.panel_Bottom.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
                // The menu was created as a field, not in components, so it is disposed here on
                // its own.
                _TextBoxContextMenu.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region プロパティ
        //ボタンのある下部の高さ
        public int ButtonAreaHeight
        {
            get { return panel_Bottom.Height; }
        }

        public bool IsMultiline
        {
            get { return textBox_Main.Multiline; }
            set
            {
                textBox_Main.Multiline = value;
                textBox_Main.AcceptsReturn = value;
                textBox_Main.ScrollBars = value ? ScrollBars.Vertical : ScrollBars.None;
            }
        }

        //1言語の文字列の最大文字数 (埋め込みデータを除いた文字列の長さ。0 以下なら制限なし)
        public int MaxLength
        {
            get { return _maxLength; }
            set { _maxLength = value; }
        }

        //表示・編集する言語
        public int Language
        {
            get { return _language; }
            set
            {
                // A negative value becomes 0. Redisplaying replaces any text in the box that did
                // not encode and clears its error.
                _language = Math.Max(value, 0);
                UILanguageTextBox.SetArrayLength(ref _arrayString, _language + 1, _manageLIB);
                ShowText();
            }
        }

        //メニュー (右クリックメニュー、全言語編集のダイアログ) が出ているか
        public bool MenuVisible
        {
            get { return _TextBoxContextMenu.IsContextMenuVisible || _isDialogShown; }
        }

        //全言語のエンコードされた文字列 ('\t' 区切り)
        public string Value
        {
            // The stored entries are joined, so {"a", "b"} gives "a\tb". Text in the box that did
            // not encode is not part of the result.
            get { return string.Join(LanguageSeparator.ToString(), _arrayString); }
        }
        #endregion

        #region 文字列
        //全言語の文字列 ('\t' 区切り) を読み込む
        public void LoadProperty(string languageText, ManagedLibrary manageLIB)
        {
            _manageLIB = manageLIB;

            List<string> list = new List<string>();
            // A null text is read as empty. If the split yields nothing, a single empty entry
            // keeps _arrayString non-empty for the indexing that follows.
            ManagedLibrary.DivineString(languageText != null ? languageText : "", ref list, 0, LanguageSeparator);
            _arrayString = list.Count > 0 ? list.ToArray() : new string[] { "" };
            UILanguageTextBox.SetArrayLength(ref _arrayString, _language + 1, _manageLIB);
            ShowText();
        }

        //文字の最後尾にカーソルをもっていく
        public void SetSelectionToEnd()
        {
            // The selection length is cleared first, so only the caret is moved to the end.
            textBox_Main.SelectionLength = 0;
            textBox_Main.SelectionStart = textBox_Main.Text.Length;
        }

        //Language の文字列を、ファイルと同じ書き方で表示する (EmbeddedTextChanged は起きない)
        private void ShowText()
        {
            _isUpdating = true;
            try
            {
                // ClearUndo stops an undo from bringing back the text of a previously shown
                // language, and ShowError clears any error left from it.
                textBox_Main.Text = DecodeText(_arrayString[_language]);
                textBox_Main.ClearUndo();
                ShowError("");
            }
            finally
            {
                _isUpdating = false;
            }
        }

        private string DecodeText(string encodeString)
        {
            // Without a library, or for an empty entry, the stored string is shown as it is. A
            // failed decode also falls back to the stored string instead of throwing.
            if (_manageLIB == null || encodeString.Length == 0)
            {
                return encodeString;
            }
            try
            {
                return EmbeddedStruct.DecodeEmbeddedText_ForExport(encodeString, _manageLIB);
            }
            catch (Exception)
            {
                return encodeString;
            }
        }

        //ファイルと同じ書き方の文字列をエンコードする。できなければ errorMsg を返して false
        private bool EncodeText(string text, int language, out string encodeString, out string errorMsg)
        {
            // Starts as the input, so the path without a library and the path for empty text
            // report success and store the text unchanged.
            encodeString = text;
            errorMsg = "";
            if (_manageLIB == null || text.Length == 0)
            {
                return true;
            }
            try
            {
                // A failed encode is caught, and the exception's message becomes the error shown
                // under the box.
                encodeString = EmbeddedStruct.EncodeEmbeddedText_ForImport(text, _manageLIB, GetLanguageName(language), EmbeddedStruct.MAX_EMBEDDED);
            }
            catch (Exception ex)
            {
                errorMsg = ex.Message;
                return false;
            }

            // The limit applies to the text with the embedded data removed, that is, the message
            // returned by DecodeEmbeddedText. With MaxLength 5, a text of 6 characters outside its
            // tags fails with "<name>: up to 5 characters".
            if (_maxLength > 0)
            {
                List<EmbeddedStruct> embeddedList = new List<EmbeddedStruct>();
                string message = EmbeddedStruct.DecodeEmbeddedText(encodeString, ref embeddedList);
                if (message.Length > _maxLength)
                {
                    errorMsg = GetLanguageName(language) + ": up to " + _maxLength.ToString() + " characters";
                    return false;
                }
            }
            return true;
        }

        private string GetLanguageName(int language)
        {
            // The fallback name is 1-based: language 2 without language info becomes "Language3".
            if (_manageLIB != null && language < _manageLIB.ArrayLangInfo.Count)
            {
                return _manageLIB.ArrayLangInfo[language].Name;
            }
            return "Language" + (language + 1).ToString();
        }

        private void ShowError(string errorMsg)
        {
            label_Error.Text = errorMsg;
            toolTip_Error.SetToolTip(label_Error, errorMsg);
            // The red text tells the user that the content of the box is not stored.
            textBox_Main.ForeColor = errorMsg.Length > 0 ? Color.Red : SystemColors.WindowText;
        }

        private void textBox_Main_TextChanged(object sender, EventArgs e)
        {
            if (_isUpdating)
            {
                return;
            }

            string encodeString, errorMsg;
            if (EncodeText(textBox_Main.Text, _language, out encodeString, out errorMsg))
            {
                ShowError("");
                // Only text that encodes reaches the array and the event.
                _arrayString[_language] = encodeString;
                if (EmbeddedTextChanged != null)
                {
                    EmbeddedTextChanged(this, EventArgs.Empty);
                }
            }
            else
            {
                ShowError(errorMsg);
            }
        }

        private void textBox_Main_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyData includes modifiers, so only plain Escape and plain Enter match.
            switch (e.KeyData)
            {
                case Keys.Escape:
                    CallEditFinished();
                    e.Handled = true;
                    break;
                case Keys.Enter:
                    // 1行のときは Enter で終える (エンコードできない文字列のままでは終えない)
                    if (!IsMultiline)
                    {
                        // A non-empty error label means the last edit did not encode. In that case
                        // Enter is swallowed without finishing, and SuppressKeyPress keeps the key
                        // from reaching the box.
                        if (label_Error.Text.Length == 0)
                        {
                            CallEditFinished();
                        }
                        e.Handled = true;
                        e.SuppressKeyPress = true;
                    }
                    break;
            }
        }

        private void CallEditFinished()
        {
            if (OnEditFinished != null)
            {
                OnEditFinished(this, EventArgs.Empty);
            }
        }

        private void CallMenuClosed()
        {
            if (OnMenuClosed != null)
            {
                OnMenuClosed(this, EventArgs.Empty);
            }
        }
        #endregion

        #region 他言語編集
        //全言語をファイルと同じ書き方で編集する。エンコードできない言語があれば、直すか取り消すまで繰り返す
        private void button_AllLanguageEdit_Click(object sender, EventArgs e)
        {
            if (_manageLIB == null)
            {
                return;
            }

            // The dialog gets every language in the same form the box shows.
            string[] texts = new string[_arrayString.Length];
            for (int i = 0; i < texts.Length; i++)
            {
                texts[i] = DecodeText(_arrayString[i]);
            }
            // 表示している言語は入力中の文字列を使う
            texts[_language] = textBox_Main.Text;

            _isDialogShown = true;
            try
            {
                while (true)
                {
                    // A new dialog is opened on each pass with the current texts, so after an
                    // encoding error the user continues from what was entered.
                    using (Form_AllLanguageEdit dialog = new Form_AllLanguageEdit())
                    {
                        // The length limit is checked by EncodeText after the dialog closes.
                        dialog.MaxLength = 0;
                        dialog.MultiLine = this.IsMultiline;
                        if (dialog.ShowAllLanguageEditDialog(_manageLIB, texts, this) != DialogResult.OK)
                        {
                            break;
                        }
                    }

                    string[] encoded = new string[texts.Length];
                    string errorMsg = "";
                    // Stops at the first language that fails to encode. The partly filled encoded
                    // array is then discarded.
                    for (int i = 0; i < texts.Length && errorMsg.Length == 0; i++)
                    {
                        EncodeText(texts[i], i, out encoded[i], out errorMsg);
                    }
                    if (errorMsg.Length > 0)
                    {
                        _manageLIB.ErrorMessageBox_OK_Owner(this, errorMsg);
                        // After the message box, the loop reopens the dialog. Only Cancel (any
                        // result other than OK) or a fully encoded set ends the loop.
                        continue;
                    }

                    // The whole array is replaced only when every language encodes. ShowText then
                    // redisplays the current language and clears its error.
                    _arrayString = encoded;
                    ShowText();
                    if (OnAllLanguageChanged != null)
                    {
                        OnAllLanguageChanged(this, EventArgs.Empty);
                    }
                    break;
                }
            }
            finally
            {
                // The flag is cleared even if the dialog throws. OnMenuClosed is raised whether
                // the edit was accepted or cancelled.
                _isDialogShown = false;
            }
            CallMenuClosed();
        }
        #endregion

        #region 右クリックメニュー
        void _TextBoxContextMenu_OnRightClickOpening(object sender, EventArgs e)
        {
            // Passes the selection, clipboard and undo states of the box so the menu can enable
            // its items to match.
            _TextBoxContextMenu.SetEnable(textBox_Main.SelectionLength > 0, Clipboard.ContainsText(), textBox_Main.CanUndo);
        }

        void _TextBoxContextMenu_OnRightClickClosed(object sender, EventArgs e)
        {
            CallMenuClosed();
        }

        void _TextBoxContextMenu_OnUndoClick(object sender, EventArgs e)
        {
            textBox_Main.Undo();
            // Returns focus to the box after each menu action, so editing continues in it.
            textBox_Main.Focus();
        }

        void _TextBoxContextMenu_OnCutClick(object sender, EventArgs e)
        {
            textBox_Main.Cut();
            textBox_Main.Focus();
        }

        void _TextBoxContextMenu_OnCopyClick(object sender, EventArgs e)
        {
            textBox_Main.Copy();
            textBox_Main.Focus();
        }

        void _TextBoxContextMenu_OnPasteClick(object sender, EventArgs e)
        {
            textBox_Main.Paste();
            textBox_Main.Focus();
        }

        void _TextBoxContextMenu_OnDeleteClick(object sender, EventArgs e)
        {
            // Pasting an empty string replaces the selection with nothing. This goes through
            // TextChanged and is encoded like typing.
            textBox_Main.Paste("");
            textBox_Main.Focus();
        }

        void _TextBoxContextMenu_OnSelectAllClick(object sender, EventArgs e)
        {
            textBox_Main.SelectAll();
            textBox_Main.Focus();
        }
        #endregion
    }
}
