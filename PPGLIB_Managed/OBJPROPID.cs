namespace PPGLIB_Managed
{
    // The numbers are this project's own property ids for the editor stand-in (stubs/Editor).
    /// <summary>
    /// Property ids of the text objects and the valve indicator (layout as in ConstValue). The
    /// object text ids are those of PropertyElementGroup_ObjectText; the INDICATOR_*0 text ids are
    /// arrays indexed by valve state.
    /// </summary>
    public enum OBJPROPID
    {
        OBJPROPID_ADVANCED_MODE = 0x11FA,                   // 4602, "Advanced" of the other objects

        // Object text
        OBJPROPID_INT_COLOR_INDEX = 0x30D9,                 // 12505
        OBJPROPID_BACK_COLOR_INDEX = 0x30DA,                // 12506
        OBJPROPID_INT_COLOR_INDEX_INT_FILL_COLOR_EFFECT = 0x328D,   // 12941
        OBJPROPID_COLOR_INDEX_BLINK = 0x128C,               // 4748
        OBJPROPID_FILL_COLOR_INDEX_BLINK = 0x128E,          // 4750
        OBJPROPID_FONTSIZE = 0x312D,                        // 12589, read by PropertyElement_BitmapTextFontInfo
        OBJPROPID_DESC_RECT = 0x228F,                       // 8847

        // Tags
        OBJPROPID_MATH_TAG = 0x3065,                        // 12389, "Tag Name" of the other objects
        OBJPROPID_FNKEY_TAG = 0x3066,                       // 12390, "Indicator Tag" of the other objects
        OBJPROPID_IND_TAG = 0x3099,
        OBJPROPID_STR_TAG = 0x309A,
        OBJPROPID_TAGBYTESWAP = 0x1A2E,

        // Bitmap text
        OBJPROPID_BITMAPTEXT_TRANSPARENT = 0x1A29,
        OBJPROPID_BITMAPTEXT_TEXT_MESSAGE = 0x6A2A,

        // Trigger of the dynamic text
        OBJPROPID_VISIBILITY_VALUE = 0x5A2B,
        OBJPROPID_VISIBILITY_CONDITION = 0x2A2C,
        OBJPROPID_VISIBILITY_TRIGGEREDGE = 0x2A2D,

        // Object focus of the text entry
        OBJPROPID_FOCUS_ENABLE = 0x1A2F,
        OBJPROPID_FOCUS_TAG = 0x309B,
        OBJPROPID_FOCUS_VALUE = 0x5A30,
        OBJPROPID_FOCUS_CONDITION = 0x2A31,

        // Valve indicator
        OBJPROPID_VALVE_TRANSPARENT = 0x1A32,
        OBJPROPID_INDICATOR_TAG0 = 0x309C,
        OBJPROPID_INDICATOR_TAG1 = 0x309D,
        OBJPROPID_INDICATOR_TEXT0 = 0xEA33,
        OBJPROPID_INDICATOR_TEXTCOLOR0 = 0xB115,
        OBJPROPID_INDICATOR_TEXTINTERIORCOLOR0 = 0xBA34,
        OBJPROPID_INDICATOR_TEXTBACCOLOR0 = 0xB116,
        OBJPROPID_INDICATOR_DISPTEXTBLINK0 = 0x9A35,
        OBJPROPID_INDICATOR_DISPBACKBLINK0 = 0x9A36,
    }
}
