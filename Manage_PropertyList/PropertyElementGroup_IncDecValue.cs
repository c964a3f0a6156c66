using System;

using PPGLIB_Managed;

namespace Manage_PropertyList
{
    /// <summary>
    /// Data type and step amounts of the Increment/Decrement Value object. The data type choices
    /// follow the associated (write) tag's data type, and the amounts take the tag's value range
    /// and the chosen number format. With a range group given, an amount may not exceed the width
    /// of the enabled range.
    /// </summary>
    public class PropertyElementGroup_IncDecValue : PropertyElementGroup_TagAssociated
    {
        public ushort DispID_DataType { get; set; }
        public ushort DispID_Add { get; set; }
        public ushort DispID_Sub { get; set; }

        /// <summary>
        /// The range the steps must fit into; null means no range check.
        /// </summary>
        public PropertyElementGroup_Range RangeGroup { get; set; }

        public PropertyElement GroupRootElement;
        public PropertyElement_Numeric addAmountElement;
        public PropertyElement_Numeric subAmountElement;
        protected PropertyElement_IntCombo dataTypeElement;

        /// <summary>
        /// False until all selected objects are loaded; before that, a data type that the tag does
        /// not offer is left as stored.
        /// </summary>
        protected bool _Load_DataType = false;

        public PropertyElementGroup_IncDecValue()
            : base()
        {
        }

        public void Define()
        {
            GroupRootElement = new PropertyElement();
            AddDefine(RootElement, GroupRootElement, "Increment/Decrement");

            dataTypeElement = new PropertyElement_IntCombo();
            SetDataTypeItem();
            AddDefine(GroupRootElement, dataTypeElement, "Data Type", DispID_DataType);

            addAmountElement = new PropertyElement_Numeric();
            AddDefine(GroupRootElement, addAmountElement, "Increment Amount", DispID_Add);
            subAmountElement = new PropertyElement_Numeric();
            AddDefine(GroupRootElement, subAmountElement, "Decrement Amount", DispID_Sub);

            dataTypeElement.OnElementValueChanged += new EventHandler(dataTypeElement_OnElementValueChanged);
            addAmountElement.VerifyExec = VerifyAmount;
            subAmountElement.VerifyExec = VerifyAmount;
        }

        public override void OnLoadComplete_AllSelectedObjects()
        {
            base.OnLoadComplete_AllSelectedObjects();
            _Load_DataType = true;
        }

        /// <summary>
        /// Order matters: the choices are rebuilt before the format, which reads the chosen value.
        /// </summary>
        public override void OnAssociatedTagChanged()
        {
            SetControlsVisible();
            SetDataTypeItem();
            SetAmountFormat();
        }

        void dataTypeElement_OnElementValueChanged(object sender, EventArgs e)
        {
            SetAmountFormat();
        }

        protected TagDataType GetTagDataType()
        {
            if (AssociatedTagElement != null)
            {
                return AssociatedTagElement.SelectedTagDataType;
            }
            return TagDataType.TAG_DATA_TYPE_NOT_SETTING;
        }

        /// <summary>
        /// Data type and amounts are hidden while the selection mixes tag data types.
        /// </summary>
        protected void SetControlsVisible()
        {
            if (AssociatedTagElement != null && GroupRootElement != null)
            {
                bool isVisible = GetVisible_AssocitatedTag();
                dataTypeElement.IsElementVisible = isVisible;
                addAmountElement.IsElementVisible = isVisible;
                subAmountElement.IsElementVisible = isVisible;
                GroupRootElement.UpdateRow(true);
            }
        }

        /// <summary>
        /// Signed tags count in signed decimal (0), unsigned ones in unsigned decimal, octal or hex
        /// (1 to 3), BCD tags in BCD (4) and float tags in floating point (5); without a tag every
        /// choice is offered. After loading, a value the tag does not offer becomes the first
        /// choice and is saved.
        /// </summary>
        protected void SetDataTypeItem()
        {
            if (dataTypeElement == null)
            {
                return;
            }
            int prevValue = dataTypeElement.Value;
            dataTypeElement.ClearItemDefine();
            switch (GetTagDataType())
            {
                case TagDataType.Signed16:
                case TagDataType.Signed32:
                    dataTypeElement.AddItemDefine(0, "Signed Decimal");
                    break;
                case TagDataType.Unsigned16:
                case TagDataType.Unsigned32:
                    dataTypeElement.AddItemDefine(1, "Unsigned Decimal");
                    dataTypeElement.AddItemDefine(2, "Octal");
                    dataTypeElement.AddItemDefine(3, "Hex");
                    break;
                case TagDataType.BCD16:
                case TagDataType.BCD32:
                    dataTypeElement.AddItemDefine(4, "BCD");
                    break;
                case TagDataType.Float32:
                    dataTypeElement.AddItemDefine(5, "Floating Point");
                    break;
                default:
                    dataTypeElement.AddItemDefine(0, "Signed Decimal");
                    dataTypeElement.AddItemDefine(1, "Unsigned Decimal");
                    dataTypeElement.AddItemDefine(2, "Octal");
                    dataTypeElement.AddItemDefine(3, "Hex");
                    dataTypeElement.AddItemDefine(4, "BCD");
                    dataTypeElement.AddItemDefine(5, "Floating Point");
                    break;
            }

            dataTypeElement.Value = prevValue;
            if (_Load_DataType && !dataTypeElement.ValueList.Contains(prevValue))
            {
                dataTypeElement.Value = dataTypeElement.ValueList[0];
                dataTypeElement.SaveElementValue();
            }
            dataTypeElement.UpdateItemDefineToRow();
        }

