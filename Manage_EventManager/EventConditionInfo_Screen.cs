using System;

namespace Manage_EventManager
{
    /// <summary>
    /// Screen condition: met when the user screen ScreenNumber is opened (WhenScreenIs 0) or
    /// closed (WhenScreenIs 1).
    /// </summary>
    public class EventConditionInfo_Screen : EventConditionInfo
    {
        public int ScreenNumber { get; set; }
        public int WhenScreenIs { get; set; }
    }
}
