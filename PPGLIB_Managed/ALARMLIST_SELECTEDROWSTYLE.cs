namespace PPGLIB_Managed
{
    /// <summary>
    /// Style of the selected row of the alarm list (the stored value).
    /// </summary>
    public enum ALARMLIST_SELECTEDROWSTYLE
    {
        LIST_SELECTEDROWSTYLE_RECT,
        LIST_SELECTEDROWSTYLE_UNDERLINE,
        LIST_SELECTEDROWSTYLE_FILL,
        LIST_SELECTEDROWSTYLE_NONE,
    }
}
