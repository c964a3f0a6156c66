/*
 * Defines the property list for a thumbwheel object. It has an analog output tag, an object style,
 * and a number-of-wheels group with back color, blink, mark style and rollover. Three areas follow
 * (up wheel, number and down wheel), each with its own colors and a frame combo. The tag becomes
 * the wheels group's associated tag when this object finishes loading and on each tag change.
 * VerifyTagChanged lets that group show its associated-properties dialog before a tag with an
 * indeterminate data type is accepted. Each frame combo owns a Line Color child row, which
 * OnFrameTypeChanged enables only while the combo is set to Simple Line.
 */
using System;
using PPGLIB_Managed;
using PPGLIB_CLI;
using System.Windows.Forms;
using MovingLine;
using System.Windows;

namespace Manage_PropertyList
{
    public class ObjDefine_Thumbwheel : ObjDefine_Label
    {
        /// <summary>
        /// Restricted to the ANALOG tag group with output direction; it serves as the associated
        /// tag of noOfWheelsGroupElement.
        /// </summary>
        protected PropertyElement_Tag tagElement;
        protected PropertyElementGroup_NumberOfWheel noOfWheelsGroupElement;
        protected PropertyElement_Bool tickNumberElement;
        protected PropertyElement_NumericSpin floatingPTElement;
        protected PropertyElement_FontSize tickFontSizeElement;
        protected PropertyElement_FontInfo tickFontInfoElement;

        /// <summary>
        /// The three frame combos are fields so that OnLoadComplete_AllSelectedObjects can reapply
        /// their line color enable state.
        /// </summary>
        protected PropertyElement_IntCombo upWheelFrameElement;
        protected PropertyElement_IntCombo numberFrameElement;
        protected PropertyElement_IntCombo downWheelFrameElement;

        #region Create & Destroy
        public ObjDefine_Thumbwheel(ManagedLibrary library, ObjectInfoCLI objInfo)
            : base(library, objInfo)
        {
        }

        public override void Dispose()
        {
            base.Dispose();
        }
        #endregion

