/*
 * Builds and runs an alarm band section of a property list: four threshold bands (low low, low,
 * high, high high) plus a normal band that has only a color. Each threshold band has an enable
 * check, a color, a Static/Tag type choice, a static value and a tag. Define creates the rows and
 * collects the four bands into alarmBandControls, lowest first, and the other band methods work
 * through that list, so Define must run first. Type changes switch whether the value row or the
 * tag row is editable. The verify callbacks keep enabled static values in strictly rising order
 * and require a tag before a band can be enabled or set to Tag, and a change of associated tag
 * retypes the value and tag rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Manage_PropertyList
{
    public class PropertyElementGroup_AlarmBand : PropertyElementGroup_TagAssociated
    {
        /// <summary>
        /// Holds the five elements of one threshold band, so the band logic can be written once and
        /// applied to each entry of alarmBandControls.
        /// </summary>
        protected class AlarmBandStruct
        {
            public PropertyElement_Bool AlarmElement { get; set; }
            public PropertyElement_Color ColorElement{ get; set; }
            public PropertyElement_IntCombo TypeElement{ get; set; }
            public PropertyElement_Numeric ValueElement{ get; set; }
            public PropertyElement_Tag TagElement { get; set; }
        }
        /// <summary>
        /// Named fields for each band's elements; after Define the same objects can also be reached
        /// through alarmBandControls, which is what the band loops use.
        /// </summary>
        protected PropertyElement_Bool lowlowAlarmElement;
        protected PropertyElement_Color lowlowColorElement;
        protected PropertyElement_IntCombo lowlowTypeElement;
        protected PropertyElement_Numeric lowlowValueElement;
        protected PropertyElement_Tag lowlowTagElement;
        protected PropertyElement_Bool lowAlarmElement;
        protected PropertyElement_Color lowColorElement;
        protected PropertyElement_IntCombo lowTypeElement;
        protected PropertyElement_Numeric lowValueElement;
        protected PropertyElement_Tag lowTagElement;
        /// <summary>
        /// The normal band is a plain header with only a color under it, so it is kept out of
        /// alarmBandControls and handled on its own in MoveElementsValue and SaveElements.
        /// </summary>
        protected PropertyElement normalAlarmElement;
        protected PropertyElement_Color normalColorElement;

        protected PropertyElement_Bool highAlarmElement;
        protected PropertyElement_Color highColorElement;
        protected PropertyElement_IntCombo highTypeElement;
        protected PropertyElement_Numeric highValueElement;
        protected PropertyElement_Tag highTagElement;
        protected PropertyElement_Bool highhighAlarmElement;
        protected PropertyElement_Color highhighColorElement;
        protected PropertyElement_IntCombo highhighTypeElement;
        protected PropertyElement_Numeric highhighValueElement;
        protected PropertyElement_Tag highhighTagElement;

        public PropertyElementGroup_AlarmBand()
        {
        }
        //
        protected override PropertyElementGroup_TagAssociated MakeAssociatedProps()
        {
            // Builds a new, fully defined group with the same library, initialized before Define
            // adds its rows.
            PropertyElementGroup_AlarmBand newProps = new PropertyElementGroup_AlarmBand();
            newProps.InitElementGroup(_manageLIB);
            newProps.Define();

            return newProps;
        }
        public override PropertyElementGroup GetDuplicateGroup()
        {
            // The duplicate is marked as duplicated and built from scratch by Define, so it starts
            // without this group's values; MoveElementsValue can copy them in.
            PropertyElementGroup_AlarmBand newPropGroup = new PropertyElementGroup_AlarmBand() { IsDuplicatedGroup = true };
            newPropGroup.InitElementGroup(_manageLIB);
            newPropGroup.Define();

            return newPropGroup;
        }
        public override void MoveElementsValue(PropertyElementGroup fromGroup)
        {
            // Acts only when the source is also an alarm band group; a source of any other type is
            // ignored and raises no error.
            PropertyElementGroup_AlarmBand fromObjGroup = fromGroup as PropertyElementGroup_AlarmBand;
            if (fromObjGroup != null)
            {
                normalColorElement.ColorValue = fromObjGroup.normalColorElement.ColorValue;
                // Bands are matched by index, so index 0 to 3 must mean the same band (low low to
                // high high) in both groups, as Define guarantees.
                for (int loop = 0; loop < alarmBandControls.Count; loop++)
                {
                    alarmBandControls[loop].AlarmElement.Checked = fromObjGroup.alarmBandControls[loop].AlarmElement.Checked;
                    alarmBandControls[loop].ColorElement.ColorValue = fromObjGroup.alarmBandControls[loop].ColorElement.ColorValue;
                    alarmBandControls[loop].TypeElement.Value = fromObjGroup.alarmBandControls[loop].TypeElement.Value;

                    // A copied tag is kept only if its data type fits the tag group of this
                    // group's associated tag; otherwise the band's tag is cleared to ID 0, which
                    // GetIsTagSelected treats as no tag.
                    PPGLIB_Managed.TAGINFO tagInfo = _manageLIB.GetTagInfoFromID(fromObjGroup.alarmBandControls[loop].TagElement.TagID, false);
                    bool isMatchTagDataType = PPGLIB_Managed.TagManage.CompareTagDataType(tagInfo, PPGLIB_Managed.TagManage.GetTagGroupFromTagDataType(AssociatedTagElement.SelectedTagDataType));
                    if (isMatchTagDataType)
                    {
                        alarmBandControls[loop].TagElement.TagID = fromObjGroup.alarmBandControls[loop].TagElement.TagID;
                    }
                    else
                    {
                        alarmBandControls[loop].TagElement.TagID = 0;
                    }
                }
            }
        }
        public override void SaveElements()
        {
            normalColorElement.SaveElementValue();
            foreach(AlarmBandStruct alarmItem in alarmBandControls)
            {
                alarmItem.AlarmElement.SaveElementValue();
                alarmItem.ColorElement.SaveElementValue();
                alarmItem.TagElement.SaveElementValue();
                alarmItem.TypeElement.SaveElementValue();
            }
        }
        public override void OnAssociatedTagChanged()
        {
            // Each band's tag picker is narrowed to the associated tag's group, and its static
            // value takes the tag's data type for range checks. The value is formatted as float
            // only for REAL and as decimal otherwise, and the row is redrawn so the new format
            // shows.
            foreach (AlarmBandStruct alarmItem in alarmBandControls)
            {
                alarmItem.TagElement.SelectableTagGroup = PPGLIB_Managed.TagManage.GetTagGroupFromTagDataType(AssociatedTagElement.SelectedTagDataType);
                alarmItem.ValueElement.RangeDataType = AssociatedTagElement.SelectedTagDataType;
                alarmItem.ValueElement.FormatMode = AssociatedTagElement.SelectedTagDataType == PPGLIB_Managed.TagDataType.REAL ? 
                    PropertyGridCell_NumText.FormatStyle.Format_Float : PropertyGridCell_NumText.FormatStyle.Format_Decimal;
                alarmItem.ValueElement.UpdateRow(false);
            }
        }

        public void ReloadValueElements()
        {
            // Only the static value rows are reloaded; the enable, color, type and tag rows keep
            // their current state.
            foreach (AlarmBandStruct alarmItem in alarmBandControls)
            {
                alarmItem.ValueElement.LoadElementValue();
                alarmItem.ValueElement.SetIsChangeValueOn();
                alarmItem.ValueElement.UpdateRow(false);
            }
        }

        public void SetAlarmBandValue(ObjDefine obj, decimal value, decimal diff)
        {
            // Writes a rising series of static values into obj, one per band in list order,
            // stepping by diff / 5 in decimal. Example: value 10 and diff 100 give low low 10, low
            // 30, high 50 and high high 70, so the top band ends at value + 3 * diff / 5.
            foreach (AlarmBandStruct alarmItem in alarmBandControls)
            {
                SetAlarmBandValue_Obj(obj, alarmItem.ValueElement, value);
                value += diff / 5;
            }
        }

        protected void SetAlarmBandValue_Obj(ObjDefine obj, PropertyElement_Numeric target, decimal value)
        {
            // Does nothing if either the object or the target element is null.
            if (obj != null && target != null)
            {
                target.SetValueToObjDef(obj, value);
            }
        }

        protected List<AlarmBandStruct> alarmBandControls = new List<AlarmBandStruct>();

        /// <summary>
        /// Each call appends four more entries to alarmBandControls. MoveElementsValue,
        /// VerifyAlarmBandValue and the error code offset all assume exactly four entries in low
        /// low, low, high, high high order.
        /// </summary>
        public void Define()
        {

            // All rows below hang under this header; each band's color, type, value and tag rows
            // hang under that band's Enable row.
            PropertyElement alarmGroup = new PropertyElement();
            AddDefine(RootElement, alarmGroup, "Alarm Band");

            lowlowAlarmElement = new PropertyElement_Bool() { Text = "Enable" };
            AddDefine(alarmGroup, lowlowAlarmElement, "Low Low Alarm", 4897);
            lowlowColorElement = new PropertyElement_Color();
            AddDefine(lowlowAlarmElement, lowlowColorElement, "Color", 12522);
            lowlowTypeElement = new PropertyElement_IntCombo();
            // The type values are used elsewhere: 0 enables the Static value row, 1 enables the
            // Tag row, and the verify callbacks treat 1 as needing a tag.
            lowlowTypeElement.AddItemDefine(0, "Static");
            lowlowTypeElement.AddItemDefine(1, "Tag");
            AddDefine(lowlowAlarmElement, lowlowTypeElement, "Type", 8994);
            lowlowValueElement = new PropertyElement_Numeric() { IsMultiEdit = false };
            AddDefine(lowlowAlarmElement, lowlowValueElement, "Static", 21283);
            lowlowTagElement = new PropertyElement_Tag(PPGLIB_Managed.TagGroup.All_Tags, PPGLIB_Managed.TagIOType.All);
            AddDefine(lowlowAlarmElement, lowlowTagElement, "Tag", 12407);

            lowAlarmElement = new PropertyElement_Bool() { Text = "Enable" };
            AddDefine(alarmGroup, lowAlarmElement, "Low Alarm", 4900);
            lowColorElement = new PropertyElement_Color();
            AddDefine(lowAlarmElement, lowColorElement, "Color", 12523);
            lowTypeElement = new PropertyElement_IntCombo();
            lowTypeElement.AddItemDefine(0, "Static");
            lowTypeElement.AddItemDefine(1, "Tag");
            AddDefine(lowAlarmElement, lowTypeElement, "Type", 8997);
            lowValueElement = new PropertyElement_Numeric();
            AddDefine(lowAlarmElement, lowValueElement, "Static", 21286);
            lowTagElement = new PropertyElement_Tag(PPGLIB_Managed.TagGroup.All_Tags, PPGLIB_Managed.TagIOType.All);
            AddDefine(lowAlarmElement, lowTagElement, "Tag", 12408);

            normalAlarmElement = new PropertyElement();
            AddDefine(alarmGroup, normalAlarmElement, "Normal");
            normalColorElement = new PropertyElement_Color();
            AddDefine(normalAlarmElement, normalColorElement, "Color", 12521);

            highAlarmElement = new PropertyElement_Bool() { Text = "Enable" };
            AddDefine(alarmGroup, highAlarmElement, "High Alarm", 4903);
            highColorElement = new PropertyElement_Color();
            AddDefine(highAlarmElement, highColorElement, "Color", 12524);
            highTypeElement = new PropertyElement_IntCombo();
            highTypeElement.AddItemDefine(0, "Static");
            highTypeElement.AddItemDefine(1, "Tag");
            AddDefine(highAlarmElement, highTypeElement, "Type", 9000);
            highValueElement = new PropertyElement_Numeric();
            AddDefine(highAlarmElement, highValueElement, "Static", 21289);
            highTagElement = new PropertyElement_Tag(PPGLIB_Managed.TagGroup.All_Tags, PPGLIB_Managed.TagIOType.All);
            AddDefine(highAlarmElement, highTagElement, "Tag", 12409);

            highhighAlarmElement = new PropertyElement_Bool() { Text = "Enable" };
            AddDefine(alarmGroup, highhighAlarmElement, "High High Alarm", 4906);
            highhighColorElement = new PropertyElement_Color();
            AddDefine(highhighAlarmElement, highhighColorElement, "Color", 12525);
            highhighTypeElement = new PropertyElement_IntCombo();
            highhighTypeElement.AddItemDefine(0, "Static");
            highhighTypeElement.AddItemDefine(1, "Tag");
            AddDefine(highhighAlarmElement, highhighTypeElement, "Type", 9003);
            highhighValueElement = new PropertyElement_Numeric();
            AddDefine(highhighAlarmElement, highhighValueElement, "Static", 21292);
            highhighTagElement = new PropertyElement_Tag(PPGLIB_Managed.TagGroup.All_Tags, PPGLIB_Managed.TagIOType.All);
            AddDefine(highhighAlarmElement, highhighTagElement, "Tag", 12410);

            // This order decides the neighbors compared in VerifyAlarmBandValue and each band's
            // error code, so it must stay lowest to highest.
            alarmBandControls.Add(new AlarmBandStruct() { AlarmElement = lowlowAlarmElement, ColorElement = lowlowColorElement, TypeElement = lowlowTypeElement, ValueElement = lowlowValueElement, TagElement = lowlowTagElement });
            alarmBandControls.Add(new AlarmBandStruct() { AlarmElement = lowAlarmElement, ColorElement = lowColorElement, TypeElement = lowTypeElement, ValueElement = lowValueElement, TagElement = lowTagElement });
            alarmBandControls.Add(new AlarmBandStruct() { AlarmElement = highAlarmElement, ColorElement = highColorElement, TypeElement = highTypeElement, ValueElement = highValueElement, TagElement = highTagElement });
            alarmBandControls.Add(new AlarmBandStruct() { AlarmElement = highhighAlarmElement, ColorElement = highhighColorElement, TypeElement = highhighTypeElement, ValueElement = highhighValueElement, TagElement = highhighTagElement });

            // Wires every band to the shared handlers below, which find their band by comparing
            // the sender with the stored elements. Multi-edit is turned off for the type, value
            // and tag rows.
            foreach(AlarmBandStruct ctrl in alarmBandControls)
            {
                ctrl.TypeElement.IsMultiEdit = false;
                ctrl.ValueElement.IsMultiEdit = false;
                ctrl.TagElement.IsMultiEdit = false;
                ctrl.TypeElement.OnLoadComplete += new EventHandler(TypeElement_OnLoadComplete);
                ctrl.TypeElement.OnElementValueChanged += new EventHandler(TypeElement_OnElementValueChanged);
                ctrl.TypeElement.VerifyExec = new PropertyElement.VerifyDelegate(VerifyAlarmBandType);
                ctrl.ValueElement.VerifyExec = new PropertyElement.VerifyDelegate(VerifyAlarmBandValue);
                ctrl.ValueElement.OnElementValueChanged += new EventHandler(ValueElement_OnElementValueChanged);
                ctrl.AlarmElement.VerifyExec = new PropertyElement.VerifyDelegate(VerifyAlarmBandCheck);
                ctrl.AlarmElement.OnElementValueChanged += new EventHandler(AlarmElement_OnElementValueChanged);
            }
        }

        public bool GetIsTagSelected(ObjDefine obj)
        {
            // Returns true if any band holds a tag ID above zero for obj, whether or not that band
            // is enabled or set to Tag; returns false when none does.
            foreach(AlarmBandStruct ctrl in alarmBandControls)
            {
                if (ctrl.TagElement.GetValue(obj) > 0)
                {
                    return true;
                }
            }
            return false;
        }

        private void ValueElement_OnElementValueChanged(object sender, EventArgs e)
        {
        }

        private void AlarmElement_OnElementValueChanged(object sender, EventArgs e)
        {
            // Redraws only the band whose Enable element raised the event, passing true where the
            // other refreshes pass false.
            foreach (AlarmBandStruct ctrl in alarmBandControls)
            {
                if (sender == ctrl.AlarmElement)
                {

                    ctrl.AlarmElement.UpdateRow(true);
                    break;
                }
            }
        }
        /// <summary>
        /// Raised after a band's type changes and its value and tag rows are re-enabled; the sender
        /// is this group and the event args are null.
        /// </summary>
        public event EventHandler OnTypeElementChanged;
        private void TypeElement_OnElementValueChanged(object sender, EventArgs e)
        {
            SetAlarmBandValueEnable(sender);
            if (OnTypeElementChanged != null)
            {
                OnTypeElementChanged(this, null);
            }
        }

        /// <summary>
        /// Runs when a type element finishes loading, so the value/tag enable state matches the
        /// loaded type before any user edit.
        /// </summary>
        private void TypeElement_OnLoadComplete(object sender, EventArgs e)
        {
            SetAlarmBandValueEnable(sender);
        }

        protected void SetAlarmBandValueEnable(object sender)
        {
            // Type 0 enables only the static value, 1 enables only the tag, and any other value
            // disables both; both rows are redrawn. A sender that is not a band's type element
            // changes nothing.
            foreach(AlarmBandStruct ctrl in alarmBandControls)
            {
                if (sender == ctrl.TypeElement)
                {
                    ctrl.ValueElement.IsEnable_Element = ctrl.TypeElement.Value == 0;
                    ctrl.TagElement.IsEnable_Element = ctrl.TypeElement.Value == 1;

                    ctrl.ValueElement.UpdateRow(false);
                    ctrl.TagElement.UpdateRow(false);

                    break;
                }
            }
        }

        /// <summary>
        /// Choosing Tag (1) passes if the sending band already has a tag set, or if
        /// SetTagFromTagDBDirect manages to set one; otherwise the change is rejected. Choosing
        /// Static, or args of another type, always passes.
        /// </summary>
        protected bool VerifyAlarmBandType(PropertyElement sender, EventArgs args, bool isShowErrorDlg = true)
        {
            PL_ComboValidateEventArgs valueArgs = args as PL_ComboValidateEventArgs;
            if (valueArgs != null)
            {
                int newValue = (int)valueArgs.Value;
                if (newValue == 1) //tag
                {
                    for (int loop = 0; loop < alarmBandControls.Count; loop++ )
                    {
                        AlarmBandStruct alarmBand = alarmBandControls[loop];
                        if (alarmBand.TypeElement == sender)
                        {
                            if (alarmBand.TagElement.IsContainNotSetTag == false || alarmBand.TagElement.SetTagFromTagDBDirect())
                            {
                                break;
                            }
                            else
                            {
                                return false;
                            }
                        }
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// Enabling a band passes if its type is known and not Tag, or if a tag is already set, or
        /// if one can be set through SetTagFromTagDBDirect. The conditions are tried in that order,
        /// so the tag lookup runs only as the last option. Unchecking always passes.
        /// </summary>
        protected bool VerifyAlarmBandCheck(PropertyElement sender, EventArgs args, bool isShowErrorDlg = true)
        {
            PL_CheckValidateEventArgs sargs = args as PL_CheckValidateEventArgs;
            if (sargs != null && sargs.Checked)
            {
                for (int loop = 0; loop < alarmBandControls.Count; loop++ )
                {
                    AlarmBandStruct alarmBand = alarmBandControls[loop];
                    if (alarmBand.AlarmElement == sender)
                    {
                        if ((alarmBand.TypeElement.Value != 1 && alarmBand.TypeElement.Indeterminate == false) || 
                            alarmBand.TagElement.IsContainNotSetTag == false || alarmBand.TagElement.SetTagFromTagDBDirect())
                        {
                            break;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// A new static value must lie strictly between the nearest enabled Static bands on either
        /// side in list order. Disabled bands and Tag bands are skipped, so the comparison can
        /// reach past them to a band further away.
        /// </summary>
        protected bool VerifyAlarmBandValue(PropertyElement sender, EventArgs args, bool isShowErrorDlg = true)
        {
            PL_NumericTextValidateEventArgs valueArgs = args as PL_NumericTextValidateEventArgs;
            if (valueArgs != null)
            {
                for (int loop = 0; loop < alarmBandControls.Count; loop++ )
                {
                    AlarmBandStruct alarmBand = alarmBandControls[loop];
                    if (alarmBand.ValueElement == sender)
                    {
                        AlarmBandStruct lowCheckItem = null;
                        AlarmBandStruct highCheckItem = null;
                        // Searches down for the closest lower band that is enabled and Static; if
                        // there is none, lowCheckItem stays null and there is no lower bound.
                        for (int check = loop - 1; check >= 0; check--)
                        {
                            if (alarmBandControls[check].AlarmElement.Checked && alarmBandControls[check].TypeElement.Value == 0)
                            {
                                lowCheckItem = alarmBandControls[check];
                                break;
                            }
                        }
                        for (int check = loop + 1; check < alarmBandControls.Count; check++)
                        {
                            if (alarmBandControls[check].AlarmElement.Checked && alarmBandControls[check].TypeElement.Value == 0)
                            {
                                highCheckItem = alarmBandControls[check];
                                break;
                            }
                        }
                        bool isChecked = true;
                        // Example: low is 20 and high is 80, both enabled and Static. Entering 15
                        // for high fails (15 <= 20) and entering 80 for low fails (80 >= 80), so
                        // values equal to a neighbor are rejected.
                        if (lowCheckItem != null && valueArgs.Value <= lowCheckItem.ValueElement.Value)
                        {
                            isChecked = false;
                        }
                        if ( isChecked && highCheckItem != null && valueArgs.Value >= highCheckItem.ValueElement.Value)
                        {
                            isChecked = false;
                        }

                        if (isChecked)
                        {
                            break;
                        }
                        else
                        {
                            if (isShowErrorDlg)
                            {
                                // The error code is 183 plus the band index, so each of the four
                                // bands reports its own code, 183 to 186.
                                Int16 error =(Int16)(183 + loop);
                                _manageLIB.ErrorMessageBox_OK_Owner(valueArgs.Owner, error);
                            }
                            return false;
                        }
                    }
                }
            }
            return true;
        }
    }
}
