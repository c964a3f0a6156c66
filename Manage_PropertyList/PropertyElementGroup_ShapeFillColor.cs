using System;

using PPGLIB_Managed;

namespace Manage_PropertyList
{
    /// <summary>
    /// Fill colour of a shape. The root checkbox switches the fill on; the shape is then filled
    /// with Fill Color, or, in the Advanced mode, with the ON or OFF colour as its bit tag is on or
    /// off. In line mode (IsLineMode) the group holds only the ON/OFF colours of a line, which
    /// replace the line's own colour while the root is checked.
    /// </summary>
    public class PropertyElementGroup_ShapeFillColor : PropertyElementGroup_Advanced
    {
        // Property ids of the fill (this project's own, as for the stand-in editor).
        protected const ushort DispID_FillEnable = 5204;
        protected const ushort DispID_FillColor = 12503;
        protected const ushort DispID_FillOnColor = 12504;
        protected const ushort DispID_FillOffColor = 12511;
        protected const ushort DispID_FillTag = 12411;

        public string GroupName { get; set; }
        public string OnFillColorName { get; set; }
        public string OffFillColorName { get; set; }
        /// <summary>
        /// Set before Define: no Fill Color row, the root is the line's ON/OFF colour switch.
        /// </summary>
        public bool IsLineMode { get; set; }

        public PropertyElement_Bool groupRootElement;
        protected PropertyElement_Color fillColorElement;
        protected PropertyElement_Tag fillTagElement;
        protected PropertyElement_Color onFillColorElement;
        protected PropertyElement_Color offFillColorElement;

        public PropertyElementGroup_ShapeFillColor()
            : base()
        {
            GroupName = "Fill";
            OnFillColorName = "Fill Color when ON";
            OffFillColorName = "Fill Color when OFF";
            IsLineMode = false;
        }

        public void Define()
        {
            groupRootElement = new PropertyElement_Bool() { Text = "Enable" };
            AddDefine(RootElement, groupRootElement, GroupName, DispID_FillEnable);
            groupRootElement.VerifyExec = VerifyGroupRoot;

            if (!IsLineMode)
            {
                fillColorElement = new PropertyElement_Color();
                AddDefine(groupRootElement, fillColorElement, "Fill Color", DispID_FillColor);
            }

            // Advanced rows: the colour follows the bit tag.
            fillTagElement = new PropertyElement_Tag(TagGroup.DIGITAL | TagGroup.SYSTEM, TagIOType.Input);
            AddDefine(groupRootElement, fillTagElement, "Tag Name", DispID_FillTag);
            onFillColorElement = new PropertyElement_Color();
            AddDefine(groupRootElement, onFillColorElement, OnFillColorName, DispID_FillOnColor);
            offFillColorElement = new PropertyElement_Color();
            AddDefine(groupRootElement, offFillColorElement, OffFillColorName, DispID_FillOffColor);
        }

        /// <summary>
        /// Shows the ON/OFF rows (tag and colours) in the Advanced mode and the plain Fill Color
        /// otherwise. The caller redraws the rows.
        /// </summary>
        public void SetAdvancedVibisle(bool isAdvanced)
        {
            if (fillColorElement != null)
            {
                fillColorElement.IsElementVisible = !isAdvanced;
            }
            fillTagElement.IsElementVisible = isAdvanced;
            onFillColorElement.IsElementVisible = isAdvanced;
            offFillColorElement.IsElementVisible = isAdvanced;
        }

        protected bool IsAdvancedVisible
        {
            get { return fillTagElement != null && fillTagElement.IsElementVisible; }
        }

        /// <summary>
        /// Checking the root while the ON/OFF rows are in use and no tag is set asks for a tag from
        /// the tag database at once; without one the checkbox stays off.
        /// </summary>
        protected bool VerifyGroupRoot(PropertyElement sender, EventArgs args, bool isShowErrorDlg = true)
        {
            PL_CheckValidateEventArgs e = args as PL_CheckValidateEventArgs;
            if (e != null && e.Checked && IsAdvancedVisible && fillTagElement.IsContainNotSetTag)
            {
                return fillTagElement.SetTagFromTagDBDirect();
            }
            return true;
        }

        /// <summary>
        /// True when the root is on for this object, or any selected one, but the bit tag is not
        /// set: turning the Advanced mode on then needs the tag.
        /// </summary>
        public override bool IsNeedSet()
        {
            if (groupRootElement != null && groupRootElement.ObjDef != null)
            {
                foreach (ObjDefine obj in groupRootElement.ObjDef.GetObjDefineList())
                {
                    if (IsNeedSet(obj))
                    {
                        return true;
                    }
                }
            }
            return base.IsNeedSet();
        }

        protected override bool IsNeedSet(ObjDefine obj)
        {
            if (groupRootElement.GetValue(obj) && fillTagElement.GetValue(obj) == 0)
            {
                return true;
            }
            return base.IsNeedSet(obj);
        }

        /// <summary>
        /// The copy is for the dialog shown when the Advanced mode is turned on, so it shows the
        /// ON/OFF rows.
        /// </summary>
        public override PropertyElementGroup GetDuplicateGroup()
        {
            PropertyElementGroup_ShapeFillColor newGroup = new PropertyElementGroup_ShapeFillColor()
            {
                GroupName = GroupName,
                OnFillColorName = OnFillColorName,
                OffFillColorName = OffFillColorName,
                IsLineMode = IsLineMode
            };
            newGroup.InitElementGroup(_manageLIB);
            newGroup.Define();
            newGroup.SetAdvancedVibisle(true);
            return newGroup;
        }

        public override void MoveElementsValue(PropertyElementGroup fromGroup)
        {
            PropertyElementGroup_ShapeFillColor fromFill = fromGroup as PropertyElementGroup_ShapeFillColor;
            if (fromFill != null)
            {
                groupRootElement.Checked = fromFill.groupRootElement.Checked;
                if (fillColorElement != null && fromFill.fillColorElement != null)
                {
                    fillColorElement.ColorValue = fromFill.fillColorElement.ColorValue;
                }
                fillTagElement.TagID = fromFill.fillTagElement.TagID;
                onFillColorElement.ColorValue = fromFill.onFillColorElement.ColorValue;
                offFillColorElement.ColorValue = fromFill.offFillColorElement.ColorValue;
            }
        }

        public override void SaveElements()
        {
            groupRootElement.SaveElementValue();
            if (fillColorElement != null)
            {
                fillColorElement.SaveElementValue();
            }
            fillTagElement.SaveElementValue();
            onFillColorElement.SaveElementValue();
            offFillColorElement.SaveElementValue();
        }
    }
}
