using System;

namespace Manage_EventManager
{
    /// <summary>
    /// The condition of an event (EventInfo.ConditionInfo): when its actions run. Each kind of
    /// condition is a subclass.
    /// </summary>
    public abstract class EventConditionInfo
    {
        //イベント番号
        public int AlarmID { get; set; }
    }
}
