/*
 * Holds an integer keypad property of the object and edits it through a keypad grid cell.
 * LoadElementValue reads the number with GetProperty_Long. The cell's change event copies the new
 * number back, and SaveElementValue writes it, notifies and refreshes the row. SetGridRowProperty
 * pushes Value and KeypadType into an existing cell. Display text turns the number into a user
 * keypad screen name or a system keypad name.
 */
using System;
using System.Collections.Generic;
using PPGLIB_Managed;

namespace Manage_PropertyList
{
    public class PropertyElement_Keypad : PropertyElement
    {
        /// <summary>
        /// Decimal is given Numeric's value, so both names equal 0 and compare equal; Text is 1 and
        /// Password 2.
        /// </summary>
        public enum KeypadTypeEnum { Numeric, Text, Password, Decimal = Numeric };

        public KeypadTypeEnum KeypadType { get; set; }

        public int Value { get; set; }

        public PropertyElement_Keypad()
        {
            Value = 0;
        }

        public override void Dispose()
        {
            base.Dispose();
        }

        public override void LoadElementValue()
        {
            Value = GetValue(ObjDef);
            base.LoadElementValue();
        }

        /// <summary>
        /// With no object or a DispID of 0 it returns the cached Value, so callers get the
        /// element's own number rather than a default.
        /// </summary>
        protected int GetValue(ObjDefine obj)
        {
            if (obj != null && DispID != 0)
                return obj.GetProperty_Long(DispID, Index);
            return Value;
        }

        protected override void CreateGridRow()
        {
            // Builds the row only once and never calls the base version; later refreshes of an
            // existing cell go through SetGridRowProperty.
            if (Row == null)
            {
                Row = new PropertyGridRow();
                PropertyGridCell_Keypad valueCell = new PropertyGridCell_Keypad();

                valueCell.Value = Value;
                valueCell.KeypadType = KeypadType;
                
                Row.ValueCell = valueCell;

                valueCell.OnGridValueChanged += valueCell_OnGridValueChanged;

            }
        }
        protected override void SetGridRowProperty()
        {
            base.SetGridRowProperty();

            PropertyGridCell_Keypad cell = ValueCell as PropertyGridCell_Keypad;
            if (cell != null)
            {
                cell.Value = Value;
                cell.KeypadType = KeypadType;
            }

        }
        void valueCell_OnGridValueChanged(object sender, EventArgs e)
        {
            PropertyGridCell_Keypad cell = sender as PropertyGridCell_Keypad;
            if (cell != null)
            {
                // Saves when the number changed, or when Indeterminate is set, so choosing the
                // same number still writes it to the object.
                if (Value != cell.Value || Indeterminate)
                {
                    Value = cell.Value;
                    SaveElementValue();
                }

                   
            }
        }

        public override void SaveElementValue()
        {
            // The write is skipped without an object or DispID, but notification and the row
            // refresh still run.
            if (ObjDef != null && DispID != 0)
                ObjDef.SetProperty_Long(DispID, Value, Index);

            NotifyElementValueChanged();
            UpdateRow();

            base.SaveElementValue();

        }
        /// <summary>
        /// Get Value Text For Multiple ObjectSelected
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        protected override string GetValueTextFromObj(ObjDefine obj)
        {
            // The number is first looked up as a screen; if that screen counts as a user keypad
            // its name is shown, otherwise the library's system keypad name for the number is
            // returned.
            int keypad = GetValue(obj);
            string keypadName = _manageLIB.EZH_GetScreenNameEx(keypad);

            SCREENINFO screenInfo = new SCREENINFO(keypad, keypadName);
            if (screenInfo.IsUserKeypad)
                return screenInfo.ScreenName;

            return _manageLIB.EZH_GetSystemKeypadScreenName(ref keypad); ;
        }
        public override bool IsEqualValue(ObjDefine objA, ObjDefine objB)
        {
            if (objA != null && objB != null)
            {
                // Because GetValue falls back to Value, a DispID of 0 makes both sides equal this
                // element's Value and the result true; a null object on either side gives false.
                int disA = GetValue(objA);
                int disB = GetValue(objB);

                if (disA == disB)
                    return true;
            }
            return false;
        }

        public override bool IsEqualValue(PropertyElement element)
        {
            PropertyElement_Keypad target = element as PropertyElement_Keypad;
            if (target == null)
                return false;
            if (Value == target.Value)
                return true;

            return false;
        }
        public override void SetValueFromElement(PropertyElement element, bool isSave)
        {
            PropertyElement_Keypad target = element as PropertyElement_Keypad;
            if (target != null)
            {
                // Copies and saves only on a change; the base call runs in every case, even for a
                // non-keypad element.
                if (Value != target.Value)
                {
                    Value = target.Value;
                    if (isSave)
                        SaveElementValue();
                }
            }

            base.SetValueFromElement(element, isSave);
        }
        public override bool IsSameDefine(PropertyElement target)
        {
            PropertyElement_Keypad targetElement = target as PropertyElement_Keypad;
            if (targetElement != null)
            {
                // Keypads with a different KeypadType are never the same define; any other target
                // is judged by the base alone.
                if (this.KeypadType != targetElement.KeypadType)
                    return false;

            }
            return base.IsSameDefine(target);
        }

        protected override void SetDefineStringList(List<string> result, int defineNum)
        {
            base.SetDefineStringList(result, defineNum);
            result[2] = "Keypad";
        }
    }
}
