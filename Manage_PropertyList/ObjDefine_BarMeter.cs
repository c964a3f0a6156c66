/*
 * Defines the property-list rows for a bar or circle meter on top of the label definition, and
 * keeps their enabled state, angles and bi-polar midpoint consistent with other values.
 * LoadDefine_Object builds general, bar, division, digit, range, scaling and image rows, groups
 * the tag-dependent ones, calls the base definition and then attaches handlers and validators.
 * Object styles 4 to 7 are treated as circle styles: they enable the bar angle rows, disable the
 * division position and image groups, keep the object back color editable and set fixed start
 * angles. Range edits reset the bi-polar value to the middle of each meter's range, and a typed
 * value is checked against that range.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using PPGLIB_CLI;
using PPGLIB_Managed;

namespace Manage_PropertyList
{
    /// <summary>
    /// Keeps the back color, blink, image group and bar property elements as fields because the
    /// enable rules read them after definition.
    /// </summary>
    public class ObjDefine_BarMeter : ObjDefine_Label
    {
        protected PropertyElement_Tag tagElement = null;
        protected PropertyElementGroup_TotalFractDigits totalFractGroup = null;
        protected PropertyElementGroup_Scaling scalingGroup = null;
        protected PropertyElementGroup_Range rangeGroup = null;
        protected PropertyElementGroup_TagAssociatedComplex tagAssociatedComplex = null;
        protected PropertyElement_Bool tickNumberElement = null;
        protected PropertyElement_NumericSpin floatingPTElement = null;
        protected PropertyElement_FontSize tickFontSizeElement = null;
        protected PropertyElement_FontInfo tickFontInfoElement = null;
        protected PropertyElement_ObjectStyle objectStyleElement = null;
        /// <summary>
        /// Bi-polar enable row and its midpoint value. The value is reset by range edits, checked
        /// by VerifyBipolarValue and can be hidden by SetBipolerValueVisible.
        /// </summary>
        protected PropertyElement_Bool bipolerGroupElement = null;
        protected PropertyElement_Numeric bipolerValueElement = null;

        /// <summary>
        /// Object back color and its blink row are always enabled or disabled together by
        /// SetObjectBackEnable.
        /// </summary>
        protected PropertyElement_Color objBackColorElement = null;
        protected PropertyElement_Bool objBackBlinkElement = null;

        protected PropertyElement_Bool backImageGroupElement = null;

        /// <summary>
        /// Heading with DispID 0 whose children are start angle, rotate degree and bar width; it
        /// stays enabled only when every selected style is a circle style.
        /// </summary>
        protected PropertyElement barProperiesElement = null;
        protected PropertyElement_NumericSpin anglePositionElement = null;
        protected PropertyElement_NumericSpin angleAngleElement = null;
        protected PropertyElement_NumericSpin barWidthElement = null;

        /// <summary>
        /// Disabled by SetBarProperiesEnable as soon as any selected style is a circle style.
        /// </summary>
        protected PropertyElement_IntCombo divisionPosElement = null;

        /// <summary>
        /// Enabled or disabled by SetBarProperiesEnable on the same rule as the division position
        /// row.
        /// </summary>
        protected PropertyElement_Bool meterImageGroupElement = null;

        public ObjDefine_BarMeter(ManagedLibrary library, ObjectInfoCLI objInfo)
            : base(library, objInfo)
        {
            IsUsePassword = false;
        }
        public override void Dispose()
        {
            base.Dispose();
        }

        public override string ControlName_Formatted { get { return "Bar/Circle Meter"; } }

        protected override void LoadDefine_Object()
        {
            // Starts with every tag group selectable, and multi-edit is limited to selections of a
            // single tag type.
            tagElement = new PropertyElement_Tag(TagGroup.All, TagIOType.InputOutput) { IsMultiEdit_SingleTypeOnly = true };
            AddDefine(generalElement, tagElement, "Tag Name", 12389, 0, true);

            PropertyElement_Color foreColorElement = new PropertyElement_Color() { DispID_Effect = 14000 };
            AddDefine(generalElement, foreColorElement, "Bar Fore Color", 12497, 0, true);

            PropertyElement_Color backColorElement = new PropertyElement_Color();
            AddDefine(generalElement, backColorElement, "Bar Back Color", 12496, 0, true);

            // Fore and back bar colors form a gradation pattern pair, and both rows label the
            // pattern ends Fore and Back.
            PropertyElement_Color.SetPatternPair(foreColorElement, backColorElement, ColorPatternType.Gradation);
            foreColorElement.SetPatternText("Fore", "Back");
            backColorElement.SetPatternText("Fore", "Back");

            // Kept as a field, unlike the bar colors, so SetObjectBackEnable can disable it when a
            // background image is in use.
            objBackColorElement = new PropertyElement_Color() { UseNoFill = true };
            AddDefine(generalElement, objBackColorElement, "Object Back Color", 12489, 0, true);

            PropertyElement_Bool barForeBlinkElement = new PropertyElement_Bool() { Text = "Blink" };
            AddDefine(generalElement, barForeBlinkElement, "Bar Fore Blink", 5807, 0, true);

            PropertyElement_Bool barBackBlinkElement = new PropertyElement_Bool() { Text = "Blink" };
            AddDefine(generalElement, barBackBlinkElement, "Bar Back Blink", 5805, 0, true);

            objBackBlinkElement = new PropertyElement_Bool() { Text = "Blink" };
            AddDefine(generalElement, objBackBlinkElement, "Object Back Blink", 5767, 0, true);

            objectStyleElement = new PropertyElement_ObjectStyle() { ObjectStyleType = PropertyElement_ObjectStyle.ObjectStyleTypeEnum.BarMeter };
            objectStyleElement.InitObjectStyle(8);
            AddDefine(generalElement, objectStyleElement, "Object Style", 9844, 0, true);

            barProperiesElement = new PropertyElement();
            AddDefine(generalElement, barProperiesElement, "Bar Properties", 0, 0, true);

            anglePositionElement = new PropertyElement_NumericSpin() { Min = 0, Max = 360 };
            AddDefine(barProperiesElement, anglePositionElement, "Start Angle", 13152, 0, true);

            angleAngleElement = new PropertyElement_NumericSpin() { Min = 1, Max = 360 };
            AddDefine(barProperiesElement, angleAngleElement, "Rotate Degree", 13153, 0, true);

            // Bar width is a percentage from 1 to 100.
            barWidthElement = new PropertyElement_NumericSpin() { Min = 1, Max = 100 };
            AddDefine(barProperiesElement, barWidthElement, "Bar Width[%]", 14302, 0, true);
          
            bipolerGroupElement = new PropertyElement_Bool() { Text = "Enable" };
            AddDefine(generalElement, bipolerGroupElement, "Bi-polar (Mid. Point)", 4953, 0, true);

            // Its number format follows the tag data type through SetBipolerValueVisible, and a
            // typed value must lie inside the range.
            bipolerValueElement = new PropertyElement_Numeric();
            AddDefine(bipolerGroupElement, bipolerValueElement, "Value", 21338, 0, true);

            
            //Show Divisions Group
            PropertyElement_Bool showDivisionsElement = new PropertyElement_Bool() { Text = "Enable", SearchDispID = 5775 };
            // The division rows are children of this Bool heading, and the tick number rows nest
            // one level deeper.
            AddDefine(RootElement, showDivisionsElement, "Show Divisions", 5878, 0, true);

            divisionPosElement = new PropertyElement_IntCombo() { SearchDispID = 13968 };
            divisionPosElement.AddItemDefine(0, "Left/Top", null);
            divisionPosElement.AddItemDefine(1, "Right/Bottom", null);
            AddDefine(showDivisionsElement, divisionPosElement, "Position", 9982, 0, true);

            PropertyElement_NumericSpin noOfMajorElement = new PropertyElement_NumericSpin() { Min = 1, Max = 20, SearchDispID = 13969 };
            AddDefine(showDivisionsElement, noOfMajorElement, "No. of Major", 9975, 0, true);

            PropertyElement_NumericSpin noOfMinorElement = new PropertyElement_NumericSpin() { Min = 0, Max = 20, SearchDispID = 13970 };
            AddDefine(showDivisionsElement, noOfMinorElement, "No. of Minor", 9976, 0, true);

            PropertyElement_Color divisionColorElement = new PropertyElement_Color();
            AddDefine(showDivisionsElement, divisionColorElement, "Division Color", 12493, 0, true);

            //Tick Number Group//
            tickNumberElement = new PropertyElement_Bool() { Text = "Enable" };
            AddDefine(showDivisionsElement, tickNumberElement, "Tick Number", 5779, 0, true);

            floatingPTElement = new PropertyElement_NumericSpin() { Min = 0, Max = 7 };
            AddDefine(tickNumberElement, floatingPTElement, "Floating Point", 9977, 0, true);


            tickFontSizeElement = new PropertyElement_FontSize();
            AddDefine(tickNumberElement, tickFontSizeElement, "Tick Number Font Size", 12596, 0, true);

            tickFontInfoElement = new PropertyElement_FontInfo();
            AddDefine(tickNumberElement, tickFontInfoElement, "Tick Number Font", 12596, 0, true);

            // Tick font info and size share DispID 12596 and are paired; their text color element
            // is the division color row.
            PropertyElement_FontInfo.SetFontSettingPair(tickFontInfoElement, tickFontSizeElement);

            tickFontInfoElement.TextColorElement = divisionColorElement;


            // total digits/fraction digits group //
            totalFractGroup = new PropertyElementGroup_TotalFractDigits()
            {
                DispID_GroupRoot = 5882,
                SearchDispID_Root = 5781,
                DispID_TotalDigits = 9860,
                DispID_FractDigits = 9861,
                DispID_DataType = 0,
                GroupRootName = "Show Digital Display"
            };
            // Init, Define and AddDefineGroup run in that order before any row is attached to
            // GroupRootElement below.
            totalFractGroup.InitElementGroup(_manageLIB);
            totalFractGroup.Define();
            AddDefineGroup(RootElement, totalFractGroup);


            PropertyElement_IntCombo justifyElement = new PropertyElement_IntCombo() { SearchDispID = 9979 };
            justifyElement.AddItemDefine(0, "Leading Zeros", null);
            justifyElement.AddItemDefine(1, "Leading Spaces", null);
            justifyElement.AddItemDefine(2, "Trailing Spaces", null);
            AddDefine(totalFractGroup.GroupRootElement, justifyElement, "Justify", 9979, 0, true);


            PropertyElement_Color digitColorElement = new PropertyElement_Color() { SearchDispID = 12571 };
            AddDefine(totalFractGroup.GroupRootElement, digitColorElement, "Digit Color", 12571, 0, true);

            PropertyElement_Color digitBackColorElement = new PropertyElement_Color() { SearchDispID = 12572, UseNoFill = true };
            AddDefine(totalFractGroup.GroupRootElement, digitBackColorElement, "Back Color", 12572, 0, true);

            // Digit color and digit back color form a transparent pattern pair; the digit font
            // below takes the digit color as its text color.
            PropertyElement_Color.SetPatternPair(digitColorElement, digitBackColorElement, ColorPatternType.Transp);

            PropertyElement_FontSize fontSizeElement = new PropertyElement_FontSize();
            AddDefine(totalFractGroup.GroupRootElement, fontSizeElement, "Font Size", 12597, 0, true);

            PropertyElement_FontInfo fontInfoElement = new PropertyElement_FontInfo();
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
            // LoadDefine_Object to recompute the bi-polar midpoint.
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



            // Only the digits, range and scaling groups are tag-associated here; this meter
            // defines no alarm band group.
            tagAssociatedComplex = new PropertyElementGroup_TagAssociatedComplex();
            tagAssociatedComplex.AddGroup(totalFractGroup);
            tagAssociatedComplex.AddGroup(rangeGroup);
            tagAssociatedComplex.AddGroup(scalingGroup);
            tagAssociatedComplex.InitElementGroup(_manageLIB);


            //Meter Image Group
            meterImageGroupElement = new PropertyElement_Bool() { Text = "Enable" };
            AddDefine(RootElement, meterImageGroupElement, "Meter Image", 5906, 0, true);

            PropertyElement_Bitmap meterBitmap = new PropertyElement_Bitmap();
            AddDefine(meterImageGroupElement, meterBitmap, "Image", 24986, 0, true);

            PropertyElement_TransparentColor meterTransColor = new PropertyElement_TransparentColor();
            AddDefine(meterImageGroupElement, meterTransColor, "Meter Area Color", 18196, 0, true);

            PropertyElement_Bool meterTransElement = new PropertyElement_Bool() { Text = "Enable" };
            AddDefine(meterImageGroupElement, meterTransElement, "Transparent", 5907, 0, true);

            PropertyElement_TransparentColor transparentColorElement = new PropertyElement_TransparentColor();
            AddDefine(meterTransElement, transparentColorElement, "Transparent Color", 18198, 0, true);

            // The bitmap gets two transparent color elements, the meter area color and the nested
            // transparent color.
            meterBitmap.TransparentColorElementList.Add(meterTransColor);
            meterBitmap.TransparentColorElementList.Add(transparentColorElement);


            //BackImage Group
            backImageGroupElement = new PropertyElement_Bool() { Text = "Enable" };
            AddDefine(RootElement, backImageGroupElement, "Background Image", 5909, 0, true);

            PropertyElement_Bitmap backBitmap = new PropertyElement_Bitmap();
            AddDefine(backImageGroupElement, backBitmap, "Image", 24987, 0, true);

            PropertyElement_Bool backTransElement = new PropertyElement_Bool() { Text = "Enable" };
            AddDefine(backImageGroupElement, backTransElement, "Transparent", 5911, 0, true);

            PropertyElement_TransparentColor backTransColor = new PropertyElement_TransparentColor();
            AddDefine(backTransElement, backTransColor, "Transparent Color", 18200, 0, true);

            backBitmap.TransparentColorElementList.Add(backTransColor);


            // Handlers and validators are attached after the base definition, so none of them fire
            // while rows are being defined.
            base.LoadDefine_Object();

            tagElement.VerifyExec = VerifyTagChanged;
            tagElement.OnElementValueChanged += tagElement_OnElementValueChanged;

            objectStyleElement.OnElementValueChanged += objectStyleElement_OnElementValueChanged;

            rangeGroup.rangeMinElement.OnElementValueChanged += rangeMinElement_OnElementValueChanged;
            rangeGroup.rangeMaxElement.OnElementValueChanged += rangeMaxElement_OnElementValueChanged;

            // A data type chosen in the digits group is forwarded to the range and scaling groups.
            totalFractGroup.OnDataTypeSelectedChanged += rangeGroup.OnDataTypeSelectedChanged;
            totalFractGroup.OnDataTypeSelectedChanged += scalingGroup.OnDataTypeSelectedChanged;

            // Typed bi-polar values are checked against the range before they are accepted.
            bipolerValueElement.VerifyExec = VerifyBipolarValue;

            // Toggling the background image re-evaluates whether the object back color can be
            // edited.
            backImageGroupElement.OnElementValueChanged += new EventHandler(backImageGroupElement_OnElementValueChanged);
        }

        /// <summary>
        /// Runs once every selected object is loaded, because the back color rule, the bar property
        /// rule and the tag-driven rows all read loaded values.
        /// </summary>
        protected override void OnLoadComplete_AllSelectedObjects()
        {
            base.OnLoadComplete_AllSelectedObjects();
            SetObjectBackEnable();
            SetBarProperiesEnable();
            TagChanged();
        }

        /// <summary>
        /// Scans each style value returned by GetValueAll. Bar properties stay enabled only if
        /// every style is 4 to 7, and a single such style disables division position and both image
        /// groups. For styles 4 and 2, all four are disabled. An empty list leaves all four
        /// enabled.
        /// </summary>
        protected void SetBarProperiesEnable()
        {
            if ((barProperiesElement != null) && (objectStyleElement != null))
            {
                List<int> stylesAll = objectStyleElement.GetValueAll();

                bool isShowProperties = true;
                bool isCircleMeter = false;
                foreach (int val in stylesAll)
                {
                    if ((val == 4) ||
                        (val == 5) ||
                        (val == 6) ||
                        (val == 7))
                    {
                        isCircleMeter = true;
                    }
                    else
                    {
                        isShowProperties = false;
                    }
                }

                barProperiesElement.SetEnableElement(isShowProperties, true);
                divisionPosElement.SetEnableElement(!isCircleMeter, false);
                meterImageGroupElement.SetEnableElement(!isCircleMeter, true);
                backImageGroupElement.SetEnableElement(!isCircleMeter, true);
            }
        }

        void backImageGroupElement_OnElementValueChanged(object sender, EventArgs e)
        {
            SetObjectBackEnable();
        }

        /// <summary>
        /// Circle styles 4 to 7 always allow the object back color; other styles allow it only
        /// while the background image group is off. Both values are read for this object only.
        /// </summary>
        protected bool IsEnable_ObjectBackColor()
        {
            bool isBackImageGroupEnable = backImageGroupElement.GetValue(this);
            int objStyleVal = objectStyleElement.GetValue(this);
            if ((objStyleVal >= 4) && (objStyleVal <= 7))
            {
                return true;
            }
            return !isBackImageGroupEnable;
        }
        /// <summary>
        /// With several objects selected, the rows stay enabled only if every selected object is a
        /// bar meter that passes IsEnable_ObjectBackColor. The first failure, or any object of
        /// another type, disables both rows.
        /// </summary>
        protected void SetObjectBackEnable()
        {
            if ((backImageGroupElement != null) && (objBackColorElement != null) && (objBackBlinkElement != null) && (objectStyleElement != null))
            {
                bool isEnable = IsEnable_ObjectBackColor();
                if (isEnable && IsMultiObjectSelected)
                {
                    foreach (ObjDefine obj in MultiSelectObjects)
                    {
                        ObjDefine_BarMeter objBar = obj as ObjDefine_BarMeter;
                        if ((objBar == null) || (!objBar.IsEnable_ObjectBackColor()))
                        {
                            isEnable = false;
                            break;
                        }
                    }
                }

                objBackColorElement.SetEnableElement(isEnable, false);
                objBackBlinkElement.SetEnableElement(isEnable, false);
            }
        }

        void rangeMaxElement_OnElementValueChanged(object sender, EventArgs e)
        {
            ResetBipolarValue();
        }

        void rangeMinElement_OnElementValueChanged(object sender, EventArgs e)
        {
            ResetBipolarValue();
        }
        /// <summary>
        /// Recomputes the midpoint for this object and each object in MultiSelectObjects, then
        /// updates the value row.
        /// </summary>
        protected void ResetBipolarValue()
        {
            ResetBipolarValue_Obj(this);

            foreach (ObjDefine obj in MultiSelectObjects)
            {
                ResetBipolarValue_Obj(obj);
            }

            bipolerValueElement.UpdateRow();
        }
        /// <summary>
        /// Sets the bi-polar value halfway between the object's range min and max. For min -50 and
        /// max 150, (150 - -50) / 2 is 100, giving 50. Objects that are not bar meters are left
        /// alone.
        /// </summary>
        protected void ResetBipolarValue_Obj(ObjDefine obj)
        {
            if ((obj != null) && (obj is ObjDefine_BarMeter))
            {
                Decimal min = rangeGroup.rangeMinElement.GetValueToObjDef(obj);
                Decimal max = rangeGroup.rangeMaxElement.GetValueToObjDef(obj);
                Decimal mid = min + ((max - min) / (Decimal)2);

                bipolerValueElement.SetValueToObjDef(obj, mid);
                bipolerValueElement.UpdateRow();
            }
        }

        /// <summary>
        /// Acts only when all selected objects share one style. Styles 4 and 5 start at 90 degrees
        /// and styles 6 and 7 at 270, all with a full 360-degree rotation. Any other style returns
        /// without saving, so its angles are kept.
        /// </summary>
        protected void SetBarAngles()
        {
            if ((objectStyleElement != null) && (!objectStyleElement.Indeterminate))
            {
                switch (objectStyleElement.Value)
                {
                    case 4:
                        anglePositionElement.Value = 90;
                        angleAngleElement.Value = 360;
                        break;
                    case 5:
                        anglePositionElement.Value = 90;
                        angleAngleElement.Value = 360;
                        break;
                    case 6:
                        anglePositionElement.Value = 270;
                        angleAngleElement.Value = 360;
                        break;
                    case 7:
                        anglePositionElement.Value = 270;
                        angleAngleElement.Value = 360;
                        break;
                    default:
                        return;
                }

                // The values just assigned are written back with SaveElementValue, and each row is
                // updated to show them.
                anglePositionElement.SaveElementValue();
                anglePositionElement.UpdateRow();
                angleAngleElement.SaveElementValue();
                angleAngleElement.UpdateRow();
            }
        }

        /// <summary>
        /// Enable states are recomputed first, then the fixed angles are applied for circle styles.
        /// </summary>
        private void objectStyleElement_OnElementValueChanged(object sender, EventArgs e)
        {
            SetBarProperiesEnable();
            SetObjectBackEnable();
            SetBarAngles();
        }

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
        /// Besides the shared digits and floating-point updates, refreshes the bi-polar value's
        /// visibility and number format for the new tag.
        /// </summary>
        protected void TagChanged()
        {
            UpdateDigitsDataType();
            SetTickNumberFloatEnable();
            SetBipolerValueVisible();
        }

        /// <summary>
        /// Hidden when GetIndeterminateAndContainTagDataType reports true for Real on this object.
        /// The range data type and format mode always follow the selected tag data type. There are
        /// no null checks, so this relies on LoadDefine_Object having created both elements.
        /// </summary>
        protected void SetBipolerValueVisible()
        {
            bipolerValueElement.IsElementVisible = !tagElement.GetIndeterminateAndContainTagDataType(this, TagDataType.Real);
            bipolerValueElement.RangeDataType = tagElement.SelectedTagDataType;
            bipolerValueElement.SetFormatModeFromRangeDataType();
            bipolerValueElement.UpdateRow();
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
        /// is Real.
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
        /// Rejects a typed value below rangeMinElement.IndeterminateMax or above
        /// rangeMaxElement.IndeterminateMin. With those at 0 and 100, 120 fails: error message 198
        /// is shown to the owner when isShowErrorDlg is true, and false is returned. Other senders
        /// or argument types pass.
        /// </summary>
        protected bool VerifyBipolarValue(PropertyElement sender, EventArgs args, bool isShowErrorDlg = true)
        {
            PL_NumericTextValidateEventArgs eventArgs = args as PL_NumericTextValidateEventArgs;
            if ((sender == bipolerValueElement) && (bipolerValueElement != null) &&
                (rangeGroup.rangeMinElement != null) && (rangeGroup.rangeMaxElement != null) && (eventArgs != null))
            {
                if ((eventArgs.Value < rangeGroup.rangeMinElement.IndeterminateMax) || (eventArgs.Value > rangeGroup.rangeMaxElement.IndeterminateMin))
                {
                    if (isShowErrorDlg)
                    {
                        _manageLIB.ErrorMessageBox_OK_Owner(eventArgs.Owner, 198);
                    }
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Set only by VerifyTagChanged and cleared by tagElement_OnElementValueChanged, which then
        /// refreshes the tag-associated rows once.
        /// </summary>
        protected bool _IsNeedReloadAll = false;
        /// <summary>
        /// Only a tag change made while the selection's tag data types are mixed asks for
        /// confirmation. Cancelling returns false and rejects the tag; every other case passes.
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
