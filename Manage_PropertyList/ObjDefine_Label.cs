/*
 * Defines two property lists. ObjDefine_Label adds an Enable check box named "Label" under the
 * root, with text, position, colors, font size, font and alignment beneath it; the text and back
 * colors are paired, and the font is linked to the size, color and text elements.
 * ObjDefine_DynamicBitmap extends it with an indicator tag and OFF and ON bitmap sections laid out
 * like the bitmap button's, without object type or options. Selecting a row in either section
 * writes 0 or 1 to the object, and stretch-to-fit disables the matching alignment.
 */
using System;
using System.Collections.Generic;
using Manage_PropertyList;
using PPGLIB_Managed;
using PPGLIB_CLI;

namespace Manage_PropertyList
{
    #region Base
    /// <summary>
    /// Base of Property List
    /// </summary>
    public class ObjDefine_Label : ObjDefine
    {
        /// <summary>
        /// Parent of every label setting; all the rows below are added under it.
        /// </summary>
        protected PropertyElement_Bool labelElement = null;

        public ObjDefine_Label(ManagedLibrary library, ObjectInfoCLI objInfo)
            : base(library, objInfo)
        {
        }

        #region "LoadDefine_Object"
        protected override void LoadDefine_Object()
        {
            // Base definitions are added first, so the Label section follows them.
            base.LoadDefine_Object();

            //{↓Label
            labelElement = new PropertyElement_Bool();
            labelElement.Text = "Enable";
            AddDefine(RootElement, labelElement, "Label", 4697);
            
            //{↓Text
            PropertyElement_LanguageText textElement = new PropertyElement_LanguageText(40,true);
            AddDefine(labelElement, textElement, "Text", 25178);
            //}↑Text

            //{↓Position
            PropertyElement_IntCombo positionElement = new PropertyElement_IntCombo();
            // Position values are 0 for Top and 1 for Bottom.
            positionElement.AddItemDefine(0, "Top", null);
            positionElement.AddItemDefine(1, "Bottom", null);
            AddDefine(labelElement, positionElement, "Position", 8797);
            //}↑Position

            //{↓Text Color
            PropertyElement_Color textColorElement = new PropertyElement_Color();
            AddDefine(labelElement, textColorElement, "Text Color", 12526);
            //}↑Text Color
            
            //{↓BackColor
            PropertyElement_Color backColorElement = new PropertyElement_Color();
            backColorElement.DispID_Effect = 12891;
            // Both color elements must exist before the SetPatternPair call below links them.
            AddDefine(labelElement, backColorElement, "Back Color", 12527);
            //}↑BackColor

            //{↓BackColor - TextColor
            PropertyElement_Color.SetPatternPair(textColorElement, backColorElement, ColorPatternType.OneColorReverse);
            //}↑BackColor - TextColor

            //{↓Font Size
            PropertyElement_FontSize fontSizeElement = new PropertyElement_FontSize();
            AddDefine(labelElement, fontSizeElement, "Font Size", 12594);
            //}↑Font Size

            //{↓Font
            PropertyElement_FontInfo fontInfoElement = new PropertyElement_FontInfo();
            AddDefine(labelElement, fontInfoElement, "Font", 12594);
            // Font and font size are linked after both are added; the font also receives the text
            // color element and the text box.
            PropertyElement_FontInfo.SetFontSettingPair(fontInfoElement, fontSizeElement);
            
            //Set Font
            fontInfoElement.TextColorElement = textColorElement;
            PropertyElement_FontInfo.SetFontLanguageTextBox(fontInfoElement, textElement);
            //}↑Font

            //{↓Alignment
            PropertyElement_Alignment alignElement = new PropertyElement_Alignment();
            // Labels use TextControl alignment, while the bitmap sections use Bitmap mode.
            alignElement.Mode = UIAlignment_Selector.AlignmentMode.TextControl;
            AddDefine(labelElement, alignElement, "Alignment", 8796);
            //}↑Alignment

            //}↑Label
        }
        #endregion
        
    }
    #endregion

