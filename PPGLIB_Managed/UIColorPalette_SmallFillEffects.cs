/*
 * Draws a "Fill Effect:" label and a button whose swatch shows the current effect in the palette
 * colour, and opens a context menu of every effect when that button is left-clicked. The menu
 * items are rebuilt on each opening: each carries its effect index in Tag and owns a bitmap drawn
 * by DrawFillEffect, and ClearMenuItems disposes them on the next opening or on Dispose. Hovering
 * an item raises PreviewChanged. Clicking one closes the menu first, then sets FillEffectIndex and
 * raises ValueChanged. _isSelectingEffect, set by Closing or ItemClicked, tells effectMenu_Closed
 * whether to restore the preview to the current effect, and MenuClosed follows every close.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace PPGLIB_Managed
{
    /// <summary>
    /// The fill effect of a colour: a button showing the current effect, which opens a menu of the
    /// effects drawn in ColorIndex. Pointing at an effect raises PreviewChanged, clicking it sets
    /// FillEffectIndex and raises ValueChanged (both with SmallFillEffectEventArgs).
    /// Effect indexes: 0 none (solid), 1 light at the top, 2 light at the bottom, 3 light at the
    /// left, 4 light at the right, 5 light band across the middle, 6 light band down the middle.
    /// </summary>
    public class UIColorPalette_SmallFillEffects : UserControl
    {
        #region 定数
        /// <summary>
        /// A colour value of 255 makes DrawFillEffect draw the No Fill mark (white with a red
        /// diagonal) and ignore the effect.
        /// </summary>
        private const int NoFillIndex = 255;
        /// <summary>
        /// The order matches the effect indexes. Length (7) also sets how many menu items are built
        /// and which effect values DrawFillEffect treats as gradients.
        /// </summary>
        private static readonly string[] EffectNames =
        {
            "None",
            "Light Top",
            "Light Bottom",
            "Light Left",
            "Light Right",
            "Light Middle (Horizontal)",
            "Light Middle (Vertical)",
        };
        /// <summary>
        /// Used both as the bitmap size and as the menu's ImageScalingSize, so the images show at
        /// the size they were drawn.
        /// </summary>
        private static readonly Size MenuImageSize = new Size(32, 16);
        #endregion

        #region フィールド
        private int _colorIndex = 0;
        private int _fillEffectIndex = 0;
        /// <summary>
        /// True from the moment a click starts closing the menu until ItemClicked's finally block;
        /// effectMenu_Closed reads it to skip restoring the preview.
        /// </summary>
        private bool _isSelectingEffect = false;
        /// <summary>
        /// Kept so that mouse moves repaint only when the pointer crosses the button's edge.
        /// </summary>
        private bool _isButtonHover = false;
        /// <summary>
        /// Owned by this control and set to null in Dispose, which is why MenuVisible checks for
        /// null.
        /// </summary>
        private ContextMenuStrip _effectMenu;
        #endregion

        #region イベント
        /// <summary>
        /// The pointed effect changed (SmallFillEffectEventArgs; FillEffectIndex again when the menu closes).
        /// </summary>
        public event EventHandler PreviewChanged;

        /// <summary>
        /// An effect was clicked (SmallFillEffectEventArgs).
        /// </summary>
        public event EventHandler ValueChanged;

        /// <summary>
        /// The effect menu closed.
        /// </summary>
        public event EventHandler MenuClosed;
        #endregion

        #region コンストラクタ
        public UIColorPalette_SmallFillEffects()
        {
            // Keeps the control from taking the focus when clicked.
            SetStyle(ControlStyles.Selectable, false);
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
            BackColor = SystemColors.Control;
            // A font of its own, so that the size does not change with the font of the drop-down it is shown in.
            Font = DefaultFont;
            // Sets the fixed size from the font chosen just above.
            UpdateSize();

            _effectMenu = new ContextMenuStrip();
            // The check margin lets Checked mark the current effect beside its image.
            _effectMenu.ShowCheckMargin = true;
            _effectMenu.ImageScalingSize = MenuImageSize;
            _effectMenu.ItemClicked += new ToolStripItemClickedEventHandler(effectMenu_ItemClicked);
            _effectMenu.Closing += new ToolStripDropDownClosingEventHandler(effectMenu_Closing);
            _effectMenu.Closed += new ToolStripDropDownClosedEventHandler(effectMenu_Closed);
        }

        /// <summary>
        /// ClearMenuItems runs before the menu is disposed because the item bitmaps were created
        /// here in ShowEffectMenu and are owned here.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && _effectMenu != null)
            {
                ClearMenuItems();
                _effectMenu.Dispose();
                _effectMenu = null;
            }
            base.Dispose(disposing);
        }
        #endregion

        #region プロパティ
        /// <summary>
        /// Palette index the effects are drawn in.
        /// </summary>
        public int ColorIndex
        {
            get { return _colorIndex; }
            set
            {
                // Any value is stored; painting passes it to DrawFillEffect, where 255 draws No
                // Fill.
                _colorIndex = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Selected effect (see the class summary).
        /// </summary>
        public int FillEffectIndex
        {
            get { return _fillEffectIndex; }
            set
            {
                // Any value is stored. DrawFillEffect draws values outside 1 to 6 as a solid fill,
                // and the menu checks only the item whose index equals this value.
                _fillEffectIndex = value;
                Invalidate();
            }
        }

        /// <summary>
        /// The effect menu is open.
        /// </summary>
        public bool MenuVisible
        {
            // Reports false after Dispose, when the menu is null.
            get { return (_effectMenu != null && _effectMenu.Visible); }
        }

        /// <summary>
        /// An effect was clicked and the menu is closing; ValueChanged comes next.
        /// </summary>
        public bool IsSelectingEffect
        {
            get { return _isSelectingEffect; }
        }
        #endregion

        #region 静的メソッド
        /// <summary>
        /// Draws a palette colour with a fill effect into rect (255 draws "No Fill").
        /// </summary>
        public static void DrawFillEffect(Graphics g, Rectangle rect, int colorValue, int effectValue)
        {
            // An empty or negative rectangle draws nothing, so very small swatches are skipped.
            if (rect.Width <= 0 || rect.Height <= 0)
                return;

            // No Fill ignores effectValue; the line runs from the bottom-left pixel to the
            // top-right pixel.
            if (colorValue == NoFillIndex)
            {
                g.FillRectangle(Brushes.White, rect);
                using (Pen pen = new Pen(Color.Red, 1))
                {
                    g.DrawLine(pen, rect.Left, rect.Bottom - 1, rect.Right - 1, rect.Top);
                }
                return;
            }

            Color color = ManagedLibrary.GetColor(colorValue);
            // Effect 0, negative values and values of 7 or more all fall back to a plain fill.
            if (effectValue <= 0 || effectValue >= EffectNames.Length)
            {
                using (SolidBrush brush = new SolidBrush(color))
                {
                    g.FillRectangle(brush, rect);
                }
                return;
            }

            // Each channel moves three fifths of the way to white, using integer division. For
            // example, R = 100 gives 100 + 155 * 3 / 5 = 193, while 255 stays 255, so no channel
            // leaves 0 to 255.
            Color light = Color.FromArgb(color.R + (255 - color.R) * 3 / 5, color.G + (255 - color.G) * 3 / 5, color.B + (255 - color.B) * 3 / 5);
            // Effects 1, 2 and 5 vary from top to bottom; effects 3, 4 and 6 vary from left to
            // right.
            bool vertical = (effectValue == 1 || effectValue == 2 || effectValue == 5);
            // The brush rectangle is one pixel larger, so the gradient does not wrap at the edge.
            Rectangle brushRect = Rectangle.Inflate(rect, 1, 1);
            // By default the brush runs from light to colour, which already gives effects 1 and 3
            // (light at the top or left). The switch below overrides only 2, 4, 5 and 6.
            using (LinearGradientBrush brush = new LinearGradientBrush(brushRect, light, color, vertical ? LinearGradientMode.Vertical : LinearGradientMode.Horizontal))
            {
                switch (effectValue)
                {
                    case 2:
                    case 4:
                        // Reversing the two colours puts the light side at the bottom or right.
                        brush.LinearColors = new Color[] { color, light };
                        break;
                    case 5:
                    case 6:
                        // Three stops (colour, light, colour) make the light band peak at the
                        // centre.
                        ColorBlend blend = new ColorBlend(3);
                        blend.Colors = new Color[] { color, light, color };
                        blend.Positions = new float[] { 0.0f, 0.5f, 1.0f };
                        brush.InterpolationColors = blend;
                        break;
                }
                g.FillRectangle(brush, rect);
            }
        }
        #endregion

        #region メソッド
        /// <summary>
        /// The width is fixed at 214, and the height is at least 28 or the font height plus 12. For
        /// example, Font.Height 13 gives 28, and 20 gives 32.
        /// </summary>
        private void UpdateSize()
        {
            Size = new Size(214, Math.Max(28, Font.Height + 12));
        }

        private Rectangle GetButtonRect()
        {
            // A 64-pixel-wide button, 4 pixels in from the right edge, running from y = 6 to 3
            // pixels above the bottom. With a size of 214 x 28 it is (146, 6, 64, 19). Painting,
            // hit testing and the menu position all depend on this one rectangle.
            return new Rectangle(Width - 4 - 64, 6, 64, Height - 9);
        }

        private void ShowEffectMenu()
        {
            // Clears a flag that a close by item click may have left set, so a later close without
            // a click restores the preview.
            _isSelectingEffect = false;
            ClearMenuItems();
            for (int i = 0; i < EffectNames.Length; i++)
            {
                // Each item gets its own bitmap, drawn in the current ColorIndex; ClearMenuItems
                // disposes it.
                Bitmap image = new Bitmap(MenuImageSize.Width, MenuImageSize.Height);
                using (Graphics g = Graphics.FromImage(image))
                {
                    DrawFillEffect(g, new Rectangle(0, 0, image.Width, image.Height), _colorIndex, i);
                    // The border is drawn after the fill, so it overlays the edge pixels.
                    g.DrawRectangle(Pens.Gray, 0, 0, image.Width - 1, image.Height - 1);
                }
                ToolStripMenuItem item = new ToolStripMenuItem(EffectNames[i], image);
                // The handlers cast Tag back to int to get the effect index.
                item.Tag = i;
                item.Checked = (i == _fillEffectIndex);
                item.MouseEnter += new EventHandler(effectItem_MouseEnter);
                _effectMenu.Items.Add(item);
            }

            Rectangle buttonRect = GetButtonRect();
            // Opens the menu under the button's left edge. The Invalidate call then repaints the
            // button highlighted, since MenuVisible is now true.
            _effectMenu.Show(this, new Point(buttonRect.Left, buttonRect.Bottom));
            Invalidate();
        }

        private void ClearMenuItems()
        {
            // The images are disposed in a first pass that does not change the collection; the
            // items are removed afterwards.
            foreach (ToolStripItem item in _effectMenu.Items)
            {
                if (item.Image != null)
                    item.Image.Dispose();
            }
            // Each item is removed from the front before it is disposed. An empty menu falls
            // straight through.
            while (_effectMenu.Items.Count > 0)
            {
                ToolStripItem item = _effectMenu.Items[0];
                _effectMenu.Items.RemoveAt(0);
                item.Dispose();
            }
        }

        private void RaisePreviewChanged(int effectIndex)
        {
            if (PreviewChanged != null)
                PreviewChanged(this, new SmallFillEffectEventArgs(effectIndex));
        }
        #endregion

        #region イベントハンドラ
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;

            // A dark line above a light one across the top, inset 4 pixels on each side.
            g.DrawLine(SystemPens.ControlDark, 4, 1, Width - 5, 1);
            g.DrawLine(SystemPens.ControlLightLight, 4, 2, Width - 5, 2);

            Rectangle buttonRect = GetButtonRect();
            // The label fills the space from x = 4 to 4 pixels before the button.
            Rectangle labelRect = new Rectangle(4, buttonRect.Top, buttonRect.Left - 8, buttonRect.Height);
            TextRenderer.DrawText(g, "Fill Effect:", Font, labelRect, ForeColor, TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine);

            // The button stays highlighted while the pointer is over it or while its menu is open.
            bool highlight = _isButtonHover || MenuVisible;
            g.FillRectangle(highlight ? SystemBrushes.ControlLightLight : SystemBrushes.Control, buttonRect);
            g.DrawRectangle(highlight ? SystemPens.Highlight : SystemPens.ControlDark, buttonRect.X, buttonRect.Y, buttonRect.Width - 1, buttonRect.Height - 1);

            // The swatch leaves 15 pixels on the right for the arrow. On a 64-pixel button it is
            // 46 pixels wide.
            Rectangle swatchRect = new Rectangle(buttonRect.X + 3, buttonRect.Y + 3, buttonRect.Width - 18, buttonRect.Height - 6);
            DrawFillEffect(g, swatchRect, _colorIndex, _fillEffectIndex);
            g.DrawRectangle(Pens.Gray, swatchRect.X, swatchRect.Y, swatchRect.Width - 1, swatchRect.Height - 1);

            // The drop-down arrow.
            int cx = buttonRect.Right - 8;
            int cy = buttonRect.Top + buttonRect.Height / 2 - 1;
            // A downward triangle 7 pixels wide and 4 pixels high, centred 8 pixels in from the
            // button's right edge.
            g.FillPolygon(SystemBrushes.ControlText, new Point[] { new Point(cx - 3, cy), new Point(cx + 4, cy), new Point(cx, cy + 4) });
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            // Keeps the height in step with the font when the owner changes it.
            UpdateSize();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            // Repaints only when the hover state changes, not on every move.
            bool hover = GetButtonRect().Contains(e.Location);
            if (hover != _isButtonHover)
            {
                _isButtonHover = hover;
                Invalidate();
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            if (_isButtonHover)
            {
                _isButtonHover = false;
                Invalidate();
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            // Opens only on a left-button release inside the button, and not while the menu is
            // already showing.
            if (e.Button == MouseButtons.Left && GetButtonRect().Contains(e.Location) && !MenuVisible)
            {
                ShowEffectMenu();
            }
        }

        private void effectItem_MouseEnter(object sender, EventArgs e)
        {
            ToolStripItem item = sender as ToolStripItem;
            if (item != null)
                RaisePreviewChanged((int)item.Tag);
        }

        private void effectMenu_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // The Tag was set to the effect index when the item was built.
            int effectIndex = (int)e.ClickedItem.Tag;

            // The menu is closed before ValueChanged, so that the owner can close its own drop-down then.
            _isSelectingEffect = true;
            try
            {
                _effectMenu.Close(ToolStripDropDownCloseReason.ItemClicked);
            }
            finally
            {
                // Cleared even if closing throws, so a later close not caused by a click still
                // restores the preview.
                _isSelectingEffect = false;
            }

            // The value is set only after the menu has closed, so ValueChanged handlers see the
            // new FillEffectIndex and IsSelectingEffect reads false again.
            FillEffectIndex = effectIndex;
            if (ValueChanged != null)
                ValueChanged(this, new SmallFillEffectEventArgs(effectIndex));
        }

        private void effectMenu_Closing(object sender, ToolStripDropDownClosingEventArgs e)
        {
            // A click on an effect may close the menu before ItemClicked is raised.
            if (e.CloseReason == ToolStripDropDownCloseReason.ItemClicked)
                _isSelectingEffect = true;
        }

        private void effectMenu_Closed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            // Repaints to drop the button highlight now that the menu is hidden.
            Invalidate();
            // On a close without a click, such as Escape or a click elsewhere, the preview returns
            // to the current effect.
            if (!_isSelectingEffect)
                RaisePreviewChanged(_fillEffectIndex);

            if (MenuClosed != null)
                MenuClosed(this, EventArgs.Empty);
        }
        #endregion
    }
}
