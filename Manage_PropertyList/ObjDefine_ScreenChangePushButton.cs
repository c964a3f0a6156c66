/*
 * Builds the property-grid rows for a pushbutton object that changes screens: a button style, a
 * "Go to" choice and, under it, a screen number spinner and a screen name combo filled with the
 * library's user screens. The value-changed handlers of the number and name rows copy each value
 * into the other, then refresh whether the name row's link can be used. Both rows are enabled only
 * when every value gathered from the Go to row is "Other Screen". Clicking the link asks the
 * library to change to the chosen screen.
 */
using System;
using System.Collections.Generic;
using PPGLIB_Managed;
using PPGLIB_CLI;
using Manage_PropertyList.Properties;

namespace Manage_PropertyList
{
    public class ObjDefine_ScreenChangePushButton : ObjDefine_ObjectText
    {
        #region Define Property elements
        /// <summary>
        /// Value 3 ("Other Screen") is the only one that enables the screen number and name rows;
        /// see SetScreenElementsEnable.
        /// </summary>
        protected PropertyElement_IntCombo gotoElement;
        protected PropertyElement_NumericSpin screenNumberElement;
        protected PropertyElement_IntCombo screenNameElement;
        #endregion

        #region Constructor
        public ObjDefine_ScreenChangePushButton(ManagedLibrary library, ObjectInfoCLI objInfo) :
            base(library, objInfo)
        { }
        #endregion

        #region public methods
        /// <summary>
        /// The name Control. (For display)
        /// </summary>
        public override string ControlName_Formatted
        {
            get 
	        { 
		        return "Screen Change Pushbutton"; 
	        }
        }
        #endregion
        #region Dispose
        /// <summary>
        /// Dispose
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
        }
        #endregion
        #region Load define
        /// <summary>
        /// Load the define of Object information.
        /// </summary>
        /// <remarks>
        /// - 除くプロパティ：
        ///    * <see cref="ObjDefine_ObjectText.LoadDefine_Text"/>で設定するプロパティ
        ///    * <see cref="ObjDefine_Rect.LoadDefine_Rect"/>で設定するプロパティ
        /// </remarks>
        protected override void LoadDefine_Object()
        {
			PropertyElement_ObjectStyle elementStyle = new PropertyElement_ObjectStyle();
            elementStyle.ObjectStyleType = PropertyElement_ObjectStyle.ObjectStyleTypeEnum.Button;
            elementStyle.InitObjectStyle(2);
            AddDefine(generalElement, elementStyle, "Object Style", 9844, 0, true);
            
			gotoElement = new PropertyElement_IntCombo();
			gotoElement.AddItemDefine(0, "Power Up Screen", null);
            gotoElement.AddItemDefine(1, "Forward Screen", null);
            gotoElement.AddItemDefine(2, "Previous Screen", null);
            gotoElement.AddItemDefine(3, "Other Screen", null);
			AddDefine(generalElement, gotoElement, "Go to", 9892, 0, true);

            screenNumberElement = new PropertyElement_NumericSpin();
            screenNumberElement.Min = 1;
            screenNumberElement.Max = 9999;
			// The number and name rows both sit under Go to and use the same ID 13989; the
			// handlers below keep their values equal.
			AddDefine(gotoElement, screenNumberElement, "Screen Number", 13989, 0, true);

            screenNameElement = new PropertyElement_IntCombo();
            screenNameElement.IsLink = true;

            Dictionary<int, SCREENINFO> screenList = new Dictionary<int, SCREENINFO>();
            // The flag is set on the SCREENINFO type before the list is read, so it applies to the
            // ToString texts added below and stays set afterwards.
            SCREENINFO.ToStringMode_Keypad = true;
            _manageLIB.GetScreenList(ref screenList, false, true);
            foreach (int id in screenList.Keys)
            {
                SCREENINFO screenInfo = screenList[id];
                // Only user screens become combo items, each keyed by its screen number, so a
                // combo value matches a spinner value.
                if (screenInfo.IsUserScreen)
                {
                    screenNameElement.AddItemDefine(screenInfo.ScreenNumber, screenInfo.ToString(), null);
                }
            }
            AddDefine(gotoElement, screenNameElement, "Screen Name", 13989, 0, true);

            base.LoadDefine_Object();

            #region Events
            // Handlers are attached only after every element, including those the base class adds,
            // has been defined.
            gotoElement.OnElementValueChanged += new EventHandler(gotoElement_OnElementValueChanged);
            screenNumberElement.OnElementValueChanged += new EventHandler(screenNumberElement_OnElementValueChanged);
            screenNameElement.OnElementValueChanged += new EventHandler(screenNameElement_OnElementValueChanged);
            screenNameElement.OnLinkClicked += new EventHandler(screenNameElement_OnLinkClicked);
            #endregion
        }
        #endregion

        #region Event Handles
        protected override void OnLoadComplete_AllSelectedObjects()
        {
            base.OnLoadComplete_AllSelectedObjects();

            // Enable and link states depend on loaded values, so they are recomputed only once all
            // selected objects have loaded.
            SetScreenElementsEnable();
            UpdateScreenName();
        }

        private void gotoElement_OnElementValueChanged(object sender, EventArgs e)
        {
            SetScreenElementsEnable();
        }

        protected void SetScreenElementsEnable()
        {
            // Every value must be 3 for the rows to be enabled: values {3, 1} disable them, while
            // an empty list leaves setEnable true.
            List<int> gotoList = gotoElement.GetValueAll();
            bool setEnable = true;
            foreach (int element in gotoList)
            {
                if (element != 3)
                {
                    setEnable = false;
                    break;
                }
            }

            screenNumberElement.SetEnableElement(setEnable, false, true);
            screenNameElement.SetEnableElement(setEnable, false, true);
        }


        private void screenNameElement_OnLinkClicked(object sender, EventArgs e)
        {
            if (screenNameElement != null && _manageLIB != null)
            {
                // The combo value is a screen number, which the library uses to switch to that
                // screen.
                _manageLIB.EZH_ChangeScreen(screenNameElement.Value);
            }
        }
        private void screenNameElement_OnElementValueChanged(object sender, EventArgs e)
        {
            // Example: choosing the item for screen 12 sets the spinner to 12 and redraws its row.
            screenNumberElement.Value = screenNameElement.Value;
            screenNumberElement.UpdateRow(false);

            UpdateScreenName();
        }

        protected void UpdateScreenName()
        {
            // The link is usable only when the value matches a listed user screen; a spinner
            // number with no matching item leaves CurrentIndex below zero and disables the link.
            screenNameElement.IsLinkEnable = screenNameElement.CurrentIndex >= 0;

            screenNameElement.UpdateRow(false);
        }

        private void screenNumberElement_OnElementValueChanged(object sender, EventArgs e)
        {
            screenNameElement.Value = (int)screenNumberElement.Value;
            screenNameElement.UpdateRow(false);

            UpdateScreenName();
        }        
        #endregion
    }
}