    #region Dynamic
    /// <summary>
    /// Dynamic Bitmap
    /// </summary>
    public class ObjDefine_DynamicBitmap : ObjDefine_Label
    {
        //OFF Bitmap
        protected PropertyElement_Bool offStretchFitElement = null;
        protected PropertyElement_Alignment offAlignElement = null;
        //ON Bitmap
        protected PropertyElement_Bool onStretchFitElement = null;
        protected PropertyElement_Alignment onAlignElement = null;

        /// <summary>
        /// Dynamic bitmaps turn off the inherited password option.
        /// </summary>
        public ObjDefine_DynamicBitmap(ManagedLibrary library, ObjectInfoCLI objInfo)
            : base(library, objInfo)
        {
            IsUsePassword = false;
        }

        public override String ControlName_Formatted
        {
            get
            {
                return "Dynamic Bitmap";
            }
        }

        #region "LoadDefine_Object"
        /// <summary>
        /// The tag and bitmap sections are added before base.LoadDefine_Object, so they come ahead
        /// of the Label section; selection hooks are attached last, once all children exist.
        /// </summary>
        protected override void LoadDefine_Object()
        {
            //{↓Indicator Tag
            PropertyElement_Tag onTag = new PropertyElement_Tag(TagGroup.ControlTag, TagIOType.CompleteIO);
            
            onTag.IsPointup_Name = true;
            onTag.SearchDispID = 12390;
            AddDefine(generalElement, onTag, "Indicator Tag", 12389);
            //}↑Indicator Tag

            //{↓OFF Bitmap
            PropertyElement offElement = new PropertyElement();
            AddDefine(RootElement, offElement, "OFF Bitmap", 0);

            //{↓Bitmap
            PropertyElement_Bitmap offBitmapElement = new PropertyElement_Bitmap();
            AddDefine(offElement, offBitmapElement, "Image", 24979);
            
            //{↓Image Stretching
            var offImgStretch = new PropertyElement();
            AddDefine(offElement, offImgStretch, "Image Stretching", 0, 0, true);
            //{
            PropertyElement_Bool offAspectElement = new PropertyElement_Bool { Text = "Enable" };
            AddDefine(offImgStretch, offAspectElement, "Lock Aspect Ratio", 4812);

            offStretchFitElement = new PropertyElement_Bool { Text = "Enable" };
            AddDefine(offImgStretch, offStretchFitElement, "Stretch to Fit", 4811);
            offStretchFitElement.OnElementValueChanged += offStretchFitElement_OnElementValueChanged;
            //}
            //}↑Image Stretching

            //{↓Transparent
            PropertyElement_Bool offTransElement = new PropertyElement_Bool { Text = "Enable" };
            AddDefine(offElement, offTransElement, "Transparent", 4815);

            PropertyElement_TransparentColor offTransColor = new PropertyElement_TransparentColor();
            AddDefine(offTransElement, offTransColor, "Transparent Color", 18237);
            //Image patients group in one or more transparent type elements.
            offBitmapElement.TransparentColorElementList.Add(offTransColor);
            //}↑Transparent
            
            //{↓Back Color
            PropertyElement_Color offBackElement = new PropertyElement_Color { DispID_Effect = 13006, UseNoFill = true };
            AddDefine(offElement, offBackElement, "Back Color", 12513);
            //}↑Back Color
            
            //{↓Alignment
            offAlignElement = new PropertyElement_Alignment { Mode = UIAlignment_Selector.AlignmentMode.Bitmap };
            AddDefine(offElement, offAlignElement, "Alignment", 8909);
            //}↑Alignment
            
            //}↑OFF Bitmap

            //{↓ON Bitmap
            PropertyElement onElement = new PropertyElement();
            AddDefine(RootElement, onElement, "ON Bitmap", 0);

            //{↓Bitmap
            PropertyElement_Bitmap onBitmapElement = new PropertyElement_Bitmap();
            AddDefine(onElement, onBitmapElement, "Image", 24978);
            
            //{↓Image Stretching
            var onImgStretch = new PropertyElement();
            AddDefine(onElement, onImgStretch, "Image Stretching", 0, 0, true);
            //{
            PropertyElement_Bool onAspectElement = new PropertyElement_Bool { Text = "Enable" };
            AddDefine(onImgStretch, onAspectElement, "Lock Aspect Ratio", 4805);

            onStretchFitElement = new PropertyElement_Bool { Text = "Enable" };
            AddDefine(onImgStretch, onStretchFitElement, "Stretch to Fit", 4804);
            onStretchFitElement.OnElementValueChanged += onStretchFitElement_OnElementValueChanged;
            //}
            //}↑Image Stretching

            //{↓Transparent
            PropertyElement_Bool onTransElement = new PropertyElement_Bool { Text = "Enable" };
            AddDefine(onElement, onTransElement, "Transparent", 4808);

            PropertyElement_TransparentColor onTransColor = new PropertyElement_TransparentColor();
            AddDefine(onTransElement, onTransColor, "Transparent Color", 18236);
            //Image patients group in one or more transparent type elements.
            onBitmapElement.TransparentColorElementList.Add(onTransColor);
            //}↑Transparent

            //{↓Back Color
            PropertyElement_Color onBackElement = new PropertyElement_Color { DispID_Effect = 12999, UseNoFill = true };
            AddDefine(onElement, onBackElement, "Back Color", 12512);
            //}↑Back Color
            
            //{↓Alignment
            onAlignElement = new PropertyElement_Alignment { Mode = UIAlignment_Selector.AlignmentMode.Bitmap };
            AddDefine(onElement, onAlignElement, "Alignment", 8902);
            //}↑Alignment
            
            //}↑ON Bitmap
            
            base.LoadDefine_Object();

            //{↓OnSelectEvent Define
            SetEvent_OffRowSelected(offElement);
            SetEvent_OnRowSelected(onElement);
            //}↑OnSelectEvent Define
        }

