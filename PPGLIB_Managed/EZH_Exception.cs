using System;

namespace PPGLIB_Managed
{
    /// <summary>
    /// Thrown when an EZH_* call of the editor fails.
    /// </summary>
    public class EZH_Exception : Exception
    {
    }
}
