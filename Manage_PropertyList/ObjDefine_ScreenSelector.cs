/*
 * Builds the property-grid rows for a screen selector object whose Object Type is either Static or
 * Popup. LoadDefine_Object creates a Screen group with an edit button, general rows for button
 * text and button colors, and separate Static and Popup groups. The object type decides which of
 * those two groups is enabled. Within Static, the object style decides which layout rows apply,
 * and the next and previous settings decide whether rollover can be edited. The Edit Screen List
 * button reads the stored screen list and lets the user change it in a dialog. On OK it writes
 * every list slot back between the grid's start and end calls.
 */
using System;
using System.Collections.Generic;
using PPGLIB_Managed;
using PPGLIB_CLI;
using Manage_PropertyList.Properties;

namespace Manage_PropertyList
{
    public class ObjDefine_ScreenSelector : ObjDefine_Label
    {
        /// <summary>
        /// Property ID of the screen list: each index from 0 to USERSCREEN_COUNT - 1 holds one
        /// screen number, and when the list is read, a value of 0 or less ends it.
        /// </summary>
        private const ushort screenListPropertyID = 46897;

        #region Define Property elements
        protected PropertyElement_IntCombo objectTypeElement;

        /// <summary>
        /// Parent rows of the Static and Popup settings; SetObjectTypeEnable turns each group on or
        /// off as a whole.
        /// </summary>
        protected PropertyElement staticGroupElement;
        protected PropertyElement popupGroupElement;

        protected PropertyElement_ObjectStyle objectStyleElement;
        protected PropertyElement_ObjectStyle buttonOrderElement;
        protected PropertyElement_NumericSpin colCountElement;
        protected PropertyElement_NumericSpin rowCountElement;
        /// <summary>
        /// The next and previous rows decide whether rolloverElement is enabled; see
        /// SetRolloverEnable.
        /// </summary>
        protected PropertyElement_Bool nextScreenElement;
        protected PropertyElement_Bool prevScreenElement;
        protected PropertyElement_Bool rolloverElement;

        protected PropertyElement_ObjectStyle popupButtonStyleElement;
        protected PropertyElement textGroupElement;
        protected PropertyElement_LanguageText textElement;
        protected PropertyElement_Color textColorElement;
        protected PropertyElement_Bool textBlinkElement;
        protected PropertyElement_FontSize fontSizeElement;
        protected PropertyElement_FontInfo fontInfoElement;
        protected PropertyElement_Alignment alignElement;
        #endregion

        #region Constructor
        public ObjDefine_ScreenSelector(ManagedLibrary library, ObjectInfoCLI objInfo) :
            base(library, objInfo)
        {
            IsUsePassword = false;
        }
        #endregion

