/*
 * Edits an integer property of an ObjDefine object through a combo box whose items are parallel
 * lists of values, texts and optional icons. Setting Value looks up the first matching entry in
 * ValueList to set CurrentIndex, the cell's selection and the icon. Values are read and written as
 * doubles when the property's dispatch ID matches the float constant, otherwise as longs; with
 * IsUseSearchDispID set, values come from the matching element found on each object. A grid
 * selection flows back through valueCell_OnValueChanged to SaveElementValue, which writes the
 * object and notifies listeners. IsSameDefine treats two elements as different when their item
 * lists differ, unless IsEqualCheck_ComboItem is off.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;

using PPGLIB_Managed;

namespace Manage_PropertyList
{
    /// <summary>
    /// プロパティ設定用クラス_コンボボックス用
    /// </summary>
    public class PropertyElement_IntCombo : PropertyElement
    {
        protected int _Value;
        public int Value
        {
            get
            {
                return _Value;
            }
            set
            {
                _Value = value;

                // Example: with ValueList {0, 5, 9} and value 5 the index becomes 1; a value not
                // in the list leaves -1, and duplicates resolve to the first match.
                int index = -1;
                if (null != ValueList)
                {
                    for (int i = 0; i < ValueList.Count; i++)
                    {
                        if (ValueList[i] == _Value)
                        {
                            index = i;
                            break;
                        }
                    }
                }
                CurrentIndex = index;

                PropertyGridCell_Combo valueCell = ValueCell as PropertyGridCell_Combo;
                if (null != valueCell)
                {
                    valueCell.CurrentIndex = CurrentIndex;
                }

                // 画像リストがある場合、取得インデックスの画像で属性を更新
                if (null != IconList && 0 <= CurrentIndex && CurrentIndex < IconList.Count)
                {
                    Icon = IconList[CurrentIndex];
                }
            }
        }
        /// <summary>
        /// 現在の値に該当するリストのインデックス
        /// </summary>
        public Int32 CurrentIndex { get; set; }

        /// <summary>
        /// ComboBoxの設定
        /// </summary>
        public List<int> ValueList = new List<int>();
        /// <summary>
        /// TextList and IconList run parallel to ValueList: AddItemDefine appends to all three, and
        /// the row-building loops index them by ValueList.Count, so they must stay the same length.
        /// </summary>
        public List<string> TextList = new List<string>();
        public List<Bitmap> IconList = new List<Bitmap>();

        /// <summary>
        /// On by default, so IsSameDefine compares the item lists unless it is turned off.
        /// </summary>
        protected bool _IsEqualCheck_ComboItem = true;


        public PropertyElement_IntCombo()
        {
            CurrentIndex = -1;
        }

        /// <summary>
        /// 解放
        /// </summary>
        public override void Dispose()
        {
            if (null != ValueCell)
            {
                // A new delegate for the same method and instance removes the handler added in
                // CreateGridRow, since delegates compare equal by target and method.
                ValueCell.OnGridValueChanged -= new EventHandler(valueCell_OnValueChanged);
            }

            base.Dispose();
        }

        /// <summary>
        /// コンボボックスのデータ項目を追加
        /// </summary>
        /// <param name="value"></param>
        /// <param name="text"></param>
        public void AddItemDefine(int value, string text, Bitmap icon = null)
        {
            // Items added after the row exists reach the cell only through UpdateItemDefineToRow.
            ValueList.Add(value);
            TextList.Add(text);
            IconList.Add(icon);
        }
        /// <summary>
        /// コンボボックスのデータ項目を削除
        /// </summary>
        public void ClearItemDefine()
        {
            // Clearing the items does not reset Value or CurrentIndex.
            ValueList.Clear();
            TextList.Clear();
            IconList.Clear();

            PropertyGridCell_Combo combo = ValueCell as PropertyGridCell_Combo;
            if (null != combo)
            {
                combo.ClearDefine();
            }
        }

        /// <summary>
        /// コンボボックスのデータ項目を自分自身の値から反映する
        /// </summary>
        public void UpdateItemDefineToRow()
        {
            // Appends every item to whatever the cell already holds, so after ClearItemDefine the
            // cell ends up with exactly the current lists.
            PropertyGridCell_Combo valueCell = ValueCell as PropertyGridCell_Combo;
            if (null != valueCell)
            {
                for (int i = 0; i < ValueList.Count; i++)
                {
                    valueCell.AddItem(TextList[i], ValueList[i], IconList[i]);
                }
                valueCell.CurrentIndex = CurrentIndex;
            }
        }

        protected override void CreateGridRow()
        {
            // The row is built once, filled with all items in list order, with the current
            // selection and a change handler that Dispose later removes.
            if (null == Row)
            {
                Row = new PropertyGridRow();
                PropertyGridCell_Combo valueCell = new PropertyGridCell_Combo();

                for (int i = 0; i < ValueList.Count; i++)
                {
                    valueCell.AddItem(TextList[i], ValueList[i], IconList[i]);
                }
                valueCell.CurrentIndex = CurrentIndex;

                valueCell.OnGridValueChanged += new EventHandler(valueCell_OnValueChanged);

                Row.ValueCell = valueCell;
            }
        }
        protected override void SetGridRowProperty()
        {
            base.SetGridRowProperty();
            PropertyGridCell_Combo valueCell = ValueCell as PropertyGridCell_Combo;
            if (null != valueCell)
            {
                valueCell.CurrentIndex = CurrentIndex;
            }
        }

        public override void LoadElementValue()
        {
            // With DispID zero nothing is read and Value keeps whatever was set earlier.
            if (0 != DispID)
            {
                Value = GetValue(ObjDef);
            }

            base.LoadElementValue();
        }

        public virtual int GetValue(ObjDefine obj)
        {
            // プロパティ取得の為C#の書式に変換
            if (0 != DispID && null != obj)
            {
                // Float-typed properties are read as a double; Convert.ToInt32 rounds to the
                // nearest integer with ties to even, so 3.6 gives 4 and 2.5 gives 2.
                if (ConstValue.GetDispatchID(DispID) == 20480) // DISPID_PLDEF_FLOAT
                {
                    Double drValue = obj.GetProperty_Double(DispID, Index);
                    if (Int32.MinValue <= drValue && drValue <= Int32.MaxValue)
                    {
                        return Convert.ToInt32(drValue);
                    }
                    else if (0 <= drValue && drValue <= UInt32.MaxValue)
                    {
                        // Example: 3000000000 lies above Int32.MaxValue but within UInt32, so it
                        // is rounded as unsigned and reinterpreted, giving -1294967296.
                        return unchecked((int)Convert.ToUInt32(drValue));
                    }
                    return -1;
                }
                else
                {
                    return obj.GetProperty_Long(DispID, Index);
                }
            }
            else
            {
                // Without an object or DispID, the current Value is returned.
                return Value;
            }
        }

        /// <summary>
        /// Collects one value per object from GetObjDefineList; with IsUseSearchDispID an object
        /// whose search finds no IntCombo element is skipped, so the result can be shorter than the
        /// object list.
        /// </summary>
        public List<int> GetValueAll(ObjDefine obj)
        {
            List<Int32> valueList = new List<Int32>();

            List<ObjDefine> defineList = obj.GetObjDefineList();
            foreach (ObjDefine define in defineList)
            {
                // 属性検索
                if (IsUseSearchDispID)
                {
                    PropertyElement_IntCombo element = define.SearchPropertyElement(this) as PropertyElement_IntCombo;
                    if (null != element)
                    {
                        valueList.Add(element.GetValue(define));
                    }
                }
                else
                {
                    valueList.Add(GetValue(define));
                }
            }
            return valueList;
        }

        public List<int> GetValueAll()
        {
            return GetValueAll(ObjDef);
        }

        /// <summary>
        /// 値に差異があるか比較
        /// </summary>
        /// <param name="objA"></param>
        /// <param name="objB"></param>
        /// <returns></returns>
        public override bool IsEqualValue(ObjDefine objA, ObjDefine objB)
        {
            // 属性検索
            // IntCombo のみ
            if (IsUseSearchDispID)
            {
                // Both objects must yield a matching element; if either search fails the values
                // count as different.
                PropertyElement_IntCombo elementA = objA.SearchPropertyElement(this) as PropertyElement_IntCombo;
                PropertyElement_IntCombo elementB = objB.SearchPropertyElement(this) as PropertyElement_IntCombo;
                if (null != elementA && null != elementB)
                {
                    int valueA = elementA.GetValue(objA);
                    int valueB = elementB.GetValue(objB);
                    return (valueA == valueB);
                }
                return false;
            }
            else
            {
                int valueA = GetValue(objA);
                int valueB = GetValue(objB);
                return (valueA == valueB);
            }
        }


        /// <summary>
        /// グリッドセルの値が変更した時に実行する処理
        /// </summary>
        protected virtual void valueCell_OnValueChanged(object sender, EventArgs e)
        {
            // Reads Row.ValueCell rather than sender; the Value setter already derives
            // CurrentIndex from the list, and it is then overwritten with the cell's own index.
            PropertyGridCell_Combo valueCell = Row.ValueCell as PropertyGridCell_Combo;
            if (null != valueCell)
            {
                Value = (int)valueCell.CurrentValue;
                CurrentIndex = valueCell.CurrentIndex;
                SaveElementValue();
            }
        }

        /// <summary>
        /// 値の変更のプロパティ設定
        /// </summary>
        public override void SaveElementValue()
        {
            // プロパティ取得の為C#の書式に変換
            if (0 != DispID && null != ObjDef)
            {
                // With IsUseSearchDispID the object decides how to store the value through
                // SetProperty_Numeric; otherwise the float or long choice mirrors GetValue.
                if (IsUseSearchDispID)
                {
                    ObjDef.SetProperty_Numeric(this, Value, Index);
                }
                else
                {
                    if (ConstValue.GetDispatchID(DispID) == 20480) // DISPID_PLDEF_FLOAT
                    {
                        ObjDef.SetProperty_Double(DispID, Convert.ToDouble(Value), Index, true);
                    }
                    else
                    {
                        ObjDef.SetProperty_Long(DispID, Value, Index, true);
                    }
                }
            }

            // Listeners are notified and the row refreshed even when nothing was written.
            NotifyElementValueChanged(null);
            UpdateRow();
            base.SaveElementValue();
        }

        protected override string GetValueTextFromObj(ObjDefine obj)
        {
            // The text is the entry for the first ValueList match of the object's value, or empty
            // when none matches.
            int value = GetValue(obj);
            int index = -1;

            if (null != ValueList)
            {
                for (int i = 0; i < ValueList.Count; i++)
                {
                    if (ValueList[i] == value)
                    {
                        index = i;
                        break;
                    }
                }
            }

            if (0 > index || index >= ValueList.Count)
            {
                return "";
            }
            return TextList[index];
        }


        /// <summary>
        /// 値に差異があるか比較
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        public override bool IsEqualValue(PropertyElement element)
        {
            PropertyElement_IntCombo src = element as PropertyElement_IntCombo;
            // Compares only the integer values, not the item lists.
            return (null != src && Value == src.Value);
        }

        /// <summary>
        /// 指定エレメントから内容を設定する
        /// </summary>
        /// <param name="element"></param>
        public override void SetValueFromElement(PropertyElement element, bool isSave)
        {
            PropertyElement_IntCombo src = element as PropertyElement_IntCombo;
            if (null != src)
            {
                Value = src.Value;

                if (isSave)
                {
                    SaveElementValue();
                }
            }
            base.SetValueFromElement(element, isSave);
        }

        /// <summary>
        /// ComboBoxの項目の比較を行うか
        /// </summary>
        public bool IsEqualCheck_ComboItem
        {
            get
            {
                return _IsEqualCheck_ComboItem;
            }
            set
            {
                // ComboBoxの項目の比較を行うか
                _IsEqualCheck_ComboItem = value;
            }
        }

        public override bool IsSameDefine(PropertyElement target)
        {
            // With the item check on, both lists must match in count and in order, value by value
            // and text by text (case-sensitive); when they match or the check is skipped, base
            // decides the final answer.
            PropertyElement_IntCombo target_combo = target as PropertyElement_IntCombo;
            if (null != target_combo && IsEqualCheck_ComboItem)
            {
                if (null != ValueList && null != target_combo.ValueList && null != TextList && null != target_combo.TextList)
                {
                    if (ValueList.Count != target_combo.ValueList.Count || TextList.Count != target_combo.TextList.Count)
                    {
                        return false;
                    }

                    for (int i = 0; i < ValueList.Count; i++)
                    {
                        if (ValueList[i] != target_combo.ValueList[i] || 0 != String.Compare(TextList[i], target_combo.TextList[i]))
                        {
                            return false;
                        }
                    }
                }
            }
            return base.IsSameDefine(target);
        }

        protected override void SetDefineStringList(List<string> result, int defineNum)
        {
            base.SetDefineStringList(result, defineNum);
            // Position 2 of the define string list is replaced with this element's type label.
            result[2] = "Combobox";
        }
    }
}
