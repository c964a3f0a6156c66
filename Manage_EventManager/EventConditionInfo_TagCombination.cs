using System;

namespace Manage_EventManager
{
    /// <summary>
    /// Tag-combination condition: two to four tag conditions (TagTriggerList A, B, C, D) combined
    /// as CombinationType says; the type also sets how many are used (ConditionNum):
    ///   1 A and B                 2 A or B
    ///   3 A and B and C           4 A or B or C             5 (A and B) or C     6 (A or B) and C
    ///   7 A and B and C and D     8 A or B or C or D        9 (A and B) or (C and D)
    ///  10 (A or B) and (C or D)  11 (A and B and C) or D
    /// </summary>
    public class EventConditionInfo_TagCombination : EventConditionInfo
    {
        private const int CONDITION_MAX = 4;

        private readonly EventConditionInfo_Tag[] _tagTriggerList = new EventConditionInfo_Tag[CONDITION_MAX];

        public int CombinationType { get; set; }

        public EventConditionInfo_TagCombination()
        {
            CombinationType = 1;
            for (int i = 0; i < _tagTriggerList.Length; i++)
                _tagTriggerList[i] = new EventConditionInfo_Tag();
        }

        //組み合わせるタグ条件の数 (組み合わせの種類で決まる、不明な種類は 0)
        public int ConditionNum
        {
            get
            {
                if (1 <= CombinationType && CombinationType <= 2)
                    return 2;
                if (3 <= CombinationType && CombinationType <= 6)
                    return 3;
                if (7 <= CombinationType && CombinationType <= 11)
                    return 4;
                return 0;
            }
        }

        //タグ条件 (CONDITION_MAX 個、使うのは先頭の ConditionNum 個)
        public EventConditionInfo_Tag[] TagTriggerList
        {
            get { return _tagTriggerList; }
        }
    }
}
