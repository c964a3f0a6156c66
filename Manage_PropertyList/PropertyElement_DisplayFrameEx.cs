/*
 * Keeps one integer display-frame setting for an object definition and shows it as a grid row with
 * a name and an icon from DisplayFrameExSelector. Setting Value also sets Text to the selector's
 * name. LoadElementValue reads the value from ObjDef, and SetGridRowProperty redraws the icon and
 * copies the value into the cell. Changes from the cell go to SaveElementValue, which writes to
 * ObjDef, notifies listeners and refreshes the row.
 */
using PPGLIB_Managed;
using System;
using System.Collections.Generic;

namespace Manage_PropertyList
{
    /// @brief	表示方法拡張
    public class PropertyElement_DisplayFrameEx : PropertyElement
    {
        protected int _Value;

        /// @brief	値
        public int Value
        {
            get
            {
                return _Value;
            }
            set
            {
                _Value = value;
                // The display text follows every value change, including the one in the
                // constructor.
                Text = DisplayFrameExSelector.GetName(value);
            }
        }

        protected void UpdateIcon()
        {
            // The icon is updated only when the object has a grid; otherwise the previous icon
            // stays.
            if (ObjDef != null && ObjDef.Grid != null)
            {
                Icon = ObjDef.Grid.OffsetIconHeight((System.Drawing.Bitmap)DisplayFrameExSelector.GetImage(Value));
            }
        }


        // Constructor
        /// @brief	コンストラクタ
        public PropertyElement_DisplayFrameEx()
        {
            Value = 0;
        }
        /// @brief	デストラクタ
        public override void Dispose()
        {
            base.Dispose();
        }

        /// @brief	Elementの値をロードする
        public override void LoadElementValue()
        {
            Value = GetValue(ObjDef);
            base.LoadElementValue();
        }
        /// @brief	オブジェクトから値を取得する
        /// @param	obj    オブジェクト定義
        /// @retval	値
        protected int GetValue(ObjDefine obj)
        {
            // Always reads property index 0, whatever Index is, and falls back to 0 rather than to
            // the current Value.
            if (DispID != 0 && obj != null)
            {
                return obj.GetProperty_Long(DispID, 0);
            }
            return 0;
        }

        /// @brief	値が等しいか
        /// @param	objA    オブジェクト定義A
        /// @param	objB    オブジェクト定義B
        /// @retval	値が等しいか
        public override bool IsEqualValue(ObjDefine objA, ObjDefine objB)
        {
            int val1 = GetValue(objA);
            int val2 = GetValue(objB);
            return (val1 == val2);
        }

        // TreeGrid
        protected override void SetGridRowProperty()
        {
            // The icon is set before the base refresh, and the cell value after it.
            UpdateIcon();
           base.SetGridRowProperty();
            if (ValueCell != null)
            {
                PropertyGridCell_DisplayFrameEx cell = ValueCell as PropertyGridCell_DisplayFrameEx;
                if (cell != null)
                {
                    cell.Value = Value;
                }
            }
        }

        protected override void CreateGridRow()
        {
            if (Row == null)
            {
                this.Row = new PropertyGridRow();
                PropertyGridCell_DisplayFrameEx cell = new PropertyGridCell_DisplayFrameEx();
                cell.IsIconTransparent = false;
                cell.Value = Value;
                cell.Text = Text;
                Row.ValueCell = cell;
                cell.OnGridValueChanged += new System.EventHandler(this.valueCell_OnValueChanged);
            }
        }

        /// <summary>
        /// There is no change check, so every notification from the cell saves.
        /// </summary>
        protected virtual void valueCell_OnValueChanged(object sender, EventArgs e)
        {
            PropertyGridCell_DisplayFrameEx cell = sender as PropertyGridCell_DisplayFrameEx;
            if (cell != null)
            {
                Value = cell.Value;
                SaveElementValue();
            }
        }

        /// @brief	オブジェクトに値を保存する
        public override void SaveElementValue()
        {
            // The value is written at index 0 only when an object and a DispID exist; notification
            // and row refresh always happen.
            if (ObjDef != null && DispID != 0)
            {
                ObjDef.SetProperty_Long(DispID, Value, 0);
            }
            NotifyElementValueChanged();
            UpdateRow(false);

            base.SaveElementValue();
        }

        /// @brief	オブジェクトからText用のValueを取得する
        /// @param	obj    オブジェクト定義
        /// @retval	Text用のValue
        protected override string GetValueTextFromObj(ObjDefine obj)
        {
            int val = GetValue(obj);
            return DisplayFrameExSelector.GetName(val);
        }

        /// @brief	値の比較を行う
        /// @param	element    比べる相手
        /// @retval	値が同じかどうか
        public override bool IsEqualValue(PropertyElement element)
        {
            PropertyElement_DisplayFrameEx checkParam = element as PropertyElement_DisplayFrameEx;
            return (checkParam != null && Value == checkParam.Value);
        }
        /// @brief	要素からプロパティを設定する
        /// @param	element    プロパティ要素
        /// @param	isSave    保存を行うのか
        public override void SetValueFromElement(PropertyElement element, bool isSave)
        {
            PropertyElement_DisplayFrameEx copyParam = element as PropertyElement_DisplayFrameEx;
            if (copyParam != null)
            {
                Value = copyParam.Value;
                if (isSave)
                {
                    SaveElementValue();
                }
            }
			// The base copy runs even when the element is of another type.
			base.SetValueFromElement(element, isSave);
        }

        /// @brief	比較文字列要素を設定する
        /// @param	result    入れる配列
        /// @param	defineNum    何番目に入れるか
        protected override void SetDefineStringList(List<string> result, int defineNum)
        {
            base.SetDefineStringList(result, defineNum);
            result[2] = "Display Frame";
        }
    }
}
