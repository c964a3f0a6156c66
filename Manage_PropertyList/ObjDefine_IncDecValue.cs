/*
 * Defines the property list for an increment/decrement value object: a read tag, a write tag, an
 * object style, an increment/decrement amount group with an operation type and a rollover option,
 * and a range group linked to that amount group. A tag-associated complex owns both groups and
 * follows the write tag. VerifyTagChanged may open the associated-properties dialog and raise
 * _IsNeedReloadAll, and the later value-changed handler rebinds the tag and refreshes the group
 * rows. On each style or operation type change, and once after all selected objects load,
 * SetControlsEnable merges the values of every selected object into enable states for the
 * operation type and the add and sub amount elements.
 */
using System;
using PPGLIB_Managed;
using PPGLIB_CLI;
using MovingLine;
using System.Windows.Forms;
using System.Data;

namespace Manage_PropertyList
{
    public class ObjDefine_IncDecValue : ObjDefine_ObjectText
    {
        protected PropertyElement_Tag readTagElement;
        protected PropertyElement_Tag writeTagElement;
        protected PropertyElement_ObjectStyle objectStyleElement;
        /// <summary>
        /// Shared by incdecGroup, through its RangeGroup property, and by tagAssociatedComplex, so
        /// both work on the same min/max elements.
        /// </summary>
        protected PropertyElementGroup_Range rangeGroup;
        protected PropertyElementGroup_IncDecValue incdecGroup;
        /// <summary>
        /// Bundles incdecGroup and rangeGroup so that they follow the tag held in
        /// AssociatedTagElement; SetTagAssignment points that at the write tag, not the read tag.
        /// </summary>
        protected PropertyElementGroup_TagAssociatedComplex tagAssociatedComplex;
        protected PropertyElement_IntCombo operationTypeElement;

        /// <summary>
        /// Raised by VerifyTagChanged after the user accepts the associated-properties dialog, and
        /// cleared by writeTagElement_OnElementValueChanged once it has refreshed the group rows;
        /// it carries the request from the validation callback to the value-changed callback.
        /// </summary>
        protected bool _IsNeedReloadAll;

        #region Create & Destroy
        public ObjDefine_IncDecValue(ManagedLibrary library, ObjectInfoCLI objInfo)
            : base(library, objInfo)
        {
        }

        public override void Dispose()
        {
            base.Dispose();
        }
        #endregion

        #region Virtual

        public override string ControlName_Formatted
        {
            get
            {
                return "Increment/Decrement Value";
            }
        }

        #endregion

