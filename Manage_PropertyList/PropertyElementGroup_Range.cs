using System;

using PPGLIB_Managed;

namespace Manage_PropertyList
{
    /// <summary>
    /// Minimum and maximum of a value range. The rows take the value range of the associated tag's
    /// data type, and their number format follows the tag, or the data type chosen in a linked
    /// digits group (hex, octal, float...).
    /// </summary>
    public class PropertyElementGroup_Range : PropertyElementGroup_TagAssociated
    {
        /// <summary>
        /// Non-zero: the root is an enable checkbox stored under this id. Zero: a plain header.
        /// </summary>
        public ushort DispID_Root { get; set; }
        public ushort DispID_Min { get; set; }
        public ushort DispID_Max { get; set; }
        /// <summary>
        /// Set before Define; the rows are then edited together only while the selection holds one
        /// object type.
        /// </summary>
        public bool IsMultiEdit_SingleTypeOnly { get; set; }

        public PropertyElement rangeRootElement;
        public PropertyElement_Numeric rangeMinElement;
        public PropertyElement_Numeric rangeMaxElement;

        /// <summary>
        /// The digits group whose data type gives the number format; null means the format follows
        /// the tag alone (float for a float tag, decimal otherwise).
        /// </summary>
        protected PropertyElementGroup_TotalFractDigits _totalFractGroup = null;

        public PropertyElementGroup_Range()
            : base()
        {
        }

        public void Define()
        {
            if (DispID_Root != 0)
            {
                rangeRootElement = new PropertyElement_Bool() { Text = "Enable" };
                AddDefine(RootElement, rangeRootElement, "Range", DispID_Root);
            }
            else
            {
                rangeRootElement = new PropertyElement();
                AddDefine(RootElement, rangeRootElement, "Range");
            }

            rangeMinElement = new PropertyElement_Numeric();
            AddDefine(rangeRootElement, rangeMinElement, "Minimum", DispID_Min);
            rangeMaxElement = new PropertyElement_Numeric();
            AddDefine(rangeRootElement, rangeMaxElement, "Maximum", DispID_Max);

            rangeMinElement.VerifyExec = VerifyRangeValue;
            rangeMaxElement.VerifyExec = VerifyRangeValue;

            if (IsMultiEdit_SingleTypeOnly)
            {
                Set_IsMultiEdit_SingleTypeOnly(true);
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

        /// <summary>
        /// Sets the value range and the number format of both rows from the tag and the digits
        /// group, and redraws them.
        /// </summary>
        public void SetFormatMode()
        {
            if (rangeMinElement != null && rangeMaxElement != null)
            {
                TagDataType dataType = GetTagDataType();
                PropertyGridCell_NumText.FormatStyle style = GetFormatStyle();

                rangeMinElement.RangeDataType = dataType;
                rangeMaxElement.RangeDataType = dataType;
                rangeMinElement.FormatMode = style;
                rangeMaxElement.FormatMode = style;

                rangeMinElement.UpdateRow(false);
                rangeMaxElement.UpdateRow(false);
            }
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
        /// The rows are hidden while the selection mixes tag data types (or the caller's delegate
        /// says so); a plain header is hidden with them, an enable checkbox stays.
        /// </summary>
        protected void SetControlsVisible()
        {
            if (AssociatedTagElement != null && rangeRootElement != null)
            {
                bool isVisible = GetVisible_AssocitatedTag();
                rangeMinElement.IsElementVisible = isVisible;
                rangeMaxElement.IsElementVisible = isVisible;
                if (!(rangeRootElement is PropertyElement_Bool))
                {
                    rangeRootElement.IsElementVisible = isVisible;
                }
                rangeRootElement.UpdateRow(true);
            }
        }

        public override void OnAssociatedTagChanged()
        {
            SetControlsVisible();
            SetFormatMode();
        }

        /// <summary>
        /// The minimum must stay below the maximum of every selected object, and the maximum above
        /// every minimum. Message 222: the minimum must be less than the maximum.
        /// </summary>
        protected bool VerifyRangeValue(PropertyElement sender, EventArgs args, bool isShowErrorDlg = true)
        {
            PL_NumericTextValidateEventArgs e = args as PL_NumericTextValidateEventArgs;
            if (e != null)
            {
                bool isValid = true;
                if (sender == rangeMinElement)
                {
                    isValid = e.Value < rangeMaxElement.IndeterminateMin;
                }
                else if (sender == rangeMaxElement)
                {
                    isValid = e.Value > rangeMinElement.IndeterminateMax;
                }

                if (!isValid)
                {
                    if (isShowErrorDlg && _manageLIB != null)
                    {
                        _manageLIB.ErrorMessageBox_OK_Owner(e.Owner, 222);
                    }
                    return false;
                }
            }
            return true;
        }

        protected PropertyElementGroup_Range NewGroup()
        {
            return new PropertyElementGroup_Range()
            {
                DispID_Root = DispID_Root,
                DispID_Min = DispID_Min,
                DispID_Max = DispID_Max
            };
        }

        protected override PropertyElementGroup_TagAssociated MakeAssociatedProps()
        {
            PropertyElementGroup_Range newGroup = NewGroup();
            newGroup.InitElementGroup(_manageLIB);
            newGroup.Define();
            return newGroup;
        }

        public override PropertyElementGroup GetDuplicateGroup()
        {
            PropertyElementGroup_Range newGroup = NewGroup();
            newGroup.IsMultiEdit_SingleTypeOnly = IsMultiEdit_SingleTypeOnly;
            newGroup.IsDuplicatedGroup = true;
            newGroup.InitElementGroup(_manageLIB);
            newGroup.Define();
            return newGroup;
        }

        /// <summary>
        /// Copies the enable state and both values. A dialog copy then takes the format of its own
        /// tag.
        /// </summary>
        public override void MoveElementsValue(PropertyElementGroup fromGroup)
        {
            PropertyElementGroup_Range fromRange = fromGroup as PropertyElementGroup_Range;
            if (fromRange != null)
            {
                PropertyElement_Bool root = rangeRootElement as PropertyElement_Bool;
                PropertyElement_Bool fromRoot = fromRange.rangeRootElement as PropertyElement_Bool;
                if (root != null && fromRoot != null)
                {
                    root.Checked = fromRoot.Checked;
                }
                rangeMinElement.Value = fromRange.rangeMinElement.Value;
                rangeMaxElement.Value = fromRange.rangeMaxElement.Value;

                if (IsDuplicatedGroup || DuplicateFrom != null)
                {
                    SetFormatMode();
                }
            }
        }

        public override void SaveElements()
        {
            if (rangeRootElement is PropertyElement_Bool)
            {
                rangeRootElement.SaveElementValue();
            }
            rangeMinElement.SaveElementValue();
            rangeMaxElement.SaveElementValue();
        }
    }
}
