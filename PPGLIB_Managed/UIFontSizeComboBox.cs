/*
 * Offers a list of font sizes and keeps SelectedFont's size to one of them. LoadProperty builds
 * _sizeList, fills the combo in the same order and selects the current size. After that, picking
 * an item, typing, or leaving the box each parse the text with TryGetListedSize, and only a listed
 * size that differs from the current one updates _selectedFont.Size and raises
 * SelectedFontChanged. _loadComplete makes every handler ignore events before loading finishes,
 * and _isUpdating makes them ignore events caused by the control setting its own items, index or
 * text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace PPGLIB_Managed
{
    /// <summary>
    /// Font size combo box: offers the sizes of the font (points; pixels for a classic font) and
    /// takes only a size it offers. SelectedFont is the loaded font with the chosen size;
    /// SelectedFontChanged is raised when the user chooses or types a size.
    /// </summary>
    public class UIFontSizeComboBox : UserControl
    {
        //TrueType フォントの大きさ (ポイント)。クラシックフォントはこれをピクセルにした大きさ
        private static readonly int[] PointSizes = { 8, 9, 10, 11, 12, 14, 16, 18, 20, 22, 24, 26, 28, 36, 48, 72 };

        protected ComboBox comboBox_FontSize;
        //LoadProperty が終わったか (それまでは入力を扱わない)
        protected bool _loadComplete = false;

        /// <summary>
        /// Stays null until LoadProperty, or if null is passed to it; then point sizes are used and
        /// no error box is shown.
        /// </summary>
        private ManagedLibrary _manageLIB = null;
        private FONTINFO _selectedFont = new FONTINFO();
        /// <summary>
        /// Item i of the combo is always MakeSizeText(_sizeList[i]), so a SelectedIndex maps
        /// straight to a size.
        /// </summary>
        private List<int> _sizeList = new List<int>();
        private bool _isUpdating = false;

        public event EventHandler SelectedFontChanged;

        public UIFontSizeComboBox()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.comboBox_FontSize = new ComboBox();
            this.SuspendLayout();
            // 
            // comboBox_FontSize
            // 
            this.comboBox_FontSize.Dock = DockStyle.Fill;
            this.comboBox_FontSize.FormattingEnabled = true;
            this.comboBox_FontSize.Location = new Point(0, 0);
            this.comboBox_FontSize.Margin = new Padding(0);
            this.comboBox_FontSize.MaxDropDownItems = 16;
            this.comboBox_FontSize.Name = "comboBox_FontSize";
            this.comboBox_FontSize.Size = new Size(80, 21);
            this.comboBox_FontSize.TabIndex = 0;
            this.comboBox_FontSize.SelectedIndexChanged += new EventHandler(this.comboBox_FontSize_SelectedIndexChanged);
            this.comboBox_FontSize.TextChanged += new EventHandler(this.comboBox_FontSize_TextChanged);
            this.comboBox_FontSize.TextUpdate += new EventHandler(this.comboBox_FontSize_TextUpdate);
            this.comboBox_FontSize.Validating += new CancelEventHandler(this.comboBox_FontSize_Validating);
            // 
            // UIFontSizeComboBox
            // 
            this.Controls.Add(this.comboBox_FontSize);
            this.Margin = new Padding(0);
            this.Name = "UIFontSizeComboBox";
            this.Size = new Size(80, 21);
            this.ResumeLayout(false);
        }

        //選んだ大きさのフォント
        public FONTINFO SelectedFont
        {
            get { return _selectedFont; }
        }

        //フォントの大きさの一覧を作り、今の大きさを表示する
        public void LoadProperty(FONTINFO fontInfo, ManagedLibrary manageLIB)
        {
            _loadComplete = false;
            _manageLIB = manageLIB;
            _selectedFont = fontInfo;

            // A classic font gets every point size passed through EZH_FontPoint2Classic; without a
            // library the point sizes are kept.
            _sizeList = ManagedLibrary.IsClassicFont(fontInfo.Name) && manageLIB != null
                ? PointSizes.Select(size => manageLIB.EZH_FontPoint2Classic(size)).ToList()
                : PointSizes.ToList();
            //今の大きさは一覧に無くても選べる
            if (fontInfo.Size > 0 && !_sizeList.Contains(fontInfo.Size))
            {
                // For example, a current size of 13 gives 8, 9, 10, 11, 12, 13, 14, … so the
                // font's own size can still be chosen; a size of 0 or less is not added.
                _sizeList.Add(fontInfo.Size);
                _sizeList.Sort();
            }

            // Items.Clear and Items.Add can raise index and text events, which this flag makes the
            // handlers skip.
            _isUpdating = true;
            try
            {
                comboBox_FontSize.BeginUpdate();
                comboBox_FontSize.Items.Clear();
                foreach (int size in _sizeList)
                {
                    comboBox_FontSize.Items.Add(MakeSizeText(size));
                }
                comboBox_FontSize.EndUpdate();
            }
            finally
            {
                _isUpdating = false;
            }
            // _loadComplete is still false here, so showing the loaded size never raises
            // SelectedFontChanged.
            ShowSize(fontInfo.Size);
            _loadComplete = true;
        }

        #region size text

        /// <summary>
        /// Formats a size with the rest of the selected font's fields through GetFontSizeString.
        /// </summary>
        private string MakeSizeText(int size)
        {
            FONTINFO fontInfo = _selectedFont;
            fontInfo.Size = size;
            return ManagedLibrary.GetFontSizeString(fontInfo);
        }

        //文字列が一覧にある大きさか ("12"、"16 px" のどちらでもよい)
        private bool TryGetListedSize(string text, out int size)
        {
            // "16 px" becomes "16" and is accepted only if 16 is in _sizeList; "15" (unlisted) or
            // "abc" returns false.
            string number = text.Trim();
            if (number.EndsWith("px", StringComparison.OrdinalIgnoreCase))
                number = number.Substring(0, number.Length - 2).Trim();
            return int.TryParse(number, out size) && _sizeList.Contains(size);
        }

        //大きさを表示する (一覧の項目を選ぶ)
        private void ShowSize(int size)
        {
            _isUpdating = true;
            try
            {
                int index = _sizeList.IndexOf(size);
                // An unlisted size gives -1, which clears both the selection and the text.
                comboBox_FontSize.SelectedIndex = index;
                comboBox_FontSize.Text = index >= 0 ? comboBox_FontSize.Items[index].ToString() : "";
            }
            finally
            {
                _isUpdating = false;
            }
        }

        //入力された文字列を一覧の表記にする。一覧に無い大きさはエラーを表示して今の大きさに戻す
        protected void SetFontSizeText()
        {
            int size;
            if (!TryGetListedSize(comboBox_FontSize.Text, out size))
            {
                if (_manageLIB != null)
                    _manageLIB.ErrorMessageBox_OK("Select a font size from the list.");
                // A rejected entry falls back to the size already selected, so the shown text
                // always matches SelectedFont.
                size = _selectedFont.Size;
            }
            ShowSize(size);
        }

        //文字列の大きさを選んだフォントにして SelectedFontChanged を起こす
        protected void OnFontSizeComboTextUpdate()
        {
            int size;
            if (TryGetListedSize(comboBox_FontSize.Text, out size))
            {
                _selectedFont.Size = size;
                if (SelectedFontChanged != null)
                {
                    SelectedFontChanged(this, EventArgs.Empty);
                }
            }
        }

        //入力中の文字列が一覧にある別の大きさならすぐに選ぶ
        private void ApplyTextIfChanged()
        {
            int size;
            // Comparing with the current size keeps repeated text events for one value from
            // raising the event again.
            if (TryGetListedSize(comboBox_FontSize.Text, out size) && size != _selectedFont.Size)
            {
                OnFontSizeComboTextUpdate();
            }
        }

        #endregion

        #region combo events

        protected virtual void comboBox_FontSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!_loadComplete || _isUpdating || comboBox_FontSize.SelectedIndex < 0)
                return;
            // Rewrites the text to the item's own text before OnFontSizeComboTextUpdate reads and
            // parses it.
            ShowSize(_sizeList[comboBox_FontSize.SelectedIndex]);
            OnFontSizeComboTextUpdate();
        }

        protected virtual void comboBox_FontSize_TextChanged(object sender, EventArgs e)
        {
            if (!_loadComplete || _isUpdating)
                return;
            //項目を選んだときの文字列は SelectedIndexChanged で扱う
            int index = comboBox_FontSize.SelectedIndex;
            // Text equal to the selected item's text was already handled by SelectedIndexChanged.
            if (index >= 0 && comboBox_FontSize.Items[index].ToString() == comboBox_FontSize.Text)
                return;
            ApplyTextIfChanged();
        }

        protected virtual void comboBox_FontSize_TextUpdate(object sender, EventArgs e)
        {
            if (!_loadComplete || _isUpdating)
                return;
            ApplyTextIfChanged();
        }

        protected virtual void comboBox_FontSize_Validating(object sender, CancelEventArgs e)
        {
            if (!_loadComplete)
                return;
            // Normalizes the text first; a rejected entry is reset to the current size, so the
            // following call finds no change and raises nothing.
            SetFontSizeText();
            ApplyTextIfChanged();
        }

        #endregion
    }
}
