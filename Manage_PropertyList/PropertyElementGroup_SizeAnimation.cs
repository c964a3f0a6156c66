/*
 * Builds and maintains the property-grid rows for a size animation, or a length animation in line
 * mode. Define chooses a layout from IsLineMode. The normal layout has an enable checkbox, a base
 * position, and separate X and Y branches, each with its own enable checkbox, input tag and
 * two-point scaling group. The line layout has only the X branch, with no axis checkbox, under a
 * length row. Checking an enable checkbox can open an associated-properties dialog on a temporary
 * copy of the group defined in a reduced DefineMode; on OK its values are moved back and saved.
 * Base-position changes are mirrored into a paired rotation group.
 */
namespace Manage_PropertyList
{
    public class PropertyElementGroup_SizeAnimation : Manage_PropertyList.PropertyElementGroup_Advanced
    {
        /// <summary>
        /// Chooses between Define_Line and Define_Normal and selects the base-position item set, so
        /// it must be set before Define. GetDuplicateGroup and VerifySizeAnime copy it into the
        /// groups they create.
        /// </summary>
        protected bool _IsLineMode;
        protected Manage_PropertyList.PropertyElement_Bool sizeAnimationGroupElement;
        protected Manage_PropertyList.PropertyElement_IntCombo sizeBasePositionElement;
        /// <summary>
        /// X-axis enable checkbox. It stays null in line mode and in the XAxis and YAxis layouts.
        /// IsNeedSet treats a null checkbox as enabled, while VerifySizeAnime treats it as off
        /// unless a state is passed in.
        /// </summary>
        protected Manage_PropertyList.PropertyElement_Bool xAxisSizeElement;
        protected Manage_PropertyList.PropertyElement_Tag xAxisTagElement;
        protected Manage_PropertyList.PropertyElementGroup_Scaling xAxisSizeScalingGroup;
        /// <summary>
        /// Y-axis enable checkbox. It is null in line mode and in the XAxis and YAxis layouts, and
        /// IsNeedSet then skips the Y check.
        /// </summary>
        protected Manage_PropertyList.PropertyElement_Bool yAxisSizeElement;
        /// <summary>
        /// Null in line mode and in the XAxis layout; the setters for the associated tag check for
        /// this.
        /// </summary>
        protected Manage_PropertyList.PropertyElement_Tag yAxisTagElement;
        protected Manage_PropertyList.PropertyElementGroup_Scaling yAxisSizeScalingGroup;
        /// <summary>
        /// Optional partner group. Each base-position change here is forwarded to its
        /// SetBasePosition; null turns the mirroring off.
        /// </summary>
        public Manage_PropertyList.PropertyElementGroup_RotationAnimation RotationPair;
        /// <summary>
        /// Re-entrancy guard. It is false only while RotationPair is being updated, so a change
        /// that comes back from the partner is not forwarded a second time.
        /// </summary>
        protected bool _NotifyBasePosition = true;
        #region Constructor

        public PropertyElementGroup_SizeAnimation()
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
        /// Sets, saves and redraws the base-position row; the paired rotation group calls it. Only
        /// MainGrid mode creates the combo, so that mode must have been defined.
        /// </summary>
        public void SetBasePosition(int value)
        {
            this.sizeBasePositionElement.Value = value;
            this.sizeBasePositionElement.SaveElementValue();
            this.sizeBasePositionElement.UpdateRow(false);
        }
        /// <summary>
        /// The copy gets the same line mode and library and is defined in MainGrid mode. No element
        /// values are carried over here; MoveElementsValue does that separately.
        /// </summary>
        public override Manage_PropertyList.PropertyElementGroup GetDuplicateGroup()
        {
            Manage_PropertyList.PropertyElementGroup_SizeAnimation retSizeAnime = new PropertyElementGroup_SizeAnimation() { IsLineMode = this.IsLineMode };
            retSizeAnime.InitElementGroup(this._manageLIB);
            retSizeAnime.Define(Manage_PropertyList.PropertyElementGroup_SizeAnimation.DefineMode.MainGrid);
            return retSizeAnime;
        }

