/*
 * Builds the property-sheet definitions for three button-like objects: a step switch, a tri-state
 * switch and a key button. Each class overrides LoadDefine_Object to build a tree of property
 * elements with AddDefine, tying most of them to a PPGLIB_DispID, and calls base.LoadDefine_Object
 * partway through. Event handlers are attached only at the end, once every element they touch
 * exists. The step switch reuses one set of off/on text rows for every button by setting their
 * Index to the button chosen in a combo. The key button shows or hides its nested key-code rows
 * according to the chosen send mode, and both switches recheck password availability when the
 * press delay changes.
 */
#region Using Directives
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using PPGLIB_Managed;
using PPGLIB_CLI;
#endregion

namespace Manage_PropertyList
{
	/// <summary>
	/// Property definition for a step switch, whose buttons each have their own off/on text; the
	/// text rows are shared and switched between buttons through textNumberElement.
	/// </summary>
	public class ObjDefine_StepSwitch : ObjDefine_Label
	{
		// First element
		protected PropertyElementGroup_StepSwitchTag stepSwitchTagGroup;
		/// <summary>
		/// Combo whose items are rebuilt from the tag group's ButtonNum in SetTextNumberDefine; its
		/// value becomes the Index of every child of the off and on text groups.
		/// </summary>
		protected PropertyElement_IntCombo textNumberElement;
		protected PropertyElement_ObjectStyle objectStyleElement;
		/// <summary>
		/// Parent row for the off-text elements; SetTextNumberToOnOffText walks its Children, so
		/// every element added under it follows the selected button number.
		/// </summary>
		protected PropertyElement offTextGroupElement;
		protected PropertyElement_LanguageText offTextElement;
		protected PropertyElement_Color offTextColorElement;
		protected PropertyElement_Bool offTextBlinkElement;
		protected PropertyElement_FontSize offFontSizeElement;
		protected PropertyElement_FontInfo offFontInfoElement;
		protected PropertyElement_Alignment offAlignElement;
		protected PropertyElement onTextGroupElement;
		protected PropertyElement_LanguageText onTextElement;

		protected PropertyElementGroup_Delay pressDelay;
		protected PropertyElementGroup_Sound soundGroup;

		/// <summary>
		/// Face and center color rows; SetOffTextEnable enables them only when no selected object
		/// uses object style 0 or 1.
		/// </summary>
		protected PropertyElement_Color style3FaceColor;
		protected PropertyElement_Color style3CenterColor;

		#region Constructor
		public ObjDefine_StepSwitch(ManagedLibrary library, ObjectInfoCLI objInfo)
			: base(library, objInfo)
		{
		}

		public override string ControlName_Formatted
		{
			// Override ObjDefineBase
			get {
				return "Step Switch";
			}
		}

		public override void Dispose()
		{
			base.Dispose();
		}

