/*
 * Manages a property group of total digits, fractional digits and an optional data type combo
 * whose choices and limits follow the data type of the associated tag. OnAssociatedTagChanged and
 * the data type combo's value changes both drive the same sequence: pick the allowed data types,
 * clamp the digit limits, and raise OnDataTypeSelectedChanged for listeners such as a scaling
 * group. Clamping and resetting the data type are held back by _Load_TotalDigits until
 * OnLoadComplete_AllSelectedObjects has run. This keeps values from being overwritten while they
 * are still loading. GetDuplicateGroup and MakeAssociatedProps create fresh copies of the group,
 * and MoveElementsValue copies values between groups.
 */
using System;
using PPGLIB_Managed;
using PPGLIB_CLI;

namespace Manage_PropertyList
{
    public class PropertyElementGroup_TotalFractDigits : PropertyElementGroup_TagAssociated
    {
        /// <summary>
        /// A zero DispID_GroupRoot gives a plain heading row instead of an enable checkbox. A zero
        /// DispID_DataType leaves out the data type combo entirely, so dataTypeElement stays null.
        /// </summary>
        public ushort DispID_GroupRoot { get; set; }
        public ushort SearchDispID_Root { get; set; }
        public string GroupRootName { get; set; }
        public ushort DispID_TotalDigits { get; set; }
        public ushort DispID_FractDigits { get; set; }
        public ushort DispID_DataType { get; set; }

        public PropertyElement GroupRootElement;
        protected PropertyElement_NumericSpin totalDigitsElement;
        protected PropertyElement_NumericSpin fractDigitsElement;
        protected PropertyElement_IntCombo dataTypeElement;
        /// <summary>
        /// False until all selected objects have loaded. While false, SetTotalFractMinMax does
        /// nothing and SetDataTypeItem keeps the current value even if the new item list does not
        /// contain it.
        /// </summary>
        protected bool _Load_TotalDigits = false;

        /// <summary>
        /// True only when a data type combo exists and its value is indeterminate.
        /// </summary>
        public bool IndeterminateDataType 
        {
            get
            {
                return dataTypeElement != null && dataTypeElement.Indeterminate;
            }
        }

        public PropertyElementGroup_TotalFractDigits() : base()
        {
            GroupRootName = "";
        }

        public virtual void Define()
        {
            if (DispID_GroupRoot != 0)
            {
                GroupRootElement = new PropertyElement_Bool()
                {
                    Text = "Enable", SearchDispID = SearchDispID_Root
                };
                AddDefine(RootElement, GroupRootElement,
                    GroupRootName, DispID_GroupRoot,
                    new XmlFileAttrInfo(), true);
            }
            else 
            {
                GroupRootElement = new PropertyElement();
                AddDefine(RootElement, GroupRootElement,
                    GroupRootName, 0, new XmlFileAttrInfo(), true);
            }
            Define_TotalFract(GroupRootElement);
        } // Define()

        protected void Define_TotalFract(PropertyElement parentElement)
        {
            // Total digits range from 1 to 11 and fractional digits from 0 to 11.
            // SetTotalDigitsMaximum narrows both later to suit the tag type.
            totalDigitsElement = new PropertyElement_NumericSpin() { Min = 1, Max = 11 };
            AddDefine(parentElement, totalDigitsElement,
                "Total Digits",
                DispID_TotalDigits, new XmlFileAttrInfo(), true);
            fractDigitsElement = new PropertyElement_NumericSpin() { Min = 0, Max = 11 };
            AddDefine(parentElement, fractDigitsElement, 
                "Fractional Digits",
                DispID_FractDigits, new XmlFileAttrInfo(), true);

            if (DispID_DataType != 0)
            {
                dataTypeElement = new PropertyElement_IntCombo();
                SetDataTypeItem();
                AddDefine(parentElement, dataTypeElement,
                    "Data Type",
                    DispID_DataType, new XmlFileAttrInfo(), true);
                // Data type edits are routed through the same limit update and change notification
                // that OnAssociatedTagChanged uses.
                dataTypeElement.OnElementValueChanged +=
                    new EventHandler(dataTypeElement_OnElementValueChanged);
            } // dataTypeElement 있을 경우


            _Load_TotalDigits = false;
            // Defining the elements again resets the load gate, and every total digits save
            // re-applies the fractional limit.
            totalDigitsElement.OnSaveComplete += new EventHandler(totalDigitsElement_OnSaveComplete);
        }  // Define_TotalFract()

