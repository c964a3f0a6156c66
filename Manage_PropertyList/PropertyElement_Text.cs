/*
 * Edits a string property through a text cell limited by MaxLength and optionally multi-line. The
 * string is read from the bound object into Value and the base Text on load, shown and edited in
 * the cell, and written back to the object when the cell reports a change. Two text elements share
 * a definition only when their length limit and line mode match, and values are compared with
 * string.Compare.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using PPGLIB_Managed;
using PPGLIB_CLI;

namespace Manage_PropertyList
{
    public class PropertyElement_Text : PropertyElement
    {
        public String Value { get; set; }
        public int MaxLength { get; set; }
        public bool MultiLine { get; set; }
        public bool IsDirectEdit { get; set; }
        public Font LanguageFont { get; set; }

        /// <summary>
        /// Defaults give a single-line field of at most 40 characters that can be edited in place,
        /// with no font of its own.
        /// </summary>
        public PropertyElement_Text(int maxLength = 40, bool multiLine = false)
        {
            Value = "";
            MaxLength = maxLength;
            MultiLine = multiLine;
            IsDirectEdit = true;
            LanguageFont = null;
        }

        public override void Dispose()
        {
            if (ValueCell != null)
                ValueCell.OnGridValueChanged -= valueCell_OnValueChanged;

            base.Dispose();
        }

        public override bool IsSameDefine(PropertyElement target)
        {
            PropertyElement_Text ta = target as PropertyElement_Text;

            if (ta != null)
            {
                // A target of another type skips this check and is judged by the base comparison
                // alone.
                if ((MaxLength != ta.MaxLength) || (MultiLine != ta.MultiLine))
                    return false;
            }

            return base.IsSameDefine(target);
        }

        public override void LoadElementValue()
        {
            Value = GetValue(ObjDef);
            // Text is kept equal to Value here and after each edit.
            Text = Value;

            base.LoadElementValue();
        }

        public virtual String GetValue(ObjDefine obj)
        {
            if ((DispID != 0) && ( obj != null ))
            {
                String value = obj.GetProperty_String(DispID, Index);
                return value;
            }
            return Value;
        }

        public override bool IsEqualValue(ObjDefine objA, ObjDefine objB)
        {
            String valueA = GetValue(objA);
            String valueB = GetValue(objB);
            // string.Compare is culture-sensitive and treats two null strings as equal, while a
            // null and a non-null string differ.
            return (string.Compare(valueA, valueB) == 0);
        }

        protected override void CreateGridRow()
        {
            if (Row == null)
            {
                Row = new PropertyGridRow();
                // The cell receives its limits here but neither text nor font; LanguageFont
                // reaches it only through SetGridRowProperty.
                PropertyGridCell_Text cell = new PropertyGridCell_Text();
                cell.MaxLength = MaxLength;
                cell.MultiLine = MultiLine;
                cell.IsDirectEdit = IsDirectEdit;

                Row.ValueCell = cell;

                cell.OnGridValueChanged += valueCell_OnValueChanged;
            }
        }

        protected override void SetGridRowProperty()
        {
            base.SetGridRowProperty();

            PropertyGridCell_Text cell = ValueCell as PropertyGridCell_Text;
            if (cell != null)
            {
                cell.MaxLength = MaxLength;
                cell.MultiLine = MultiLine;
                cell.IsDirectEdit = IsDirectEdit;

                // A null LanguageFont leaves whatever font the cell already has.
                if ((LanguageFont != null) && (cell.LanguageFont != LanguageFont) )
                {
                    cell.LanguageFont = LanguageFont;
                }
            }
        }

        protected virtual void valueCell_OnValueChanged(object sender, EventArgs e)
        {
            PropertyGridCell_Text cell = sender as PropertyGridCell_Text;
            if (cell != null)
            {
                // The cell's Text is the edited string; copying it into both Value and Text keeps
                // them in step before saving.
                Value = cell.Text;
                Text = Value;
                SaveElementValue();
            }
        }

        public override void SaveElementValue()
        {
            if ((ObjDef != null) && (DispID != 0))
            {
                ObjDef.SetProperty_String(DispID, Value, Index, true);
            }

            NotifyElementValueChanged();
            UpdateRow();
            base.SaveElementValue();
        }

        protected override string GetValueTextFromObj(ObjDefine obj)
        {
            return GetValue(obj);
        }

        public override bool IsEqualValue(PropertyElement element)
        {
            PropertyElement_Text target = element as PropertyElement_Text;
            return (( target != null ) && (string.Compare(this.Value, target.Value) == 0));
        }

        public override void SetValueFromElement(PropertyElement element, bool isSave)
        {
 	        PropertyElement_Text target = element as PropertyElement_Text;
            if (target != null)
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
            result[2] = "Text";
            result[4] = "MaxLength:" + MaxLength.ToString();
            // Slots 4 and 5 describe the length limit and the line mode, e.g. MaxLength:40 for the
            // default.
            result[5] = "MultiLine:" + PrintFormat.Format_Boolean_TrueFalse( MultiLine );
        }
    }
}