		/// <summary>
		/// Order matters here: the off/on text groups are added before the base definitions and the
		/// option group after them, and the four event subscriptions come last because their
		/// handlers use elements, such as pressDelay, that are created only in this method.
		/// </summary>
		protected override void LoadDefine_Object()
		{
			objectStyleElement = new PropertyElement_ObjectStyle
			{
				ObjectStyleType = PropertyElement_ObjectStyle.ObjectStyleTypeEnum.StepSwitch
			};
			objectStyleElement.InitObjectStyle(3);
			AddDefine(generalElement, objectStyleElement, "Object Style", PPGLIB_DispID.ObjectStyle, show: true);

			style3FaceColor = new PropertyElement_Color();
			AddDefine(generalElement, style3FaceColor, "Object Face Color", PPGLIB_DispID.SW_FaceColor, show: true);
			style3CenterColor = new PropertyElement_Color();
			AddDefine(generalElement, style3CenterColor, "Object Center Color", PPGLIB_DispID.SW_CenterColor, show: true);

			stepSwitchTagGroup = new PropertyElementGroup_StepSwitchTag();
			stepSwitchTagGroup.InitElementGroup(_manageLIB);
			stepSwitchTagGroup.Define(isReadonly: true);
			// The tag group is added straight under RootElement; its OnButtonNumChanged event
			// later drives the rebuild of the text number combo.
			AddDefineGroup(RootElement, stepSwitchTagGroup);

			textNumberElement = new PropertyElement_IntCombo
			{
				IsPointUp_ValueChanged = false
			};
			AddDefine(RootElement, textNumberElement, "Switch Text", show: true);

			// OnOff Text group
			offTextGroupElement = new PropertyElement();
			// The off-text group is a child of the text number combo, so its rows sit under the
			// combo and change with the selected button.
			AddDefine(textNumberElement, offTextGroupElement, "Off Text");

			offTextElement = new PropertyElement_LanguageText(40);
			AddDefine(offTextGroupElement, offTextElement, "Text", PPGLIB_DispID.SW_OffText);
			offTextColorElement = new PropertyElement_Color();
			AddDefine(offTextGroupElement, offTextColorElement, "Text Color", PPGLIB_DispID.SW_OffTextColor);
			PropertyElement_Color offBackColor = new PropertyElement_Color
			{
				DispID_Effect = GlobalDef.EFECT_BUTTON_BOTH_OFF_STATEBACKCOLOR,
			};
			AddDefine(offTextGroupElement, offBackColor, "Back Color", PPGLIB_DispID.SW_OffBackColor);
			PropertyElement_Color.SetPatternPair(offTextColorElement, offBackColor);

			offTextBlinkElement = new PropertyElement_Bool { Text = "Blink" };
			AddDefine(offTextGroupElement, offTextBlinkElement, "Text Blink", PPGLIB_DispID.SW_OffTextBlink);
			PropertyElement_Bool offBackBlink = new PropertyElement_Bool { Text = "Blink" };
			AddDefine(offTextGroupElement, offBackBlink, "Back Blink", PPGLIB_DispID.SW_OffBackBlink);

			offFontSizeElement = new PropertyElement_FontSize();
			AddDefine(offTextGroupElement, offFontSizeElement, "Font Size", PPGLIB_DispID.SW_OffFontSize);
			offFontInfoElement = new PropertyElement_FontInfo();
			// The font element uses the same DispID as the font size element, and
			// SetFontSettingPair ties the two together.
			AddDefine(offTextGroupElement, offFontInfoElement, "Font", PPGLIB_DispID.SW_OffFontSize);
			PropertyElement_FontInfo.SetFontSettingPair(offFontInfoElement, offFontSizeElement);
			// Giving the font element the text color element and the language text box links font
			// editing to the text and color of the same state.
			offFontInfoElement.TextColorElement = offTextColorElement;
			PropertyElement_FontInfo.SetFontLanguageTextBox(offFontInfoElement, offTextElement);
			offAlignElement = new PropertyElement_Alignment
			{
				Mode = PPGLIB_Managed.UIAlignment_Selector.AlignmentMode.HorzDistanceAndVertMiddle
			};
			AddDefine(offTextGroupElement, offAlignElement, "Alignment", PPGLIB_DispID.SW_OffAlignment);

			// On Text group
			onTextGroupElement = new PropertyElement();
			// The on-text group also sits under the combo and receives the same Index as the
			// off-text group.
			AddDefine(textNumberElement, onTextGroupElement, "On Text");

			onTextElement = new PropertyElement_LanguageText(40);
			AddDefine(onTextGroupElement, onTextElement, "Text", PPGLIB_DispID.SW_OnText);
			PropertyElement_Color onTextColor = new PropertyElement_Color();
			AddDefine(onTextGroupElement, onTextColor, "Text Color", PPGLIB_DispID.SW_OnTextColor);
			PropertyElement_Color onBackColor = new PropertyElement_Color
			{
				DispID_Effect = GlobalDef.EFECT_BUTTON_BOTH_ON_STATEBACKCOLOR,
			};
			AddDefine(onTextGroupElement, onBackColor, "Back Color", PPGLIB_DispID.SW_OnBackColor);
			PropertyElement_Color.SetPatternPair(onTextColor, onBackColor);

			PropertyElement_Bool onTextBlink = new PropertyElement_Bool { Text = "Blink" };
			AddDefine(onTextGroupElement, onTextBlink, "Text Blink", PPGLIB_DispID.SW_OnTextBlink);
			PropertyElement_Bool onBackBlink = new PropertyElement_Bool { Text = "Blink" };
			AddDefine(onTextGroupElement, onBackBlink, "Back Blink", PPGLIB_DispID.SW_OnBackBlink);

			PropertyElement_FontSize onFontSize = new PropertyElement_FontSize();
			AddDefine(onTextGroupElement, onFontSize, "Font Size", PPGLIB_DispID.SW_OnFontSize);
			PropertyElement_FontInfo onFontInfo = new PropertyElement_FontInfo();
			AddDefine(onTextGroupElement, onFontInfo, "Font", PPGLIB_DispID.SW_OnFontSize);
			PropertyElement_FontInfo.SetFontSettingPair(onFontInfo, onFontSize);
			onFontInfo.TextColorElement = onTextColor;
			PropertyElement_FontInfo.SetFontLanguageTextBox(onFontInfo, onTextElement);
			PropertyElement_Alignment onAlign = new PropertyElement_Alignment
			{
				Mode = PPGLIB_Managed.UIAlignment_Selector.AlignmentMode.HorzDistanceAndVertMiddle
			};
			AddDefine(onTextGroupElement, onAlign, "Alignment", PPGLIB_DispID.SW_OnAlignment);

			// The base definitions are inserted between the switch text groups and the option
			// group.
			base.LoadDefine_Object();

			// Option Group
			PropertyElement optionGroup = new PropertyElement();
			AddDefine(RootElement, optionGroup, "Option");
			// Press Delay
			pressDelay = new PropertyElementGroup_Delay();
			pressDelay.InitElementGroup(_manageLIB);
			// The press delay group is defined with the delay type and press timeout DispIDs; its
			// delayElement is subscribed below so that password availability follows the delay.
			pressDelay.Define(PPGLIB_DispID.DelayType, "Press Delay", PPGLIB_DispID.PressWhileTimeOut);
			AddDefineGroup(optionGroup, pressDelay);

			// Sound
			soundGroup = new PropertyElementGroup_Sound();
			soundGroup.InitElementGroup(_manageLIB);
			soundGroup.Define();
			AddDefineGroup(optionGroup, soundGroup);

			// Subscriptions are made only after every element exists, since each handler reads or
			// updates several of them.
			stepSwitchTagGroup.OnButtonNumChanged += stepSwitchTagGroup_OnButtonNumChanged;
			textNumberElement.OnElementValueChanged += textNumberElement_OnElementValueChanged;
			objectStyleElement.OnElementValueChanged += objectStyleElement_OnElementValueChanged;
			pressDelay.delayElement.OnElementValueChanged += delayElement_OnElementValueChanged;
		}

