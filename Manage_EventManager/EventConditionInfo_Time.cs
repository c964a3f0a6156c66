using System;
using System.Collections.Generic;

namespace Manage_EventManager
{
    /// <summary>
    /// Date/time condition: met on the days of Week (bits: SUN 1, MON 2, TUE 4, WED 8, THU 16,
    /// FRI 32, SAT 64) every EveryHour hours and EveryMin minutes, from StartTime to EndTime
    /// ("H:mm", e.g. "7:05"), or all day when AllDayEvent.
    /// </summary>
    public class EventConditionInfo_Time : EventConditionInfo
    {
        private static readonly string[] WeekNames = { "SUN", "MON", "TUE", "WED", "THU", "FRI", "SAT" };

        public int Week { get; set; }
        public string StartTime { get; set; }
        public string EndTime { get; set; }
        public bool AllDayEvent { get; set; }
        public int EveryHour { get; set; }
        public int EveryMin { get; set; }

        public EventConditionInfo_Time()
        {
            StartTime = "";
            EndTime = "";
        }

        //曜日の文字列 (例: "MON, WED")
        public string GetWeekString()
        {
            List<string> days = new List<string>();
            for (int i = 0; i < WeekNames.Length; i++)
            {
                if ((Week & (1 << i)) != 0)
                    days.Add(WeekNames[i]);
            }
            return string.Join(", ", days.ToArray());
        }
    }
}
