/*
 * A user control that wraps the inherited main text box with a bottom panel holding a button,
 * which opens an all-language edit dialog on the control's string array, and replaces the text
 * box's context menu with a custom strip. Every menu command sets IsMenuFuncExecuting around its
 * work, so the lost-focus forwarding stays silent while the command moves focus back into the box.
 * The edit helpers run the text box operation and then restore focus and the caret position.
 * Events report a confirmed dialog, a closed menu, lost focus and the Escape key to the owner of
 * the control.
 */
using System;

using PPGLIB_Managed;

namespace Manage_PropertyList
{
    //------------------------------------------------------------
    /*! \brief 非表示状態もあるLanguageTextBox
    */
    public class UILanguageTextBox_OnList2 : UILanguageTextBox
    {
        //-------------------------
        #region プロパティ、メンバ変数
        //! 他言語編集ボタン
        private System.Windows.Forms.Button button_AllLanguageEdit;
        //! 下部パネル
        private System.Windows.Forms.Panel panel_Bottom;

        //! 枠線状態プロパティ
        public System.Windows.Forms.BorderStyle TextBoxBorder
        {
            get
            {
                // Passes straight through to the inner text box; InitializeComponent sets it to
                // None while the user control itself has FixedSingle.
                return this.textBox_Main.BorderStyle;
            }
            set
            {
                this.textBox_Main.BorderStyle = value;
            }
        }
        //! コンテキストメニューが見えているか
        public bool IsContextMenuVisible
        {
            get
            {
                // Read from the custom strip, which the constructor attaches as the text box's
                // context menu.
                return _TextBoxContextMenu.IsContextMenuVisible;
            }
        }
        //コンテキストメニューStrip
        protected MyTextBoxContextMenuStrip _TextBoxContextMenu = new MyTextBoxContextMenuStrip();