		/// <summary>
		/// Enable states depend on the style values of all selected objects, so they are recomputed
		/// only after every selected object has been loaded.
		/// </summary>
		protected override void OnLoadComplete_AllSelectedObjects()
		{
			// Override ObjDefineBase
			base.OnLoadComplete_AllSelectedObjects();

			SetOffTextEnable();
		}

		/// <summary>
		/// A delay change can flip the result of IsEnablePassword, so SetPasswordEnable is called
		/// again.
		/// </summary>
		void delayElement_OnElementValueChanged(object sender, EventArgs e)
		{
			SetPasswordEnable();
		}

		/// <summary>
		/// GetValueAll returns one style value per selected object, so mixed selections are
		/// handled. Example: styles {0,3} give enable1 false (0 present) and enable2 true, so the
		/// off text stays editable and the face/center colors are disabled; styles {2} give enable1
		/// true and enable2 false.
		/// </summary>
		protected void SetOffTextEnable()
		{
			List<int> valueList = objectStyleElement.GetValueAll();
			bool enable1 = (!valueList.Contains(0) && !valueList.Contains(1));
			bool enable2 = !valueList.Contains(2);

			offTextElement.IsEnable_Element = enable2;
			offTextColorElement.IsEnable_Element = enable2;
			offTextBlinkElement.IsEnable_Element = enable2;
			offFontSizeElement.IsEnable_Element = enable2;
			offFontInfoElement.IsEnable_Element = enable2;
			offAlignElement.IsEnable_Element = enable2;

			style3CenterColor.IsEnable_Element = enable1;
			style3FaceColor.IsEnable_Element = enable1;

			// The rows are redrawn so that the new enable flags become visible.
			offTextGroupElement.UpdateRow(true);
			style3CenterColor.UpdateRow(false);
			style3FaceColor.UpdateRow(false);
		}

		void objectStyleElement_OnElementValueChanged(object sender, EventArgs e)
		{
			SetOffTextEnable();
		}

		/// <summary>
		/// Selecting another button number makes the off/on rows reload that button's values.
		/// </summary>
		void textNumberElement_OnElementValueChanged(object sender, EventArgs e)
		{
			SetTextNumberToOnOffText();
		}

		/// <summary>
		/// A new button count changes the valid range of the text number, so the combo items are
		/// rebuilt.
		/// </summary>
		void stepSwitchTagGroup_OnButtonNumChanged(object sender, EventArgs e)
		{
			SetTextNumberDefine();
		}

		public override void LoadValue_FromElements()
		{
			// Override from object define base
			base.LoadValue_FromElements();
		}

		/// <summary>
		/// Call set TextNumber define. Call to OnButtonNumChanged when button number changed.
		/// </summary>
		protected void SetTextNumberDefine()
		{
			// Guard so that nothing runs if LoadDefine_Object has not yet created the combo.
			if (textNumberElement != null)
			{
				// When the selected objects disagree on the button count, the combo is hidden and
				// its items are left as they were.
				if (stepSwitchTagGroup.IndeterminateButtonNum)
				{
					textNumberElement.SetElementVisible(false, true, false);
				}
				else
				{
					textNumberElement.SetElementVisible(true, true, false);
					// Set value range 0 - (buttonNum - 1)
					int value = textNumberElement.Value;
					textNumberElement.ClearItemDefine();	// Clear Item define
					for (int i = 0; i < stepSwitchTagGroup.ButtonNum; ++i)
					{
						textNumberElement.AddItemDefine(i, "No." + (i + 1), null);
					}
					textNumberElement.Value = (value < stepSwitchTagGroup.ButtonNum) ? value : 0;

					textNumberElement.UpdateItemDefineToRow();
				}
				textNumberElement.UpdateRow(true);
				// The off/on rows are reloaded even when the combo is hidden, using its current
				// Value as the index.
				SetTextNumberToOnOffText();
			}
		}

