/*
 * A context menu that holds only its items and a visible flag: each item's Click is forwarded as
 * the matching public event with the menu as sender, and the owner performs the edit. Opening sets
 * IsContextMenuVisible, raises OnRightClickOpening before the base handling so the owner can call
 * SetEnable or cancel, and clears the flag again if the open was cancelled. Closing clears the
 * flag first and then raises OnRightClickClosed.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Manage_PropertyList
{
    /// <summary>
    /// Right-click menu of the grid's text editors: Undo, Cut, Copy, Paste, Delete, Select All.
    /// The menu does no editing itself; each item raises its event and the owner edits its text
    /// box. The owner enables the items in OnRightClickOpening (SetEnable).
    /// </summary>
    public class MyTextBoxContextMenuStrip : ContextMenuStrip
    {
        /// <summary>
        /// The two separators split the menu into Undo, the clipboard and delete items, and Select
        /// All.
        /// </summary>
        private ToolStripMenuItem toolStripMenuItem_Undo;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem toolStripMenuItem_Cut;
        private ToolStripMenuItem toolStripMenuItem_Copy;
        private ToolStripMenuItem toolStripMenuItem_Paste;
        private ToolStripMenuItem toolStripMenuItem_Delete;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem toolStripMenuItem_SelectAll;

        #region events

        public event EventHandler OnRightClickOpening;
        public event EventHandler OnRightClickClosed;
        public event EventHandler OnUndoClick;
        public event EventHandler OnCutClick;
        public event EventHandler OnCopyClick;
        public event EventHandler OnPasteClick;
        public event EventHandler OnDeleteClick;
        public event EventHandler OnSelectAllClick;

        #endregion

        //メニューが表示されているか (開いてから閉じるまで)
        public bool IsContextMenuVisible { get; private set; }

        public MyTextBoxContextMenuStrip()
        {
            InitializeComponent();
            IsContextMenuVisible = false;
        }

        private void InitializeComponent()
        {
            this.toolStripMenuItem_Undo = new ToolStripMenuItem();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.toolStripMenuItem_Cut = new ToolStripMenuItem();
            this.toolStripMenuItem_Copy = new ToolStripMenuItem();
            this.toolStripMenuItem_Paste = new ToolStripMenuItem();
            this.toolStripMenuItem_Delete = new ToolStripMenuItem();
            this.toolStripSeparator2 = new ToolStripSeparator();
            this.toolStripMenuItem_SelectAll = new ToolStripMenuItem();
            this.SuspendLayout();
            // 
            // toolStripMenuItem_Undo
            // 
            this.toolStripMenuItem_Undo.Name = "toolStripMenuItem_Undo";
            this.toolStripMenuItem_Undo.Text = "&Undo";
            this.toolStripMenuItem_Undo.Click += new EventHandler(this.toolStripMenuItem_Undo_Click);
            // 
            // toolStripMenuItem_Cut
            // 
            this.toolStripMenuItem_Cut.Name = "toolStripMenuItem_Cut";
            this.toolStripMenuItem_Cut.Text = "Cu&t";
            this.toolStripMenuItem_Cut.Click += new EventHandler(this.toolStripMenuItem_Cut_Click);
            // 
            // toolStripMenuItem_Copy
            // 
            this.toolStripMenuItem_Copy.Name = "toolStripMenuItem_Copy";
            this.toolStripMenuItem_Copy.Text = "&Copy";
            this.toolStripMenuItem_Copy.Click += new EventHandler(this.toolStripMenuItem_Copy_Click);
            // 
            // toolStripMenuItem_Paste
            // 
            this.toolStripMenuItem_Paste.Name = "toolStripMenuItem_Paste";
            this.toolStripMenuItem_Paste.Text = "&Paste";
            this.toolStripMenuItem_Paste.Click += new EventHandler(this.toolStripMenuItem_Paste_Click);
            // 
            // toolStripMenuItem_Delete
            // 
            this.toolStripMenuItem_Delete.Name = "toolStripMenuItem_Delete";
            this.toolStripMenuItem_Delete.Text = "&Delete";
            this.toolStripMenuItem_Delete.Click += new EventHandler(this.toolStripMenuItem_Delete_Click);
            // 
            // toolStripMenuItem_SelectAll
            // 
            this.toolStripMenuItem_SelectAll.Name = "toolStripMenuItem_SelectAll";
            this.toolStripMenuItem_SelectAll.Text = "Select &All";
            this.toolStripMenuItem_SelectAll.Click += new EventHandler(this.toolStripMenuItem_SelectAll_Click);
            // 
            // MyTextBoxContextMenuStrip
            // 
            this.Items.AddRange(new ToolStripItem[] {
                this.toolStripMenuItem_Undo,
                this.toolStripSeparator1,
                this.toolStripMenuItem_Cut,
                this.toolStripMenuItem_Copy,
                this.toolStripMenuItem_Paste,
                this.toolStripMenuItem_Delete,
                this.toolStripSeparator2,
                this.toolStripMenuItem_SelectAll});
            this.Name = "MyTextBoxContextMenuStrip";
            this.ResumeLayout(false);
        }

        //項目の有効・無効 (isCopy: 選択あり → 切り取り・コピー・削除、isPaste: 貼り付け、canUndo: 元に戻す)
        public void SetEnable(bool isCopy, bool isPaste, bool canUndo)
        {
            // Select All is not touched here and keeps whatever Enabled state it already has.
            toolStripMenuItem_Undo.Enabled = canUndo;
            toolStripMenuItem_Cut.Enabled = isCopy;
            toolStripMenuItem_Copy.Enabled = isCopy;
            toolStripMenuItem_Paste.Enabled = isPaste;
            toolStripMenuItem_Delete.Enabled = isCopy;
        }

        protected override void OnOpening(CancelEventArgs e)
        {
            IsContextMenuVisible = true;
            //表示の前に持ち主が項目を有効・無効にする
            if (OnRightClickOpening != null)
            {
                // The same CancelEventArgs is passed on, so the owner's handler can set Cancel and
                // stop the menu from showing.
                OnRightClickOpening(this, e);
            }
            // Subscribers of the base Opening event can also cancel, so Cancel is checked only
            // after both have run.
            base.OnOpening(e);
            if (e.Cancel)
            {
                IsContextMenuVisible = false;
            }
        }

        protected override void OnClosed(ToolStripDropDownClosedEventArgs e)
        {
            // Cleared before the closed event is raised, so its handlers already see the menu as
            // not visible.
            IsContextMenuVisible = false;
            base.OnClosed(e);
            if (OnRightClickClosed != null)
            {
                OnRightClickClosed(this, e);
            }
        }

        #region menu items

        /// <summary>
        /// Each item handler raises its event only when someone subscribed; without a subscriber
        /// the click does nothing.
        /// </summary>
        private void toolStripMenuItem_Undo_Click(object sender, EventArgs e)
        {
            if (OnUndoClick != null)
            {
                OnUndoClick(this, e);
            }
        }

        private void toolStripMenuItem_Cut_Click(object sender, EventArgs e)
        {
            if (OnCutClick != null)
            {
                OnCutClick(this, e);
            }
        }

        private void toolStripMenuItem_Copy_Click(object sender, EventArgs e)
        {
            if (OnCopyClick != null)
            {
                OnCopyClick(this, e);
            }
        }

        private void toolStripMenuItem_Paste_Click(object sender, EventArgs e)
        {
            if (OnPasteClick != null)
            {
                OnPasteClick(this, e);
            }
        }

        private void toolStripMenuItem_Delete_Click(object sender, EventArgs e)
        {
            if (OnDeleteClick != null)
            {
                OnDeleteClick(this, e);
            }
        }

        private void toolStripMenuItem_SelectAll_Click(object sender, EventArgs e)
        {
            if (OnSelectAllClick != null)
            {
                OnSelectAllClick(this, e);
            }
        }

        #endregion
    }
}