        #region public methods
        /// <summary>
        /// The name Control. (For display)
        /// </summary>
        public override string ControlName_Formatted
        {
            get 
	        { 
		        return "Screen Selector"; 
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
			PropertyElement screenListElement = new PropertyElement();
			// This group hangs directly from RootElement with ID 0 and holds only the edit button.
			// The screen list itself is written by the button's click handler.
			AddDefine(RootElement, screenListElement, "Screen", 0, 0, true);

            PropertyElement_Button editScreenElement = new PropertyElement_WideButton();
            editScreenElement.Text = "Edit Screen List";
            editScreenElement.IsPointup_Name = true;
            editScreenElement.Icon = Resources.Edit;
			AddDefine(screenListElement, editScreenElement, "Screen List", 0, 0, false);
            editScreenElement.OnButtonClicked += new EventHandler(editScreenElement_OnButtonClicked);

            objectTypeElement = new PropertyElement_IntCombo();
            objectTypeElement.AddItemDefine(0, "Static", null);
            objectTypeElement.AddItemDefine(1, "Popup", null);
			AddDefine(generalElement, objectTypeElement, "Object Type", 10035, 0, true);
            // Each change of type re-applies the Static/Popup group enabling.
            objectTypeElement.OnElementValueChanged += new EventHandler(objectTypeElement_OnElementValueChanged);

            PropertyElement_IntCombo buttonTextElement = new PropertyElement_IntCombo();
            buttonTextElement.AddItemDefine(0, "Screen Number", null);
            buttonTextElement.AddItemDefine(1, "Screen Name", null);
            buttonTextElement.AddItemDefine(2, "Screen Number & Name", null);
			AddDefine(generalElement, buttonTextElement, "Button Text", 10036, 0, true);

			PropertyElement buttonElement = new PropertyElement();
			AddDefine(generalElement, buttonElement, "Button", 0, 0, true);

			PropertyElement_FontSize fontSize = new PropertyElement_FontSize();
			AddDefine(buttonElement, fontSize, "Font Size", 12590, 0, true);
			
			PropertyElement_FontInfo fontInfo = new PropertyElement_FontInfo();
			AddDefine(buttonElement, fontInfo, "Font", 12590, 0, true);
			// Font and font size share ID 12590 and are paired. The popup font rows further down
			// are paired the same way under ID 12589.
			PropertyElement_FontInfo.SetFontSettingPair(fontInfo, fontSize);
            
			PropertyElement_Alignment align = new PropertyElement_Alignment();
            align.Mode = UIAlignment_Selector.AlignmentMode.Text_Horizontal_Vertical;
			AddDefine(buttonElement, align, "Alignment", 8852, 0, true);

			PropertyElement activeElement = new PropertyElement();
			AddDefine(buttonElement, activeElement, "Active Screen", 0, 0, true);
			
            PropertyElement_Color textColorElement_Active = new PropertyElement_Color();
			AddDefine(activeElement, textColorElement_Active, "Text Color", 12507, 0, true);
			
            PropertyElement_Color backColorElement_Active = new PropertyElement_Color();
			backColorElement_Active.DispID_Effect = 12946;
			AddDefine(activeElement, backColorElement_Active, "Back Color", 12508, 0, true);
			// Active-screen text and back colors are paired with the Color pattern type; the
			// inactive and popup colors below follow the same pattern with their own IDs.
			PropertyElement_Color.SetPatternPair(textColorElement_Active, backColorElement_Active, ColorPatternType.Color);

			PropertyElement_Bool textBlinkElement_Active = new PropertyElement_Bool();
			textBlinkElement_Active.Text = "Blink";
			AddDefine(activeElement, textBlinkElement_Active, "Text Blink", 4753, 0, true);

			PropertyElement_Bool backBlinkElement_Active = new PropertyElement_Bool();
			backBlinkElement_Active.Text = "Blink";
			AddDefine(activeElement, backBlinkElement_Active, "Back Blink", 4755, 0, true);


			PropertyElement inactiveElement = new PropertyElement();
			AddDefine(buttonElement, inactiveElement, "Inactive Screen", 0, 0, true);

			PropertyElement_Color textColorElement_Inactive = new PropertyElement_Color();
			AddDefine(inactiveElement, textColorElement_Inactive, "Text Color", 12509, 0, true);
			
            PropertyElement_Color backColorElement_Inactive = new PropertyElement_Color();
			backColorElement_Inactive.DispID_Effect = 12951;
			AddDefine(inactiveElement, backColorElement_Inactive, "Back Color", 12510, 0, true);
			PropertyElement_Color.SetPatternPair(textColorElement_Inactive, backColorElement_Inactive, ColorPatternType.Color);

			staticGroupElement = new PropertyElement();
			AddDefine(RootElement, staticGroupElement, "Static", 0, 0, true);


            objectStyleElement = new PropertyElement_ObjectStyle();
            objectStyleElement.ObjectStyleType = PropertyElement_ObjectStyle.ObjectStyleTypeEnum.ScreenSelector_Main;
            // SetStaticStyleEnable reacts to style values 0, 1 and 2 of this row.
            objectStyleElement.InitObjectStyle(3);
            AddDefine(staticGroupElement, objectStyleElement, "Object Style", 9844, 0, true);
            // A style change recomputes which of the button order, column and row rows are
            // enabled.
            objectStyleElement.OnElementValueChanged += new EventHandler(objectStyleElement_OnElementValueChanged);
            
			buttonOrderElement = new PropertyElement_ObjectStyle();
            buttonOrderElement.ObjectStyleType = PropertyElement_ObjectStyle.ObjectStyleTypeEnum.ScreenSelector_ButtonOrder;
            buttonOrderElement.InitObjectStyle(2);
            AddDefine(staticGroupElement, buttonOrderElement, "Button Order", 10039, 0, true);            
			PropertyElement numberButtonsElement = new PropertyElement();
            AddDefine(staticGroupElement, numberButtonsElement, "Number of Buttons per", 0, 0, true);

            colCountElement = new PropertyElement_NumericSpin();
            // Column and row counts each range from 1 to 16.
            colCountElement.Min = 1;
            colCountElement.Max = 16;
			AddDefine(numberButtonsElement, colCountElement, "Column", 10037, 0, true);
           
			rowCountElement = new PropertyElement_NumericSpin();
			rowCountElement.Min = 1;
            rowCountElement.Max = 16;
			AddDefine(numberButtonsElement, rowCountElement, "Row", 10038, 0, true);            

            PropertyElement controlButtonsElement = new PropertyElement();
            AddDefine(staticGroupElement, controlButtonsElement, "Control Buttons", 0, 0, true);

            nextScreenElement = new PropertyElement_Bool();
            nextScreenElement.Text = "Enable";
            AddDefine(controlButtonsElement, nextScreenElement, "Next Screen List", 5945, 0, true);            
            // Both the next and previous handlers recompute the rollover row's enable state.
            nextScreenElement.OnElementValueChanged += new EventHandler(nextScreenElement_OnElementValueChanged);

            prevScreenElement = new PropertyElement_Bool();
            prevScreenElement.Text = "Enable";
            AddDefine(controlButtonsElement, prevScreenElement, "Previous Screen List", 5946, 0, true);
            prevScreenElement.OnElementValueChanged += new EventHandler(prevScreenElement_OnElementValueChanged);

            rolloverElement = new PropertyElement_Bool();
            rolloverElement.Text = "Enable";
			AddDefine(controlButtonsElement, rolloverElement, "Rollover", 5961, 0, true);


            popupGroupElement = new PropertyElement();
            AddDefine(RootElement, popupGroupElement, "Popup", 0, 0, true);

            popupButtonStyleElement = new PropertyElement_ObjectStyle();
            popupButtonStyleElement.ObjectStyleType = PropertyElement_ObjectStyle.ObjectStyleTypeEnum.Button;
            popupButtonStyleElement.InitObjectStyle(2);
			AddDefine(popupGroupElement, popupButtonStyleElement, "Popup Button Style", 10040, 0, true);


            textGroupElement = new PropertyElement();
			AddDefine(popupGroupElement, textGroupElement, "Popup Button Text", 0, 0, true);

            textElement = new PropertyElement_LanguageText(40, true);
            AddDefine(textGroupElement, textElement, "Text", 25227, 0, true);
            textColorElement = new PropertyElement_Color();
			AddDefine(textGroupElement, textColorElement, "Text Color", 12505, 0, true);
            PropertyElement_Color backColorElement = new PropertyElement_Color();
			backColorElement.DispID_Effect = 12941;
			AddDefine(textGroupElement, backColorElement, "Back Color", 12506, 0, true);
			PropertyElement_Color.SetPatternPair(textColorElement, backColorElement, ColorPatternType.Color);

			textBlinkElement = new PropertyElement_Bool();
			textBlinkElement.Text = "Blink";
			AddDefine(textGroupElement, textBlinkElement, "Text Blink", 4748, 0, true);

            PropertyElement_Bool backBlinkElement = new PropertyElement_Bool();
			backBlinkElement.Text = "Blink";
			AddDefine(textGroupElement, backBlinkElement, "Back Blink", 4750, 0, true);


            // The fontSize, fontInfo and align variables are reused for new popup-text rows; the
            // rows created earlier stay defined under buttonElement.
            fontSize = new PropertyElement_FontSize();
			AddDefine(textGroupElement, fontSize, "Font Size", 12589, 0, true);

			fontInfo = new PropertyElement_FontInfo();
			AddDefine(textGroupElement, fontInfo, "Font", 12589, 0, true);
            PropertyElement_FontInfo.SetFontSettingPair(fontInfo, fontSize);
            fontInfo.TextColorElement = textColorElement;
            PropertyElement_FontInfo.SetFontLanguageTextBox(fontInfo, textElement);
  
			align = new PropertyElement_Alignment();
            align.Mode = UIAlignment_Selector.AlignmentMode.Text_Horizontal_Vertical;
			AddDefine(textGroupElement, align, "Alignment", 8847, 0, true);

            // The base class adds its own rows after all of these are defined.
            base.LoadDefine_Object();
        }
        #endregion

        #region Event Handles
        private void editScreenElement_OnButtonClicked(object sender, EventArgs e)
        {
            // Nothing happens unless the sender is a button element.
            PropertyElement_Button editButton = sender as PropertyElement_Button;
            if (editButton != null)
            {
                // ID 5936 holds the flag that the dialog's IsAllScreen is later written to; while
                // it is set, the list handed to the dialog stays empty.
                bool isAllScreen = GetProperty_Bool(5936, 0);
                
				List<int> currentScreenList = new List<int>();
                if (!isAllScreen)
                {
                    // Example: stored slots 5, 7, 0, 9 give the list [5, 7], because reading stops
                    // at the first value of 0 or less.
                    for (int no = 0; no < SCREENINFO.USERSCREEN_COUNT; no++)
                    {
                        int screenNo = GetProperty_Long(screenListPropertyID, no);
                        if (screenNo <= 0)
                        {
                            break;
                        }
                        currentScreenList.Add(screenNo);
                    }
                }

                using (Form_ScreenSelectorScreen dlg = new Form_ScreenSelectorScreen())
                {
                    dlg.IsAllScreen = isAllScreen;
                    dlg.CurrentScreenList = currentScreenList;
                    // Nothing is written unless the dialog returns OK.
                    if (dlg.ShowScreenSelectorDialog(_manageLIB, Grid) == System.Windows.Forms.DialogResult.OK)
                    {
                        if (Grid != null)
                        {
                            // StartSetProperty and EndSetProperty bracket all the writes below;
                            // both calls are skipped when Grid is null.
                            Grid.StartSetProperty();
                        }

                        // Every slot is written, with 0 past the end of the new list so old
                        // entries are cleared. For example, a dialog list [3] writes 3 to slot 0
                        // and 0 to every later slot. Entries beyond USERSCREEN_COUNT are not
                        // written.
                        for (int no = 0; no < SCREENINFO.USERSCREEN_COUNT; no++)
                        {
                            int screen = (no < dlg.CurrentScreenList.Count)
                                ? dlg.CurrentScreenList[no] : 0;

                            SetProperty_Long(screenListPropertyID, screen, no);
                        }
                        SetProperty_Bool(5936, dlg.IsAllScreen, 0, true);

                        editButton.SetIsChangeValueOn();

                        if (Grid != null)
                        {
                            Grid.EndSetProperty();
                        }
                    }
                }
            }
        }
        
		public override void LoadValue_FromElements()
        {
            // After the base has loaded values into the elements, the object type decides which
            // group is enabled.
            base.LoadValue_FromElements();
           
		    SetObjectTypeEnable();
        }

        private void prevScreenElement_OnElementValueChanged(object sender, EventArgs e)
        {
            SetRolloverEnable();
        }

        private void nextScreenElement_OnElementValueChanged(object sender, EventArgs e)
        {
            SetRolloverEnable();
        }

        protected void SetRolloverEnable()
        {
            // Skipped until LoadDefine_Object has created all three rows.
            if (rolloverElement != null && prevScreenElement != null && nextScreenElement != null)
            {
                // Indeterminate counts as on, so a mixed selection keeps rollover editable.
                // Rollover is disabled only when both next and previous are plainly unchecked.
                rolloverElement.IsEnable_Element =
                    prevScreenElement.Checked || nextScreenElement.Checked
                    || prevScreenElement.Indeterminate || nextScreenElement.Indeterminate;
                rolloverElement.UpdateRow(false);
            }
        }

        private void objectTypeElement_OnElementValueChanged(object sender, EventArgs e)
        {
            SetObjectTypeEnable();
        }

        private void objectStyleElement_OnElementValueChanged(object sender, EventArgs e)
        {
            SetStaticStyleEnable();
        }

        protected void SetObjectTypeEnable()
        {
            // The group fields are used without null checks, so this relies on LoadDefine_Object
            // having run first.
            if (objectTypeElement != null)
            {
                // An indeterminate type, such as a selection mixing Static and Popup objects,
                // disables both groups.
                if (objectTypeElement.Indeterminate)
                {
                    staticGroupElement.SetEnableElement(false, true, true);
                    popupGroupElement.SetEnableElement(false, true, true);
                }
                else
                {
                    if (objectTypeElement.Value == 0)
                    {
                        // Static
                        staticGroupElement.SetEnableElement(true, true, false);
                        popupGroupElement.SetEnableElement(false, true, true);
                        // The group call enables the children without redrawing them; the style
                        // check then narrows the style-dependent ones and redraws the group.
                        SetStaticStyleEnable();
                    }
                    else
                    {
                        // Popup
                        staticGroupElement.SetEnableElement(false, true, true);
                        popupGroupElement.SetEnableElement(true, true, true);
                    }
                }
                
            }
        }

        protected void SetStaticStyleEnable()
        {
            if (objectStyleElement != null)
            {
                // Values come from the object style row. Each value can only turn rows off, so the
                // result is what every style allows.
                List<int> styles = objectStyleElement.GetValueAll();
                bool enableButton = true;
                bool enableColumn = true;
                bool enableRow = true;
                foreach (int style in styles)
                {
                    switch (style)
                    {
                        // Style 0 leaves only the column count enabled, style 1 leaves only the
                        // row count, and style 2 keeps all three rows; any other value changes
                        // nothing.
                        case 0:
                            enableButton = false;
                            enableRow = false;
                            break;
                        case 1:
                            enableButton = false;
                            enableColumn = false;
                            break;
                        case 2:
                            break;
                    }

                    // Once all three rows are off, no later style can change the result, so the
                    // loop stops. For example, styles [0, 1, 2] stop after the second value.
                    if (!enableButton && !enableColumn && !enableRow)
                    {
                        break;
                    }
                }

                if (buttonOrderElement != null) { buttonOrderElement.IsEnable_Element = enableButton; }
                if (colCountElement != null) { colCountElement.IsEnable_Element = enableColumn; }
                if (rowCountElement != null) { rowCountElement.IsEnable_Element = enableRow; }

                // Redraws the whole Static group so the new enable states show.
                if (staticGroupElement != null) { staticGroupElement.UpdateRow(true); }
            }

            // Rollover is rechecked here as well, even when objectStyleElement is null.
            SetRolloverEnable();
        }
        #endregion
    }
}