		/// <summary>
		/// Sets Index on each child of both text groups to the combo value and calls
		/// LoadElementValue, so the same rows show and edit the chosen button's entries, then
		/// redraws both groups.
		/// </summary>
		protected void SetTextNumberToOnOffText()
		{
			int value = textNumberElement.Value;
			foreach (PropertyElement element in offTextGroupElement.Children)
			{
				element.Index = value;
				element.LoadElementValue();
			}
			foreach (PropertyElement element in onTextGroupElement.Children)
			{
				element.Index = value;
				element.LoadElementValue();
			}
			offTextGroupElement.UpdateRow(true);
			onTextGroupElement.UpdateRow(true);
		}

		/// <summary>
		/// Returns the negation of pressDelay.GetDelayEnable(this): the password is offered only
		/// when that call reports false for this object.
		/// </summary>
		protected override bool IsEnablePassword()
		{
			// Override ObjDefine_Label
			bool isEnable = true;

			// Timeout = 0
			bool timeIsZero = pressDelay.GetDelayEnable(this);
			if (timeIsZero) {
				isEnable = false;
			}

			return isEnable;
		}
		#endregion
	}

	/// <summary>
	/// Property definition for a three-button switch. Tags for buttons 2 and 3 go to indices 1 and
	/// 2 of the Tag DispID, and texts to indices 0–2 of TextNumber. Font, alignment and one off/on
	/// color set are shared by all buttons.
	/// </summary>
	public class ObjDefine_TriStateSwitch : ObjDefine_Label
	{
		protected PropertyElement_FontSize fontSizeElement;
		protected PropertyElement_FontInfo fontInfoElement;
		protected PropertyElement_Alignment alignElement;
		protected PropertyElementGroup_Delay pressDelay;
		protected PropertyElementGroup_Sound soundGroup; 


		public ObjDefine_TriStateSwitch(ManagedLibrary library, ObjectInfoCLI objInfo)
			: base(library, objInfo)
		{
		}

		public override string ControlName_Formatted
		{
			// Override ObjDefineBase
			get
			{
				return "Tri-State Switch";
			}
		}