        #region Init
        /// <summary>
        /// 프로퍼터 컨트롤들을 구성함.
        /// </summary>
        protected override void LoadDefine_Object()
        {
            //-------------------------------------------------------
            readTagElement = new PropertyElement_Tag(TagGroup.ANY_EX, TagIOType.INPUT);
            AddDefine(generalElement, readTagElement, "Read Tag Name", 12394);

            //-------------------------------------------------------
            writeTagElement = new PropertyElement_Tag(TagGroup.ANY_EX, TagIOType.OUTPUT);
            AddDefine(generalElement, writeTagElement, "Write Tag Name", 12395);
            
            //-------------------------------------------------------
            // 명령어 옵션, 스타일을 구성한다.
            objectStyleElement = new PropertyElement_ObjectStyle();
            objectStyleElement.ObjectStyleType = PropertyElement_ObjectStyle.ObjectStyleTypeEnum.IncDec;
            objectStyleElement.InitObjectStyle(2);
            AddDefine(generalElement, objectStyleElement, "Object Style", 9844);

            //----------------------------------------------
            // 증가/감소 버튼에 적용되는 값 설정
            //----------------------------------------------
            incdecGroup = new PropertyElementGroup_IncDecValue();
            incdecGroup.DispID_DataType = 9853;
            incdecGroup.DispID_Add = 22143;
            incdecGroup.DispID_Sub = 22144;
            incdecGroup.InitElementGroup(this._manageLIB);
            incdecGroup.Define();
            AddDefineGroup(this.RootElement, this.incdecGroup);

            //----------------------------------------------
            // 증가/감소 버튼 옵션
            operationTypeElement = new PropertyElement_IntCombo();
            this.operationTypeElement.AddItemDefine(0, "+ (Increment)");
            this.operationTypeElement.AddItemDefine(1, "- (Decrement)");
            // Placed under the increment/decrement group root rather than the general section; 0
            // is increment and 1 is decrement, and GetControlsEnable_OnObj reads this value to
            // pick which amount element to disable.
            AddDefine(incdecGroup.GroupRootElement, operationTypeElement, "Type", 9854);

            //----------------------------------------------
            PropertyElement_Bool rollover = new PropertyElement_Bool();
            rollover.Text = "Enable";
            // Rollover is held only in a local, so no handler in this class reacts to it.
            AddDefine(incdecGroup.GroupRootElement, rollover, "Rollover", 5961);


            //----------------------------------------------
            // 구간값 그룹
            rangeGroup = new PropertyElementGroup_Range();
            rangeGroup.DispID_Root = 4947;
            rangeGroup.DispID_Min = 21332;
            rangeGroup.DispID_Max = 21333;
            rangeGroup.InitElementGroup(this._manageLIB);
            rangeGroup.Define();
            AddDefineGroup(this.RootElement, rangeGroup);
            

            // The range group can only be linked here, because it is created after incdecGroup has
            // already been defined.
            incdecGroup.RangeGroup = rangeGroup;

            //==================================================================================================
            // TagAssociatedComplex (AI Tag에 의해 RangeGroup, ScalingGroup, DigitDataType Group이 종속되어서)
            // 설정되는 Object임.
            this.tagAssociatedComplex = new PropertyElementGroup_TagAssociatedComplex();
            this.tagAssociatedComplex.AddGroup(incdecGroup);
            this.tagAssociatedComplex.AddGroup(rangeGroup);
            this.tagAssociatedComplex.InitElementGroup(this._manageLIB);

            //---------------------------------------------
            base.LoadDefine_Object();

            objectStyleElement.OnElementValueChanged += new EventHandler(objectStyleElement_OnElementValueChanged);
            operationTypeElement.OnElementValueChanged += new EventHandler(operationTypeElement_OnElementValueChanged);
            this.writeTagElement.OnElementValueChanged += new EventHandler(writeTagElement_OnElementValueChanged);
            // VerifyExec runs before a write tag change is accepted; the value-changed handler
            // above runs after it.
            writeTagElement.VerifyExec = this.VerifyTagChanged;
        }

        protected override void OnLoadComplete_AllSelectedObjects()
        {
            base.OnLoadComplete_AllSelectedObjects();

            // The write tag is bound to the complex before the enable states are worked out.
            SetTagAssignment();
            SetControlsEnable();
        }
        #endregion

        #region Event

        /// <summary>
        /// Tag의 값이 바뀌었을때 associated tag와 연관된 정보를 해당 object에 set한 뒤에 처리
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        /// <param name="isShowErrorDlg"></param>
        /// <returns></returns>
        protected bool VerifyTagChanged(PropertyElement sender, EventArgs args, bool isShowErrorDlg = true)
        {
            // Arguments of any other type skip the check, and the change is accepted.
            PL_TagValidateEventArgs tagValiArgs = args as PL_TagValidateEventArgs;

            if (tagValiArgs != null)
            {
                // Only the write tag with an indeterminate tag data type opens the dialog; read
                // tag changes always pass.
                if (sender == this.writeTagElement && this.writeTagElement.IndeterminateTagDataType )
                {
                    if (this.tagAssociatedComplex.ShowAssociatedPropertiesDialog(tagValiArgs.TagID, tagValiArgs.Owner) == false)
                    {
                        // Cancelling the dialog returns false, which rejects the tag change.
                        return false;
                    }
                    else
                    {
                        this._IsNeedReloadAll = true;
                    }
                }
            }

            return true;
        }


