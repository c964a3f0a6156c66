/*
 * Edits multilingual text through a language text box hosted in the pull-down. The box is created
 * on first request. Each opening reloads LanguageText, chooses the language, resizes the box,
 * clears undo history and applies the font. Each text change that differs from LanguageText is
 * stored and sent to the grid. An all-language change is raised through OnAllLanguageChanged
 * inside a grid property batch. The lost-focus handlers decide, from cursor position and open
 * menus, whether the pull-down closes or focus returns to the text box.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using PPGLIB_Managed;
using System.Drawing;


namespace Manage_PropertyList
{
    public class PropertyGridCell_LanguageText : PropertyGridCell
    {
        protected UILanguageTextBox_OnList2 _LanguageTextBox;
        protected FONTINFO _FontInfo = new FONTINFO();
        /// <summary>
        /// -1 means the grid's language is used when the editor opens; 0 or more selects that
        /// language directly.
        /// </summary>
        protected int _Language_Direct = -1;
        public int MaxLength { get; set; }
        public bool MultiLine { get; set; }
        public string LanguageText { get; set; }

        public PropertyGridCell_LanguageText()
            : base()
        {
            EditType = GridEditType.FlowRayout;
            MaxLength = 400;
            MultiLine = false;
            LanguageText = ManageProperty.Default_Keyword;
            Offset = new Point(0, 0);
        }

        public override void Dispose()
        {
            if (_LanguageTextBox != null)
            {
                _LanguageTextBox.TextChanged -= new EventHandler(_TextBox_TextChanged);
                _LanguageTextBox.OnAllLanguageChanged -= new EventHandler(_LanguageTextBox_OnAllLanguageChanged);
            }
            base.Dispose();
        }

        protected override Control GetEditControl()
        {
            InitTextBox();
            return _LanguageTextBox;
        }

        protected virtual void InitTextBox()
        {
            if (_LanguageTextBox == null)
            {
                _LanguageTextBox = new UILanguageTextBox_OnList2();
                _LanguageTextBox.Location = new Point(0, 0);
                _LanguageTextBox.IsMultiline = MultiLine;
                _LanguageTextBox.AutoSize = false;
                SetLanguageTextBoxSize();
                _LanguageTextBox.MaxLength = MaxLength;
                _LanguageTextBox.Margin = new Padding(0);
                _LanguageTextBox.TextBoxBorder = BorderStyle.None;
                _LanguageTextBox.TextChanged += new EventHandler(_TextBox_TextChanged);
                _LanguageTextBox.OnAllLanguageChanged += new EventHandler(_LanguageTextBox_OnAllLanguageChanged);
                _LanguageTextBox.OnRightClickClosed += new EventHandler(_LanguageTextBox_OnRightClickClosed);
                _LanguageTextBox.OnTextBoxLostFocus += new EventHandler(_LanguageTextBox_OnTextBoxLostFocus);
                _LanguageTextBox.OnEscKeyDown += new EventHandler(_LanguageTextBox_OnEscKeyDown);
            }
        }

        void _LanguageTextBox_OnEscKeyDown(object sender, EventArgs e)
        {
            ClosePullDown();
        }

        protected void SetLanguageTextBoxSize()
        {
            if (_LanguageTextBox != null)
            {
                _LanguageTextBox.Width = Grid.ValueCellWidth;
                // Box height is one value row, or four rows when multiline, plus a fixed 26
                // pixels. The result also becomes the drop-down's minimum size and is recomputed
                // on every opening, so changes to the grid's cell size are picked up.
                _LanguageTextBox.Height = MultiLine ? Grid.ValueCellHeight * 4 + 26 : Grid.ValueCellHeight + 26;
                DropDownMinimumSize = _LanguageTextBox.Size;
            }
        }

        protected override void OnEditControlFocusAfter()
        {
            base.OnEditControlFocusAfter();
            if (_LanguageTextBox != null)
            {
                _LanguageTextBox.SetSelectionToEnd();
            }
        }

        /// <summary>
        /// Setting the font also builds the display font from the library, but only when the
        /// library is set and the helper returns a font; otherwise LanguageFont keeps its previous
        /// value.
        /// </summary>
        public FONTINFO FontInfo
        {
            get { return _FontInfo; }
            set
            {
                _FontInfo = value;
                if (_manageLIB != null)
                {
                    Font tmpFont = PropertyElement_LanguageText.GetLanguageTextBoxFont(_manageLIB, _FontInfo);
                    if (tmpFont != null)
                    {
                        LanguageFont = tmpFont;
                    }
                }
            }
        }
        public int Language_Direct
        {
            get { return _Language_Direct; }
            set
            {
                _Language_Direct = value;
            }
        }

        protected override void OnShowEditControlBefore()
        {
            if (_LanguageTextBox != null)
            {
                _LanguageTextBox.LoadProperty(LanguageText, _manageLIB);
                _LanguageTextBox.Language = (Language_Direct >= 0) ? Language_Direct : Grid.EALanguage;
                _LanguageTextBox.Owner = Grid;
                SetLanguageTextBoxSize();
                // Undo history is cleared on each opening, so undo cannot bring back text from an
                // earlier edit.
                _LanguageTextBox.ClearUndoExec();
                if (LanguageFont != null)
                {
                    _LanguageTextBox.SetFont(FontInfo);
                }
            }
            base.OnShowEditControlBefore();
        }

        protected virtual void ApplyValueChange()
        {
            String tmpStr = _LanguageTextBox.GetText();
            // String.Compare is culture-sensitive and treats null as smaller than any string, so a
            // null LanguageText is replaced by any non-null text from the box.
            if (String.Compare(LanguageText, tmpStr) != 0)
            {
                LanguageText = tmpStr;
                NotifyGridValueChanged(null);
            }
        }

        /// <summary>
        /// 向グリッドに値変更を通知
        /// </summary>
        protected virtual void _TextBox_TextChanged(object sender, EventArgs e)
        {
            ApplyValueChange();
        }

        public event EventHandler OnAllLanguageChanged;
        protected void Call_OnAllLanguageChanged()
        {
            if (OnAllLanguageChanged != null)
            {
                OnAllLanguageChanged(this, null);
            }
        }

        /// <summary>
        /// StartSetProperty and EndSetProperty bracket the update when a grid is attached, and the
        /// event fires only when the text actually changed.
        /// </summary>
        protected virtual void _LanguageTextBox_OnAllLanguageChanged(object sender, EventArgs e)
        {
            if (Grid != null)
            {
                Grid.StartSetProperty();
            }
            String tmpStr = _LanguageTextBox.GetText();
            if (String.Compare(LanguageText, tmpStr) != 0)
            {
                LanguageText = tmpStr;
                Call_OnAllLanguageChanged();
            }

            if (Grid != null)
            {
                Grid.EndSetProperty();
            }
        }

        // 右クリックでコンテキストメニュー表示中は、プルダウンメニューを閉じない
        protected override void ValidateDropDownClosing(ToolStripDropDownClosingEventArgs e)
        {
            if (_LanguageTextBox != null &&
                _LanguageTextBox.IsContextMenuVisible)
            {
                e.Cancel = true;
                return;
            }
            base.ValidateDropDownClosing(e);
        }

        protected override void OnDropDownLostFocus()
        {
            Point tmpCurPos = Cursor.Position;
            ToolStripDropDown tmpDropDown = GetDropDown();
            // While a menu function is executing, the cursor test is skipped, so the pull-down
            // stays open even if the cursor is outside it.
            bool funcExec = _LanguageTextBox != null ? _LanguageTextBox.IsMenuFuncExecuting : false;
            if (!funcExec)
            {
                if (!tmpDropDown.ClientRectangle.Contains(tmpDropDown.PointToClient(tmpCurPos)))
                {
                    ClosePullDown();
                    return;
                }
            }
            if (_LanguageTextBox != null)
            {
                // If the pull-down stays open and no context menu is showing, focus is returned to
                // the text box.
                if (!_LanguageTextBox.IsContextMenuVisible)
                {
                    _LanguageTextBox.SetFocus_TextBox(false);
                }
            }
        }

        void _LanguageTextBox_OnTextBoxLostFocus(object sender, EventArgs e)
        {
            ToolStripDropDown tmpDropDown = GetDropDown();
            if (_LanguageTextBox != null && tmpDropDown != null)
            {
                // Runs the lost-focus logic only when neither the drop-down nor the inner text box
                // holds focus, so moving focus within the editor does not close it.
                if (!tmpDropDown.Focused &&
                    !_LanguageTextBox.IsTextBoxFocued)
                {
                    OnDropDownLostFocus();
                }
            }
        }

        void _LanguageTextBox_OnRightClickClosed(object sender, EventArgs e)
        {
            // Focus returns to the pull-down once the right-click menu closes.
            FocusPullDown();
        }
    }
}
