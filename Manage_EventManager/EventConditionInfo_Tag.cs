using System;

namespace Manage_EventManager
{
    /// <summary>
    /// Tag condition: met when the tag TagID turns to AlarmState (a discrete tag), or when the
    /// comparison ExprString (an EventCompareType number as text, "0" to "7") of its value with
    /// LimitMin (and LimitMax for Outside and Range) becomes true (any other tag).
    /// </summary>
    public class EventConditionInfo_Tag : EventConditionInfo
    {
        public short TagID { get; set; }
        public bool AlarmState { get; set; }
        public string ExprString { get; set; }
        public double LimitMin { get; set; }
        public double LimitMax { get; set; }

        public EventConditionInfo_Tag()
        {
            ExprString = ((int)EventCompareType.OutSide).ToString();
        }
    }
}
