/*
 * Builds the property rows for a switch: an "Enhanced" flag in the misc group, a write-only button
 * tag, back color, object style and a five-entry object type, then the inherited rows, then Off
 * Text and On Text groups and an Option group with press delay, release delay and sound. Selecting
 * any row in the Off Text group writes 0 as the object value, and selecting any row in the On Text
 * group writes 1, each only when IsEnable_WriteOnOffValue allows it. Object type and delay changes
 * feed SetDelayEnable and the password check in the same way as ObjDefine_Button. Release delay
 * state is refreshed once all selected objects have been loaded.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using PPGLIB_CLI;

namespace Manage_PropertyList
{
    //*************************************************
    //
    public class ObjDefine_Switch : ObjDefine_Label
    {
        // 요소
	    protected PropertyElement offTextGroupElement;
        /// <summary>
        /// Each language text element is bound to the font element of its group, so font changes
        /// apply to that text.
        /// </summary>
        protected PropertyElement_LanguageText offTextElement;

        protected PropertyElement onTextGroupElement;
        protected PropertyElement_LanguageText onTextElement;

        /// <summary>
        /// Holds codes 0 to 4, which SetDelayEnable and IsEnablePassword test.
        /// </summary>
        protected PropertyElement_IntCombo objectTypeElement;

        protected PropertyElementGroup_Delay pressDelay;
        protected PropertyElementGroup_Delay releaseDelay;
        protected PropertyElementGroup_Sound soundGroup;

        protected PropertyElement_Bool advancedElement;

        //*************************************************
        //
        public ObjDefine_Switch(PPGLIB_Managed.ManagedLibrary library, ObjectInfoCLI objInfo)
            : base(library, objInfo)
        {
        }

        // 정의
        protected override void LoadDefine_Object()
        {
            // enhanced
            advancedElement = new PropertyElement_Bool();
            advancedElement.Text = "Enable";
            // Placed in miscElement rather than the general group.
            AddDefine(miscElement, advancedElement, "Enhanced", 4602, 0, true);

            // 데이터
            PropertyElement_Tag buttonTag = new PropertyElement_Tag(PPGLIB_Managed.TagGroup.User,
                PPGLIB_Managed.TagIOType.Write);
            buttonTag.IsPointup_Name = true;
            buttonTag.SearchDispID = 12391;

            AddDefine(generalElement, buttonTag, "Button Tag", 12389, 0, true);

            // 배경 색
            PropertyElement_Color backColorElement = new PropertyElement_Color();
            AddDefine(generalElement, backColorElement, "Back Color", 12489, 0, true);

            PropertyElement_ObjectStyle objectStyleElement = new PropertyElement_ObjectStyle();
            objectStyleElement.ObjectStyleType = PropertyElement_ObjectStyle.ObjectStyleTypeEnum.Switch;
            objectStyleElement.InitObjectStyle(7);
            AddDefine(generalElement, objectStyleElement, "Object Style", 9844, 0, true);

            // Uses the same codes and labels as ObjDefine_Button, and the delay and password rules
            // below depend on them.
            objectTypeElement = new PropertyElement_IntCombo();
            objectTypeElement.AddItemDefine(0, "Toggle");
            objectTypeElement.AddItemDefine(1, "Momentary On");
            objectTypeElement.AddItemDefine(2, "Momentary Off");
            objectTypeElement.AddItemDefine(3, "Set On");
            objectTypeElement.AddItemDefine(4, "Set Off");
            AddDefine(generalElement, objectTypeElement, "Object Type", 9843, 0, true);

            // 상위 정의
            base.LoadDefine_Object();

            // 오프 텍스트 그룹
            offTextGroupElement = new PropertyElement();
            AddDefine(RootElement, offTextGroupElement, "Off Text", 0, 0, true);

            // 텍스트
            offTextElement = new PropertyElement_LanguageText(40, true);
            AddDefine(offTextGroupElement, offTextElement, "Text", 25237, 0, true);

            PropertyElement_Color textColorElement = new PropertyElement_Color();
            AddDefine(offTextGroupElement, textColorElement, "Text Color", 12509, 0, true);

            PropertyElement_Bool textBlinkElement = new PropertyElement_Bool();
            textBlinkElement.Text = "Blink";
            AddDefine(offTextGroupElement, textBlinkElement, "Text Blink", 4758, 0, true);

            PropertyElement_FontSize fontSizeElement = new PropertyElement_FontSize();
            AddDefine(offTextGroupElement, fontSizeElement, "Font Size", 12591, 0, true);

            PropertyElement_FontInfo fontInfoElement = new PropertyElement_FontInfo();
            AddDefine(offTextGroupElement, fontInfoElement, "Font", 12591, 0, true);

            // 폰트와 폰트 사이즈를 연결한다.
            PropertyElement_FontInfo.SetFontSettingPair(fontInfoElement, fontSizeElement);
            // 폰트 정보에 텍스트 컬러와 텍스트 박스를 연결한다.
            fontInfoElement.TextColorElement = textColorElement;
            // Ties the off font to its size, its text color and the off language text element in
            // one place, so these must already exist here.
            PropertyElement_FontInfo.SetFontLanguageTextBox(fontInfoElement, offTextElement);

            // 이벤트 처리
            offTextGroupElement.OnRowSelected += new EventHandler(offTextGroupElement_OnRowSelected);
            // Covers only the children present at this point, so any row added to the off group
            // after this loop would not write the off value when selected.
            foreach (PropertyElement element in offTextGroupElement.Children)
            {
               element.OnRowSelected += new EventHandler(offTextGroupElement_OnRowSelected);
            }

            // 온 텍스트 그룹
            onTextGroupElement = new PropertyElement();
            AddDefine(RootElement, onTextGroupElement, "On Text", 0, 0, true);

            // 텍스트
            onTextElement = new PropertyElement_LanguageText(40, true);
            AddDefine(onTextGroupElement, onTextElement, "Text", 25232, 0, true);

            PropertyElement_Color onTextColorElement = new PropertyElement_Color();
            AddDefine(onTextGroupElement, onTextColorElement, "Text Color", 12507, 0, true);

            PropertyElement_Bool onTextBlinkElement = new PropertyElement_Bool();
            onTextBlinkElement.Text = "Blink";
            AddDefine(onTextGroupElement, onTextBlinkElement, "Text Blink", 4753, 0, true);

            PropertyElement_FontSize onFontSizeElement = new PropertyElement_FontSize();
            AddDefine(onTextGroupElement, onFontSizeElement, "Font Size", 12590, 0, true);

            PropertyElement_FontInfo onFontInfoElement = new PropertyElement_FontInfo();
            AddDefine(onTextGroupElement, onFontInfoElement, "Font", 12590, 0, true);

            // 폰트와 폰트 사이즈를 연결한다.
            PropertyElement_FontInfo.SetFontSettingPair(onFontInfoElement, onFontSizeElement);
            // 폰트 정보에 텍스트 컬러와 텍스트 박스를 연결한다.
            onFontInfoElement.TextColorElement = onTextColorElement;
            // Binds the on-state font to the on language text element, as is done for the off
            // group.
            PropertyElement_FontInfo.SetFontLanguageTextBox(onFontInfoElement, onTextElement);

            // 이벤트 처리
            onTextGroupElement.OnRowSelected += new EventHandler(onTextGroupElement_OnRowSelected);
            // Like the off group loop, this catches only the children already added, so new
            // on-group rows belong above it.
            foreach (PropertyElement element in onTextGroupElement.Children)
            {
                element.OnRowSelected += new EventHandler(onTextGroupElement_OnRowSelected);
            }

            // 옵션 그룹
            PropertyElement optionGroup = new PropertyElement();
            AddDefine(RootElement, optionGroup, "Option", 0, 0, true);

            // 누름 지연
            pressDelay = new PropertyElementGroup_Delay();
            pressDelay.InitElementGroup(_manageLIB);
            pressDelay.Define(5049, "Press Delay", 9146);
            AddDefineGroup(optionGroup, pressDelay);

            // 해제 지연
            releaseDelay = new PropertyElementGroup_Delay();
            releaseDelay.InitElementGroup(_manageLIB);
            releaseDelay.Define(5051, "Release Delay", 9148);
            AddDefineGroup(optionGroup, releaseDelay);
            // Subscribed only after releaseDelay exists, so a type change can enable or disable
            // it.
            objectTypeElement.OnElementValueChanged += new EventHandler(objectTypeElement_OnElementValueChanged);

            // 사운드
            soundGroup = new PropertyElementGroup_Sound();
            soundGroup.InitElementGroup(_manageLIB);
            soundGroup.Define();
            AddDefineGroup(optionGroup, soundGroup);

            // Both delay values re-run the password check, but IsEnablePassword reads only the
            // press delay.
            pressDelay.delayElement.OnElementValueChanged += new EventHandler(delayElement_OnElementValueChanged);
            releaseDelay.delayElement.OnElementValueChanged += new EventHandler(delayElement_OnElementValueChanged);

        }
        // 선택된 오브젝트들의 값을 로드할 준비가 끝나면
        protected override void OnLoadComplete_AllSelectedObjects()
        {
            base.OnLoadComplete_AllSelectedObjects();
            // Runs after all selected objects are loaded, so release delay state reflects the
            // loaded types; ObjDefine_Button does this in LoadValue_FromElements instead.
            SetDelayEnable();
        }
        
        void delayElement_OnElementValueChanged(object sender, EventArgs e)
        {
            SetPasswordEnable();
        }

        // OnOff 값 쓰기 가능 여부
        protected override bool IsEnable_WriteOnOff
        {
            get
            {
                // Reports that on and off values may be written for every switch.
                return true;
            }
        }

        // OnOff 값 쓰기가 가능한 상태
        protected void offTextGroupElement_OnRowSelected(object sender, EventArgs e)
        {
            // Writes 0, the off value, when any off-text row is selected and the check passes.
            if (IsEnable_WriteOnOffValue())
                WriteObjectValue(0);
        }

        // OnOff 값 쓰기가 가능한 상태
        protected void onTextGroupElement_OnRowSelected(object sender, EventArgs e)
        {
            // Writes 1, the on value, when any on-text row is selected and the check passes.
            if (IsEnable_WriteOnOffValue())
                WriteObjectValue(1);
        }

        protected void objectTypeElement_OnElementValueChanged(object sender, EventArgs e)
        {
            // Delay state is updated before the password check runs.
            SetDelayEnable();
            SetPasswordEnable();
        }

        // 조건에 따라서 지연을 켜거나 끈다.
        protected void SetDelayEnable()
        {
            // Before LoadDefine_Object has run, both fields are null and nothing is changed; an
            // empty value list leaves release delay enabled.
            if (objectTypeElement != null && releaseDelay != null)
            {
                List<int> typeValueList = objectTypeElement.GetValueAll();
                bool delayEnable = true;

                // Example: values [2, 1] keep release delay enabled; values [2, 4] disable it at
                // the second value and end the loop.
                foreach (int objectTypeValue in typeValueList)
                {
                    switch (objectTypeValue)
                    {
                        case 0:
                        case 3:
                        case 4:
                            delayEnable = false;
                            break;
                        default:
                            break;
                    }

                    if (!delayEnable)
                    {
                        break;
                    }
                }

                releaseDelay.SetGroupEnable(delayEnable);
            }
        }

        /// <summary>
        /// Example: type 2 gives false; type 0 with press delay on gives false; type 4 with press
        /// delay off gives true.
        /// </summary>
        protected override bool IsEnablePassword()
        {
            bool isEnable = true;
            int objectType = objectTypeElement.GetValue(this);

            if (objectType == 1 || objectType == 2)
                isEnable = false;

            if (isEnable)
            {
                bool isDelay = pressDelay.GetDelayEnable(this);

                if (isDelay == true)
                {
                    isEnable = false;
                }
            }

            return isEnable;
        }
    }

}
