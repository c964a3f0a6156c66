/*
 * Defines the property list for a numeric entry object. It covers an entry tag, a display tag and
 * a decimal point tag (the last two each nested under an enable checkbox), an object style, a
 * keypad, a display format group, font and color settings, range and scaling groups, notification
 * and handshake, and a focus option. A tag-associated complex ties the display format, range and
 * scaling groups to one tag. UpdateDigitsDataType points that tag at the display tag when Use
 * Display Tag is checked, and at the entry tag otherwise. Tag changes pass through
 * VerifyTagChanged, which may open the associated-properties dialog and set _IsNeedReloadAll, and
 * then through the OnSaveComplete handlers, which rebind the tag and refresh the group rows.
 */
using System;
using PPGLIB_Managed;
using PPGLIB_CLI;
using MovingLine;
using System.Windows;

namespace Manage_PropertyList
{
    public class ObjDefine_NumericEntry : ObjDefine_Label
    {
        protected PropertyElement_Tag entryTagElement;
        /// <summary>
        /// Its checked state chooses which tag the associated groups follow. It is also the parent
        /// row of displayTagElement.
        /// </summary>
        protected PropertyElement_Bool useDisplayTagElement;
        protected PropertyElement_Tag displayTagElement;
        /// <summary>
        /// Parent row of decimalTagElement; checking it may prompt for a tag through
        /// VerifyDecimalPointCheckedChanged.
        /// </summary>
        protected PropertyElement_Bool useDecimalPointElement;
        /// <summary>
        /// Restricted to the ANALOG tag group with input direction, while the entry and display
        /// tags accept ANY_EX.
        /// </summary>
        protected PropertyElement_Tag decimalTagElement;
        protected PropertyElement_Keypad keypadElement;
        
        protected PropertyElement fontGroupElement;
        protected PropertyElement_Color textColorElement;
        protected PropertyElement_Bool textBlinkElement;
        protected PropertyElement_FontSize fontSizeElement;
        protected PropertyElement_FontInfo fontInfoElement;
        /// <summary>
        /// Range and scaling are linked to this group through SetTotalFractDigitsGroup, and they
        /// receive its data type selection changes.
        /// </summary>
        protected PropertyElementGroup_TotalFractDigits totalFractGroup;
        protected PropertyElementGroup_Range rangeGroup;
        protected PropertyElementGroup_Scaling scalingGroup;
        /// <summary>
        /// Holds the display format, range and scaling groups, and follows whichever tag
        /// UpdateDigitsDataType assigns.
        /// </summary>
        protected PropertyElementGroup_TagAssociatedComplex tagAssociatedComplex;
        protected PropertyElementGroup_NotificationAndHandshake notifyAndHandshakeGroup;
        /// <summary>
        /// A Visible group reused under its own name and display IDs to define the object focus
        /// option.
        /// </summary>
        protected PropertyElementGroup_Visible focusGroup;
        protected PropertyElement_ObjectStyle objectStyleElement;

        /// <summary>
        /// Raised by VerifyTagChanged when the dialog is accepted, and consumed by whichever
        /// OnSaveComplete handler runs next.
        /// </summary>
        protected bool _IsNeedReloadAll;

        #region Create & Destroy
        public ObjDefine_NumericEntry(ManagedLibrary library, ObjectInfoCLI objInfo)
            : base(library, objInfo)
        {
 
        }

        public override void Dispose()
        {
            base.Dispose();
        }
        #endregion

        public override string ControlName_Formatted
        {
            get 
            {
                return "Numeric Entry";
            }
        }

        #region Init