        // FONT
        protected FONTINFO _FontInfo = new FONTINFO();
        #endregion
        //-------------------------
        //-------------------------
        #region 基本
        //! コンストラクタ
        public UILanguageTextBox_OnList2()
            :base()
        {
            // Must run first: the button is null before this call, and the cast below reads the
            // image that it assigns.
            InitializeComponent();

            // ボタン
            System.Drawing.Bitmap bitmap = (System.Drawing.Bitmap)button_AllLanguageEdit.Image;
            // Changes the button's bitmap in place; the cast assumes the resource image is a
            // Bitmap.
            bitmap.MakeTransparent();

            // Focus loss is routed through textBox_Main_LostFocus, which holds back the public
            // event while a menu command runs.
            this.textBox_Main.LostFocus += new System.EventHandler(textBox_Main_LostFocus);


            // ContextMenuのイベント直結
            _TextBoxContextMenu.OnRightClickOpening += new System.EventHandler(_TextBoxContextMenu_OnRightClickOpening);
            _TextBoxContextMenu.OnRightClickClosed += new System.EventHandler(_TextBoxContextMenu_OnRightClickClosed);
            _TextBoxContextMenu.OnUndoClick += new System.EventHandler(_TextBoxContextMenu_OnUndoClick);
            _TextBoxContextMenu.OnCutClick += new System.EventHandler(_TextBoxContextMenu_OnCutClick);
            _TextBoxContextMenu.OnCopyClick += new System.EventHandler(_TextBoxContextMenu_OnCopyClick);
            _TextBoxContextMenu.OnPasteClick += new System.EventHandler(_TextBoxContextMenu_OnPasteClick);
            _TextBoxContextMenu.OnDeleteClick += new System.EventHandler(_TextBoxContextMenu_OnDeleteClick);
            _TextBoxContextMenu.OnSelectAllClick += new System.EventHandler(_TextBoxContextMenu_OnSelectAllClick);
            // Assigning the strip replaces the text box's default context menu.
            this.textBox_Main.ContextMenuStrip = _TextBoxContextMenu;

            // メニュークリック実行中ではない
            IsMenuFuncExecuting = false;
        }
        //! コンポーネント初期化
        private void InitializeComponent()
        {
            this.button_AllLanguageEdit = new System.Windows.Forms.Button();
            this.panel_Bottom = new System.Windows.Forms.Panel();
            this.panel_Bottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // textBox_Main
            // 
            this.textBox_Main.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox_Main.Location = new System.Drawing.Point(6, 4);
            this.textBox_Main.Margin = new System.Windows.Forms.Padding(0);
            this.textBox_Main.Size = new System.Drawing.Size(141, 65);
            this.textBox_Main.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox_Main_KeyDown);
            // 
            // button_AllLanguageEdit
            // 
            this.button_AllLanguageEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button_AllLanguageEdit.BackColor = System.Drawing.SystemColors.Control;
            this.button_AllLanguageEdit.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button_AllLanguageEdit.Image = global::Manage_PropertyList.Properties.Resources.TextEdit;
            this.button_AllLanguageEdit.Location = new System.Drawing.Point(115, 2);
            this.button_AllLanguageEdit.Margin = new System.Windows.Forms.Padding(0);
            this.button_AllLanguageEdit.Name = "button_AllLanguageEdit";
            this.button_AllLanguageEdit.Size = new System.Drawing.Size(31, 24);
            this.button_AllLanguageEdit.TabIndex = 1;
            this.button_AllLanguageEdit.UseVisualStyleBackColor = true;
            this.button_AllLanguageEdit.Click += new System.EventHandler(this.button_AllLanguageEdit_Click);
            // 
            // panel_Bottom
            // 
            this.panel_Bottom.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.panel_Bottom.BackColor = System.Drawing.SystemColors.Control;
            this.panel_Bottom.Controls.Add(this.button_AllLanguageEdit);
            this.panel_Bottom.Location = new System.Drawing.Point(0, 70);
            this.panel_Bottom.Margin = new System.Windows.Forms.Padding(0);
            this.panel_Bottom.Name = "panel_Bottom";
            this.panel_Bottom.Size = new System.Drawing.Size(149, 28);
            this.panel_Bottom.TabIndex = 2;
            // 
            // UILanguageTextBox_OnList2
            // 
            this.BackColor = System.Drawing.SystemColors.Window;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.panel_Bottom);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "UILanguageTextBox_OnList2";
            this.Size = new System.Drawing.Size(148, 98);
            this.Controls.SetChildIndex(this.textBox_Main, 0);
            this.Controls.SetChildIndex(this.panel_Bottom, 0);
            this.panel_Bottom.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        //! フォント設定
        public override void SetFont(FONTINFO fontInfo)
        {
            // The display font is derived from the library and fontInfo, while the raw fontInfo is
            // kept for the dialog.
            this.textBox_Main.Font = PropertyElement_LanguageText.GetLanguageTextBoxFont(_manageLIB, fontInfo);

            _FontInfo = fontInfo;
        }
        #endregion
        //-------------------------
        //-------------------------
        #region 幅調整用メソッド
        //! ボタンのサイズ調整
        public void FitButtonSize()
        {
        }
        #endregion
        //-------------------------
        //-------------------------
        #region 他言語編集ボタン関連
        //! 他言語編集ボタンが押されたら呼び出される
        public event EventHandler OnAllLanguageChanged;
        //! オーナー
        public System.Windows.Forms.IWin32Window Owner
        {
            // Used as the owner window of the all-language dialog; it is passed as is even when it
            // was never set.
            get;
            set;
        }
        //! 他言語編集ボタンが押されたた時
        private void button_AllLanguageEdit_Click(object sender, EventArgs e)
        {
            // The using block disposes the dialog after it closes, whatever the result.
            using(Form_AllLanguageEdit dialog = new Form_AllLanguageEdit())
            {
                dialog.MaxLength = this.MaxLength;
                dialog.MultiLine = this.IsMultiline;
                dialog.FontInfo = _FontInfo;

                // The dialog works on this control's string array; only an OK result raises
                // OnAllLanguageChanged, with null event arguments.
                if (dialog.ShowAllLanguageEditDialog(
                    this._manageLIB,
                    this._arrayString,
                    this.Owner) == System.Windows.Forms.DialogResult.OK)
                {
                    if (OnAllLanguageChanged != null)
                    {
                        OnAllLanguageChanged(this,null);
                    }
                }
            }
        }
        #endregion
        //-------------------------
        //-------------------------
        #region フォーカス操作
        //! 文字の最後尾にカーソルをもっていく
        public void SetSelectionToEnd()
        {
            // The selection is emptied first, so moving the start to the text length leaves a bare
            // caret after the last character.
            this.textBox_Main.SelectionLength = 0;
            this.textBox_Main.SelectionStart = this.textBox_Main.Text.Length;
        }
        //! テキストボックスにフォーカス
        public void SetFocus_TextBox(bool isResetSelection = false,int selectionPos = -1)
        {
            this.textBox_Main.Focus();

            if (isResetSelection)
            {
                textBox_Main.SelectionLength = 0;
                // Only positions from 0 to Length minus 1 are applied. With "abc", 3 (the end) or
                // the default -1 leaves the caret where Focus put it.
                if (selectionPos >= 0 && selectionPos < textBox_Main.Text.Length)
                {
                    textBox_Main.SelectionStart = selectionPos;
                }
            }
        }
        #endregion
        //-------------------------
        //-------------------------
        #region テキストボックスのメニュー関連実行