        /// <summary>
        /// Returns true when the enable element's own object, or any multi-selected object, needs
        /// an axis tag set; otherwise the base class decides. Without an enable element, as in
        /// every non-MainGrid layout, only the base check runs.
        /// </summary>
        public override  bool IsNeedSet()
        {
            if (this.sizeAnimationGroupElement != null)
            {
                if (this.IsNeedSet(this.sizeAnimationGroupElement.ObjDef))
                {
                    return true;
                }
                if (this.sizeAnimationGroupElement.ObjDef.IsMultiObjectSelected)
                {
                    foreach (Manage_PropertyList.ObjDefine selectObj in this.sizeAnimationGroupElement.ObjDef.MultiSelectObjects)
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
        /// An object with size animation on needs setting in two cases. The first is when its X tag
        /// reads 0 and its X checkbox is on or absent. The second is when its Y checkbox exists and
        /// is on and its Y tag reads 0. Example: in line mode there is no X checkbox, so an enabled
        /// object whose X tag reads 0 returns true.
        /// </summary>
        protected override bool IsNeedSet(Manage_PropertyList.ObjDefine obj)
        {
            if (this.sizeAnimationGroupElement != null  && this.sizeAnimationGroupElement.GetValue(obj))
            {
                if(this.xAxisSizeElement == null || this.xAxisSizeElement.GetValue(obj))
                {
                    if(this.xAxisTagElement.GetValue(obj) == 0)
                    {
                        return true;
                    }
                }

                if (this.yAxisSizeElement != null && this.yAxisSizeElement.GetValue(obj))
                {
                    if (this.yAxisTagElement.GetValue(obj) == 0)
                    {
                        return true;
                    }
                }
            }

            return base.IsNeedSet(obj);
        }

        /// <summary>
        /// IsLineMode must be set before this call, because it decides which layout is built.
        /// </summary>
        public void Define(DefineMode mode = DefineMode.MainGrid)
        {
            if (IsLineMode)
                Define_Line(mode);
            else
                Define_Normal(mode);
        }

        #endregion
        
        #region Protected Methods

        /// <summary>
        /// MainGrid: the enable checkbox and base position, then both axes, each under its own
        /// checkbox. AssociatedAll: a plain root row with both axes and their checkboxes. XAxis: a
        /// plain root with only the X tag and scaling under a plain row. YAxis: the same for Y.
        /// Elements a mode skips stay null, and the null checks in saving and copying rely on that.
        /// </summary>
        protected void Define_Normal(DefineMode mode = DefineMode.MainGrid)
        {
            Manage_PropertyList.PropertyElement animeGroupParent = null;
            #region sizeAnimationGroup

            if(mode == DefineMode.MainGrid )
            {
                this.sizeAnimationGroupElement = new Manage_PropertyList.PropertyElement_Bool() { Text = "Enable" };
                this.AddDefine(this.RootElement, this.sizeAnimationGroupElement, "Size Animation", 5597);
                this.sizeAnimationGroupElement.VerifyExec = this.VerifySizeAnimationGroup;
                animeGroupParent = this.sizeAnimationGroupElement;

                //Base Position
                this.sizeBasePositionElement = new Manage_PropertyList.PropertyElement_IntCombo();
                // Fills the combo from IsLineMode, so that property must already be set.
                this.SetBasePosition(ref this.sizeBasePositionElement);
                this.AddDefine(this.sizeAnimationGroupElement, this.sizeBasePositionElement, "Base Position", 9694);
                this.sizeBasePositionElement.OnElementValueChanged += new System.EventHandler(this.sizeBasePositionElement_OnElementValueChanged);
            }
            else
            {
                animeGroupParent = new Manage_PropertyList.PropertyElement();
                this.AddDefine(this.RootElement, animeGroupParent, "Size Animation");
            }
            #endregion

            #region X Axis

            // The X branch is built in every mode except YAxis.
            if(mode != DefineMode.YAxis)
            {
                Manage_PropertyList.PropertyElement xAxisSizeParent = null;

                // Only the XAxis layout drops the checkbox. VerifyXAxisSize opens that layout when
                // the checkbox itself is being checked.
                if (mode != DefineMode.XAxis)
                {
                    this.xAxisSizeElement = new Manage_PropertyList.PropertyElement_Bool() { Text = "Enable" };
                    this.AddDefine(animeGroupParent, this.xAxisSizeElement, "X-Axis Tag", 5599);
                    this.xAxisSizeElement.VerifyExec = this.VerifyXAxisSize;

                    xAxisSizeParent = this.xAxisSizeElement;
                }
                else
                {
                    xAxisSizeParent = new Manage_PropertyList.PropertyElement();
                    this.AddDefine(animeGroupParent, xAxisSizeParent, "X-Axis Tag");
                }

                // The axis tag accepts input tags from the word state, double-word state and
                // double-word constant groups.
                this.xAxisTagElement = new Manage_PropertyList.PropertyElement_Tag(PPGLIB_Managed.TagGroup.WordState | PPGLIB_Managed.TagGroup.DoubleWordState | PPGLIB_Managed.TagGroup.DoubleWordConst, PPGLIB_Managed.TagIOType.Input);
                this.AddDefine(xAxisSizeParent, this.xAxisTagElement, "Tag Name", 12426);
                this.xAxisTagElement.VerifyExec = this.VerifyXAxisSizeTag;

                this.xAxisSizeScalingGroup = new Manage_PropertyList.PropertyElementGroup_Scaling()
                {
                    DispID_ScaleRoot = 0,
                    DispID_ScalePLC1 = 21984,
                    DispID_ScalePLC2 = 21985,
                    DispID_ScaleDisplay1 = 21986,
                    DispID_ScaleDisplay2 = 21987,

                    Name_ScalePLC1 = "Point1 PLC Value",
                    Name_ScalePLC2 = "Point2 PLC Value",
                    Name_ScaleDisplay1 = "Point1 Animation Size",
                    Name_ScaleDisplay2 = "Point2 Animation Size",
                };
                // The scaling group needs the library and its own Define before it is attached
                // under the axis row.
                this.xAxisSizeScalingGroup.InitElementGroup(this._manageLIB);
                this.xAxisSizeScalingGroup.Define();
                this.AddDefineGroup(xAxisSizeParent, this.xAxisSizeScalingGroup);

                this.xAxisTagElement.OnElementValueChanged += new System.EventHandler(this.xAxisTagElement_OnElementValueChanged);
                this.xAxisTagElement.VerifyExec = this.VerifySizeAxisTag;
            }
            #endregion

            #region Y Axis
            // The Y branch is built in every mode except XAxis.
            if (mode != DefineMode.XAxis)
            {
                Manage_PropertyList.PropertyElement yAxisSizeParent = null;
                if (mode != DefineMode.YAxis)
                {
                    this.yAxisSizeElement = new Manage_PropertyList.PropertyElement_Bool() { Text = "Enable" };
                    this.AddDefine(animeGroupParent, this.yAxisSizeElement, "Y-Axis Tag", 5604);
                    this.yAxisSizeElement.VerifyExec = this.VerifyYAxisSize;

                    yAxisSizeParent = this.yAxisSizeElement;
                }
                else
                {
                    yAxisSizeParent = new Manage_PropertyList.PropertyElement();
                    this.AddDefine(animeGroupParent, yAxisSizeParent, "Y-Axis Tag");
                }
                this.yAxisTagElement = new Manage_PropertyList.PropertyElement_Tag(PPGLIB_Managed.TagGroup.WordState | PPGLIB_Managed.TagGroup.DoubleWordState | PPGLIB_Managed.TagGroup.DoubleWordConst, PPGLIB_Managed.TagIOType.Input);
                this.AddDefine(yAxisSizeParent, this.yAxisTagElement, "Tag Name", 12427);
                this.yAxisTagElement.VerifyExec = this.VerifyYAxisSizeTag;

                // Uses its own display IDs, separate from the X scaling group, but the same point
                // names.
                this.yAxisSizeScalingGroup = new Manage_PropertyList.PropertyElementGroup_Scaling()
                {
                    DispID_ScaleRoot = 0,
                    DispID_ScalePLC1 = 21989,
                    DispID_ScalePLC2 = 21990,
                    DispID_ScaleDisplay1 = 21991,
                    DispID_ScaleDisplay2 = 21992,

                    
                    Name_ScalePLC1 = "Point1 PLC Value",
                    Name_ScalePLC2 = "Point2 PLC Value",
                    Name_ScaleDisplay1 = "Point1 Animation Size",
                    Name_ScaleDisplay2 = "Point2 Animation Size",
                };
                this.yAxisSizeScalingGroup.InitElementGroup(this._manageLIB);
                this.yAxisSizeScalingGroup.Define();
                this.AddDefineGroup(yAxisSizeParent, this.yAxisSizeScalingGroup);

                this.yAxisTagElement.OnElementValueChanged += new System.EventHandler(this.yAxisTagElement_OnElementValueChanged);
                this.yAxisTagElement.VerifyExec = this.VerifySizeAxisTag;
            }
            #endregion
        }

        /// <summary>
        /// In MainGrid mode the root is titled for length. Only the X fields are created, under a
        /// plain length row with no axis checkbox, so xAxisSizeElement and every Y field stay null.
        /// YAxis mode therefore produces no tag rows at all.
        /// </summary>
        protected void Define_Line(DefineMode mode = DefineMode.MainGrid)
        {
            Manage_PropertyList.PropertyElement animeGroupParent = null;
            #region sizeAnimationGroup

            if (mode == DefineMode.MainGrid)
            {
                this.sizeAnimationGroupElement = new Manage_PropertyList.PropertyElement_Bool() { Text = "Enable" };
                this.AddDefine(this.RootElement, this.sizeAnimationGroupElement, "Length Animation", 5597);
                this.sizeAnimationGroupElement.VerifyExec = this.VerifySizeAnimationGroup;
                animeGroupParent = this.sizeAnimationGroupElement;

                //Base Position
                this.sizeBasePositionElement = new Manage_PropertyList.PropertyElement_IntCombo();
                this.SetBasePosition(ref this.sizeBasePositionElement);
                this.AddDefine(this.sizeAnimationGroupElement, this.sizeBasePositionElement, "Base Position", 9694);
                this.sizeBasePositionElement.OnElementValueChanged += new System.EventHandler(this.sizeBasePositionElement_OnElementValueChanged);
            }
            else
            {
                animeGroupParent = new Manage_PropertyList.PropertyElement();
                this.AddDefine(this.RootElement, animeGroupParent, "Size Animation");
            }
            #endregion

            #region X Axis

            if (mode != DefineMode.YAxis)
            {
                Manage_PropertyList.PropertyElement lengthParent = new Manage_PropertyList.PropertyElement();
                this.AddDefine(animeGroupParent, lengthParent, "Length Tag");

                this.xAxisTagElement = new Manage_PropertyList.PropertyElement_Tag(PPGLIB_Managed.TagGroup.WordState | PPGLIB_Managed.TagGroup.DoubleWordState | PPGLIB_Managed.TagGroup.DoubleWordConst, PPGLIB_Managed.TagIOType.Input);
                this.AddDefine(lengthParent, this.xAxisTagElement, "Tag Name", 12426);
                this.xAxisTagElement.VerifyExec = this.VerifyXAxisSizeTag;

                this.xAxisSizeScalingGroup = new Manage_PropertyList.PropertyElementGroup_Scaling()
                {
                    DispID_ScaleRoot = 0,
                    DispID_ScalePLC1 = 21984,
                    DispID_ScalePLC2 = 21985,
                    DispID_ScaleDisplay1 = 21986,
                    DispID_ScaleDisplay2 = 21987,

                    Name_ScalePLC1 = "Point1 PLC Value",
                    Name_ScalePLC2 = "Point2 PLC Value",
                    Name_ScaleDisplay1 = "Point1 Animation Length",
                    Name_ScaleDisplay2 = "Point2 Animation Length",
                };
                this.xAxisSizeScalingGroup.InitElementGroup(this._manageLIB);
                this.xAxisSizeScalingGroup.Define();
                this.AddDefineGroup(lengthParent, this.xAxisSizeScalingGroup);

                this.xAxisTagElement.OnElementValueChanged += new System.EventHandler(this.xAxisTagElement_OnElementValueChanged);
                this.xAxisTagElement.VerifyExec = this.VerifySizeAxisTag;
            }

            #endregion
        }

        /// <summary>
        /// Runs the element's own modeless verification only when the sender is an enabled tag
        /// element and the arguments are not tag-validate arguments. Everything else passes.
        /// </summary>
        protected bool VerifySizeAxisTag(Manage_PropertyList.PropertyElement sender, System.EventArgs args, bool isShowErrorDlg = true)
        {
            Manage_PropertyList.PropertyElement_Tag element = sender as Manage_PropertyList.PropertyElement_Tag;
            Manage_PropertyList.PL_TagValidateEventArgs eargs = args as Manage_PropertyList.PL_TagValidateEventArgs;
            if (element != null && element.IsEnable && eargs == null)
            {
                return element.VerifyModaless(isShowErrorDlg);
            }

            return true;
        }
        /// <summary>
        /// Forwards the new base position to RotationPair with the guard cleared, so an echo from
        /// the partner is not forwarded again. The finally block restores the guard even if the
        /// partner throws.
        /// </summary>
        private void sizeBasePositionElement_OnElementValueChanged(object sender, System.EventArgs e)
        {
            if (this._NotifyBasePosition)
            {
                this._NotifyBasePosition = false;
                try
                {
                    if (this.RotationPair != null)
                        this.RotationPair.SetBasePosition(this.sizeBasePositionElement.Value);
                }
                finally { this._NotifyBasePosition = true; }
            }
        }
        /// <summary>
        /// Line mode offers values 0 to 2; otherwise values 0 to 4 are offered. Value 0 is Center
        /// in both lists.
        /// </summary>
        protected virtual void SetBasePosition(ref PropertyElement_IntCombo target)
        {
            if(this.IsLineMode)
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
        /// Copies from another size group only where both groups have the element. For example, a
        /// source built in the XAxis layout transfers just the X tag and X scaling, because its
        /// checkboxes, base position and Y fields are null. A source of any other type is ignored,
        /// and nothing is saved here.
        /// </summary>
        public override void MoveElementsValue(Manage_PropertyList.PropertyElementGroup fromGroup)
        {
            Manage_PropertyList.PropertyElementGroup_SizeAnimation gr = fromGroup as Manage_PropertyList.PropertyElementGroup_SizeAnimation;

            if (gr != null)
            {
                if (this.sizeAnimationGroupElement != null && gr.sizeAnimationGroupElement != null)
                {
                    this.sizeAnimationGroupElement.Checked = gr.sizeAnimationGroupElement.Checked;
                }
                if (this.sizeBasePositionElement != null && gr.sizeBasePositionElement != null)
                {
                    this.sizeBasePositionElement.Value = gr.sizeBasePositionElement.Value;
                }
                if (this.xAxisSizeElement != null && gr.xAxisSizeElement != null)
                {
                    this.xAxisSizeElement.Checked = gr.xAxisSizeElement.Checked;
                }
                if (this.xAxisTagElement != null && gr.xAxisTagElement != null)
                {
                    this.xAxisTagElement.TagID = gr.xAxisTagElement.TagID;
                }
                if (this.xAxisSizeScalingGroup != null && gr.xAxisSizeScalingGroup != null)
                {
                    this.xAxisSizeScalingGroup.MoveElementsValue(gr.xAxisSizeScalingGroup);
                }

                if (this.yAxisSizeElement != null && gr.yAxisSizeElement != null)
                {
                    this.yAxisSizeElement.Checked = gr.yAxisSizeElement.Checked;
                }
                if (this.yAxisTagElement != null && gr.yAxisTagElement != null)
                {
                    this.yAxisTagElement.TagID = gr.yAxisTagElement.TagID;
                }
                if (this.yAxisSizeScalingGroup != null && gr.yAxisSizeScalingGroup != null)
                {
                    this.yAxisSizeScalingGroup.MoveElementsValue(gr.yAxisSizeScalingGroup);
                }
            }
        }

        public override void SaveElements()
        {
            this.SaveElements(DefineMode.MainGrid);
        }
        /// <summary>
        /// MainGrid saves everything present, and AssociatedAll skips the base position. XAxis
        /// saves only the X branch and YAxis only the Y branch, and neither saves the enable
        /// checkbox or base position. Example: after OK in the XAxis dialog, SaveElements(XAxis) on
        /// the main group saves its X checkbox, X tag and X scaling.
        /// </summary>
        protected void SaveElements(DefineMode mode)
        {
            if (this.sizeAnimationGroupElement != null)
            {
                if (mode == DefineMode.MainGrid || mode == DefineMode.AssociatedAll)
                    this.sizeAnimationGroupElement.SaveElementValue();
            }
            if (this.sizeBasePositionElement != null && mode == DefineMode.MainGrid)
            {
                this.sizeBasePositionElement.SaveElementValue();
            }

            if (mode != DefineMode.YAxis)
            {
                if (this.xAxisSizeElement != null)
                    this.xAxisSizeElement.SaveElementValue();
                if (this.xAxisTagElement != null)
                    this.xAxisTagElement.SaveElementValue();
                if (this.xAxisSizeScalingGroup != null)
                {
                    this.xAxisSizeScalingGroup.SaveElements();
                }
            }

            if (mode != DefineMode.XAxis)
            {
                if (this.yAxisSizeElement != null)
                    this.yAxisSizeElement.SaveElementValue();
                if (this.yAxisTagElement != null)
                    this.yAxisTagElement.SaveElementValue();
                if (this.yAxisSizeScalingGroup != null)
                {
                    this.yAxisSizeScalingGroup.SaveElements();
                }
            }
        }
        /// <summary>
        /// Validation hook for the enable checkbox. Only a change to checked runs VerifySizeAnime
        /// in the AssociatedAll layout; every other case passes.
        /// </summary>
        protected bool VerifySizeAnimationGroup(Manage_PropertyList.PropertyElement sender, System.EventArgs args, bool isShowErrorDlg = true)
        {
            if (this._manageLIB != null)
            {
                PL_CheckValidateEventArgs eargs = args as PL_CheckValidateEventArgs;
                if (this.sizeAnimationGroupElement != null && eargs != null)
                {
                    bool isChecked = eargs.Checked;

                    if (isChecked)
                    {
                        return this.VerifySizeAnime(DefineMode.AssociatedAll);
                    }

                    return true;
                }
            }
            return true;

        }
        /// <summary>
        /// On a change to checked, passes true as the X state, so VerifySizeAnime uses the pending
        /// value from the arguments instead of the checkbox's current Checked value. Any dialog
        /// uses the XAxis layout.
        /// </summary>
        protected bool VerifyXAxisSize(Manage_PropertyList.PropertyElement sender, System.EventArgs args, bool isShowErrorDlg = true)
        {
            if (this._manageLIB != null)
            {
                Manage_PropertyList.PL_CheckValidateEventArgs eargs = args as Manage_PropertyList.PL_CheckValidateEventArgs;
                if (this.xAxisSizeElement != null && eargs != null)
                {
                    bool isChecked = eargs.Checked;

                    if (isChecked)
                    {
                        return this.VerifySizeAnime(DefineMode.XAxis, xAxisCheckNull: isChecked);
                    }

                    return true;
                }
            }
            return true;
        }
        /// <summary>
        /// The Y counterpart of VerifyXAxisSize: it passes the pending checked value as the Y state
        /// and uses the YAxis layout for any dialog.
        /// </summary>
        protected bool VerifyYAxisSize(Manage_PropertyList.PropertyElement sender, System.EventArgs args, bool isShowErrorDlg = true)
        {
            if (this._manageLIB != null)
            {
                PL_CheckValidateEventArgs eargs = args as PL_CheckValidateEventArgs;
                if (this.yAxisSizeElement != null && eargs != null)
                {
                    bool isChecked = eargs.Checked;

                    if (isChecked)
                    {
                        return this.VerifySizeAnime(DefineMode.YAxis, yAxisCheckNull: isChecked);
                    }

                    return true;
                }
            }
            return true;
        }
        /// <summary>
        /// The optional flags override the X and Y enable states. When a flag is null, the
        /// checkbox's Checked value is read instead, and a missing checkbox counts as off.
        /// </summary>
        protected bool VerifySizeAnime(DefineMode mode, bool? xAxisCheckNull = null, bool? yAxisCheckNull = null)
        {
            bool isXAxisEnable = xAxisCheckNull != null ? xAxisCheckNull.Value : (this.xAxisSizeElement != null ? this.xAxisSizeElement.Checked : false);
            bool isYAxisEnable = yAxisCheckNull != null ? yAxisCheckNull.Value : (this.yAxisSizeElement != null ? this.yAxisSizeElement.Checked : false);

            bool isNeedSetXAxis = false;
            if (this.xAxisTagElement != null)
            {
                // Line mode ignores the enable state and asks only whether the X tag is unset.
                // Otherwise the axis counts when it is enabled or its checkbox is indeterminate,
                // and its tag is unset. Example: X indeterminate with an unset X tag gives true,
                // so the dialog opens.
                isNeedSetXAxis = this.IsLineMode ? xAxisTagElement.IsContainNotSetTag : ((isXAxisEnable || this.xAxisSizeElement.Indeterminate) && this.xAxisTagElement.IsContainNotSetTag);
            }
            bool isNeedSetYAxis = false;
            if (this.yAxisTagElement != null)
            {
                // In line mode the Y axis never triggers the dialog.
                isNeedSetYAxis = this.IsLineMode ? false : ((isYAxisEnable || this.yAxisSizeElement.Indeterminate) && this.yAxisTagElement.IsContainNotSetTag);
            }

            if (isNeedSetXAxis || isNeedSetYAxis)
            {
                using (Form_SetAssociatedProperties dlg = new Form_SetAssociatedProperties())
                {
                    // IsLineMode is set in the initializer before Define, so the temporary group
                    // gets the same layout family as this one.
                    Manage_PropertyList.PropertyElementGroup_SizeAnimation asSizeAnime = new PropertyElementGroup_SizeAnimation() { IsLineMode = this.IsLineMode};
                    asSizeAnime.InitElementGroup(this._manageLIB);
                    asSizeAnime.Define(mode);

                    asSizeAnime.DuplicateFrom = this;
                    // OK moves the temporary group's values here, then saves them for the same
                    // mode and returns true. Any other dialog result returns false.
                    if (dlg.ShowSetAssociatedPropertiesDialog(this._manageLIB, asSizeAnime, this.Grid) == System.Windows.Forms.DialogResult.OK)
                    {
                        this.MoveElementsValue(asSizeAnime);
                        this.SaveElements(mode);

                        return true;
                    }
                }

                return false;
            }

            return true;
        }

        /// <summary>
        /// With tag-validate arguments for the X tag and an indeterminate tag data type, the X
        /// scaling dialog is shown for the new tag. A true result saves the scaling and passes; any
        /// other result fails. All other calls pass.
        /// </summary>
        protected bool VerifyXAxisSizeTag(Manage_PropertyList.PropertyElement sender, System.EventArgs args, bool isShowErrorDlg = true)
        {
            Manage_PropertyList.PL_TagValidateEventArgs eargs = args as Manage_PropertyList.PL_TagValidateEventArgs;
            if (eargs != null && sender == this.xAxisTagElement && this.xAxisTagElement.IndeterminateTagDataType)
            {
                if (this.xAxisSizeScalingGroup.ShowAssociatedPropertiesDialog(eargs.TagID, eargs.Owner) == true)
                {
                    this.xAxisSizeScalingGroup.SaveElements();

                    return true;
                }
                return false;
            }

            return true;
        }

        /// <summary>
        /// The Y counterpart of VerifyXAxisSizeTag: it uses the Y scaling group and passes every
        /// other call.
        /// </summary>
        protected bool VerifyYAxisSizeTag(Manage_PropertyList.PropertyElement sender, System.EventArgs args, bool isShowErrorDlg = true)
        {
            Manage_PropertyList.PL_TagValidateEventArgs eargs = args as Manage_PropertyList.PL_TagValidateEventArgs;
            if (eargs != null && sender == this.yAxisTagElement && this.yAxisTagElement.IndeterminateTagDataType)
            {
                if (this.yAxisSizeScalingGroup.ShowAssociatedPropertiesDialog(eargs.TagID, eargs.Owner) == true)
                {
                    this.yAxisSizeScalingGroup.SaveElements();

                    return true;
                }
                return false;
            }

            return true;
        }

        private void yAxisTagElement_OnElementValueChanged(object sender, System.EventArgs e)
        {
            this.SetYAxisAssociatedTag();
        }

        private void xAxisTagElement_OnElementValueChanged(object sender, System.EventArgs e)
        {
            this.SetXAxisAssociatedTag();
        }

        /// <summary>
        /// After the base class finishes loading all selected objects, both scaling groups are
        /// re-linked to their axis tags.
        /// </summary>
        public override void OnLoadComplete_AllSelectedObjects()
        {
            base.OnLoadComplete_AllSelectedObjects();
            this.SetXAxisAssociatedTag();
            this.SetYAxisAssociatedTag();
        }

        public void SetSizeControlsEnable()
        {
            this.SetXAxisAssociatedTag();
            this.SetYAxisAssociatedTag();
        }
        /// <summary>
        /// The null checks let this run in line mode and in single-axis layouts, where one branch
        /// never exists.
        /// </summary>
        protected void SetXAxisAssociatedTag()
        {
            if (this.xAxisSizeScalingGroup != null && this.xAxisTagElement != null)
                this.xAxisSizeScalingGroup.AssociatedTagElement = this.xAxisTagElement;
        }

        protected void SetYAxisAssociatedTag()
        {
            if (this.yAxisSizeScalingGroup != null && this.yAxisTagElement != null)
                this.yAxisSizeScalingGroup.AssociatedTagElement = this.yAxisTagElement;
        }

        /// <summary>
        /// MainGrid and AssociatedAll build both axes. XAxis and YAxis build one axis each, with no
        /// checkbox for that axis, for the per-axis dialogs.
        /// </summary>
        public enum DefineMode
        {
            MainGrid,
            AssociatedAll,
            XAxis,
            YAxis,
        }
        #endregion
    }
}
