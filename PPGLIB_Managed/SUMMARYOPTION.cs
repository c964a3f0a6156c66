namespace PPGLIB_Managed
{
    /// <summary>
    /// Which alarms the alarm list shows (the stored value).
    /// </summary>
    public enum SUMMARYOPTION
    {
        SUMMARYOPTION_ALL,
        SUMMARYOPTION_ACTIVEONLY,
        SUMMARYOPTION_CLEAREDONLY,
        SUMMARYOPTION_CONFIRMEDONLY,
        SUMMARYOPTION_NOTVONFIRMEDONLY,
    }
}
