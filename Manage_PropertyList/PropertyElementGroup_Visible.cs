using System;

using PPGLIB_Managed;

namespace Manage_PropertyList
{
    /// <summary>
    /// A tag condition: the object is shown (focused, triggered...) while the tag's value compared
    /// with Value by Condition holds, optionally on the edge chosen by Trigger Edge. The rows hang
    /// under an enable checkbox, or under a plain header when the condition is always used.
    /// </summary>
    public class PropertyElementGroup_Visible : PropertyElementGroup_Advanced
    {
        public ushort DispID_Group { get; set; }
        public ushort DispID_Tag { get; set; }
        public ushort DispID_Value { get; set; }
        public ushort DispID_Condition { get; set; }
        /// <summary>
        /// Zero: no Trigger Edge row.
        /// </summary>
        public ushort DispID_TriggerEdge { get; set; }
        public string GroupName { get; set; }
        /// <summary>
        /// True (default) with a non-zero DispID_Group: the root is an enable checkbox. Otherwise
        /// it is a plain header.
        /// </summary>
        public bool IsGroupBool { get; set; }

        protected PropertyElement groupRootElement;
        protected PropertyElement_Tag tagElement;
        protected PropertyElement_Numeric valueElement;
        protected PropertyElement_IntCombo conditionElement;
        protected PropertyElement_IntCombo triggerEdgeElement;

        public PropertyElementGroup_Visible()
            : base()
        {
            GroupName = "Visibility";
            IsGroupBool = true;
        }

        public void Define()
        {
            if (IsGroupBool && DispID_Group != 0)
            {
                PropertyElement_Bool rootBool = new PropertyElement_Bool() { Text = "Enable" };
                AddDefine(RootElement, rootBool, GroupName, DispID_Group);
                rootBool.VerifyExec = VerifyGroupRoot;
                groupRootElement = rootBool;
            }
            else
            {
                groupRootElement = new PropertyElement();
                AddDefine(RootElement, groupRootElement, GroupName);
            }

            tagElement = new PropertyElement_Tag(TagGroup.DIGITAL | TagGroup.ANALOG | TagGroup.SYSTEM, TagIOType.Input);
            AddDefine(groupRootElement, tagElement, "Tag Name", DispID_Tag);

            valueElement = new PropertyElement_Numeric();
            AddDefine(groupRootElement, valueElement, "Value", DispID_Value);

            // The tag's value is compared with Value: for example "> (Greater)" holds while the
            // tag is greater than Value.
            conditionElement = new PropertyElement_IntCombo();
            conditionElement.AddItemDefine(0, "= (Equal)");
            conditionElement.AddItemDefine(1, "<> (Not Equal)");
            conditionElement.AddItemDefine(2, "> (Greater)");
            conditionElement.AddItemDefine(3, ">= (Greater or Equal)");
            conditionElement.AddItemDefine(4, "< (Less)");
            conditionElement.AddItemDefine(5, "<= (Less or Equal)");
            AddDefine(groupRootElement, conditionElement, "Condition", DispID_Condition);

            // Rising: when the condition starts to hold; falling: when it stops holding.
            if (DispID_TriggerEdge != 0)
            {
                triggerEdgeElement = new PropertyElement_IntCombo();
                triggerEdgeElement.AddItemDefine(0, "Rising Edge");
                triggerEdgeElement.AddItemDefine(1, "Falling Edge");
                AddDefine(groupRootElement, triggerEdgeElement, "Trigger Edge", DispID_TriggerEdge);
            }

            tagElement.OnLoadComplete += new EventHandler(tagElement_OnValueChanged);
            tagElement.OnElementValueChanged += new EventHandler(tagElement_OnValueChanged);
        }

        void tagElement_OnValueChanged(object sender, EventArgs e)
        {
            SetValueFormat();
        }

