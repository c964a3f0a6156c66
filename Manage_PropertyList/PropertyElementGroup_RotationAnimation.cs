/*
 * Builds and maintains the property-grid rows for a rotation animation: an enable checkbox, a
 * rotation type, a base position, and an angle tag with its two-point scaling group. Most members
 * use the elements that Define creates, so Define must run after InitElementGroup and before they
 * are called. When the enable checkbox is validated as checked and the angle tag still contains an
 * unset tag, a temporary copy of the group is defined in AssociatedAll mode and shown in a dialog.
 * On OK, its values are moved back here and saved. Base-position changes are mirrored into an
 * optional paired size-animation group.
 */
namespace Manage_PropertyList
{
    public class PropertyElementGroup_RotationAnimation : Manage_PropertyList.PropertyElementGroup_Advanced
    {
        /// <summary>
        /// Chooses the base-position item set: three items in line mode, five otherwise. It must be
        /// set before Define, because Define fills the combo from it.
        /// </summary>
        protected bool _IsLineMode;
        /// <summary>
        /// Optional partner group. When it is set, each base-position change made here is pushed to
        /// it through its SetBasePosition. Null turns the mirroring off.
        /// </summary>
        public Manage_PropertyList.PropertyElementGroup_SizeAnimation SizePair;
        protected Manage_PropertyList.PropertyElement_Bool rotationAnimationGroupElement;
        protected Manage_PropertyList.PropertyElement_BoolCombo rotationTypeElement;
        protected Manage_PropertyList.PropertyElement_IntCombo rotationBasePositionElement;
        protected Manage_PropertyList.PropertyElement_Tag rotationTagElement;
        protected Manage_PropertyList.PropertyElementGroup_Scaling rotationScalingGroup;
        /// <summary>
        /// Re-entrancy guard for base-position mirroring. It is false only while the partner is
        /// being updated, so a change that comes back from the partner is not sent out again.
        /// </summary>
        protected bool _NotifyBasePosition = true;
        #region Constructor

        public PropertyElementGroup_RotationAnimation()
            : base()
        {
        }

        #endregion

        #region Public Methods
        public bool IsLineMode
        {
            get
            {
                return this._IsLineMode;
            }

            set
            {
                this._IsLineMode = value;
            }
        }
        /// <summary>
        /// Sets, saves and redraws the base-position row in one step; the paired size group calls
        /// it. Define must have run in MainGrid mode, since only that mode creates the combo.
        /// </summary>
        public void SetBasePosition(int value)
        {
            this.rotationBasePositionElement.Value = value;
            this.rotationBasePositionElement.SaveElementValue();
            this.rotationBasePositionElement.UpdateRow(false);
        }
        /// <summary>
        /// The copy gets the same line mode and library and is defined in MainGrid mode. Element
        /// values are not copied here; MoveElementsValue does that.
        /// </summary>
        public override Manage_PropertyList.PropertyElementGroup GetDuplicateGroup()
        {
            Manage_PropertyList.PropertyElementGroup_RotationAnimation retSizeAnime = new PropertyElementGroup_RotationAnimation() { IsLineMode = this.IsLineMode };
            retSizeAnime.InitElementGroup(this._manageLIB);
            retSizeAnime.Define(DefineMode.MainGrid);
            return retSizeAnime;
        }

