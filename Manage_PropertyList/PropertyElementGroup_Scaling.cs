using System;
using System.Collections.Generic;

using PPGLIB_Managed;

namespace Manage_PropertyList
{
    /// <summary>
    /// Scaling from PLC values to displayed values, given by two points: PLC value 1 shows as
    /// display value 1, PLC value 2 as display value 2, and values between are interpolated. The
    /// rows take the value range of the associated tag's data type, and their number format
    /// follows the tag, or the data type chosen in a linked digits group.
    /// </summary>
    public class PropertyElementGroup_Scaling : PropertyElementGroup_TagAssociated
    {
        /// <summary>
        /// Non-zero: the rows hang under an enable checkbox stored under this id. Zero: the rows
        /// are added directly where the group is placed.
        /// </summary>
        public ushort DispID_ScaleRoot { get; set; }
        public ushort DispID_ScalePLC1 { get; set; }
        public ushort DispID_ScalePLC2 { get; set; }
        public ushort DispID_ScaleDisplay1 { get; set; }
        public ushort DispID_ScaleDisplay2 { get; set; }

        public string Name_ScalePLC1 { get; set; }
        public string Name_ScalePLC2 { get; set; }
        public string Name_ScaleDisplay1 { get; set; }
        public string Name_ScaleDisplay2 { get; set; }

        protected PropertyElement_Bool scaleRootElement;
        protected PropertyElement_Numeric scalePLC1Element;
        protected PropertyElement_Numeric scaleDisplay1Element;
        protected PropertyElement_Numeric scalePLC2Element;
        protected PropertyElement_Numeric scaleDisplay2Element;

        /// <summary>
        /// The digits group whose data type gives the number format; null means the format follows
        /// the tag alone (float for a float tag, decimal otherwise).
        /// </summary>
        protected PropertyElementGroup_TotalFractDigits _totalFractGroup = null;

        public PropertyElementGroup_Scaling()
            : base()
        {
            Name_ScalePLC1 = "PLC Value 1";
            Name_ScalePLC2 = "PLC Value 2";
            Name_ScaleDisplay1 = "Display Value 1";
            Name_ScaleDisplay2 = "Display Value 2";
        }

        public void Define()
        {
            PropertyElement parentElement = RootElement;
            if (DispID_ScaleRoot != 0)
            {
                scaleRootElement = new PropertyElement_Bool() { Text = "Enable" };
                AddDefine(RootElement, scaleRootElement, "Scaling", DispID_ScaleRoot);
                parentElement = scaleRootElement;
            }

            // Point 1, then point 2.
            scalePLC1Element = new PropertyElement_Numeric();
            AddDefine(parentElement, scalePLC1Element, Name_ScalePLC1, DispID_ScalePLC1);
            scaleDisplay1Element = new PropertyElement_Numeric();
            AddDefine(parentElement, scaleDisplay1Element, Name_ScaleDisplay1, DispID_ScaleDisplay1);
            scalePLC2Element = new PropertyElement_Numeric();
            AddDefine(parentElement, scalePLC2Element, Name_ScalePLC2, DispID_ScalePLC2);
            scaleDisplay2Element = new PropertyElement_Numeric();
            AddDefine(parentElement, scaleDisplay2Element, Name_ScaleDisplay2, DispID_ScaleDisplay2);
        }

        protected List<PropertyElement_Numeric> ValueElements
        {
            get
            {
                return new List<PropertyElement_Numeric>()
                {
                    scalePLC1Element, scaleDisplay1Element, scalePLC2Element, scaleDisplay2Element
                };
            }
        }

        /// <summary>
        /// Makes the digits group the source of the number format.
        /// </summary>
        public void SetTotalFractDigitsGroup(PropertyElementGroup_TotalFractDigits totalFractGroup)
        {
            _totalFractGroup = totalFractGroup;
        }

        /// <summary>
        /// Handler for PropertyElementGroup_TotalFractDigits.OnDataTypeSelectedChanged: the group
        /// that reports the change becomes the format source.
        /// </summary>
        public void OnDataTypeSelectedChanged(object sender, EventArgs e)
        {
            PropertyElementGroup_TotalFractDigits totalFractGroup = sender as PropertyElementGroup_TotalFractDigits;
            if (totalFractGroup != null)
            {
                _totalFractGroup = totalFractGroup;
            }
            SetFormatMode();
        }

        protected TagDataType GetTagDataType()
        {
            if (AssociatedTagElement != null)
            {
                return AssociatedTagElement.SelectedTagDataType;
            }
            return TagDataType.TAG_DATA_TYPE_NOT_SETTING;
        }

