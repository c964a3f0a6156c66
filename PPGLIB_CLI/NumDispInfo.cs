namespace PPGLIB_CLI
{
    /// <summary>
    /// Justification of a numeric display (the stored value).
    /// </summary>
    public enum NumDispInfo
    {
        LEADING_ZERO,
        LEADING_SPACE,
        TRAILING_SPACE,
    };
}
