/*
 * Defines the property-list rows for an analog meter object on top of the label definition, and
 * keeps those rows consistent as values change. LoadDefine_Object builds the tree of elements and
 * element groups, registers the tag-dependent groups with one complex group, calls the base
 * definition, and only then attaches event handlers and validators. After every selected object is
 * loaded, the tag data type decides whether the floating-point row is enabled and which tag groups
 * the tag picker offers. Edits to the range minimum or maximum reset each selected meter's alarm
 * band. A tag change that needs confirmation sets a flag, and the next value-changed event then
 * refreshes all tag-associated groups.
 */
using System;
using System.Linq;

using PPGLIB_CLI;
using PPGLIB_Managed;

namespace Manage_PropertyList
{
    /// <summary>
    /// Keeps as fields the elements and groups that its handlers read after definition; elements
    /// needed only while defining rows stay local to LoadDefine_Object.
    /// </summary>
    public class ObjDefine_AnalogMeter : ObjDefine_Label
    {
        /// <summary>
        /// Tag picker whose selected data type drives the floating-point row and the tag-associated
        /// groups, and, together with the alarm band group, the tag groups offered for selection.
        /// </summary>
        protected PropertyElement_Tag tagElement = null;
        protected PropertyElementGroup_TotalFractDigits totalFractGroup = null;
        protected PropertyElementGroup_Scaling scalingGroup = null;
        protected PropertyElementGroup_Range rangeGroup = null;
        /// <summary>
        /// Bundles the digits, range, scaling and alarm band groups so a tag change can be pushed
        /// to all four at once.
        /// </summary>
        protected PropertyElementGroup_TagAssociatedComplex tagAssociatedComplex = null;
        protected PropertyElement_Bool tickNumberElement = null;
        protected PropertyElement_NumericSpin floatingPTElement = null;
        protected PropertyElement_FontSize tickFontSizeElement = null;
        protected PropertyElement_FontInfo tickFontInfoElement = null;
        protected PropertyElementGroup_AlarmBand alarmBandGroup = null;
        protected PropertyElement_ObjectStyle objectStyleElement = null;

        /// <summary>
        /// Plain heading row with DispID 0; the Position and Angle spins are its children and are
        /// reloaded when the object style changes.
        /// </summary>
        protected PropertyElement angleElement = null;
        protected PropertyElement_NumericSpin anglePositionElement = null;
        protected PropertyElement_NumericSpin angleAngleElement = null;

        public ObjDefine_AnalogMeter(ManagedLibrary library, ObjectInfoCLI objInfo)
            : base(library, objInfo)
        {
            IsUsePassword = false;
        }

        public override void Dispose()
        {
            base.Dispose();
        }

        public override string ControlName_Formatted { get { return "Analog Meter"; } }

