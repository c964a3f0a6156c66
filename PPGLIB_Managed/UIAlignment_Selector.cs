using System.Drawing;
using System.Windows.Forms;

namespace PPGLIB_Managed
{
    /// <summary>
    /// Alignment of a text or a picture in its object: the modes (which positions an object
    /// offers), the positions and their icon.
    /// </summary>
    public class UIAlignment_Selector : UserControl
    {
        #region 列挙型
        /// <summary>
        /// Which positions the selector offers (GetAlignmentList).
        /// </summary>
        public enum AlignmentMode
        {
            Way9,                       // 9 positions
            Way3,                       // left, center, right (middle row)
            Bitmap,                     // picture: 9 positions
            Full,                       // text: 9 positions
            TextControl,                // label text: 9 positions
            N16,                        // multi-state text: 9 positions
            HorzDistanceAndVertMiddle,  // left, center, right (middle row)
            Left_MiddleCenter,          // left or center (middle row)
            LEFT_RIGHT,                 // text left or right of the button
            Text_Horizontal_Vertical,   // 9 positions
            Both,                       // picture, horizontal and vertical: 9 positions
            DVA_SELMODE_ALIGNMENT,      // 9 positions
            ALIGMENT_MODE_IMAGE,        // 9 positions
        }

        /// <summary>
        /// The stored value: horizontal left 0x0, center 0x1, right 0x2 with vertical top 0x0,
        /// middle 0x4, bottom 0x8 (as the editor's DrawText flags).
        /// </summary>
        public enum AlignmentType
        {
            TopLeft = 0x0,
            TopCenter = 0x1,
            TopRight = 0x2,
            MiddleLeft = 0x4,
            MiddleCenter = 0x5,
            MiddleRight = 0x6,
            BottomLeft = 0x8,
            BottomCenter = 0x9,
            BottomRight = 0xA,

            CenterMiddle = MiddleCenter,
            MIDDLE_CENTER = MiddleCenter,
        }
        #endregion

        private const int HORZ_MASK = 0x3;
        private const int VERT_MASK = 0xC;

        private static readonly AlignmentType[] Alignments_9 =
        {
            AlignmentType.TopLeft, AlignmentType.TopCenter, AlignmentType.TopRight,
            AlignmentType.MiddleLeft, AlignmentType.MiddleCenter, AlignmentType.MiddleRight,
            AlignmentType.BottomLeft, AlignmentType.BottomCenter, AlignmentType.BottomRight,
        };

        #region static
        /// <summary>
        /// The positions the mode offers, top to bottom and left to right.
        /// </summary>
        internal static AlignmentType[] GetAlignmentList(AlignmentMode mode)
        {
            switch (mode)
            {
                case AlignmentMode.Way3:
                case AlignmentMode.HorzDistanceAndVertMiddle:
                    return new AlignmentType[] { AlignmentType.MiddleLeft, AlignmentType.MiddleCenter, AlignmentType.MiddleRight };
                case AlignmentMode.Left_MiddleCenter:
                    return new AlignmentType[] { AlignmentType.MiddleLeft, AlignmentType.MiddleCenter };
                case AlignmentMode.LEFT_RIGHT:
                    return new AlignmentType[] { AlignmentType.MiddleLeft, AlignmentType.MiddleRight };
                default:
                    return (AlignmentType[])Alignments_9.Clone();
            }
        }

        /// <summary>
        /// Column (0: left, 1: center, 2: right) and row (0: top, 1: middle, 2: bottom) of a
        /// position; false for a value that is no position.
        /// </summary>
        internal static bool GetCell(AlignmentType alignment, out int column, out int row)
        {
            int value = (int)alignment;
            column = value & HORZ_MASK;
            row = (value & VERT_MASK) >> 2;
            return (value & ~(HORZ_MASK | VERT_MASK)) == 0 && column < 3 && row < 3;
        }

        /// <summary>
        /// Draws the alignment icon: a frame whose 3x3 cells are marked, the aligned one in dark.
        /// A value that is no position leaves every cell light.
        /// </summary>
        static public void DrawAlignmentIcon(Graphics g, Rectangle rect, AlignmentType alignment)
        {
            if (rect.Width < 4 || rect.Height < 4)
            {
                return;
            }

            using (SolidBrush backBrush = new SolidBrush(Color.White))
            {
                g.FillRectangle(backBrush, rect);
            }
            g.DrawRectangle(Pens.Gray, rect.X, rect.Y, rect.Width - 1, rect.Height - 1);

            int selColumn, selRow;
            bool isCell = GetCell(alignment, out selColumn, out selRow);

            // 枠の内側を3x3に分けて、各セルに印を描く
            Rectangle inner = new Rectangle(rect.X + 2, rect.Y + 2, rect.Width - 4, rect.Height - 4);
            for (int row = 0; row < 3; row++)
            {
                for (int column = 0; column < 3; column++)
                {
                    int left = inner.X + inner.Width * column / 3;
                    int top = inner.Y + inner.Height * row / 3;
                    int right = inner.X + inner.Width * (column + 1) / 3;
                    int bottom = inner.Y + inner.Height * (row + 1) / 3;
                    Rectangle cell = Rectangle.FromLTRB(left, top, right, bottom);

                    if (isCell && column == selColumn && row == selRow)
                    {
                        cell.Inflate(cell.Width > 4 ? -1 : 0, cell.Height > 4 ? -1 : 0);
                        g.FillRectangle(Brushes.Navy, cell);
                    }
                    else
                    {
                        // 選択されていないセルは中心に小さな点
                        int size = System.Math.Max(1, System.Math.Min(cell.Width, cell.Height) / 3);
                        Rectangle dot = new Rectangle(cell.X + (cell.Width - size) / 2, cell.Y + (cell.Height - size) / 2, size, size);
                        g.FillRectangle(Brushes.Silver, dot);
                    }
                }
            }
        }
        #endregion
    }
}
