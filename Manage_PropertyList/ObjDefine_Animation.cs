/*
 * Builds the property-grid rows for animated objects. It adds move, size and rotation animation
 * groups under the root, links the size and rotation groups to each other, and, if enabled, adds
 * an "Advanced" check box to the misc section. After all selected objects load, it creates the
 * advanced-complex group and applies visibility; the same refresh runs each time the Advanced
 * value is saved. IsLineMode and IsUseAdvanced are read while the definitions are built, so they
 * must be set before LoadDefine_Object runs.
 */
using System;
using System.Collections.Generic;
using Manage_PropertyList;
using PPGLIB_Managed;
using PPGLIB_CLI;
using System.Windows.Forms;

namespace Manage_PropertyList
{
    /// <summary>
    /// Base of Property Animation
    /// </summary>
    public class ObjDefine_Animation : ObjDefine
    {
        /// <summary>
        /// Read only in LoadDefine_Object, where it is copied into the size and rotation groups, so
        /// changing it afterwards does not reach groups that are already built.
        /// </summary>
        protected bool _IsLineMode = false;
        /// <summary>
        /// When false, no Advanced element is created, SetAdvancedVisible returns at its null
        /// check, and IsVisibilityVisible falls back to the base rule.
        /// </summary>
        protected bool _IsUseAdvanced = true;

        /// <summary>
        /// These elements are created in LoadDefine_Object; advancedComplex is created later, in
        /// OnLoadComplete_AllSelectedObjects.
        /// </summary>
        protected PropertyElement_Bool advancedElement = null;
        /// <summary>
        /// Assigned only by LoadDefine_Angle, which this class does not call itself.
        /// SetRotationAndAngleEnable reads it, so it must be set before SetAdvancedVisible runs.
        /// </summary>
        protected PropertyElement_NumericSpin angleElement = null;
        protected PropertyElementGroup_MoveAnimation moveAnimationGroup = null;
        protected PropertyElementGroup_SizeAnimation sizeAnimationGroup = null;
        protected PropertyElementGroup_RotationAnimation rotationAnimationGroup = null;
        protected PropertyElementGroup_AdvancedComplex advancedComplex = null;

        public ObjDefine_Animation(ManagedLibrary library, ObjectInfoCLI objInfo)
            : base(library, objInfo)
        {
            // Animation objects turn off the password and display-frame options inherited from
            // ObjDefine.
            IsUsePassword = false;
            IsUseDisplayFrame = false;
        }

        public bool IsLineMode
        {
            get { return _IsLineMode; }
            set { _IsLineMode = value; }
        }

        public bool IsUseAdvanced
        {
            get { return _IsUseAdvanced; }
            set { _IsUseAdvanced = value; }
        }


        protected override void LoadDefine_Object()
        {
            base.LoadDefine_Object();
            
            //{↓Move
            moveAnimationGroup = new PropertyElementGroup_MoveAnimation();
            moveAnimationGroup.InitElementGroup(_manageLIB);
            moveAnimationGroup.Define(PropertyElementGroup_MoveAnimation.DefineMode.MainGrid);
            AddDefineGroup(RootElement, moveAnimationGroup);
            //}↑Move

            //{↓Size
            sizeAnimationGroup = new PropertyElementGroup_SizeAnimation();
            // Line mode is copied before InitElementGroup and Define so the group already sees it
            // while defining its elements.
            sizeAnimationGroup.IsLineMode = this.IsLineMode;
            sizeAnimationGroup.InitElementGroup(_manageLIB);
            sizeAnimationGroup.Define(PropertyElementGroup_SizeAnimation.DefineMode.MainGrid);
            AddDefineGroup(RootElement, sizeAnimationGroup);
            //}↑Size
            
            //{↓Rotation
            rotationAnimationGroup = new PropertyElementGroup_RotationAnimation();
            rotationAnimationGroup.IsLineMode = this.IsLineMode;
            rotationAnimationGroup.InitElementGroup(_manageLIB);
            rotationAnimationGroup.Define(PropertyElementGroup_RotationAnimation.DefineMode.MainGrid);
            AddDefineGroup(RootElement, rotationAnimationGroup);
            //}↑Rotation
            
            sizeAnimationGroup.RotationPair = rotationAnimationGroup;
            // Together with the line above, this gives the size and rotation groups references to
            // each other, made only once both have been defined.
            rotationAnimationGroup.SizePair = sizeAnimationGroup;

            // The Advanced element exists only if IsUseAdvanced is true at this moment.
            if (IsUseAdvanced) 
            {
                advancedElement = new PropertyElement_Bool { Text = "Advanced" };
                AddDefine(miscElement, advancedElement, "Advanced", 4602);
                // Saving a new Advanced value reruns SetAdvancedVisible, so the animation groups
                // show or hide to match.
                advancedElement.OnSaveComplete += advancedElement_OnSaveComplete;
                // VerifyAdvanced is handed to the element as its verification callback.
                advancedElement.VerifyExec = VerifyAdvanced;
            }
        }