        protected override void LoadDefine_Object()
        {
            // Starts with every tag group selectable; SetTagSelectableDataType narrows this once
            // the objects are loaded.
            tagElement = new PropertyElement_Tag(TagGroup.All, TagIOType.InputOutput) { IsMultiEdit_SingleTypeOnly = true };
            // AddDefine takes the parent element, the new element, its display name and a DispID,
            // plus two more arguments that every call in this file passes as 0 and true.
            AddDefine(generalElement, tagElement, "Tag Name", 12389, 0, true);

            PropertyElement_IntCombo meterMovementElement = new PropertyElement_IntCombo();
            meterMovementElement.AddItemDefine(0, "Clockwise", null);
            meterMovementElement.AddItemDefine(1, "Counter Clockwise", null);
            AddDefine(generalElement, meterMovementElement, "Meter Movement", 9880, 0, true);


            PropertyElement_IntCombo needleStyleElement = new PropertyElement_IntCombo();
            needleStyleElement.AddItemDefine(0, "Thin Line", null);
            needleStyleElement.AddItemDefine(1, "Needle", null);
            AddDefine(generalElement, needleStyleElement, "Needle Style", 9058, 0, true);


            PropertyElement_Color needleColorElement = new PropertyElement_Color();
            AddDefine(generalElement, needleColorElement, "Needle Color", 12494, 0, true);

            PropertyElement_Color objBackColorElement = new PropertyElement_Color() { DispID_Effect = 13958, UseNoFill = true };
            AddDefine(generalElement, objBackColorElement, "Back Color", 12489, 0, true);


            PropertyElement_IntCombo fillEffectElement = new PropertyElement_IntCombo();
            fillEffectElement.AddItemDefine(0, "None", null);
            fillEffectElement.AddItemDefine(1, "Effect1", null);
            fillEffectElement.AddItemDefine(2, "Effect2", null);
            AddDefine(generalElement, fillEffectElement, "Fill Effect", 9928, 0, true);

            objectStyleElement = new PropertyElement_ObjectStyle() { ObjectStyleType = PropertyElement_ObjectStyle.ObjectStyleTypeEnum.AnalogMeter };
            objectStyleElement.InitObjectStyle(8);
            AddDefine(generalElement, objectStyleElement, "Object Style", 9844, 0, true);


            angleElement = new PropertyElement();
            AddDefine(RootElement, angleElement, "Angle", 0, 0, true);

            // Position accepts 0 to 360, while the span below starts at 1, so the Angle value can
            // never be 0.
            anglePositionElement = new PropertyElement_NumericSpin() { Min = 0, Max = 360 };
            AddDefine(angleElement, anglePositionElement, "Position", 13152, 0, true);

            angleAngleElement = new PropertyElement_NumericSpin() { Min = 1, Max = 360 };
            AddDefine(angleElement, angleAngleElement, "Angle", 13153, 0, true);


            //Show Divisions Group
            PropertyElement_Bool showDivisionsElement = new PropertyElement_Bool() { Text = "Enable", SearchDispID = 5775 };
            // A Bool element used as a group heading: the division rows, including the nested Tick
            // Number group, are added as its children.
            AddDefine(RootElement, showDivisionsElement, "Show Divisions", 5775, 0, true);

            PropertyElement_NumericSpin noOfMajorElement = new PropertyElement_NumericSpin() { Min = 1, Max = 20, SearchDispID = 13969 };
            AddDefine(showDivisionsElement, noOfMajorElement, "No. of Major", 13969, 0, true);

            PropertyElement_NumericSpin noOfMinorElement = new PropertyElement_NumericSpin() { Min = 0, Max = 20, SearchDispID = 13970 };
            AddDefine(showDivisionsElement, noOfMinorElement, "No. of Minor", 13970, 0, true);

            PropertyElement_Color divisionColorElement = new PropertyElement_Color();
            AddDefine(showDivisionsElement, divisionColorElement, "Division Color", 12493, 0, true);



            //Tick Number Group//
            tickNumberElement = new PropertyElement_Bool() { Text = "Enable" };
            AddDefine(showDivisionsElement, tickNumberElement, "Tick Number", 5779, 0, true);

            // Accepts 0 to 7 digits; SetTickNumberFloatEnable enables this row only for Real tags.
            floatingPTElement = new PropertyElement_NumericSpin() { Min = 0, Max = 7 };
            AddDefine(tickNumberElement, floatingPTElement, "Floating Point", 13972, 0, true);


            tickFontSizeElement = new PropertyElement_FontSize();
            AddDefine(tickNumberElement, tickFontSizeElement, "Tick Number Font Size", 12596, 0, true);

            tickFontInfoElement = new PropertyElement_FontInfo();
            // Shares DispID 12596 with the tick font size row; the two are tied together by
            // SetFontSettingPair just below.
            AddDefine(tickNumberElement, tickFontInfoElement, "Tick Number Font", 12596, 0, true);

            PropertyElement_FontInfo.SetFontSettingPair(tickFontInfoElement, tickFontSizeElement);

            // The tick number font takes its text color element from the division color row
            // instead of having its own.
            tickFontInfoElement.TextColorElement = divisionColorElement;


            // total digits/fraction digits group //
            totalFractGroup = new PropertyElementGroup_TotalFractDigits()
            {
                DispID_GroupRoot = 5781,
                SearchDispID_Root = 5781,
                DispID_TotalDigits = 9860,
                DispID_FractDigits = 9861,
                DispID_DataType = 0,
                GroupRootName = "Show Digital Display"
            };
            
            // Each group is initialised with the managed library, defines its own elements and is
            // then added under RootElement; the justify, color and font rows below hang off its
            // GroupRootElement, so they are added only after these calls.
            totalFractGroup.InitElementGroup(_manageLIB);
            totalFractGroup.Define();
            AddDefineGroup(RootElement, totalFractGroup);


            PropertyElement_IntCombo justifyElement = new PropertyElement_IntCombo() { SearchDispID = 9979 };
            justifyElement.AddItemDefine(0, "Leading Zeros", null);
            justifyElement.AddItemDefine(1, "Leading Spaces", null);
            justifyElement.AddItemDefine(2, "Trailing Spaces", null);
            AddDefine(totalFractGroup.GroupRootElement, justifyElement, "Justify", 9859, 0, true);


            PropertyElement_Color digitColorElement = new PropertyElement_Color() { SearchDispID = 12571 };
            AddDefine(totalFractGroup.GroupRootElement, digitColorElement, "Digit Color", 12505, 0, true);

            PropertyElement_FontSize fontSizeElement = new PropertyElement_FontSize();
            AddDefine(totalFractGroup.GroupRootElement, fontSizeElement, "Font Size", 12597, 0, true);

            PropertyElement_FontInfo fontInfoElement = new PropertyElement_FontInfo();
            // Paired with the font size row the same way as the tick number font, with the digit
            // color row as its text color.
            AddDefine(totalFractGroup.GroupRootElement, fontInfoElement, "Font", 12597, 0, true);

            PropertyElement_FontInfo.SetFontSettingPair(fontInfoElement, fontSizeElement);

            fontInfoElement.TextColorElement = digitColorElement;



            // range (min/max) group //
            rangeGroup = new PropertyElementGroup_Range()
            {
                DispID_Root = 0,
                DispID_Min = 21332,
                DispID_Max = 21333,
                IsMultiEdit_SingleTypeOnly = true
            };
            // The min and max elements this group defines are hooked at the end of
            // LoadDefine_Object to reset the alarm band.
            rangeGroup.InitElementGroup(_manageLIB);
            rangeGroup.Define();
            AddDefineGroup(RootElement, rangeGroup);


            // scaling option group //
            scalingGroup = new PropertyElementGroup_Scaling()
            {
                DispID_ScaleRoot = 4997,
                DispID_ScalePLC1 = 21382,
                DispID_ScalePLC2 = 21383,
                DispID_ScaleDisplay1 = 21384,
                DispID_ScaleDisplay2 = 21385
            };
            scalingGroup.InitElementGroup(_manageLIB);
            scalingGroup.Define();
            AddDefineGroup(RootElement, scalingGroup);


            alarmBandGroup = new PropertyElementGroup_AlarmBand();
            alarmBandGroup.InitElementGroup(_manageLIB);
            alarmBandGroup.Define();
            AddDefineGroup(RootElement, alarmBandGroup);


            // AssociatedTagElement is set on this complex in UpdateDigitsDataType, and it shows
            // the confirmation dialog in VerifyTagChanged.
            tagAssociatedComplex = new PropertyElementGroup_TagAssociatedComplex();
            tagAssociatedComplex.AddGroup(totalFractGroup);
            tagAssociatedComplex.AddGroup(rangeGroup);
            tagAssociatedComplex.AddGroup(scalingGroup);
            tagAssociatedComplex.AddGroup(alarmBandGroup);
            tagAssociatedComplex.InitElementGroup(_manageLIB);

            // Handlers are attached only after the base definition has run, so none of the
            // handlers below react to value changes raised while rows are being defined.
            base.LoadDefine_Object();

            // VerifyExec runs before a new tag is accepted; a false result from VerifyTagChanged
            // rejects the change.
            tagElement.VerifyExec = VerifyTagChanged;
            tagElement.OnElementValueChanged += tagElement_OnElementValueChanged;
            objectStyleElement.OnElementValueChanged += objectStyleElement_OnElementValueChanged;

            rangeGroup.rangeMinElement.OnElementValueChanged += rangeMinElement_OnElementValueChanged;
            rangeGroup.rangeMaxElement.OnElementValueChanged += rangeMaxElement_OnElementValueChanged;

            // A data type chosen in the digits group is forwarded to the range and scaling groups,
            // so all three follow one type.
            totalFractGroup.OnDataTypeSelectedChanged += rangeGroup.OnDataTypeSelectedChanged;
            totalFractGroup.OnDataTypeSelectedChanged += scalingGroup.OnDataTypeSelectedChanged;

            // Switching the alarm band type can change whether the tag picker must be restricted,
            // so the selectable groups are recomputed.
            alarmBandGroup.OnTypeElementChanged += new EventHandler(alarmBandGroup_OnTypeElementChanged);
        }

