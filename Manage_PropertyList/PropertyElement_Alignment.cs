/*
 * Binds one alignment value of an ObjDefine to a grid row whose PropertyGridCell_Alignment lets
 * the user pick it. The value is read and written as a long property under DispID and Index.
 * LoadElementValue pulls the stored integer into Value, and every assignment to Value redraws Icon
 * through UpdateIcon. When the cell raises OnGridValueChanged, the handler copies the cell's value
 * back, and SaveElementValue writes it to the object, notifies listeners and refreshes the row.
 * Mode (3-way or 9-way) goes to the cell and to the text formatter, and elements are the same
 * definition only when their modes match.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using PPGLIB_Managed ;

namespace Manage_PropertyList
{
    public class PropertyElement_Alignment : PropertyElement 
    {
        /// <summary>
        /// Starts at CenterMiddle so Value has a defined result before any load.
        /// </summary>
        protected UIAlignment_Selector.AlignmentType _Value = UIAlignment_Selector.AlignmentType.CenterMiddle;

        public UIAlignment_Selector.AlignmentType Value
        {
            get
            {
                return _Value;
            }

            // Rebuilds Icon on every assignment, even when the new value equals the old one.
            set
            {
                _Value = value;
                UpdateIcon();
            }
        }

        /// <summary>
        /// CreateGridRow copies this into the cell only when the row is first built.
        /// </summary>
        public UIAlignment_Selector.AlignmentMode Mode { get; set; }

        public PropertyElement_Alignment()
        {
            // Assigning through the property rather than the field runs UpdateIcon, so Icon is set
            // from construction on.
            Value = UIAlignment_Selector.AlignmentType.CenterMiddle;
            Mode = UIAlignment_Selector.AlignmentMode.Way9;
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
        /// When DispID is 0 or obj is null, this returns the current Value, so comparing two null
        /// objects compares Value with itself and gives true.
        /// </summary>
        protected UIAlignment_Selector.AlignmentType GetValue(ObjDefine obj)
        {
            if (DispID != 0 && obj != null)
            {
                int _align = obj.GetProperty_Long(DispID, Index);
                return (UIAlignment_Selector.AlignmentType)_align;
            }

            return Value;
        }

        public override bool IsEqualValue(ObjDefine objA, ObjDefine objB)
        {
            UIAlignment_Selector.AlignmentType valA = GetValue(objA);
            UIAlignment_Selector.AlignmentType valB = GetValue(objB);
            return valA == valB;
        }

        /// <summary>
        /// Builds the row and cell once; later calls while Row exists do nothing. The change
        /// handler is attached after the cell already holds Value and Mode.
        /// </summary>
        protected override void CreateGridRow()
        {
            if (Row == null)
            {
                Row = new PropertyGridRow();
                PropertyGridCell_Alignment cell = new PropertyGridCell_Alignment();

                cell.IsIconTransparent = false;
                cell.Mode = Mode;
                cell.Value = Value;
                cell.Text = Text;
                Row.ValueCell = cell;

                cell.OnGridValueChanged += valueCell_OnValueChanged;
            }
        }

        /// <summary>
        /// Copies the picked value (its setter redraws the icon) and persists it immediately.
        /// </summary>
        void valueCell_OnValueChanged(object sender, EventArgs e)
        {
            PropertyGridCell_Alignment cell = sender as PropertyGridCell_Alignment;
            if (cell != null)
            {
                Value = cell.Value;
                SaveElementValue();
            }
        }

        public override void SaveElementValue()
        {
            // With no DispID or object nothing is written, but listeners are still notified and
            // the row refreshed.
            if (DispID != 0 && ObjDef != null)
            {
                ObjDef.SetProperty_Long(DispID, (int)Value, Index);
            }

            NotifyElementValueChanged(null);
            UpdateRow();
            base.SaveElementValue();
        }

        /// <summary>
        /// Mode is passed along with the integer so the formatter knows which selector kind the
        /// number belongs to.
        /// </summary>
        protected override string GetValueTextFromObj(ObjDefine obj)
        {
            int value = (int)GetValue(obj);
            return PPGLIB_Managed.PrintFormat.Format_Alignment(value, Mode);
        }

        protected void UpdateIcon()
        {
            // The whole bitmap is handed to DrawAlignmentIcon as its drawing rectangle.
            Size size = new Size(16, 15);
            Icon = new Bitmap(size.Width, size.Height);
            using (Graphics g = Graphics.FromImage(Icon))
            {
                UIAlignment_Selector.DrawAlignmentIcon(g, new Rectangle(0, 0, Icon.Width, Icon.Height), Value);
            }
        }

        #region Copy Paste Cut

        /// <summary>
        /// 値だけ同じかどうか
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        public override bool IsEqualValue(PropertyElement element)
        {
            // Compares Value only, not Mode; null or any other element kind gives false.
            PropertyElement_Alignment target = element as PropertyElement_Alignment;
            return (target != null && this.Value == target.Value);
        }

        /// <summary>
        /// 値をコピーを受けて設定する
        /// </summary>
        /// <param name="elementBase"></param>
        /// <param name="isSave"></param>
        public override void SetValueFromElement(PropertyElement element, bool isSave)
        {
            // Copies only Value from another alignment element and leaves Mode as it is; other
            // element kinds go straight to the base call.
            PropertyElement_Alignment valueElement = element as PropertyElement_Alignment;
            if (valueElement != null)
            {
                Value = valueElement.Value;

                // Without isSave, the new value lives only in this element and its icon until a
                // later save.
                if (isSave)
                {
                    SaveElementValue();
                }
            }

            base.SetValueFromElement(element, isSave);
        }

        public override bool IsSameDefine(PropertyElement target)
        {
            PropertyElement_Alignment targetPropertyText = target as PropertyElement_Alignment;
            if (targetPropertyText != null)
            {
                if (Mode != targetPropertyText.Mode)
                {
                    return false;
                }
            }
            return base.IsSameDefine(target);
        }

        /// <summary>
        /// After the base fills the list, slot 2 gets the kind name and slot 4 the mode: Way3 gives
        /// "3 Way", any other mode gives "9 Way".
        /// </summary>
        protected override void SetDefineStringList(List<string> result, int defineNum)
        {
            base.SetDefineStringList(result, defineNum);
            result[2] = "Alignment";
            result[4] = (Mode == UIAlignment_Selector.AlignmentMode.Way3) ? "3 Way" : "9 Way";
        }
        #endregion
    }
}