        /// <summary>
        /// 프로퍼터 컨트롤들을 구성함.
        /// </summary>
        protected override void LoadDefine_Object()
        {
            //----------------------------------------------
            // Data Entry Tag
            entryTagElement = new PropertyElement_Tag(TagGroup.ANY_EX, TagIOType.OUTPUT);
            AddDefine(this.generalElement, entryTagElement, "Data Entry Tag", 12389);

            //----------------------------------------------
            // Use Display Tag
            useDisplayTagElement = new PropertyElement_Bool();
            useDisplayTagElement.Text = "Enable";
            AddDefine(this.generalElement, useDisplayTagElement, "Use Display Tag", 5761);

            //----------------------------------------------
            // Data Display Tag
            displayTagElement = new PropertyElement_Tag(TagGroup.ANY_EX, TagIOType.INPUT);
            // Added as a child of the Use Display Tag checkbox rather than of the general section.
            AddDefine(useDisplayTagElement, displayTagElement, "Data Display Tag", 12396);

            //----------------------------------------------
            // Use Tag for Decimal Point
            useDecimalPointElement = new PropertyElement_Bool();
            useDecimalPointElement.Text = "Enable";
            AddDefine(this.generalElement, useDecimalPointElement, "Use Tag for Decimal Point", 5762);

            //----------------------------------------------
            // Decimal Point Tag
            decimalTagElement = new PropertyElement_Tag(TagGroup.ANALOG, TagIOType.INPUT);
            // Nested under its checkbox in the same way as the display tag.
            AddDefine(useDecimalPointElement, decimalTagElement, "Decimal Point Tag", 12397);

            //----------------------------------------------
            // Object Style
            objectStyleElement = new PropertyElement_ObjectStyle();
            objectStyleElement.ObjectStyleType = PropertyElement_ObjectStyle.ObjectStyleTypeEnum.NumericEntry;
            objectStyleElement.InitObjectStyle(2);
            AddDefine(this.generalElement, objectStyleElement, "Object Style", 9844);

            //----------------------------------------------
            // Keypad
            keypadElement = new PropertyElement_Keypad();
            // SetKeypadEnable disables this row unless the object style is 0.
            keypadElement.KeypadType = PropertyElement_Keypad.KeypadTypeEnum.Numeric;
            AddDefine(this.generalElement, keypadElement, "Keypad", 14025);
            //----------------------------------------------
            // Disaplay Format 
            totalFractGroup = new PropertyElementGroup_TotalFractDigits();

            totalFractGroup.DispID_TotalDigits = 9860;
            totalFractGroup.DispID_FractDigits = 9861;

            totalFractGroup.DispID_DataType = 9853;
            // Prefix, suffix, comma separator and justify are added under this group's root below.
            totalFractGroup.GroupRootName = "Display Format";
            totalFractGroup.InitElementGroup(this._manageLIB);
            totalFractGroup.Define();

            AddDefineGroup(this.RootElement, totalFractGroup);
            
            //----------------------------------------------
            // Display Format : Prefix & Suffix
            PropertyElement_Text prefix = new PropertyElement_Text(8, false);
            AddDefine(this.totalFractGroup.GroupRootElement, prefix, "Prefix", 26346);
            PropertyElement_Text suffix = new PropertyElement_Text(8, false);
            AddDefine(this.totalFractGroup.GroupRootElement, suffix, "Suffix", 26347);

            //----------------------------------------------
            PropertyElement_Bool commaDisplay = new PropertyElement_Bool();
            commaDisplay.Text = "Enable";
            AddDefine(this.totalFractGroup.GroupRootElement, commaDisplay, "Comma Separator", 5865);
            //----------------------------------------------
            PropertyElement_IntCombo justify = new PropertyElement_IntCombo();
            // Justify values run from 0 to 2, in the order listed.
            justify.AddItemDefine(0, "Leading Zeros");
            justify.AddItemDefine(1, "Leading Spaces");
            justify.AddItemDefine(2, "Trailing Spaces");
            AddDefine(this.totalFractGroup.GroupRootElement, justify, "Justify", 9859);

            //----------------------------------------------
            // Font & Color 그룹
            fontGroupElement = new PropertyElement();
            AddDefine(this.RootElement, this.fontGroupElement, "Font & Color");

            textColorElement = new PropertyElement_Color();
            AddDefine(fontGroupElement, textColorElement, "Text Color", 12505);

            PropertyElement_Color backColorElement = new PropertyElement_Color();
            backColorElement.DispID_Effect = 12941;
            AddDefine(fontGroupElement, backColorElement, "Back Color", 12506);

            // Couples the text and back color elements as one pattern pair.
            PropertyElement_Color.SetPatternPair(textColorElement, backColorElement, ColorPatternType.EMPTY);

            textBlinkElement = new PropertyElement_Bool();
            textBlinkElement.Text = "Blink";
            AddDefine(fontGroupElement, textBlinkElement, "Text Blink", 4748);
            PropertyElement_Bool backBlinkElement = new PropertyElement_Bool();
            backBlinkElement.Text = "Blink";
            AddDefine(fontGroupElement, backBlinkElement, "Back Blink", 4750);

            //-------------------------------------------------------
            // font size를 선언한다.
            fontSizeElement = new PropertyElement_FontSize();
            AddDefine(fontGroupElement, fontSizeElement, "Font Size", 12589);

            //-------------------------------------------------------
            // font info를 입력한다.
            fontInfoElement = new PropertyElement_FontInfo();
            // Font uses the same display ID as Font Size.
            AddDefine(fontGroupElement, fontInfoElement, "Font", 12589);

            //-------------------------------------------------------
            // font 와 font size를 연동 시킨다.
            PropertyElement_FontInfo.SetFontSettingPair(fontInfoElement, fontSizeElement);
            fontInfoElement.TextColorElement = textColorElement;

            //----------------------------------------------
            // 구간값 그룹
            rangeGroup = new PropertyElementGroup_Range();
            rangeGroup.DispID_Root = 4947;
            rangeGroup.DispID_Min = 21332;
            rangeGroup.DispID_Max = 21333;

            rangeGroup.InitElementGroup(this._manageLIB);
            rangeGroup.Define();
            AddDefineGroup(this.RootElement, rangeGroup);
            // Links range to the display format group; scaling gets the same link below.
            rangeGroup.SetTotalFractDigitsGroup(this.totalFractGroup);
            
            //----------------------------------------------
            // 스케일그룹
            scalingGroup = new PropertyElementGroup_Scaling();
            scalingGroup.DispID_ScaleRoot = 4997;
            scalingGroup.DispID_ScalePLC1 = 21382;
            scalingGroup.DispID_ScalePLC2 = 21383;
            scalingGroup.DispID_ScaleDisplay1 = 21384;
            scalingGroup.DispID_ScaleDisplay2 = 21385;
            scalingGroup.InitElementGroup(this._manageLIB);
            scalingGroup.Define();
            AddDefineGroup(this.RootElement, scalingGroup);
            scalingGroup.SetTotalFractDigitsGroup(this.totalFractGroup);

            //==================================================================================================
            // TagAssociatedComplex (AI Tag에 의해 RangeGroup, ScalingGroup, DigitDataType Group이 종속되어서)
            // 설정되는 Object임.
            this.tagAssociatedComplex = new PropertyElementGroup_TagAssociatedComplex();
            this.tagAssociatedComplex.AddGroup(totalFractGroup);
            this.tagAssociatedComplex.AddGroup(rangeGroup);
            this.tagAssociatedComplex.AddGroup(scalingGroup);
            this.tagAssociatedComplex.InitElementGroup(this._manageLIB);

            //---------------------------------------------
            base.LoadDefine_Object();

            //----------------------------------------------
            // Notification & Handshake
            this.notifyAndHandshakeGroup = new PropertyElementGroup_NotificationAndHandshake();
            this.notifyAndHandshakeGroup.InitElementGroup(this._manageLIB);
            this.notifyAndHandshakeGroup.Define(true);
            AddDefineGroup(this.RootElement, this.notifyAndHandshakeGroup);
            
            //----------------------------------------------
            // 포커싱 설정
            this.focusGroup = new PropertyElementGroup_Visible();
            this.focusGroup.GroupName = "Object Focus Option";
            this.focusGroup.DispID_Group = 5105;
            this.focusGroup.DispID_Tag = 12434;
            this.focusGroup.DispID_Value = 21491;
            this.focusGroup.DispID_Condition = 9202;
            this.focusGroup.InitElementGroup(this._manageLIB);
            this.focusGroup.Define();
            AddDefineGroup(this.RootElement, this.focusGroup);

            //==================================================================================================
            // Event를 등록함
            this.entryTagElement.OnSaveComplete += new EventHandler(entryTagElement_OnSaveComplete);
            this.entryTagElement.VerifyExec = this.VerifyTagChanged;

            // Validators run before a checkbox or tag change is accepted; returning false rejects
            // it.
            this.useDisplayTagElement.VerifyExec = this.VerifyUseDisplayTagCheckedChanged;

            this.useDecimalPointElement.VerifyExec = this.VerifyDecimalPointCheckedChanged;
            
            
            this.displayTagElement.OnSaveComplete += new EventHandler(displayTagElement_OnSaveComplete);
            this.displayTagElement.VerifyExec = this.VerifyTagChanged;
            this.useDisplayTagElement.OnElementValueChanged += new EventHandler(useDisplayTagElement_OnElementValueChanged);

            // All three groups ask GetVisible_AssocitatedTag whether their associated-tag rows are
            // visible, so they hide together with the tag elements.
            rangeGroup.GetVisible_AssociatedTagExec = this.GetVisible_AssocitatedTag;
            totalFractGroup.GetVisible_AssociatedTagExec = this.GetVisible_AssocitatedTag;
            scalingGroup.GetVisible_AssociatedTagExec = this.GetVisible_AssocitatedTag;

            // A data type choice in display format is forwarded to range and then to scaling
            // through one multicast event.
            totalFractGroup.OnDataTypeSelectedChanged += rangeGroup.OnDataTypeSelectedChanged;
            totalFractGroup.OnDataTypeSelectedChanged += scalingGroup.OnDataTypeSelectedChanged;

            this.objectStyleElement.OnElementValueChanged += new EventHandler(objectStyleElement_OnElementValueChanged);
        }

