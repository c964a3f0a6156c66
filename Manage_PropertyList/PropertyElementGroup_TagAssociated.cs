/*
 * Base class for property groups whose rows depend on the data type of an associated tag element.
 * Assigning AssociatedTagElement calls the OnAssociatedTagChanged hook, which subclasses override
 * to reconfigure their rows. ShowAssociatedPropertiesDialog edits a fresh copy of the group, built
 * by MakeAssociatedProps, against a chosen tag. If the user confirms, it copies the values back
 * and saves them.
 */
using System.Windows.Forms;
using PPGLIB_Managed;

namespace Manage_PropertyList
{
    public class PropertyElementGroup_TagAssociated : PropertyElementGroup
    {
        protected PropertyElement_Tag _AssociatedTagElement = null;

        public PropertyElementGroup_TagAssociated()
        {
            IsDuplicatedGroup = false;
        }

        public PropertyElement_Tag AssociatedTagElement
        {
            get { return _AssociatedTagElement; }
            // The hook runs on every assignment, including re-assigning the same element, so
            // callers can re-assign the tag just to refresh dependent rows.
            set
            {
                _AssociatedTagElement = value;
                OnAssociatedTagChanged();
            }
        }

        public delegate bool GetVisible_AssociatedTagDelegate();
        public GetVisible_AssociatedTagDelegate GetVisible_AssociatedTagExec = null;
        /// <summary>
        /// An optional external delegate can veto visibility. Otherwise the rows are visible only
        /// while the associated tag's data type is determinate.
        /// </summary>
        protected virtual bool GetVisible_AssocitatedTag()
        {
            if (GetVisible_AssociatedTagExec != null && !GetVisible_AssociatedTagExec())
                return false;

            bool retVal = !AssociatedTagElement.IndeterminateTagDataType;
            return retVal;
        }

        public virtual void OnAssociatedTagChanged()
        { }

        public virtual void SaveElements()
        { }


        protected bool IsDuplicatedGroup { get; set; }

        public virtual PropertyElementGroup GetDuplicateGroup()
        {
            return null;
        }
        protected virtual PropertyElementGroup_TagAssociated MakeAssociatedProps()
        {
            return null;
        }

        /// <summary>
        /// Builds a temporary tag element for tagID that allows the same IO types and tag groups as
        /// the associated tag, and binds it to a new group from MakeAssociatedProps. Assigning the
        /// tag makes the new group configure itself for that tag's type before the dialog opens.
        /// The base MakeAssociatedProps returns null, so here the method returns false unless a
        /// subclass overrides it.
        /// </summary>
        public virtual bool ShowAssociatedPropertiesDialog(short tagID, IWin32Window owner)
        {
            using (Form_SetAssociatedProperties associatedForm =
                new Form_SetAssociatedProperties())
            {
                PropertyElement_Tag tagElement = new PropertyElement_Tag(
                    TagGroup.TAG_GROUP_DOUBLE, TagIOType.TAG_IO_TYPE_INPUTONLY)
                {
                    TagID = tagID,
                    SelectableTagIOType = AssociatedTagElement.SelectableTagIOType,
                    SelectableTagGroup = AssociatedTagElement.SelectableTagGroup
                };
                tagElement.SetLibrary(_manageLIB);

                PropertyElementGroup_TagAssociated newElementGroup
                    = MakeAssociatedProps();
                if (newElementGroup != null)
                {
                    newElementGroup.AssociatedTagElement = tagElement;
                    newElementGroup.DuplicateFrom = this;
                    if(associatedForm.ShowSetAssociatedPropertiesDialog(
                        _manageLIB, newElementGroup, owner) == DialogResult.OK)
                    {
                        // The confirmed values are copied into this group and then saved.
                        MoveElementsValue(newElementGroup);
                        SaveElements();
                        return true;
                    }
                }
            }
            return false;
        } // ShowAssociatedPropertiesDialog()

    }// class PropertyElementGroup_TagAssociated
}