		protected override void LoadDefine_Object()
		{
			PropertyElement_Tag tag1 = new PropertyElement_Tag(TagGroup.StateSystem, TagIOType.System)
			{
				IsPointup_Name = true
			};
			// The index argument picks which entry of the multi-valued Tag property this element
			// edits.
			AddDefine(generalElement, tag1, "Button #2 Tag", PPGLIB_DispID.Tag, index: 1, show: true);
			PropertyElement_Tag tag2 = new PropertyElement_Tag(TagGroup.StateSystem, TagIOType.System)
			{
				IsPointup_Name = true
			};
			AddDefine(generalElement, tag2, "Button #3 Tag", PPGLIB_DispID.Tag, index: 2, show: true);

			PropertyElement_ObjectStyle style = new PropertyElement_ObjectStyle
			{
				ObjectStyleType = PropertyElement_ObjectStyle.ObjectStyleTypeEnum.RadioButton
			};
			// The style element is of the radio-button style type, not the step-switch type.
			style.InitObjectStyle(2);
			AddDefine(generalElement, style, "Object Style", PPGLIB_DispID.ObjectStyle, show: true);

			// Object Text
			PropertyElement textGroup = new PropertyElement();
			AddDefine(RootElement, textGroup, "Object Text");
			PropertyElement_LanguageText text1 = new PropertyElement_LanguageText(40);
			AddDefine(textGroup, text1, "Button #1 Text", PPGLIB_DispID.TextNumber, index: 0, show: true);
			PropertyElement_LanguageText text2 = new PropertyElement_LanguageText(40);
			AddDefine(textGroup, text2, "Button #2 Text", PPGLIB_DispID.TextNumber, index: 1, show: true);
			PropertyElement_LanguageText text3 = new PropertyElement_LanguageText(40);
			AddDefine(textGroup, text3, "Button #3 Text", PPGLIB_DispID.TextNumber, index: 2, show: true);
			fontSizeElement = new PropertyElement_FontSize();
			AddDefine(textGroup, fontSizeElement, "Font Size", PPGLIB_DispID.FontSize, show: true);
			fontInfoElement = new PropertyElement_FontInfo();
			AddDefine(textGroup, fontInfoElement, "Font", PPGLIB_DispID.FontSize, show: true);
			PropertyElement_FontInfo.SetFontSettingPair(fontInfoElement, fontSizeElement);
			// One font element is linked to all three button text boxes, so a font change applies
			// to each of them.
			PropertyElement_FontInfo.SetFontLanguageTextBox(fontInfoElement, text1);
			PropertyElement_FontInfo.SetFontLanguageTextBox(fontInfoElement, text2);
			PropertyElement_FontInfo.SetFontLanguageTextBox(fontInfoElement, text3);
			alignElement = new PropertyElement_Alignment
			{
				Mode = PPGLIB_Managed.UIAlignment_Selector.AlignmentMode.HorzDistanceAndVertMiddle
			};
			AddDefine(textGroup, alignElement, "Alignment", PPGLIB_DispID.Alignment, show: true);

			// Object Color
			PropertyElement colorGroup = new PropertyElement();
			AddDefine(RootElement, colorGroup, "Object Color");
			// Off Color
			PropertyElement offColorGroup = new PropertyElement();
			AddDefine(colorGroup, offColorGroup, "Off Color");
			PropertyElement_Color offTextColor = new PropertyElement_Color();
			AddDefine(offColorGroup, offTextColor, "Text Color", PPGLIB_DispID.OffTextColor, show: true);
			PropertyElement_Color offBackColor = new PropertyElement_Color
			{
				DispID_Effect = GlobalDef.EFECT_BUTTON_BOTH_OFF_STATEBACKCOLOR,
			};
			AddDefine(offColorGroup, offBackColor, "Back Color", PPGLIB_DispID.OffBackColor, show: true);
			// The text and back colors of each state are paired through SetPatternPair, as in the
			// step switch.
			PropertyElement_Color.SetPatternPair(offTextColor, offBackColor);
			PropertyElement_Bool offTextBlink = new PropertyElement_Bool { Text = "Blink" };
			AddDefine(offColorGroup, offTextBlink, "Text Blink", PPGLIB_DispID.OffTextBlink, show: true);
			PropertyElement_Bool offBackBlink = new PropertyElement_Bool { Text = "Blink" };
			AddDefine(offColorGroup, offBackBlink, "Back Blink", PPGLIB_DispID.OffBackBlink, show: true);

			// On Color
			PropertyElement onColorGroup = new PropertyElement();
			AddDefine(colorGroup, onColorGroup, "On Color");
			PropertyElement_Color onTextColor = new PropertyElement_Color();
			AddDefine(onColorGroup, onTextColor, "Text Color", PPGLIB_DispID.OnTextColor, show: true);
			PropertyElement_Color onBackColor = new PropertyElement_Color
			{
				DispID_Effect = GlobalDef.EFECT_BUTTON_BOTH_ON_STATEBACKCOLOR,
			};
			AddDefine(onColorGroup, onBackColor, "Back Color", PPGLIB_DispID.OnBackColor, show: true);
			PropertyElement_Color.SetPatternPair(onTextColor, onBackColor);
			PropertyElement_Bool onTextBlink = new PropertyElement_Bool { Text = "Blink" };
			AddDefine(onColorGroup, onTextBlink, "Text Blink", PPGLIB_DispID.OnTextBlink, show: true);
			PropertyElement_Bool onBackBlink = new PropertyElement_Bool { Text = "Blink" };
			AddDefine(onColorGroup, onBackBlink, "Back Blink", PPGLIB_DispID.OnBackBlink, show: true);

			// The base definitions come after the text and color groups and before the option
			// group.
			base.LoadDefine_Object();

			// Option Group
			PropertyElement optionGroup = new PropertyElement();
			AddDefine(RootElement, optionGroup, "Option");
			// Press Delay
			pressDelay = new PropertyElementGroup_Delay();
			pressDelay.InitElementGroup(_manageLIB);
			pressDelay.Define(PPGLIB_DispID.DelayType, "Press Delay", PPGLIB_DispID.PressWhileTimeOut);
			AddDefineGroup(optionGroup, pressDelay);

			// Sound
			soundGroup = new PropertyElementGroup_Sound();
			soundGroup.InitElementGroup(_manageLIB);
			soundGroup.Define();
			AddDefineGroup(optionGroup, soundGroup);

			// Only the delay handler is needed here; this class has no per-button text
			// retargeting.
			pressDelay.delayElement.OnElementValueChanged += delayElement_OnElementValueChanged;
		}


		void delayElement_OnElementValueChanged(object sender, EventArgs e)
		{
			SetPasswordEnable();
		}

		/// <summary>
		/// Same rule as the step switch: true only when GetDelayEnable returns false for this
		/// object.
		/// </summary>
		protected override bool IsEnablePassword()
		{
			// Override ObjDefine_Label
			bool isEnable = true;

			bool timeIsZero = pressDelay.GetDelayEnable(this);
			if (timeIsZero) {
				isEnable = false;
			}

			return isEnable;
		}
	}


	/// <summary>
	/// Property definition for a keyboard key button. It derives from ObjDefine, turns password use
	/// off, and shows only the key-code rows that match the chosen send mode.
	/// </summary>
	public class ObjDefine_KeyButton : ObjDefine
	{
		/// <summary>
		/// Pairs a key code with its display name; ToString returns the name, so an instance shows
		/// as that name wherever it is turned into text.
		/// </summary>
		protected class KeyDefineStruct
		{
			public int KeySystem;
			public string KeyName = "";

			public KeyDefineStruct(int sys, string name)
			{
				KeySystem = sys;
				KeyName = name;
			}

			public override string ToString()
			{
				return KeyName;
			}
		}