        //---------------------------------------
        // コールバック関数
        //---------------------------------------
        #region コールバック関数


        //右クリック ---------------------------

        void _TextBoxContextMenu_OnRightClickOpening(object sender, EventArgs e)
        {
            // メニューを各種情報に合わせて見えるように見えないように切り替える
            bool isCopy = IsCopy;
            // Paste is allowed only when the clipboard holds text, copy only with a selection, and
            // undo only when the box reports CanUndo.
            bool isPaste = System.Windows.Forms.Clipboard.ContainsText();
            bool isUndo = textBox_Main.CanUndo;
            _TextBoxContextMenu.SetEnable(isCopy, isPaste, isUndo);
        }

        //! コンテキストメニュー 右クリックで閉じたイベント
        public event EventHandler OnRightClickClosed;
        void _TextBoxContextMenu_OnRightClickClosed(object sender, EventArgs e)
        {
            if (OnRightClickClosed != null)
            {
                // Re-raised with this control as sender and the menu's own arguments.
                OnRightClickClosed(this, e);
            }
        }

        //! 「すべて選択」クリック
        void _TextBoxContextMenu_OnSelectAllClick(object sender, EventArgs e)
        {
            // The flag is cleared in finally, so an exception in the command still restores
            // lost-focus forwarding; every handler below follows this pattern.
            IsMenuFuncExecuting = true;
            try
            {
                // すべて選択
                SelectAllExec();
            }
            finally
            {
                IsMenuFuncExecuting = false;
            }
        }

        //! 「削除」クリック
        void _TextBoxContextMenu_OnDeleteClick(object sender, EventArgs e)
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

        //! 「貼り付け」クリック
        void _TextBoxContextMenu_OnPasteClick(object sender, EventArgs e)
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

        //! 「コピー」クリック
        void _TextBoxContextMenu_OnCopyClick(object sender, EventArgs e)
        {
            IsMenuFuncExecuting = true;
            try
            {
                // コピー実行
                CopyExec();
            }
            finally
            {
                IsMenuFuncExecuting = false;
            }
        }

        //! 「切り取り」クリック
        void _TextBoxContextMenu_OnCutClick(object sender, EventArgs e)
        {
            IsMenuFuncExecuting = true;
            try
            {
                CutExec();  // 切り取り実行
            }
            finally
            {
                IsMenuFuncExecuting = false;
            }
        }

