namespace Manage_EventManager
{
    /// <summary>
    /// Display format of the value a tag action writes (EventActionInfo_Tag.DataType).
    /// </summary>
    public enum DataType
    {
        SignedDecimal = 0,
        UnsignedDecimal = 1,
        Octal = 2,
        Hex = 3,
        Bcd = 4,
        FloatingPoint = 5,
        AsciiString = 6,
    }

    /// <summary>
    /// Comparison of a numeric tag condition (EventConditionInfo_Tag.ExprString holds the number).
    /// OutSide and Range use LimitMin and LimitMax; the others compare the tag with LimitMin.
    /// </summary>
    public enum EventCompareType
    {
        OutSide = 0,
        Range = 1,
        EQ = 2,
        NotEQ = 3,
        LT = 4,
        GT = 5,
        LTOREQ = 6,
        GTOREQ = 7,
    }

    /// <summary>
    /// Targets of a screen-change action that are no screen number
    /// (EventActionInfo_ScreenChange.ScreenChange).
    /// </summary>
    public enum EventScreenChangeUDAction
    {
        Power_Up_Screen = -1,
        Forward_Screen = -2,
        Previous_Screen = -3,
    }
}
