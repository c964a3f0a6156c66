/*
 * Keeps one string per language and lets the user edit the entry at Language through the inner
 * TextBox. SetText replaces the whole array and GetText joins it back; the array only ever grows,
 * so the current language and every project language have a slot. ShowText sets _isUpdating while
 * it writes the box, so only real user edits reach the array and raise TextChanged. LoadProperty
 * should come first: without a library the array is padded only to Language + 1 and SetFont does
 * nothing.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using PPGLIB_CLI;

namespace PPGLIB_Managed
{
    /// <summary>
    /// Text box of a text that has one version per project language. The texts of all languages
    /// travel as one string with the languages separated by '\t' (LoadProperty, SetText, GetText);
    /// the box shows and edits the text of Language. TextChanged is raised when the user edits it.
    /// </summary>
    public class UILanguageTextBox : UserControl
    {
        private const char LanguageSeparator = '\t';

        protected TextBox textBox_Main;
        //言語ごとの文字列 (インデックスが言語番号、少なくともプロジェクトの言語の数)
        protected string[] _arrayString = new string[] { "" };
        /// <summary>
        /// Null until LoadProperty; while null, SetArrayLength pads only to Language + 1 and
        /// SetFont leaves the font unchanged.
        /// </summary>
        protected ManagedLibrary _manageLIB = null;

        private int _language = 0;
        private bool _isSingleByteOnly = false;
        private bool _isUpdating = false;
        //表示している言語の文字列 (_arrayString が外で書き換えられたかを見る)
        private string _shownText = "";

        public UILanguageTextBox()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.textBox_Main = new TextBox();
            this.SuspendLayout();
            // 
            // textBox_Main
            // 
            this.textBox_Main.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.textBox_Main.Location = new Point(0, 0);
            this.textBox_Main.Margin = new Padding(0);
            this.textBox_Main.Name = "textBox_Main";
            this.textBox_Main.Size = new Size(150, 100);
            this.textBox_Main.TabIndex = 0;
            this.textBox_Main.TextChanged += new EventHandler(this.textBox_Main_TextChanged);
            // 
            // UILanguageTextBox
            // 
            this.Controls.Add(this.textBox_Main);
            this.Name = "UILanguageTextBox";
            this.Size = new Size(150, 100);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #region properties

        //表示・編集する言語
        public int Language
        {
            get { return _language; }
            set
            {
                // Negative values become 0. The array grows before ShowText, so
                // _arrayString[_language] is always in range; for example, Language = 3 with two
                // entries adds slots 2 and 3 as empty strings.
                _language = Math.Max(value, 0);
                SetArrayLength(_language + 1);
                ShowText();
            }
        }

        public bool IsMultiline
        {
            get { return textBox_Main.Multiline; }
            set
            {
                textBox_Main.Multiline = value;
                // AcceptsReturn goes with Multiline, so Enter inserts a line break in the box
                // instead of reaching the form's accept button.
                textBox_Main.AcceptsReturn = value;
                textBox_Main.ScrollBars = value ? ScrollBars.Vertical : ScrollBars.None;
            }
        }

        public int MaxLength
        {
            get { return textBox_Main.MaxLength; }
            set { textBox_Main.MaxLength = value; }
        }

        //1バイト文字だけを入力できるか (2バイト文字は入力から除く)
        public bool IsSingleByteOnly
        {
            get { return _isSingleByteOnly; }
            set { _isSingleByteOnly = value; }
        }

        #endregion

        #region text

        //全言語の文字列 ('\t' 区切り) を読み込む
        public void LoadProperty(string text, ManagedLibrary manageLIB)
        {
            // Set before SetText so that padding already counts the project's languages.
            _manageLIB = manageLIB;
            SetText(text);
        }

        //全言語の文字列 ('\t' 区切り) を設定する
        public void SetText(string text)
        {
            List<string> list = new List<string>();
            ManagedLibrary.DivineString(text != null ? text : "", ref list, 0, LanguageSeparator);
            // The array is replaced as a whole, so old entries beyond those in text are lost and
            // padding adds empty ones back.
            _arrayString = list.ToArray();
            SetArrayLength(_language + 1);
            ShowText();
        }

        //全言語の文字列 ('\t' 区切り)
        public string GetText()
        {
            //_arrayString が外で書き換えられたとき (全言語編集) は表示を合わせる
            if (_arrayString[_language] != _shownText)
                ShowText();
            // Example: {"A", "B", ""} gives "A\tB\t"; every slot is joined, including empty
            // padding.
            return string.Join(LanguageSeparator.ToString(), _arrayString);
        }

        public virtual void SetFont(FONTINFO fontInfo)
        {
            if (_manageLIB != null)
                textBox_Main.Font = _manageLIB.GetFont(fontInfo);
        }

        //配列を言語の数 (と length) まで伸ばす。縮めることはしない
        private void SetArrayLength(int length)
        {
            SetArrayLength(ref _arrayString, length, _manageLIB);
        }

        internal static void SetArrayLength(ref string[] arrayString, int length, ManagedLibrary manageLIB)
        {
            // The array ends at least as long as both length and the project's language count; for
            // example, length 2 with 3 languages gives 3.
            if (manageLIB != null)
                length = Math.Max(length, manageLIB.ArrayLangInfo.Count);
            if (arrayString.Length < length)
            {
                int oldLength = arrayString.Length;
                Array.Resize(ref arrayString, length);
                for (int i = oldLength; i < length; i++)
                    arrayString[i] = "";
            }
        }

        //Language の文字列を表示する (TextChanged は起きない)
        private void ShowText()
        {
            // The flag makes textBox_Main_TextChanged ignore this assignment, so showing a text
            // neither writes it back nor raises TextChanged. The finally block clears the flag
            // even if the assignment throws.
            _isUpdating = true;
            try
            {
                textBox_Main.Text = _arrayString[_language];
                _shownText = _arrayString[_language];
            }
            finally
            {
                _isUpdating = false;
            }
        }

        private void textBox_Main_TextChanged(object sender, EventArgs e)
        {
            if (_isUpdating)
                return;
            if (_isSingleByteOnly && CLILibrary.IsDoubleByteString(textBox_Main.Text))
            {
                int position = textBox_Main.SelectionStart;
                string text = textBox_Main.Text;
                // Keeps, in order, only the characters that CLILibrary.IsDoubleByteString does not
                // flag.
                string singleByte = new string(text.Where(c => !CLILibrary.IsDoubleByteString(c.ToString())).ToArray());
                //除いた文字の分だけカーソルを戻す (この設定で TextChanged がもう一度起きる)
                textBox_Main.Text = singleByte;
                // Example: caret 5 in a 6-character text with 2 characters removed ends at 3; Max
                // keeps it from going negative.
                textBox_Main.SelectionStart = Math.Max(position - (text.Length - singleByte.Length), 0);
                // Return here: the assignment above already re-entered this handler with the
                // filtered text, which stored it and raised TextChanged once.
                return;
            }
            _arrayString[_language] = textBox_Main.Text;
            _shownText = textBox_Main.Text;
            OnTextChanged(EventArgs.Empty);
        }

        #endregion
    }
}
