using System;
using System.Collections.Generic;

namespace Manage_EventManager
{
    /// <summary>
    /// One event of the Event Manager: its number AlarmID (1 to 999), its name, its condition and
    /// its actions (1 to 16, run in their order; GetActionInfo(i) is action number i + 1).
    /// </summary>
    public class EventInfo
    {
        //1つのイベントのアクションの数 (最大)
        private const int ACTION_MAX = 16;

        private List<EventActionInfo> _actionList = new List<EventActionInfo>();

        public int AlarmID { get; set; }
        public string EventName { get; set; }
        public EventConditionInfo ConditionInfo { get; set; }

        /// <summary>
        /// The kind of condition (SetEventType): 0 tag, 1 date/time, 2 screen, 3 tag combination,
        /// -1 none.
        /// </summary>
        internal int EventType { get; set; }

        public EventInfo()
        {
            EventName = "";
            EventType = -1;
        }

        public int ActionCount
        {
            get { return _actionList.Count; }
        }

        public void AddAction(EventActionInfo actionInfo)
        {
            _actionList.Add(actionInfo);
        }

        //i 番目 (0から) のアクション、無ければ null
        public EventActionInfo GetActionInfo(int i)
        {
            return (0 <= i && i < _actionList.Count) ? _actionList[i] : null;
        }

        //アラームのアクションがある (無効のものも数える)
        public bool IsUseAction_Alarm_withDisable
        {
            get { return _actionList.Exists(action => action is EventActionInfo_Alarm); }
        }

        //アクションの数が 1 から ACTION_MAX まで
        public bool IsValidAction
        {
            get { return 1 <= _actionList.Count && _actionList.Count <= ACTION_MAX && !_actionList.Contains(null); }
        }

        //条件の種類を ConditionInfo に合わせる
        public void SetEventType()
        {
            if (ConditionInfo is EventConditionInfo_Tag)
                EventType = 0;
            else if (ConditionInfo is EventConditionInfo_Time)
                EventType = 1;
            else if (ConditionInfo is EventConditionInfo_Screen)
                EventType = 2;
            else if (ConditionInfo is EventConditionInfo_TagCombination)
                EventType = 3;
            else
                EventType = -1;
        }
    }
}