        /// <summary>
        /// Recursively attaches the OFF handler to the element and all its descendants, so any row
        /// in the OFF section writes 0.
        /// </summary>
        protected void SetEvent_OffRowSelected(PropertyElement target)
        {
            target.OnRowSelected += offBitmapGroupElement_OnRowSelected; //bitmap on element can also write bit value now

            foreach (PropertyElement child in target.Children)
                SetEvent_OffRowSelected(child);
        }

        protected void SetEvent_OnRowSelected(PropertyElement target)
        {
            target.OnRowSelected += onBitmapGroupElement_OnRowSelected; //bitmap on element can also write bit value now

            foreach (PropertyElement child in target.Children)
                SetEvent_OnRowSelected(child);
        }

        /// <summary>
        /// Overridden to true for dynamic bitmaps.
        /// </summary>
        protected override bool IsEnable_WriteOnOff
        {
            get
            {
                return true; //for dynamic bitmap //bitmap on element can also write bit value now
            }
        }

        /// <summary>
        /// Writes 1 only if IsEnable_WriteOnOffValue allows it.
        /// </summary>
        void onBitmapGroupElement_OnRowSelected(object sender, EventArgs e)
        {
            if (IsEnable_WriteOnOffValue())
            {
                WriteObjectValue(1);//ON
            }
        }

        void offBitmapGroupElement_OnRowSelected(object sender, EventArgs e)
        {
            if (IsEnable_WriteOnOffValue())
            {
                WriteObjectValue(0);//OFF
            }
        }

        /// <summary>
        /// Applies both alignment rules to the freshly loaded values.
        /// </summary>
        protected override void OnLoadComplete_AllSelectedObjects()
        {
            base.OnLoadComplete_AllSelectedObjects();

            SetOffAlignmentEnable();
            SetOnAlignmentEnable();

        }

        void offStretchFitElement_OnElementValueChanged(object sender, EventArgs e)
        {
            SetOffAlignmentEnable();
        }

        protected void SetOffAlignmentEnable()
        {
            // Mixed (Indeterminate) or checked stretch disables alignment; only an unchecked value
            // across the selection enables it.
            bool isEnable = (!offStretchFitElement.Checked && !offStretchFitElement.Indeterminate);

            offAlignElement.SetEnableElement(isEnable, false, true);
        }

        void onStretchFitElement_OnElementValueChanged(object sender, EventArgs e)
        {
            SetOnAlignmentEnable();
        }

        protected void SetOnAlignmentEnable()
        {
            bool isEnable = (!onStretchFitElement.Checked && !onStretchFitElement.Indeterminate);

            onAlignElement.SetEnableElement(isEnable, false, true);
        }
        #endregion
    }
    #endregion
}
