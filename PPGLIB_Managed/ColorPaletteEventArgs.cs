using System;

namespace PPGLIB_Managed
{
    /// <summary>
    /// Colour index under the mouse or clicked in UIColorPalette_SmallSelector.
    /// </summary>
    public class SmallColorPaletteEventArgs : EventArgs
    {
        public int ColorIndex { get; private set; }

        public SmallColorPaletteEventArgs(int colorIndex)
        {
            ColorIndex = colorIndex;
        }
    }

    /// <summary>
    /// Fill effect under the mouse or clicked in UIColorPalette_SmallFillEffects.
    /// </summary>
    public class SmallFillEffectEventArgs : EventArgs
    {
        public int FillEffectIndex { get; private set; }

        public SmallFillEffectEventArgs(int fillEffectIndex)
        {
            FillEffectIndex = fillEffectIndex;
        }
    }

    /// <summary>
    /// A fore/back colour pair of a pattern (both are palette indexes).
    /// </summary>
    public class ColorPatternPair
    {
        public int ForeColor { get; private set; }
        public int BackColor { get; private set; }

        public ColorPatternPair(int foreColor, int backColor)
        {
            ForeColor = foreColor;
            BackColor = backColor;
        }
    }

    /// <summary>
    /// Pattern under the mouse or clicked in UIColorPalette_PatternSelector.
    /// </summary>
    public class ColorPatternEventArgs : EventArgs
    {
        public ColorPatternPair pattern { get; private set; }

        public ColorPatternEventArgs(ColorPatternPair pattern)
        {
            this.pattern = pattern;
        }
    }
}