        #region Init
        protected override void LoadDefine_Object()
        {
            //----------------------------------------------
            // Data Entry Tag
            tagElement = new PropertyElement_Tag(TagGroup.ANALOG, TagIOType.OUTPUT);
            AddDefine(this.generalElement, tagElement, "Tag Name", 12389);

            //----------------------------------------------
            // Object Style
            PropertyElement_ObjectStyle objectStyleElement = new PropertyElement_ObjectStyle();
            objectStyleElement.ObjectStyleType = PropertyElement_ObjectStyle.ObjectStyleTypeEnum.Thumbwheel;
            objectStyleElement.InitObjectStyle(3);
            AddDefine(this.generalElement, objectStyleElement, "Object Style", 9844);

            
            //----------------------------------------------
            // Number of Wheels
            this.noOfWheelsGroupElement = new PropertyElementGroup_NumberOfWheel();
            this.noOfWheelsGroupElement.DispID_Wheels = 13948;
            this.noOfWheelsGroupElement.DispID_DataType = 9853;
            
            this.noOfWheelsGroupElement.InitElementGroup(this._manageLIB);
            this.noOfWheelsGroupElement.Define();
            AddDefineGroup(this.RootElement, this.noOfWheelsGroupElement);

            //----------------------------------------------
            PropertyElement_Color backColorElement = new PropertyElement_Color();
            backColorElement.DispID_Effect = 12941;
            // Back color, blink, mark style and rollover are placed under the wheels group root,
            // not in separate sections.
            AddDefine(this.noOfWheelsGroupElement.GroupRootElement, backColorElement, "Back Color", 12506);

            PropertyElement_Bool backBlink = new PropertyElement_Bool();
            backBlink.Text = "Enable";
            AddDefine(this.noOfWheelsGroupElement.GroupRootElement, backBlink, "Back Blink", 4750);
            
            //----------------------------------------------
            PropertyElement_IntCombo markStyle = new PropertyElement_IntCombo();
            // Each mark style item also carries an image from the project resources.
            markStyle.AddItemDefine(0, "Triangle", Manage_PropertyList.Properties.Resources.proplist_Thumbwheel_Triangle);
            markStyle.AddItemDefine(1, "Plus/Minus", Manage_PropertyList.Properties.Resources.proplist_Thumbwheel_PlusMinus);
            AddDefine(this.noOfWheelsGroupElement.GroupRootElement, markStyle, "Mark Style", 10227);

            //----------------------------------------------
            PropertyElement_Bool rollOver = new PropertyElement_Bool();
            rollOver.Text = "Enable";
            AddDefine(this.noOfWheelsGroupElement.GroupRootElement, rollOver, "Rollover", 5961);
            
            //----------------------------------------------
            // Up Wheel Area 그룹
            PropertyElement upWheelArea = new PropertyElement();
            AddDefine(this.RootElement, upWheelArea, "Up Wheel Area");

            PropertyElement_Color upApexColorElement = new PropertyElement_Color();
            AddDefine(upWheelArea, upApexColorElement, "Mark Color", 14325);

            PropertyElement_Color upBackColorElement = new PropertyElement_Color();
            upBackColorElement.DispID_Effect = 14327;
            AddDefine(upWheelArea, upBackColorElement, "Back Color", 14326);

            // Couples the up wheel mark and back colors as one pattern pair; the other two areas
            // do the same.
            PropertyElement_Color.SetPatternPair(upApexColorElement, upBackColorElement, ColorPatternType.EMPTY);

            // Frame values: 0 Frame, 1 Simple Line, 2 No Frame.
            upWheelFrameElement = new PropertyElement_IntCombo();
            upWheelFrameElement.AddItemDefine(0, "Frame");
            upWheelFrameElement.AddItemDefine(1, "Simple Line");
            upWheelFrameElement.AddItemDefine(2, "No Frame");
            AddDefine(upWheelArea, upWheelFrameElement, "Frame", 10233);

            PropertyElement_Color upLineColorElement = new PropertyElement_Color();
            // Line Color is added as a child of the combo itself, which is how OnFrameTypeChanged
            // reaches it through Children.
            AddDefine(this.upWheelFrameElement, upLineColorElement, "Line Color", 14330);

            // All three frame combos share one handler; the sender tells them apart.
            upWheelFrameElement.OnElementValueChanged += new EventHandler(wheelFrameElement_OnElementValueChanged);

            //----------------------------------------------
            // Number Area 그룹
            PropertyElement NumbersArea = new PropertyElement();
            AddDefine(this.RootElement, NumbersArea, "Number Area");

            PropertyElement_Color numbTextElement = new PropertyElement_Color();
            AddDefine(NumbersArea, numbTextElement, "Text Color", 12505);

            PropertyElement_Color numbBackColorElement = new PropertyElement_Color();
            numbBackColorElement.DispID_Effect = 14343;
            AddDefine(NumbersArea, numbBackColorElement, "Back Color", 14342);

            PropertyElement_Color.SetPatternPair(numbTextElement, numbBackColorElement, ColorPatternType.EMPTY);

            PropertyElement_Bool textBlink = new PropertyElement_Bool();
            textBlink.Text = "Blink";
            AddDefine(NumbersArea, textBlink, "Text Blink", 4748);

            //-------------------------------------------------------
            // font size를 선언한다.
            PropertyElement_FontSize fontSizeElement = new PropertyElement_FontSize();
            AddDefine(NumbersArea, fontSizeElement, "Font Size", 12589);

            //-------------------------------------------------------
            // font info를 입력한다.
            PropertyElement_FontInfo fontInfoElement = new PropertyElement_FontInfo();
            // Font uses the same display ID as Font Size.
            AddDefine(NumbersArea, fontInfoElement, "Font", 12589);

            //-------------------------------------------------------
            // font 와 font size를 연동 시킨다.
            PropertyElement_FontInfo.SetFontSettingPair(fontInfoElement, fontSizeElement);
            fontInfoElement.TextColorElement = numbTextElement;

            numberFrameElement = new PropertyElement_IntCombo();
            numberFrameElement.AddItemDefine(0, "Frame");
            numberFrameElement.AddItemDefine(1, "Simple Line");
            numberFrameElement.AddItemDefine(2, "No Frame");
            AddDefine(NumbersArea, numberFrameElement, "Frame", 10243);

            PropertyElement_Color NumbersLineColor = new PropertyElement_Color();
            AddDefine(this.numberFrameElement, NumbersLineColor, "Line Color", 14340);

            numberFrameElement.OnElementValueChanged += new EventHandler(wheelFrameElement_OnElementValueChanged);

            //----------------------------------------------
            // Down Wheel Area 그룹
            PropertyElement downWheelArea = new PropertyElement();
            AddDefine(this.RootElement, downWheelArea, "Down Wheel Area");

            PropertyElement_Color downApexColorElement = new PropertyElement_Color();
            AddDefine(downWheelArea, downApexColorElement, "Mark Color", 14332);

            PropertyElement_Color downBackColorElement = new PropertyElement_Color();
            downBackColorElement.DispID_Effect = 14334;
            AddDefine(downWheelArea, downBackColorElement, "Back Color", 14333);

            PropertyElement_Color.SetPatternPair(downApexColorElement, downBackColorElement, ColorPatternType.EMPTY);

            downWheelFrameElement = new PropertyElement_IntCombo();
            downWheelFrameElement.AddItemDefine(0, "Frame");
            downWheelFrameElement.AddItemDefine(1, "Simple Line");
            downWheelFrameElement.AddItemDefine(2, "No Frame");
            AddDefine(downWheelArea, downWheelFrameElement, "Frame", 10240);

            PropertyElement_Color downLineColorElement = new PropertyElement_Color();
            AddDefine(this.downWheelFrameElement, downLineColorElement, "Line Color", 14337);

            downWheelFrameElement.OnElementValueChanged += new EventHandler(wheelFrameElement_OnElementValueChanged);
            
            //---------------------------------------------
            base.LoadDefine_Object();

            tagElement.OnElementValueChanged += new EventHandler(tagElement_OnElementValueChanged);
            tagElement.VerifyExec = this.VerifyTagChanged;
        }

