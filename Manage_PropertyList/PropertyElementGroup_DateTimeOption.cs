/*
 * Builds a date and time option as a property tree: a named group node under RootElement holds a
 * Use Date switch and a Use Time switch, and each switch has its format combo nested under it.
 * GroupName and the four DispID properties must be set before Define runs, because Define reads
 * them when it registers the items. The element fields stay null until Define has been called.
 * SetDateItem and SetTimeItem fill the two combos with fixed lists of format codes.
 */
namespace Manage_PropertyList
{
    /// <summary>
    /// 日付・時刻の属性群を取り扱うクラスのクラスです。
    /// </summary>
    public class PropertyElementGroup_DateTimeOption : PropertyElementGroup
    {


        /// <summary>
        /// ルートの項目を保持します。
        /// </summary>
        protected PropertyElement groupRootElement;

        /// <summary>
        /// 日付有効のオプションの項目を保持します。
        /// </summary>
        protected PropertyElement_Bool useDateElement;

        /// <summary>
        /// 日付形式を保持します。
        /// </summary>
        protected PropertyElement_IntCombo dateElement;

        /// <summary>
        /// 時刻有効のオプションの項目を保持します。
        /// </summary>
        protected PropertyElement_Bool useTimeElement;

        /// <summary>
        /// 時刻形式を保持します。
        /// </summary>
        protected PropertyElement_IntCombo timeElement;


        /// <summary>
        /// クラスのインスタンスを初期化します。
        /// </summary>
        public PropertyElementGroup_DateTimeOption()
        {
        }


        /// <summary>
        /// グループ名を取得・設定します。
        /// </summary>
        public string GroupName { get; set; }

        /// <summary>
        /// 日付形式有効に対応するDispIDを取得・設定します。
        /// </summary>
        public ushort DispID_UseDate { get; set; }
        
        /// <summary>
        /// 日付形式に対応するDispIDを取得・設定します。
        /// </summary>
        public ushort DispID_Date { get; set; }

        /// <summary>
        /// 時刻形式有効に対応するDispIDを取得・設定します。
        /// </summary>
        public ushort DispID_UseTime { get; set; }

        /// <summary>
        /// 時刻形式に対応するDispIDを取得・設定します。
        /// </summary>
        public ushort DispID_Time { get; set; }


        /// <summary>
        /// データ設定を行います。
        /// </summary>
        public void Define()
        {
            // The group node is registered with DispID 0 and serves only as the parent of the two
            // switches.
            groupRootElement = new PropertyElement();
            AddDefine(RootElement, groupRootElement, GroupName, 0, 0, true);

            useDateElement = new PropertyElement_Bool();
            useDateElement.Text = "Enable";
            AddDefine(groupRootElement, useDateElement, "Use Date", DispID_UseDate, 0, true);

            dateElement = new PropertyElement_IntCombo();
            // The choices are filled in before AddDefine registers the combo, so the item list
            // already exists when the element joins the tree.
            SetDateItem(ref dateElement);
            // Date is parented to the Use Date switch, not to the group node, so the format sits
            // under its enable flag.
            AddDefine(useDateElement, dateElement, "Date", DispID_Date, 0, true);


            useTimeElement = new PropertyElement_Bool();
            useTimeElement.Text = "Enable";
            AddDefine(groupRootElement, useTimeElement, "Use Time", DispID_UseTime, 0, true);

            timeElement = new PropertyElement_IntCombo();
            // Time follows the same pattern: its choices are filled first, and the combo is then
            // nested under the Use Time switch.
            SetTimeItem(ref timeElement);
            AddDefine(useTimeElement, timeElement, "Time", DispID_Time, 0, true);
        }




        /// <summary>
        /// 日付形式のプロパティ項目に対し、選択肢文字列の設定を行います。
        /// </summary>
        /// <param name="target">日付形式の項目</param>
        protected void SetDateItem(ref PropertyElement_IntCombo target)
        {
            // A null target adds nothing. Otherwise the stored values 0 to 10 each map to one
            // format string, so changing a pairing changes how an existing stored value is shown.
            if (target != null)
            {
                target.AddItemDefine(0, "dd-mmm-yy", null);
                target.AddItemDefine(1, "yyyy-mm-dd", null);
                target.AddItemDefine(2, "yy-mm-dd", null);
                target.AddItemDefine(3, "mm-dd-yy", null);
                target.AddItemDefine(4, "dd-mm-yy", null);
                target.AddItemDefine(5, "mm-dd", null);
                target.AddItemDefine(6, "yyyy/mm/dd", null);
                target.AddItemDefine(7, "yy/mm/dd", null);
                target.AddItemDefine(8, "mm/dd/yy", null);
                target.AddItemDefine(9, "dd/mm/yy", null);
                target.AddItemDefine(10, "mm/dd", null);
            }
        }


        /// <summary>
        /// 時刻形式のプロパティ項目に対し、選択肢文字列の設定を行います。
        /// </summary>
        /// <param name="target">時刻形式の項目</param>
        protected void SetTimeItem(ref PropertyElement_IntCombo target)
        {
            // Values 0 to 3 choose a 24-hour or 12-hour clock, with or without seconds. A null
            // target is ignored.
            if (target != null)
            {
                target.AddItemDefine(0, "24H:MM:SS", null);
                target.AddItemDefine(1, "24H:MM", null);
                target.AddItemDefine(2, "12H:MM:SS", null);
                target.AddItemDefine(3, "12H:MM", null);
            }
        }



    }
}
