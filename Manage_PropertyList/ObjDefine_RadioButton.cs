/*
 * Builds the property rows for a radio button: background color, an object style, a radio button
 * tag group, then parallel "Off Text" and "On Text" groups, each with colors, blink flags, font,
 * font size and alignment. Each text group's font element is tied to its font size, its text color
 * and the matching language text element of the tag group, so the tag group must be defined before
 * the text groups. After the inherited rows comes an Option group with press delay and sound.
 * Changing the press delay re-runs the password check, and IsEnablePassword turns the password off
 * whenever press delay is on. LoadValue_FromElements resets the tag IDs of unused modes after the
 * base has copied the values.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using PPGLIB_CLI;

namespace Manage_PropertyList
{
    //*************************************************
    //
    public class ObjDefine_RadioButton : ObjDefine_Label
    {
        // 요소
        protected PropertyElementGroup_RadioButtonTag ratioButtonTagGroup;

        /// <summary>
        /// Parent rows registered with display ID 0, under which the off-state and on-state text
        /// settings are added.
        /// </summary>
        protected PropertyElement offTextGroupElement;

        protected PropertyElement onTextGroupElement;
        
        /// <summary>
        /// Created in LoadDefine_Object; IsEnablePassword reads pressDelay without a null check, so
        /// the definition must be loaded first.
        /// </summary>
        protected PropertyElementGroup_Delay pressDelay;
        protected PropertyElementGroup_Sound soundGroup;

        public ObjDefine_RadioButton(PPGLIB_Managed.ManagedLibrary library, ObjectInfoCLI objInfo)
            : base(library, objInfo)
        {
        }

        // 정의
        public override string ControlName_Formatted
        {
            get
            {
                return "Radio Button";
            }
        }

        public override void Dispose()
        {
            base.Dispose();
        }

        // 정의
        protected override void LoadDefine_Object()
        {
            // 배경 색
            PropertyElement_Color dataElement = new PropertyElement_Color();
            dataElement.DispID_Effect = 13958;
            AddDefine(generalElement, dataElement, "Back Color", 12489, 0, true);


            // 스위치 타입
            PropertyElement_ObjectStyle objectStyleElement = new PropertyElement_ObjectStyle();
            objectStyleElement.ObjectStyleType = PropertyElement_ObjectStyle.ObjectStyleTypeEnum.RadioButton;
            objectStyleElement.InitObjectStyle(4);
            AddDefine(generalElement, objectStyleElement, "Object Style", 9844, 0, true);


            // 라디오버튼 태그 그룹
            ratioButtonTagGroup = new PropertyElementGroup_RadioButtonTag();
            ratioButtonTagGroup.InitElementGroup(_manageLIB);
            // Defined with every mode, and before the text groups, because their font elements
            // link to its off and on language text elements.
            ratioButtonTagGroup.Define(PropertyElementGroup_RadioButtonTag.DefineMode.All);
            AddDefineGroup(RootElement, ratioButtonTagGroup);

            // 오프 텍스트 그룹
            offTextGroupElement = new PropertyElement();
            AddDefine(RootElement, offTextGroupElement, "Off Text", 0, 0, true);

            // 글자색
            PropertyElement_Color fontColorElement = new PropertyElement_Color();
            AddDefine(offTextGroupElement, fontColorElement, "Text Color", 12509, 0, true);

            PropertyElement_Color backColorElement = new PropertyElement_Color();
            backColorElement.DispID_Effect = 12951;
            AddDefine(offTextGroupElement, backColorElement, "Back Color", 12510, 0, true);

            // Pairs the off text color with the off back color as a text and back color pattern.
            PropertyElement_Color.SetPatternPair(fontColorElement, backColorElement,
                PPGLIB_Managed.ColorPatternType.Text_BackColor);

            PropertyElement_Bool textBlinkElement = new PropertyElement_Bool();
            textBlinkElement.Text = "Blink";
            AddDefine(offTextGroupElement, textBlinkElement, "Text Blink", 4758, 0, true);

            PropertyElement_Bool backBlinkElement = new PropertyElement_Bool();
            backBlinkElement.Text = "Blink";
            AddDefine(offTextGroupElement, backBlinkElement, "Back Blink", 4760, 0, true);

            PropertyElement_FontSize fontSizeElement = new PropertyElement_FontSize();
            AddDefine(offTextGroupElement, fontSizeElement, "Font Size", 12591, 0, true);

            PropertyElement_FontInfo fontInfoElement = new PropertyElement_FontInfo();
            AddDefine(offTextGroupElement, fontInfoElement, "Font", 12591, 0, true);

            // 폰트와 폰트 사이즈를 연결한다.
            PropertyElement_FontInfo.SetFontSettingPair(fontInfoElement, fontSizeElement);
            // 폰트 정보에 텍스트 컬러와 텍스트 박스를 연결한다.
            fontInfoElement.TextColorElement = fontColorElement;
            // Needs ratioButtonTagGroup to be defined already, which the order of steps above
            // guarantees.
            PropertyElement_FontInfo.SetFontLanguageTextBox(fontInfoElement, ratioButtonTagGroup.offLanguageTextElement);

            // 텍스트 정렬
            PropertyElement_Alignment textAlignElement = new PropertyElement_Alignment();
            // Alignment is limited to the LEFT_RIGHT mode.
            textAlignElement.Mode = PPGLIB_Managed.UIAlignment_Selector.AlignmentMode.LEFT_RIGHT;
            AddDefine(offTextGroupElement, textAlignElement, "Alignment", 8857, 0, true);
            // 온 텍스트 그룹
            onTextGroupElement = new PropertyElement();
            // Mirrors the off group step by step, with its own display IDs and its own color, font
            // and alignment elements.
            AddDefine(RootElement, onTextGroupElement, "On Text", 0, 0, true);

            // 글자색
            PropertyElement_Color onFontColorElement = new PropertyElement_Color();
            AddDefine(onTextGroupElement, onFontColorElement, "Text Color", 12507, 0, true);

            PropertyElement_Color onBackColorElement = new PropertyElement_Color();
            onBackColorElement.DispID_Effect = 12946;
            AddDefine(onTextGroupElement, onBackColorElement, "Back Color", 12508, 0, true);

            // Pairs the on text color with the on back color in the same way as the off group.
            PropertyElement_Color.SetPatternPair(onFontColorElement, onBackColorElement,
                PPGLIB_Managed.ColorPatternType.Text_BackColor);

            PropertyElement_Bool onTextBlinkElement = new PropertyElement_Bool();
            onTextBlinkElement.Text = "Blink";
            AddDefine(onTextGroupElement, onTextBlinkElement, "Text Blink", 4753, 0, true);

            PropertyElement_Bool onBackBlinkElement = new PropertyElement_Bool();
            onBackBlinkElement.Text = "Blink";
            AddDefine(onTextGroupElement, onBackBlinkElement, "Back Blink", 4755, 0, true);

            PropertyElement_FontSize onFontSizeElement = new PropertyElement_FontSize();
            AddDefine(onTextGroupElement, onFontSizeElement, "Font Size", 12590, 0, true);

            PropertyElement_FontInfo onFontInfoElement = new PropertyElement_FontInfo();
            AddDefine(onTextGroupElement, onFontInfoElement, "Font", 12590, 0, true);

            // 폰트와 폰트 사이즈를 연결한다.
            PropertyElement_FontInfo.SetFontSettingPair(onFontInfoElement, onFontSizeElement);
            // 폰트 정보에 텍스트 컬러와 텍스트 박스를 연결한다.
            onFontInfoElement.TextColorElement = onFontColorElement;
            // Binds the on-state font to the tag group's on language text element, just as the off
            // font is bound to the off element.
            PropertyElement_FontInfo.SetFontLanguageTextBox(onFontInfoElement, ratioButtonTagGroup.onLanguageTextElement);

            // 텍스트 정렬
            PropertyElement_Alignment onTextAlignElement = new PropertyElement_Alignment();
            onTextAlignElement.Mode = PPGLIB_Managed.UIAlignment_Selector.AlignmentMode.LEFT_RIGHT;
            AddDefine(onTextGroupElement, onTextAlignElement, "Alignment", 8852, 0, true);

            // 상위 정의
            base.LoadDefine_Object();

            // 옵션 그룹
            PropertyElement optionGroup = new PropertyElement();
            // Added after base.LoadDefine_Object, so the Option group follows the inherited rows.
            AddDefine(RootElement, optionGroup, "Option", 0, 0, true);

            // 누름 지연
            pressDelay = new PropertyElementGroup_Delay();
            pressDelay.InitElementGroup(_manageLIB);
            pressDelay.Define(5049, "Press Delay", 9146);
            AddDefineGroup(optionGroup, pressDelay);

            // 사운드
            soundGroup = new PropertyElementGroup_Sound();
            soundGroup.InitElementGroup(_manageLIB);
            soundGroup.Define();
            AddDefineGroup(optionGroup, soundGroup);

            // Only a press delay exists here; there is no release delay group in this class.
            pressDelay.delayElement.OnElementValueChanged += new EventHandler(delayElement_OnElementValueChanged);
        }

        void delayElement_OnElementValueChanged(object sender, EventArgs e)
        {
            // Re-runs the password check whenever the press delay value changes.
            SetPasswordEnable();
        }

        //내보내기 전에 마지막으로 값을 설정
        public override void LoadValue_FromElements()
        {
            // The base copies the values first; the reset below then works on those copied values.
            base.LoadValue_FromElements();

            // 초기화
            if (ratioButtonTagGroup != null)
            {
                // Skipped when LoadDefine_Object has not created the group.
                ratioButtonTagGroup.ResetUnuseModeTagID();
            }
        }

        protected override bool IsEnablePassword()
        {
            bool isEnable = true;

            // Unlike the button classes, no object type is checked: press delay on gives false,
            // and press delay off gives true.
            bool isDelay = pressDelay.GetDelayEnable(this);

            if (isDelay == true)
            {
                isEnable = false;
            }

            return isEnable;
        }
    }
}
