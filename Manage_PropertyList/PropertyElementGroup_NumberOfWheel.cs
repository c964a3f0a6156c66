/*
 * Provides a number-of-wheels setting and a data type choice for a tag-bound display, both limited
 * by the associated tag's data type. Define builds the two rows under a root named by
 * GroupRootName and hooks their events. _Load_DataType stays false until OnLoadComplete_Own, or
 * MoveElementsValue on a duplicate, so list rebuilds and wheel limits leave loaded values alone
 * until then. After that, a change of data type or associated tag recomputes the wheel maximum,
 * clamps and saves the wheel count if needed, and raises OnDataTypeSelectedChanged, while
 * CurrentFormatStyle turns the same choices into a number format.
 */
using System;
using System.Linq;

namespace Manage_PropertyList
{
    public class PropertyElementGroup_NumberOfWheel  : PropertyElementGroup_TagAssociated 
    {
        public PropertyElement GroupRootElement;
        protected PropertyElement_NumericSpin noOfWheelElement;
        protected PropertyElement_IntCombo dataTypeElement;
        /// <summary>
        /// Gates SetNoOfWheelMax and the data type reset in SetDataTypeItem; Define sets it back to
        /// false.
        /// </summary>
        protected bool _Load_DataType;

        public PropertyElementGroup_NumberOfWheel()
        {
            GroupRootName = "Object Setup";
        }

        /// <summary>
        /// Must be set before Define, which reads it and the two display IDs when adding rows;
        /// GetDuplicateGroup copies all three for that reason.
        /// </summary>
        public string GroupRootName { get; set; }
        public ushort DispID_Wheels { get; set; }
        public ushort DispID_DataType { get; set; }
        public virtual void Define()
        {
            GroupRootElement = new PropertyElement();
            AddDefine(RootElement, GroupRootElement, GroupRootName);

            // The spin starts at 1 to 6; SetNoOfWheelMaximum later tightens Max for each data
            // type.
            noOfWheelElement = new PropertyElement_NumericSpin() { Min = 1, Max = 6, IsEqualCheck_MinMax = false };
            AddDefine(GroupRootElement, noOfWheelElement, "No. of wheels", DispID_Wheels);

            dataTypeElement = new PropertyElement_IntCombo() { IsEqualCheck_ComboItem = false };
            // Items are filled before the row is added; if there is no associated tag yet,
            // SetDataTypeItem adds nothing.
            SetDataTypeItem();
            AddDefine(GroupRootElement, dataTypeElement, "Data Type", DispID_DataType);

            _Load_DataType = false;
            dataTypeElement.OnElementValueChanged += new EventHandler(dataTypeElement_OnElementValueChanged);
            // Re-applies the wheel maximum each time the wheel count is saved.
            noOfWheelElement.OnSaveComplete += new EventHandler(totalDigitsElement_OnSaveComplete);
        }
        public override void OnLoadComplete_AllSelectedObjects()
        {
            base.OnLoadComplete_AllSelectedObjects();
        }
        public override void OnLoadComplete_Own()
        {
            base.OnLoadComplete_Own();

            // Loading is done, so the gate opens and the wheel maximum and listeners are brought
            // in line with the loaded values.
            _Load_DataType = true;
            SetNoOfWheelMax();
            Call_OnDataTypeSelectedChanged();
        }
        protected override PropertyElementGroup_TagAssociated MakeAssociatedProps()
        {
            PropertyElementGroup_NumberOfWheel newProps = new PropertyElementGroup_NumberOfWheel();
            newProps.InitElementGroup(_manageLIB);
            newProps.Define();

            return newProps;
        }
        protected void SetControlsVisible()
        {
            if (AssociatedTagElement != null)
            {
                // Both rows follow the associated tag's visibility; the wheel row is also hidden
                // while the data type is indeterminate.
                bool isVisible = GetVisible_AssocitatedTag();

                if (dataTypeElement != null)
                {
                    dataTypeElement.IsElementVisible = isVisible;
                }
                noOfWheelElement.IsElementVisible = isVisible && (dataTypeElement.Indeterminate == false);

                GroupRootElement.UpdateRow(true);

            }
        }

        //-------------------------------------------------------------------------------
        //
        public PropertyGridCell_NumText.FormatStyle CurrentFormatStyle
        {
            get
            {
                // REAL formats as float. DINT, SINT and Libtag format as octal for data type 2 and
                // as hex for 3. Everything else, including INT or no associated tag, formats as
                // decimal.
                if (AssociatedTagElement != null)
                {
                    if (AssociatedTagElement.SelectedTagDataType == PPGLIB_Managed.TagDataType.REAL)
                    {
                        return PropertyGridCell_NumText.FormatStyle.Format_Float;
                    }
                    else
                    {
                        if (dataTypeElement != null)
                        {
                            if (AssociatedTagElement.SelectedTagDataType == PPGLIB_Managed.TagDataType.DINT ||
                                AssociatedTagElement.SelectedTagDataType == PPGLIB_Managed.TagDataType.SINT ||
                                AssociatedTagElement.SelectedTagDataType == PPGLIB_Managed.TagDataType.Libtag)
                            {
                                if (dataTypeElement.Value == 2)
                                {
                                    return PropertyGridCell_NumText.FormatStyle.Format_Octal;
                                }
                                else if (dataTypeElement.Value == 3)
                                {
                                    return PropertyGridCell_NumText.FormatStyle.Format_Hex;
                                }
                            }
                        }

                    }
                }
                return PropertyGridCell_NumText.FormatStyle.Format_Decimal;
            }
        }
        //
        public event EventHandler OnDataTypeSelectedChanged;
        private void dataTypeElement_OnElementValueChanged(object sender, EventArgs e)
        {
            SetNoOfWheelMax();
            Call_OnDataTypeSelectedChanged();
        }
        /// <summary>
        /// Raised with this group as the sender and null event args.
        /// </summary>
        protected void Call_OnDataTypeSelectedChanged()
        {
            if (OnDataTypeSelectedChanged != null)
            {
                OnDataTypeSelectedChanged(this, null);
            }
        }
        public override PropertyElementGroup GetDuplicateGroup()
        {
            PropertyElementGroup_NumberOfWheel newPropGroup = new PropertyElementGroup_NumberOfWheel() {
                DispID_DataType = this.DispID_DataType,
                DispID_Wheels = this.DispID_Wheels,
                GroupRootName = this.GroupRootName,
                IsDuplicatedGroup = true
            };
            newPropGroup.InitElementGroup(_manageLIB);
            newPropGroup.Define();

            return newPropGroup;
        }
        public override void SaveElements()
        {
            noOfWheelElement.SaveElementValue();
            dataTypeElement.SaveElementValue();
        }

