/*
 * Edits a decimal property through a numeric text cell, keeping a cached Value alongside the bound
 * object's property. Values flow from the object into Value on load, from Value into the cell when
 * the row is created or refreshed, and from the cell back into Value and the object when the user
 * edits. RangeDataType and FormatMode are pushed to the cell whenever it exists, and switching
 * FormatMode away from float truncates and saves the stored value. VerifyElement adds a range
 * check on top of the base checks, reporting failures with a configurable error number.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;
using PPGLIB_Managed;
using PPGLIB_CLI;

namespace Manage_PropertyList
{
    public class PropertyElement_Numeric : PropertyElement
    {
        // 数値範囲.
        protected TagDataType _RangeDataType = TagDataType.Real;

        // 小数タイプの有無.
        protected PropertyGridCell_NumText.FormatStyle _FormatMode;
        /// <summary>
        /// Error number handed to the error message box when a value fails the range check; 255
        /// unless set.
        /// </summary>
        protected short _errorNumber_OutRange = 255;

        /// <summary>
        /// 数値データ範囲と一致するように適切なデータタイプに変更する
        /// </summary>
        public void SetFormatModeFromRangeDataType()
        {
            // Only UInt32 ranges get the decimal format; every other range type, Real included,
            // uses the float format.
            FormatMode = ( RangeDataType == TagDataType.UInt32 ) ?
                PropertyGridCell_NumText.FormatStyle.Format_Decimal : PropertyGridCell_NumText.FormatStyle.Format_Float;
        }

        public TagDataType RangeDataType
        {
            get
            {
                return _RangeDataType;
            }
            set
            {
                _RangeDataType = value;

                // The cast yields null until a numeric cell exists; only the field is kept then,
                // and CreateGridRow copies it into the cell later.
                PropertyGridCell_NumText cell = ValueCell as PropertyGridCell_NumText;
                if (cell != null)
                {
                    cell.RangeDataType = value;
                }
            }
        }
        public PropertyGridCell_NumText.FormatStyle FormatMode
        {
            get 
            { 
                return _FormatMode;
            }
            set 
            {
                // 値整数化の有無.
                bool isChangeIntValue = false;
                // 小数から整数への切り替えの場合.
                if ( ( _FormatMode == PropertyGridCell_NumText.FormatStyle.Format_Float ) &&
                     ( value != PropertyGridCell_NumText.FormatStyle.Format_Float ) )
                {
                    isChangeIntValue = true;
                }

                _FormatMode = value;

                // Example: switching from float to decimal with Value 2.7 floors it to 2, pushes 2
                // into the cell and saves it to the object; Math.Floor rounds toward negative
                // infinity, so -2.3 becomes -3. Switching between non-float formats or into float
                // leaves Value untouched.
                if (isChangeIntValue)
                {
                    // 小数値に戻ったときに小数位が発生しないように切り捨てる
                    Value = Math.Floor(Value);
                }

                PropertyGridCell_NumText cell = ValueCell as PropertyGridCell_NumText;
                if (cell != null)
                {
                    cell.FormatMode = value;
                    if (isChangeIntValue)
                    {
                        cell.Value = Value;
                    }
                }

                if (isChangeIntValue)
                {
                    // 修正した値を保存.
                    SaveElementValue();
                }
            }
        }

        public Decimal Value { get; set; }

        public decimal IndeterminateMax
        {
            get 
            {
                // Spread of values across the current selection: values 3, 7 and 5 give 7 here and
                // 3 from IndeterminateMin.
                List<decimal> selectedValue = GetAllSelectedValue();
                if ( selectedValue.Count > 0 )
                    return selectedValue.Max();
                return Value;
            }
        }

        public decimal IndeterminateMin
        {
            get 
            {
                List<decimal> selectedValue = GetAllSelectedValue();
                if ( selectedValue.Count > 0 )
                    return selectedValue.Min();
                return Value;
            }
        }

        protected List<decimal> GetAllSelectedValue()
        {
            List<decimal> result = new List<decimal>();
            // The primary object's value comes first even when ObjDef is null, in which case
            // GetValue returns the cached Value.
            result.Add( GetValue(ObjDef) );

            if ( ( ObjDef != null ) && ( ObjDef.MultiSelectObjects != null ) )
            {
                foreach (ObjDefine obj in ObjDef.MultiSelectObjects)
                {
                    result.Add( GetValue( obj ) );
                }
            }

            return result;
        }

        public PropertyElement_Numeric()
        {
            Value = 0;
            RangeDataType = TagDataType.Real;
            FormatMode = PropertyGridCell_NumText.FormatStyle.Format_Decimal;
        }

        public override void Dispose()
        {
            base.Dispose();
        }

		public override void LoadElementValue()
		{
            // The object's value is cached before the base load runs.
            Value = GetValue(ObjDef);
			base.LoadElementValue();
		}

        protected virtual Decimal GetValue(ObjDefine obj)
        {
            // DispID 0 or a null object means there is no bound property, so the cached Value is
            // returned.
            if ((DispID != 0) && ( obj != null ))
            {
                return obj.GetProperty_Numeric(DispID, Index);
            }
            return Value;
        }

        public override bool IsEqualValue(ObjDefine objA, ObjDefine objB)
        {
            Decimal valueA = GetValue(objA);
            Decimal valueB = GetValue(objB);
            return (valueA == valueB);
        }

        protected override void CreateGridRow()
        {
            if (Row == null)
            {
                Row = new PropertyGridRow();
                // The cell is created once and seeded with the current range, format and value;
                // later changes reach it through SetGridRowProperty or the property setters.
                PropertyGridCell_NumText cell = new PropertyGridCell_NumText();
                cell.RangeDataType = RangeDataType;
                cell.FormatMode = FormatMode;
                cell.Value = Value;

                Row.ValueCell = cell;
                cell.OnGridValueChanged += valueCell_OnValueChanged;
            }
        }

        protected override void SetGridRowProperty()
        {
            base.SetGridRowProperty();

            PropertyGridCell_NumText cell = ValueCell as PropertyGridCell_NumText;
            if (cell != null)
            {
                cell.RangeDataType = RangeDataType;
                cell.FormatMode = FormatMode;
                cell.Value = Value;
            }
        }

        public short ErrorNumber_OutRange
        {
            get
            {
                return _errorNumber_OutRange;
            }
            set
            {
                _errorNumber_OutRange = value;
            }
        }

        public bool IsRangeNumeric(decimal value)
        {
            // Without a numeric cell there is no range to check against, so the value is reported
            // as out of range.
            PropertyGridCell_NumText cell = ValueCell as PropertyGridCell_NumText;
            if (cell != null)
            {
                if(cell.IsRangeNumeric(value) == false)
                {
                    return false;
                }
                return true;
            }
            return false;
        }

        public override bool VerifyElement(EventArgs args = null, bool isShowErrorDlg = true)
        {
            // 基本エレメント側の検査を通過しない場合は中断
            if (base.VerifyElement(args, isShowErrorDlg) == false)
            {
                return false;
            }

            // Only numeric text validation arguments carry a value to range-check; any other args
            // pass once the base checks succeed. On failure the error box is owned by vargs.Owner
            // and shows ErrorNumber_OutRange.
            PL_NumericTextValidateEventArgs vargs = args as PL_NumericTextValidateEventArgs;
            if ( ( vargs != null ) && ( !IsRangeNumeric(vargs.Value) ) )
            {
                if (isShowErrorDlg)
                {
                    ((CLILibrary)_manageLIB).ErrorMessageBox_OK_Owner(vargs.Owner, ErrorNumber_OutRange);
                }
                return false;
            }

            return true;
        }

        protected virtual void valueCell_OnValueChanged(object sender, EventArgs e)
        {
            // Copies the edited value into Value and saves it, which writes the object, notifies
            // listeners and refreshes the row.
            PropertyGridCell_NumText cell = sender as PropertyGridCell_NumText;
            if (cell != null)
            {
                Value = cell.Value;
                SaveElementValue();
            }
        }

        public override void SaveElementValue()
        {
            // Without a bound object or DispID nothing is written, but listeners are still
            // notified and the row is refreshed.
            if ((ObjDef != null) && (DispID != 0))
            {
                ObjDef.SetProperty_Numeric(DispID, Value, Index, true);
            }

            NotifyElementValueChanged();
            UpdateRow();
            base.SaveElementValue();
        }
        public decimal GetValueToObjDef(ObjDefine obj)
        {
            return GetValue(obj);
        }

        public void SetValueToObjDef(ObjDefine obj, Decimal value)
        {
            // Writes to the given object rather than ObjDef and updates the cached Value and the
            // changed flag, without notifying listeners or refreshing the row; nothing happens
            // when obj is null or DispID is 0.
            if ((obj != null) && (DispID != 0))
            {
                obj.SetProperty_Numeric(DispID, value, Index, true);
                Value = value;

                // 値を書き換えたので編集有効判定をonにする
                SetIsChangeValueOn();
            }
        }

        protected override string GetValueTextFromObj(ObjDefine obj)
        {
            Decimal value = GetValue(obj);
            // Formatting follows the current FormatMode, so the same value reads differently under
            // decimal and float formats.
            return PropertyGridCell_NumText.GetFormattedString(value, FormatMode);
        }

        public override bool IsEqualValue(PropertyElement element)
        {
            // Only the cached Values are compared; an element of another type never matches.
            PropertyElement_Numeric target = element as PropertyElement_Numeric;
            return ((target != null) && (this.Value == target.Value));
        }

        public override void SetValueFromElement(PropertyElement element, bool isSave)
        {
            // A source of another type copies nothing here, but the base call still runs.
            PropertyElement_Numeric target = element as PropertyElement_Numeric;
            if ( target != null )
            {
                Value = target.Value;
                if (isSave)
                {
                    SaveElementValue();
                }
            }
            base.SetValueFromElement(element, isSave);
        }

        protected override void SetDefineStringList(List<string> result, int defineNum)
        {
        	base.SetDefineStringList (result, defineNum);
            // Slot 2 carries the type label for the define listing.
            result[2] = "Numeric";
        }

    }
}