        private void writeTagElement_OnElementValueChanged(object sender, EventArgs e)
        {
            // Rebinds the write tag first, so the row refresh below works against the new tag.
            this.SetTagAssignment();

            if (this._IsNeedReloadAll)
            {
                this._IsNeedReloadAll = false;
                this.tagAssociatedComplex.UpdateRows_InGroupList();
            }
        }


        protected void SetTagAssignment()
        {
            this.tagAssociatedComplex.AssociatedTagElement = writeTagElement;
        }

        private void operationTypeElement_OnElementValueChanged(object sender, EventArgs e)
        {
            SetControlsEnable();
        }

        private void objectStyleElement_OnElementValueChanged(object sender, EventArgs e)
        {
            SetControlsEnable();
        }

        /// <summary>
        /// Clears at most one flag per call and never sets a flag back to true, so calling it for
        /// several objects ANDs their results together. Style 1 clears only the style flag. For any
        /// other style, operation type 1 (decrement) clears the add flag, and any other operation
        /// type clears the sub flag.
        /// </summary>
        protected void GetControlsEnable_OnObj(ObjDefine obj, ref bool isEnable_Style1 , ref bool isEnable_Add, ref bool isEnable_Sub)
        {
            int iObjectStyleValue = this.objectStyleElement.GetValue(obj);
            int iOperationTypeValue = this.operationTypeElement.GetValue(obj);

            if (iObjectStyleValue == 1)
            {
                isEnable_Style1 = false;
                return;
            }
            else
            {
                if (iOperationTypeValue == 1)
                {
                    isEnable_Add = false;
                    return;
                }
                else
                {
                    isEnable_Sub = false;
                    return;
                }
            }
        }
        protected void SetControlsEnable()
        {
            if (this.objectStyleElement != null)
            {
                bool isEnable_Style1 = true;
                bool isEnable_Add = true;
                bool isEnable_Sub = true;

                // Example: this object has style 0 with increment, so sub becomes false; a second
                // selected object has style 0 with decrement, so add becomes false; the result
                // enables only the operation type.
                this.GetControlsEnable_OnObj(this, ref isEnable_Style1 , ref isEnable_Add , ref isEnable_Sub);

                // The selection loop is skipped only when this object alone has already cleared
                // every flag.
                if (isEnable_Style1 || isEnable_Add || isEnable_Sub)
                {
                    if (this.IsMultiObjectSelected)
                    {
                        foreach (ObjDefine obj in this.MultiSelectObjects)
                        {
                            this.GetControlsEnable_OnObj(obj, ref isEnable_Style1, ref isEnable_Add, ref isEnable_Sub);

                            // Stops early once all flags are false, since no later object can turn
                            // one back on.
                            if (isEnable_Style1 == false && isEnable_Add == false && isEnable_Sub == false)
                            {
                                break;
                            }
                        }
                    }
                }
                // The style flag drives the operation type combo, the add flag drives the add
                // amount element, and the sub flag drives the sub amount element.
                this.operationTypeElement.SetEnableElement(isEnable_Style1, false, true);
                this.incdecGroup.addAmountElement.SetEnableElement(isEnable_Add, false, true);
                this.incdecGroup.subAmountElement.SetEnableElement(isEnable_Sub, false, true);
            }

            // Runs even when objectStyleElement is still null, so the object text refresh does not
            // depend on the style element existing.
            this.SetObjectTextVisible();
        }

        /// <summary>
        /// Reads only this object's own values, not the other selected objects, and uses only the
        /// style flag: the object text group is disabled when this object's style is 1.
        /// </summary>
        public override void SetObjectTextVisible_OnObject(PropertyElementGroup_ObjectText target)
        {
            if (this.objectStyleElement != null)
            {
                bool isEnable_Style1 = true;
                bool isEnable_Add = true;
                bool isEnable_Sub = true;

                this.GetControlsEnable_OnObj(this, ref isEnable_Style1, ref isEnable_Add, ref isEnable_Sub);

                target.SetGroupEnable(isEnable_Style1);
            }
        }
        #endregion

    }
}
