/*
 * Defines the property list for a volume control object: an object style and an operation type
 * (volume up, volume down, or mute set/reset), with password use turned off in the constructor.
 * The operation type is disabled whenever any selected object has style 1; this is checked on each
 * style change and after all selected objects load. The base object text group is enabled through
 * SetEnable_VolumeControl only while this object's own style is 0.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PPGLIB_Managed;
using PPGLIB_CLI;
using MovingLine;
using System.Windows.Forms;
using System.Data;

namespace Manage_PropertyList
{
    public class ObjDefine_VolumeControl : ObjDefine_ObjectText
    {
        protected PropertyElement_ObjectStyle objectStyleElement;
        protected PropertyElement_IntCombo operationTypeElement;

        #region Create & Destroy
        public ObjDefine_VolumeControl(ManagedLibrary library, ObjectInfoCLI objInfo)
            : base(library, objInfo)
        {

            // Turns off password use for this object type.
            this.IsUsePassword = false;
        }

        public override void Dispose()
        {
            base.Dispose();
        }
        #endregion

        #region Public Method
        /// <summary>
        /// 정의된 Object의 Name을 반환함.
        /// 
        /// </summary>
        /// <returns></returns>
        public override string ControlName_Formatted
        {
            get
            {
                return "Volume Control";
            }
        }

        #endregion

        #region Init
        /// <summary>
        /// 프로퍼터 컨트롤들을 구성함.
        /// </summary>
        protected override void LoadDefine_Object()
        {
            //-------------------------------------------------------------
            objectStyleElement = new PropertyElement_ObjectStyle();
            objectStyleElement.ObjectStyleType = PropertyElement_ObjectStyle.ObjectStyleTypeEnum.VolumeControl;
            objectStyleElement.InitObjectStyle(2);
            AddDefine(this.generalElement, objectStyleElement, "Object Style", 9844);
            this.objectStyleElement.OnElementValueChanged += new EventHandler(objectStyleElement_OnElementValueChanged);
            //-------------------------------------------------------------
            operationTypeElement = new PropertyElement_IntCombo();
            // Operation values 0 to 2 follow this order; none of the items has an image.
            this.operationTypeElement.AddItemDefine(0, "Volume Up" , null);
            this.operationTypeElement.AddItemDefine(1, "Volume Down", null);
            this.operationTypeElement.AddItemDefine(2, "Mute Set/Mute Reset", null);
            AddDefine(this.generalElement, operationTypeElement, "Operation Type", 9854);
            //-------------------------------------------------------------
            base.LoadDefine_Object();
        }

        protected override void OnLoadComplete_AllSelectedObjects()
        {
            base.OnLoadComplete_AllSelectedObjects();

            SetControlsEnable_ObjectStyle();
        }

        #endregion

        #region Event
        /// <summary>
        /// Object Style Value Changed처리
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void objectStyleElement_OnElementValueChanged(object sender, EventArgs e)
        {
            SetControlsEnable_ObjectStyle();
        }

        protected void SetControlsEnable_ObjectStyle()
        {
            List<int> objStyleValues = this.objectStyleElement.GetValueAll();

            // Example: style values [0, 1] disable the operation type, [0, 0] enable it, and an
            // empty list also enables it.
            bool isEnable = !objStyleValues.Contains(1);
            this.operationTypeElement.IsEnable_Element = isEnable;
            // Redraws the row so the new enable state appears.
            this.operationTypeElement.UpdateRow(false);

            // Refreshes the object text after the operation type, so both follow the same style
            // change.
            this.SetObjectTextVisible();
        }
        #endregion

        #region Virtual

        public override void SetObjectTextVisible_OnObject(PropertyElementGroup_ObjectText target)
        {
            if (this.objectStyleElement != null)
            {
                // Reads only this object's own style, not the other selected objects; style 1 or
                // any value other than 0 turns the object text group off.
                bool isVisible = (this.objectStyleElement.GetValue(this)) == 0;
                target.SetEnable_VolumeControl(isVisible);
            }
        }
        

        #endregion

    }


}
