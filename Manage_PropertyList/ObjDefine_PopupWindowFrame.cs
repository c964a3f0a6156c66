/*
 * Builds the property rows for a popup window frame: a trigger tag, a screen number spinner and a
 * screen name combo kept in step, window type, frame color and a title bar section. The combo is
 * filled once, with user screens other than ScreenNumber and other than those whose background
 * screen is ScreenNumber. Editing either screen control copies the value into the other and
 * refreshes enable and link state through UpdateScreenName. Both controls are checked by
 * VerifyScreen, which accepts only numbers present in the combo and otherwise shows error message
 * 251. Clicking the combo link changes the editor to the chosen screen.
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
    public class ObjDefine_PopupWindowFrame : ObjDefine
    {
        /// <summary>
        /// Both are created in LoadDefine_Object, and UpdateScreenName and the change handlers use
        /// them without null checks.
        /// </summary>
        protected PropertyElement_NumericSpin screenNumberElement;
        protected PropertyElement_IntCombo screenNameElement;

        public ObjDefine_PopupWindowFrame(PPGLIB_Managed.ManagedLibrary library, ObjectInfoCLI objInfo)
            : base(library, objInfo)
        {
            // Display frame, password and visibility options are switched off for this object
            // type.
            IsUseDisplayFrame = false;

            IsUsePassword = false;
            IsUseVisibility = false;
        }

        // 정의
        public override string ControlName_Formatted
        {
            get
            {
                return "Popup Window Frame";
            }
        }

        public override void Dispose()
        {
            base.Dispose();
        }

        // 정의
        protected override void LoadDefine_Object()
        {
            PropertyElement dataGroup = generalElement;
            
            // 트리거 태그
            PropertyElement_Tag tagDefine = new PropertyElement_Tag(PPGLIB_Managed.TagGroup.User,
                PPGLIB_Managed.TagIOType.ReadWrite);
            tagDefine.IsPointup_Name = true;
            AddDefine(dataGroup, tagDefine, "Trigger Tag", 12404, 0, true);


            // 화면 번호
            screenNumberElement = new PropertyElement_NumericSpin();
            // The spinner itself allows 1 to 9999, but VerifyScreen narrows this to the numbers
            // listed in the screen name combo.
            screenNumberElement.Min = 1;
            screenNumberElement.Max = 9999;
            screenNumberElement.IsPointup_Name = true;
            screenNumberElement.IsRealTimeEdit = false;
            AddDefine(dataGroup, screenNumberElement, "Screen Number", 13989, 0, true);

            //화면 이름
            screenNameElement = new PropertyElement_IntCombo();
            screenNameElement.IsPointup_Name = true;
            screenNameElement.IsLink = true;

            Dictionary<int, PPGLIB_Managed.SCREENINFO> screenList = new Dictionary<int, PPGLIB_Managed.SCREENINFO>();
            // This is a static setting on SCREENINFO, so it affects ToString for every instance;
            // it is set before the list is read so the combo texts below use it.
            PPGLIB_Managed.SCREENINFO.ToStringMode_Keypad = true;
            // Fills screenList keyed by screen number; the two flags are passed as given.
            _manageLIB.GetScreenList(ref screenList, false, true);

            // Captured once so each listed screen is compared against this object's own screen.
            int popupCallScreen = ScreenNumber;

            foreach (int screenEachNumber in screenList.Keys)
            {
                PPGLIB_Managed.SCREENINFO screenInfo = screenList[screenEachNumber];

                if (screenInfo.IsUserScreen == true)
                {
                    int backgroundScreenNumber = 0;
                    // backgroundScreenNumber starts at 0 and is filled through the ref argument.
                    _manageLIB.EZH_GetBackgroundScreenName(screenInfo.ScreenNumber, ref backgroundScreenNumber);

                    // Example: with ScreenNumber 5, screen 5 is skipped, screen 12 whose
                    // background is 5 is skipped, and screen 7 with background 3 is listed with
                    // value 7.
                    if (screenInfo.ScreenNumber != popupCallScreen && backgroundScreenNumber != popupCallScreen)
                    {
                        screenNameElement.AddItemDefine(screenInfo.ScreenNumber, screenInfo.ToString());
                    }
                }
            }

            // When no user screen passes the filter the combo stays empty, and UpdateScreenName
            // then disables both screen controls.
            AddDefine(dataGroup, screenNameElement, "Screen Name", 13989, 0, true);

            // 윈도우 타입
            PropertyElement_IntCombo windowTypeElement = new PropertyElement_IntCombo();
            windowTypeElement.AddItemDefine(0, "Modal Window(Always on Top)");
            windowTypeElement.AddItemDefine(1, "Modaless Window");
            AddDefine(dataGroup, windowTypeElement, "Window Type", 9930, 0, true);

            // 프레임 색상
            PropertyElement_Color frameColorElement = new PropertyElement_Color();
            AddDefine(dataGroup, frameColorElement, "Frame Color", 12573, 0, true);

            PropertyElement_Bool titleBarEnableElement = new PropertyElement_Bool();
            titleBarEnableElement.Text = "Enable";
            AddDefine(dataGroup, titleBarEnableElement, "Show Title Bar", 5888, 0, true);

            // 타이틀 텍스트
            PropertyElement_LanguageText titleTextElement = new PropertyElement_LanguageText(40, false);
            AddDefine(titleBarEnableElement, titleTextElement, "Title Text", 26369, 0, true);

            // 텍스트 색상
            PropertyElement_Color titleTextColorElement = new PropertyElement_Color();
            AddDefine(titleBarEnableElement, titleTextColorElement, "Text Color", 12574, 0, true);

            // 배경 색상
            PropertyElement_Color titleBackColorElement = new PropertyElement_Color();
            titleBackColorElement.DispID_Effect = 12941;
            AddDefine(titleBarEnableElement, titleBackColorElement, "Back Color", 12575, 0, true);

            // 쌍을 이루는 값
            PropertyElement_Color.SetPatternPair(titleTextColorElement, titleBackColorElement,
                PPGLIB_Managed.ColorPatternType.Text_BackColor);

            // Called after this class's own rows, so the base rows follow the frame settings.
            base.LoadDefine_Object();

            // 콤보박스, 변경에 대한 기록.
            screenNameElement.VerifyExec = new PropertyElement.VerifyDelegate(VerifyScreen);
            // A typed number and a picked name go through the same check, so both paths reject the
            // same numbers.
            screenNumberElement.VerifyExec = new PropertyElement.VerifyDelegate(VerifyScreen);

            // 이벤트 연결
            screenNumberElement.OnElementValueChanged += new EventHandler(screenNumberElement_OnElementValueChanged);
            // Wired only after both elements exist, because each handler writes into the other
            // element.
            screenNameElement.OnElementValueChanged += new EventHandler(screenNameElement_OnElementValueChanged);
            screenNameElement.OnLinkClicked += new EventHandler(screenNameElement_OnLinkClicked);
        }

        // 선택된 오브젝트들의 값을 로드할 준비가 끝나면
        protected override void OnLoadComplete_AllSelectedObjects()
        {
            base.OnLoadComplete_AllSelectedObjects();
            // Refreshes enable and link state once the values of all selected objects have been
            // loaded.
            UpdateScreenName();
        }
        // 링크를 누르면
        void screenNameElement_OnLinkClicked(object sender, EventArgs e)
        {
            // The combo value is the screen number, so it is passed straight to EZH_ChangeScreen.
            if (screenNameElement != null && _manageLIB != null)
            {
                _manageLIB.EZH_ChangeScreen(screenNameElement.Value);
            }
        }

        // 스크린넘버에 따라서 스크린 이름을 갱신한다.
        protected void UpdateScreenName()
        {
            // True whenever the combo has at least one item; it decides whether both screen
            // controls can be edited, so an empty list disables both.
            bool isMomentaryOn = screenNameElement.ValueList.Count > 0;

            screenNumberElement.IsEnable_Element = isMomentaryOn;
            screenNameElement.IsEnable_Element = isMomentaryOn;

            // The link is clickable only while the combo has a current item.
            screenNameElement.IsLinkEnable = (screenNameElement.CurrentIndex >= 0);

            screenNameElement.UpdateRow();
        }

        // 옵션 변경 가능 검토
        protected bool VerifyScreen(PropertyElement sender, EventArgs args, bool isShowErrorDlg = true)
        {
            // Stays null if the arguments are not of the expected type, in which case the error
            // dialog gets no owner.
            IWin32Window owner = null;

            if (sender == screenNameElement || sender == screenNumberElement)
            {
                // -1 marks a number that could not be read, which never matches a listed screen.
                int screenNumber = -1;

                if (sender == screenNameElement)
                {
                    PL_ComboValidateEventArgs eventArgs = args as PL_ComboValidateEventArgs;

                    if (eventArgs != null)
                    {
                        screenNumber = (int)eventArgs.Value;
                        owner = eventArgs.Owner;
                    }
                }
                else
                {
                    PL_NumericSpinValidateEventArgs eventArgs = args as PL_NumericSpinValidateEventArgs;

                    if (eventArgs != null)
                    {
                        screenNumber = (int)eventArgs.Value;
                        owner = eventArgs.Owner;
                    }
                }

                // Example: if screen 7 is listed, 7 passes; 9999 is inside the spinner range but,
                // unless listed, fails and leads to the error below.
                if (screenNumber >= 0 && screenNameElement.ValueList != null &&
                    screenNameElement.ValueList.Contains(screenNumber))
                {
                    return true;
                }
            }

            // Every rejected case ends here; the dialog is skipped when isShowErrorDlg is false,
            // and the result is false either way.
            if (_manageLIB != null)
            {
                if (isShowErrorDlg)
                    _manageLIB.ErrorMessageBox_OK_Owner(owner, 251);
            }

            return false;
        }

        // 화면 이름을 바꾸면
        void screenNameElement_OnElementValueChanged(object sender, EventArgs e)
        {
            // Copies the chosen screen number into the spinner and redraws its row so both
            // controls show the same screen.
            screenNumberElement.Value = screenNameElement.Value;
            screenNumberElement.UpdateRow();

            UpdateScreenName();
        }

        // 화면 번호를 바꾸면
        void screenNumberElement_OnElementValueChanged(object sender, EventArgs e)
        {
            // The spinner value is cast to int because the combo holds integer keys.
            screenNameElement.Value = (int)screenNumberElement.Value;
            screenNameElement.UpdateRow();

            UpdateScreenName();
        }



    }
}
