/*
 * Builds the property-grid definition for a multi-state text indicator: an alignment row, a
 * non-programmed action combo and an "Edit Messages" button. It keeps exactly MAX_ARRAY state
 * items in a list ordered by index. Tag validation reuses the bitmap editor's static range helpers
 * to drop items that do not fit a new tag type. It then pads the survivors back to MAX_ARRAY blank
 * items before offering the message editor. As in the bitmap definition, VerifyTag records the old
 * and new data types, and OnTagChanged converts item numbers with them only if no dialog edit
 * intervened.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using PPGLIB_CLI;
using PPGLIB_Managed;

namespace Manage_PropertyList
{
    /// <summary>
    /// オブジェクト定義_マルチステートインジケータ
    /// UIMultiStateDefineを改造。
    /// </summary>
    public class ObjDefine_MultiStateIndicator : ObjDefine_MultiStateBase
    {
        // Elements
        protected PropertyElement_Alignment alignElement;

        // Values
        /// <summary>
        /// メッセージ配列のリスト。
        /// インデックス順に格納される。
        /// </summary>
        protected List<PropertyElementArrayItem_MultiStateBase> multiStateList
            = new List<PropertyElementArrayItem_MultiStateBase>();

        /// <summary>
        /// Set by VerifyTag from tag validation arguments. OnTagChanged reads and clears it, and
        /// the dialog path in VerifyTag also clears it.
        /// </summary>
        protected bool _IsTagDatatypeChanged;
        protected TagDataType _beforeTagDatatype = TagDataType.DD;
        protected TagDataType _afterTagDatatype = TagDataType.DD;


        // Constructor

        public ObjDefine_MultiStateIndicator(ManagedLibrary library, ObjectInfoCLI objInfo) : base(library, objInfo)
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
                return "Multi-State Text Indicator";
            }
        }

        protected override void LoadDefine_Object()
        {
            base.LoadDefine_Object();

            // An alignment row in N16 mode is added after the base definitions, under the general
            // element.
            alignElement = new PropertyElement_Alignment() { Mode = UIAlignment_Selector.AlignmentMode.N16 };
            AddDefine(generalElement, alignElement, "Alignment", 8847, 0, true);
        }

        protected override void SetNoProgrammedAction()
        {
            noProgrammedActionElement = new PropertyElement_IntCombo();
            noProgrammedActionElement.AddItemDefine(0, "Display an Error Message");
            noProgrammedActionElement.AddItemDefine(1, "Display a Blank Message");
            noProgrammedActionElement.AddItemDefine(2, "Display the Previous Displayed Message");
            AddDefine(generalElement, noProgrammedActionElement, "Non-programmed Message Action",
                9889, 0, true);
        }

        protected override void SetMultiStateEditButton()
        {
            multiStateButtonElement = new PropertyElement_WideButton()
            {
                Text = "Edit Messages",
                IsPointup_Name = true,
                Icon = Properties.Resources.Edit
            };
            AddDefine(generalElement, multiStateButtonElement, "Edit Messages", 0, 0, false);
        }


        /// <summary>
        /// Fixed item count taken from the item class. Loading and the padding in VerifyTag both
        /// rely on it.
        /// </summary>
        public int MAX_ARRAY
        {
            get
            {
                return PropertyElementArrayItem_MultiStateIndicator.MAX_ARRAY;
            }
        }


        protected override void LoadMultiStateArrayItems()
        {
            // The list is cleared so each reload yields exactly MAX_ARRAY items, in index order.
            multiStateList.Clear();

            bool isBitMode = GetProperty_Long(9890) == 0;
            bool isOctalMode = GetProperty_Long(9891) == 1;

            // The item count is fixed rather than read from a stored count; every index from 0 to
            // MAX_ARRAY-1 is loaded.
            for (int i = 0; i < MAX_ARRAY; i++)
            {
                PropertyElementArrayItem_MultiStateIndicator newItem = new PropertyElementArrayItem_MultiStateIndicator()
                {
                    AssociatedTagDataType = tagElement.SelectedTagDataType,
                    IsBitMode = isBitMode,
                    IsOctalMode = isOctalMode,
                    ObjDef = this,
                    Index = i
                };
                newItem.Init(_manageLIB);
                newItem.LoadValues();
                multiStateList.Add(newItem);
            }
        }
        protected override bool OnMultiStateEditButtonClicked()
        {
            bool isOK = ShowMultiStateEditDialog(multiStateList.ToArray(), tagElement.SelectedTagDataType);
            return isOK;
        }
        protected bool ShowMultiStateEditDialog(PropertyElementArrayItem_MultiStateBase[] valueArray, TagDataType tagDataType, IWin32Window owner = null)
        {
            bool isOK = false;
            // The using block disposes the dialog on exit, including when ShowArrayItemEditDialog
            // throws.
            using (UIMultiStateIndicatorEdit dlg = new UIMultiStateIndicatorEdit())
            {

                bool isBitMode = GetProperty_Long(9890) == 0;
                bool isOctalMode = GetProperty_Long(9891) == 1;

                // The items take the given type before the dialog opens, so a call from VerifyTag
                // presents them under the new tag's type.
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

                // The grid is the default owner when the caller passes none.
                if (owner == null) owner = Grid;
                if (dlg.ShowArrayItemEditDialog(owner))
                {
                    isOK = true;
                }

                // Reloads after the dialog whatever its result, replacing the passed-in objects
                // with items read from the library.
                LoadMultiStateArrayItems();
            }

            return isOK;
        }

        protected override bool VerifyTag(PropertyElement sender, EventArgs args, bool isShowErrorDlg = true)
        {
            // Cleared first so arguments that are not tag validation arguments leave no pending
            // conversion.
            _IsTagDatatypeChanged = false;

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
                    bool isOctalMode = GetProperty_Long(9891) == 1;

                    // Bit numbers and out-of-range checks come from the bitmap editor's static
                    // helpers, chosen by whether the new type counts as a 32-bit tag.
                    uint[] bitsArray = UIMultiStateBitmapEdit.GetBitNoArray(UIMultiStateBitmapEdit.GetIsUse32BitTag(tagType));

                    bool isModified = false;

                    List<PropertyElementArrayItem_MultiStateBase> newValueList = new List<PropertyElementArrayItem_MultiStateBase>();
                    // Survivors keep their index order; erased items are dropped, which shifts
                    // later items forward.
                    foreach (var item in multiStateList)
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

                        // 要素数を合わせる（互換性データには0が含まれている場合も前に詰めていくのでその処理）
                        if (newValueList.Count < MAX_ARRAY)
                        {
                            // MAX追加していないと、編集ダイアログを開いたときにエラーが起きる
                            for (int i = newValueList.Count; i < MAX_ARRAY; i++)
                            {
                                // Each padding item is built blank under the new type: Init
                                // attaches the library, InitValue sets defaults and UpdateElements
                                // refreshes its elements. For example, if two items were erased,
                                // MAX_ARRAY minus two survive, and two blank items are appended to
                                // restore the full count.
                                PropertyElementArrayItem_MultiStateIndicator item = new PropertyElementArrayItem_MultiStateIndicator();
                                item.ObjDef = this;
                                item.IsBitMode = isBitMode;
                                item.IsOctalMode = isOctalMode;
                                item.AssociatedTagDataType = _afterTagDatatype;
                                item.Init(_manageLIB);
                                item.InitValue();
                                item.UpdateElements();

                                newValueList.Add(item);
                            }
                        }


                        // OK shows the editor on the padded list; Cancel leaves isEdited false.
                        if (_manageLIB.MessageBox_OKCancel("STRING", 10519) == System.Windows.Forms.DialogResult.OK)
                        {
                            if (ShowMultiStateEditDialog(newValueList.ToArray(), tagType, ee.Owner))
                            {
                                isEdited = true;
                            }

                            // Cleared after the dialog path so OnTagChanged skips the number
                            // conversion.
                            _IsTagDatatypeChanged = false;
                        }

                        // Without a confirmed edit, reloading discards in-memory changes, and
                        // returning false rejects the tag.
                        if (!isEdited)
                        {
                            LoadMultiStateArrayItems();
                        }
                        return isEdited;
                    }

                }
            }

            // True accepts the tag when nothing was erased or no tag arguments were given.
            return true;
        }

        protected override void OnTagChanged()
        {
            base.OnTagChanged();

            if (_IsTagDatatypeChanged)
            {
                _IsTagDatatypeChanged = false;

                bool isBitMode = GetProperty_Long(9890) == 0;

                // The live list is passed directly, so ConvertNumberOnTagChanged works on the same
                // item objects this definition holds.
                ConvertNumberOnTagChanged(multiStateList, isBitMode, _beforeTagDatatype, _afterTagDatatype);
            }
        }
    }
}
