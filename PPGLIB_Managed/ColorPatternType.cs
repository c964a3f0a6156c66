namespace PPGLIB_Managed
{
    /// <summary>
    /// How a text color and a back color are paired (PropertyElement_Color.SetPatternPair).
    /// </summary>
    public enum ColorPatternType
    {
        NONE,
        COLORPATTERNTYPE_FRAME_TO_BITMAP,
        Gradation,
        Transp,
        Pattern_Fore_Back,
        OneColorReverse,
        BinaryState,
        FORE_CONTRARY_BACK,
        FORE_DEFAULT_BACK,
        Text_BackColor,
        Color,
        PATTERN_COLOR1,
        type1,
        DVA_DRAWBACKCOLORPATTERN_FORE,

        EMPTY = NONE,
    }
}
