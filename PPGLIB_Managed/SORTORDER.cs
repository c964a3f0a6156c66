namespace PPGLIB_Managed
{
    /// <summary>
    /// Default sort order of the alarm list (the stored value).
    /// </summary>
    public enum SORTORDER
    {
        SORTORDER_ASCENDING,
        SORTORDER_DESCENDING,
    }
}
