/*
 * Defines the property rows of a dynamic text object on top of the label definitions. Under the
 * general group it adds a trigger tag group and a monitoring string tag with byte swap. It then
 * adds a Text group holding paired text and back colors, two blink switches, a paired font and
 * font size, and a full alignment selector. All of these are added before base.LoadDefine_Object
 * runs, and the fields keep the text, font and alignment rows for subclasses.
 */
using System;
using System.Windows.Forms;

using PPGLIB_Managed;
using PPGLIB_CLI;

namespace Manage_PropertyList
{
    public class ObjDefine_DynamicText : ObjDefine_Label
    {
        #region Member
        /// <summary>
        /// Header row of the Text group. It carries no stored value (id 0).
        /// </summary>
        protected PropertyElement textGroupElement;
        protected PropertyElement_Color textColorElement;
        protected PropertyElement_Bool textBlinkElement;
        protected PropertyElement_FontSize fontSizeElement;
        protected PropertyElement_FontInfo fontInfoElement;
        protected PropertyElement_Alignment alignElement;
        #endregion Member

        #region Constructor & Destructor
        public ObjDefine_DynamicText(ManagedLibrary library, ObjectInfoCLI objInfo)
            : base(library, objInfo)
        {
            // 보안 설정 특성 : 비밀번호 설정 item 을 사용하지 않음
            this.IsUsePassword = false;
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
                return "Dynamic Text";
            }
        }
        #endregion Control Name

        #region Define
        /// <summary>
        /// 객체의 속성을 정의 합니다.
        /// </summary>
        protected override void LoadDefine_Object()
        {
            // The trigger group takes OBJPROPID_IND_TAG as its tag and reuses the visibility
            // value, condition and trigger edge ids. It has IsGroupBool off and group id 0.
            PropertyElementGroup_Visible triggerTag = new PropertyElementGroup_Visible()
            {
                IsGroupBool    = false,
                GroupName      = "Trigger Tag",
                DispID_Group   = 0,
                DispID_Tag     = (int)OBJPROPID.OBJPROPID_IND_TAG,
                DispID_Value   = (int)OBJPROPID.OBJPROPID_VISIBILITY_VALUE,
                DispID_Condition = (int)OBJPROPID.OBJPROPID_VISIBILITY_CONDITION,
                DispID_TriggerEdge = (int)OBJPROPID.OBJPROPID_VISIBILITY_TRIGGEREDGE
            };
            // The group needs the library and its own Define call before it is handed to
            // AddDefineGroup.
            triggerTag.InitElementGroup(this._manageLIB);
            triggerTag.Define();
            this.AddDefineGroup(this.generalElement, triggerTag);
            
            PropertyElement stringTagGroupElement = new PropertyElement();
            // A header row with id 0. Its two children carry the stored values.
            this.AddDefine(generalElement, stringTagGroupElement, "String Tag", 0, 0);
            {
                // Tag Name
                PropertyElement_Tag tagNameElement = new PropertyElement_Tag((int)TagGroup.TAGGROUP_STRING
                                                                           , (int)TagIOType.TAGIOTYPE_MONITORING);
                // The picker is limited to string tags with monitoring I/O, and the choice is
                // stored under OBJPROPID_STR_TAG.
                this.AddDefine(stringTagGroupElement, tagNameElement, "Tag Name", (int)OBJPROPID.OBJPROPID_STR_TAG, 0);

                // byte swap
                PropertyElement_Bool byteSwapElement = new PropertyElement_Bool() { Text = "Enable" };
                this.AddDefine(stringTagGroupElement, byteSwapElement, "Byte Swap", (int)OBJPROPID.OBJPROPID_TAGBYTESWAP, 0);
            }
            
            textGroupElement = new PropertyElement();
            this.AddDefine(RootElement, textGroupElement, "Text", 0, 0);
            {
                // text color
                textColorElement = new PropertyElement_Color();
                // Kept in a field because both the color pattern pair and the font row below refer
                // to it.
                this.AddDefine(textGroupElement, textColorElement, "Text Color", (int)OBJPROPID.OBJPROPID_INT_COLOR_INDEX, 0);

                // back color
                PropertyElement_Color backColorElement = new PropertyElement_Color() { UseNoFill = true };
                // Only the back color gets UseNoFill. Its fill effect is kept under a separate id.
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
                // Font Size and Font are both stored under OBJPROPID_FONTSIZE. SetFontSettingPair
                // below joins the two rows.
                this.AddDefine(textGroupElement, fontSizeElement, "Font Size", (int)OBJPROPID.OBJPROPID_FONTSIZE, 0);

                // font
                fontInfoElement = new PropertyElement_FontInfo();
                this.AddDefine(textGroupElement, fontInfoElement, "Font", (int)OBJPROPID.OBJPROPID_FONTSIZE, 0);

                // font & font size pair
                PropertyElement_FontInfo.SetFontSettingPair(fontInfoElement, fontSizeElement);

                // The font row is also given the text color row.
                fontInfoElement.TextColorElement = textColorElement;

                // Alignment
                alignElement = new PropertyElement_Alignment() { Mode = UIAlignment_Selector.AlignmentMode.Full };
                this.AddDefine(textGroupElement, alignElement, "Alignment", (int)OBJPROPID.OBJPROPID_DESC_RECT, 0);
            }            

            // The base label rows are defined after all of this class's rows.
            base.LoadDefine_Object();
        }
        #endregion Define
    }
}