		protected PropertyElement textGroupElement;
		protected PropertyElement_LanguageText textElement;
		protected PropertyElement_Color textColorElement;
		protected PropertyElement_Bool textBlinkElement;
		protected PropertyElement_FontSize fontSizeElement;
		protected PropertyElement_FontInfo fontInfoElement;
		protected PropertyElement_Alignment alignElement;

		protected PropertyElement_IntCombo sendKeyCodeElement;
		protected PropertyElement_Text sendTextElement;
		protected PropertyElement_IntCombo systemKeyCodeElement;

		protected PropertyElement_IntCombo alarmControlElement;
		protected PropertyElement panelSettingElement;
		protected PropertyElement_IntCombo controlKeyCodeElement;
		protected PropertyElement_Bool notifyOptionElement;
		protected PropertyElement_Tag notifyTagElement;

		/// <summary>
		/// Alarm list control codes, filled in the constructor before LoadDefine_Object reads them;
		/// codes run 0–12 and then 15, so 13 and 14 have no item.
		/// </summary>
		protected List<KeyDefineStruct> alarmKeyList = new List<KeyDefineStruct>();

		public ObjDefine_KeyButton(ManagedLibrary library, ObjectInfoCLI objInfo)
			: base(library, objInfo)
		{
			// The password option is switched off for this object type.
			IsUsePassword = false;
			alarmKeyList.Add(new KeyDefineStruct(0, "ALARM COUNT"));
			alarmKeyList.Add(new KeyDefineStruct(1, "ALARM SUMMARY"));
			alarmKeyList.Add(new KeyDefineStruct(2, "PAGE UP"));
			alarmKeyList.Add(new KeyDefineStruct(3, "PAGE DOWN"));
			alarmKeyList.Add(new KeyDefineStruct(4, "LINE UP"));
			alarmKeyList.Add(new KeyDefineStruct(5, "LINE DOWN"));
			alarmKeyList.Add(new KeyDefineStruct(6, "DETAILS"));
			alarmKeyList.Add(new KeyDefineStruct(7, "PREV"));
			alarmKeyList.Add(new KeyDefineStruct(8, "NEXT"));
			alarmKeyList.Add(new KeyDefineStruct(9, "CLEAR ALL"));
			alarmKeyList.Add(new KeyDefineStruct(10, "RESET COUNT"));
			alarmKeyList.Add(new KeyDefineStruct(11, "EXIT"));
			alarmKeyList.Add(new KeyDefineStruct(12, "CONFIRM"));
			alarmKeyList.Add(new KeyDefineStruct(15, "CONFIRM ALL"));
		}

		public override string ControlName_Formatted
		{
			// Override ObjDefineBase
			get
			{
				return "Key Button";
			}
		}

