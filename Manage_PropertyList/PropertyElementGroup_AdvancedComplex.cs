using System.Collections.Generic;
using System.Windows.Forms;

using PPGLIB_Managed;

namespace Manage_PropertyList
{
    /// <summary>
    /// Holds the advanced groups (visibility, animations, fill colours...) that must be set when
    /// the Advanced mode is turned on, and shows them together in one associated-properties
    /// dialog. The groups themselves are defined on the object as usual; this class only holds
    /// them.
    /// </summary>
    public class PropertyElementGroup_AdvancedComplex : PropertyElementGroup
    {
        /// <summary>
        /// The groups in the order they were added. In a dialog copy, entry i is the copy of entry
        /// i of the complex it was made from (null when that group makes no copy).
        /// </summary>
        protected List<PropertyElementGroup_Advanced> groupList = new List<PropertyElementGroup_Advanced>();

        public PropertyElementGroup_AdvancedComplex()
            : base()
        {
        }

        public int GroupCount
        {
            get { return groupList.Count; }
        }

        public void AddGroup(PropertyElementGroup_Advanced pair)
        {
            groupList.Add(pair);
        }

        public void ClearGroup()
        {
            groupList.Clear();
        }

        /// <summary>
        /// Shows one dialog with a copy of every group, holding its current values, over the grid.
        /// On OK the values go back into the groups and are saved; cancel returns false and
        /// changes nothing.
        /// </summary>
        public bool ShowAssociatedPropertiesDialog(UIPropertyGrid grid)
        {
            PropertyElementGroup_AdvancedComplex dialogGroup = new PropertyElementGroup_AdvancedComplex();
            dialogGroup.InitElementGroup(_manageLIB);
            foreach (PropertyElementGroup_Advanced group in groupList)
            {
                PropertyElementGroup_Advanced copy = (group != null) ?
                    group.GetDuplicateGroup() as PropertyElementGroup_Advanced : null;
                dialogGroup.AddGroup(copy);
                if (copy != null)
                {
                    dialogGroup.AddDefineGroup(dialogGroup.RootElement, copy);
                }
            }
            dialogGroup.DuplicateFrom = this;

            using (Form_SetAssociatedProperties associatedForm = new Form_SetAssociatedProperties())
            {
                if (associatedForm.ShowSetAssociatedPropertiesDialog(_manageLIB, dialogGroup, grid) == DialogResult.OK)
                {
                    // Values are moved in first, then saved, so what is saved is what the user
                    // accepted.
                    MoveElementsValue(dialogGroup);
                    foreach (PropertyElementGroup_Advanced group in groupList)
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
        /// Moves the values group by group: entry i from entry i of fromGroup.
        /// </summary>
        public override void MoveElementsValue(PropertyElementGroup fromGroup)
        {
            PropertyElementGroup_AdvancedComplex fromComplex = fromGroup as PropertyElementGroup_AdvancedComplex;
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
        /// In the dialog copy, each group settles its rows (enable and visible states) on the
        /// copied values, as it does on the object once loaded.
        /// </summary>
        protected override void LoadAssciatedModeValueFromElements()
        {
            base.LoadAssciatedModeValueFromElements();
            if (DuplicateFrom != null)
            {
                foreach (PropertyElementGroup_Advanced group in groupList)
                {
                    if (group != null)
                    {
                        group.OnLoadComplete_AllSelectedObjects();
                    }
                }
            }
        }
    }
}
