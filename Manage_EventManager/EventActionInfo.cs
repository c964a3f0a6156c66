using System;

namespace Manage_EventManager
{
    /// <summary>
    /// One action of an event (EventInfo): what runs when the event's condition is met. Each kind
    /// of action is a subclass; ActionString is its name as the Event Manager shows it. Texts that
    /// have one version per project language (alarm, mail and message box texts) are held as one
    /// string: the nine language texts in language order, each followed by '\t'.
    /// </summary>
    public abstract class EventActionInfo
    {
        //有効 (無効のアクションは実行されない)
        public bool ActionEnable { get; set; }
        //イベント番号
        public int AlarmID { get; set; }

        public abstract string ActionString { get; }

        protected EventActionInfo()
        {
            ActionEnable = true;
        }

        //9言語とも空の文字列
        internal static string EmptyLanguageText
        {
            get { return new string('\t', EventManage.LANGUAGE_COUNT); }
        }
    }
}
