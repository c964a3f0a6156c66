/*
 * Builds the property-grid rows for a bitmap button. The general section gets button and indicator
 * tags and an object type. Then come OFF and ON bitmap sections, each with image, stretching,
 * transparency, back color and alignment, followed by the inherited label section and an Option
 * section with press delay, release delay and sound. Selecting any row under OFF or ON writes 0 or
 * 1 to the object. Stretch-to-fit disables the matching alignment. The object type and press delay
 * decide whether release delay and the password are enabled. All these enable rules are applied
 * once after the selected objects load, and again when the driving values change.
 */
using System;
using System.Collections.Generic;
using Manage_PropertyList;
using PPGLIB_Managed;
using PPGLIB_CLI;

namespace Manage_PropertyList
{
    /// <summary>
    /// Bitmap Button
    /// </summary>
    public class ObjDefine_BitmapButton : ObjDefine_Label
    {

        //OFF Bitmap
        protected PropertyElement_Bool offStretchFitElement = null;
        /// <summary>
        /// Kept as fields so the stretch handlers can read stretch state and enable or disable
        /// alignment.
        /// </summary>
        protected PropertyElement_Alignment offAlignElement = null;
        //ON Bitmap
        protected PropertyElement_Bool onStretchFitElement = null;
        protected PropertyElement_Alignment onAlignElement = null;

        /// <summary>
        /// Kept as fields because SetDelayEnable and IsEnablePassword read the object type and the
        /// press delay.
        /// </summary>
        protected PropertyElement_IntCombo objectTypeElement = null;
        protected PropertyElementGroup_Delay pressDelay = null;
        protected PropertyElementGroup_Delay releaseDelay = null;
        protected PropertyElementGroup_Sound soundGroup = null;

        public ObjDefine_BitmapButton(ManagedLibrary library, ObjectInfoCLI objInfo)
            : base(library, objInfo)
        {
        }

        public override String ControlName_Formatted
        {
            get
            {
                return "Bitmap Button";
            }
        }

        #region "LoadDefine_Object"

        /// <summary>
        /// Tag, object-type and bitmap sections are added before base.LoadDefine_Object, and the
        /// Option section after it; the row-selection hooks are attached last.
        /// </summary>
        protected override void LoadDefine_Object()
        {
            //{↓Button Tag
            PropertyElement_Tag offTag = new PropertyElement_Tag(TagGroup.ControlTag, TagIOType.OutputOnly);
            offTag.IsPointup_Name = true;
            offTag.SearchDispID = 12391;
            AddDefine(generalElement, offTag, "Button Tag", 12391);
            //}↑Button Tag

            //{↓Indicator Tag
            PropertyElement_Tag onTag = new PropertyElement_Tag(TagGroup.ControlTag, TagIOType.CompleteIO);
            
            onTag.IsPointup_Name = true;
            onTag.SearchDispID = 12390;
            AddDefine(generalElement, onTag, "Indicator Tag", 12390);
            //}↑Indicator Tag
            
            //{↓Object Type
            objectTypeElement = new PropertyElement_IntCombo();
            // SetDelayEnable and IsEnablePassword test these integers directly, so renumbering an
            // item means updating both methods.
            objectTypeElement.AddItemDefine(0, "Toggle", null);
            objectTypeElement.AddItemDefine(1, "Momentary On", null);
            objectTypeElement.AddItemDefine(2, "Momentary Off", null);
            objectTypeElement.AddItemDefine(3, "Set On", null);
            objectTypeElement.AddItemDefine(4, "Set Off", null);
            AddDefine(generalElement, objectTypeElement, "Object Type", 9843);
            //}↑Object Type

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
            // Toggling OFF stretch-to-fit rechecks whether OFF alignment is enabled.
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

            //{↓Option
            PropertyElement actionElement = new PropertyElement();
            AddDefine(RootElement, actionElement, "Option", 0);


            pressDelay = new PropertyElementGroup_Delay();
            pressDelay.InitElementGroup(_manageLIB);
            pressDelay.Define(5049, "Press Delay", 9146);
            AddDefineGroup(actionElement, pressDelay);


            releaseDelay = new PropertyElementGroup_Delay();
            releaseDelay.InitElementGroup(_manageLIB);
            releaseDelay.Define(5051, "Release Delay", 9148);
            AddDefineGroup(actionElement, releaseDelay);

            // Subscribed only after both delay groups exist, because the handler reaches
            // SetPasswordEnable and so IsEnablePassword, which reads pressDelay.
            objectTypeElement.OnElementValueChanged += objectTypeElement_OnElementValueChanged;
            //{↓Sound
            soundGroup = new PropertyElementGroup_Sound();
            soundGroup.InitElementGroup(_manageLIB);
            soundGroup.Define();
            AddDefineGroup(actionElement, soundGroup);
            //}↑Sound

            pressDelay.delayElement.OnElementValueChanged += delayElement_OnElementValueChanged;
            releaseDelay.delayElement.OnElementValueChanged += delayElement_OnElementValueChanged;

            //}↑Option

            //{↓OnSelectEvent Define
            SetEvent_OffRowSelected(offElement);
            SetEvent_OnRowSelected(onElement);
            //}↑OnSelectEvent Define
        }

