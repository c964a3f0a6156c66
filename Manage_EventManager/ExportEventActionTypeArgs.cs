/*
 * Holds eleven flags, one for each action kind, set once by the constructor; the private setters
 * keep the selection fixed after construction.
 */
using System;

namespace Manage_EventManager
{
    /// <summary>
    /// The kinds of action that an event export or import takes (true) or leaves out (false).
    /// </summary>
    public class ExportEventActionTypeArgs
    {
        public bool Action_Alarm { get; private set; }
        public bool Action_Tag { get; private set; }
        /// <summary>
        /// Independent of Action_Tag: each flag covers only its own kind, so setting one does not
        /// imply the other.
        /// </summary>
        public bool Action_TagCopy { get; private set; }
        public bool Action_Sound { get; private set; }
        public bool Action_ScreenCapture { get; private set; }
        public bool Action_Mail { get; private set; }
        public bool Action_FTP { get; private set; }
        public bool Action_Backlight { get; private set; }
        public bool Action_ScreenChange { get; private set; }
        public bool Action_MessageBox { get; private set; }
        public bool Action_Math { get; private set; }

        /// <summary>
        /// Arguments map by position to the properties in the same order, from alarm to math; since
        /// all are bool, the compiler cannot catch two swapped arguments.
        /// </summary>
        public ExportEventActionTypeArgs(bool alarm, bool tag, bool tagCopy, bool sound, bool screenCapture, bool mail
            , bool ftp, bool backlight, bool screenChange, bool messageBox, bool math)
        {
            Action_Alarm = alarm;
            Action_Tag = tag;
            Action_TagCopy = tagCopy;
            Action_Sound = sound;
            Action_ScreenCapture = screenCapture;
            Action_Mail = mail;
            Action_FTP = ftp;
            Action_Backlight = backlight;
            Action_ScreenChange = screenChange;
            Action_MessageBox = messageBox;
            Action_Math = math;
        }
    }
}