        protected override void OnLoadComplete_AllSelectedObjects()
        {
            base.OnLoadComplete_AllSelectedObjects();
            
            SetTagVisible();
            SetKeypadEnable();
            
            // Runs last, so the associated tag matches the loaded checkbox state.
            UpdateDigitsDataType();
        }

        #endregion

        #region Event
        /// <summary>
        /// Use Display Tag Value Changed처리
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void useDisplayTagElement_OnElementValueChanged(object sender, EventArgs e)
        {
            // Rebinds the associated tag before visibility is recalculated.
            UpdateDigitsDataType();

            this.SetTagVisible();
        }
        protected void SetTagVisible()
        {
            bool isVisible = this.GetVisible_AssocitatedTag();

            // Example: when Use Display Tag is indeterminate, the entry tag, the display tag and
            // the checkbox are all hidden; otherwise all three are shown.
            this.entryTagElement.IsElementVisible = isVisible;
            this.displayTagElement.IsElementVisible = isVisible;
            this.useDisplayTagElement.IsElementVisible = isVisible;
        }

        /// <summary>
        /// Group들에 있는 Associated Tag들이 Visible 되어야하는지 확인함.
        /// </summary>
        /// <returns></returns>
        protected bool GetVisible_AssocitatedTag()
        {
            // useDisplayTag가 Indeterminate한 값을 가질 때에는 Visible상태를 false로 놓는다.
            if (this.useDisplayTagElement != null)
            {
                // The null check lets the groups call this before the checkbox exists; visibility
                // is then true.
                if (useDisplayTagElement.Indeterminate)
                {
                    return false;
                }
            }

            return true;
        }

