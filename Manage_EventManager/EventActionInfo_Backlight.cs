using System;

namespace Manage_EventManager
{
    /// <summary>
    /// Backlight action: turns the panel's backlight on (true) or off (false).
    /// </summary>
    public class EventActionInfo_Backlight : EventActionInfo
    {
        public override string ActionString { get { return "Backlight"; } }

        public bool Backlight { get; set; }
    }
}
