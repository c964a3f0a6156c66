/*
 * Defines a text entry object. In the general group it adds a control string tag with byte swap, a
 * text-entry object style and a text keypad. It also adds a Text group shaped like Dynamic Text's,
 * and an object focus group built after the base label definitions. The keypad row is enabled only
 * while the object style value is 0 and not indeterminate. This is applied when all selected
 * objects have loaded and again on each style change. Unlike the other text definitions here, the
 * constructor leaves IsUsePassword as the base sets it.
 */
using System;
using System.Windows.Forms;

using PPGLIB_Managed;
using PPGLIB_CLI;

namespace Manage_PropertyList
{
    public class ObjDefine_TextEntry : ObjDefine_Label
    {
        #region Member
        protected PropertyElement textGroupElement;
        protected PropertyElement_Color textColorElement;
        protected PropertyElement_Bool textBlinkElement;
        protected PropertyElement_FontSize fontSizeElement;
        protected PropertyElement_FontInfo fontInfoElement;
        protected PropertyElement_Alignment alignElement;

        /// <summary>
        /// Kept as a field because SetKeypadEnable reads its Value and Indeterminate state.
        /// </summary>
        protected PropertyElement_ObjectStyle objectStyleElement;
        /// <summary>
        /// Kept as a field so the style handler can enable or disable it and refresh its row.
        /// </summary>
        protected PropertyElement_Keypad keypadElement;

        /// <summary>
        /// Focus option group, attached to the root after the base definitions.
        /// </summary>
        protected PropertyElementGroup_Visible focusGroup;
        #endregion Member

        #region Constructor & Destructor
        public ObjDefine_TextEntry(ManagedLibrary library, ObjectInfoCLI objInfo)
            : base(library, objInfo)
        {
        }

        public override void Dispose()
        {
            base.Dispose();
        }
        #endregion Constructor & Destructor

        #region Control Name
        /// <summary>
        /// Formatted 컨트롤이름을 반환합니다.
        /// </summary>
        public override string ControlName_Formatted
        {
            get
            {
                return "Text Entry";
            }
        }
        #endregion Control Name