        /// <summary>
        /// Returns true when the enable element's own object, or any multi-selected object, needs
        /// its rotation tag set; otherwise the base class decides. In AssociatedAll mode there is
        /// no enable element, so only the base check runs.
        /// </summary>
        public override bool IsNeedSet()
        {
            if (this.rotationAnimationGroupElement != null)
            {
                if (this.IsNeedSet(this.rotationAnimationGroupElement.ObjDef))
                {
                    return true;
                }
                if (this.rotationAnimationGroupElement.ObjDef.IsMultiObjectSelected)
                {
                    foreach (Manage_PropertyList.ObjDefine selectObj in this.rotationAnimationGroupElement.ObjDef.MultiSelectObjects)
                    {
                        if (this.IsNeedSet(selectObj))
                        {
                            return true;
                        }
                    }
                }
            }

            return base.IsNeedSet();
        }
        /// <summary>
        /// An object whose rotation is enabled and whose rotation tag element reads 0 needs
        /// setting. Disabled objects fall through to the base check.
        /// </summary>
        protected override bool IsNeedSet(Manage_PropertyList.ObjDefine obj)
        {
            if (this.rotationAnimationGroupElement != null && this.rotationAnimationGroupElement.GetValue(obj))
            {
                if (this.rotationTagElement.GetValue(obj) == 0)
                {
                    return true;
                }
            }

            return base.IsNeedSet(obj);
        }
        /// <summary>
        /// MainGrid mode builds the enable checkbox with the rotation type and base position under
        /// it. AssociatedAll mode puts a plain parent row in its place and omits the type and base
        /// position, leaving only the angle tag and its scaling for the associated-properties
        /// dialog to edit.
        /// </summary>
        public void Define(DefineMode mode = DefineMode.MainGrid)
        {

            Manage_PropertyList.PropertyElement animeGroupParent = null;
            #region rotationAnimationGroup

            if (mode == DefineMode.MainGrid)
            {
                this.rotationAnimationGroupElement = new Manage_PropertyList.PropertyElement_Bool() { Text = "Enable" };
                this.AddDefine(this.RootElement, this.rotationAnimationGroupElement, "Rotation Animation", 5647);
                this.rotationAnimationGroupElement.VerifyExec = this.VerifyRotationAnimationGroup;
                animeGroupParent = this.rotationAnimationGroupElement;

                // Rotation Type
                this.rotationTypeElement = new Manage_PropertyList.PropertyElement_BoolCombo();
                this.rotationTypeElement.BoolFormat = PropertyElement_BoolToggle.BoolFormatEnum.RotationType;
                this.rotationTypeElement.IsOffStringFirst = true;
                this.AddDefine(animeGroupParent, this.rotationTypeElement, "Rotation Type", 5648);

                //Base Position
                this.rotationBasePositionElement = new Manage_PropertyList.PropertyElement_IntCombo();
                // Fills the combo items according to IsLineMode, so that property must already be
                // set at this point.
                this.SetBasePosition(ref this.rotationBasePositionElement);
                this.AddDefine(this.rotationAnimationGroupElement, this.rotationBasePositionElement, "Base Position", 9745);
                this.rotationBasePositionElement.OnElementValueChanged += new System.EventHandler(this.rotationBasePositionElement_OnElementValueChanged);
            }
            else
            {
                animeGroupParent = new Manage_PropertyList.PropertyElement();
                this.AddDefine(this.RootElement, animeGroupParent, "Rotation Animation");
            }
            #endregion

            #region Amount of Rotation

            {
                Manage_PropertyList.PropertyElement angleParent = new Manage_PropertyList.PropertyElement();
                this.AddDefine(animeGroupParent, angleParent, "Amount of Rotation");

                // The angle tag accepts input tags from the word state, double-word state and
                // double-word constant groups.
                this.rotationTagElement = new Manage_PropertyList.PropertyElement_Tag(PPGLIB_Managed.TagGroup.WordState | PPGLIB_Managed.TagGroup.DoubleWordState | PPGLIB_Managed.TagGroup.DoubleWordConst, PPGLIB_Managed.TagIOType.Input);
                this.AddDefine(angleParent, this.rotationTagElement, "Tag Name", 12428);
                this.rotationTagElement.VerifyExec = this.VerifyRotationTag;

                this.rotationScalingGroup = new Manage_PropertyList.PropertyElementGroup_Scaling()
                {
                    DispID_ScaleRoot = 0,
                    DispID_ScalePLC1 = 22034,
                    DispID_ScalePLC2 = 22035,
                    DispID_ScaleDisplay1 = 22036,
                    DispID_ScaleDisplay2 = 22037,

                    Name_ScalePLC1 = "Point1 PLC Value",
                    Name_ScalePLC2 = "Point2 PLC Value",
                    Name_ScaleDisplay1 = "Point1 Degree",
                    Name_ScaleDisplay2 = "Point2 Degree",
                };
                // The scaling group needs the library and its own Define before it can be attached
                // under the angle row.
                this.rotationScalingGroup.InitElementGroup(this._manageLIB);
                this.rotationScalingGroup.Define();
                this.AddDefineGroup(angleParent, this.rotationScalingGroup);

                // Each later tag change re-links the scaling group to this tag element through
                // SetAssociatedTag.
                this.rotationTagElement.OnElementValueChanged += new System.EventHandler(this.rotationTagElement_OnElementValueChanged);

            }

            #endregion
        }


