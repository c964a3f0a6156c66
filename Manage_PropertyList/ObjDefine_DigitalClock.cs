/*
 * Defines the property rows for a digital clock object and keeps the time-only and date-only rows
 * enabled to match the chosen clock style. LoadDefine_Object builds a Clock Display group holding
 * the style, 24-hour, seconds, date format, color, blink and font rows, and then subscribes to
 * style changes. SetControlsEnable_DateTime is the single place that decides the enable state. It
 * runs once after all selected objects have loaded and again whenever the style combo's value
 * changes.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using PPGLIB_Managed;   // ManagedLibrary
using PPGLIB_CLI;

namespace Manage_PropertyList
{
    public class ObjDefine_DigitalClock : ObjDefine_Label
    {
        // Properties
        protected PropertyElement clockDisplayElement;
        /// <summary>
        /// These rows are kept as fields because SetControlsEnable_DateTime reads or toggles them
        /// after loading has finished.
        /// </summary>
        protected PropertyElement_IntCombo clockStyleElement;
        protected PropertyElement_Bool hour24ModeElement;
        protected PropertyElement_Bool showSecondElement;
        protected PropertyElement_IntCombo dateFormatElement;


        // constructor & destructor
        public ObjDefine_DigitalClock(ManagedLibrary library, PPGLIB_CLI.ObjectInfoCLI objInfo)
            : base(library, objInfo)
        {
            IsUsePassword = false;
        }

        public override string ControlName_Formatted
        {
            get { return "Digital Clock"; }
        }
        public override void Dispose()
        {
            base.Dispose();
        }

        protected override void LoadDefine_Object()
        {
            // A plain PropertyElement with id 0 serves only as the Clock Display heading row, and
            // it is the parent of every other row this class defines.
            clockDisplayElement = new PropertyElement();
            AddDefine(RootElement, clockDisplayElement,
                "Clock Display", 0, new XmlFileAttrInfo(), true);

            clockStyleElement = new PropertyElement_IntCombo();
            clockStyleElement.IsPointup_Name = true;
            // The combo values are the ClockInfoCLI.ClockStyle enum values cast to int, so
            // SetControlsEnable_DateTime can compare them against the same enum.
            clockStyleElement.AddItemDefine((int)ClockInfoCLI.ClockStyle.TIME_ONLY, "Time");
            clockStyleElement.AddItemDefine((int)ClockInfoCLI.ClockStyle.DATE_ONLY, "Date");
            clockStyleElement.AddItemDefine((int)ClockInfoCLI.ClockStyle.TIME_AND_DATE, "Time and Date");
            AddDefine(clockDisplayElement, clockStyleElement,
                "Clock Display Style",
                9844, new XmlFileAttrInfo(), true);

            hour24ModeElement = new PropertyElement_Bool() { Text = "Enable"};
            AddDefine(clockDisplayElement, hour24ModeElement,
                "24 Hour Mode",
                5772, new XmlFileAttrInfo(), true);

            showSecondElement = new PropertyElement_Bool() { Text = "Enable" };
            AddDefine(clockDisplayElement, showSecondElement,
                "Show Second",
                5773, new XmlFileAttrInfo(), true);

            dateFormatElement = new PropertyElement_IntCombo();
            dateFormatElement.AddItemDefine((int)ClockInfoCLI.DateFormat.dmy_dash, "dd-mmm-yy");
            dateFormatElement.AddItemDefine((int)ClockInfoCLI.DateFormat.dmy_slash, "dd/mm/yy");
            dateFormatElement.AddItemDefine((int)ClockInfoCLI.DateFormat.mdy_slash, "mm/dd/yy");
            dateFormatElement.AddItemDefine((int)ClockInfoCLI.DateFormat.ymd_slash, "yy/mm/dd");

            AddDefine(clockDisplayElement, dateFormatElement,
                "Date Format",
                9870, new XmlFileAttrInfo(), true);

            PropertyElement_Color foreColorElement = new PropertyElement_Color();
            AddDefine(clockDisplayElement, foreColorElement,
                "Text Color",
                12490, new XmlFileAttrInfo(), true);
            PropertyElement_Color backColorElement = new PropertyElement_Color()
            {
                DispID_Effect = 13958
            };
            AddDefine(clockDisplayElement, backColorElement,
                "Back Color",
                12489, new XmlFileAttrInfo(), true);
            // Links the text and back colors as a fore/back pattern pair.
            PropertyElement_Color.SetPatternPair(foreColorElement, backColorElement, ColorPatternType.Pattern_Fore_Back);

            PropertyElement_Bool textBlinkElement = new PropertyElement_Bool();
            textBlinkElement.Text = "Blink";
            AddDefine(clockDisplayElement, textBlinkElement,
                "Text Blink",
                5768, new XmlFileAttrInfo(), true);
            PropertyElement_Bool backBlinkElement = new PropertyElement_Bool();
            backBlinkElement.Text = "Blink";
            AddDefine(clockDisplayElement, backBlinkElement,
                "Back Blink",
                5767, new XmlFileAttrInfo(), true);

            PropertyElement_FontSize fontSizeElement = new PropertyElement_FontSize();
            AddDefine(clockDisplayElement, fontSizeElement,
                "Font Size",
                12589, new XmlFileAttrInfo(), true);

            PropertyElement_FontInfo fontInfoElement = new PropertyElement_FontInfo();
            AddDefine(clockDisplayElement, fontInfoElement,
                "Font",
                12589, new XmlFileAttrInfo(), true);
            // Pairs the font row with the font size row, and gives the font row the text color
            // element it should use.
            PropertyElement_FontInfo.SetFontSettingPair(fontInfoElement, fontSizeElement);
            fontInfoElement.TextColorElement = foreColorElement;

            base.LoadDefine_Object();
            // The handler is attached only after base.LoadDefine_Object has returned. Only later
            // style changes reach it, so OnLoadComplete_AllSelectedObjects applies the enable
            // state the first time.
            clockStyleElement.OnElementValueChanged += new EventHandler(clockStyleElement_OnElementValueChanged);
        }

        /// <summary>
        /// Sets the initial enable state once every selected object's values are loaded, because
        /// the value-changed handler only covers edits made after that point.
        /// </summary>
        protected override void OnLoadComplete_AllSelectedObjects()
        {
            base.OnLoadComplete_AllSelectedObjects();

            SetControlsEnable_DateTime();
        }

        private void clockStyleElement_OnElementValueChanged(object sender, EventArgs e)
        {
            SetControlsEnable_DateTime();
        }

        /// <summary>
        /// Enables the time rows and the date rows from the style values of every selected object.
        /// If any selected object is DATE_ONLY, the 24-hour and seconds rows are disabled. If any
        /// is TIME_ONLY, the date format row is disabled. For example, a selection holding
        /// {TIME_ONLY, DATE_ONLY} disables all three rows. {TIME_AND_DATE} or an empty list leaves
        /// all three enabled.
        /// </summary>
        protected void SetControlsEnable_DateTime()
        {
            bool fTime = true, fDate = true;

            List<int> vals = clockStyleElement.GetValueAll();
            if (vals.Contains((int)ClockInfoCLI.ClockStyle.DATE_ONLY)) fTime = false;
            if (vals.Contains((int)ClockInfoCLI.ClockStyle.TIME_ONLY)) fDate = false;
            hour24ModeElement.IsEnable_Element = fTime;
            showSecondElement.IsEnable_Element = fTime;
            dateFormatElement.IsEnable_Element = fDate;
            // Asks the Clock Display parent row to update so the new enable flags become visible.
            clockDisplayElement.UpdateRow(true);
        } // SetControlsEnable_DateTime()

    } // class ObjDefine_DigitalClock
} // namespace Manage_PropertyList