        protected PropertyGridCell_NumText.FormatStyle GetFormatStyle()
        {
            if (_totalFractGroup != null)
            {
                return _totalFractGroup.CurrentFormatStyle;
            }
            if (GetTagDataType() == TagDataType.Float)
            {
                return PropertyGridCell_NumText.FormatStyle.Format_Float;
            }
            return PropertyGridCell_NumText.FormatStyle.Format_Decimal;
        }

        /// <summary>
        /// Sets the number format of the four rows and redraws them. The PLC values take the value
        /// range of the tag's data type; the display values are not tied to it (a word tag may
        /// show -100 to 100), only to float or 32-bit integer numbers.
        /// </summary>
        protected void SetFormatMode()
        {
            if (scalePLC1Element != null)
            {
                PropertyGridCell_NumText.FormatStyle style = GetFormatStyle();
                TagDataType plcDataType = GetTagDataType();
                TagDataType displayDataType = (style == PropertyGridCell_NumText.FormatStyle.Format_Float) ?
                    TagDataType.Float : TagDataType.Signed32;

                scalePLC1Element.RangeDataType = plcDataType;
                scalePLC2Element.RangeDataType = plcDataType;
                scaleDisplay1Element.RangeDataType = displayDataType;
                scaleDisplay2Element.RangeDataType = displayDataType;
                foreach (PropertyElement_Numeric element in ValueElements)
                {
                    element.FormatMode = style;
                    element.UpdateRow(false);
                }
            }
        }

        /// <summary>
        /// The four rows are hidden while the selection mixes tag data types (or the caller's
        /// delegate says so); the enable checkbox stays.
        /// </summary>
        protected void SetControlsVisible()
        {
            if (AssociatedTagElement != null && scalePLC1Element != null)
            {
                bool isVisible = GetVisible_AssocitatedTag();
                foreach (PropertyElement_Numeric element in ValueElements)
                {
                    element.IsElementVisible = isVisible;
                }
                if (scaleRootElement != null)
                {
                    scaleRootElement.UpdateRow(true);
                }
                else
                {
                    RootElement.UpdateRow(true);
                }
            }
        }

        public override void OnAssociatedTagChanged()
        {
            SetControlsVisible();
            SetFormatMode();
        }

        protected PropertyElementGroup_Scaling NewGroup()
        {
            return new PropertyElementGroup_Scaling()
            {
                DispID_ScaleRoot = DispID_ScaleRoot,
                DispID_ScalePLC1 = DispID_ScalePLC1,
                DispID_ScalePLC2 = DispID_ScalePLC2,
                DispID_ScaleDisplay1 = DispID_ScaleDisplay1,
                DispID_ScaleDisplay2 = DispID_ScaleDisplay2,
                Name_ScalePLC1 = Name_ScalePLC1,
                Name_ScalePLC2 = Name_ScalePLC2,
                Name_ScaleDisplay1 = Name_ScaleDisplay1,
                Name_ScaleDisplay2 = Name_ScaleDisplay2
            };
        }

        protected override PropertyElementGroup_TagAssociated MakeAssociatedProps()
        {
            PropertyElementGroup_Scaling newGroup = NewGroup();
            newGroup.InitElementGroup(_manageLIB);
            newGroup.Define();
            return newGroup;
        }

        public override PropertyElementGroup GetDuplicateGroup()
        {
            PropertyElementGroup_Scaling newGroup = NewGroup();
            newGroup.IsDuplicatedGroup = true;
            newGroup.InitElementGroup(_manageLIB);
            newGroup.Define();
            return newGroup;
        }

        /// <summary>
        /// Copies the enable state and the four values. A dialog copy then takes the format of its
        /// own tag.
        /// </summary>
        public override void MoveElementsValue(PropertyElementGroup fromGroup)
        {
            PropertyElementGroup_Scaling fromScaling = fromGroup as PropertyElementGroup_Scaling;
            if (fromScaling != null)
            {
                if (scaleRootElement != null && fromScaling.scaleRootElement != null)
                {
                    scaleRootElement.Checked = fromScaling.scaleRootElement.Checked;
                }
                scalePLC1Element.Value = fromScaling.scalePLC1Element.Value;
                scaleDisplay1Element.Value = fromScaling.scaleDisplay1Element.Value;
                scalePLC2Element.Value = fromScaling.scalePLC2Element.Value;
                scaleDisplay2Element.Value = fromScaling.scaleDisplay2Element.Value;

                if (IsDuplicatedGroup || DuplicateFrom != null)
                {
                    SetFormatMode();
                }
            }
        }

        public override void SaveElements()
        {
            if (scaleRootElement != null)
            {
                scaleRootElement.SaveElementValue();
            }
            foreach (PropertyElement_Numeric element in ValueElements)
            {
                element.SaveElementValue();
            }
        }
    }
}
