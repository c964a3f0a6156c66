/*
 * Provides the editable cells of a property grid: a free-text box, a numeric text box for decimal,
 * float, octal or hex entry, a NumericUpDown spinner and a button cell, plus a base object
 * definition for multi-state elements. Each cell builds its editing control when the grid first
 * asks for it through GetEditControl and refreshes it in OnShowEditControlBefore before the
 * drop-down is shown. Before setting Text or Value and calling NotifyGridValueChanged, each cell
 * passes the entry to its row element's VerifyElement. Text cells commit either on every keystroke
 * (IsDirectEdit) or only on Enter, on drop-down close or when the box is validated. The guard
 * flags _Validation_Exec, IsMenuFuncExecuting and _ValidateValueChange stop re-entrant events from
 * closing the drop-down or validating twice, and ObjDefine_MultiStateBase routes tag changes and
 * its edit button to virtual hooks for derived classes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Manage_PropertyList
{
    #region PropertyGridCell_Text
    /// <summary>
    /// テキストボックスのセル格納クラス
    /// </summary>
    public class PropertyGridCell_Text : PropertyGridCell
    {
        /// <summary>
        /// Created together with the text box in InitTextBox; while it is visible,
        /// ValidateDropDownClosing refuses to close the drop-down and OnDropDownLostFocus does not
        /// pull focus back into the box.
        /// </summary>
        protected MyTextBoxContextMenuStrip _TextBoxContextMenu;
        protected TextBox _TextBox;                              //  ドロップダウンに表示表示するコントロール
        /// <summary>
        /// True only while Validation runs, and cleared in its finally block;
        /// ValidateDropDownClosing cancels any close request while it is set, so a close triggered
        /// during validation (for example by an error message box taking focus) is refused.
        /// </summary>
        protected bool _Validation_Exec;

        /// <summary>
        /// Copied to TextBox.MaxLength both when the box is created and each time before it is
        /// shown, so a change made while the drop-down is closed takes effect on the next opening.
        /// </summary>
        public int MaxLength { get; set; }
        public bool MultiLine { get; set; }
        /// <summary>
        /// When true, every TextChanged commits the text at once; when false, the text is validated
        /// and committed only on Enter, on drop-down close or on the Validated event.
        /// </summary>
        public bool IsDirectEdit { get; set; }
        /// <summary>
        /// Guards both the SetTextBoxToolTip call at creation and the ResetTextBoxToolTip call in
        /// Dispose, so the two stay paired; the numeric subclass turns it off.
        /// </summary>
        protected bool UseToolTip { get; set; }

        public PropertyGridCell_Text() : base()
        {
            EditType = PropertyGridCell.GridEditType.FlowRayout; //  ドロップダウンに表示表示するコンボボックス
            MaxLength = 400;                                     //  400バイトに初期化

            MultiLine = false;                                   //  複数行入力
            IsDirectEdit = true;                                 //  キーを押す毎に値を変更
            Offset = new System.Drawing.Point(6, 4);
            UseToolTip = true;
        }

        /// <summary>
        /// Unhooks the tool tip and the Validated, TextChanged and KeyDown handlers attached in
        /// InitTextBox, then lets the base class dispose; when the edit control was never created
        /// only the base runs.
        /// </summary>
        public override void Dispose()
        {
            if (_TextBox != null)
            {
                if (_manageLIB != null && UseToolTip == true)
                {
                    _manageLIB.ResetTextBoxToolTip(ref _TextBox);   //  ツールチップ設定クリア
                }
                _TextBox.Validated -= _TextBox_Validated;
                _TextBox.TextChanged -= _TextBox_TextChanged;
                _TextBox.KeyDown -= _TextBox_KeyDown;

            }
            base.Dispose();
        }

        /// <summary>
        /// コントロールを取得
        /// </summary>
        /// <returns></returns>
        protected override Control GetEditControl()
        {
            // The text box is built on the first request; later calls return the same instance
            // because InitTextBox does nothing once it exists.
            InitTextBox();
            return _TextBox;
        }

        /// <summary>
        /// 初期化
        /// </summary>
        /// <returns></returns>
        protected virtual void InitTextBox()
        {
            // Creation happens once, so width and height come from the grid's value-cell size at
            // that moment; later width changes reach only DropDownMinimumSize through
            // OnShowEditControlBefore.
            if (_TextBox == null)
            {
                _TextBox = new TextBox();
                _TextBox.Location = new System.Drawing.Point(0, 10);
                _TextBox.Multiline = MultiLine;                 //  複数行の入力を設定
                _TextBox.AutoSize = false;
                _TextBox.Width = Grid.ValueCellWidth;
                if (MultiLine)
                {
                    // Example: with a value-cell height of 20, a multi-line box is 80 pixels high
                    // and a single-line box 19.
                    _TextBox.Height = System.Convert.ToInt32(Grid.ValueCellHeight * 4);
                }
                else
                {
                    _TextBox.Height = System.Convert.ToInt32(Grid.ValueCellHeight - 1);
                }
                // The drop-down's minimum size is taken from the box so the drop-down is never
                // smaller than the editor it hosts.
                DropDownMinimumSize = _TextBox.Size;
                _TextBox.Font = Grid.Font;
                if (LanguageFont != null)
                {
                    // A language-specific font, when one is set, replaces the grid font.
                    _TextBox.Font = LanguageFont;
                }

                _TextBox.MaxLength = MaxLength;                 //  最大入力文字数を設定  
                _TextBox.Text = Text;
                _TextBox.Margin = new Padding(0);
                _TextBox.ScrollBars = ScrollBars.Both;
                _TextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;

                if (_manageLIB != null && UseToolTip == true)
                {
                    _manageLIB.SetTextBoxToolTip(ref _TextBox);     //  ツールチップを設定
                }

                //  右クリックのコンテキストメニュー
                _TextBoxContextMenu = new MyTextBoxContextMenuStrip();
                // Using this menu in place of the default one lets each command run under
                // IsMenuFuncExecuting, so focus changes caused by the command do not close the
                // drop-down.
                _TextBox.ContextMenuStrip = _TextBoxContextMenu;

                // LostFocus goes to _TextBox_LostFocus, which decides whether the drop-down should
                // close.
                _TextBox.LostFocus += _TextBox_LostFocus;

                //  右クリックのコンテキストメニュー
                _TextBoxContextMenu.OnRightClickOpening += _TextBoxContextMenu_OnRightClickOpening;
                _TextBoxContextMenu.OnRightClickClosed += _TextBoxContextMenu_OnRightClickClosed;
                _TextBoxContextMenu.OnUndoClick += _TextBoxContextMenu_OnUndoClick;
                _TextBoxContextMenu.OnCutClick += _TextBoxContextMenu_OnCutClick;
                _TextBoxContextMenu.OnCopyClick += _TextBoxContextMenu_OnCopyClick;
                _TextBoxContextMenu.OnPasteClick += _TextBoxContextMenu_OnPasteClick;
                _TextBoxContextMenu.OnDeleteClick += _TextBoxContextMenu_OnDeleteClick;
                _TextBoxContextMenu.OnSelectAllClick += _TextBoxContextMenu_OnSelectAllClick;

                // These three handlers carry the commit logic and are the ones Dispose removes.
                _TextBox.Validated += _TextBox_Validated;
                _TextBox.TextChanged += _TextBox_TextChanged;
                _TextBox.KeyDown += _TextBox_KeyDown;
            }
        }

        /// <summary>
        /// Runs before each display of the drop-down: it resets the minimum width to the current
        /// value-cell width while keeping the height, and re-applies MaxLength and the committed
        /// Text so text left from an abandoned edit is discarded.
        /// </summary>
        protected override void OnShowEditControlBefore()
        {
            //  表示される前に
            if (_TextBox != null)
            {
                //  1つ前の値を格納する必要がなくなったので最大値に設定する
                DropDownMinimumSize = new System.Drawing.Size(Grid.ValueCellWidth, DropDownMinimumSize.Height);

                //  最大入力文字数を設定    
                _TextBox.MaxLength = MaxLength;
                _TextBox.Text = Text;
                // Clearing undo after loading Text keeps the menu's Undo from restoring text from
                // an earlier edit session.
                _TextBox.ClearUndo();
            }
        }

        /// <summary>
        /// After focus the caret goes to the end with nothing selected; for the text "abc" it is
        /// placed at position 3.
        /// </summary>
        protected override void OnEditControlFocusAfter()
        {
            base.OnEditControlFocusAfter();     //  基底クラスの同名関数を呼び出します

            if (_TextBox != null)
            {
                _TextBox.SelectionLength = 0;
                _TextBox.SelectionStart = _TextBox.Text.Length;
            }
        }

        /// <summary>
        /// Checks run in order: any close during validation is cancelled first, then any close
        /// while the right-click menu is open, and only after that does a non-direct-edit cell
        /// validate and commit. An invalid entry reverts the box to Text but does not cancel the
        /// close.
        /// </summary>
        protected override void ValidateDropDownClosing(ToolStripDropDownClosingEventArgs e)
        {
            if (_Validation_Exec)
            {
                e.Cancel = true;
                return;
            }
            // CloseCalled is excluded so that ClosePullDown called from code still closes the
            // drop-down while the menu is visible.
            if (_TextBox != null && _TextBoxContextMenu.IsContextMenuVisible == true && e.CloseReason != ToolStripDropDownCloseReason.CloseCalled)
            {
                //  右クリックのコンテクストメニューが表示されている場合
                e.Cancel = true;
                return;
            }

            // Direct-edit cells have already committed on each TextChanged, so nothing is pending
            // here.
            if (IsDirectEdit == false)
            {
                if (Validation() == false)
                {
                    //  入力値が不正
                    ReloadTextBox();
                    return;
                }
                ApplyValueChange();
            }
        }

        /// <summary>
        /// Discards the typed text by copying back the last committed Text; on the non-direct-edit
        /// paths that call it, the resulting TextChanged commits nothing.
        /// </summary>
        protected void ReloadTextBox()
        {
            _TextBox.Text = Text;
        }

        /// <summary>
        /// 入力値の再チェック
        /// </summary>
        /// <returns></returns>
        public override bool Validation()
        {
            // Unchanged text, as judged by string.Compare, is accepted without calling the
            // element; changed text goes to Row.Element.VerifyElement with the box as owner, and a
            // missing row or element counts as invalid. The finally block clears _Validation_Exec
            // even if verification throws.
            _Validation_Exec = true;
            try
            {
                if (string.Compare(Text, _TextBox.Text) != 0)
                {
                    //  文字列が変わる場合のみ
                    PL_TextValidateEventArgs args = new PL_TextValidateEventArgs();
                    args.TextBoxText = _TextBox.Text;
                    args.Owner = _TextBox;
                    if (Row == null || Row.Element == null || Row.Element.VerifyElement(args, true) == false)
                    {
                        return false;
                    }
                }
                return true;

            }
            finally
            {
                _Validation_Exec = false;
            }
        }

        /// <summary>
        /// Commits only when the box text differs from Text, so repeated calls from TextChanged,
        /// Validated, Enter and close raise at most one change notification for the same text.
        /// </summary>
        protected virtual void ApplyValueChange()
        {
            if (string.Compare(Text, _TextBox.Text) != 0)
            {
                //  文字列が変わる場合のみ
                Text = _TextBox.Text;
                NotifyGridValueChanged();
            }
        }

        /// <summary>
        /// TextBoxコントロールのKeyDownイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void _TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter in a single-line box validates and commits when editing is not direct, reverts
            // on invalid input, and closes the drop-down in every case. In a multi-line box Enter
            // is left alone so it can insert a line break. Escape only closes the drop-down.
            switch (e.KeyCode)
            {
                case System.Windows.Forms.Keys.Return:
                    if (MultiLine == false)
                    {
                        if (IsDirectEdit == false)
                        {
                            if (Validation() == false)
                            {
                                //  入力値が不正
                                ReloadTextBox();
                            }
                            else
                            {
                                ApplyValueChange();
                            }
                        }
                        ClosePullDown();
                    }
                    break;
                case System.Windows.Forms.Keys.Escape:
                    ClosePullDown();
                    break;
            }
        }

        /// <summary>
        /// TextBoxコントロールのTextChangedイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void _TextBox_TextChanged(object sender, EventArgs e)
        {
            // Direct-edit cells commit on every keystroke through ApplyValueChange, so Validation
            // and VerifyElement are not called on this path.
            if (IsDirectEdit == true)
            {
                ApplyValueChange();
            }
        }

        /// <summary>
        /// TextBoxコントロールのValidatedイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void _TextBox_Validated(object sender, EventArgs e)
        {
            // Commits a pending non-direct-edit entry when the box is validated; direct-edit cells
            // have nothing pending.
            if (IsDirectEdit == false)
            {
                ApplyValueChange();
            }
        }

        /// <summary>
        /// The drop-down closes only when the cursor is outside its client area and either no
        /// context-menu command is running or there is no text box. Otherwise, while the context
        /// menu is hidden, focus goes back into the text box so that a click inside the drop-down
        /// keeps the edit going.
        /// </summary>
        protected override void OnDropDownLostFocus()
        {
            //  右クリックのコンテクストメニュー実行中の場合は
            //  コンボボックスを閉じない
            System.Drawing.Point ptCursor = System.Windows.Forms.Cursor.Position;
            ToolStripDropDown dropDown = GetDropDown();
            if (_TextBox == null || IsMenuFuncExecuting == false)
            {
                // The cursor's screen position is converted to the drop-down's client coordinates
                // before the containment test.
                if (dropDown.ClientRectangle.Contains(dropDown.PointToClient(ptCursor)) == false)
                {
                    //  カーソルがドロップダウンの矩形外にある
                    //  ドロップダウンを閉じる
                    ClosePullDown();
                    return;
                }
            }
            if (_TextBox != null && _TextBoxContextMenu.IsContextMenuVisible == false)
            {
                //  テキストボックス内にフォーカスを設定
                SetFocus_TextBox();
            }
        }

        private void _LanguageTextBox_OnRightClickClosed(object sender, EventArgs e)
        {
            FocusPullDown();
        }

        /// <summary>
        /// Ignored while a context-menu command runs; otherwise it passes to OnDropDownLostFocus
        /// only when neither the drop-down nor the text box holds focus.
        /// </summary>
        private void _TextBox_LostFocus(object sender, EventArgs e)
        {
            if (IsMenuFuncExecuting == false)
            {
                ToolStripDropDown dropDown = GetDropDown();
                if (_TextBox != null && dropDown != null && dropDown.Focused == false && this.IsTextBoxFocued == false)
                {
                    //  テキストボックスからフォーカスが外れた場合
                    //  右クリックのコンテクストメニュー実行中、
                    //  または、チェックエラーダイアログ表示中の場合は
                    //  コンボボックスを閉じない
                    OnDropDownLostFocus();
                }
            }
        }

        /// <summary>
        /// テキストボックスにフォーカスを設定する
        /// </summary>
        public void SetFocus_TextBox(bool isResetSelection = false, int selectionPos = -1)
        {
            // With isResetSelection, clears the selection and moves the caret to selectionPos only
            // when it lies strictly inside the text. For "abcd", position 2 puts the caret between
            // b and c, while 4 or -1 leaves it where Focus put it.
            if (_TextBox != null)
            {
                _TextBox.Focus();
                if (isResetSelection == true)
                {
                    _TextBox.SelectionLength = 0;
                    if (0 <= selectionPos && selectionPos < _TextBox.Text.Length)
                    {
                        _TextBox.SelectionStart = selectionPos;
                    }
                }
            }
        }

        private void _TextBoxContextMenu_OnRightClickOpening(object sender, EventArgs e)
        {
            // The menu is given the current selection state, whether the clipboard holds text and
            // whether undo is possible, all read just before it opens.
            _TextBoxContextMenu.SetEnable(IsCopy, Clipboard.ContainsText(), _TextBox.CanUndo);
        }

        /// <summary>
        /// Raised to this cell's listeners when the context menu closes; when none are attached,
        /// nothing happens.
        /// </summary>
        public event EventHandler OnRightClickClosed;
        private void _TextBoxContextMenu_OnRightClickClosed(object sender, EventArgs e)
        {
            if (OnRightClickClosed != null)
            {
                OnRightClickClosed(this, e);
            }
        }

        /// <summary>
        /// Each menu command sets IsMenuFuncExecuting for its duration and clears it in finally, so
        /// focus-loss handlers fired by the command do not close the drop-down, and the flag is
        /// reset even if the command throws.
        /// </summary>
        private void _TextBoxContextMenu_OnSelectAllClick(object sender, EventArgs e)
        {
            IsMenuFuncExecuting = true;
            try
            {
                SelectAllExec();
            }
            finally
            {
                IsMenuFuncExecuting = false;
            }
        }

        private void _TextBoxContextMenu_OnDeleteClick(object sender, EventArgs e)
        {
            IsMenuFuncExecuting = true;
            try
            {
                DeleteExec();
            }
            finally
            {
                IsMenuFuncExecuting = false;
            }
        }

        private void _TextBoxContextMenu_OnPasteClick(object sender, EventArgs e)
        {
            IsMenuFuncExecuting = true;
            try
            {
                PasteExec();
            }
            finally
            {
                IsMenuFuncExecuting = false;
            }
        }

        private void _TextBoxContextMenu_OnCopyClick(object sender, EventArgs e)
        {
            IsMenuFuncExecuting = true;
            try
            {
                CopyExec();
            }
            finally
            {
                IsMenuFuncExecuting = false;
            }
        }

        private void _TextBoxContextMenu_OnCutClick(object sender, EventArgs e)
        {
            IsMenuFuncExecuting = true;
            try
            {
                CutExec();
            }
            finally
            {
                IsMenuFuncExecuting = false;
            }
        }

        private void _TextBoxContextMenu_OnUndoClick(object sender, EventArgs e)
        {
            IsMenuFuncExecuting = true;
            try
            {
                UndoExec();
            }
            finally
            {
                IsMenuFuncExecuting = false;
            }
        }

        /// <summary>
        /// True when any text is selected; it reads _TextBox directly, so it is only valid once the
        /// box exists.
        /// </summary>
        public bool IsCopy
        {
            get
            {
                return _TextBox.SelectionLength > 0;
            }
        }
        /// <summary>
        /// Set by the context-menu command handlers and read by the focus-loss handlers to keep the
        /// drop-down open.
        /// </summary>
        public bool IsMenuFuncExecuting { get; set; }

        /// <summary>
        /// 切り取り
        /// </summary>
        public void CutExec()
        {
            // Example: cutting "cd" from "abcdef" with SelectionStart 2 leaves "abef", and the
            // caret returns to position 2 because 2 is less than the new length 4.
            var term = _TextBox.SelectionStart;
            _TextBox.Cut();
            SetFocus_TextBox(true, term);
        }
        /// <summary>
        /// コピー
        /// </summary>
        public void CopyExec()
        {
            // Copy leaves the text unchanged, so the saved start and length restore the same
            // selection after focusing.
            var term1 = _TextBox.SelectionStart;
            var term2 = _TextBox.SelectionLength;
            _TextBox.Copy();
            _TextBox.Focus();
            _TextBox.SelectionStart = term1;
            _TextBox.SelectionLength = term2;
        }
        /// <summary>
        /// 貼り付け
        /// </summary>
        public void PasteExec()
        {
            // The clipboard length is read before pasting so that the caret can end after the
            // inserted text: a start of 3 and 5 clipboard characters put it at 8.
            var term1 = _TextBox.SelectionStart;
            int term2 = Clipboard.GetText().Length;
            _TextBox.Paste();
            _TextBox.Focus();
            _TextBox.SelectionLength = 0;
            _TextBox.SelectionStart = term1 + term2;
        }
        /// <summary>
        /// 削除
        /// </summary>
        public void DeleteExec()
        {
            // Pasting an empty string removes the selection; the caret returns to where the
            // selection began.
            var term = _TextBox.SelectionStart;
            _TextBox.Paste("");
            _TextBox.Focus();
            _TextBox.SelectionLength = 0;
            _TextBox.SelectionStart = term;
        }
        /// <summary>
        /// 元に戻す
        /// </summary>
        public void UndoExec()
        {
            // The caret goes back to the old start only if that position still lies inside the
            // restored text.
            var term = _TextBox.SelectionStart;
            _TextBox.Undo();
            SetFocus_TextBox(true, term);
        }
        /// <summary>
        /// すべて選択
        /// </summary>
        public void SelectAllExec()
        {
            // SetFocus_TextBox is called without resetting the selection, so the full selection
            // survives focusing.
            _TextBox.SelectAll();
            SetFocus_TextBox();
        }

        /// <summary>
        /// Read by _TextBox_LostFocus to tell whether focus is still in the box.
        /// </summary>
        public bool IsTextBoxFocued
        {
            get
            {
                return _TextBox.Focused;
            }
        }
    }
    #endregion

    #region PropertyGridCell_NumText
    /// <summary>
    /// 数値入力テキストボックスのセル格納クラス
    /// </summary>
    public class PropertyGridCell_NumText : PropertyGridCell_Text
    {
        /// <summary>
        /// Four distinct values only: Normal and OnlyDecimal equal Format_Decimal (0), and
        /// DecimalMode and OnlyFloatPoint equal Format_Float (1), so comparisons cannot tell
        /// aliases apart.
        /// </summary>
        public enum FormatStyle
        {
            Format_Decimal = 0,
            Format_Float = 1,
            Format_Octal = 2,
            Format_Hex = 3,

            Normal = Format_Decimal,
            OnlyDecimal = Format_Decimal,
            DecimalMode = Format_Float,
            OnlyFloatPoint = Format_Float,
        }

        /// <summary>
        /// Backing field; assigning through Value also rewrites Text in the current format.
        /// </summary>
        protected decimal _Value;
        FormatStyle _FormatMode; //  表示形式
        /// <summary>
        /// Set by Validation when the parsed number differs or the cell was indeterminate;
        /// ApplyValueChange commits only when it is true, so Validation must run first.
        /// </summary>
        protected bool isChangeValue;
        public PropertyGridCell_NumText()
            : base()
        {
            // FormatMode still holds its default Format_Decimal here, so Text becomes the decimal
            // form of 0, or empty when Indeterminate.
            Value = new decimal(0);
            // Any later FormatMode assignment overrides this length.
            MaxLength = 20;                                          //  20バイトに初期化
            MultiLine = false;                                       //  複数行入力
            // With direct editing off, the text is parsed and checked only when editing finishes.
            IsDirectEdit = false;                                    //  入力後チェックするように設定（文言チェック）
            UseToolTip = false;
        }

        /// <summary>
        /// Removes the KeyPress filter added by InitTextBox before the base class detaches its own
        /// handlers.
        /// </summary>
        public override void Dispose()
        {
            if (_TextBox != null)
            {
                _TextBox.KeyPress -= _TextBox_KeyPress;
            }
            base.Dispose();
        }

        /// <summary>
        /// Chains the key filter onto the box built by the base class.
        /// </summary>
        protected override void InitTextBox()
        {
            base.InitTextBox();
            if (_TextBox != null)
            {
                _TextBox.KeyPress += _TextBox_KeyPress;
            }
        }
        protected override void OnShowEditControlBefore()
        {
            base.OnShowEditControlBefore();
        }

        /// <summary>
        /// テキストボックスKeyPressイベントハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void _TextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Setting Handled swallows the character when ValidateKeyPress rejects it.
            e.Handled = !ValidateKeyPress(e);
        }

        /// <summary>
        /// Allows hex digits in either case for Hex, 0-7 for Octal, digits with '-' and '.' for
        /// Float, and digits with '-' otherwise. Backspace and the three clipboard control
        /// characters pass in every mode. Only single characters are checked, so pasted text and
        /// the position or count of '-' and '.' are left to GetValueFromTextBox at validation.
        /// </summary>
        protected bool ValidateKeyPress(KeyPressEventArgs e)
        {
            //  好きなキー入力イベントの制御を行うことで、入力制御を実現
            if (FormatMode == FormatStyle.Format_Hex)
            {
                //  16進数表示
                if (('0' <= e.KeyChar && e.KeyChar <= '9') == false
                    && ('a' <= e.KeyChar && e.KeyChar <= 'f') == false
                    && ('A' <= e.KeyChar && e.KeyChar <= 'F') == false
                    && e.KeyChar != 8     //  BackSpace
                    && e.KeyChar != 0x16  //  Ctrl + v
                    && e.KeyChar != 0x03  //  Ctrl + c
                    && e.KeyChar != 0x18  //  Ctrl + x
                    )
                {
                    return false;
                }
            }
            else if (FormatMode == FormatStyle.Format_Octal)
            {
                //  8進数表示
                if (('0' <= e.KeyChar && e.KeyChar <= '7') == false
                    && e.KeyChar != 8     //  BackSpace
                    && e.KeyChar != 0x16  //  Ctrl + v
                    && e.KeyChar != 0x03  //  Ctrl + c
                    && e.KeyChar != 0x18  //  Ctrl + x
                    )
                {
                    return false;
                }
            }
            else if (FormatMode == FormatStyle.Format_Float)
            {
                //  浮動小数点数表示
                if ((
                            ('0' <= e.KeyChar && e.KeyChar <= '9')
                     || (e.KeyChar) == '-'
                     || (e.KeyChar) == '.'
                     || e.KeyChar == 8
                     || e.KeyChar == 0x16
                     || e.KeyChar == 0x03
                     || e.KeyChar == 0x18
                    ) == false)
                {
                    return false;
                }
            }
            else
            {
                //  10進数表示
                if ((
                            ('0' <= e.KeyChar && e.KeyChar <= '9')
                        ||  e.KeyChar == '-'
                        ||  e.KeyChar == 8
                        ||  e.KeyChar == 0x16
                        ||  e.KeyChar == 0x03
                        ||  e.KeyChar == 0x18
                    ) == false)
                {
                    return false;
                }
            }
            return true;
        }

        public override bool Validation()
        {
            // Parsing failure shows an error message unless the cell is indeterminate, and returns
            // false. VerifyElement then receives both the text and the parsed number. Unlike the
            // base, identical text is not short-circuited. Example: in hex mode "1F" parses to 31
            // and is checked as 31.
            isChangeValue = false;
            _Validation_Exec = true;
            try
            {
                decimal newValue = 0;
                if (GetValueFromTextBox(ref newValue) == false)
                {
                    //  正当な値が入力されていない
                    if (Indeterminate == false)
                    {
                        //  未入力が不定でない場合はエラーメッセージを表示します
                        _manageLIB.ErrorMessageBox_OK_Owner(_TextBox, 106);
                    }
                    return false;
                }
                //  カスタムオブジェクト要素のプロパティを作成（値チェック）
                PL_NumericTextValidateEventArgs args = new PL_NumericTextValidateEventArgs();
                args.TextBoxText = _TextBox.Text;
                args.Value = newValue;
                args.Owner = _TextBox;
                if (Row == null || Row.Element == null || Row.Element.VerifyElement(args, true) == false)
                {
                    return false;
                }

                // Indeterminate forces a commit even when the number matches, so leaving the
                // indeterminate state always notifies.
                if (Value != newValue || Indeterminate == true)
                {
                    //  値が変わる
                    Value = newValue;
                    isChangeValue = true;
                }
                return true;
            }
            finally
            {
                _Validation_Exec = false;
            }
        }

        /// <summary>
        /// Value was already set in Validation, which formatted Text; this then overwrites Text
        /// with the raw box text. In hex mode "ff" is kept as typed rather than the "FF" that
        /// formatting would give.
        /// </summary>
        protected override void ApplyValueChange()
        {
            if (isChangeValue == true)
            {
                Text = _TextBox.Text;
                NotifyGridValueChanged();
            }
        }

        /// <summary>
        /// 値がデータ型の範囲内かどうかを判定
        /// </summary>
        /// <param name="value"></param>
        /// <param name="dataType"></param>
        /// <returns></returns>
        static public bool IsRangeNumeric(decimal value, PPGLIB_Managed.TagDataType dataType)
        {
            //  dataTypeに応じて値の範囲をチェック
            decimal min = (decimal)PPGLIB_Managed.ManagedLibrary.TagMinValue_Static(dataType);
            decimal max = (decimal)PPGLIB_Managed.ManagedLibrary.TagMaxValue_Static(dataType);

            return (min <= value && value <= max) ? true : false;
        }

        public bool IsRangeNumeric(decimal value)
        {
            // Uses RangeDataType, which is LONG unless it has been changed.
            return IsRangeNumeric(value, RangeDataType);
        }

        /// <summary>
        /// テキストボックスから10進数化した値を取得
        /// </summary>
        /// <returns></returns>
        protected bool GetValueFromTextBox(ref decimal result)
        {
            // Empty text, or no box at all, fails before parsing. Float passes through double,
            // octal and hex parse as unsigned 64-bit so a '-' fails, and decimal parses as signed
            // 64-bit. Examples: "777" octal gives 511 and "-5" decimal gives -5, while a 20-digit
            // decimal overflows Int64. Any exception returns false and leaves result unchanged.
            if (IsBlank)
            {
                return false;   //  未入力の場合はエラー
            }
            try
            {
                if (FormatMode == FormatStyle.Format_Float)
                {
                    //  浮動小数点数表示
                    result = Convert.ToDecimal(Convert.ToDouble(_TextBox.Text));
                }
                else if (FormatMode == FormatStyle.Format_Octal)
                {
                    //  8進数表示
                    result = Convert.ToDecimal(Convert.ToUInt64(_TextBox.Text, 8));
                }
                else if (FormatMode == FormatStyle.Format_Hex)
                {
                    //  16進数表示
                    result = Convert.ToDecimal(Convert.ToUInt64(_TextBox.Text, 16));
                }
                else
                {
                    result = Convert.ToDecimal(Convert.ToInt64(_TextBox.Text));
                }
            }
            catch (Exception)
            {
                return false;                   //  エラーが発生
            }
            return true;
        }

        /// <summary>
        /// テキストボックスのデータ表示形式から文字列を取得
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        static public string GetFormattedString(decimal value, FormatStyle style)
        {
            // Float uses six fixed decimals (1.5 gives "1.500000"), and decimal truncates toward
            // zero through the Int64 cast (2.9 gives "2"). For octal and hex, non-negative values
            // go through UInt32, rounding to nearest even, and above UInt32.MaxValue they throw.
            // Negative values go through Int32, then keep their low 16 bits as ushort, so -1 gives
            // "FFFF" in hex and "177777" in octal.
            string output = "";
            //  テキストボックスのデータ表示形式から文字列を取得
            if (style == FormatStyle.Format_Float)
            {
                //  浮動小数点数表示
                output = value.ToString("#0.000000");
            }
            else if (style == FormatStyle.Format_Octal)
            {
                //  8進数表示
                output = (value >= 0) ? Convert.ToString(Convert.ToUInt32(value), 8) : Convert.ToString((ushort)Convert.ToInt32(value), 8);
            }
            else if (style == FormatStyle.Format_Hex)
            {
                //  16進数表示
                output = (value >= 0) ? Convert.ToString(Convert.ToUInt32(value), 16).ToUpper() : Convert.ToString((ushort)Convert.ToInt32(value), 16).ToUpper();
            }
            else
            {
                //  10進数表示
                output = ((Int64)value).ToString();
            }
            return output;
        }

        public decimal Value                         //  値（ドロップダウンが閉じた時点で値を格納する）
        {
            get
            {
                return _Value;
            }
            set
            {
                _Value = value;
                // Changing FormatMode later does not reformat Text until Value is assigned again.
                Text = Indeterminate ? "" : GetFormattedString(Value, FormatMode);
            }
        }
        public FormatStyle FormatMode                 //  表示形式
        {
            get
            {
                return _FormatMode;
            }
            set
            {
                // 8 hex digits hold FFFFFFFF and 11 octal digits hold 37777777777, the largest
                // UInt32 in each base; other formats allow 20 characters.
                _FormatMode = value;
                switch (value)
                {
                    case FormatStyle.Format_Octal:
                        MaxLength = 11;     //  11バイトに設定
                        break;
                    case FormatStyle.Format_Hex:
                        MaxLength = 8;      //  8バイトに設定
                        break;
                    default:
                        MaxLength = 20;     //  20バイトに設定
                        break;
                }
            }
        }

        public PPGLIB_Managed.TagDataType RangeDataType       //  最大値・最小値の範囲を示すデータ型
        {
            get
            {
                return _RangeDataType;
            }
            set
            {
                // BYTE, SBYTE and UNTYPED are ignored and leave the previous type in place.
                switch (value)
                {
                    case PPGLIB_Managed.TagDataType.BYTE:
                    case PPGLIB_Managed.TagDataType.SBYTE:
                    case PPGLIB_Managed.TagDataType.UNTYPED:
                        break;
                    default:
                        _RangeDataType = value;
                        break;
                }
            }
        }
        protected PPGLIB_Managed.TagDataType _RangeDataType = PPGLIB_Managed.TagDataType.LONG;     //  デフォルトでLONGとしておく

        /// <summary>
        /// Also true when the box does not exist yet, so GetValueFromTextBox fails in that state.
        /// </summary>
        public bool IsBlank
        {
            get
            {
                if (_TextBox != null && _TextBox.Text.Length > 0)
                {
                    return false;
                }
                return true;
            }
        }
    }
    #endregion

    #region PropertyGridCell_NumSpin
    /// <summary>
    /// 数値入力スピンコントロールのセル格納クラス
    /// </summary>
    public class PropertyGridCell_NumSpin : PropertyGridCell
    {
        protected NumericUpDown _SpinControl;                       //  ドロップダウンに表示表示するコントロール
        /// <summary>
        /// Re-entrancy guard: it is cleared while ValueChangedExec runs, so the spinner assignments
        /// it makes do not rerun verification through ValueChanged.
        /// </summary>
        protected bool _ValidateValueChange = true;

        public PropertyGridCell_NumSpin() : base()
        {
            EditType = PropertyGridCell.GridEditType.FlowRayout;     //  ドロップダウンに表示表示するコンボボックス
            Offset = new System.Drawing.Point(5, 3);
            // In real-time mode each spinner change is verified and committed at once; otherwise
            // this happens only on Enter or on drop-down close.
            IsRealTimeEdit = true;
        }

        public override void Dispose()
        {
            base.Dispose();
        }

        /// <summary>
        /// コントロールを取得
        /// </summary>
        /// <returns></returns>
        protected override Control GetEditControl()
        {
            // Built on the first request and reused afterwards.
            InitSpinControl();
            return _SpinControl;
        }

        /// <summary>
        /// Size and limits are applied before ValueChanged is attached, so the initial clamping and
        /// Value assignment trigger no commit.
        /// </summary>
        protected void InitSpinControl()
        {
            if (_SpinControl == null)
            {
                _SpinControl = new System.Windows.Forms.NumericUpDown();
                _SpinControl.Location = new System.Drawing.Point(0, 1);
                _SpinControl.AutoSize = false;
                _SpinControl.Font = Grid.Font;
                SetSpinControlSize();
                _SpinControl.Margin = new Padding(0);
                _SpinControl.BorderStyle = System.Windows.Forms.BorderStyle.None;
                SetSpinButtonMinMaxValue();
                _SpinControl.ValueChanged += _SpinControl_ValueChanged;
                _SpinControl.KeyDown += _SpinControl_KeyDown;
            }
        }

        private void _SpinControl_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter verifies the current number and closes the drop-down only if it is accepted.
            switch (e.KeyCode)
            {
                case System.Windows.Forms.Keys.Return:
                    ValueChangedExec(true);
                    break;
            }
        }

        /// <summary>
        /// The minimum drop-down height uses the height the control reports after the assignment
        /// plus Offset.Y and one; if it keeps 19 from a 20-pixel cell, then 19 + 3 + 1 = 23.
        /// </summary>
        protected void SetSpinControlSize()
        {
            if (_SpinControl != null)
            {
                int width = Grid.ValueCellWidth;
                int titleHeight = Grid.ValueCellHeight - 1;
                _SpinControl.Width = width;
                _SpinControl.Height = titleHeight;

                DropDownMinimumSize = new System.Drawing.Size(width, _SpinControl.Height + Offset.Y + 1);
            }
        }

        /// <summary>
        /// 値が変更された
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void _SpinControl_ValueChanged(object sender, EventArgs e)
        {
            if (IsRealTimeEdit == true)
            {
                ValueChangedExec();
            }
        }

        /// <summary>
        /// NumericUpDown throws ArgumentOutOfRangeException when Value lies outside its
        /// Minimum..Maximum; in real-time mode the assignment raises ValueChanged and so runs
        /// ValueChangedExec.
        /// </summary>
        public void SetValueToControl()
        {
            if (_SpinControl != null)
            {
                _SpinControl.Value = Value;
            }
        }

        /// <summary>
        /// Skipped when re-entered or when there is no row or element. An accepted value updates
        /// Value and notifies only when the number differs or the cell is indeterminate, and closes
        /// the drop-down only when isOKClose is true. A rejected value closes the drop-down and
        /// resets the spinner to the last committed Value.
        /// </summary>
        protected void ValueChangedExec(bool isOKClose = false)
        {
            if (_ValidateValueChange == true && Row != null && Row.Element != null)
            {
                //  二重に動作しないようにする
                _ValidateValueChange = false;
                try
                {
                    PL_NumericSpinValidateEventArgs args = new PL_NumericSpinValidateEventArgs();
                    args.Value = _SpinControl.Value;
                    args.Owner = _SpinControl;
                    if (Row.Element.VerifyElement(args, true) == true)
                    {
                        if (Value != _SpinControl.Value || Indeterminate == true)
                        {
                            //  値が変更されている
                            Value = _SpinControl.Value;
                            NotifyGridValueChanged();
                        }
                        if (isOKClose == true)
                        {
                            ClosePullDown();
                        }
                    }
                    else
                    {
                        ClosePullDown();
                        _SpinControl.Value = Value;
                    }
                }
                finally
                {
                    _ValidateValueChange = true;
                }
            }
        }

        /// <summary>
        /// Size and limits are reapplied on every opening because the cell size and Min, Max and
        /// Value may change in between; ValueChanged is attached by now, so in real-time mode a
        /// value change made here reaches ValueChangedExec.
        /// </summary>
        protected override void OnShowEditControlBefore()
        {
            SetSpinControlSize();
            SetSpinButtonMinMaxValue();
        }

        /// <summary>
        /// Example: with the spinner at 5 and new limits 10..20, the value is raised to 10 before
        /// Minimum becomes 10, then Maximum becomes 20. Value must lie inside Min..Max for the
        /// final assignment to succeed.
        /// </summary>
        protected void SetSpinButtonMinMaxValue()
        {
            if (_SpinControl != null)
            {
                //  スピンコントロールの値と最小値・最大値の範囲を決める
                //  値の設定→最小値・最大値の順だと最小値・最大値の判定に引っかからず、値が設定しようとする値になってしまう
                if (_SpinControl.Value < Min)
                {
                    //  値の初期値が最小値以下ならば初期値に設定
                    _SpinControl.Value = Min;
                }
                _SpinControl.Minimum = Min;
                if (_SpinControl.Value > Max)
                {
                    //  値の初期値が最大値以上ならば最大値に設定
                    _SpinControl.Value = Max;
                }
                _SpinControl.Maximum = Max;
                _SpinControl.Value = Value;
            }
        }

        /// <summary>
        /// A plain property: unlike the numeric text cell, it does not touch Text.
        /// </summary>
        public decimal Value { get; set; }                  //  値（ドロップダウンが閉じた時点で値を格納する）
        public decimal Min { get; set; }
        public decimal Max { get; set; }
        public bool IsRealTimeEdit { get; set; }
        /// <summary>
        /// Non-real-time cells verify and commit on close before the base class check runs.
        /// </summary>
        protected override void ValidateDropDownClosing(ToolStripDropDownClosingEventArgs e)
        {
            if (IsRealTimeEdit == false)
            {
                ValueChangedExec();
            }
            base.ValidateDropDownClosing(e);
        }
    }
    #endregion

    #region PropertyGridCell_Button
    /// <summary>
    /// A button cell whose click runs a delegate supplied by the caller.
    /// </summary>
    public class PropertyGridCell_Button : PropertyGridCell
    {
        public delegate bool OnButtonClickDelegate();

        /// <summary>
        /// Optional callback: returning true tells the grid the value changed, while null or false
        /// does nothing.
        /// </summary>
        public OnButtonClickDelegate OnButtonClickExec = null;

        public PropertyGridCell_Button() : base()
        {
            EditType = GridEditType.Button;
        }

        public override void ButtonClicked()
        {
            if (OnButtonClickExec != null && OnButtonClickExec() == true)
            {
                NotifyGridValueChanged();
            }
        }
    }
    #endregion

    /// <summary>
    /// Base for multi-state object definitions. It adds a tag element and routes tag changes and
    /// the edit button to virtual hooks that are empty here.
    /// </summary>
    public class ObjDefine_MultiStateBase : ObjDefine_Label
    {
        protected PropertyElement_Tag tagElement;
        protected PropertyElement_IntCombo noProgrammedActionElement;
        protected PropertyElement_WideButton multiStateButtonElement;

        public ObjDefine_MultiStateBase(PPGLIB_Managed.ManagedLibrary library, PPGLIB_CLI.ObjectInfoCLI objInfo) : base(library, objInfo)
        {
            IsUsePassword = false;
        }

        public override void Dispose()
        {
            base.Dispose();
        }

        /// <summary>
        /// SetMultiStateEditButton must assign multiStateButtonElement, since OnButtonClicked is
        /// attached to it right afterwards; the tag element is registered before the base
        /// definitions are loaded.
        /// </summary>
        protected override void LoadDefine_Object()
        {
            tagElement = new PropertyElement_Tag(PPGLIB_Managed.TagGroup.ALL, PPGLIB_Managed.TagIOType.IO) { IsPointup_Name = true };
            AddDefine(generalElement, tagElement, "Tag Name", 12389);
            tagElement.OnElementValueChanged += tagElement_OnElementValueChanged;
            // Tag verification goes through VerifyTag, which accepts every value unless it is
            // overridden.
            tagElement.VerifyExec = VerifyTag;

            SetNoProgrammedAction();
            SetMultiStateEditButton();
            multiStateButtonElement.OnButtonClicked += multiStateButtonElement_OnButtonClicked;

            base.LoadDefine_Object();
        }

        public override void LoadValue_FromElements()
        {
            // After the base has loaded element values, the multi-state array items are refreshed
            // through the overridable hook.
            base.LoadValue_FromElements();

            //  マルチステート配列更新
            this.LoadMultiStateArrayItems();
        }

        virtual protected bool VerifyTag(PropertyElement sender, EventArgs args, bool isShowErrorDlg = true)
        {
            return true;
        }

        /// <summary>
        /// Every tag value change goes through OnTagChanged, which by default reloads the array.
        /// </summary>
        void tagElement_OnElementValueChanged(object sender, EventArgs e)
        {
            OnTagChanged();
        }

        virtual protected void OnTagChanged()
        {
            LoadMultiStateArrayItems();
        }

        void multiStateButtonElement_OnButtonClicked(object sender, EventArgs e)
        {
            OnMultiStateEditButtonClicked();
        }

        virtual protected void SetNoProgrammedAction()
        {
        }
        virtual protected void SetMultiStateEditButton()
        {
        }
        virtual protected void LoadMultiStateArrayItems()
        {
        }
        /// <summary>
        /// The button handler shown here ignores the return value.
        /// </summary>
        virtual protected bool OnMultiStateEditButtonClicked()
        {
            return false;
        }
        /// <summary>
        /// Does nothing when isBit is true. Otherwise, when the data type crosses between the BCD
        /// family (BCD or BCD_LONG) and any other type, it rewrites and saves each item's Number
        /// and then reloads the array; a change within the same family only reloads. Going to BCD
        /// assigns the direct number back as it is, and going from BCD passes it through UIntToBCD.
        /// </summary>
        protected void ConvertNumberOnTagChanged(System.Collections.Generic.List<PropertyElementArrayItem_MultiStateBase> valueList, bool isBit, PPGLIB_Managed.TagDataType before, PPGLIB_Managed.TagDataType after)
        {
            if (isBit == false)
            {
                //変更前
                bool isBefore_BCD = (before == PPGLIB_Managed.TagDataType.BCD || before == PPGLIB_Managed.TagDataType.BCD_LONG);
                bool isAfter_BCD = (after == PPGLIB_Managed.TagDataType.BCD || after == PPGLIB_Managed.TagDataType.BCD_LONG);
                //変更後が非BCDで変更前にBCDが存在しているか
                bool isBCDtoNon_BCD = isBefore_BCD && !isAfter_BCD;
                //変更前が非BCDで変更後にBCDが存在しているか
                bool isNon_BCDtoBCD = (isBefore_BCD) ? false : isAfter_BCD;

                //BCDと非BCDの間で変わる場合
                if (isBCDtoNon_BCD || isNon_BCDtoBCD)
                {
                    uint number;
                    foreach (var item in valueList)
                    {
                        //変換する前に値を入れて置く
                        number = item.GetNumberDirect();
                        //変更前が非BCDで変更後にBCDが存在しているか
                        if (isNon_BCDtoBCD)
                        {
                            item.Number = number;
                        }
                        //変更後が非BCDで変更前にBCDが存在しているか
                        else if (isBCDtoNon_BCD)
                        {
                            item.Number = PPGLIB_Managed.ManagedLibrary.UIntToBCD(number);
                        }

                        //SaveBufferData when data type is changed to BCD and no data is entered.
                        item.Save();
                    }
                }
                //データタイプ変更時、引数のマルチステート配列を更新する
                LoadMultiStateArrayItems();    //  マルチステート配列更新
            }
        }
    }
}