        //! 「元に戻す」クリック
        void _TextBoxContextMenu_OnUndoClick(object sender, EventArgs e)
        {
            IsMenuFuncExecuting = true;
            try
            {
                UndoExec();  // 戻す実行
            }
            finally
            {
                IsMenuFuncExecuting = false;
            }
        }
        //---------------------------------------
        // 独自関数
        //---------------------------------------
        //! コピーが可能か
        public bool IsCopy
        {
            get
            {
                // True only for a non-empty selection.
                if (textBox_Main.SelectionLength > 0)
                {
                    return true;
                }
                return false;
            }
        }
        //! メニュークリック実行中
        public bool IsMenuFuncExecuting { get; set; }
        //! 切り取り実行関数
        public void CutExec()
        {
            // 切り取り実行
            int selectionPos = textBox_Main.SelectionStart;
            // The caret goes back to where the selection began. In "abcdef" with "cd" selected
            // (start 2), the text becomes "abef" and the caret sits at 2.
            textBox_Main.Cut();
            SetFocus_TextBox(true, selectionPos);
        }
        //! コピー実行関数
        public void CopyExec()
        {
            // コピー実行
            int selectionStart = textBox_Main.SelectionStart;
            // Start and length are saved before Focus so the same selection can be put back
            // afterwards.
            int selectionLength = textBox_Main.SelectionLength;
            //  タブ移動でコピー実行したことも想定して、フォーカスを与える
            textBox_Main.Copy();
            textBox_Main.Focus();
            textBox_Main.SelectionStart = selectionStart;
            textBox_Main.SelectionLength = selectionLength;
        }
        //! 貼り付け実行関数
        public void PasteExec()
        {
            // 貼り付け　選択済みがあるならば置き換え実行
            int selectionStart = textBox_Main.SelectionStart;
            // Read before pasting so the caret lands after the inserted text: start 3 with
            // clipboard "xyz" gives caret 6; a selected range is replaced from its start.
            int selectionAddLength = System.Windows.Forms.Clipboard.GetText().Length;
            textBox_Main.Paste();
            textBox_Main.Focus();
            // Length is cleared before moving the start so no text stays selected.
            textBox_Main.SelectionLength = 0;
            textBox_Main.SelectionStart = selectionStart + selectionAddLength;
        }
        //! 削除実行関数
        public void DeleteExec()
        {
            // カーソル位置を取得
            int selectionPos = textBox_Main.SelectionStart;

            // 削除実行
            textBox_Main.Paste("");
            // The line above replaces the selection with an empty string; with nothing selected
            // the text is unchanged.
            textBox_Main.Focus();
            textBox_Main.SelectionLength = 0;
            textBox_Main.SelectionStart = selectionPos;
        }
        //! 元に戻す
        public void UndoExec()
        {
            // 元に戻す実行
            int selectionPos = textBox_Main.SelectionStart;
            // After the undo the caret returns to the old start, unless that position is past the
            // end of the restored text.
            textBox_Main.Undo();
            SetFocus_TextBox(true, selectionPos);
        }
        //! アンドゥ情報の削除
        public void ClearUndoExec()
        {
            // Empties the undo buffer, so CanUndo is false and Undo is disabled the next time the
            // menu opens.
            textBox_Main.ClearUndo();
        }
        //! 全選択
        public void SelectAllExec()
        {
            textBox_Main.SelectAll();
            // The selection is not reset, so the whole text stays selected after focusing.
            SetFocus_TextBox(false, -1);
        }
        #endregion
        //---------------------------------------
        //---------------------------------------
        // フォーカス操作にかかわるもの
        //---------------------------------------
        #region フォーカス操作
        //! テキストボックスにフォーカスが当たっているか
        public bool IsTextBoxFocued
        {
            get
            {
                // Reports focus of the inner text box only, not of the button or panel.
                return textBox_Main.Focused;
            }
        }
        //! テキストボックスからフォーカスが外れた。
        public event EventHandler OnTextBoxLostFocus;
        void textBox_Main_LostFocus(object sender, EventArgs e)
        {
            // Held back while a menu command runs; otherwise raised with this control as sender
            // and null arguments.
            if (!IsMenuFuncExecuting)
            {
                if (OnTextBoxLostFocus != null)
                {
                    OnTextBoxLostFocus(this,null);
                }
            }
        }
        #endregion
        //---------------------------------------
        //---------------------------------------
        // キー操作関連
        //---------------------------------------
        #region EscKey操作
        //! MainTextBoxからESCキーでフォーカスが外れた。
        public event EventHandler OnEscKeyDown;
        private void textBox_Main_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // KeyData includes modifier keys, so only a plain Escape matches and Shift+Escape
            // raises nothing.
            System.Windows.Forms.Keys keyCodeValue = e.KeyData;
            switch(keyCodeValue)
            {
                case System.Windows.Forms.Keys.Escape:
                    if (OnEscKeyDown != null)
                    {
                        OnEscKeyDown(this, e);
                    }
                    break;
            }
        }
        #endregion

        #endregion

    }
}