        #region Define
        /// <summary>
        /// 객체의 속성을 정의 합니다.
        /// </summary>
        protected override void LoadDefine_Object()
        {
            PropertyElement stringTagGroupElement = new PropertyElement();
            this.AddDefine(generalElement, stringTagGroupElement, "String Tag", 0, 0);
            {
                // Tag Name
                PropertyElement_Tag tagNameElement = new PropertyElement_Tag((int)TagGroup.TAGGROUP_STRING
                                                                           , (int)TagIOType.TAGIOTYPE_CONTROL);
                // Only string tags with control I/O can be picked, unlike the monitoring-only
                // string tag in Dynamic Text. The choice is stored under OBJPROPID_STR_TAG.
                this.AddDefine(stringTagGroupElement, tagNameElement, "Tag Name", (int)OBJPROPID.OBJPROPID_STR_TAG, 0);

                // byte swap
                PropertyElement_Bool byteSwapElement = new PropertyElement_Bool() { Text = "Enable" };
                this.AddDefine(stringTagGroupElement, byteSwapElement, "Byte Swap", (int)OBJPROPID.OBJPROPID_TAGBYTESWAP, 0);
            }

            // object style
            objectStyleElement = new PropertyElement_ObjectStyle() { ObjectStyleType = PropertyElement_ObjectStyle.ObjectStyleTypeEnum.TextEntry };
            // InitObjectStyle runs before AddDefine, so the row is set up by the time it is added.
            objectStyleElement.InitObjectStyle(2);
            this.AddDefine(generalElement, objectStyleElement, "Object Style", 9844);

            // keypad
            keypadElement = new PropertyElement_Keypad() { KeypadType = PropertyElement_Keypad.KeypadTypeEnum.Text };
            // Keypad row of type Text, added to the general group.
            this.AddDefine(generalElement, keypadElement, "Keypad", 14025); 

            textGroupElement = new PropertyElement();
            // Header row with id 0. The color, blink, font and alignment rows below hang under it.
            this.AddDefine(RootElement, textGroupElement, "Text", 0, 0);
            {
                // text color
                textColorElement = new PropertyElement_Color();
                this.AddDefine(textGroupElement, textColorElement, "Text Color", (int)OBJPROPID.OBJPROPID_INT_COLOR_INDEX, 0);

                // back color
                PropertyElement_Color backColorElement = new PropertyElement_Color();
                backColorElement.DispID_Effect = (int)OBJPROPID.OBJPROPID_INT_COLOR_INDEX_INT_FILL_COLOR_EFFECT;
                this.AddDefine(textGroupElement, backColorElement, "Back Color", (int)OBJPROPID.OBJPROPID_BACK_COLOR_INDEX, 0);

                // set text color & back color pair
                PropertyElement_Color.SetPatternPair(textColorElement, backColorElement, ColorPatternType.NONE);

                // text blink
                textBlinkElement = new PropertyElement_Bool() { Text = "Blink" };
                this.AddDefine(textGroupElement, textBlinkElement, "Text Blink", (int)OBJPROPID.OBJPROPID_COLOR_INDEX_BLINK, 0);

                // backcolor blink
                PropertyElement_Bool backBlink = new PropertyElement_Bool() { Text = "Blink" };
                this.AddDefine(textGroupElement, backBlink, "Back Blink", (int)OBJPROPID.OBJPROPID_FILL_COLOR_INDEX_BLINK, 0);

                // font size
                fontSizeElement = new PropertyElement_FontSize();
                this.AddDefine(textGroupElement, fontSizeElement, "Font Size", (int)OBJPROPID.OBJPROPID_FONTSIZE, 0);

                // font
                fontInfoElement = new PropertyElement_FontInfo();
                // Font and Font Size both use OBJPROPID_FONTSIZE. SetFontSettingPair joins them,
                // and the font row also gets the text color row.
                this.AddDefine(textGroupElement, fontInfoElement, "Font", (int)OBJPROPID.OBJPROPID_FONTSIZE, 0);

                // font & font size pair
                PropertyElement_FontInfo.SetFontSettingPair(fontInfoElement, fontSizeElement);

                fontInfoElement.TextColorElement = textColorElement;

                // alignment
                alignElement = new PropertyElement_Alignment() { Mode = UIAlignment_Selector.AlignmentMode.Full };
                this.AddDefine(textGroupElement, alignElement, "Alignment", (int)OBJPROPID.OBJPROPID_DESC_RECT, 0);
            }

            // Called before the focus group is built, so the base definitions are already in place
            // when the focus group is attached to the root.
            base.LoadDefine_Object();

            // Unlike the Dynamic Text trigger group, this one has a group id,
            // OBJPROPID_FOCUS_ENABLE, and no trigger edge id.
            focusGroup = new PropertyElementGroup_Visible()
            {
                GroupName = "Object Focus Option",
                DispID_Group = (int)OBJPROPID.OBJPROPID_FOCUS_ENABLE,
                DispID_Tag = (int)OBJPROPID.OBJPROPID_FOCUS_TAG,
                DispID_Value = (int)OBJPROPID.OBJPROPID_FOCUS_VALUE,
                DispID_Condition = (int)OBJPROPID.OBJPROPID_FOCUS_CONDITION
            };
            // The group needs the library and its own Define call before AddDefineGroup.
            focusGroup.InitElementGroup(this._manageLIB);
            focusGroup.Define();
            this.AddDefineGroup(this.RootElement, focusGroup);
            
            // Subscribed last, after objectStyleElement exists and every row is defined.
            objectStyleElement.OnElementValueChanged += new EventHandler(objectStyleElement_OnElementValueChanged);
        }

        /// <summary>
        /// Load Complete 시
        /// </summary>
        protected override void OnLoadComplete_AllSelectedObjects()
        {
            // Base
            base.OnLoadComplete_AllSelectedObjects();

            // Sets the keypad's enabled state from the loaded style. Load completion does not
            // refresh the keypad row itself.
            SetKeypadEnable();
        }

        private void objectStyleElement_OnElementValueChanged(object sender, EventArgs e)
        {
            SetKeypadEnable();
            // Refreshes the keypad row so it shows its new enabled state.
            keypadElement.UpdateRow(false);
        }

        protected void SetKeypadEnable()
        {
            // Example: a style Value of 0 that is not indeterminate gives true, while Value 1, or
            // an indeterminate style, gives false. Both fields must exist, so this must not run
            // before LoadDefine_Object.
            bool valid = (objectStyleElement.Value == 0 && objectStyleElement.Indeterminate == false) ? true : false;
            keypadElement.IsEnable_Element = valid;
        }
        #endregion Define
    }
}