        /// <summary>
        /// Mirrors the new base position into SizePair. The flag is cleared during the call, so if
        /// the partner's update comes back here it is not forwarded again. The finally block
        /// restores the flag even if the partner throws.
        /// </summary>
        private void rotationBasePositionElement_OnElementValueChanged(object sender, System.EventArgs e)
        {
            if (this._NotifyBasePosition)
            {
                this._NotifyBasePosition = false;
                try
                {
                    if (this.SizePair != null)
                        this.SizePair.SetBasePosition(this.rotationBasePositionElement.Value);
                }
                finally { this._NotifyBasePosition = true; }
            }
        }
        /// <summary>
        /// Line mode offers values 0 to 2 (Center, Left, Right); otherwise values 0 to 4 are
        /// offered. Value 0 is Center in both lists.
        /// </summary>
        protected virtual void SetBasePosition(ref PropertyElement_IntCombo target)
        {
            if (this.IsLineMode)
            {
                target.AddItemDefine(0, "Center");
                target.AddItemDefine(1, "Left");
                target.AddItemDefine(2, "Right");
                return;
            }

            target.AddItemDefine(0, "Center");
            target.AddItemDefine(1, "Top/Left");
            target.AddItemDefine(2, "Top/Right");
            target.AddItemDefine(3, "Bottom/Left");
            target.AddItemDefine(4, "Bottom/Right");

        }

        /// <summary>
        /// Copies values from another rotation group, one element at a time, only where both groups
        /// have that element. A source defined in AssociatedAll mode therefore transfers only its
        /// enable state, tag and scaling. A source of any other type is ignored. Nothing is saved
        /// here.
        /// </summary>
        public override void MoveElementsValue(Manage_PropertyList.PropertyElementGroup fromGroup)
        {
            Manage_PropertyList.PropertyElementGroup_RotationAnimation gr = fromGroup as Manage_PropertyList.PropertyElementGroup_RotationAnimation;

            if (gr != null)
            {
                if (this.rotationAnimationGroupElement != null && gr.rotationAnimationGroupElement != null)
                {
                    this.rotationAnimationGroupElement.Checked = gr.rotationAnimationGroupElement.Checked;
                }
                if (this.rotationTypeElement != null && gr.rotationTypeElement != null)
                {
                    this.rotationTypeElement.Checked = gr.rotationTypeElement.Checked;
                }
                if (this.rotationBasePositionElement != null && gr.rotationBasePositionElement != null)
                {
                    this.rotationBasePositionElement.Value = gr.rotationBasePositionElement.Value;
                }
                if (this.rotationTagElement != null && gr.rotationTagElement != null)
                {
                    this.rotationTagElement.TagID = gr.rotationTagElement.TagID;
                }
                if (this.rotationScalingGroup != null && gr.rotationScalingGroup != null)
                {
                    this.rotationScalingGroup.MoveElementsValue(gr.rotationScalingGroup);
                }
            }
        }

        public override void SaveElements()
        {
            this.SaveElements(DefineMode.MainGrid);
        }

