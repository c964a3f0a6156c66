using System;

namespace Manage_EventManager
{
    /// <summary>
    /// Tag action: writes to the tag TagID. A discrete tag gets WriteState; any other tag gets
    /// WriteValue, a text read in the format DataType (DataType enum, as int). ByteSwap swaps the
    /// bytes of the written value.
    /// </summary>
    public class EventActionInfo_Tag : EventActionInfo
    {
        public override string ActionString { get { return "Tag"; } }

        public short TagID { get; set; }
        public bool WriteState { get; set; }
        public string WriteValue { get; set; }
        public int DataType { get; set; }
        public bool ByteSwap { get; set; }

        public EventActionInfo_Tag()
        {
            WriteValue = "";
        }
    }
}
