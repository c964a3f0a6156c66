using System;

namespace Manage_EventManager
{
    /// <summary>
    /// Alarm action: raises an alarm with a text (per language; embedded tags in the stored form
    /// "&lt;@tagID&gt;") in the alarm list. AlarmTextColor and AlarmBackColor are palette indexes
    /// (0 to 127).
    /// </summary>
    public class EventActionInfo_Alarm : EventActionInfo
    {
        public override string ActionString { get { return "Alarm"; } }

        //言語ごとの文字列 (各言語の後に '\t')
        public string Text { get; set; }
        //ログに書く
        public bool Log { get; set; }
        //確認が要る
        public bool Confirmation { get; set; }
        //アラーム履歴に保存する
        public bool AlarmSave { get; set; }
        //アラームリストに表示する
        public bool AlarmDisplay { get; set; }
        public int AlarmTextColor { get; set; }
        public int AlarmBackColor { get; set; }
        public bool AlarmTextBlink { get; set; }
        public bool AlarmBackBlink { get; set; }

        public EventActionInfo_Alarm()
        {
            Text = EmptyLanguageText;
        }
    }
}
