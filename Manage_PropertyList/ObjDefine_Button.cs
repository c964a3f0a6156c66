/*
 * Builds the property rows for a button object: an object style selector and a five-entry object
 * type combo, then the inherited rows, then an Option group with press delay, release delay and
 * sound. Changing the object type or either delay value re-evaluates whether the release delay
 * group and the password setting are enabled. SetDelayEnable scans every type value returned for
 * the element and disables release delay if any is Toggle, Set On or Set Off. IsEnablePassword
 * turns the password off for the momentary types or when press delay is on. LoadDefine_Object must
 * run first, since the handlers and checks use the fields it creates.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using PPGLIB_CLI;

namespace Manage_PropertyList
{
    //*************************************************
    //
    public class ObjDefine_Button : ObjDefine_OnOffText
    {
        // 요소
        protected PropertyElement_IntCombo objectTypeElement;

        /// <summary>
        /// Assigned only in LoadDefine_Object and null until then; SetDelayEnable guards against
        /// that, but IsEnablePassword reads pressDelay without a check.
        /// </summary>
        protected PropertyElementGroup_Delay pressDelay;
        protected PropertyElementGroup_Delay releaseDelay;
        protected PropertyElementGroup_Sound soundGroup;


        public ObjDefine_Button(PPGLIB_Managed.ManagedLibrary library, ObjectInfoCLI objInfo)
            : base(library, objInfo)
        {
        }
        public override void Dispose()
        {
            base.Dispose();
        }

        // 정의
        protected override void LoadDefine_Object()
        {
            PropertyElement_ObjectStyle objectStyleDefine = new PropertyElement_ObjectStyle();
            objectStyleDefine.ObjectStyleType = PropertyElement_ObjectStyle.ObjectStyleTypeEnum.Button;
            objectStyleDefine.InitObjectStyle(2);
            AddDefine(generalElement, objectStyleDefine, "Object Style", 9844, 0, true);

            // The codes 0 to 4 are what SetDelayEnable and IsEnablePassword test: 0, 3 and 4
            // switch release delay off, and 1 and 2 switch the password off.
            objectTypeElement = new PropertyElement_IntCombo();
            objectTypeElement.AddItemDefine(0, "Toggle");
            objectTypeElement.AddItemDefine(1, "Momentary On");
            objectTypeElement.AddItemDefine(2, "Momentary Off");
            objectTypeElement.AddItemDefine(3, "Set On");
            objectTypeElement.AddItemDefine(4, "Set Off");
            AddDefine(generalElement, objectTypeElement, "Object Type", 9843, 0, true);

            // 상위 정의
            base.LoadDefine_Object();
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

            // Subscribed only after both delay groups exist, so a type change always finds them
            // when it refreshes delay and password state.
            objectTypeElement.OnElementValueChanged += new EventHandler(objectTypeElement_OnElementValueChanged);

            // 사운드
            soundGroup = new PropertyElementGroup_Sound();
            soundGroup.InitElementGroup(_manageLIB);
            soundGroup.Define();
            AddDefineGroup(optionGroup, soundGroup);

            // Either delay value re-runs the password check, although the IsEnablePassword
            // override below reads only the press delay.
            pressDelay.delayElement.OnElementValueChanged += new EventHandler(delayElement_OnElementValueChanged);
            releaseDelay.delayElement.OnElementValueChanged += new EventHandler(delayElement_OnElementValueChanged);
        }

        void delayElement_OnElementValueChanged(object sender, EventArgs e)
        {
            SetPasswordEnable();
        }

        // 외부로 부터의 값들을 설정한다.
        public override void LoadValue_FromElements()
        {
            base.LoadValue_FromElements();

            // Runs after the base has loaded the values, so the release delay enabled state
            // matches the object types just read.
            SetDelayEnable();
        }

        protected void objectTypeElement_OnElementValueChanged(object sender, EventArgs e)
        {
            SetDelayEnable();
            SetPasswordEnable();
        }

        // 조건에 따라서 지연을 켜거나 끈다.
        protected void SetDelayEnable()
        {
            // Before LoadDefine_Object has run, both fields are null and nothing is changed.
            if (objectTypeElement != null && releaseDelay != null)
            {
                // If the list is empty, delayEnable stays true and release delay remains enabled.
                List<int> typeValueList = objectTypeElement.GetValueAll();
                bool delayEnable = true;

                foreach (int objectTypeValue in typeValueList)
                {
                    // Example: values [1, 2] leave delayEnable true; values [1, 0] set it to false
                    // on the second value.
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

                    // Stops at the first disabling type, because no later value can turn the flag
                    // back on.
                    if (!delayEnable)
                    {
                        break;
                    }
                }

                releaseDelay.SetGroupEnable(delayEnable);
            }
        }

        /// <summary>
        /// Example: type 0 with press delay off gives true; type 1 gives false whatever the delay;
        /// type 3 with press delay on gives false.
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
