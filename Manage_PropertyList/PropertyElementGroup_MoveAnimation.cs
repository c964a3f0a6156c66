/*
 * Builds and runs the move-animation part of a property grid. It covers an Enable switch, a choice
 * between axis and point animation, X/Y axis tags, a point tag, a moving-line editor and 0%/100%
 * ratio values. Define builds a subset of these elements for a DefineMode, and the same class
 * serves as a temporary group inside Form_SetAssociatedProperties dialogs, whose results come back
 * through MoveElementsValue followed by SaveElements. Value-changed handlers lead into
 * SetMoveControlsEnable, which shows, hides or enables child rows from the current values, while
 * the Verify callbacks check for missing tags and open a dialog or tag picker when one is needed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Drawing;

using PPGLIB_Managed;
using PPGLIB_CLI;

namespace Manage_PropertyList
{
    /// <summary>
    /// Element fields stay null when the chosen DefineMode does not build them, which is why most
    /// methods test them before use. Define must run after InitElementGroup, as GetDuplicateGroup
    /// shows.
    /// </summary>
    public class PropertyElementGroup_MoveAnimation : PropertyElementGroup_Advanced
    {
        /// <summary>
        /// Chooses what Define builds. MainGrid and AdvancedAll build the whole tree under an
        /// Enable switch, and AssociatedAll builds the type selector and its children directly
        /// under RootElement. Axis builds only the axis style and tags, and Scale builds only the
        /// point style and ratio values, without the point tag or moving-line editor, because their
        /// parent is RootElement.
        /// </summary>
        public enum DefineMode
        {
            MainGrid,
            AssociatedAll,
            Scale,
            Axis,
            AdvancedAll
        }
        
        /// <summary>取得或設定是否為多選物件設定 (內部參數)</summary>
        public bool IsMultiSelect_OnMainGrid { get; set; }

        /// <summary>
        /// Enable switch at the top of the tree, built only in MainGrid and AdvancedAll. When it is
        /// null (dialog groups), the three combo and check verify callbacks return true without
        /// checking.
        /// </summary>
        protected PropertyElement_Bool moveAnimationGroupElement;

        /// <summary>
        /// Value false means axis animation and true means point animation, as IsNeedSet and
        /// SetMoveControlsEnable read it. Indeterminate marks a selection whose objects differ.
        /// </summary>
        protected PropertyElement_BoolCombo moveAnimeTypeElement;

        /// <summary>
        /// Item values 0 = X only, 1 = Y only, 2 = both; the value decides which axis tags must be
        /// set.
        /// </summary>
        protected PropertyElement_IntCombo axisAnimeStyleElement;
        protected PropertyElement_Tag xAxisTagElement;
        protected PropertyElement_Tag yAxisTagElement;

        /// <summary>
        /// Container row that holds the point-animation children, so SetMoveControlsEnable can show
        /// or enable them as one block.
        /// </summary>
        protected PropertyElement pointAnimeGroupElement;

        protected PropertyElement_BoolCombo pointAnimeTypeElement;
        protected PropertyElement_Tag pointTagElement;
        /// <summary>
        /// Built only when Define_Point gets a parent other than RootElement; it receives
        /// pointAnimeTypeElement so it can read the point style.
        /// </summary>
        protected PropertyElement_MovingLineSetup movingLineSetupElement;
        /// <summary>
        /// Ratio values whose allowed range follows the point tag's data type through
        /// SetScaleRange.
        /// </summary>
        protected PropertyElement_Numeric scaleMinElement;
        protected PropertyElement_Numeric scaleMaxElement;

        public PropertyElementGroup_MoveAnimation()
        {
            IsMultiSelect_OnMainGrid = false;
        }

        /// <summary>
        /// Returns a newly built AdvancedAll group on the same library; no values are copied, that
        /// is done separately through MoveElementsValue.
        /// </summary>
        public override PropertyElementGroup GetDuplicateGroup()
        {
            PropertyElementGroup_MoveAnimation newGroup = new PropertyElementGroup_MoveAnimation();
            newGroup.InitElementGroup(_manageLIB);
            newGroup.Define(DefineMode.AdvancedAll);
            return newGroup;
        }

        /// <summary>
        /// True when an object has move animation enabled but lacks a tag that its settings
        /// require. The primary object is checked first, then each extra object of a
        /// multi-selection, and finally the base group's own check.
        /// </summary>
        public override bool IsNeedSet()
        {
            if (moveAnimationGroupElement != null)
            {
                if (IsNeedSet(moveAnimationGroupElement.ObjDef))
                    return true;
                if (moveAnimeTypeElement.ObjDef.IsMultiObjectSelected)
                {
                    foreach (ObjDefine selectObj in moveAnimationGroupElement.ObjDef.MultiSelectObjects)
                    {
                        if (IsNeedSet(selectObj))
                            return true;
                    }
                }
            }

            return base.IsNeedSet();
        }

        /// <summary>
        /// A tag ID of 0 counts as not set. Example: animation on, type axis, style 1 (Y only), X
        /// tag 0, Y tag 5: isX stays false because style 1 ignores X, and isY is false because Y is
        /// set, so the result falls to the base check.
        /// </summary>
        protected override bool IsNeedSet(ObjDefine obj)
        {
            if (moveAnimationGroupElement != null && this.moveAnimationGroupElement.GetValue(obj))
            {
                bool isPoint = moveAnimeTypeElement.GetValue(obj);
                if (isPoint == false)
                {
                    int axisAnimeStyle = axisAnimeStyleElement.GetValue(obj);
                    bool isX = false;
                    bool isY = false;
                    if (xAxisTagElement.GetValue(obj) == 0)
                    {
                        if (axisAnimeStyle == 0 ||
                            axisAnimeStyle == 2)
                            isX = true;
                    }
                    if (yAxisTagElement.GetValue(obj) == 0)
                    {
                        if (axisAnimeStyle == 1 ||
                            axisAnimeStyle == 2)
                            isY = true;
                    }

                    if (isX || isY)
                        return true;
                }
                else
                {
                    bool isTagNotExist = pointTagElement.GetValue(obj) == 0;
                    if (isTagNotExist)
                        return true;
                }
            }

            return base.IsNeedSet(obj);
        }

        /// <summary>
        /// Recorded by Define and read by SetMoveControlsEnable to pick which branch to refresh and
        /// which row to redraw.
        /// </summary>
        public DefineMode CurrentMode { get; set; }
        /// <summary>
        /// Call once after InitElementGroup. Value-changed handlers and VerifyExec callbacks are
        /// attached only to the elements built for the chosen mode.
        /// </summary>
        public void Define(DefineMode mode = DefineMode.MainGrid)
        {
            CurrentMode = mode;

            if (mode == DefineMode.MainGrid
                || mode == DefineMode.AdvancedAll)
            {
                //移動動畫
                this.moveAnimationGroupElement = new PropertyElement_Bool();
                this.moveAnimationGroupElement.Text = "Enable";
                this.AddDefine(RootElement, this.moveAnimationGroupElement, "Move Animation", 5547, 0);

                // In this mode the type, axis and point rows are nested beneath the Enable switch
                // rather than under RootElement.
                Define_Children(moveAnimationGroupElement);

                // The handler refreshes row states after each toggle; VerifyMoveAnimationGroup
                // runs when the switch is about to change.
                moveAnimationGroupElement.OnElementValueChanged += moveAnimationGroupElement_OnElementValueChanged;
                this.moveAnimationGroupElement.VerifyExec = VerifyMoveAnimationGroup;
            }
            else if (mode == DefineMode.AssociatedAll)
            {
                Define_Children(this.RootElement);
            }
            else if (mode == DefineMode.Axis)
                Define_Axis(this.RootElement);
            else if (mode == DefineMode.Scale)
                Define_Point(this.RootElement);
        }

        /// <summary>
        /// The axis rows and the point container both hang under the type selector;
        /// SetMoveControlsEnable later enables only the branch that matches its value.
        /// </summary>
        protected void Define_Children(PropertyElement parentElement)
        {
            //移動動畫模式
            this.moveAnimeTypeElement = new PropertyElement_BoolCombo();
            this.moveAnimeTypeElement.BoolFormat = PropertyElement_BoolToggle.BoolFormatEnum.MoveAnime;
            this.moveAnimeTypeElement.IsOffStringFirst = true;
            this.moveAnimeTypeElement.IsRefreshTree_OnSave = false;
            this.AddDefine(parentElement, this.moveAnimeTypeElement, "Animation Type", 5548, 0);

            Define_Axis(moveAnimeTypeElement);

            this.pointAnimeGroupElement = new PropertyElement();
            this.AddDefine(this.moveAnimeTypeElement, this.pointAnimeGroupElement, "Point Animation", 0, 0);

            Define_Point(pointAnimeGroupElement);

            this.moveAnimeTypeElement.OnElementValueChanged += moveAnimeTypeElement_OnElementValueChanged;
            this.moveAnimeTypeElement.VerifyExec = VerifyMoveAnimeType;
        }

        /// <summary>
        /// Both tags are read-only analog tags nested under the style combo. One VerifyAxisTag
        /// serves both because it works from the sender.
        /// </summary>
        protected void Define_Axis(PropertyElement parentElement)
        {
            this.axisAnimeStyleElement = new PropertyElement_IntCombo();
            this.axisAnimeStyleElement.AddItemDefine(0, "X-Axis Only", null);
            this.axisAnimeStyleElement.AddItemDefine(1, "Y-Axis Only", null);
            this.axisAnimeStyleElement.AddItemDefine(2, "X And Y-Axis", null);
            this.AddDefine(parentElement, this.axisAnimeStyleElement, "Axis Animation Style", 9645, 0);

            this.xAxisTagElement = new PropertyElement_Tag(TagGroup.TAG_GROUP_ANALOG, TagIOType.READ_ONLY);
            this.AddDefine(this.axisAnimeStyleElement, this.xAxisTagElement, "X-Axis Tag", 12423, 0);

            this.yAxisTagElement = new PropertyElement_Tag(TagGroup.TAG_GROUP_ANALOG, TagIOType.READ_ONLY);
            this.AddDefine(this.axisAnimeStyleElement, this.yAxisTagElement, "Y-Axis Tag", 12424, 0);

            this.xAxisTagElement.VerifyExec = VerifyAxisTag;
            this.yAxisTagElement.VerifyExec = VerifyAxisTag;

            this.axisAnimeStyleElement.OnElementValueChanged += axisAnimeStyleElement_OnElementValueChanged;
            this.axisAnimeStyleElement.VerifyExec = VerifyAxisAnimeStyle;
        }

        /// <summary>
        /// Called with RootElement (Scale mode), this skips the point tag and moving-line editor,
        /// leaving both fields null. The null checks further down in this method and in other
        /// methods rely on that.
        /// </summary>
        protected void Define_Point(PropertyElement parentElement)
        {
            //沿曲線動畫語法
            if (parentElement != this.RootElement)
            {
                this.pointTagElement = new PropertyElement_Tag(TagGroup.TAG_GROUP_ANALOG, TagIOType.READ_ONLY);
                this.AddDefine(parentElement, this.pointTagElement, "Point Tag Name", 12425, 0);

                this.movingLineSetupElement = new PropertyElement_MovingLineSetup();
                this.movingLineSetupElement.Text = "Edit";
                this.AddDefine(parentElement, this.movingLineSetupElement, "Moving Line Setup", 0, 0, false);
            }

            this.pointAnimeTypeElement = new PropertyElement_BoolCombo();
            this.pointAnimeTypeElement.BoolFormat = PropertyElement_BoolToggle.BoolFormatEnum.PointAnime;
            this.AddDefine(parentElement, this.pointAnimeTypeElement, "Point Animation Style", 5550, 0);

            this.scaleMinElement = new PropertyElement_Numeric();
            this.AddDefine(this.pointAnimeTypeElement, this.scaleMinElement, "Ratio 0% Value", 21935, 0);

            //比例最大值
            this.scaleMaxElement = new PropertyElement_Numeric();
            this.AddDefine(this.pointAnimeTypeElement, this.scaleMaxElement, "Ratio 100% Value", 21936, 0);

            this.pointAnimeTypeElement.OnElementValueChanged += pointAnimeTypeElement_OnElementValueChanged;
            // pointTagElement exists only when built above, so its handler and verifier are
            // attached conditionally.
            if (pointTagElement != null)
            {
                this.pointTagElement.OnElementValueChanged += pointTagElement_OnElementValueChanged;
                this.pointTagElement.VerifyExec = VerifyPointTag;
            }

            if (movingLineSetupElement != null)
            {
                movingLineSetupElement.PointAnimeTypeElement = this.pointAnimeTypeElement;
            }
        }

        /// <summary>
        /// The base load runs first so the elements hold the loaded values before row states are
        /// recomputed and ratio values are clamped to the point tag's data-type range.
        /// </summary>
        public override void OnLoadComplete_AllSelectedObjects()
        {
            base.OnLoadComplete_AllSelectedObjects();

            SetMoveControlsEnable();
            if(pointTagElement != null)
                SetScaleRange(pointTagElement.SelectedTagDataType);
        }

        /// <summary>
        /// A new point tag can have another data type, so the ratio limits are clamped again before
        /// visibility is refreshed.
        /// </summary>
        void pointTagElement_OnElementValueChanged(object sender, EventArgs e)
        {
            SetScaleRange(pointTagElement.SelectedTagDataType);
            SetMoveControlsEnable();
        }

        /// <summary>
        /// Passes without checking for missing or disabled rows and for tag-validation events
        /// (PL_TagValidateEventArgs); other events run the element's own modeless verification.
        /// </summary>
        protected bool VerifyAxisTag(PropertyElement sender, EventArgs args, bool isShowErrorDlg = true)
        {
            PropertyElement_Tag tagElement = sender as PropertyElement_Tag;
            PL_TagValidateEventArgs tagE = args as PL_TagValidateEventArgs;
            if (tagElement == null || !tagElement.IsEnable || tagE != null)
                return true;
            return tagElement.VerifyModaless(isShowErrorDlg);
        }

        /// <summary>
        /// On a tag-validation event while the point tag's data type is indeterminate, opens a
        /// dialog holding a Scale-mode group and copies and saves its values on OK. Without
        /// tag-validation args it runs modeless verification; all other paths, a cancelled dialog
        /// included, return true.
        /// </summary>
        protected bool VerifyPointTag(PropertyElement sender, EventArgs args, bool isShowErrorDlg = true)
        {
            PL_TagValidateEventArgs tagE = args as PL_TagValidateEventArgs;
            if (sender == this.pointTagElement && tagE != null && pointTagElement.IndeterminateTagDataType)
            {
                using (Form_SetAssociatedProperties form = new Form_SetAssociatedProperties())
                {
                    PropertyElementGroup_MoveAnimation pointAnimeGroup = new PropertyElementGroup_MoveAnimation();
                    pointAnimeGroup.InitElementGroup(_manageLIB);
                    pointAnimeGroup.Define(DefineMode.Scale);
                    // The range type comes from the tag being validated (tagE.TagID), because
                    // pointTagElement's own type is indeterminate at this point.
                    pointAnimeGroup.scaleMinElement.RangeDataType = (TagDataType)_manageLIB.GetTagDataTypeFromID(tagE.TagID);
                    pointAnimeGroup.scaleMaxElement.RangeDataType = (TagDataType)_manageLIB.GetTagDataTypeFromID(tagE.TagID);
                    pointAnimeGroup.DuplicateFrom = this;
                    DialogResult result = form.ShowSetAssociatedPropertiesDialog(_manageLIB, pointAnimeGroup, tagE.Owner);
                    if (result == DialogResult.OK)
                    {
                        // The Scale-mode group only has the point style and ratio values, so
                        // MoveElementsValue copies just those.
                        this.MoveElementsValue(pointAnimeGroup);
                        SaveElements();
                        return true;
                    }
                }
            }
            else if (tagE == null)
            {
                return this.pointTagElement.VerifyModaless(isShowErrorDlg);
            }

            return true;
        }

        /// <summary>
        /// Applies the same data-type range to both ratio values.
        /// </summary>
        protected void SetScaleRange(TagDataType dataType)
        {
            SetScaleRange(scaleMinElement, dataType);
            SetScaleRange(scaleMaxElement, dataType);
        }

        /// <summary>
        /// Sets the range and clamps the current value into it; the element is saved and flagged as
        /// changed only when clamping happened. Example: with a range of 0 to 100, a value of 150
        /// becomes 100 and is saved, while 50 is left untouched.
        /// </summary>
        protected void SetScaleRange(PropertyElement_Numeric target, TagDataType dataType)
        {
            target.RangeDataType = dataType;
            decimal min = (decimal)_manageLIB.TagMinValue(dataType);
            decimal max = (decimal)_manageLIB.TagMaxValue(dataType);
            if (target.Value < min)
            {
                target.Value = min;
                target.SaveElementValue();
                target.SetIsChangeValueOn();
            }
            if (target.Value > max)
            {
                target.Value = max;
                target.SaveElementValue();
                target.SetIsChangeValueOn();
            }
        }

        /// <summary>
        /// Copies values element by element from another move-animation group, skipping any element
        /// missing on either side, so groups of different DefineModes exchange only what they
        /// share. A group of another type is ignored. Row states are refreshed afterwards.
        /// </summary>
        public override void MoveElementsValue(PropertyElementGroup fromGroup)
        {
            PropertyElementGroup_MoveAnimation castGroup = fromGroup as PropertyElementGroup_MoveAnimation;
            if (castGroup != null)
            {
                if (moveAnimationGroupElement != null && castGroup.moveAnimationGroupElement != null)
                    this.moveAnimationGroupElement.Checked = castGroup.moveAnimationGroupElement.Checked;
                if (moveAnimeTypeElement != null && castGroup.moveAnimeTypeElement != null)
                    this.moveAnimeTypeElement.Checked = castGroup.moveAnimeTypeElement.Checked;
                if (axisAnimeStyleElement != null && castGroup.axisAnimeStyleElement != null)
                {
                    // The axis tags are copied together with the style because Define_Axis always
                    // builds all three together.
                    this.axisAnimeStyleElement.Value = castGroup.axisAnimeStyleElement.Value;
                    this.xAxisTagElement.TagID = castGroup.xAxisTagElement.TagID;
                    this.yAxisTagElement.TagID = castGroup.yAxisTagElement.TagID;
                }
                if (pointAnimeTypeElement != null && castGroup.pointAnimeTypeElement != null)
                    this.pointAnimeTypeElement.Checked = castGroup.pointAnimeTypeElement.Checked;
                if(pointTagElement != null && castGroup.pointTagElement != null)
                    this.pointTagElement.TagID = castGroup.pointTagElement.TagID;
                if(scaleMinElement != null && castGroup.scaleMinElement != null)
                    this.scaleMinElement.Value = castGroup.scaleMinElement.Value;
                if(scaleMaxElement != null && castGroup.scaleMaxElement != null)
                    this.scaleMaxElement.Value = castGroup.scaleMaxElement.Value;
                if (movingLineSetupElement != null && castGroup.movingLineSetupElement != null)
                {
                    this.movingLineSetupElement.Value = castGroup.movingLineSetupElement.Value;
                    // Position and size are copied only when this editor has no bound object of
                    // its own and the source editor has one.
                    if(movingLineSetupElement.ObjDef == null && castGroup.movingLineSetupElement.ObjDef != null)
                    {
                        movingLineSetupElement.ObjectLeft = castGroup.movingLineSetupElement.ObjectLeft;
                        movingLineSetupElement.ObjectTop = castGroup.movingLineSetupElement.ObjectTop;
                        movingLineSetupElement.ObjectWidth = castGroup.movingLineSetupElement.ObjectWidth;
                        movingLineSetupElement.ObjectHeight = castGroup.movingLineSetupElement.ObjectHeight;
                    }
                }

                SetMoveControlsEnable();
            }
        }

        /// <summary>
        /// Runs while the type combo changes; the pending value is passed as isPoint, so the check
        /// uses the new type rather than the stored one. Only groups with the Enable switch do the
        /// check.
        /// </summary>
        protected bool VerifyMoveAnimeType(PropertyElement sender, EventArgs args, bool isShowErrorDlg = true)
        {
            if (_manageLIB != null)
            {
                PL_ComboValidateEventArgs com = args as PL_ComboValidateEventArgs;
                if (moveAnimationGroupElement != null && com != null)
                {
                    return VerifyMoveAnime(isPointNullable: (bool)com.Value);
                }
            }

            return true;
        }
        /// <summary>
        /// Like VerifyMoveAnimeType, but for the style combo. isPoint is forced to false because
        /// the style only matters for axis animation, and the pending style replaces the stored
        /// one.
        /// </summary>
        protected bool VerifyAxisAnimeStyle(PropertyElement sender, EventArgs args, bool isShowErrorDlg = true)
        {
            if (_manageLIB != null)
            {
                PL_ComboValidateEventArgs com = args as PL_ComboValidateEventArgs;
                if (moveAnimationGroupElement != null && com != null)
                {
                    return VerifyMoveAnime(isPointNullable: false, axisAnimeStyle: (int)com.Value);
                }
            }

            return true;
        }

        /// <summary>
        /// Only switching the animation on triggers a full check; switching it off always passes.
        /// </summary>
        protected bool VerifyMoveAnimationGroup(PropertyElement sender, EventArgs args, bool isShowErrorDlg = true)
        {
            if (_manageLIB != null)
            {
                PL_CheckValidateEventArgs check = args as PL_CheckValidateEventArgs;
                if (moveAnimationGroupElement != null && check != null)
                {
                    bool isCheck = check.Checked;
                    if (isCheck)
                        return this.VerifyMoveAnime();
                    else
                        return true;
                }
            }

            return true;
        }

        /// <summary>
        /// Writes each element's value back. The axis style and tags are saved inside the
        /// moveAnimeTypeElement block.
        /// </summary>
        public override void SaveElements()
        {
            if (this.moveAnimationGroupElement != null)
                this.moveAnimationGroupElement.SaveElementValue();

            if (this.moveAnimeTypeElement != null)
            {
                this.moveAnimeTypeElement.SaveElementValue();

                this.axisAnimeStyleElement.SaveElementValue();
                this.xAxisTagElement.SaveElementValue();
                this.yAxisTagElement.SaveElementValue();
            }


            this.pointAnimeTypeElement.SaveElementValue();
            if(this.pointTagElement != null)
                this.pointTagElement.SaveElementValue();
            this.scaleMinElement.SaveElementValue();
            this.scaleMaxElement.SaveElementValue();

            if (movingLineSetupElement != null)
            {
                this.movingLineSetupElement.SaveElementValue();
            }
        }

        /// <summary>
        /// Parameters override stored values: isPointNullable gives the pending type, and
        /// axisAnimeStyle &gt;= 0 the pending style. A dialog opens when the type is indeterminate,
        /// when both axis tags are missing, or when a full check (isPointNullable null) finds any
        /// missing tag; that path returns true only on OK. Otherwise one missing tag opens the tag
        /// picker directly, returning false if it fails.
        /// </summary>
        protected bool VerifyMoveAnime(bool? isPointNullable = null, int axisAnimeStyle = -1)
        {
            bool isPoint = this.moveAnimeTypeElement.Checked;
            if (isPointNullable != null)
                isPoint = isPointNullable.Value;

            if (axisAnimeStyle < 0)
                axisAnimeStyle = this.axisAnimeStyleElement.Value;

            bool typeIsIndeterminate = this.moveAnimeTypeElement.Indeterminate;
            // The point tag counts as missing only when the type is known and is point.
            bool isNotSetTag_Point = !typeIsIndeterminate && isPoint != false && this.pointTagElement.IsContainNotSetTag;

            bool isNotSetTag_X = false;
            bool isNotSetTag_Y = false;
            // Example: style 2 with the X tag missing and the Y tag set gives isNotSetTag_X true
            // and isNotSetTag_Y false.
            if (!typeIsIndeterminate && isPoint == false)
            {
                if (this.xAxisTagElement.IsContainNotSetTag)
                {
                    if (axisAnimeStyle == 0 
                        || axisAnimeStyle == 2)
                        isNotSetTag_X = true;
                }
                if (this.yAxisTagElement.IsContainNotSetTag)
                {
                    if (axisAnimeStyle == 1 
                        || axisAnimeStyle == 2)
                        isNotSetTag_Y = true;
                }
            }

            // Example: from the type combo (isPointNullable set) with axis type, style 2 and only
            // X missing, no condition holds, so the else path opens the picker for X alone. The
            // same state from VerifyMoveAnimationGroup (isPointNullable null) takes the dialog
            // path instead.
            if((typeIsIndeterminate                                                    //動畫類型不明確
                || (isNotSetTag_X && isNotSetTag_Y)                                    //X、Y軸標籤皆為缺少
                || (isPointNullable == null && (isNotSetTag_X || isNotSetTag_Y || isNotSetTag_Point))))    //動畫標籤為缺少
            {
                using(Form_SetAssociatedProperties dlg = new Form_SetAssociatedProperties())
                {
                    PropertyElementGroup_MoveAnimation dlgGroup = new PropertyElementGroup_MoveAnimation();
                    dlgGroup.InitElementGroup(_manageLIB);
                    // When both axis tags are missing, the dialog shows only the axis rows;
                    // otherwise it gets the type selector with all children.
                    DefineMode defMode = (isNotSetTag_X && isNotSetTag_Y)? DefineMode.Axis : DefineMode.AssociatedAll;
                    dlgGroup.Define(defMode);

                    // Lets the dialog group hide its moving-line editor when the main grid edits
                    // several objects.
                    dlgGroup.IsMultiSelect_OnMainGrid = movingLineSetupElement.ObjDef.IsMultiObjectSelected;

                    dlgGroup.DuplicateFrom = this;
                    var result = dlg.ShowSetAssociatedPropertiesDialog(_manageLIB, dlgGroup, this.Grid);

                    if (result == DialogResult.OK)
                    {
                        // The dialog values are copied into this group's elements and written at
                        // once.
                        this.MoveElementsValue(dlgGroup);

                        //儲存
                        SaveElements();
                        return true;
                    }
                }

                return false;
            }
            else
            {
                if (isNotSetTag_X || isNotSetTag_Y || isNotSetTag_Point)
                {
                    PropertyElement_Tag tagE = null;
                    // Order X, then Y, then point, so one call opens at most one picker.
                    if(isNotSetTag_X)
                        tagE = this.xAxisTagElement;
                    else if(isNotSetTag_Y)
                        tagE = this.yAxisTagElement;
                    else 
                        tagE = this.pointTagElement;
                    if(tagE.SetTagFromTagDBDirect() == false)
                        return false;
                }
            }

            return true;
        }

        void pointAnimeTypeElement_OnElementValueChanged(object sender, EventArgs e)
        {
            SetPointAnimationEnable();
        }

        void moveAnimeTypeElement_OnElementValueChanged(object sender, EventArgs e)
        {
            SetMoveControlsEnable();
        }

        void axisAnimeStyleElement_OnElementValueChanged(object sender, EventArgs e)
        {
            SetAxisAnimationEnable();
        }

        /// <summary>
        /// Scale and Axis groups refresh only their own branch. Other modes hide both branches
        /// while the type is indeterminate. Otherwise they show both branches, enable only the one
        /// that matches the type, and refresh its children. At the end one row chosen by mode is
        /// forced to redraw.
        /// </summary>
        public void SetMoveControlsEnable()
        {
            if (CurrentMode == DefineMode.Scale)
                SetPointAnimationEnable();
            else if (CurrentMode == DefineMode.Axis)
                SetAxisAnimationEnable();
            else
            {
                if (this.moveAnimeTypeElement.Indeterminate)
                {
                    this.axisAnimeStyleElement.SetElementVisible(false, true, false);
                    this.pointAnimeGroupElement.SetElementVisible(false, true, false);
                }
                else
                {
                    this.axisAnimeStyleElement.SetElementVisible(true, true, false);
                    this.pointAnimeGroupElement.SetElementVisible(true, true, false);

                    var isPointAnime = this.moveAnimeTypeElement.Checked;
                    if (isPointAnime == false)
                    {
                        axisAnimeStyleElement.SetEnableElement(true, true, false);
                        pointAnimeGroupElement.SetEnableElement(false, true, false);

                        SetAxisAnimationEnable();
                    }
                    else
                    {
                        axisAnimeStyleElement.SetEnableElement(false, true, false);
                        pointAnimeGroupElement.SetEnableElement(true, true, false);

                        SetPointAnimationEnable();
                    }
                }
            }

			// Dialog groups opened for a multi-selection hide the moving-line editor.
			if(CurrentMode != DefineMode.MainGrid && movingLineSetupElement != null && IsMultiSelect_OnMainGrid)
			{
				movingLineSetupElement.IsElementVisible = false;
			}

            //強制更新
            PropertyElement updateE = null;
            // Axis mode has no case, so no forced row update runs for it.
            switch (CurrentMode)
            {
                case DefineMode.MainGrid:
                case DefineMode.AdvancedAll:
                    updateE = moveAnimationGroupElement; break;
                case DefineMode.AssociatedAll:
                    updateE = moveAnimeTypeElement; break;
                case DefineMode.Scale:
                    updateE = this.pointAnimeTypeElement; break;
            }
            if (updateE != null)
                updateE.UpdateRow(true);
        }

        /// <summary>
        /// Acts only while the style row is enabled and visible, so a disabled axis branch keeps
        /// its tag rows unchanged. An indeterminate style hides both tags; otherwise style 0
        /// disables Y, 1 disables X, and any other value leaves both enabled.
        /// </summary>
        protected void SetAxisAnimationEnable()
        {
            if (axisAnimeStyleElement.IsEnable
                && axisAnimeStyleElement.IsElementVisible)
            {
                if (axisAnimeStyleElement.Indeterminate)
                {
                    xAxisTagElement.IsElementVisible = false;
                    yAxisTagElement.IsElementVisible = false;
                }
                else
                {
                    xAxisTagElement.IsElementVisible = true;
                    yAxisTagElement.IsElementVisible = true;

                    bool isXEnable = true;
                    bool isYEnable = true;
                    switch (this.axisAnimeStyleElement.Value)
                    {
                        case 0: // x axis only
                            isYEnable = false;
                            break;
                        case 1:
                            isXEnable = false;
                            break;
                    }
                    xAxisTagElement.IsEnable_Element = isXEnable;
                    yAxisTagElement.IsEnable_Element = isYEnable;

                    xAxisTagElement.UpdateRow(false);
                    yAxisTagElement.UpdateRow(false);
                }
            }
        }

        /// <summary>
        /// The ratio rows are shown unless the point tag's data type is indeterminate, and Scale
        /// groups, which have no point tag, always show them. They are enabled only while the point
        /// style is checked.
        /// </summary>
        protected void SetPointAnimationEnable()
        {
            if (pointAnimeTypeElement.IsEnable
                && pointAnimeTypeElement.IsElementVisible)
            {
                scaleMinElement.IsElementVisible = pointTagElement == null || pointTagElement.IndeterminateTagDataType == false;
                scaleMaxElement.IsElementVisible = pointTagElement == null || pointTagElement.IndeterminateTagDataType == false;

                var isChecked = this.pointAnimeTypeElement.Checked;
                scaleMinElement.IsEnable_Element = isChecked;
                scaleMaxElement.IsEnable_Element = isChecked;

                scaleMinElement.UpdateRow(false);
                scaleMaxElement.UpdateRow(false);
            }
        }

        void moveAnimationGroupElement_OnElementValueChanged(object sender, EventArgs e)
        {
            SetMoveControlsEnable();
        }

        /// <summary>
        /// Opens the moving-line editor over a screen bitmap with the current path; the first point
        /// is fixed when the point style is checked. The path is written back and flagged as
        /// changed only on OK with at least one point.
        /// </summary>
        void movingLineSetupElement_OnButtonClicked(object sender, EventArgs e)
        {
            if (_manageLIB != null)
            {
                List<Point> movingPoint = LoadMovingPoint();

                using (Bitmap shot = ((CLILibrary)_manageLIB).EZH_GetScreenBitmap())
                {
                    if (movingPoint != null && shot != null)
                    {
                        using (MovingLine.MovingLineSetupDlg dlg = new MovingLine.MovingLineSetupDlg())
                        {
                            dlg.ShowMovingLineSetup(ref movingPoint, shot, isFirstPointFixed: pointAnimeTypeElement.Checked);
                            if (dlg.DialogResult == System.Windows.Forms.DialogResult.OK && movingPoint.Count >= 1)
                            {
                                SaveMovingPoint(ref movingPoint);

                                movingLineSetupElement.SetIsChangeValueOn();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Parses the stored path as tab-separated "x:y" pairs, skipping entries without a colon,
        /// then puts the object's centre in the first position. Example: "10:20\t30:40" with left
        /// 100, top 50, width 40, height 20 gives [(120,60),(30,40)]; an empty string yields only
        /// the centre.
        /// </summary>
        private List<Point> LoadMovingPoint()
        {
            List<Point> movingPoint = new List<Point>();

            //Original Point
            string strPoint = movingLineSetupElement.ObjDef.GetProperty_String(26033);
            if (strPoint.Length > 0)
            {
                var strArray = strPoint.Split('\t');
                if (strArray.Count() > 0)
                {
                    for (int i = 0; i < strArray.Count(); i++)
                    {
                        var strSubArray = strArray[i].Split(':');
                        if (strSubArray.Count() >= 2)
                        {
                            // Fields after the second one in an entry are ignored.
                            movingPoint.Add(new Point(Convert.ToInt32(strSubArray[0]), Convert.ToInt32(strSubArray[1])));
                        }
                    }
                }
            }

            //Element point
            int left = 0; int top = 0; int width = 0; int height = 0;
            ((CLILibrary)_manageLIB).EZH_GetObjectRect(ref left, ref top, ref width, ref height);
            // Integer division: a width of 41 gives a centre offset of 20.
            var elementPoint = new Point(left + width / 2, top + height / 2);
            if (movingPoint.Count == 0)
            {
                movingPoint.Add(elementPoint);
            }
            else
            {
                movingPoint[0] = elementPoint;
            }

            return movingPoint;
        }

        /// <summary>
        /// Writes the format LoadMovingPoint reads: "x:y" pairs joined by tabs with no trailing
        /// tab, so [(120,60),(30,40)] becomes "120:60\t30:40". A null list writes nothing.
        /// </summary>
        private void SaveMovingPoint(ref List<Point> movingPoint)
        {
            if (movingPoint != null)
            {
                //Original Points
                StringBuilder sb = new StringBuilder();
                int count = movingPoint.Count();
                for (int i = 0; i < count; i++)
                {
                    sb.Append(movingPoint[i].X.ToString() + ":" + movingPoint[i].Y.ToString());
                    if (i < count - 1)
                    {
                        sb.Append("\t");
                    }
                }
                
                movingLineSetupElement.ObjDef.SetProperty_String(26033, sb.ToString());
            }
        }
    }
}