        protected void LoadDefine_Angle()
        {
            //{↓Angle
            angleElement = new PropertyElement_NumericSpin { Min = -360m, Max = 360m };
            AddDefine(generalElement, angleElement, "Angle", 14009);
            //}↑Angle
        }

        /// <summary>
        /// Returns false if there is no library, no Advanced element, or the args are not
        /// PL_CheckValidateEventArgs. It returns true when Advanced is being cleared, or when it is
        /// being checked but no group needs setting. Otherwise it returns the dialog's result. For
        /// example, if checking Advanced finds only the move group needing setting, the complex
        /// holds one group and the dialog decides.
        /// </summary>
        protected bool VerifyAdvanced(PropertyElement sender, EventArgs args, bool isShowErrorDlg=true)
        {
            if (_manageLIB != null)
            {
                PL_CheckValidateEventArgs arg = args as PL_CheckValidateEventArgs;
                if (advancedElement != null && arg != null)
                {
                    bool advanced = arg.Checked;
                    if (advanced)
                    {
                        // The complex is cleared first so that groups gathered by an earlier check
                        // do not carry over.
                        advancedComplex.ClearGroup();
                        List<PropertyElementGroup_Advanced> checkList = GetAdvancedGroupList();
                        foreach (PropertyElementGroup_Advanced pair in checkList)
                        {
                            if (pair.IsNeedSet())
                            {
                                advancedComplex.AddGroup(pair);
                            }
                        }
                        // With zero groups collected, no dialog is shown and the code falls
                        // through to return true.
                        if (advancedComplex.GroupCount > 0)
                        {
                            return advancedComplex.ShowAssociatedPropertiesDialog(Grid);
                        }
                    }
                    return true;
                }
            }

            return false;
        }

        public override void LoadValue_FromElements()
        {
            base.LoadValue_FromElements();
        }

        /// <summary>
        /// A new advanced-complex group is created on every load completion, and visibility is
        /// applied only after it exists.
        /// </summary>
        protected override void OnLoadComplete_AllSelectedObjects()
        {
            base.OnLoadComplete_AllSelectedObjects();

            advancedComplex = new PropertyElementGroup_AdvancedComplex();
            advancedComplex.InitElementGroup(_manageLIB);

            SetAdvancedVisible();
        }

        /// <summary>
        /// Both enable states are combined across the whole selection, so one selected animation
        /// object that refuses rotation or angle disables that control for all of them.
        /// </summary>
        protected void SetRotationAndAngleEnable()
        {
            angleElement.SetEnableElement(GetAngleEnable(), false, true);
            rotationAnimationGroup.RootElement.SetEnableElement(GetRotationEnable(), true, true); //OnSetEnableEvent need to be Enable to ensure all child elements are set.
        }

        /// <summary>
        /// A fresh list is built on each call; subclasses add their own groups by overriding
        /// SetAdvancedGroupToList.
        /// </summary>
        protected List<PropertyElementGroup_Advanced> GetAdvancedGroupList()
        {
            List<PropertyElementGroup_Advanced> result = new List<PropertyElementGroup_Advanced>();
            SetAdvancedGroupToList(ref result);
            return result;
        }

        /// <summary>
        /// The base order is visibility, move, size, rotation. visibleGroup comes from ObjDefine,
        /// and overrides can append further groups.
        /// </summary>
        protected virtual void SetAdvancedGroupToList(ref List<PropertyElementGroup_Advanced> result)
        {
            result.Add(visibleGroup);
            result.Add(moveAnimationGroup);
            result.Add(sizeAnimationGroup);
            result.Add(rotationAnimationGroup);
        }

        #region Advanced
        void advancedElement_OnSaveComplete(object sender, EventArgs e)
        {
            SetAdvancedVisible();
        }

