/*
 * Draws a vertical list of image-and-text rows and lets the user pick one. Each AddItem resizes
 * the control so every row shows at once: rows share one height, and the image column is as wide
 * as the widest image. Two indices drive the drawing: _hotIndex, which is filled with the
 * highlight colour and follows the mouse and the arrow keys, and _selectedIndex, which is
 * outlined. Select sets both without raising anything, while a left click or Enter/Space goes
 * through Pick, which sets the selection and raises SelectChanged.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace PPGLIB_Managed
{
    /// <summary>
    /// A list of pictures with their names to pick one from (the drop-down of a property cell).
    /// The control sizes itself to show every entry. A click or Enter picks the entry under the
    /// mouse or the cursor and raises SelectChanged; Select only marks an entry.
    /// </summary>
    public class UIImageSelector : UserControl
    {
        #region フィールド
        /// <summary>
        /// Gap around each row's content, in pixels.
        /// </summary>
        private const int ItemPadding = 3;
        /// <summary>
        /// Gap between the image column and the text, in pixels.
        /// </summary>
        private const int TextMargin = 6;

        private List<ImageSelectorItem> _items = new List<ImageSelectorItem>();
        /// <summary>
        /// -1 means no entry is selected.
        /// </summary>
        private int _selectedIndex = -1;
        /// <summary>
        /// The highlighted row. It follows the mouse and the arrow keys and returns to the selected
        /// row when the mouse leaves.
        /// </summary>
        private int _hotIndex = -1;
        #endregion

        #region イベント
        public event EventHandler SelectChanged;
        #endregion

        #region プロパティ
        public ImageSelectorItem SelectedValue
        {
            // Null when nothing is selected.
            get { return (0 <= _selectedIndex && _selectedIndex < _items.Count) ? _items[_selectedIndex] : null; }
        }
        #endregion

        #region コンストラクタ
        public UIImageSelector()
        {
            // Selectable lets the control take focus and so receive the key handling below; the
            // double-buffering styles keep repaints from flickering.
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw
                | ControlStyles.UserPaint | ControlStyles.Selectable, true);
            BackColor = SystemColors.Window;
            BorderStyle = BorderStyle.FixedSingle;
        }
        #endregion

        #region メソッド
        /// <summary>
        /// Marks the entry whose Data is value (none when no entry has it). SelectChanged is not
        /// raised.
        /// </summary>
        public void Select(int value)
        {
            // Only entries whose Data is a boxed int can match. With no match, FindIndex gives -1,
            // which clears both the selection and the highlight.
            _selectedIndex = _items.FindIndex(item => item.Data is int && (int)item.Data == value);
            _hotIndex = _selectedIndex;
            Invalidate();
        }

        internal void AddItem(Image image, string text, object data)
        {
            _items.Add(new ImageSelectorItem(image, text, data));
            UpdateSize();
        }

        /// <summary>
        /// Width and height are maxima taken separately, for example images of 16x24 and 32x16 give
        /// 32x24. With no images the result is Size.Empty.
        /// </summary>
        private Size ImageSize
        {
            get
            {
                Size size = Size.Empty;
                foreach (ImageSelectorItem item in _items)
                {
                    if (item.Image != null)
                    {
                        size = new Size(Math.Max(size.Width, item.Image.Width), Math.Max(size.Height, item.Image.Height));
                    }
                }
                return size;
            }
        }

        private int ItemHeight
        {
            // For example, with a 24-pixel image and a 15-pixel font, each row is 24 + 3*2 = 30
            // pixels high.
            get { return Math.Max(ImageSize.Height, Font.Height) + ItemPadding * 2; }
        }

        private void UpdateSize()
        {
            int textWidth = 0;
            foreach (ImageSelectorItem item in _items)
            {
                textWidth = Math.Max(textWidth, TextRenderer.MeasureText(item.Text ?? "", Font).Width);
            }
            // The width adds the left padding, the image column, the text margin, the widest text
            // and two more paddings. For example 3 + 32 + 6 + 50 + 6 = 97. The height is one row
            // per entry.
            ClientSize = new Size(ItemPadding + ImageSize.Width + TextMargin + textWidth + ItemPadding * 2, ItemHeight * _items.Count);
        }

        private int IndexFromPoint(Point point)
        {
            if (!ClientRectangle.Contains(point))
            {
                return -1;
            }
            // Integer division gives the row, for example Y = 65 with 30-pixel rows gives row 2.
            // Space below the last row gives -1.
            int index = point.Y / ItemHeight;
            return (index < _items.Count) ? index : -1;
        }

        private void Pick(int index)
        {
            // An index out of range (-1 from a miss, or Enter with no highlighted row) does
            // nothing and raises no event.
            if (0 <= index && index < _items.Count)
            {
                _selectedIndex = index;
                Invalidate();
                if (SelectChanged != null)
                {
                    SelectChanged(this, EventArgs.Empty);
                }
            }
        }
        #endregion

        #region イベント処理
        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            // The font sets both the row height and the text widths, so the size must be
            // recomputed.
            UpdateSize();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Size imageSize = ImageSize;
            int itemHeight = ItemHeight;
            for (int i = 0; i < _items.Count; i++)
            {
                Rectangle rect = new Rectangle(0, i * itemHeight, ClientSize.Width, itemHeight);
                // Only rows that touch the invalidated area are drawn.
                if (!rect.IntersectsWith(e.ClipRectangle))
                {
                    continue;
                }

                // 選択中・マウス下の項目は強調
                Color textColor = ForeColor;
                if (i == _hotIndex)
                {
                    e.Graphics.FillRectangle(SystemBrushes.Highlight, rect);
                    textColor = SystemColors.HighlightText;
                }
                if (i == _selectedIndex)
                {
                    Rectangle frame = new Rectangle(rect.X + 1, rect.Y + 1, rect.Width - 3, rect.Height - 3);
                    // The frame is drawn in the highlight text colour when the row is also filled,
                    // so it stays visible on the fill.
                    e.Graphics.DrawRectangle(i == _hotIndex ? SystemPens.HighlightText : SystemPens.Highlight, frame);
                }

                ImageSelectorItem item = _items[i];
                if (item.Image != null)
                {
                    // Each image is centred in the shared image column and vertically within its
                    // row.
                    e.Graphics.DrawImage(item.Image, new Rectangle(rect.X + ItemPadding + (imageSize.Width - item.Image.Width) / 2,
                        rect.Y + (itemHeight - item.Image.Height) / 2, item.Image.Width, item.Image.Height));
                }
                // The text for every row starts at the same x, just after the widest image.
                Rectangle textRect = Rectangle.FromLTRB(rect.X + ItemPadding + imageSize.Width + TextMargin, rect.Y, rect.Right, rect.Bottom);
                TextRenderer.DrawText(e.Graphics, item.Text, Font, textRect, textColor, TextFormatFlags.Left | TextFormatFlags.VerticalCenter);
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            int index = IndexFromPoint(e.Location);
            if (index >= 0 && index != _hotIndex)
            {
                _hotIndex = index;
                Invalidate();
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            _hotIndex = _selectedIndex;
            Invalidate();
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            if (e.Button == MouseButtons.Left)
            {
                Pick(IndexFromPoint(e.Location));
            }
        }

        protected override bool IsInputKey(Keys keyData)
        {
            // Marking Up, Down and Enter as input keys sends them to OnKeyDown instead of letting
            // the form use them for navigation.
            switch (keyData)
            {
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
                case Keys.Up:
                    // The value is clamped at 0, so Up from no highlight (-1) moves to the first
                    // row.
                    _hotIndex = Math.Max(0, _hotIndex - 1);
                    Invalidate();
                    e.Handled = true;
                    break;
                case Keys.Down:
                    // The value is clamped at the last row; with no entries the result stays -1.
                    _hotIndex = Math.Min(_items.Count - 1, _hotIndex + 1);
                    Invalidate();
                    e.Handled = true;
                    break;
                case Keys.Enter:
                case Keys.Space:
                    // Picks the highlighted row, which is the row the arrow keys moved to.
                    Pick(_hotIndex);
                    e.Handled = true;
                    break;
            }
        }
        #endregion
    }
}
