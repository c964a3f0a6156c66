using System;

namespace Manage_EventManager
{
    /// <summary>
    /// Math action: writes the result of Formula to the numeric tag TagID. Formula is the stored
    /// form (tags as "&lt;@tagID&gt;") and FormulaDisplay the same formula with tag names
    /// ("&lt;#TagName&gt;"), see PPGLIB_Managed.UIMathTextBox; IsHexMode: the numbers in the
    /// formula are hexadecimal. ErrorFlagTagID and ErrorCodeTagID are the tags that report a failed
    /// calculation, a flag and an error code (0: no tag).
    /// </summary>
    public class EventActionInfo_Math : EventActionInfo
    {
        public override string ActionString { get { return "Math"; } }

        public short TagID { get; set; }
        public string Formula { get; set; }
        public string FormulaDisplay { get; set; }
        public bool IsHexMode { get; set; }
        public short ErrorFlagTagID { get; internal set; }
        public short ErrorCodeTagID { get; internal set; }

        public EventActionInfo_Math()
        {
            Formula = "";
            FormulaDisplay = "";
        }
    }
}