        /// <summary>
        /// MainGrid mode saves every element that exists. AssociatedAll mode saves the enable
        /// checkbox, the tag and the scaling, but not the type or base position. The null checks
        /// let a group built in AssociatedAll mode save without the elements it lacks.
        /// </summary>
        protected void SaveElements(DefineMode mode)
        {
            if (this.rotationAnimationGroupElement != null)
            {
                if (mode == DefineMode.MainGrid || mode == DefineMode.AssociatedAll)
                    this.rotationAnimationGroupElement.SaveElementValue();
            }
            if (this.rotationTypeElement != null && mode == DefineMode.MainGrid)
            {
                this.rotationTypeElement.SaveElementValue();
            }
            if (this.rotationBasePositionElement != null && mode == DefineMode.MainGrid)
            {
                this.rotationBasePositionElement.SaveElementValue();
            }

            {
                if (this.rotationTagElement != null)
                    this.rotationTagElement.SaveElementValue();
                if (this.rotationScalingGroup != null)
                {
                    this.rotationScalingGroup.SaveElements();
                }
            }

        }
        /// <summary>
        /// Validation hook for the enable checkbox. Only a change to checked runs
        /// VerifyRotationAnime. Unchecking, a missing library, or arguments that are not
        /// check-validate arguments all pass.
        /// </summary>
        protected bool VerifyRotationAnimationGroup(Manage_PropertyList.PropertyElement sender, System.EventArgs args, bool isShowErrorDlg = true)
        {
            if (this._manageLIB != null)
            {
                PL_CheckValidateEventArgs eargs = args as PL_CheckValidateEventArgs;
                if (this.rotationAnimationGroupElement != null && eargs != null)
                {
                    bool isChecked = eargs.Checked;

                    if (isChecked)
                    {
                        return this.VerifyRotationAnime(DefineMode.AssociatedAll);
                    }

                    return true;
                }
            }
            return true;

        }
        /// <summary>
        /// When the tag element reports an unset tag, opens the associated-properties dialog on a
        /// temporary group defined in the given mode and linked back through DuplicateFrom. OK
        /// moves the dialog's values here, saves them for the same mode and returns true; any other
        /// result returns false. With no unset tag, no dialog is shown and true is returned.
        /// </summary>
        protected bool VerifyRotationAnime(DefineMode mode)
        {
            bool isNeedSetRotation = this.rotationTagElement.IsContainNotSetTag;

            if (isNeedSetRotation)
            {
                using (Form_SetAssociatedProperties dlg = new Form_SetAssociatedProperties())
                {
                    Manage_PropertyList.PropertyElementGroup_RotationAnimation asRotationAnime = new PropertyElementGroup_RotationAnimation();
                    asRotationAnime.InitElementGroup(this._manageLIB);
                    asRotationAnime.Define(mode);

                    asRotationAnime.DuplicateFrom = this;
                    if (dlg.ShowSetAssociatedPropertiesDialog(this._manageLIB, asRotationAnime, this.Grid) == System.Windows.Forms.DialogResult.OK)
                    {
                        this.MoveElementsValue(asRotationAnime);
                        this.SaveElements(mode);

                        return true;
                    }
                }

                return false;
            }

            return true;
        }
        /// <summary>
        /// Validation hook for the angle tag. With tag-validate arguments for this element and an
        /// indeterminate tag data type, the scaling dialog is shown for the new tag and its result
        /// decides; a true result saves the scaling group first. Without tag-validate arguments,
        /// the element runs its own modeless verification.
        /// </summary>
        protected bool VerifyRotationTag(Manage_PropertyList.PropertyElement sender, System.EventArgs args, bool isShowErrorDlg = true)
        {
            Manage_PropertyList.PL_TagValidateEventArgs eargs = args as Manage_PropertyList.PL_TagValidateEventArgs;

            if (eargs != null && sender == this.rotationTagElement && this.rotationTagElement.IndeterminateTagDataType)
            {
                if (this.rotationScalingGroup.ShowAssociatedPropertiesDialog(eargs.TagID, eargs.Owner) == true)
                {
                    this.rotationScalingGroup.SaveElements();
                    return true;
                }
                return false;
            }

            if (eargs == null)
            {
                return this.rotationTagElement.VerifyModaless(isShowErrorDlg);
            }

            return true;
        }
        private void rotationTagElement_OnElementValueChanged(object sender, System.EventArgs e)
        {
            this.SetAssociatedTag();
        }

        public override void OnLoadComplete_AllSelectedObjects()
        {
            base.OnLoadComplete_AllSelectedObjects();
            this.SetAssociatedTag();
        }
        public void SetRotationControlsEnable()
        {
            this.SetAssociatedTag();
        }

        /// <summary>
        /// Has no null checks, so Define must have run first. Called on every tag change, after all
        /// selected objects finish loading, and from SetRotationControlsEnable.
        /// </summary>
        protected void SetAssociatedTag()
        {
            this.rotationScalingGroup.AssociatedTagElement = this.rotationTagElement;
        }

        /// <summary>
        /// MainGrid is the full grid layout. AssociatedAll is the reduced layout used inside the
        /// associated-properties dialog and when saving after it.
        /// </summary>
        public enum DefineMode
        {
            MainGrid,
            AssociatedAll,
        }
        #endregion
    }
}
