using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace PPGLIB_Managed
{
    /// <summary>
    /// A row of fore/back colour pairs drawn as samples of the pattern type, and "More Patterns..."
    /// which opens the caller's pattern dialog (ShowPatternSettingDlgExec). The row holds the
    /// pairs loaded since the last ClearPattern, newest first, then common pairs.
    /// Pointing at a pair raises PreviewChanged, clicking it raises ValueChanged (both with
    /// ColorPatternEventArgs).
    /// </summary>
    public class UIColorPalette_PatternSelector : UserControl
    {
        #region 型
        /// <summary>
        /// Opens the pattern dialog; imageSize is the size of one pattern sample.
        /// </summary>
        public delegate bool ShowPatternSettingDlgDelegate(Size imageSize);
        #endregion

        #region 定数
        private const int PatternCount = 8;
        private const int NoneIndex = -1;
        private const int MoreIndex = -2;
        private static readonly Size ImageSize = new Size(22, 18);
        private const int ImagePitch = 26;

        /// <summary>
        /// Common pairs (fore, back) that fill the row after the loaded ones.
        /// </summary>
        private static readonly int[,] CommonPatterns =
        {
            { 0, 15 },      // black on white
            { 15, 0 },      // white on black
            { 11, 0 },      // yellow on black
            { 15, 12 },     // white on blue
            { 0, 11 },      // black on yellow
            { 15, 9 },      // white on red
            { 0, 14 },      // black on aqua
            { 15, 2 },      // white on green
        };
        #endregion

        #region フィールド
        private ColorPatternType _patternType = ColorPatternType.NONE;
        private ColorPatternPair _currentPattern = null;
        private List<ColorPatternPair> _loadedPatterns = new List<ColorPatternPair>();
        private List<ColorPatternPair> _shownPatterns = new List<ColorPatternPair>();
        private int _hoverIndex = NoneIndex;
        #endregion

        #region イベント
        /// <summary>
        /// The pointed pattern changed (ColorPatternEventArgs; the loaded pattern again when the mouse leaves).
        /// </summary>
        public event EventHandler PreviewChanged;

        /// <summary>
        /// A pattern was clicked (ColorPatternEventArgs).
        /// </summary>
        public event EventHandler ValueChanged;
        #endregion

        #region コンストラクタ
        public UIColorPalette_PatternSelector()
        {
            SetStyle(ControlStyles.Selectable, false);
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
            BackColor = SystemColors.Control;
            // A font of its own, so that the size does not change with the font of the drop-down it is shown in.
            Font = DefaultFont;
            ShowPatternSettingDlgExec = null;
            UpdateSize();
            UpdateShownPatterns();
        }
        #endregion

        #region プロパティ
        /// <summary>
        /// Pattern type of the last LoadPattern.
        /// </summary>
        public ColorPatternType PatternType
        {
            get { return _patternType; }
        }

        /// <summary>
        /// Called by "More Patterns..."; none hides it.
        /// </summary>
        public ShowPatternSettingDlgDelegate ShowPatternSettingDlgExec { get; set; }
        #endregion

        #region メソッド
        /// <summary>
        /// Shows the pair as the current pattern, first in the row.
        /// </summary>
        public void LoadPattern(ColorPatternType patternType, int fore, int back)
        {
            _patternType = patternType;
            _currentPattern = new ColorPatternPair(fore, back);

            _loadedPatterns.RemoveAll(p => p.ForeColor == fore && p.BackColor == back);
            _loadedPatterns.Insert(0, _currentPattern);
            if (_loadedPatterns.Count > PatternCount)
                _loadedPatterns.RemoveRange(PatternCount, _loadedPatterns.Count - PatternCount);

            _hoverIndex = NoneIndex;
            UpdateShownPatterns();
            Invalidate();
        }

        /// <summary>
        /// Forgets the loaded pairs.
        /// </summary>
        public void ClearPattern()
        {
            _currentPattern = null;
            _loadedPatterns.Clear();
            _hoverIndex = NoneIndex;
            UpdateShownPatterns();
            Invalidate();
        }

        private void UpdateShownPatterns()
        {
            _shownPatterns.Clear();
            _shownPatterns.AddRange(_loadedPatterns);
            for (int i = 0; i < CommonPatterns.GetLength(0) && _shownPatterns.Count < PatternCount; i++)
            {
                int fore = CommonPatterns[i, 0];
                int back = CommonPatterns[i, 1];
                if (!_shownPatterns.Exists(p => p.ForeColor == fore && p.BackColor == back))
                    _shownPatterns.Add(new ColorPatternPair(fore, back));
            }
        }

        /// <summary>
        /// A title line, the row of samples and the "More Patterns..." line, in the control's font.
        /// </summary>
        private int RowTop
        {
            get { return Font.Height + 6; }
        }

        private void UpdateSize()
        {
            Size = new Size(214, RowTop + ImageSize.Height + 4 + Font.Height + 6);
        }

        private Rectangle GetImageRect(int index)
        {
            return new Rectangle(4 + index * ImagePitch, RowTop, ImageSize.Width, ImageSize.Height);
        }

        private Rectangle GetMoreRect()
        {
            int width = TextRenderer.MeasureText("More Patterns...", Font).Width + 4;
            return new Rectangle(4, RowTop + ImageSize.Height + 4, width, Font.Height + 2);
        }

        private int HitTest(Point pt)
        {
            for (int i = 0; i < _shownPatterns.Count; i++)
            {
                Rectangle rect = GetImageRect(i);
                rect.Inflate(2, 2);
                if (rect.Contains(pt))
                    return i;
            }
            if (ShowPatternSettingDlgExec != null && GetMoreRect().Contains(pt))
                return MoreIndex;
            return NoneIndex;
        }

        private void SetHoverIndex(int index)
        {
            if (_hoverIndex == index)
                return;
            _hoverIndex = index;
            Invalidate();

            ColorPatternPair pattern = (index >= 0) ? _shownPatterns[index] : _currentPattern;
            if (pattern != null && PreviewChanged != null)
                PreviewChanged(this, new ColorPatternEventArgs(pattern));
        }

        private static bool IsBarPattern(ColorPatternType patternType)
        {
            return (patternType == ColorPatternType.FORE_CONTRARY_BACK || patternType == ColorPatternType.PATTERN_COLOR1);
        }

        /// <summary>
        /// Draws one sample of the pattern type: a gradation from fore to back, a fore bar on the
        /// back colour (bar meters, sliders), or fore text on the back colour (the rest).
        /// </summary>
        internal static void DrawPattern(Graphics g, Rectangle rect, ColorPatternType patternType, int fore, int back)
        {
            if (rect.Width <= 0 || rect.Height <= 0)
                return;

            if (patternType == ColorPatternType.Gradation)
            {
                using (System.Drawing.Drawing2D.LinearGradientBrush brush = new System.Drawing.Drawing2D.LinearGradientBrush(
                    Rectangle.Inflate(rect, 1, 1), ManagedLibrary.GetColor(fore), ManagedLibrary.GetColor(back), System.Drawing.Drawing2D.LinearGradientMode.Vertical))
                {
                    g.FillRectangle(brush, rect);
                }
                return;
            }

            UIColorPalette_SmallFillEffects.DrawFillEffect(g, rect, back, 0);
            if (IsBarPattern(patternType))
            {
                Rectangle bar = new Rectangle(rect.X, rect.Y + rect.Height / 4, rect.Width * 3 / 5, rect.Height - rect.Height / 2);
                UIColorPalette_SmallFillEffects.DrawFillEffect(g, bar, fore, 0);
                return;
            }

            using (Font font = new Font(FontFamily.GenericSansSerif, Math.Max(rect.Height * 0.6f, 1.0f), FontStyle.Bold, GraphicsUnit.Pixel))
            using (StringFormat format = new StringFormat())
            using (SolidBrush brush = new SolidBrush(ManagedLibrary.GetColor(fore)))
            {
                format.Alignment = StringAlignment.Center;
                format.LineAlignment = StringAlignment.Center;
                g.DrawString("Ab", font, brush, rect, format);
            }
        }
        #endregion

        #region イベントハンドラ
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;

            g.DrawLine(SystemPens.ControlDark, 4, 1, Width - 5, 1);
            g.DrawLine(SystemPens.ControlLightLight, 4, 2, Width - 5, 2);
            TextRenderer.DrawText(g, "Color Patterns:", Font, new Rectangle(4, 3, Width - 8, RowTop - 4), ForeColor, TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine);

            for (int i = 0; i < _shownPatterns.Count; i++)
            {
                ColorPatternPair pattern = _shownPatterns[i];
                Rectangle rect = GetImageRect(i);
                DrawPattern(g, rect, _patternType, pattern.ForeColor, pattern.BackColor);
                g.DrawRectangle(Pens.Gray, rect.X, rect.Y, rect.Width - 1, rect.Height - 1);

                bool current = (_currentPattern != null && pattern.ForeColor == _currentPattern.ForeColor && pattern.BackColor == _currentPattern.BackColor);
                if (current || i == _hoverIndex)
                {
                    rect.Inflate(2, 2);
                    g.DrawRectangle(current ? Pens.Black : SystemPens.Highlight, rect.X, rect.Y, rect.Width - 1, rect.Height - 1);
                }
            }

            if (ShowPatternSettingDlgExec != null)
            {
                Rectangle moreRect = GetMoreRect();
                bool hover = (_hoverIndex == MoreIndex);
                using (Font font = new Font(Font, hover ? FontStyle.Underline : FontStyle.Regular))
                {
                    TextRenderer.DrawText(g, "More Patterns...", font, moreRect, hover ? SystemColors.HotTrack : ForeColor, TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine);
                }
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

            int index = HitTest(e.Location);
            if (index >= 0)
            {
                if (ValueChanged != null)
                    ValueChanged(this, new ColorPatternEventArgs(_shownPatterns[index]));
            }
            else if (index == MoreIndex)
            {
                ShowPatternSettingDlgExec(ImageSize);
            }
        }
        #endregion
    }
}
