/*
 * Presents a boolean element as a two-item combo box instead of a toggle, reusing the on/off label
 * pairs of the parent class. CreateGridRow builds the combo once, SetGridRowProperty re-selects
 * the item that matches Checked, and a change of selection writes the chosen bool back into
 * Checked and saves it. IsOffStringFirst decides whether the off label is item 0 or item 1, and
 * every index calculation here follows that order.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using PPGLIB_Managed;
using PPGLIB_CLI;

namespace Manage_PropertyList
{
    public class PropertyElement_BoolCombo : PropertyElement_BoolToggle
    {
        // OFF文字列を先に表示する．
        protected bool _IsOffStringFirst;

        public PropertyElement_BoolCombo()
            : base()
        { }

        public override void Dispose()
        {
            // Detaches the selection handler added in CreateGridRow before the parent's own
            // cleanup runs.
            if (ValueCell != null)
                ValueCell.OnGridValueChanged -= valueCell_OnValueChanged;

            base.Dispose();
        }

        public bool IsOffStringFirst
        {
            get { return _IsOffStringFirst; }
            set {_IsOffStringFirst = value; }
        }

        protected override void CreateGridRow()
        {
            if (Row == null)
            {
                Row = new PropertyGridRow();
                PropertyGridCell_Combo cell = new PropertyGridCell_Combo();
                String onString = "";
                String offString = "";
                PropertyElement_BoolToggle.GetBoolString(BoolFormat, ref onString, ref offString);
                
                // Each item's value is the bool it stands for, so the index chosen for Checked
                // depends on the order. Example: with IsOffStringFirst true the list is [off, on]
                // and Checked true selects index 1; with it false the list is [on, off] and
                // Checked true selects index 0.
                if ( IsOffStringFirst )
	            {
		            cell.AddItem(offString, false);
		            cell.AddItem(onString, true);
                    cell.CurrentIndex = Checked ? 1 : 0;
	            }
                else
                {
                    cell.AddItem(onString, true);
                    cell.AddItem(offString, false);
                    cell.CurrentIndex = Checked ? 0 : 1;
                }
                Row.ValueCell = cell;
		        Row.Checked = Checked;
                cell.OnGridValueChanged += valueCell_OnValueChanged;
            }
        }

		protected override void SetGridRowProperty()
		{
			base.SetGridRowProperty ();
			PropertyGridCell_Combo cell = ValueCell as PropertyGridCell_Combo;
			if ( cell != null )
			{
				if ( IsOffStringFirst )
				{
                    cell.CurrentIndex = Checked ? 1 : 0;
				}
				else
				{
                    cell.CurrentIndex = Checked ? 0 : 1;
				}
			}
		}

        protected virtual void valueCell_OnValueChanged(object sender, EventArgs e)
        {
            // The selection is read through Row rather than sender; the item values added in
            // CreateGridRow are bools, which is what makes the cast valid, and SaveElementValue
            // then persists the new Checked state.
            PropertyGridCell_Combo cell = Row.ValueCell as PropertyGridCell_Combo;
            if (cell != null)
            {
                Checked = (bool)cell.CurrentValue;
                SaveElementValue();
            }
        }
        protected override string GetValueTextFromObj(ObjDefine obj)
        {
            string onString = "";
            string offString = "";
            PropertyElement_BoolToggle.GetBoolString(BoolFormat, ref onString, ref offString);

            // GetValue reads the object's property when obj is non-null and DispID is non-zero, so
            // each object of a selection gets its own label; otherwise Checked decides.
            bool isOn = GetValue(obj);
            if (!isOn)
                return offString;
            return onString;
        }

        protected override void SetDefineStringList(List<string> result, int defineNum)
        {
            base.SetDefineStringList(result, defineNum);
            result[2] = "Bool Toggle";
        }
    }
}
