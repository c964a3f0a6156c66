/*
 * Builds the property list for an on/off text object on top of the label definition. It adds an
 * Off Text group and an On Text group, and each holds rows for text, text and back colors, blink
 * flags, font size, font and alignment. In each group the two colors are linked as a binary-state
 * pair, and the font row is tied to that group's size, text color and text rows. Selecting a group
 * row or any of its child rows writes 0 (Off) or 1 (On) to the object, if the base check allows
 * it. LoadDefine_Object attaches these handlers and Dispose detaches them.
 */
using System;
using PPGLIB_CLI;
using PPGLIB_Managed;

namespace Manage_PropertyList
{
    public class ObjDefine_OnOffText : ObjDefine_Label
    {
        /// <summary>
        /// Kept as a field so Dispose can detach the row-selected handler from this group and its
        /// child rows.
        /// </summary>
        protected PropertyElement onTextGroupElement;
        protected PropertyElement_LanguageText onTextElement;
        protected PropertyElement offTextGroupElement;
        protected PropertyElement_LanguageText offTextElement;

        public ObjDefine_OnOffText(ManagedLibrary library, ObjectInfoCLI objInfo)
            : base(library, objInfo)
        {

        }

        /// <summary>
        /// Unhooks each group and its current children before base disposal. A group is still null
        /// if LoadDefine_Object never ran, so it is skipped.
        /// </summary>
        public override void Dispose()
        {
            if (offTextGroupElement != null)
            {
                offTextGroupElement.OnRowSelected -= new EventHandler(offTextGroupElement_OnRowSelected);
                // Removing with a new delegate instance works because delegates with the same
                // target and method compare equal.
                foreach (PropertyElement item in offTextGroupElement.Children)
                {
                    item.OnRowSelected -= new EventHandler(offTextGroupElement_OnRowSelected);
                }
            }
            if (onTextGroupElement != null)
            {
                onTextGroupElement.OnRowSelected -= new EventHandler(onTextGroupElement_OnRowSelected);
                foreach (PropertyElement item in onTextGroupElement.Children)
                {
                    item.OnRowSelected -= new EventHandler(onTextGroupElement_OnRowSelected);
                }
            }

            base.Dispose();
        }