		/// <summary>
		/// Builds a three-level tree: the send-mode combo holds the text, system key and control
		/// key rows, and the system key combo holds the alarm control and panel setting rows. All
		/// of them are shown or hidden later by SetKeyCodeControlsEnable.
		/// </summary>
		protected override void LoadDefine_Object()
		{
			sendKeyCodeElement = new PropertyElement_IntCombo();
			sendKeyCodeElement.AddItemDefine(0, "Text & Number", null);
			sendKeyCodeElement.AddItemDefine(1, "System key Code", null);
			sendKeyCodeElement.AddItemDefine(2, "Control Key Code", null);
			AddDefine(generalElement, sendKeyCodeElement, "Send Key Code", PPGLIB_DispID.TorcRecvKeyCode, show: true);

			sendTextElement = new PropertyElement_Text(40, false)
			{
				IsDirectEdit = false	// Disable double click edit
			};
			// This row is a child of the send-mode combo and is visible only for mode 0.
			AddDefine(sendKeyCodeElement, sendTextElement, "Send Text & Number", PPGLIB_DispID.KbdReceivingTextNumberFormula, show: true);

			systemKeyCodeElement = new PropertyElement_IntCombo();
			systemKeyCodeElement.AddItemDefine(0, "ALARM LIST CONTROL", null);
			systemKeyCodeElement.AddItemDefine(1, "PANEL SETTING", null);
			AddDefine(sendKeyCodeElement, systemKeyCodeElement, "Send System Key Code", PPGLIB_DispID.KeySwSystemKeySelector, show: true);

			alarmControlElement = new PropertyElement_IntCombo();
			// Combo items are added in list order, with KeySystem as the stored value and KeyName
			// as the label.
			foreach (KeyDefineStruct define in alarmKeyList)
			{
				alarmControlElement.AddItemDefine(define.KeySystem, define.KeyName, null);
			}
			AddDefine(systemKeyCodeElement, alarmControlElement, "Send Alarm List Control Code", PPGLIB_DispID.KeySwAlarmListControl, show: true);

			// A label-only row with no DispID; it shows what the PANEL SETTING choice does and
			// stores no value.
			panelSettingElement = new PropertyElement{ Text = "CALL TO SYSTEM SCREEN" };
			AddDefine(systemKeyCodeElement, panelSettingElement, "PANEL SETTING");

			controlKeyCodeElement = new PropertyElement_IntCombo();
			controlKeyCodeElement.AddItemDefine(0, "ENTER", null);
			controlKeyCodeElement.AddItemDefine(1, "CANCEL", null);
			controlKeyCodeElement.AddItemDefine(2, "CLEAR", null);
			controlKeyCodeElement.AddItemDefine(3, "CAPS LOCK", null);
			controlKeyCodeElement.AddItemDefine(4, "SPACE", null);
			controlKeyCodeElement.AddItemDefine(5, "DELETE", null);
			AddDefine(sendKeyCodeElement, controlKeyCodeElement, "Send Control Key Code", PPGLIB_DispID.KeySwControlKeySelector, show: true);

			// The base definitions come between the key-code rows and the button text group.
			base.LoadDefine_Object();

			textGroupElement = new PropertyElement();
			AddDefine(RootElement, textGroupElement, "Button Text");
			textElement = new PropertyElement_LanguageText(40);
			AddDefine(textGroupElement, textElement, "Text", PPGLIB_DispID.KbdText, show: true);
			textColorElement = new PropertyElement_Color();
			AddDefine(textGroupElement, textColorElement, "Text Color", PPGLIB_DispID.KbdTextColor, show: true);
			PropertyElement_Color backColorElement = new PropertyElement_Color
			{
				DispID_Effect = GlobalDef.EFECT_BUTTON_BOTH_ON_STATEBACKCOLOR,
			};
			AddDefine(textGroupElement, backColorElement, "Back Color", PPGLIB_DispID.KbdBackColor, show: true);
			PropertyElement_Color.SetPatternPair(textColorElement, backColorElement);

			textBlinkElement = new PropertyElement_Bool { Text = "Blink" };
			AddDefine(textGroupElement, textBlinkElement, "Text Blink", PPGLIB_DispID.KBDTextBlink, show: true);
			PropertyElement_Bool backBlink = new PropertyElement_Bool { Text = "Blink" };
			AddDefine(textGroupElement, backBlink, "Back Blink", PPGLIB_DispID.KBDBackBlink, show: true);

			fontSizeElement = new PropertyElement_FontSize();
			AddDefine(textGroupElement, fontSizeElement, "Font Size", PPGLIB_DispID.FontSize, show: true);
			fontInfoElement = new PropertyElement_FontInfo();
			// As in the switches, the font element shares the font-size DispID with the size
			// element and is paired with it.
			AddDefine(textGroupElement, fontInfoElement, "Font", PPGLIB_DispID.FontSize, show: true);
			PropertyElement_FontInfo.SetFontSettingPair(fontInfoElement, fontSizeElement);
			fontInfoElement.TextColorElement = textColorElement;
			PropertyElement_FontInfo.SetFontLanguageTextBox(fontInfoElement, textElement);
			alignElement = new PropertyElement_Alignment
			{
				Mode = PPGLIB_Managed.UIAlignment_Selector.AlignmentMode.HorzDistanceAndVertMiddle
			};
			AddDefine(textGroupElement, alignElement, "Alignment", PPGLIB_DispID.Alignment, show: true);

			notifyOptionElement = new PropertyElement_Bool { Text = "Enable" };
			AddDefine(RootElement, notifyOptionElement, "Notification Option", PPGLIB_DispID.KBDUseNotifyTag, show: true);
			// The notification tag is a child of the option check box, so it belongs to that row.
			notifyTagElement = new PropertyElement_Tag(TagGroup.StateSystem, TagIOType.System_RW);
			AddDefine(notifyOptionElement, notifyTagElement, "Notifycation Tag", PPGLIB_DispID.KBDNotifyTag, show: true);

			// Validators run before an edit is accepted; a false result rejects the input.
			sendTextElement.VerifyExec = VerifySendText;
			notifyOptionElement.VerifyExec = VerifyNotifyTag;

			notifyOptionElement.OnElementValueChanged += notifyOptionElement_OnElementValueChanged;
			sendKeyCodeElement.OnElementValueChanged += sendKeyCodeElement_OnElementValueChanged;
			systemKeyCodeElement.OnElementValueChanged += systemKeyCodeElement_OnElementValueChanged;
		}

		/// <summary>
		/// Visibility depends on the loaded values of all selected objects, so it is set only after
		/// loading completes.
		/// </summary>
		protected override void OnLoadComplete_AllSelectedObjects()
		{
			// Override ObjDefineBase
			base.OnLoadComplete_AllSelectedObjects();

			SetKeyCodeControlsEnable();
		}

		/// <summary>
		/// The row is redrawn so that its child tag row reflects the new check state.
		/// </summary>
		void notifyOptionElement_OnElementValueChanged(object sender, EventArgs e)
		{
			notifyOptionElement.UpdateRow(true);
		}