        /// <summary>
        /// Opens the load gate, then applies the limits and notifies listeners using the values
        /// that were just loaded.
        /// </summary>
        public override void OnLoadComplete_AllSelectedObjects()
        {
            base.OnLoadComplete_AllSelectedObjects();
            _Load_TotalDigits = true;
            SetTotalFractMinMax();
            Call_OnDataTypeSelectedChanged();
        }

        /// <summary>
        /// The copy keeps every DispID at 0, so it has a plain root row and no data type combo.
        /// When the dialog's values are moved back, only the root check state and the digit values
        /// can carry over.
        /// </summary>
        protected override PropertyElementGroup_TagAssociated MakeAssociatedProps()
        {
            PropertyElementGroup_TotalFractDigits newElementGroup =
                new PropertyElementGroup_TotalFractDigits();
            newElementGroup.InitElementGroup(_manageLIB);
            newElementGroup.Define();
            return newElementGroup;
        } // makeAssociatedProps()


        /// <summary>
        /// Does nothing until a tag is associated. The data type combo follows the tag's
        /// visibility, but while its value is indeterminate the two digit rows are hidden even if
        /// the combo is shown.
        /// </summary>
        protected void SetControlsVisible()
        {
            if (AssociatedTagElement != null)
            {
                bool fVisibility = GetVisible_AssocitatedTag();
                if (dataTypeElement != null)
                {
                    dataTypeElement.IsElementVisible = fVisibility;
                    if (dataTypeElement.Indeterminate) fVisibility = false;
                }
                totalDigitsElement.IsElementVisible = fVisibility;
                fractDigitsElement.IsElementVisible = fVisibility;
                GroupRootElement.UpdateRow(true);
            }
        } // SetControlsVisible()

        /// <summary>
        /// A float tag always gives Format_Float. A signed int or signed long tag gives
        /// Format_Octal for data type 2 and Format_Hex for data type 3, but only when the combo
        /// exists. Every other case, including the case where no tag is associated, falls back to
        /// Format_Decimal.
        /// </summary>
        public PropertyGridCell_NumText.FormatStyle CurrentFormatStyle
        {
            get
            {
                if (AssociatedTagElement != null)
                {
                    if (AssociatedTagElement.SelectedTagDataType ==
                        TagDataType.TAG_DATA_TYPE_FLOAT)
                    {
                        return PropertyGridCell_NumText.FormatStyle.Format_Float;
                    }
                    if(dataTypeElement != null)
                    {
                        if (AssociatedTagElement.SelectedTagDataType == TagDataType.TAG_DATA_TYPE_SIGNED_INT ||
                            AssociatedTagElement.SelectedTagDataType == TagDataType.TAG_DATA_TYPE_SIGNED_LONG)
                        {
                            if (dataTypeElement.Value == 2)     // octal
                                return PropertyGridCell_NumText.FormatStyle.Format_Octal;
                            else if (dataTypeElement.Value == 3)// hex
                                return PropertyGridCell_NumText.FormatStyle.Format_Hex;

                        }
                    }
                }
                return PropertyGridCell_NumText.FormatStyle.Format_Decimal;
            }
        } // CurrentFormatStyle


        #region DataType EventHandler
        // OnDataTypeSelectedChanged Event
        public event EventHandler OnDataTypeSelectedChanged;
        void dataTypeElement_OnElementValueChanged(object sender, EventArgs e)
        {
            SetTotalFractMinMax();
            Call_OnDataTypeSelectedChanged();
        }
        /// <summary>
        /// Listeners receive this group as the sender and null event args.
        /// </summary>
        protected void Call_OnDataTypeSelectedChanged()
        {
            if (OnDataTypeSelectedChanged != null)
                OnDataTypeSelectedChanged(this, null);
        }
        #endregion

        /// <summary>
        /// The copy carries over the DispIDs and the root name, and it is marked as duplicated.
        /// That mark changes how MoveElementsValue handles the data type and the load gate.
        /// </summary>
        public override PropertyElementGroup GetDuplicateGroup()
        {
            PropertyElementGroup_TotalFractDigits retGroup =
                new PropertyElementGroup_TotalFractDigits()
                {
                    DispID_DataType = DispID_DataType,
                    DispID_TotalDigits = DispID_TotalDigits,
                    DispID_FractDigits = DispID_FractDigits,
                    DispID_GroupRoot = DispID_GroupRoot,
                    GroupRootName = GroupRootName,
                    IsDuplicatedGroup = true
                };
            retGroup.InitElementGroup(_manageLIB);
            retGroup.Define();
            return retGroup;
        }

