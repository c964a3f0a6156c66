/*
 * Builds the property-grid rows for a static bitmap, all in the general section: image,
 * stretching, transparency, back color, alignment and angle, followed by the base definitions. The
 * constructor turns off the description, display-frame, password and visibility options.
 * Stretch-to-fit disables alignment; the rule is applied after the selected objects load and again
 * whenever stretch changes.
 */
using System;
using Manage_PropertyList;
using PPGLIB_Managed;
using PPGLIB_CLI;

namespace Manage_PropertyList
{
    /// <summary>
    /// Override Class of static bitmap
    /// </summary>
    public class ObjDefine_StaticBitmap : ObjDefine 
    {
        /// <summary>
        /// Kept as fields because the alignment rule reads stretch and enables or disables
        /// alignment.
        /// </summary>
        protected PropertyElement_Bool stretchFitElement = null;
        protected PropertyElement_Alignment alignElement = null;
        
        public ObjDefine_StaticBitmap(ManagedLibrary library, ObjectInfoCLI objInfo)
            : base(library, objInfo)
        {
            // Four inherited options are turned off for static bitmaps.
            IsUseDescription = false;
            IsUseDisplayFrame = false;
            IsUsePassword = false;
            IsUseVisibility = false;
        }

        public override String ControlName_Formatted
        {
            get
            {
                return "Static Bitmap";
            }
        }

        #region "LoadDefine_Object"
        protected override void LoadDefine_Object()
        {
            //{↓Bitmap
            PropertyElement_Bitmap imgElement = new PropertyElement_Bitmap();
            AddDefine(generalElement, imgElement, "Image", 57748);
            
            //{↓Image Stretching
            var imgStretch = new PropertyElement();
            AddDefine(generalElement, imgStretch, "Image Stretching", 0, 0, true);
            //{
            PropertyElement_Bool aspectElement = new PropertyElement_Bool { Text = "Enable" };
            AddDefine(imgStretch, aspectElement, "Lock Aspect Ratio", 37588);
            
            stretchFitElement = new PropertyElement_Bool { Text = "Enable" };
            AddDefine(imgStretch, stretchFitElement, "Stretch to Fit", 37589);
            stretchFitElement.OnElementValueChanged += stretchFitElement_OnElementValueChanged;
            //}
            //}↑Image Stretching
            
            //{↓Transparent
            PropertyElement_Bool transElement = new PropertyElement_Bool { Text = "Enable" };
            AddDefine(generalElement, transElement, "Transparent", 37593);

            PropertyElement_TransparentColor transColorElement = new PropertyElement_TransparentColor();
            AddDefine(transElement, transColorElement, "Transparent Color", 18236);
            //Image patients group in one or more transparent type elements.
            imgElement.TransparentColorElementList.Add(transColorElement);
            //}↑Transparent
            
            //{↓Back Color
            PropertyElement_Color backElement = new PropertyElement_Color { DispID_Effect = 45784, UseNoFill = true };
            AddDefine(generalElement, backElement, "Back Color", 45336);
            //}↑Back Color
            
            //{↓Alignment
            alignElement = new PropertyElement_Alignment { Mode = UIAlignment_Selector.AlignmentMode.Bitmap };
            AddDefine(generalElement, alignElement, "Alignment", 41686);
            //}↑Alignment

            //{↓Angle
            PropertyElement_NumericSpin angleElement = new PropertyElement_NumericSpin { Min = -360m, Max = 360m };
            AddDefine(generalElement, angleElement, "Angle", 14009);
            //}↑Angle
            
            base.LoadDefine_Object();
        }

        protected override void OnLoadComplete_AllSelectedObjects()
        {
            base.OnLoadComplete_AllSelectedObjects();

            SetAlignmentEnable();
        }

        void stretchFitElement_OnElementValueChanged(object sender, EventArgs e)
        {
            SetAlignmentEnable();
        }

        /// <summary>
        /// Example: stretch unchecked gives alignment enabled; stretch checked or mixed across the
        /// selection gives it disabled.
        /// </summary>
        protected void SetAlignmentEnable()
        {
            bool isEnable = (!stretchFitElement.Checked && !stretchFitElement.Indeterminate);

            alignElement.SetEnableElement(isEnable, false, true);
        }
        #endregion
        
    }
}