        /// <summary>
        /// Value takes the tag's value range (0 or 1 for a bit tag) and is a float for a float tag.
        /// With a mixed selection of tag data types the integer format is kept.
        /// </summary>
        protected void SetValueFormat()
        {
            if (tagElement != null && valueElement != null)
            {
                TagDataType dataType = tagElement.SelectedTagDataType;
                if (tagElement.IndeterminateTagDataType)
                {
                    dataType = TagDataType.TAG_DATA_TYPE_NOT_SETTING;
                }
                valueElement.RangeDataType = dataType;
                valueElement.FormatMode = (dataType == TagDataType.Float) ?
                    PropertyGridCell_NumText.FormatStyle.Format_Float : PropertyGridCell_NumText.FormatStyle.Format_Decimal;
                valueElement.UpdateRow(false);
            }
        }

        /// <summary>
        /// Shows or hides the whole group, for instance when an object of the selection has no
        /// visibility condition.
        /// </summary>
        public override void SetVisible(bool isVisible)
        {
            IsGroupVisible = isVisible;
            if (groupRootElement != null)
            {
                SetVisibleExec(groupRootElement, isVisible);
                groupRootElement.UpdateRow(true);
            }
        }

        public override void OnLoadComplete_AllSelectedObjects()
        {
            base.OnLoadComplete_AllSelectedObjects();
            SetValueFormat();
        }

        /// <summary>
        /// Turning the condition on with no tag asks for a tag from the tag database at once;
        /// without one the checkbox stays off.
        /// </summary>
        protected bool VerifyGroupRoot(PropertyElement sender, EventArgs args, bool isShowErrorDlg = true)
        {
            PL_CheckValidateEventArgs e = args as PL_CheckValidateEventArgs;
            if (e != null && e.Checked && tagElement.IsContainNotSetTag)
            {
                return tagElement.SetTagFromTagDBDirect();
            }
            return true;
        }

        /// <summary>
        /// True when the condition is on for this object, or any selected one, but has no tag.
        /// </summary>
        public override bool IsNeedSet()
        {
            ObjDefine objDef = tagElement != null ? tagElement.ObjDef : null;
            if (objDef != null)
            {
                foreach (ObjDefine obj in objDef.GetObjDefineList())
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
            PropertyElement_Bool rootBool = groupRootElement as PropertyElement_Bool;
            if ((rootBool == null || rootBool.GetValue(obj)) && tagElement.GetValue(obj) == 0)
            {
                return true;
            }
            return base.IsNeedSet(obj);
        }

        public override PropertyElementGroup GetDuplicateGroup()
        {
            PropertyElementGroup_Visible newGroup = new PropertyElementGroup_Visible()
            {
                DispID_Group = DispID_Group,
                DispID_Tag = DispID_Tag,
                DispID_Value = DispID_Value,
                DispID_Condition = DispID_Condition,
                DispID_TriggerEdge = DispID_TriggerEdge,
                GroupName = GroupName,
                IsGroupBool = IsGroupBool
            };
            newGroup.InitElementGroup(_manageLIB);
            newGroup.Define();
            return newGroup;
        }

        public override void MoveElementsValue(PropertyElementGroup fromGroup)
        {
            PropertyElementGroup_Visible fromVisible = fromGroup as PropertyElementGroup_Visible;
            if (fromVisible != null)
            {
                PropertyElement_Bool rootBool = groupRootElement as PropertyElement_Bool;
                PropertyElement_Bool fromRootBool = fromVisible.groupRootElement as PropertyElement_Bool;
                if (rootBool != null && fromRootBool != null)
                {
                    rootBool.Checked = fromRootBool.Checked;
                }
                tagElement.TagID = fromVisible.tagElement.TagID;
                valueElement.Value = fromVisible.valueElement.Value;
                conditionElement.Value = fromVisible.conditionElement.Value;
                if (triggerEdgeElement != null && fromVisible.triggerEdgeElement != null)
                {
                    triggerEdgeElement.Value = fromVisible.triggerEdgeElement.Value;
                }
                SetValueFormat();
            }
        }

        public override void SaveElements()
        {
            if (groupRootElement is PropertyElement_Bool)
            {
                groupRootElement.SaveElementValue();
            }
            tagElement.SaveElementValue();
            valueElement.SaveElementValue();
            conditionElement.SaveElementValue();
            if (triggerEdgeElement != null)
            {
                triggerEdgeElement.SaveElementValue();
            }
        }
    }
}
