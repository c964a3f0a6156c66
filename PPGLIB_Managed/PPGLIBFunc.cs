namespace PPGLIB_Managed
{
    /// <summary>
    /// Library functions; only the target of a using alias so far.
    /// </summary>
    public static class PPGLIBFunc
    {
    }
}
