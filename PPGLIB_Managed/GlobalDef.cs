namespace PPGLIB_Managed
{
    // The numbers are this project's own property ids for the editor stand-in (stubs/Editor).
    /// <summary>
    /// Fill effects of the buttons' off and on back colors (layout as in ConstValue).
    /// </summary>
    public static class GlobalDef
    {
        public const ushort EFECT_BUTTON_BOTH_OFF_STATEBACKCOLOR = 0x3297;  // 12951, as on the buttons' off back color
        public const ushort EFECT_BUTTON_BOTH_ON_STATEBACKCOLOR = 0x3292;   // 12946, as on the buttons' on back color
    }
}
