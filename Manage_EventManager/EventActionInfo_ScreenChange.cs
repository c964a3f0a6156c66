using System;

namespace Manage_EventManager
{
    /// <summary>
    /// Screen-change action: shows the user screen ScreenChange (1 to 999), or one of the targets
    /// of EventScreenChangeUDAction (negative numbers).
    /// </summary>
    public class EventActionInfo_ScreenChange : EventActionInfo
    {
        public override string ActionString { get { return "Screen Change"; } }

        public int ScreenChange { get; set; }
    }
}
