/*
 * Draws a small sunken swatch of the current palette index, with its fill effect when
 * UseFillEffects is on. A left click, Enter, Space or F4 drops down a panel under it. The panel
 * holds a colour selector and, when fill effects are in use, an effect selector beneath it. The
 * drop-down and its controls are built once on first open and then reused. Each open copies the
 * library, the No Fill flag and the indexes into them. Picking a value in either selector stores
 * it in the swatch and closes the drop-down, unless the effect selector is still busy with its own
 * menu.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PPGLIB_Managed
{
    /// <summary>
    /// A colour button: shows the palette colour (and fill effect), and opens the palette
    /// (UIColorPalette_SmallSelector, with UIColorPalette_SmallFillEffects when UseFillEffects)
    /// below it when clicked.
    /// </summary>
    public class UIColorPalette : UserControl
    {
        #region フィールド
        /// <summary>
        /// Set by LoadProperty and handed to the colour selector's SetPaletteMode on every open.
        /// Until LoadProperty runs, the palette opens with null.
        /// </summary>
        private ManagedLibrary _manageLIB;
        private int _colorIndex = 0;
        private int _fillEffectIndex = 0;
        private bool _enableNoFill = false;
        private bool _useFillEffects = false;

        /// <summary>
        /// Null until the first ShowPalette, which creates it together with the host, the panel and
        /// both selectors. Dispose relies on that to know the others exist.
        /// </summary>
        private ToolStripDropDown _dropDown;
        private ToolStripControlHost _dropDownHost;
        private Panel _stackControl;
        private UIColorPalette_SmallSelector _colorSelector;
        private UIColorPalette_SmallFillEffects _effectSelector;
        #endregion

        #region コンストラクタ
        public UIColorPalette()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
            // Default swatch size. The paint code insets it by 3 pixels on each side.
            Size = new Size(22, 17);
        }

        protected override void Dispose(bool disposing)
        {
            // The panel and both selectors are disposed here explicitly. This includes the effect
            // selector, which is not in the panel while fill effects are off.
            if (disposing && _dropDown != null)
            {
                _dropDown.Dispose();
                _dropDown = null;
                _stackControl.Dispose();
                _colorSelector.Dispose();
                _effectSelector.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region プロパティ
        /// <summary>
        /// Palette index (0 to 127, or 255 for No Fill).
        /// </summary>
        public int ColorIndex
        {
            get { return _colorIndex; }
            set
            {
                // No range check. The value is only stored and the swatch repainted.
                _colorIndex = value;
                Invalidate();
            }
        }

        public int FillEffectIndex
        {
            get { return _fillEffectIndex; }
            set
            {
                _fillEffectIndex = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Whether the palette offers "No Fill".
        /// </summary>
        public bool EnableNoFill
        {
            get { return _enableNoFill; }
            set { _enableNoFill = value; }
        }

        /// <summary>
        /// Whether the palette offers fill effects (otherwise the colour is shown solid).
        /// </summary>
        public bool UseFillEffects
        {
            get { return _useFillEffects; }
            set
            {
                _useFillEffects = value;
                Invalidate();
            }
        }
        #endregion

        #region メソッド
        public void LoadProperty(ManagedLibrary manageLIB, int colorIndex, int fillEffectIndex)
        {
            _manageLIB = manageLIB;
            // Goes through the properties, so each index repaints the swatch.
            SetColorIndex(colorIndex, fillEffectIndex);
        }

        public void SetColorIndex(int colorIndex, int fillEffectIndex)
        {
            ColorIndex = colorIndex;
            FillEffectIndex = fillEffectIndex;
        }

        private void ShowPalette()
        {
            // First open only. Later opens reuse these objects and just refresh their values
            // below.
            if (_dropDown == null)
            {
                _colorSelector = new UIColorPalette_SmallSelector();
                _colorSelector.ValueChanged += new EventHandler(colorSelector_ValueChanged);
                _effectSelector = new UIColorPalette_SmallFillEffects();
                _effectSelector.ValueChanged += new EventHandler(effectSelector_ValueChanged);

                _stackControl = new Panel();
                _stackControl.BackColor = SystemColors.Control;
                _stackControl.Controls.Add(_colorSelector);

                _dropDownHost = new ToolStripControlHost(_stackControl);
                _dropDownHost.Margin = new Padding(0);
                _dropDownHost.Padding = new Padding(0);
                // AutoSize is off for the host and the drop-down, so the sizes set at the end of
                // ShowPalette are the ones used.
                _dropDownHost.AutoSize = false;
                _dropDownHost.ControlAlign = ContentAlignment.TopLeft;

                _dropDown = new ToolStripDropDown();
                _dropDown.Margin = new Padding(0);
                _dropDown.Padding = new Padding(1);
                _dropDown.AutoSize = false;
                _dropDown.Items.Add(_dropDownHost);
                _dropDown.Closing += new ToolStripDropDownClosingEventHandler(dropDown_Closing);
                _dropDown.Closed += new ToolStripDropDownClosedEventHandler(dropDown_Closed);
            }

            // Refreshed on every open, so changes to the library, EnableNoFill or ColorIndex since
            // the last open reach the selector.
            _colorSelector.SetPaletteMode(_manageLIB);
            _colorSelector.EnableNoFill = _enableNoFill;
            _colorSelector.ColorIndex = _colorIndex;
            _colorSelector.Location = new Point(0, 0);

            Size size = _colorSelector.Size;
            // The effect selector is stacked under the colour selector, and its height is added to
            // the panel. With fill effects off it is taken out of the panel, so the panel is just
            // the colour selector's size.
            if (_useFillEffects)
            {
                _effectSelector.ColorIndex = _colorIndex;
                _effectSelector.FillEffectIndex = _fillEffectIndex;
                _effectSelector.Location = new Point(0, _colorSelector.Bottom);
                if (!_stackControl.Controls.Contains(_effectSelector))
                    _stackControl.Controls.Add(_effectSelector);
                size.Height += _effectSelector.Height;
            }
            else if (_stackControl.Controls.Contains(_effectSelector))
            {
                _stackControl.Controls.Remove(_effectSelector);
            }

            _stackControl.Size = size;
            _dropDownHost.Size = size;
            // The extra 2 pixels leave room for the 1-pixel drop-down padding on each side. For
            // example, a 120x90 panel gives a 122x92 drop-down.
            _dropDown.Size = new Size(size.Width + 2, size.Height + 2);
            // Point (0, Height) in this control's coordinates places the drop-down just below the
            // swatch's left edge.
            _dropDown.Show(this, new Point(0, Height));
            Invalidate();
        }
        #endregion

        #region イベントハンドラ
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            Rectangle rect = ClientRectangle;

            ControlPaint.DrawBorder3D(g, rect, Border3DStyle.Sunken);
            // Leaves the 3D border visible around the colour. For example, the default 22x17
            // swatch has a 16x11 colour area.
            rect.Inflate(-3, -3);
            if (Enabled)
            {
                // With fill effects off, the stored effect index is ignored and 0 is passed.
                UIColorPalette_SmallFillEffects.DrawFillEffect(g, rect, _colorIndex, _useFillEffects ? _fillEffectIndex : 0);
                g.DrawRectangle(Pens.Gray, rect.X, rect.Y, rect.Width - 1, rect.Height - 1);
            }
            else
            {
                g.FillRectangle(SystemBrushes.Control, rect);
            }

            // The focus cue is drawn 1 pixel inside the edge. The focus handlers below repaint so
            // that it appears and disappears.
            if (Focused)
                ControlPaint.DrawFocusRectangle(g, Rectangle.Inflate(ClientRectangle, -1, -1));
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            Invalidate();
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

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button == MouseButtons.Left)
            {
                // Takes focus first, so the swatch shows the focus cue and keyboard focus returns
                // to it.
                Focus();
                ShowPalette();
            }
        }

        protected override bool IsInputKey(Keys keyData)
        {
            // Marks Enter and Space as input keys so they reach OnKeyDown instead of being used by
            // the form as dialog keys.
            if (keyData == Keys.Enter || keyData == Keys.Space)
                return true;
            return base.IsInputKey(keyData);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Space || e.KeyCode == Keys.F4)
            {
                ShowPalette();
                e.Handled = true;
            }
        }

        private void colorSelector_ValueChanged(object sender, EventArgs e)
        {
            // Setting the property repaints the swatch, and picking a colour closes the palette at
            // once.
            ColorIndex = _colorSelector.ColorIndex;
            _dropDown.Close();
        }

        private void effectSelector_ValueChanged(object sender, EventArgs e)
        {
            // Stores the effect and closes the palette. dropDown_Closing may still cancel the
            // close while the effect selector is busy.
            FillEffectIndex = _effectSelector.FillEffectIndex;
            _dropDown.Close();
        }

        private void dropDown_Closing(object sender, ToolStripDropDownClosingEventArgs e)
        {
            // The effect menu is a drop-down of its own: the palette stays open while it is in use.
            if (_effectSelector.MenuVisible || _effectSelector.IsSelectingEffect)
                e.Cancel = true;
        }

        private void dropDown_Closed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            // Repaints once the drop-down is gone, so the swatch shows the latest index and focus
            // state.
            Invalidate();
        }
        #endregion
    }
}
