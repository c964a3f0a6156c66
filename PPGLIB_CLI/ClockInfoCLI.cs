namespace PPGLIB_CLI
{
    /// <summary>
    /// Settings of the digital clock; the enum values are the stored values.
    /// </summary>
    public class ClockInfoCLI
    {
        public enum ClockStyle
        {
            TIME_ONLY,
            DATE_ONLY,
            TIME_AND_DATE,
        };

        public enum DateFormat
        {
            dmy_dash,
            dmy_slash,
            mdy_slash,
            ymd_slash,
        };
    }
}
