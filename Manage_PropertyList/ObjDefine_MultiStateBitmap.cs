/*
 * Builds the property-grid definition for a multi-state bitmap object and keeps its state items in
 * a dictionary keyed by each item's Number. LoadMultiStateArrayItems rebuilds that dictionary from
 * the library, using the item count and the bit and octal mode flags. The edit button and tag
 * validation both open ShowMultiStateEditDialog, which reloads the dictionary when it closes. When
 * a tag is validated, VerifyTag records the old and new tag data types and drops items that no
 * longer fit the new type. OnTagChanged then uses those recorded types to convert item numbers, so
 * VerifyTag must run before OnTagChanged for any conversion to happen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PPGLIB_CLI;
using PPGLIB_Managed;

namespace Manage_PropertyList
{
    /// <summary>
    /// オブジェクト定義_マルチステートビットマップ
    /// UIMultiStateImageDefineを改造。
    /// </summary>
    public class ObjDefine_MultiStateBitmap : ObjDefine_MultiStateBase
    {
        // Values
        /// <summary>
        /// ビットマップ配列ディクショナリ
        /// KeyはValueのNumber。
        /// </summary>
        protected Dictionary<uint, PropertyElementArrayItem_MultiStateBase> multiStateDict
            = new Dictionary<uint, PropertyElementArrayItem_MultiStateBase>();

        /// <summary>
        /// Set by VerifyTag when tag validation arguments arrive, and read and cleared by
        /// OnTagChanged. It is also cleared after the edit-dialog path in VerifyTag, so no number
        /// conversion follows a dialog edit.
        /// </summary>
        protected bool _IsTagDatatypeChanged;
        /// <summary>
        /// Before and after types are captured together in VerifyTag; DD is only the starting value
        /// until the first validation.
        /// </summary>
        protected TagDataType _beforeTagDatatype = TagDataType.DD;
        protected TagDataType _afterTagDatatype = TagDataType.DD;


        // Constructor

        public ObjDefine_MultiStateBitmap(ManagedLibrary library, ObjectInfoCLI objInfo) : base(library, objInfo)
        {
        }


        public override void Dispose()
        {
            base.Dispose();
        }

        public override string ControlName_Formatted
        {
            get
            {
                return "Multi-State Bitmap";
            }
        }

        protected override void LoadDefine_Object()
        {
            base.LoadDefine_Object();
        }

        protected override void SetNoProgrammedAction()
        {
            noProgrammedActionElement = new PropertyElement_IntCombo();
            noProgrammedActionElement.AddItemDefine(0, "Display an Error Message");
            noProgrammedActionElement.AddItemDefine(1, "Display a Blank Bitmap Image");
            noProgrammedActionElement.AddItemDefine(2, "Display the Previous Displayed Bitmap");
            AddDefine(generalElement, noProgrammedActionElement, "Non-programmed Bitmap Action",
                9889, 0, true);
        }
        protected override void SetMultiStateEditButton()
        {
            multiStateButtonElement = new PropertyElement_WideButton()
            {
                Text = "Edit Images",
                IsPointup_Name = true,
                Icon = Properties.Resources.Edit
            };
            AddDefine(generalElement, multiStateButtonElement, "Edit Images", 0, 0, false);
        }

        protected override void LoadMultiStateArrayItems()
        {
            // The dictionary is cleared first because Dictionary.Add throws on a duplicate key,
            // and this method runs again after every dialog.
            multiStateDict.Clear();

            // Number of items to build. A count of zero or less leaves the dictionary empty.
            int cnt = GetProperty_Long(13020);

            // Bit mode only when property 9890 reads 0, and octal only when 9891 reads exactly 1.
            // Any other value of 9891 means not octal.
            bool isBitMode = GetProperty_Long(9890) == 0;
            bool isOctalMode = GetProperty_Long(9891) == 1;

            for (int i = 0; i < cnt; i++)
            {
                PropertyElementArrayItem_MultiStateBitmap newItem = new PropertyElementArrayItem_MultiStateBitmap()
                {
                    AssociatedTagDataType = tagElement.SelectedTagDataType,
                    IsBitMode = isBitMode,
                    IsOctalMode = isOctalMode,
                    ObjDef = this,
                    Index = i
                };
                newItem.Init(_manageLIB);
                newItem.LoadValues();

                // The key is the Number that LoadValues read. Two items with the same Number would
                // make Add throw ArgumentException.
                multiStateDict.Add(newItem.Number, newItem);
            }
        }
        protected override bool OnMultiStateEditButtonClicked()
        {
            // The items reach the dialog in the dictionary's enumeration order.
            bool isOK = ShowMultiStateEditDialog(multiStateDict.Values.ToArray(), tagElement.SelectedTagDataType);
            return isOK;
        }
        protected bool ShowMultiStateEditDialog(PropertyElementArrayItem_MultiStateBase[] valueArray, TagDataType tagDataType, System.Windows.Forms.IWin32Window owner = null)
        {
            bool isOK = false;
            // The using block disposes the dialog even if ShowArrayItemEditDialog throws.
            using (UIMultiStateBitmapEdit dlg = new UIMultiStateBitmapEdit())
            {

                bool isBitMode = GetProperty_Long(9890) == 0;
                bool isOctalMode = GetProperty_Long(9891) == 1;

                // Each item is stamped with the given type before the dialog sees it. When
                // VerifyTag calls this method, the items therefore already carry the new tag's
                // type rather than the selected one.
                foreach (var item in valueArray)
                {
                    item.AssociatedTagDataType = tagDataType;
                }

                dlg.IsBit = isBitMode;
                dlg.IsOctalMode = isOctalMode;
                dlg.ObjDef = this;
                dlg.AssociatedTagDataType = tagDataType;
                dlg._manageLIB = this._manageLIB;
                dlg.MainGrid = Grid;
                dlg.SetItemList(valueArray);

                // With no owner given, the property grid becomes the dialog's owner.
                if (owner == null) owner = Grid;
                if (dlg.ShowArrayItemEditDialog(owner))
                {
                    isOK = true;
                }

                // Reloads whether the dialog was confirmed or cancelled. The dictionary then holds
                // fresh objects built from the library, not the array that was passed in.
                LoadMultiStateArrayItems();
            }
            return isOK;
        }

        protected override bool VerifyTag(PropertyElement sender, EventArgs args, bool isShowErrorDlg = true)
        {
            // Reset first so that a validation without tag arguments leaves no conversion pending
            // for OnTagChanged.
            _IsTagDatatypeChanged = false;

            // Only PL_TagValidateEventArgs carries a TagID. Other argument types skip the check
            // and return true.
            PL_TagValidateEventArgs ee = args as PL_TagValidateEventArgs;
            if (ee != null)
            {
                if (_manageLIB != null)
                {
                    TagDataType tagType = (TagDataType)_manageLIB.GetTagDataTypeFromID(ee.TagID);

                    _IsTagDatatypeChanged = true;
                    _beforeTagDatatype = tagElement.SelectedTagDataType;
                    _afterTagDatatype = tagType;

                    bool isBitMode = GetProperty_Long(9890) == 0;
                    // The valid bit numbers depend on whether the new type counts as a 32-bit tag.
                    uint[] bitsArray = UIMultiStateBitmapEdit.GetBitNoArray(UIMultiStateBitmapEdit.GetIsUse32BitTag(tagType));

                    bool isModified = false;

                    List<PropertyElementArrayItem_MultiStateBase> newValueList = new List<PropertyElementArrayItem_MultiStateBase>();
                    // Items for which EraseOutRangeItem returns true are left out of newValueList.
                    // Only the remaining items are offered to the editor.
                    foreach (var item in multiStateDict.Values)
                    {
                        if (UIMultiStateBitmapEdit.EraseOutRangeItem(_manageLIB, item, tagType, isBitMode, bitsArray))
                        {
                            isModified = true;
                        }
                        else
                        {
                            newValueList.Add(item);
                        }
                    }

                    if (isModified)
                    {
                        bool isEdited = false;
                        // OK opens the editor on the remaining items with the new type. Cancel
                        // skips the editor, so isEdited stays false.
                        if (_manageLIB.MessageBox_OKCancel("STRING",10512) == System.Windows.Forms.DialogResult.OK)
                        {
                            if (ShowMultiStateEditDialog(newValueList.ToArray(), tagType, ee.Owner))
                            {
                                isEdited = true;
                            }

                            // Cleared after the dialog path so OnTagChanged does not convert the
                            // numbers a second time.
                            _IsTagDatatypeChanged = false;
                        }

                        // If the user did not confirm, the dictionary is reloaded from the library
                        // to discard in-memory changes, and false rejects the tag.
                        if (!isEdited)
                        {
                            LoadMultiStateArrayItems();
                        }
                        return isEdited;
                    }

                }
            }

            // True accepts the tag when no item was removed or the arguments were not tag
            // arguments.
            return true;
        }

        protected override void OnTagChanged()
        {
            base.OnTagChanged();

            if (_IsTagDatatypeChanged)
            {
                _IsTagDatatypeChanged = false;

                bool isBitMode = GetProperty_Long(9890) == 0;

                List<PropertyElementArrayItem_MultiStateBase> newValueList = new List<PropertyElementArrayItem_MultiStateBase>();
                // The dictionary values are copied into a list because ConvertNumberOnTagChanged
                // takes a list.
                newValueList.AddRange(multiStateDict.Values.ToArray());

                ConvertNumberOnTagChanged(newValueList, isBitMode, _beforeTagDatatype, _afterTagDatatype);
            }
        }
    }
}