        protected override void OnLoadComplete_Own()
        {
            base.OnLoadComplete_Own();

            // Binds the tag once this object's own values are loaded.
            SetTagAssign();
        }

        protected override void OnLoadComplete_AllSelectedObjects()
        {
            base.OnLoadComplete_AllSelectedObjects();

            // Applies the line color enable state for every frame combo after the selection is
            // loaded.
            this.OnFrameTypeChanged(this.upWheelFrameElement);
            this.OnFrameTypeChanged(this.numberFrameElement);
            this.OnFrameTypeChanged(this.downWheelFrameElement);
        }
        #endregion

        void tagElement_OnElementValueChanged(object sender, EventArgs e)
        {
            this.SetTagAssign();
        }
        protected void SetTagAssign()
        {
            this.noOfWheelsGroupElement.AssociatedTagElement = this.tagElement;
        }
        protected bool VerifyTagChanged(PropertyElement sender, EventArgs args, bool isShowErrorDlg = true)
        {
            PL_TagValidateEventArgs tagValiArgs = args as PL_TagValidateEventArgs;

            // Only a tag change on tagElement with an indeterminate tag data type opens the
            // dialog; other cases pass.
            if (sender == this.tagElement && this.tagElement.IndeterminateTagDataType && tagValiArgs != null)
            {
                if (this.noOfWheelsGroupElement.ShowAssociatedPropertiesDialog(tagValiArgs.TagID, tagValiArgs.Owner) == false)
                {
                    // Cancelling the dialog rejects the tag change. Unlike the other objects in
                    // this document, no reload flag is set here.
                    return false;
                }
            }

            return true;
        }
        void wheelFrameElement_OnElementValueChanged(object sender, EventArgs e)
        {
            this.OnFrameTypeChanged(sender);
        }
        /// <summary>
        /// Accepts any sender but acts only on an IntCombo; for other types it does nothing.
        /// </summary>
        protected void OnFrameTypeChanged(object sender)
        {
            PropertyElement_IntCombo comboElement = sender as PropertyElement_IntCombo;

            if (comboElement != null)
            {
                // Example: Frame (0) or No Frame (2) disables the line color, and Simple Line (1)
                // enables it; an indeterminate combo disables it whatever Value holds.
                bool isEnable = (comboElement.Value == 1) && !comboElement.Indeterminate;

                foreach (PropertyElement childElement in comboElement.Children)
                {
                    childElement.IsEnable_Element = isEnable;
                }

                // Redraws the combo row so that its children show the new enable state.
                comboElement.UpdateRow(true);
            }
        }
    }
}
