/*
 * Shows the 128 palette colours as a 16 x 8 grid, an optional No Fill button, and a caption naming
 * the pointed or selected colour. The colours are cached from ManagedLibrary.GetColor at
 * construction and again on SetPaletteMode, and painting reads only that cache. Mouse moves go
 * through HitTest to SetHoverIndex, which repaints and raises PreviewChanged only when the pointed
 * index changes; a left-button release on a hit sets ColorIndex and raises ValueChanged. The
 * layout comes from the constants through GetCellRect, GetNoFillRect and BottomHeight, which
 * painting, hit testing and sizing share.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PPGLIB_Managed
{
    /// <summary>
    /// The panel's 128 colours as a 16 x 8 grid, with a "No Fill" choice (index 255) below it.
    /// Pointing at a colour raises PreviewChanged, clicking it sets ColorIndex and raises
    /// ValueChanged (both with SmallColorPaletteEventArgs).
    /// </summary>
    public class UIColorPalette_SmallSelector : UserControl
    {
        #region 定数
        private const int ColorCount = 128;
        private const int Columns = 16;
        /// <summary>
        /// 128 / 16 gives 8 rows.
        /// </summary>
        private const int Rows = ColorCount / Columns;
        private const int CellSize = 11;
        /// <summary>
        /// The pitch minus the cell size leaves a 2-pixel gap between cells.
        /// </summary>
        private const int CellPitch = 13;
        private const int GridMargin = 4;
        private const int NoFillIndex = 255;
        /// <summary>
        /// The value for a pointer that is over neither a cell nor No Fill.
        /// </summary>
        private const int NoneIndex = -1;
        #endregion

        #region フィールド
        /// <summary>
        /// Refilled by LoadPaletteColors.
        /// </summary>
        private Color[] _paletteColors = new Color[ColorCount];
        private int _colorIndex = 0;
        private bool _enableNoFill = false;
        /// <summary>
        /// Holds -1, a cell index from 0 to 127, or 255 for No Fill.
        /// </summary>
        private int _hoverIndex = NoneIndex;
        #endregion

        #region イベント
        /// <summary>
        /// The pointed colour changed (SmallColorPaletteEventArgs; ColorIndex again when the mouse leaves).
        /// </summary>
        public event EventHandler PreviewChanged;

        /// <summary>
        /// A colour was clicked (SmallColorPaletteEventArgs).
        /// </summary>
        public event EventHandler ValueChanged;
        #endregion

        #region コンストラクタ
        public UIColorPalette_SmallSelector()
        {
            SetStyle(ControlStyles.Selectable, false);
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
            BackColor = SystemColors.Control;
            // A font of its own, so that the size does not change with the font of the drop-down it is shown in.
            Font = DefaultFont;
            LoadPaletteColors();
            UpdateSize();
        }
        #endregion

        #region プロパティ
        /// <summary>
        /// Selected palette index (0 to 127, or 255 for No Fill).
        /// </summary>
        public int ColorIndex
        {
            get { return _colorIndex; }
            set
            {
                // Any value is stored. Only 0 to 127 get the selection frame, and 255 gives the No
                // Fill button a black border when it is shown.
                _colorIndex = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Whether "No Fill" is offered.
        /// </summary>
        public bool EnableNoFill
        {
            get { return _enableNoFill; }
            set
            {
                // When false, the No Fill button is neither drawn nor hit-tested.
                _enableNoFill = value;
                Invalidate();
            }
        }
        #endregion

        #region メソッド
        /// <summary>
        /// Reloads the colours from the palette of the library's open project.
        /// </summary>
        public void SetPaletteMode(ManagedLibrary manageLIB)
        {
            // Reads the colours again from the static ManagedLibrary.GetColor, then repaints.
            LoadPaletteColors();
            Invalidate();
        }

        private void LoadPaletteColors()
        {
            for (int i = 0; i < ColorCount; i++)
            {
                _paletteColors[i] = ManagedLibrary.GetColor(i);
            }
        }

        /// <summary>
        /// The grid and, below it, one line of text in the control's font.
        /// </summary>
        private int BottomHeight
        {
            // For example, Font.Height 13 gives max(22, 21) = 22.
            get { return Math.Max(22, Font.Height + 8); }
        }

        private void UpdateSize()
        {
            // With the constants, the width is 8 + 208 - 2 = 214. With a bottom height of 22, the
            // height is 4 + 104 + 22 = 130.
            Size = new Size(GridMargin * 2 + Columns * CellPitch - (CellPitch - CellSize), GridMargin + Rows * CellPitch + BottomHeight);
        }

        private Rectangle GetCellRect(int index)
        {
            // Row-major layout. For example, index 17 is column 1, row 1, at (17, 17).
            return new Rectangle(GridMargin + (index % Columns) * CellPitch, GridMargin + (index / Columns) * CellPitch, CellSize, CellSize);
        }

        private Rectangle GetNoFillRect()
        {
            // The bottom strip starts under the grid at y = 108. The button is the "No Fill" text
            // width plus 16 pixels wide and sits 2 pixels into the strip.
            int top = GridMargin + Rows * CellPitch;
            int width = TextRenderer.MeasureText("No Fill", Font).Width + 16;
            return new Rectangle(GridMargin, top + 2, width, BottomHeight - 6);
        }

        private int HitTest(Point pt)
        {
            for (int i = 0; i < ColorCount; i++)
            {
                Rectangle rect = GetCellRect(i);
                // Widening each cell by 1 pixel splits the 2-pixel gap between neighbours. Cell 0
                // covers x = 3 to 15 and cell 1 covers 16 to 28, so a point between cells still
                // hits exactly one.
                rect.Inflate(1, 1);
                if (rect.Contains(pt))
                    return i;
            }
            // Cells are tested first; No Fill is tested only when it is offered.
            if (_enableNoFill && GetNoFillRect().Contains(pt))
                return NoFillIndex;
            return NoneIndex;
        }

        private void SetHoverIndex(int index)
        {
            // Returning early keeps mouse moves inside one cell from repainting or raising events
            // again.
            if (_hoverIndex == index)
                return;
            _hoverIndex = index;
            Invalidate();

            // Leaving the colours previews the current colour again.
            int previewIndex = (index == NoneIndex) ? _colorIndex : index;
            if (PreviewChanged != null)
                PreviewChanged(this, new SmallColorPaletteEventArgs(previewIndex));
        }
        #endregion

        #region イベントハンドラ
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;

            for (int i = 0; i < ColorCount; i++)
            {
                Rectangle rect = GetCellRect(i);
                using (SolidBrush brush = new SolidBrush(_paletteColors[i]))
                {
                    g.FillRectangle(brush, rect);
                }
                g.DrawRectangle(SystemPens.ControlDark, rect.X, rect.Y, rect.Width - 1, rect.Height - 1);
            }

            if (_enableNoFill)
            {
                Rectangle rect = GetNoFillRect();
                bool selected = (_colorIndex == NoFillIndex);
                // The No Fill button is drawn lighter while pointed at, and with a black border
                // while selected.
                g.FillRectangle((_hoverIndex == NoFillIndex) ? SystemBrushes.ControlLightLight : SystemBrushes.Control, rect);
                g.DrawRectangle(selected ? Pens.Black : SystemPens.ControlDark, rect.X, rect.Y, rect.Width - 1, rect.Height - 1);
                TextRenderer.DrawText(g, "No Fill", Font, rect, ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine);
            }

            // The pointed colour and its index at the bottom right.
            int shownIndex = (_hoverIndex != NoneIndex) ? _hoverIndex : _colorIndex;
            string text = (shownIndex == NoFillIndex) ? "No Fill" : ("Color " + shownIndex);
            // The caption sits right-aligned in the right half of the bottom strip.
            Rectangle textRect = new Rectangle(Width / 2, GridMargin + Rows * CellPitch, Width / 2 - GridMargin, BottomHeight - 2);
            TextRenderer.DrawText(g, text, Font, textRect, ForeColor, TextFormatFlags.Right | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine);

            if (_colorIndex >= 0 && _colorIndex < ColorCount)
            {
                // A black frame 1 pixel outside the cell and a white frame on its edge keep the
                // selection visible on both dark and light colours.
                Rectangle rect = GetCellRect(_colorIndex);
                rect.Inflate(1, 1);
                g.DrawRectangle(Pens.Black, rect.X, rect.Y, rect.Width - 1, rect.Height - 1);
                rect.Inflate(-1, -1);
                g.DrawRectangle(Pens.White, rect.X, rect.Y, rect.Width - 1, rect.Height - 1);
            }
            // The hover frame is skipped on the selected cell, so the selection frame stays in
            // view.
            if (_hoverIndex >= 0 && _hoverIndex < ColorCount && _hoverIndex != _colorIndex)
            {
                Rectangle rect = GetCellRect(_hoverIndex);
                rect.Inflate(1, 1);
                g.DrawRectangle(SystemPens.Highlight, rect.X, rect.Y, rect.Width - 1, rect.Height - 1);
            }
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            UpdateSize();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            SetHoverIndex(HitTest(e.Location));
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            SetHoverIndex(NoneIndex);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (e.Button != MouseButtons.Left)
                return;

            // Misses are ignored. Clicking the already selected entry still raises ValueChanged.
            int index = HitTest(e.Location);
            if (index == NoneIndex)
                return;

            ColorIndex = index;
            if (ValueChanged != null)
                ValueChanged(this, new SmallColorPaletteEventArgs(index));
        }
        #endregion
    }
}
