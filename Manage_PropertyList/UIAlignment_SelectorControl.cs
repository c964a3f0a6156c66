/*
 * Shows the positions that the current mode offers as a grid of clickable cells and keeps three
 * states over them: the chosen alignment, a hovered index and a keyboard focus index. LayoutItems
 * rebuilds the parallel arrays _items and _itemRects from the mode and resizes the control.
 * HitTest maps a point to an index in those arrays, and mouse handling and arrow-key moves both go
 * through it. _focusIndex is recomputed from _alignment whenever Mode or Alignment is set, so it
 * is -1 while the mode does not offer the alignment. A choice is committed only in SelectItem,
 * which also raises SelectChanged.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using PPGLIB_Managed;

namespace Manage_PropertyList
{
    /// <summary>
    /// Alignment picker of the alignment cell's drop-down: one alignment icon for each position
    /// that Mode offers, laid out as the positions lie (3x3, or one row for the middle-row modes).
    /// Clicking a position (or Enter/Space on the focused one) sets Alignment and raises
    /// SelectChanged. The control sizes itself to the positions of its Mode.
    /// </summary>
    public class UIAlignment_SelectorControl : UserControl
    {
        #region フィールド
        /// <summary>
        /// Cell size and gap in pixels. Layout, control size and the arrow-key probe in MoveFocus
        /// all use them, so changing one moves all three together.
        /// </summary>
        private const int ItemWidth = 30;
        private const int ItemHeight = 28;
        private const int ItemMargin = 3;
        /// <summary>
        /// A negative inflate shrinks the icon by 5 pixels on every side inside its cell, so a
        /// 30x28 cell draws a 20x18 icon.
        /// </summary>
        private const int IconInflate = -5;

        private UIAlignment_Selector.AlignmentMode _mode = UIAlignment_Selector.AlignmentMode.Way9;
        private UIAlignment_Selector.AlignmentType _alignment = UIAlignment_Selector.AlignmentType.MiddleCenter;

        //表示する位置と、その枠
        private UIAlignment_Selector.AlignmentType[] _items = new UIAlignment_Selector.AlignmentType[0];
        /// <summary>
        /// Parallel to _items: _itemRects[i] is the cell of _items[i]. LayoutItems replaces both
        /// arrays together.
        /// </summary>
        private Rectangle[] _itemRects = new Rectangle[0];
        /// <summary>
        /// -1 means that no cell is hovered, or for _focusIndex below, that none has the keyboard
        /// focus.
        /// </summary>
        private int _hotIndex = -1;
        private int _focusIndex = -1;

        private ToolTip toolTip_Item;
        private System.ComponentModel.IContainer components = null;
        #endregion

        #region イベント
        public event EventHandler SelectChanged;
        #endregion

        #region コンストラクタ
        public UIAlignment_SelectorControl()
        {
            InitializeComponent();
            // ダブルバッファは使わない (Mono ではファイナライザから破棄されたときに落ちる)
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
            // Lays out the default mode so the control has cells and a size before Mode is ever
            // set.
            LayoutItems();
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolTip_Item = new ToolTip(this.components);
            this.SuspendLayout();
            // 
            // UIAlignment_SelectorControl
            // 
            this.BackColor = SystemColors.Window;
            this.Margin = new Padding(0);
            this.Name = "UIAlignment_SelectorControl";
            this.Size = new Size(100, 94);
            this.ResumeLayout(false);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region プロパティ
        /// <summary>
        /// The chosen position. A value that Mode does not offer leaves no position marked.
        /// </summary>
        public UIAlignment_Selector.AlignmentType Alignment
        {
            get { return _alignment; }
            set
            {
                _alignment = value;
                // Setting the property moves only the focus and repaints. SelectChanged is not
                // raised here; it comes only from SelectItem.
                _focusIndex = Array.IndexOf(_items, _alignment);
                Invalidate();
            }
        }

        /// <summary>
        /// Which positions are offered. Setting it lays the positions out and resizes the control.
        /// </summary>
        public UIAlignment_Selector.AlignmentMode Mode
        {
            get { return _mode; }
            set
            {
                _mode = value;
                LayoutItems();
            }
        }
        #endregion

        #region レイアウト
        //モードの位置を、列と行の並びのまま詰めて配置する
        private void LayoutItems()
        {
            _items = UIAlignment_Selector.GetAlignmentList(_mode);

            // The distinct columns and rows in use are sorted, so each cell is placed by its rank
            // among them and unused columns or rows take no space. For a mode whose cells all lie
            // in one row, rows holds a single value and every cell gets y = 3.
            List<int> columns = new List<int>();
            List<int> rows = new List<int>();
            foreach (UIAlignment_Selector.AlignmentType item in _items)
            {
                int column, row;
                UIAlignment_Selector.GetCell(item, out column, out row);
                if (!columns.Contains(column)) columns.Add(column);
                if (!rows.Contains(row)) rows.Add(row);
            }
            columns.Sort();
            rows.Sort();

            // The x of a cell is 3 + rank * 33. In a 3x3 mode the third column (rank 2) starts at
            // 3 + 2 * 33 = 69.
            _itemRects = new Rectangle[_items.Length];
            for (int i = 0; i < _items.Length; i++)
            {
                int column, row;
                UIAlignment_Selector.GetCell(_items[i], out column, out row);
                _itemRects[i] = new Rectangle(
                    ItemMargin + columns.IndexOf(column) * (ItemWidth + ItemMargin),
                    ItemMargin + rows.IndexOf(row) * (ItemHeight + ItemMargin),
                    ItemWidth, ItemHeight);
            }

            // The old hover index could point past the new arrays, so it is cleared. Focus follows
            // the alignment, and it is -1 when the new mode lacks that alignment.
            _hotIndex = -1;
            _focusIndex = Array.IndexOf(_items, _alignment);

            // 枠線の分を足す
            Size = new Size(
                ItemMargin + Math.Max(columns.Count, 1) * (ItemWidth + ItemMargin) + 2,
                ItemMargin + Math.Max(rows.Count, 1) * (ItemHeight + ItemMargin) + 2);
            // For a 3x3 mode, the size set above is 3 + 3 * 33 + 2 = 104 wide and 3 + 3 * 31 + 2 =
            // 98 high. Math.Max keeps room for one cell when the mode yields no positions.
            Invalidate();
        }

        /// <summary>
        /// Returns the first cell that contains the point. The margins between cells and the area
        /// outside them give -1.
        /// </summary>
        private int HitTest(Point point)
        {
            for (int i = 0; i < _itemRects.Length; i++)
            {
                if (_itemRects[i].Contains(point))
                {
                    return i;
                }
            }
            return -1;
        }
        #endregion

        #region 描画
        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.Clear(BackColor);

            for (int i = 0; i < _items.Length; i++)
            {
                Rectangle rect = _itemRects[i];
                // The selected look comes from _alignment itself, not from an index. The hover
                // look applies only to cells that are not selected.
                bool isSelected = _items[i] == _alignment;

                if (isSelected)
                {
                    using (SolidBrush brush = new SolidBrush(Color.FromArgb(255, 204, 232, 255)))
                    {
                        g.FillRectangle(brush, rect);
                    }
                    // The width and height are reduced by 1 because DrawRectangle also paints the
                    // right and bottom edge, which would otherwise fall outside the filled cell.
                    g.DrawRectangle(SystemPens.Highlight, rect.X, rect.Y, rect.Width - 1, rect.Height - 1);
                }
                else if (i == _hotIndex)
                {
                    using (SolidBrush brush = new SolidBrush(Color.FromArgb(255, 229, 243, 255)))
                    {
                        g.FillRectangle(brush, rect);
                    }
                    g.DrawRectangle(SystemPens.ControlDark, rect.X, rect.Y, rect.Width - 1, rect.Height - 1);
                }

                Rectangle iconRect = rect;
                iconRect.Inflate(IconInflate, IconInflate);
                UIAlignment_Selector.DrawAlignmentIcon(g, iconRect, _items[i]);

                // The focus rectangle is drawn only while the control has focus and focus cues are
                // shown. The focus handlers below repaint so that it appears and disappears.
                if (i == _focusIndex && Focused && ShowFocusCues)
                {
                    Rectangle focusRect = rect;
                    focusRect.Inflate(-2, -2);
                    ControlPaint.DrawFocusRectangle(g, focusRect);
                }
            }

            ControlPaint.DrawBorder(g, ClientRectangle, SystemColors.ControlDark, ButtonBorderStyle.Solid);
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            Invalidate();
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            Invalidate();
        }
        #endregion

        #region マウス、キー操作
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            int index = HitTest(e.Location);
            // The tooltip and the repaint are updated only when the hovered cell changes, not on
            // every move. Between cells the tooltip is cleared to an empty string.
            if (index != _hotIndex)
            {
                _hotIndex = index;
                toolTip_Item.SetToolTip(this, index >= 0 ? PrintFormat.Format_Alignment((int)_items[index], _mode) : "");
                Invalidate();
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            if (_hotIndex >= 0)
            {
                _hotIndex = -1;
                Invalidate();
            }
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            // Only a left click on a cell selects. Clicks in a gap do nothing.
            if (e.Button == MouseButtons.Left)
            {
                int index = HitTest(e.Location);
                if (index >= 0)
                {
                    SelectItem(index);
                }
            }
        }

        /// <summary>
        /// Returning true makes the arrows and Enter reach OnKeyDown instead of being taken as
        /// navigation or dialog keys.
        /// </summary>
        protected override bool IsInputKey(Keys keyData)
        {
            switch (keyData)
            {
                case Keys.Left:
                case Keys.Right:
                case Keys.Up:
                case Keys.Down:
                case Keys.Enter:
                    return true;
            }
            return base.IsInputKey(keyData);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            switch (e.KeyCode)
            {
                case Keys.Left:
                    MoveFocus(-1, 0);
                    e.Handled = true;
                    break;
                case Keys.Right:
                    MoveFocus(1, 0);
                    e.Handled = true;
                    break;
                case Keys.Up:
                    MoveFocus(0, -1);
                    e.Handled = true;
                    break;
                case Keys.Down:
                    MoveFocus(0, 1);
                    e.Handled = true;
                    break;
                case Keys.Enter:
                case Keys.Space:
                    // While no cell has focus, Enter and Space do nothing but are still marked as
                    // handled.
                    if (_focusIndex >= 0)
                    {
                        SelectItem(_focusIndex);
                    }
                    e.Handled = true;
                    break;
            }
        }

        //フォーカスを隣の位置に移す (その方向に位置がなければ動かない)
        private void MoveFocus(int dx, int dy)
        {
            // A mode with no positions leaves nothing to focus.
            if (_items.Length == 0)
            {
                return;
            }
            // The first arrow press with no focus goes to cell 0, whatever the direction.
            if (_focusIndex < 0)
            {
                _focusIndex = 0;
                Invalidate();
                return;
            }

            // Probes the center of the neighbouring cell: the cell at (3,3), 30x28, has its center
            // at (18,17), and Right probes (51,17), which lies in the cell spanning x 36 to 65. At
            // an edge, or where the mode has no cell, HitTest gives -1 and the focus stays put,
            // with no wrap-around.
            Rectangle current = _itemRects[_focusIndex];
            Point target = new Point(
                current.X + current.Width / 2 + dx * (ItemWidth + ItemMargin),
                current.Y + current.Height / 2 + dy * (ItemHeight + ItemMargin));
            int index = HitTest(target);
            if (index >= 0)
            {
                _focusIndex = index;
                Invalidate();
            }
        }

        /// <summary>
        /// Sets the field directly, not through the Alignment property, and raises SelectChanged
        /// even when the same cell is chosen again.
        /// </summary>
        private void SelectItem(int index)
        {
            _alignment = _items[index];
            _focusIndex = index;
            Invalidate();

            if (SelectChanged != null)
            {
                SelectChanged(this, EventArgs.Empty);
            }
        }
        #endregion
    }
}