        private void objectStyleElement_OnElementValueChanged(object sender, EventArgs e)
        {
            this.SetKeypadEnable();
        }

        protected void SetKeypadEnable()
        {
            if (this.objectStyleElement != null && this.keypadElement != null)
            {
                // Example: style 0 enables the keypad and style 1 disables it; an indeterminate
                // style disables it whatever Value holds.
                keypadElement.IsEnable_Element = !(objectStyleElement.Indeterminate) && (objectStyleElement.Value == 0);
                // Redraws the keypad row so the new enable state appears.
                keypadElement.UpdateRow(false);
            }
        }

        /// <summary>
        /// Entry Tag Element의 값이 바뀌었을때 처리
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void entryTagElement_OnSaveComplete(object sender, EventArgs e)
        {
            // Rebinds the tag first, so the refreshed rows reflect the tag just saved.
            UpdateDigitsDataType();

            if (this._IsNeedReloadAll)
            {
                this._IsNeedReloadAll = false;
                this.tagAssociatedComplex.UpdateRows_InGroupList();
            }
        }

        /// <summary>
        /// Display Tag Element의 값이 바뀌었을때 처리
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void displayTagElement_OnSaveComplete(object sender, EventArgs e)
        {
            UpdateDigitsDataType();
            // The display tag takes the same reload path as the entry tag, since either one can be
            // the associated tag.
            if (this._IsNeedReloadAll)
            {
                this._IsNeedReloadAll = false;
                this.tagAssociatedComplex.UpdateRows_InGroupList();
            }
        }