        /// <summary>
        /// The root row and the digit rows are saved, and the data type row is saved only when it
        /// exists.
        /// </summary>
        public override void SaveElements()
        {
            GroupRootElement.SaveElementValue();
            totalDigitsElement.SaveElementValue();
            fractDigitsElement.SaveElementValue();
            if (dataTypeElement != null)
                dataTypeElement.SaveElementValue();
        }

        void totalDigitsElement_OnSaveComplete(object sender, EventArgs e)
        {
            SetTotalFractMinMax();
        }

        /// <summary>
        /// Order matters. SetDataTypeItem may reset the data type value before SetTotalFractMinMax
        /// reads it, and listeners are notified only after both steps have finished.
        /// </summary>
        public override void OnAssociatedTagChanged()
        {
            SetControlsVisible();
            SetDataTypeItem();
            SetTotalFractMinMax();
            Call_OnDataTypeSelectedChanged();
        }


        /// <summary>
        /// Chooses the largest total digit count for the tag type, using the combo value for signed
        /// types (0 when there is no combo). For example, signed int with data type 2 (octal) gives
        /// 6, with 3 (hex) gives 4, and otherwise gives 5. Signed long gives 11, 8 or 10 in the
        /// same way. Types not listed fall back to 11.
        /// </summary>
        protected void SetTotalFractMinMax()
        {
            if (AssociatedTagElement != null && _Load_TotalDigits)
            {
                int dataType = dataTypeElement != null ? dataTypeElement.Value : 0;
                switch (AssociatedTagElement.SelectedTagDataType)
                {
                    case TagDataType.TAG_DATA_TYPE_BYTE:
                        SetTotalDigitsMaximum(5); break;
                    case TagDataType.TAG_DATA_TYPE_LONG:
                        SetTotalDigitsMaximum(10); break;
                    case TagDataType.TAG_DATA_TYPE_SIGNED_INT:
                    case TagDataType.TAG_DATA_TYPE_NOT_SETTING:
                        if (dataType == 2)
                            SetTotalDigitsMaximum(6);
                        else if (dataType == 3)
                            SetTotalDigitsMaximum(4);
                        else
                            SetTotalDigitsMaximum(5);
                        break;
                    case TagDataType.TAG_DATA_TYPE_SIGNED_LONG:
                        if (dataType == 2)
                            SetTotalDigitsMaximum(11);
                        else if (dataType == 3)
                            SetTotalDigitsMaximum(8);
                        else
                            SetTotalDigitsMaximum(10);
                        break;
                    case TagDataType.TAG_DATA_TYPE_BCD_WORD:
                        SetTotalDigitsMaximum(4); break;
                    case TagDataType.TAG_DATA_TYPE_BCD_DWORD:
                        SetTotalDigitsMaximum(8); break;
                    case TagDataType.TAG_DATA_TYPE_FLOAT:
                        SetTotalDigitsMaximum(7); break;
                    default:
                        SetTotalDigitsMaximum(11); break;
                }
            }
        }

        /// <summary>
        /// Clamps the digit values to a new maximum, saving any value it changes. For example, a
        /// maximum of 4 with total digits 6 and fractional digits 5 saves total 4, sets Max to 4,
        /// then saves fractional 4.
        /// </summary>
        protected void SetTotalDigitsMaximum(decimal value)
        {
            // Lowers Min when the new maximum is below it, and moves the value there so the range
            // stays valid.
            if (totalDigitsElement.Min > value)
            {
                totalDigitsElement.Min = value;
                totalDigitsElement.Value = value;
            }
            if (totalDigitsElement.Value > value)
            {
                totalDigitsElement.Value = value;
                totalDigitsElement.SaveElementValue();
            }
            totalDigitsElement.Max = value;
            totalDigitsElement.UpdateRow();
            if (fractDigitsElement.Value > totalDigitsElement.Value)
            {
                fractDigitsElement.Value = totalDigitsElement.Value;
                fractDigitsElement.SaveElementValue();
            }
            // The fractional maximum follows totalDigitsElement.IndeterminateMin rather than its
            // Value.
            fractDigitsElement.Max = totalDigitsElement.IndeterminateMin;
            fractDigitsElement.UpdateRow();
        } // SetTotalDigitsMaximum()

