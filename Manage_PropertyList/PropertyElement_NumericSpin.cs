/*
 * Edits a decimal property through a spin-button cell whose value is kept within Min and Max.
 * Every assignment to Value, Min or Max runs OffsetValue, which clamps the cached value, and the
 * Value setter pushes the result to the cell, so element and cell stay within the same range. When
 * IsUseSearchDispID is set, values of multi-selected objects are read through each object's
 * matching element instead of this element's DispID, and saves go through the element-based
 * setter. An optional OnGetValueFromObj delegate converts each value read from an object.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;
using PPGLIB_Managed;
using PPGLIB_CLI;

namespace Manage_PropertyList
{
    public class PropertyElement_NumericSpin : PropertyElement
    {
        // 値.
        protected Decimal _Value;
        protected Decimal _Min;

        /// <summary>
        /// 読み込み時の値変換関数(GetValue時用)
        /// <para>引数: 読み込んだ値</para>
        /// <para>返り値: 変換した値</para>
        /// </summary>
        public delegate decimal OnGetValueFromObjDelegate(decimal value);
        /// <summary>
        /// Applied only to values read from an object; the cached Value returned when there is no
        /// bound property is not converted.
        /// </summary>
        public OnGetValueFromObjDelegate OnGetValueFromObj;

        public Decimal Value
        {
            get
            {
                return _Value;
            }
            set
            {
                // The raw value is stored first and then clamped. Example: with Min 0 and Max 100,
                // assigning 150 stores 150, OffsetValue clamps it to 100 and the cell receives
                // 100.
                _Value = value;
                OffsetValue();

                PropertyGridCell_NumSpin cell = ValueCell as PropertyGridCell_NumSpin;
                if (cell != null)
                {
                    cell.Value = Value;
                }
            }
        }

        public decimal Min
        {
            get { return _Min; }
            set
            {
                // Changing a bound re-clamps the current value; lowering Max from 100 to 50 while
                // Value is 80 sets Value to 50.
                _Min = value;
                OffsetValue();
            }
        }

        public decimal Max
        {
            get { return _Max; }
            set
            {
                _Max = value;
                OffsetValue();
            }
        }

        public decimal IndeterminateMax
        {
            get 
            {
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
            result.Add(GetValue(ObjDef));

            if ((ObjDef != null) && (ObjDef.MultiSelectObjects != null))
            {
                foreach (ObjDefine obj in ObjDef.MultiSelectObjects)
                {
                    if ( IsUseSearchDispID )
                    {
                        // Each multi-selected object is asked for its own element matching this
                        // one and that element's GetValue is used; objects without a matching spin
                        // element add nothing to the list.
                        PropertyElement_NumericSpin element = obj.SearchPropertyElement(this) as PropertyElement_NumericSpin;
                        if (element != null)
                            result.Add(element.GetValue(obj));
                    }
                    else
                    {
                        result.Add(GetValue(obj));
                    }
                }
            }

            return result;
        }

        // マウスアップ検証用.
        public bool IsRealTimeEdit
        {
            get;
            set;
        }

        // 上限値・下限値.
        protected Decimal _Max = 100;

        // 上限値下限値一致検査を有効にする.
        protected bool _IsEqualCheck_MinMax = true;

        public PropertyElement_NumericSpin()
        {
            Min = 0;
            Max = 100;
            Value = 0;
            IsRealTimeEdit = true;
        }

        public override void Dispose()
        {
            base.Dispose();
        }

        protected void OffsetValue()
        {
            // Min is applied before Max, so when Min exceeds Max the result is Max; Min 10, Max 5
            // and a value of 7 end at 5.
            Decimal clamped = _Value;
            if (clamped < Min)
                clamped = Min;
            // Re-entering the Value setter calls this again, but the clamped value no longer
            // changes, so the recursion stops after one step.
            if (clamped > Max)
                clamped = Max;
            if (clamped != _Value)
                Value = clamped;
        }

        public override void LoadElementValue()
        {
            Value = GetValue(ObjDef);
            base.LoadElementValue();
        }

        public virtual Decimal GetValue(ObjDefine obj)
        {
            if ((DispID != 0) && ( obj != null ))
            {
                decimal value = obj.GetProperty_Numeric(DispID, Index);
                if (OnGetValueFromObj != null)
                {
                    value = OnGetValueFromObj(value);
                }
                return value;
            }
            return Value;
        }

        public override bool IsEqualValue(ObjDefine objA, ObjDefine objB)
        {
            // With IsUseSearchDispID each object's own matching element reads its value; if either
            // object lacks one, the values count as different.
            if (IsUseSearchDispID)
            {
                PropertyElement_NumericSpin propertyA = objA.SearchPropertyElement(this) as PropertyElement_NumericSpin;
                PropertyElement_NumericSpin propertyB = objB.SearchPropertyElement(this) as PropertyElement_NumericSpin;
                if ((propertyA != null) && (propertyB != null))
                {
                    Decimal valueA = propertyA.GetValue(objA);
                    Decimal valueB = propertyB.GetValue(objB);
                    return (valueA == valueB);
                }
                return false;
            }
            else
            {
                Decimal valueA = GetValue(objA);
                Decimal valueB = GetValue(objB);
                return (valueA == valueB);
            }
        }

        /// <summary>
        /// 上下限値一致検査機能を設定.
        /// <para>false時IsSameDefine()は、上下限値の比較をしなくなる．</para>
        /// </summary>
        public bool IsEqualCheck_MinMax
        {
            get { return _IsEqualCheck_MinMax; }
            set { _IsEqualCheck_MinMax = value; }
        }

        public override bool IsSameDefine(PropertyElement target)
        {
            PropertyElement_NumericSpin ta = target as PropertyElement_NumericSpin;

            if (ta != null)
            {
                // Only this element's IsEqualCheck_MinMax is consulted; when it is off, or the
                // target is not a spin element, the base comparison alone decides.
                if (IsEqualCheck_MinMax)
                {
                    if ((Min != ta.Min) || (Max != ta.Max))
                        return false;
                }
            }

            return base.IsSameDefine(target);
        }

        protected override void CreateGridRow()
        {
            if (Row == null)
            {
                Row = new PropertyGridRow();
                // Created once; later changes to bounds, value or IsRealTimeEdit are copied in by
                // SetGridRowProperty.
                PropertyGridCell_NumSpin cell = new PropertyGridCell_NumSpin();
                cell.Min = Min;
                cell.Max = Max;
                cell.Value = Value;
                cell.IsRealTimeEdit = this.IsRealTimeEdit;
                Row.ValueCell = cell;
                cell.OnGridValueChanged += valueCell_OnValueChanged;
            }
        }

        protected override void SetGridRowProperty()
        {
            base.SetGridRowProperty();

            PropertyGridCell_NumSpin cell = ValueCell as PropertyGridCell_NumSpin;
            if (cell != null)
            {
                cell.Min = Min;
                cell.Max = Max;
                cell.Value = Value;
                cell.IsRealTimeEdit = this.IsRealTimeEdit;
                // A refresh also calls SetValueToControl after copying the settings, which the
                // creation path does not.
                cell.SetValueToControl();
            }
        }

        public override bool VerifyElement(EventArgs args = null, bool isShowErrorDlg = true)
        {
            //---------------------------------------------------
            // 基本項目検証
            //---------------------------------------------------
            if (base.VerifyElement(args, isShowErrorDlg) == false)
            {
                return false;
            }

            return true;
        }

        protected virtual void valueCell_OnValueChanged(object sender, EventArgs e)
        {
            PropertyGridCell_NumSpin cell = sender as PropertyGridCell_NumSpin;
            if (cell != null)
            {
                Value = cell.Value;
                SaveElementValue();
            }
        }

        public override void SaveElementValue()
        {
            if ((ObjDef != null) && (DispID != 0))
            {
                // With IsUseSearchDispID the overload taking this element is used instead of the
                // DispID one.
                if ( IsUseSearchDispID )
                {
                    ObjDef.SetProperty_Numeric(this, Value, Index);
                }
                else
                {
                    ObjDef.SetProperty_Numeric(DispID, Value, Index, true);
                }
            }

            NotifyElementValueChanged();
            UpdateRow();
            base.SaveElementValue();
        }

        protected override string GetValueTextFromObj(ObjDefine obj)
        {
            Decimal value = GetValue(obj);
            // Plain decimal ToString keeps the stored scale, so 1.50 prints as 1.50;
            // OnGetValueFromObj has already been applied by GetValue.
            return value.ToString();
        }

        public override bool IsEqualValue(PropertyElement element)
        {
            PropertyElement_NumericSpin target = element as PropertyElement_NumericSpin;
            return ((target != null) && (this.Value == target.Value));
        }

        public override void SetValueFromElement(PropertyElement element, bool isSave)
        {
            PropertyElement_NumericSpin target = element as PropertyElement_NumericSpin;
            if (target != null)
            {
                // Going through the Value setter clamps the copied value to this element's Min and
                // Max, so 150 copied into an element with Max 100 becomes 100.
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
            result[2] = "Numeric(SpinButton)";
            // Slot 4 lists the bounds, e.g. Min:0 Max:100 for the defaults.
            result[4] = "Min:" + Min.ToString() + " Max:" + Max.ToString();
        }
    }
}
