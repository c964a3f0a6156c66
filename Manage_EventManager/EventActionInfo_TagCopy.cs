using System;

namespace Manage_EventManager
{
    /// <summary>
    /// Tag-copy action: copies the value of the tag SrcTagID to the tag DstTagID (both of one data
    /// type), swapping the bytes on the read and/or the write side.
    /// </summary>
    public class EventActionInfo_TagCopy : EventActionInfo
    {
        public override string ActionString { get { return "Tag Copy"; } }

        public short SrcTagID { get; set; }
        public short DstTagID { get; set; }
        public bool SrcByteSwap { get; set; }
        public bool DstByteSwap { get; set; }
    }
}
