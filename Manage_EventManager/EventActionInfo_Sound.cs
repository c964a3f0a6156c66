using System;

namespace Manage_EventManager
{
    /// <summary>
    /// Sound action: plays the sound file SoundFile (a .wav of the project's sounds); SoundRepeat
    /// is the repeat count (0 to 10).
    /// </summary>
    public class EventActionInfo_Sound : EventActionInfo
    {
        public override string ActionString { get { return "Sound"; } }

        public string SoundFile { get; set; }
        public int SoundRepeat { get; set; }

        public EventActionInfo_Sound()
        {
            SoundFile = "";
        }
    }
}
