/*
 * Draws a Button with a narrow arrow area at its right edge and keeps that area's clicks apart
 * from the button's. A left mouse down inside SplitRectangle opens the DropDown menu and sets
 * _isDropDownPressed, which makes OnClick drop the click. Any other click passes through
 * base.OnClick and then raises ButtonClick. Alt+Down or F4 also opens the menu while the button
 * has focus, and OnPaint draws ButtonText, a separator and the arrow over the base painting.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PPGLIB_Managed
{
    /// <summary>
    /// A button with a drop-down part on its right: a click on the button part raises ButtonClick,
    /// a click on the arrow part opens DropDown below the button.
    /// </summary>
    public class UISplitButton : Button
    {
        #region フィールド
        /// <summary>
        /// Width in pixels of the arrow area at the right edge.
        /// </summary>
        private const int SplitWidth = 16;

        private string _buttonText = "";
        private StringAlignment _alignment = StringAlignment.Center;
        private StringAlignment _lineAlignment = StringAlignment.Center;
        private bool _isDropDownPressed = false;     // 矢印の部分が押された (そのクリックはボタンのクリックではない)
        #endregion

        #region イベント
        public event EventHandler ButtonClick;
        #endregion

        #region プロパティ
        public string ButtonText
        {
            get { return _buttonText; }
            set
            {
                _buttonText = value ?? "";
                Invalidate();
            }
        }

        public StringAlignment Alignment
        {
            get { return _alignment; }
            set
            {
                _alignment = value;
                Invalidate();
            }
        }

        public StringAlignment LineAlignment
        {
            get { return _lineAlignment; }
            set
            {
                _lineAlignment = value;
                Invalidate();
            }
        }

        public ContextMenuStrip DropDown { get; set; }

        private Rectangle SplitRectangle
        {
            // The rightmost SplitWidth pixels of the client area, at full height.
            get { return new Rectangle(ClientSize.Width - SplitWidth, 0, SplitWidth, ClientSize.Height); }
        }
        #endregion

        #region コンストラクタ
        public UISplitButton()
        {
        }
        #endregion

        #region メソッド
        private void ShowDropDown()
        {
            if (DropDown != null)
            {
                // The point is in this control's coordinates, so the menu opens below the button's
                // left edge.
                DropDown.Show(this, new Point(0, Height));
            }
        }
        #endregion

        #region イベント処理
        protected override void OnMouseDown(MouseEventArgs e)
        {
            // 矢印の部分はメニューを開くだけで、ボタンは押されない
            _isDropDownPressed = (e.Button == MouseButtons.Left && SplitRectangle.Contains(e.Location));
            if (_isDropDownPressed)
            {
                // base.OnMouseDown is skipped, so the button takes focus explicitly here.
                Focus();
                ShowDropDown();
                return;
            }
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            // base runs first: if it raises Click on mouse up, OnClick still sees the flag. Only
            // afterwards is the flag cleared.
            base.OnMouseUp(e);
            _isDropDownPressed = false;
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // A key press starts a keyboard click, which must raise ButtonClick even right after
            // an arrow press.
            _isDropDownPressed = false;
            base.OnKeyDown(e);
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Alt+↓ または F4 でメニュー
            if (Focused && (keyData == (Keys.Alt | Keys.Down) || keyData == Keys.F4) && DropDown != null)
            {
                ShowDropDown();
                // True marks the key as handled, so it goes no further.
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        protected override void OnClick(EventArgs e)
        {
            if (_isDropDownPressed)
            {
                return;
            }
            // Click handlers run before ButtonClick.
            base.OnClick(e);
            if (ButtonClick != null)
            {
                ButtonClick(this, EventArgs.Empty);
            }
        }

        protected override void OnPaint(PaintEventArgs pevent)
        {
            base.OnPaint(pevent);

            Graphics g = pevent.Graphics;
            Rectangle split = SplitRectangle;
            // Text and arrow use the same colour, grey when disabled.
            Color foreColor = Enabled ? ForeColor : SystemColors.GrayText;

            // ボタン部分の文字
            Rectangle textRect = Rectangle.FromLTRB(4, 2, split.Left - 2, ClientSize.Height - 2);
            using (StringFormat format = new StringFormat())
            using (SolidBrush brush = new SolidBrush(foreColor))
            {
                format.Alignment = _alignment;
                format.LineAlignment = _lineAlignment;
                format.Trimming = StringTrimming.EllipsisCharacter;
                format.FormatFlags = StringFormatFlags.NoWrap;
                g.DrawString(_buttonText, Font, brush, textRect, format);
            }

            // 区切り線と矢印
            int lineTop = 4;
            int lineBottom = ClientSize.Height - 5;
            // A dark line with a light one beside it draws an etched separator.
            g.DrawLine(SystemPens.ControlDark, split.Left, lineTop, split.Left, lineBottom);
            g.DrawLine(SystemPens.ControlLightLight, split.Left + 1, lineTop, split.Left + 1, lineBottom);

            // Example with a 23-pixel-high client: centerY = 11 and centerX = split.Left + 9. The
            // triangle's base runs from (centerX - 3, 10) to (centerX + 4, 10), with its tip at
            // (centerX, 14).
            int centerX = split.Left + split.Width / 2 + 1;
            int centerY = split.Top + split.Height / 2;
            Point[] arrow =
            {
                new Point(centerX - 3, centerY - 1),
                new Point(centerX + 4, centerY - 1),
                new Point(centerX, centerY + 3),
            };
            using (SolidBrush arrowBrush = new SolidBrush(foreColor))
            {
                g.FillPolygon(arrowBrush, arrow);
            }
        }
        #endregion
    }
}