        /// <summary>
        /// Attaches the OFF handler to the element and every descendant, so selecting any row in
        /// the OFF section writes 0. Calling this twice on the same tree would attach the handler
        /// twice.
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
        /// Overridden to true for bitmap buttons.
        /// </summary>
        protected override bool IsEnable_WriteOnOff
        {
            get
            {
                return true; //for button bitmap
            }
        }

        /// <summary>
        /// Writes 1 only if IsEnable_WriteOnOffValue allows it; the OFF handler below does the same
        /// with 0.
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
        /// After loading, the enable rules are applied to the values just read.
        /// </summary>
        protected override void OnLoadComplete_AllSelectedObjects()
        {
            base.OnLoadComplete_AllSelectedObjects();

            SetOffAlignmentEnable();
            SetOnAlignmentEnable();
            SetDelayEnable();
        }

        void delayElement_OnElementValueChanged(object sender, EventArgs e)
        {
            SetPasswordEnable();
        }

        void offStretchFitElement_OnElementValueChanged(object sender, EventArgs e)
        {
            SetOffAlignmentEnable();
        }

        protected void SetOffAlignmentEnable()
        {
            // Alignment is enabled only if stretch-to-fit is off for every selected object:
            // checked or mixed (Indeterminate) disables it.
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

        protected void objectTypeElement_OnElementValueChanged(object sender, EventArgs e)
        {
            SetDelayEnable();
            SetPasswordEnable();
        }

        /// <summary>
        /// Reads the object type of every selected object. Any Toggle (0), Set On (3) or Set Off
        /// (4) disables the release delay. For example, values [1, 0] end disabled, while [1, 2]
        /// stay enabled.
        /// </summary>
        protected void SetDelayEnable()
        {
            if (objectTypeElement != null && releaseDelay != null)
            {
                List<int> values = objectTypeElement.GetValueAll();

                bool isEnable = true;

                foreach (int value in values)
                {
                    switch (value)
                    {
                        case 0: //Toggle
                        case 3: //Set ON
                        case 4: //Set OFF
                            isEnable = false;
                            break;
                    }

                    // The loop stops at the first disabling value, since the result cannot return
                    // to true.
                    if (isEnable == false)
                        break;
                }

                releaseDelay.SetGroupEnable(isEnable);
            }
        }

        /// <summary>
        /// Judges only this object's own value. Momentary types (1, 2) return false. Other types
        /// return false only if press delay is enabled; for example, Set On with no press delay
        /// returns true.
        /// </summary>
        protected override bool IsEnablePassword()
        {
            bool isEnable = true;

            int value = objectTypeElement.GetValue(this);

            if (value == 1 || value == 2) //1: 'Momentary On', 2: 'Momentary Off'
            {
                isEnable = false;
            }

            if (isEnable)
            {
                bool isDelayed = pressDelay.GetDelayEnable(this);

                if (isDelayed)
                {
                    isEnable = false;
                }
            }

            return isEnable;
        }
        #endregion
    }
}