		//---------------------------------------------------------------------
		// Function: VerifySendText
		//
		// Description:
		// 1. Check Send text validate. Only char from char(0) - char(127)
		//---------------------------------------------------------------------
		protected bool VerifySendText(PropertyElement sender, EventArgs args, bool isShowErrorDlg = true)
		{
			// Returns false when the library is missing or the arguments are not text-validation
			// arguments, so the edit is rejected in those cases.
			if (_manageLIB != null)
			{
				PL_TextValidateEventArgs eventArgs = args as PL_TextValidateEventArgs;
				if ((sendTextElement != null) && (eventArgs != null))
				{
					string tempText = eventArgs.TextBoxText;
					// Each character is checked in turn and the first one above 127 fails the
					// text; for example "AB1" passes and "é" (233) fails.
					for (int i = 0; i < tempText.Length; ++i)
					{
						char ch = tempText[i];
						if ((ch < 0) || (ch > 127))
						{
							if (isShowErrorDlg)
							{
								// The error box is shown with the edit's owner only when
								// isShowErrorDlg is true; otherwise the text is rejected silently.
								_manageLIB.ErrorMessageBox_OK_Owner(eventArgs.Owner, 262);
							}
							return false;
						}
					}
					return true;
				}
			}
			return false;
		}

		//---------------------------------------------------------------------
		// Function: VerifyNotifyTag
		//
		// Description:
		// 1. When enable notify option, notify tag[0] can't null.
		//---------------------------------------------------------------------
		protected bool VerifyNotifyTag(PropertyElement sender, EventArgs args, bool isShowErrorDlg = true)
		{
			if (_manageLIB != null)
			{
				PL_CheckValidateEventArgs eventArgs = args as PL_CheckValidateEventArgs;
				// Validation acts only when the sender is this check box; any other sender, or
				// wrong argument type, gives false.
				if ((notifyOptionElement != null) && (notifyOptionElement == sender) && (eventArgs != null))
				{
					// Turning the option on while the tag has an unset entry makes the element try
					// to fill it from the tag database; if that fails, the check is rejected.
					// Unchecking always passes.
					if (eventArgs.Checked && notifyTagElement.IsContainNotSetTag)
					{
						if (notifyTagElement.SetTagFromTagDBDirect())
						{
							return true;
						}
						else
						{
							return false;
						}
					}
					return true;
				}
			}
			return false;
		}

		//---------------------------------------------------------------------
		// Function: systemKeyCodeElement_OnElementValueChanged
		//
		// Description:
		// 1. If change system key code to PANEL SETTING, clear alarm control
		//---------------------------------------------------------------------
		void systemKeyCodeElement_OnElementValueChanged(object sender, EventArgs e)
		{
			// Value 1 is the PANEL SETTING item, so the stored alarm list control value is reset
			// to 0 before visibility is recomputed.
			if (systemKeyCodeElement.Value == 1)
			{
				SetProperty_Long(PPGLIB_DispID.KeySwAlarmListControl, 0, 0);
			}
			SetKeyCodeControlsEnable();
			sendKeyCodeElement.UpdateRow(true);
		}

		void sendKeyCodeElement_OnElementValueChanged(object sender, EventArgs e)
		{
			// Visibility is recomputed and the parent row redrawn so the matching child row
			// appears.
			SetKeyCodeControlsEnable();
			sendKeyCodeElement.UpdateRow(true);
		}

		/// <summary>
		/// Maps the send mode to the visible child: 0 shows the text row, 1 the system key combo
		/// and 2 the control key combo. An indeterminate combo, as with a mixed selection, hides
		/// all of them. Example: mode 1 with system key 0 shows the system combo and the alarm
		/// control row.
		/// </summary>
		protected void SetKeyCodeControlsEnable()
		{
			if ((sendKeyCodeElement != null) && (sendTextElement != null) && (systemKeyCodeElement != null) &&
				(alarmControlElement != null) && (panelSettingElement != null) && (controlKeyCodeElement != null))
			{
				int sendkey = sendKeyCodeElement.Value;
				sendTextElement.IsElementVisible = (sendkey == 0) && (!sendKeyCodeElement.Indeterminate);
				systemKeyCodeElement.IsElementVisible = (sendkey == 1) && (!sendKeyCodeElement.Indeterminate);
				controlKeyCodeElement.IsElementVisible = (sendkey == 2) && (!sendKeyCodeElement.Indeterminate);

				int systemkey = systemKeyCodeElement.Value;
				// These two lines read systemKeyCodeElement.IsElementVisible, which was set just
				// above, so in mode 0 or 2 both the alarm and panel rows are hidden whatever the
				// system key value is.
				alarmControlElement.IsElementVisible = systemKeyCodeElement.IsElementVisible && (systemkey == 0) && (!systemKeyCodeElement.Indeterminate);
				panelSettingElement.IsElementVisible = systemKeyCodeElement.IsElementVisible && (systemkey == 1) && (!systemKeyCodeElement.Indeterminate);

				sendKeyCodeElement.UpdateRow(true);
			}
		}
	}
}