        private void totalDigitsElement_OnSaveComplete(object sender, EventArgs e)
        {
            SetNoOfWheelMax();
        }
        public override void OnAssociatedTagChanged()
        {
            // Order matters: SetDataTypeItem may switch the data type to one the new tag allows,
            // and SetNoOfWheelMax must read that new value before listeners are told.
            SetControlsVisible();
            SetDataTypeItem();
            SetNoOfWheelMax();
            Call_OnDataTypeSelectedChanged();
        }
        protected void SetNoOfWheelMax()
        {
            // Limits by type: DINT or Libtag allow 6 wheels for Octal (2), 4 for Hex (3) and 5
            // otherwise; INT allows 4; any other data type keeps the current limit.
            if (AssociatedTagElement != null && _Load_DataType)
            {
                int dataType = dataTypeElement == null ? 0 : dataTypeElement.Value;
                switch (AssociatedTagElement.SelectedTagDataType)
                {
                    case PPGLIB_Managed.TagDataType.DINT:
                    case PPGLIB_Managed.TagDataType.Libtag:
                        {
                            if (dataType == 2)
                            {
                                SetNoOfWheelMaximum(6);
                            }
                            else if (dataType == 3)
                            {
                                SetNoOfWheelMaximum(4);
                            }
                            else
                            {
                                SetNoOfWheelMaximum(5);
                            }
                        }
                        break;
                    case PPGLIB_Managed.TagDataType.INT:
                        {
                            SetNoOfWheelMaximum(4);
                        }
                        break;
                }
            }
        }
        protected void SetNoOfWheelMaximum(decimal value)
        {
            // If the new maximum is below Min, Min drops to it. A count above the maximum is
            // clamped and saved; for example, 6 wheels on a DINT switched to Hex becomes 4 and is
            // stored. Max is set last, then the row is redrawn.
            if (noOfWheelElement.Min > value)
            {
                noOfWheelElement.Min = value;
                noOfWheelElement.Value = value;
            }
            if (noOfWheelElement.Value > value)
            {
                noOfWheelElement.Value = value;
                noOfWheelElement.SaveElementValue();
            }
            noOfWheelElement.Max = value;
            noOfWheelElement.UpdateRow(false);
        }

        protected void SetDataTypeItem()
        {
            if (dataTypeElement != null && AssociatedTagElement != null)
            {
                // INT tags offer only BCD (4); other types offer Unsigned Decimal (1), Octal (2)
                // and Hex (3). Once loaded, a previous value that is no longer offered is replaced
                // by the first item and saved; for example, Hex (3) becomes BCD (4) when the tag
                // turns INT.
                int curValue = dataTypeElement.Value;
                dataTypeElement.ClearItemDefine(); 
                //
                if (AssociatedTagElement.SelectedTagDataType == PPGLIB_Managed.TagDataType.INT)
                {
                    dataTypeElement.AddItemDefine(4, "BCD");
                }
                else 
                {
                    dataTypeElement.AddItemDefine(1, "Unsigned Decimal");
                    dataTypeElement.AddItemDefine(2, "Octal");
                    dataTypeElement.AddItemDefine(3, "Hex");
                }

                if (_Load_DataType && dataTypeElement.ValueList.Contains(curValue) == false)
                {
                    dataTypeElement.CurrentIndex = 0;
                    dataTypeElement.Value = dataTypeElement.ValueList[0];
                    dataTypeElement.SaveElementValue();
                }

                dataTypeElement.UpdateItemDefineToRow();
            }
        }
        public override void MoveElementsValue(PropertyElementGroup fromGroup)
        {
            PropertyElementGroup_NumberOfWheel fromPropItem = fromGroup as PropertyElementGroup_NumberOfWheel;
            if (fromPropItem != null)
            {
                // Copies both values. On a duplicate, the gate is opened so the copied values
                // count as loaded, then the wheel maximum and listeners are updated.
                dataTypeElement.Value = fromPropItem.dataTypeElement.Value;
                noOfWheelElement.Value = fromPropItem.noOfWheelElement.Value;
                if (this.DuplicateFrom != null)
                {
                    _Load_DataType = true;
                    SetNoOfWheelMax();
                    Call_OnDataTypeSelectedChanged();
                }
            }
        }
    }
}
