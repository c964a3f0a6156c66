namespace PPGLIB_CLI
{
    /// <summary>
    /// Library functions; only the target of a using alias so far.
    /// </summary>
    public static class PPGLIB_Func
    {
    }
}