        void alarmBandGroup_OnTypeElementChanged(object sender, EventArgs e)
        {
            SetTagSelectableDataType();
        }


        /// <summary>
        /// Runs once all selected objects are loaded, because both calls read the loaded tag data
        /// type.
        /// </summary>
        protected override void OnLoadComplete_AllSelectedObjects()
        {
            base.OnLoadComplete_AllSelectedObjects();
            TagChanged();
            SetTagSelectableDataType();
        }
        /// <summary>
        /// Restricts the tag picker to the group of the current tag's data type when the alarm band
        /// reports a tag selected for this meter, or for a selected analog meter found before the
        /// first object of another type. Otherwise every group is offered, and with mixed tag data
        /// types the tag row is hidden instead.
        /// </summary>
        protected void SetTagSelectableDataType()
        {
            if ((tagElement != null) && (alarmBandGroup != null))
            {
                bool isTagSelectable = alarmBandGroup.GetIsTagSelected(this);

                if ((!isTagSelectable) && (IsMultiObjectSelected))
                {
                    foreach (ObjDefine obj in MultiSelectObjects)
                    {
                        // The scan stops at the first object that is not an analog meter, and
                        // isTagSelectable stays false because any earlier hit would already have
                        // ended the loop.
                        if (!(obj is ObjDefine_AnalogMeter)) { break; }

                        isTagSelectable = alarmBandGroup.GetIsTagSelected(obj);
                        if (isTagSelectable) { break; }
                    }
                }

                // With differing tag data types, the row is hidden and the method returns before
                // SelectableTagGroup is touched.
                if (tagElement.IndeterminateTagDataType)
                {
                    tagElement.IsElementVisible = false;
                    tagElement.UpdateRow();
                    return;
                }

                tagElement.IsElementVisible = true;
                tagElement.SelectableTagGroup = isTagSelectable ? TagManage.GetTagGroupFromTagDataType(tagElement.SelectedTagDataType) : TagGroup.All;
                tagElement.UpdateRow();
            }
        }

