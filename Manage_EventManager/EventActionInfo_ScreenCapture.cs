/*
 * Holds the settings for a screen-capture event action: a screen index and a save file name that
 * may contain the "<Now()>" marker. The SaveFileName setter removes the marker and records its
 * presence in IsDateTime. GetSaveFileName_WithDateTime then puts the marker back.
 */
using System;
using PPGLIB_Managed;

namespace Manage_EventManager
{
    public class EventActionInfo_ScreenCapture : EventActionInfo
    {
        public static string TypeString { get { return "Screen Capture"; } }
        public override string ActionString { get { return TypeString; } }
        public int ScreenNumber = 0;
        public static string DateTimeDefine { get { return "<Now()>"; } }
        protected string _SaveFileName = "";
        public string SaveFileName 
        {
            get { return _SaveFileName; }
            set
            {
                string text = value;
                // Reset on every assignment, so a name without the marker clears a flag left by an
                // earlier name. Replace removes every occurrence of the marker.
                IsDateTime = false;
                if (text.IndexOf(DateTimeDefine) >= 0)
                {
                    IsDateTime = true;
                    text = text.Replace(DateTimeDefine, "");
                }
                _SaveFileName = text;
            }
        }
        public string GetSaveFileName_WithDateTime()
        {
            string s = SaveFileName;
            if (IsDateTime)
            {
                string d = ".jpg";
                // The comparison ignores case, and the appended extension is lowercase: with the
                // flag set, "shot.JPG" gives "shot<Now()>.jpg" and "shot" gives "shot<Now()>".
                if (SaveFileName.Length > 0 && 
                    string.Compare(PPGLIB_Managed.ManagedLibrary.StringRight(SaveFileName, d.Length), d, true) == 0)
                    s = SaveFileName.Substring(0, SaveFileName.Length - d.Length) + DateTimeDefine + d;
                else
                    s = s + DateTimeDefine; 
            }
            return s;
        }
        protected bool _IsDateTime = false;
        public bool IsDateTime
        {
            get { return _IsDateTime; }
            set { _IsDateTime = value; }
        }
	}
}
