using System;

namespace Manage_EventManager
{
    /// <summary>
    /// A trend-graph object that saves a log file (EventManage.LoadLogObjectList), which a mail or
    /// FTP action can send.
    /// </summary>
    public class EventSendFile_ObjectFile
    {
        public int ScreenNumber { get; private set; }
        public string ObjectName { get; private set; }

        internal EventSendFile_ObjectFile(int screenNumber, string objectName)
        {
            ScreenNumber = screenNumber;
            ObjectName = objectName;
        }
    }

    /// <summary>
    /// A screen-capture action (EventManage.GetScreenCaptureActionList), whose image a mail or FTP
    /// action can send: the event, the action's number in it (from 1) and the captured screen (0:
    /// the current screen).
    /// </summary>
    public class EventSendFile_ScreenCapture
    {
        internal int AlarmID { get; private set; }
        internal int ActionNumber { get; private set; }
        internal int ScreenNumber { get; private set; }

        internal EventSendFile_ScreenCapture(int alarmID, int actionNumber, int screenNumber)
        {
            AlarmID = alarmID;
            ActionNumber = actionNumber;
            ScreenNumber = screenNumber;
        }
    }
}