        /// <summary>
        /// This does nothing until the three animation groups, the Advanced element and Grid all
        /// exist. The try/finally ensures EndUpdate is always paired with BeginUpdate, even if a
        /// step throws.
        /// </summary>
        protected void SetAdvancedVisible()
        {
            if (advancedElement != null && moveAnimationGroup != null && sizeAnimationGroup != null && rotationAnimationGroup != null && Grid != null)
                try
                {
                    ManagedLibrary.BeginUpdate(Grid);

                    SetRotationAndAngleEnable();
                    // A mixed multi-selection (Indeterminate) counts as not visible, even when
                    // Checked is also set.
                    bool isVisible = advancedElement.Checked && !advancedElement.Indeterminate;
                    
                    SetVisibilityVisible(); //does files with hidden tag for point type //Advanced Mode may effect hide tag , need to call externally

                    // Control enablement inside each group is refreshed only when the group is
                    // shown.
                    moveAnimationGroup.RootElement.SetElementVisible(isVisible, true, false);
                    if (isVisible)
                    {
                        moveAnimationGroup.SetMoveControlsEnable();
                    }

                    sizeAnimationGroup.RootElement.SetElementVisible(isVisible, true, false);
                    if (isVisible)
                    {
                        sizeAnimationGroup.SetSizeControlsEnable();
                    }

                    rotationAnimationGroup.RootElement.SetElementVisible(isVisible, true, false);
                    if (isVisible)
                    {
                        rotationAnimationGroup.SetRotationControlsEnable();
                    }
                    // This subclass hook runs after all visibility changes and before any rows are
                    // updated.
                    OnAdvancedChangedSetVisible();

                    //Element Update
                    visibleGroup.RootElement.UpdateRow(true);
                    // Rows are updated only after every visibility and enable change, so the grid
                    // redraws with the final state; visibleGroup's row is updated just above.
                    moveAnimationGroup.RootElement.UpdateRow(true);
                    sizeAnimationGroup.RootElement.UpdateRow(true);
                    rotationAnimationGroup.RootElement.UpdateRow(true);
                    OnAdvancedChangedUpdate();
                }
                finally
                {
                    ManagedLibrary.EndUpdate(Grid);
                }
        }


        protected virtual void OnAdvancedChangedSetVisible()
        {
        }

        protected virtual void OnAdvancedChangedUpdate()
        {
        }
        #endregion

        /// <summary>
        /// Returns false if this object, or any ObjDefine_Animation in MultiSelectObjects, returns
        /// false from GetRotationEnable_OnObject. Selected objects of other types are skipped. For
        /// example, with three objects selected and one refusing, the result is false.
        /// </summary>
        protected bool GetRotationEnable()
        {
            if (!GetRotationEnable_OnObject())
            {
                return false;
            }

            if (MultiSelectObjects != null)
            {
                foreach (ObjDefine info1 in MultiSelectObjects)
                {
                    ObjDefine_Animation obj = info1 as ObjDefine_Animation;
                    if (obj != null && !obj.GetRotationEnable_OnObject())
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        protected virtual bool GetRotationEnable_OnObject()
        {
            //Please see the note about OnSetEnable event inside the sub-class.
            return true;
        }

        /// <summary>
        /// Uses the same rule as GetRotationEnable, applied to GetAngleEnable_OnObject.
        /// </summary>
        protected bool GetAngleEnable()
        {
            if (!GetAngleEnable_OnObject())
            {
                return false;
            }

            if (MultiSelectObjects != null)
            {
                foreach (ObjDefine info1 in MultiSelectObjects)
                {
                    ObjDefine_Animation obj = info1 as ObjDefine_Animation;
                    if (obj != null && !obj.GetAngleEnable_OnObject())
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        protected virtual bool GetAngleEnable_OnObject()
        {
            //Please see the note about OnSetEnable event inside the sub-class.
            return true;
        }

        /// <summary>
        /// With Advanced in use, the visibility section follows this object's Advanced value
        /// instead of the base rule; this relies on advancedElement having been created in
        /// LoadDefine_Object.
        /// </summary>
        protected override bool IsVisibilityVisible()
        {
            if (IsUseAdvanced)
            {
                bool visible = advancedElement.GetValue(this);
                return visible;
            }
            return base.IsVisibilityVisible();
        }

    }
}