        /// <summary>
        /// The amounts take the tag's value range and are entered as the data type shows them:
        /// floating point, octal, hex or decimal.
        /// </summary>
        protected void SetAmountFormat()
        {
            if (addAmountElement == null)
            {
                return;
            }
            PropertyGridCell_NumText.FormatStyle style;
            if (GetTagDataType() == TagDataType.Float || dataTypeElement.Value == 5)
            {
                style = PropertyGridCell_NumText.FormatStyle.Format_Float;
            }
            else if (dataTypeElement.Value == 2)
            {
                style = PropertyGridCell_NumText.FormatStyle.Format_Octal;
            }
            else if (dataTypeElement.Value == 3)
            {
                style = PropertyGridCell_NumText.FormatStyle.Format_Hex;
            }
            else
            {
                style = PropertyGridCell_NumText.FormatStyle.Format_Decimal;
            }

            foreach (PropertyElement_Numeric element in new PropertyElement_Numeric[] { addAmountElement, subAmountElement })
            {
                element.RangeDataType = GetTagDataType();
                element.FormatMode = style;
                element.UpdateRow(false);
            }
        }

        /// <summary>
        /// An amount must be above 0 and, while the range is on, not above the range that all
        /// selected objects share (lowest maximum - highest minimum). Message 255: value out of
        /// range.
        /// </summary>
        protected bool VerifyAmount(PropertyElement sender, EventArgs args, bool isShowErrorDlg = true)
        {
            PL_NumericTextValidateEventArgs e = args as PL_NumericTextValidateEventArgs;
            if (e != null)
            {
                bool isValid = e.Value > 0;
                if (isValid && RangeGroup != null && RangeGroup.rangeMinElement != null && RangeGroup.rangeMaxElement != null)
                {
                    PropertyElement_Bool rangeEnable = RangeGroup.rangeRootElement as PropertyElement_Bool;
                    if (rangeEnable == null || (rangeEnable.Checked && !rangeEnable.Indeterminate))
                    {
                        decimal width = RangeGroup.rangeMaxElement.IndeterminateMin - RangeGroup.rangeMinElement.IndeterminateMax;
                        isValid = e.Value <= width;
                    }
                }
                if (!isValid)
                {
                    if (isShowErrorDlg && _manageLIB != null)
                    {
                        _manageLIB.ErrorMessageBox_OK_Owner(e.Owner, 255);
                    }
                    return false;
                }
            }
            return true;
        }

        protected PropertyElementGroup_IncDecValue NewGroup()
        {
            return new PropertyElementGroup_IncDecValue()
            {
                DispID_DataType = DispID_DataType,
                DispID_Add = DispID_Add,
                DispID_Sub = DispID_Sub
            };
        }

        protected override PropertyElementGroup_TagAssociated MakeAssociatedProps()
        {
            PropertyElementGroup_IncDecValue newGroup = NewGroup();
            newGroup.InitElementGroup(_manageLIB);
            newGroup.Define();
            return newGroup;
        }

        public override PropertyElementGroup GetDuplicateGroup()
        {
            PropertyElementGroup_IncDecValue newGroup = NewGroup();
            newGroup.IsDuplicatedGroup = true;
            newGroup.InitElementGroup(_manageLIB);
            newGroup.Define();
            return newGroup;
        }

        /// <summary>
        /// Copies the data type and both amounts. A dialog copy then offers the choices of its own
        /// tag (falling back to the first one) and takes its format.
        /// </summary>
        public override void MoveElementsValue(PropertyElementGroup fromGroup)
        {
            PropertyElementGroup_IncDecValue fromIncDec = fromGroup as PropertyElementGroup_IncDecValue;
            if (fromIncDec != null)
            {
                dataTypeElement.Value = fromIncDec.dataTypeElement.Value;
                addAmountElement.Value = fromIncDec.addAmountElement.Value;
                subAmountElement.Value = fromIncDec.subAmountElement.Value;

                if (IsDuplicatedGroup || DuplicateFrom != null)
                {
                    _Load_DataType = true;
                    SetDataTypeItem();
                    SetAmountFormat();
                }
            }
        }

        public override void SaveElements()
        {
            dataTypeElement.SaveElementValue();
            addAmountElement.SaveElementValue();
            subAmountElement.SaveElementValue();
        }
    }
}