        void rangeMaxElement_OnElementValueChanged(object sender, EventArgs e)
        {
            ResetAlarmBandToRange();
        }
        void rangeMinElement_OnElementValueChanged(object sender, EventArgs e)
        {
            ResetAlarmBandToRange();
        }
        /// <summary>
        /// Applies the reset to this object and to each entry in MultiSelectObjects, then reloads
        /// the alarm band value rows so they show the new values.
        /// </summary>
        protected void ResetAlarmBandToRange()
        {
            ResetAlarmBandToRange_Obj(this);

            foreach (ObjDefine obj in MultiSelectObjects)
            {
                ResetAlarmBandToRange_Obj(obj);
            }

            alarmBandGroup.ReloadValueElements();
        }
        /// <summary>
        /// Places the alarm band one fifth of the way into the object's range and passes the whole
        /// range length. For min 0 and max 100, len is 100 and pos is 20. Objects that are not
        /// analog meters are skipped.
        /// </summary>
        protected void ResetAlarmBandToRange_Obj(ObjDefine obj)
        {
            if ((rangeGroup != null) && (rangeGroup.rangeMinElement != null) && (rangeGroup.rangeMaxElement != null) && (obj is ObjDefine_AnalogMeter))
            {
                Decimal min = rangeGroup.rangeMinElement.GetValueToObjDef(obj);
                Decimal max = rangeGroup.rangeMaxElement.GetValueToObjDef(obj);
                Decimal len = max - min;

                Decimal pos = min + (len / (Decimal)5);
                alarmBandGroup.SetAlarmBandValue(obj, pos, len);
            }
        }