        /// <summary>
        /// The base label rows are defined first, then the Off group and then the On group are
        /// added to the root.
        /// </summary>
        protected override void LoadDefine_Object()
        {
            base.LoadDefine_Object();

            //OFF TEXT
            this.offTextGroupElement = new PropertyElement();
            AddDefine(this.RootElement, this.offTextGroupElement
                , "Off Text", 0, 0, true);

            // off text
            this.offTextElement = new PropertyElement_LanguageText(40, true);
            AddDefine(this.offTextGroupElement, this.offTextElement
                , "Text", 25237, 0, true);

            // off text color
            PropertyElement_Color offTextColorElement = new PropertyElement_Color();
            AddDefine(this.offTextGroupElement, offTextColorElement
                , "Text Color", 12509, 0, true);

            // off back color
            PropertyElement_Color offBackColorElement = new PropertyElement_Color();
            offBackColorElement.DispID_Effect = 12951;
            AddDefine(this.offTextGroupElement, offBackColorElement
                , "Back Color", 12510, 0, true);
            // Links the Off group's text and back color rows as one pair under the BinaryState
            // pattern type.
            PropertyElement_Color.SetPatternPair(offTextColorElement, offBackColorElement, ColorPatternType.BinaryState);

            // off text Blink
            PropertyElement_Bool offTextBlinkElement = new PropertyElement_Bool();
            offTextBlinkElement.Text = "Blink";
            AddDefine(this.offTextGroupElement, offTextBlinkElement
                , "Text Blink", 4758, 0, true);

            // off back blink
            PropertyElement_Bool offBackBlinkElement = new PropertyElement_Bool();
            offBackBlinkElement.Text = "Blink";
            AddDefine(this.offTextGroupElement, offBackBlinkElement
                , "Back Blink", 4760, 0, true);

            // off text size
            PropertyElement_FontSize offFontSizeElement = new PropertyElement_FontSize();
            AddDefine(this.offTextGroupElement, offFontSizeElement
                , "Font Size", 12591, 0, true);

            // off text font
            PropertyElement_FontInfo offFontInfoElement = new PropertyElement_FontInfo();
            // The font row uses the same id as the font size row, 12591, and is paired with that
            // row just below.
            AddDefine(this.offTextGroupElement, offFontInfoElement
                , "Font", 12591, 0, true);
            // Binds the font row to the size, text color and text rows of the Off group only, so
            // it never refers to On group rows.
            PropertyElement_FontInfo.SetFontSettingPair(offFontInfoElement, offFontSizeElement);
            offFontInfoElement.TextColorElement = offTextColorElement;
            PropertyElement_FontInfo.SetFontLanguageTextBox(offFontInfoElement, this.offTextElement);

            // off text alignment
            PropertyElement_Alignment offAligmentElement = new PropertyElement_Alignment();
            offAligmentElement.Mode = UIAlignment_Selector.AlignmentMode.Left_MiddleCenter;
            AddDefine(this.offTextGroupElement, offAligmentElement
                , "Alignment", 8857, 0, true);

            //イベント追加
            this.offTextGroupElement.OnRowSelected += new EventHandler(offTextGroupElement_OnRowSelected);
            // Runs after every child row has been added, because the loop only reaches children
            // that exist at this point.
            foreach (PropertyElement item in this.offTextGroupElement.Children)
            {
                item.OnRowSelected += new EventHandler(offTextGroupElement_OnRowSelected);
            }


            //TRUE TEXT
            this.onTextGroupElement = new PropertyElement();
            // Mirrors the Off group with its own ids, so the two groups never share element
            // instances.
            AddDefine(this.RootElement, this.onTextGroupElement
                , "On Text", 0, 0, true);

            // true text
            this.onTextElement = new PropertyElement_LanguageText(40, true);
            AddDefine(this.onTextGroupElement, this.onTextElement
                , "Text", 25232, 0, true);

            // true text color
            PropertyElement_Color onTextColorElement = new PropertyElement_Color();
            AddDefine(this.onTextGroupElement, onTextColorElement
                , "Text Color", 12507, 0, true);

            // true back color
            PropertyElement_Color onBackColorElement = new PropertyElement_Color();
            onBackColorElement.DispID_Effect = 12946;
            AddDefine(this.onTextGroupElement, onBackColorElement
                , "Back Color", 12508, 0, true);
            PropertyElement_Color.SetPatternPair(onTextColorElement, onBackColorElement, ColorPatternType.BinaryState);

            // true text Blink
            PropertyElement_Bool onTextBlinkElement = new PropertyElement_Bool();
            onTextBlinkElement.Text = "Blink";
            AddDefine(this.onTextGroupElement, onTextBlinkElement
                , "Text Blink", 4753, 0, true);

            // true back blink
            PropertyElement_Bool onBackBlinkElement = new PropertyElement_Bool();
            onBackBlinkElement.Text = "Blink";
            AddDefine(this.onTextGroupElement, onBackBlinkElement
                , "Back Blink", 4755, 0, true);

            // true text size
            PropertyElement_FontSize onFontSizeElement = new PropertyElement_FontSize();
            AddDefine(this.onTextGroupElement, onFontSizeElement
                , "Font Size", 12590, 0, true);

            // true text font
            PropertyElement_FontInfo onFontInfoElement = new PropertyElement_FontInfo();
            AddDefine(this.onTextGroupElement, onFontInfoElement
                , "Font", 12590, 0, true);
            // Binds the On font row to the On size, text color and text rows, in the same way as
            // the Off group.
            PropertyElement_FontInfo.SetFontSettingPair(onFontInfoElement, onFontSizeElement);
            onFontInfoElement.TextColorElement = onTextColorElement;
            PropertyElement_FontInfo.SetFontLanguageTextBox(onFontInfoElement, this.onTextElement);

            // true text alignment
            PropertyElement_Alignment onAligmentElement = new PropertyElement_Alignment();
            onAligmentElement.Mode = UIAlignment_Selector.AlignmentMode.Left_MiddleCenter;
            AddDefine(this.onTextGroupElement, onAligmentElement
                , "Alignment", 8852, 0, true);

            //イベント追加
            this.onTextGroupElement.OnRowSelected += new EventHandler(onTextGroupElement_OnRowSelected);
            // As with the Off group, this subscribes only the children that have already been
            // added.
            foreach (PropertyElement item in this.onTextGroupElement.Children)
            {
                item.OnRowSelected += new EventHandler(onTextGroupElement_OnRowSelected);
            }
        }

        /// <summary>
        /// Reports that this object supports on/off writes. Each selection handler still asks
        /// IsEnable_WriteOnOffValue before it writes.
        /// </summary>
        protected override bool IsEnable_WriteOnOff
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Writes 0 when the Off group row or one of its children is selected, if the check allows
        /// it.
        /// </summary>
        protected void offTextGroupElement_OnRowSelected(object sender, EventArgs e)
        {
            if (this.IsEnable_WriteOnOffValue())
            {
                this.WriteObjectValue(0);
            }
        }
        /// <summary>
        /// Writes 1 when the On group row or one of its children is selected, if the check allows
        /// it.
        /// </summary>
        protected void onTextGroupElement_OnRowSelected(object sender, EventArgs e)
        {
            if (this.IsEnable_WriteOnOffValue())
            {
                this.WriteObjectValue(1);
            }
        }
   
    }
}