        /// <summary>
        /// Rebuilds the data type choices for the tag type. Byte and long get 0 (Signed Decimal),
        /// the BCD types get 4, float gets 5, and every other type gets 1, 2 and 3.
        /// </summary>
        protected void SetDataTypeItem()
        {
            if (dataTypeElement != null && AssociatedTagElement != null)
            {
                int prevVal = dataTypeElement.Value;
                dataTypeElement.ClearItemDefine();
                if (AssociatedTagElement.SelectedTagDataType ==
                        TagDataType.TAG_DATA_TYPE_BYTE ||
                    AssociatedTagElement.SelectedTagDataType ==
                        TagDataType.TAG_DATA_TYPE_LONG)
                {
                    dataTypeElement.AddItemDefine(0, "Signed Decimal");
                }
                else if (AssociatedTagElement.SelectedTagDataType ==
                        TagDataType.TAG_DATA_TYPE_BCD_WORD ||
                    AssociatedTagElement.SelectedTagDataType ==
                        TagDataType.TAG_DATA_TYPE_BCD_DWORD)
                {
                    dataTypeElement.AddItemDefine(4, "BCD");
                }
                else if (AssociatedTagElement.SelectedTagDataType ==
                    TagDataType.TAG_DATA_TYPE_FLOAT)
                {
                    dataTypeElement.AddItemDefine(5, "Floating Point");
                }
                else
                {
                    dataTypeElement.AddItemDefine(1, "Unsigned Decimal");
                    dataTypeElement.AddItemDefine(2, "Octal");
                    dataTypeElement.AddItemDefine(3, "Hex");
                }

                // Once loading is complete, a previous value that is no longer offered is replaced
                // by the first item and saved. For example, switching from a signed int with Hex
                // (3) to a float leaves only 5, so 5 is selected and saved.
                if (_Load_TotalDigits)
                {
                    if (!dataTypeElement.ValueList.Contains(prevVal))
                    {
                        dataTypeElement.CurrentIndex = 0;
                        dataTypeElement.Value = dataTypeElement.ValueList[0];
                        dataTypeElement.SaveElementValue();
                    }
                }

                // Pushes the rebuilt item list to the combo's grid row.
                dataTypeElement.UpdateItemDefineToRow();
            }
        } // SetTotalFractItem()

        /// <summary>
        /// Copies values from another group of this type. Groups of any other type are ignored. The
        /// root check state is copied only when both roots are checkboxes, and the data type is
        /// copied only when both groups have the combo.
        /// </summary>
        public override void MoveElementsValue(PropertyElementGroup fromGroup)
        {
            PropertyElementGroup_TotalFractDigits fromTotalFractGroup =
                fromGroup as PropertyElementGroup_TotalFractDigits;
            if (fromTotalFractGroup != null)
            {
                PropertyElement_Bool group_Root = GroupRootElement as PropertyElement_Bool;
                PropertyElement_Bool fromGroup_Root = fromTotalFractGroup.GroupRootElement as PropertyElement_Bool;
                if (group_Root != null && fromGroup_Root != null)
                {
                    group_Root.Checked = fromGroup_Root.Checked;
                }
                if (dataTypeElement != null && fromTotalFractGroup.dataTypeElement != null)
                {
                    dataTypeElement.Value = fromTotalFractGroup.dataTypeElement.Value;
                    // A duplicate group whose copied data type is not in its own list falls back
                    // to the first item.
                    if(IsDuplicatedGroup &&
                        dataTypeElement.CurrentIndex < 0 &&
                        dataTypeElement.ValueList.Count > 0)
                    {
                        dataTypeElement.Value = dataTypeElement.ValueList[0];
                    }
                }
                totalDigitsElement.Value = fromTotalFractGroup.totalDigitsElement.Value;
                fractDigitsElement.Value = fromTotalFractGroup.fractDigitsElement.Value;
                // A duplicate opens its own load gate and applies the limits at once, so the
                // copied digit values are clamped to its tag type.
                if (IsDuplicatedGroup)
                {
                    _Load_TotalDigits = true;
                    SetTotalFractMinMax();
                }
            }
        } // moveElementsValue()

    }// class PropertyElementGroup_TotalFractDigits
} // namespace Manage_PropertyList
