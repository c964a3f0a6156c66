/*
 * Shows a boolean element as a toggle cell and supplies the label pairs that describe its two
 * states. GetBoolString turns a BoolFormatEnum into on and off strings, which this class and
 * derived classes use to render the value as text. The value comes from the bound object when one
 * is given and DispID is set, otherwise from the element's own Checked state.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using PPGLIB_Managed;
using PPGLIB_CLI;

namespace Manage_PropertyList
{
    public class PropertyElement_BoolToggle : PropertyElement_Bool
    {
        /// <summary>
        /// Each member selects one on/off label pair in GetBoolString; the numbers start at 0 for
        /// OnOff and count up in declaration order.
        /// </summary>
        public enum BoolFormatEnum
        {
            OnOff = 0,
            TrueFalse,
            YesNo,
            AdvancedNormal,
            MoveAnime,
            PointAnime,
            RotationType,
        }
        public BoolFormatEnum BoolFormat { get; set; }

        /// <summary>
        /// Results are assigned through the ref parameters; a format without a case leaves both
        /// strings as the caller passed them, which is why callers start from empty strings.
        /// </summary>
        public static void GetBoolString(BoolFormatEnum format, ref String onString, ref String offString)
        {
            switch (format)
            {
                case BoolFormatEnum.OnOff:
                    onString = "ON";
                    offString = "OFF";
                    break;
                case BoolFormatEnum.TrueFalse:
                    onString = "TRUE";
                    offString = "FALSE";
                    break;
                case BoolFormatEnum.YesNo:
                    onString = "Yes";
                    offString = "No";
                    break;
                case BoolFormatEnum.AdvancedNormal:
                    onString = "Advanced";
                    offString = "Normal";
                    break;
                case BoolFormatEnum.MoveAnime:
                    onString = "Point Animation";
                    offString = "Axis Animation";
                    break;
                case BoolFormatEnum.PointAnime:
                    onString = "Ratio";
                    offString = "Point";
                    break;
                case BoolFormatEnum.RotationType:
                    onString = "Right";
                    offString = "Left";
                    break;
            }
        }

        /// <summary>
        /// New toggles start checked and labelled ON/OFF.
        /// </summary>
        public PropertyElement_BoolToggle()
        {
            Checked = true;
            BoolFormat = BoolFormatEnum.OnOff;
        }

        public override void Dispose()
        {
            if (( Row != null ) && ( Row.ValueCell != null ))
                Row.ValueCell.OnGridValueChanged -= valueCell_OnCheckedChanged;

            base.Dispose();
        }

        public override bool GetValue(ObjDefine obj)
        {
            // A null object or a DispID of 0 means there is no bound property, so the cached
            // Checked is returned.
            if (( obj != null ) && ( DispID != 0 ))
            {
                return obj.GetProperty_Bool(DispID, Index);
            }
            return Checked;
        }

        protected override void CreateGridRow()
        {
            // The row and its plain cell are created only once, but the edit type, checked state
            // and handler subscription below run on every call.
            if (Row == null)
            {
                Row = new PropertyGridRow();
                Row.ValueCell = new PropertyGridCell();
            }

            Row.ValueCell.EditType = PropertyGridCell.GridEditType.Toggle;
            Row.ValueCell.Checked = Checked;
            Row.ValueCell.OnGridValueChanged += valueCell_OnCheckedChanged;
        }

        protected override void SetDefineStringList(List<string> result, int defineNum)
        {
        	base.SetDefineStringList (result, defineNum);
            // Slot 2 of the define string list holds the element's type label.
            result[2] = "Bool Combobox";
        }

        protected override string GetValueTextFromObj(ObjDefine obj)
        {
            string onString = "";
            string offString = "";
            GetBoolString(BoolFormat, ref onString, ref offString);

            // The label is picked from the element's own Checked state; obj is not consulted.
            if (!Checked)
                return offString;
            
            return onString;        
        }
    }
}
