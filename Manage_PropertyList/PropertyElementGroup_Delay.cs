/*
 * Defines a delay setting as an Enable switch under RootElement, with a combo of delay values
 * nested under it. The group also exposes the switch's enable state and the switch value for each
 * object. Define must run before SetGroupEnable or GetDelayEnable, because both use delayElement
 * directly. SetDelayDefine is public and static, so it fills whatever combo it is given, not only
 * this group's.
 */
namespace Manage_PropertyList
{
    /// <summary>
    /// 遅延に関する属性群を扱うクラスのクラスです。
    /// </summary>
    public class PropertyElementGroup_Delay : PropertyElementGroup
    {

        /// <summary>
        /// 遅延有効／無効の項目を保持します。各オブジェクト毎処理を変えているため、こちらを一応定義しておきます
        /// アクセス制限を変更しておきます。
        /// </summary>
        public PropertyElement_Bool delayElement;

        /// <summary>
        /// 遅延値の項目を保持します。
        /// </summary>
        protected PropertyElement_IntCombo delayValueElement;


        /// <summary>
        /// クラスのインスタンスを初期化します。
        /// </summary>
        public PropertyElementGroup_Delay()
        {
        }



        /// <summary>
        /// グループ全体の有効設定を行います。
        /// </summary>
        /// <param name="value"></param>
        public void SetGroupEnable(bool value)
        {
            // Sets the tree enable flag on the switch and then refreshes its row.
            delayElement.IsEnable_Tree = value;
            delayElement.UpdateRow(true);
        }


        /// <summary>
        /// 遅延が有効であるかどうかを取得します。
        /// </summary>
        /// <param name="obj">オブジェクト</param>
        /// <returns>遅延が有効であればtrueを返します。</returns>
        public bool GetDelayEnable(ObjDefine obj)
        {
            // Reads the switch value stored for the given object, so the result can differ between
            // selected objects.
            return delayElement.GetValue(obj);
        }


        /// <summary>
        /// プロパティ項目をまとめて定義する処理です。
        /// </summary>
        /// <param name="dispID_Enable">遅延有効に対応するDispID</param>
        /// <param name="name_Enable">遅延有効に対応する名称</param>
        /// <param name="dispID_Value">遅延数値に対応するDispID</param>
        public void Define(ushort dispID_Enable, string name_Enable, ushort dispID_Value)
        {

            delayElement = new PropertyElement_Bool();
            delayElement.Text = "Enable";
            AddDefine(RootElement, delayElement, name_Enable, dispID_Enable, 0, true);

            delayValueElement = new PropertyElement_IntCombo();

            // The value choices are filled in before the combo is registered under the switch.
            SetDelayDefine(delayValueElement);

            AddDefine(delayElement, delayValueElement, "Value", dispID_Value, 0, true);
        }


        /// <summary>
        /// 遅延値の設定内容を設定します。
        /// </summary>
        /// <param name="delayValueElement"></param>
        public static void SetDelayDefine(PropertyElement_IntCombo delayValueElement)
        {
            if (delayValueElement != null)
            {
                int i = 0;
                // Steps of 0.5 add exactly in binary floating point, so the loop yields exactly 20
                // items. Value 0 is "0.5 Sec", value 1 is "1.0 Sec" and value 19 is "10.0 Sec"; a
                // stored value v means (v + 1) × 0.5 seconds.
                for (double index = 0.5; index <= 10.0; index += 0.5)
                {
                    // ToString("0.0") follows the current culture, so the decimal separator in the
                    // label depends on the locale.
                    delayValueElement.AddItemDefine(i, index.ToString("0.0") + " Sec", null);
                    i++;
                }
            }
        }
    }
}