        /// <summary>
        /// Has no null check on useDisplayTagElement, so it relies on LoadDefine_Object having run.
        /// </summary>
        protected void UpdateDigitsDataType()
        {
            if (this.useDisplayTagElement.Checked)
            {
                this.tagAssociatedComplex.AssociatedTagElement = this.displayTagElement;
            }
            else
            {
                this.tagAssociatedComplex.AssociatedTagElement = this.entryTagElement;
            }
        }

        /// <summary>
        /// Tag의 값이 바뀌었을때 associated tag와 연관된 정보를 해당 object에 set한 뒤에 처리
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        /// <param name="isShowErrorDlg"></param>
        /// <returns></returns>
        protected bool VerifyTagChanged(PropertyElement sender, EventArgs args, bool isShowErrorDlg = true)
        {
            PL_TagValidateEventArgs tagValiArgs = args as PL_TagValidateEventArgs;

            if (tagValiArgs != null )
            {
                // The dialog opens in three cases: the changing tag is the currently associated
                // one (entry when unchecked, display when checked) and its data type is
                // indeterminate, or the display format data type is indeterminate whichever tag is
                // changing. Example: with Use Display Tag unchecked, a display tag change opens
                // the dialog only through the third case.
                if ((!this.useDisplayTagElement.Checked && sender == this.entryTagElement && this.entryTagElement.IndeterminateTagDataType) ||
                    (this.useDisplayTagElement.Checked && sender == this.displayTagElement && this.displayTagElement.IndeterminateTagDataType) ||
                    this.totalFractGroup.IndeterminateDataType)
                {
                    if (this.tagAssociatedComplex.ShowAssociatedPropertiesDialog(tagValiArgs.TagID, tagValiArgs.Owner) == false)
                    {
                        // Cancelling rejects the tag change; the flag stays unset.
                        return false;
                    }
                    else
                    {
                        // The row refresh itself happens later, in the OnSaveComplete handler.
                        this._IsNeedReloadAll = true;
                    }
                }
            }

            return true;
        }
        /// <summary>
        /// When the checkbox is being checked while the display tag is unset, asks for a tag
        /// straight from the tag database; if that fails, the check is rejected. Unchecking is
        /// always accepted.
        /// </summary>
        protected bool VerifyUseDisplayTagCheckedChanged(PropertyElement sender, EventArgs args, bool isShowErrorDlg = true)
        {
            PL_CheckValidateEventArgs checkValiArgs = args as PL_CheckValidateEventArgs;
            
            if (sender == this.useDisplayTagElement && this.displayTagElement.IsContainNotSetTag == true && checkValiArgs != null && checkValiArgs.Checked)
            {
                if (this.displayTagElement.SetTagFromTagDBDirect() == false)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Applies the same rule to the decimal point checkbox and its tag.
        /// </summary>
        protected bool VerifyDecimalPointCheckedChanged(PropertyElement sender, EventArgs args, bool isShowErrorDlg = true)
        {
            PL_CheckValidateEventArgs checkValiArgs = args as PL_CheckValidateEventArgs;

            if (sender == this.useDecimalPointElement && this.decimalTagElement.IsContainNotSetTag == true && checkValiArgs != null && checkValiArgs.Checked)
            {
                if (this.decimalTagElement.SetTagFromTagDBDirect() == false)
                {
                    return false;
                }
            }
            return true;
        }


        #endregion
    }
}