        /// <summary>
        /// After a style change, both angle spins reload their values and the Angle heading row is
        /// updated.
        /// </summary>
        private void objectStyleElement_OnElementValueChanged(object sender, EventArgs e)
        {
            if ((angleAngleElement != null) && (anglePositionElement != null))
            {
                angleAngleElement.LoadElementValue();
                anglePositionElement.LoadElementValue();
                angleElement.UpdateRow(true);
            }
        }

        /// <summary>
        /// Consumes the flag set by VerifyTagChanged: when the confirmation dialog was accepted,
        /// every row in the tag-associated groups is refreshed once and the flag is cleared.
        /// </summary>
        void tagElement_OnElementValueChanged(object sender, EventArgs e)
        {
            TagChanged();
            if (_IsNeedReloadAll)
            {
                _IsNeedReloadAll = false;
                tagAssociatedComplex.UpdateRows_InGroupList();
            }
        }
        /// <summary>
        /// Shared by the tag handler and load completion; it re-associates the tag with the grouped
        /// properties and re-evaluates the floating-point row.
        /// </summary>
        protected void TagChanged()
        {
            UpdateDigitsDataType();
            SetTickNumberFloatEnable();
        }
        protected void UpdateDigitsDataType()
        {
            if (tagAssociatedComplex != null)
            {
                tagAssociatedComplex.AssociatedTagElement = tagElement;
            }
        }
        /// <summary>
        /// The row is enabled only when all selected objects share one tag data type and that type
        /// is Real; any other type leaves it disabled.
        /// </summary>
        protected void SetTickNumberFloatEnable()
        {
            if (floatingPTElement != null && tagElement != null)
            {
                floatingPTElement.IsEnable_Element = !tagElement.IndeterminateTagDataType && tagElement.SelectedTagDataType == TagDataType.Real;
                floatingPTElement.UpdateRow();
            }
        }

        /// <summary>
        /// Set only by VerifyTagChanged and cleared by tagElement_OnElementValueChanged.
        /// </summary>
        protected bool _IsNeedReloadAll = false;
        /// <summary>
        /// Only a tag change made while the selection's tag data types are mixed asks for
        /// confirmation. Cancelling the dialog returns false so the new tag is rejected; every
        /// other case passes.
        /// </summary>
        protected bool VerifyTagChanged(PropertyElement sender, EventArgs args, bool isShowErrorDlg = true)
        {
            PL_TagValidateEventArgs eventArgs = args as PL_TagValidateEventArgs;
            if ((sender == tagElement) && (tagElement.IndeterminateTagDataType) && (eventArgs != null))
            {
                if (!tagAssociatedComplex.ShowAssociatedPropertiesDialog(eventArgs.TagID, eventArgs.Owner))
                {
                    return false;
                }
                _IsNeedReloadAll = true;
            }
            return true;
        }
       
    }

}
