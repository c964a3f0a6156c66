using System.Collections.Generic;
using System.Windows.Forms;

using PPGLIB_Managed;

namespace Manage_PropertyList
{
    /// <summary>
    /// Ties one tag element to several groups that depend on its data type (digits, range,
    /// scaling, alarm band...): one assignment reaches them all, and one associated-properties
    /// dialog sets them all for a new tag. The groups themselves are defined on the object as
    /// usual; this class only holds them.
    /// </summary>
    public class PropertyElementGroup_TagAssociatedComplex : PropertyElementGroup
    {
        /// <summary>
        /// The groups in the order they were added. In a dialog copy, entry i is the copy of entry
        /// i of the complex it was made from (null when that group makes no copy).
        /// </summary>
        protected List<PropertyElementGroup_TagAssociated> groupList = new List<PropertyElementGroup_TagAssociated>();

        protected PropertyElement_Tag _AssociatedTagElement = null;

        public PropertyElementGroup_TagAssociatedComplex()
            : base()
        {
        }

        /// <summary>
        /// Every assignment, even of the same element, is passed to each group, which then
        /// refreshes its rows for the tag's data type.
        /// </summary>
        public PropertyElement_Tag AssociatedTagElement
        {
            get { return _AssociatedTagElement; }
            set
            {
                _AssociatedTagElement = value;
                foreach (PropertyElementGroup_TagAssociated group in groupList)
                {
                    if (group != null)
                    {
                        group.AssociatedTagElement = value;
                    }
                }
            }
        }

        public void AddGroup(PropertyElementGroup_TagAssociated group)
        {
            groupList.Add(group);
        }

        /// <summary>
        /// Reads the values of every group back from the objects and redraws their rows, after the
        /// dialog has saved new values.
        /// </summary>
        public void UpdateRows_InGroupList()
        {
            foreach (PropertyElementGroup_TagAssociated group in groupList)
            {
                if (group != null)
                {
                    group.RootElement.LoadValue_WithChildren();
                    group.RootElement.UpdateRow(true);
                }
            }
        }

        /// <summary>
        /// Shows one dialog with a copy of every group, set for the tag tagID (the tag element's
        /// type and group filters are kept). On OK the values go back into the groups and are
        /// saved; cancel returns false and changes nothing.
        /// </summary>
        public bool ShowAssociatedPropertiesDialog(short tagID, IWin32Window owner)
        {
            PropertyElement_Tag tagElement = new PropertyElement_Tag(TagGroup.ALL, TagIOType.ALL) { TagID = tagID };
            if (AssociatedTagElement != null)
            {
                tagElement.SelectableTagIOType = AssociatedTagElement.SelectableTagIOType;
                tagElement.SelectableTagGroup = AssociatedTagElement.SelectableTagGroup;
            }
            tagElement.SetLibrary(_manageLIB);

            PropertyElementGroup_TagAssociatedComplex dialogGroup = new PropertyElementGroup_TagAssociatedComplex();
            dialogGroup.InitElementGroup(_manageLIB);
            foreach (PropertyElementGroup_TagAssociated group in groupList)
            {
                PropertyElementGroup_TagAssociated copy = (group != null) ?
                    group.GetDuplicateGroup() as PropertyElementGroup_TagAssociated : null;
                dialogGroup.AddGroup(copy);
                if (copy != null)
                {
                    dialogGroup.AddDefineGroup(dialogGroup.RootElement, copy);
                }
            }
            dialogGroup.LinkCopies(this);
            dialogGroup.AssociatedTagElement = tagElement;
            dialogGroup.DuplicateFrom = this;

            using (Form_SetAssociatedProperties associatedForm = new Form_SetAssociatedProperties())
            {
                if (associatedForm.ShowSetAssociatedPropertiesDialog(_manageLIB, dialogGroup, owner) == DialogResult.OK)
                {
                    // Values are moved in first, then saved, so what is saved is what the user
                    // accepted.
                    MoveElementsValue(dialogGroup);
                    foreach (PropertyElementGroup_TagAssociated group in groupList)
                    {
                        if (group != null)
                        {
                            group.SaveElements();
                        }
                    }
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Links the copies as the objects link the groups: the range and scaling copies follow
        /// the data type chosen in the digits copy, and the inc/dec copy checks its amounts against
        /// the copy of its range.
        /// </summary>
        protected void LinkCopies(PropertyElementGroup_TagAssociatedComplex original)
        {
            foreach (PropertyElementGroup_TagAssociated group in groupList)
            {
                PropertyElementGroup_TotalFractDigits totalFract = group as PropertyElementGroup_TotalFractDigits;
                if (totalFract == null)
                {
                    continue;
                }
                foreach (PropertyElementGroup_TagAssociated other in groupList)
                {
                    PropertyElementGroup_Range range = other as PropertyElementGroup_Range;
                    PropertyElementGroup_Scaling scaling = other as PropertyElementGroup_Scaling;
                    if (range != null)
                    {
                        totalFract.OnDataTypeSelectedChanged += range.OnDataTypeSelectedChanged;
                    }
                    if (scaling != null)
                    {
                        totalFract.OnDataTypeSelectedChanged += scaling.OnDataTypeSelectedChanged;
                    }
                }
            }

            for (int i = 0; i < groupList.Count && i < original.groupList.Count; i++)
            {
                PropertyElementGroup_IncDecValue incDec = groupList[i] as PropertyElementGroup_IncDecValue;
                PropertyElementGroup_IncDecValue originalIncDec = original.groupList[i] as PropertyElementGroup_IncDecValue;
                if (incDec != null && originalIncDec != null && originalIncDec.RangeGroup != null)
                {
                    int rangeIndex = original.groupList.IndexOf(originalIncDec.RangeGroup);
                    if (rangeIndex >= 0 && rangeIndex < groupList.Count)
                    {
                        incDec.RangeGroup = groupList[rangeIndex] as PropertyElementGroup_Range;
                    }
                }
            }
        }

        /// <summary>
        /// Moves the values group by group: entry i from entry i of fromGroup.
        /// </summary>
        public override void MoveElementsValue(PropertyElementGroup fromGroup)
        {
            PropertyElementGroup_TagAssociatedComplex fromComplex = fromGroup as PropertyElementGroup_TagAssociatedComplex;
            if (fromComplex != null)
            {
                for (int i = 0; i < groupList.Count && i < fromComplex.groupList.Count; i++)
                {
                    if (groupList[i] != null && fromComplex.groupList[i] != null)
                    {
                        groupList[i].MoveElementsValue(fromComplex.groupList[i]);
                    }
                }
            }
        }

        /// <summary>
        /// In the dialog copy, the tag is passed to the groups again once the values are in, so
        /// choices, limits and formats are settled on the copied values.
        /// </summary>
        protected override void LoadAssciatedModeValueFromElements()
        {
            base.LoadAssciatedModeValueFromElements();
            if (DuplicateFrom != null)
            {
                AssociatedTagElement = AssociatedTagElement;
            }
        }
    }
}
