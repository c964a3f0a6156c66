/*
 * Edits the list of states for a multi-state bitmap object: each item pairs an image with a number
 * and a note, and the list is kept sorted by number. In bit mode a number is a single bit value
 * (shown as its bit position, with 0 as "Default"); in image mode it is a plain tag value bounded
 * by the tag type's minimum and maximum. While the dialog is open, VerifyNumber is installed as a
 * static duplicate-number hook on PropertyElementArrayItem_MultiStateBase and removed when the
 * dialog closes. Images come from disk, the clipboard, or the symbol factory, which a timer polls
 * before reading the clipboard. Save writes the count, numbering mode and octal flag to ObjDef and
 * renumbers item indexes before the base save.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using PPGLIB_Managed;
using PPGLIB_CLI;

namespace Manage_PropertyList
{
    public partial class UIMultiStateBitmapEdit : UIArrayItemEditForm
    {
        /// <summary>
        /// Library used for message boxes, tag minimum and maximum values and the symbol factory;
        /// most uses dereference it directly, so it must be assigned before the dialog is shown.
        /// </summary>
        public PPGLIB_Managed.ManagedLibrary _manageLIB;

        /// <summary>
        /// Object definition that Save writes the count and mode properties to; it is also handed
        /// to each newly added item.
        /// </summary>
        public ObjDefine ObjDef { get; set; }
        /// <summary>
        /// Tag type the states are compared against; it selects 16- or 32-bit bit ranges, signed
        /// display in image mode, BCD decoding in the range check, and the limits used for new
        /// numbers.
        /// </summary>
        public TagDataType AssociatedTagDataType { get; set; }


        /// <summary>
        /// When false, the mode radio handler only updates the data format group's Enabled state
        /// and skips the out-of-range prompt, item conversion and reselection; the IsBit setter and
        /// the cancel path clear it so code-driven switches do not prompt.
        /// </summary>
        private bool NumberModeValidateEnable = true;
        public UIMultiStateBitmapEdit()
        {
            InitializeComponent();

            // カラム位置調整
            columnHeader_Preview.DisplayIndex = 0;
            columnHeader_No.DisplayIndex = 1;
            columnHeader_Item.DisplayIndex = 2;

            // Setting AddMode through its property also checks the matching menu item, so disk
            // import is the split button's initial default.
            AddMode = AddImageMode.AddFromDisk;

            // イメージ付きリストを設定する
            listView_ItemList.Columns.Clear();
            // Re-adding the headers in this order makes the preview column the first column, where
            // ListView draws the SmallImageList icon; SetListItem leaves SubItems[0] blank and
            // writes the number and note into SubItems[1] and SubItems[2].
            listView_ItemList.Columns.Add(columnHeader_Preview);
            listView_ItemList.Columns.Add(columnHeader_No);
            listView_ItemList.Columns.Add(columnHeader_Item);
        }
        /// <summary>
        /// The hook is a static member, so it is set only for the lifetime of the modal dialog; the
        /// finally block clears it even if the base dialog throws.
        /// </summary>
        public override bool ShowArrayItemEditDialog(IWin32Window owner = null)
        {
            // 番号重複チェックハンドル登録
            PropertyElementArrayItem_MultiStateBase.VerifyNumberExec = this.VerifyNumber;
            //オリジナル呼び出し
            try
            {
                return base.ShowArrayItemEditDialog(owner);
            }
            finally
            {
                // 番号重複チェックハンドル解除
                PropertyElementArrayItem_MultiStateBase.VerifyNumberExec = null;
            }
        }
        /// <summary>
        /// Returns false as soon as any other item (compared by reference, so the sender is never
        /// matched against itself) already has the value; when asked, it first shows message 144 in
        /// bit mode or 226 in image mode.
        /// </summary>
        protected bool VerifyNumber(PropertyElementArrayItem_MultiStateBase sender, uint value, bool isShowErrorDlg, IWin32Window owner)
        {
            bool ret = true;
            foreach (PropertyElementArrayItem_MultiStateBitmap item in ItemList)
            {
                if (item != sender)
                {
                    if (item.Number == value)
                    {
                        if (isShowErrorDlg)
                        {
                            short messageID = (IsBit ? (short)144 : (short)226);
                            _manageLIB.ErrorMessageBox_OK_Owner(owner, messageID);
                        }
                        ret = false;
                        break;
                    }
                }
            }
            return ret;
        }
        /// <summary>
        /// Each item's change event is hooked before sorting so later edits in the property grid
        /// refresh the row text and the preview.
        /// </summary>
        protected override void InitForm()
        {
            foreach (PropertyElementArrayItem item in ItemList)
            {
                item.OnListValueChanged += item_OnListValueChanged;
            }

            //Number順ソート
            this.SortList(false);

            // Sorting runs before the base initialisation, so the list is presumably built from
            // the sorted order.
            base.InitForm();
        }
        /// <summary>
        /// Repaints the rows so a changed number or note appears at once, and reloads the preview
        /// for a changed image.
        /// </summary>
        void item_OnListValueChanged(object sender, EventArgs e)
        {
            listView_ItemList.Refresh();
            UpdatePreview();
        }
        /// <summary>
        /// An empty list is rejected with message 225 before any of the base checks run.
        /// </summary>
        protected override bool Verify()
        {
            //リストが0はエラー
            if(ItemList.Count <= 0)
            {
                _manageLIB.ErrorMessageBox_OK_Owner(this, (Int16)225);
                return false;
            }

            return base.Verify();
        }
        protected override void Save()
        {
            // 個数保存
            int Number_Of_InterStates = ItemList.Count;
            // The three properties are written before the per-item loop; the mode is stored as 0
            // for bit mode and 1 for image mode, and the octal flag as 1 or 0.
            ObjDef.SetProperty_Long((UInt16)13020,
                                         Number_Of_InterStates,
                                         0,
                                         true);

            // データモード
            ObjDef.SetProperty_Long((UInt16)9890,
                                         IsBit ? 0 : 1,
                                         0,
                                         true);

            // 表示形式(オクタル)
            ObjDef.SetProperty_Long((UInt16)9891, IsOctalMode ? 1 : 0, 0, true);

            // 書き込み順序を確定させるため、0から順にIndexを書き込んでおく
            for (int i = 0; i < Number_Of_InterStates; i++)
            {
                // Items that are not bitmap items keep whatever Index they already had; for the
                // others Index becomes the list position, e.g. the third row gets 2.
                PropertyElementArrayItem_MultiStateBitmap item = ItemList[i] as PropertyElementArrayItem_MultiStateBitmap;
                if (item != null)
                {
                    item.Index = i;
                    item.SetIndexToAllElements();
                    item.ClearMultiSelect();
                }
            }

            base.Save();
        }

        /// <summary>
        /// Upper bound on the item count: 255 in image mode; in bit mode one default state plus one
        /// per bit, so 17 for 16-bit tags and 33 for 32-bit tags, the same lengths GetBitNoArray
        /// returns.
        /// </summary>
        private int ListItem_Maximum
        {
            get
            {
                if (!IsBit)
                {
                    return 255;
                }
                return IsUse32BitTag ? 33 : 17;
            }
        }
        /// <summary>
        /// Up is enabled when some unselected row lies above the lowest selected-or-not position
        /// below the last selected row; Down when some unselected row follows the first selected
        /// row. Example with five rows: selecting rows 0 and 1 disables Up, since row 0 is
        /// selected; selecting rows 3 and 4 disables Down.
        /// </summary>
        protected override void SetButtonEnable()
        {
            base.SetButtonEnable();

            // 追加は下位クラスで独自実装する
            uiSplitButton_Add.Enabled = (ItemList.Count < ListItem_Maximum);

            button_Delete.Enabled = (listSelectedIndexCollection.Count > 0);

            if (listSelectedIndexCollection.Count > 0)
            {
                List<int> selectedIndices = new List<int>();
                foreach (int v in listSelectedIndexCollection)
                {
                    selectedIndices.Add(v);
                }
                int selectItemMin = selectedIndices.Min();
                int selectItemMax = selectedIndices.Max();

                bool isBottomUpItem = false;
                for (int i = selectItemMax - 1; i >= 0; i--)
                {
                    if (!selectedIndices.Contains(i))
                    {
                        isBottomUpItem = true;
                        break;
                    }
                }
                bool isTopDownItem = false;
                for (int i = selectItemMin + 1; i < GetItemListCount(); i++)
                {
                    if (!selectedIndices.Contains(i))
                    {
                        isTopDownItem = true;
                        break;
                    }
                }
                button_Up.Enabled = isBottomUpItem;
                button_Down.Enabled = isTopDownItem;
            }
            else
            {
                button_Up.Enabled = false;
                button_Down.Enabled = false;
            }
        }
        /// <summary>
        /// Rows map one to one onto ItemList entries, so a list index is also an item index.
        /// </summary>
        protected override int GetItemListCount()
        {
            return ItemList.Count;
        }
        protected override int GetItemIndexFromListIndex(int listIndex)
        {
            return listIndex;
        }
        /// <summary>
        /// Preview icons are cached in the image list by BmpName and added only on first sight, so
        /// two items with the same BmpName show the icon cached for the first.
        /// </summary>
        protected override void SetListItem(ListViewItem listItem, int index)
        {
            PropertyElementArrayItem_MultiStateBitmap item = ItemList[index] as PropertyElementArrayItem_MultiStateBitmap;
            if (item != null)
            {
                if (!imageList_Preview.Images.ContainsKey(item.BmpName))
                {
                    imageList_Preview.Images.Add(item.BmpName, item.PreviewBitmap);
                }
                listItem.ImageIndex = imageList_Preview.Images.IndexOfKey(item.BmpName);
                listItem.SubItems[0].Text = "";
                listItem.SubItems[1].Text = GetNumberString(item.Number);
                listItem.SubItems[2].Text = item.Note;
            }
        }
        /// <summary>
        /// Keeps the large preview in step with the selection after the base selection handling has
        /// run.
        /// </summary>
        protected override void OnItemListSelectionChanged()
        {
            base.OnItemListSelectionChanged();
            UpdatePreview();
        }
        /// <summary>
        /// Shows the full-size original bitmap only when exactly one row is selected; with none or
        /// several the preview stays empty.
        /// </summary>
        protected void UpdatePreview()
        {
            pictureBox_Preview.Image = null;
            if (listSelectedIndexCollection.Count == 1)
            {
                int itemIndex = GetItemIndexFromListIndex(listSelectedIndexCollection[0]);
                if (ItemList != null && 0 <= itemIndex && itemIndex < ItemList.Count)
                {
                    PropertyElementArrayItem_MultiStateBitmap item = (PropertyElementArrayItem_MultiStateBitmap)ItemList[itemIndex];
                    pictureBox_Preview.Image = item.OriginalBitmap;
                }
            }
        }

        /// <summary>
        /// Adding through the base path is left unchanged; image imports use AddExec(string)
        /// instead.
        /// </summary>
        protected override void AddExec()
        {
            base.AddExec();
        }
        /// <summary>
        /// Runs only when items exist, rows are selected and the user confirms message 10202;
        /// afterwards the first row is selected and the editor grid is cleared when nothing is
        /// left.
        /// </summary>
        protected override void DeleteExec()
        {
            if (ItemList.Count > 0 && listView_ItemList.SelectedIndices.Count > 0
            && _manageLIB.MessageBox_OKCancel_Owner(this, "STRING", (short)10202) == DialogResult.OK)
            {
                List<int> selectedIndices = new List<int>();
                foreach (int index in listView_ItemList.SelectedIndices)
                {
                    selectedIndices.Add(index);
                }
                // Removing from the highest index down keeps the remaining indexes valid, e.g.
                // selecting rows 1 and 3 removes 3 first, then 1.
                selectedIndices.Sort();
                selectedIndices.Reverse();
                foreach (int index in selectedIndices)
                {
                    ItemList.RemoveAt(index);
                }
                SetListSize(GetItemListCount());
                SelectItemList(0);
                if (GetItemListCount() <= 0)
                {
                    uiPropertyGrid_Editor.Clear();
                }
                SetButtonEnable();
            }
        }
        /// <summary>
        /// Swaps the items' positions and also their numbers, so the numbers stay in list order and
        /// only the images and notes move. Example: A (number 1) at 0 and B (number 2) at 1 become
        /// B with number 1 at 0 and A with number 2 at 1. Returns false for out-of-range or equal
        /// indexes.
        /// </summary>
        protected override bool SwapItem(int indexA, int indexB)
        {
            bool ret = false;
            if (0 <= indexA && indexA < GetItemListCount() && 0 <= indexB && indexB < GetItemListCount() && indexA != indexB)
            {
                PropertyElementArrayItem_MultiStateBase itemA = (PropertyElementArrayItem_MultiStateBase)ItemList[indexA];
                PropertyElementArrayItem_MultiStateBase itemB = (PropertyElementArrayItem_MultiStateBase)ItemList[indexB];
                // Item間で値を交換する
                uint swapTemp = itemA.Number;
                itemA.Number = itemB.Number;
                itemB.Number = swapTemp;
                // Itemリストで入れ替える
                ItemList[indexA] = itemB;
                ItemList[indexB] = itemA;
                ret = true;
            }

            return ret;
        }
        protected override void UpExec()
        {
            UpDownExec(true);
        }
        protected override void DownExec()
        {
            UpDownExec(false);
        }


        /// <summary>
        /// Bit mode is on when the Bit Number radio is checked. The setter suppresses validation so
        /// code that loads saved settings does not prompt or convert items, although the data
        /// format group is still enabled or disabled by the radio handler.
        /// </summary>
        public bool IsBit
        {
            get { return radioButton_BitNo.Checked; }
            set
            {
                NumberModeValidateEnable = false;
                try
                {
                    if (value)
                    {
                        radioButton_BitNo.Checked = true;
                    }
                    else
                    {
                        radioButton_ImageNo.Checked = true;
                    }
                }
                finally
                {
                    NumberModeValidateEnable = true;
                }
            }

        }
        /// <summary>
        /// Both mode radios share this handler; on a switch it fires for the one being cleared and
        /// the one being checked, and only the checked one does any work.
        /// </summary>
        private void radioButton_BitNo_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton radioButton = sender as RadioButton;
            if (radioButton != null)
            {
                if (radioButton.Checked)
                {
                    groupBox_DataFormat.Enabled = IsBit;
                    if (NumberModeValidateEnable)
                    {
                        // The first call only reports whether any item is invalid for bit mode;
                        // IsBit already reflects the new radio state here. Switching to image mode
                        // skips this check.
                        if ((IsBit) && (EraseOutRangeItem(false)))
                        {
                            if (_manageLIB.MessageBox_OKCancel_Owner(this, "STRING", (short)10512) == DialogResult.OK)
                            {
                                // 範囲外削除実施
                                EraseOutRangeItem(true);
                            }
                            else
                            {
                                // ImageNo設定
                                NumberModeValidateEnable = false;
                                try
                                {
                                    // Cancel reverts to image mode with validation suppressed, so
                                    // the re-entrant handler call only updates the group state and
                                    // no item is converted.
                                    radioButton_ImageNo.Checked = true;
                                }
                                finally
                                {
                                    NumberModeValidateEnable = true;
                                }
                                return;
                            }
                        }

                        // ユーザーがビット番号/イメージ番号表示モードを切り替えた際の動作

                        // ItemNoを実際のビット表現に合わせて変更処理
                        SetBitModeToItems();

                        // アイテムが選択されている場合は、最初のアイテムを選択する
                        listView_ItemList.SelectedIndices.Clear();
                        if (listView_ItemList.Items.Count > 0)
                        {
                            listView_ItemList.SelectedIndices.Add(0);
                        }
                        UpdateList();
                        SetButtonEnable();
                    }
                }
            }
        }
        /// <summary>
        /// Pushes the form's current numbering mode into every bitmap item and has each item
        /// convert and refresh its own values; items of other types are skipped.
        /// </summary>
        protected void SetBitModeToItems()
        {
            foreach (PropertyElementArrayItem_MultiStateBase item in ItemList)
            {
                PropertyElementArrayItem_MultiStateBitmap pItem = item as PropertyElementArrayItem_MultiStateBitmap;
                if (pItem != null)
                {
                    pItem.IsBitMode = IsBit;
                    pItem.MoveValue();
                    pItem.UpdateElements();
                }
            }
        }

        /// <summary>
        /// Octal is on when the Octal radio is checked. Unlike IsBit, the setter does not suppress
        /// the handler, so setting it also updates the items and list when ItemList is already set.
        /// </summary>
        public bool IsOctalMode
        {
            get { return radioButton_Octal.Checked; }
            set 
            {
                if (value)
                {
                    radioButton_Octal.Checked = true; 
                }
                else
                {
                    radioButton_Decimal.Checked = true;
                }
            }
        }
        /// <summary>
        /// Shared by both format radios; the checked one copies the octal flag to every multi-state
        /// item and refreshes the rows. It does nothing while ItemList is null.
        /// </summary>
        private void radioButton_Decimal_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton radioButton = sender as RadioButton;
            if (radioButton != null)
            {
                if (radioButton.Checked)
                {
                    if (ItemList != null)
                    {
                        foreach (PropertyElementArrayItem item in ItemList)
                        {
                            PropertyElementArrayItem_MultiStateBase pItem = item as PropertyElementArrayItem_MultiStateBase;
                            if (pItem != null)
                            {
                                pItem.IsOctalMode = IsOctalMode;
                            }
                        }
                        // 表示形式に合わせて画面リスト値を更新する
                        UpdateList();
                    }
                }
            }
        }
        private string GetNumberString(uint number)
        {
            return GetNumberString(number, IsBit, IsOctalMode, AssociatedTagDataType);
        }

        /// <summary>
        /// In bit mode 0 shows "Default"; any other value shows the number of right shifts needed
        /// to reach 1 or less, so 8 (8→4→2→1) shows 3 and 1024 shows 10, or 12 in octal. Image mode
        /// ignores octal: INT16 and INT32 reinterpret the low bits as signed, so 65535 as INT16
        /// shows -1; other types show the unsigned value.
        /// </summary>
        private string GetNumberString(uint number, bool isBitMode, bool isOctalMode, TagDataType tagDataType)
        {
            string ret = "";
            if (isBitMode)
            {
                if (number == 0)
                {
                    object tmp = "Default";
                    ret = Convert.ToString(tmp);
                }
                else
                {
                    uint tmpNumber = number;
                    int bitNumber;

                    // カレンダーポジションはTagDataTypeがｉｎｔ３２なのに対して、NumberのＴＹＰＥがｕｉｎｔ３２
                    for (bitNumber = 0; bitNumber < 32; bitNumber++)
                    {
                        // For a value that is not a power of two this gives the highest set bit,
                        // e.g. 12 (12→6→3→1) also shows 3.
                        if (tmpNumber <= 1)
                        {
                            break;
                        }
                        tmpNumber >>= 1;
                    }

                    ret = Convert.ToString(bitNumber, (isOctalMode ? 8 : 10));
                }
            }
            else
            {
                switch(tagDataType)
                {
                case TagDataType.TYPE_INT16:
                    {
                    short tmpNumber = (short)number;
                    ret = tmpNumber.ToString();
                    }
                    break;

                case TagDataType.TYPE_INT32:
                    {
                    int tmpNumber = (int)number;
                    ret = tmpNumber.ToString();
                    }
                    break;
                default:
                    ret= number.ToString();
                    break;
                }
            }
            return ret;
        }

        protected bool IsUse32BitTag
        {
            get { return GetIsUse32BitTag(AssociatedTagDataType); }
        }
        /// <summary>
        /// Only the three 32-bit tag types count as 32-bit; every other value, including unknown
        /// ones, falls back to 16-bit.
        /// </summary>
        public static bool GetIsUse32BitTag(TagDataType associatedTagDataType)
        {
            switch (associatedTagDataType)
            {
                case TagDataType.TYPE_INT32:
                case TagDataType.TYPE_UINT32:
                case TagDataType.TYPE_BCD32:
                    return true;

                case TagDataType.TYPE_INT16:
                case TagDataType.TYPE_UINT16:
                case TagDataType.TYPE_BCD16:
                default:
                    return false;
            }
        }
        /// <summary>
        /// Lists every valid bit-mode number: entry 0 is 0 for the default state, and entry i is
        /// 2^(i-1). A 16-bit tag yields 0, 1, 2 … 32768 (17 entries); a 32-bit tag goes up to
        /// 2147483648 (33 entries). Powers of two are exact in double, so the conversion back to
        /// UInt32 loses nothing.
        /// </summary>
        public static UInt32[] GetBitNoArray(bool isUse32BitTag)
        {
            UInt32 bitNoLength = isUse32BitTag ? 33u : 17U;
            UInt32[] array = new UInt32[bitNoLength];
            for (UInt32 i = 0; i < bitNoLength; i++)
            {
                array[i] = (i < 1) ? i : Convert.ToUInt32(Math.Pow((double)2, i - 1));
            }
            return array;
        }
        /// <summary>
        /// With isEraseExecute false it only reports whether any item is invalid for the current
        /// mode and stops at the first hit. With true it collects every invalid item, removes them
        /// after the loop so the list is not changed while it is being enumerated, then refreshes
        /// and selects the first row.
        /// </summary>
        private bool EraseOutRangeItem(bool isEraseExecute)
        {
            bool anyChange = false;
            UInt32[] bitNoArray = GetBitNoArray(GetIsUse32BitTag(AssociatedTagDataType));
            List<PropertyElementArrayItem_MultiStateBase> differenceItemList = new List<PropertyElementArrayItem_MultiStateBase>();
            foreach (PropertyElementArrayItem_MultiStateBase item in ItemList)
            {
                if (EraseOutRangeItem(_manageLIB, item, AssociatedTagDataType, IsBit, bitNoArray))
                {
                    anyChange = true;
                    if (!isEraseExecute)
                    {
                        break;
                    }
                    differenceItemList.Add(item);
                }
            }
            if (isEraseExecute)
            {
                if (anyChange && differenceItemList.Count > 0)
                {
                    foreach (PropertyElementArrayItem_MultiStateBase item in differenceItemList)
                    {
                        ItemList.Remove(item);
                    }
                    // 親リスト更新
                    UpdateList();
                    // 先頭アイテムが選択されている場合は、最初のアイテムを選択する
                    listView_ItemList.SelectedIndices.Clear();
                    if (listView_ItemList.Items.Count > 0)
                    {
                        listView_ItemList.SelectedIndices.Add(0);
                    }
                }
            }
            return anyChange;
        }
        /// <summary>
        /// Despite its name this only tests one item and returns true when it is out of range. In
        /// bit mode BCD tag values are first decoded with BCDToUInt and then must match an entry of
        /// bitNoArray; in image mode the number must lie within the library's tag limits.
        /// </summary>
        public static bool EraseOutRangeItem(ManagedLibrary _manageLIB, PropertyElementArrayItem_MultiStateBase item, TagDataType associatedTagDataType, bool isBit, uint[] bitNoArray)
        {
            bool anyChange = false;
            bool res = false;
            if (isBit)
            {
                UInt32 checkNumber = item.Number;
                if (associatedTagDataType == TagDataType.TYPE_BCD16 || associatedTagDataType == TagDataType.TYPE_BCD32)
                {
                    checkNumber = ManagedLibrary.BCDToUInt(item.Number);
                }
                res = ValidateBitNumber(checkNumber, ref bitNoArray);
            }
            else
            {
                res = ValidateImageNumber(item.Number, _manageLIB, associatedTagDataType);
            }
            if (!res)
            {
                anyChange = true;
            }
            return anyChange;
        }
        /// <summary>
        /// A linear membership test; the array is only read.
        /// </summary>
        private static bool ValidateBitNumber(UInt32 number, ref uint[] bitNoArray)
        {
            bool res = false;
            foreach (uint item in bitNoArray)
            {
                if (item == number)
                {
                    res = true;
                    break;
                }
            }
            return res;
        }
        /// <summary>
        /// The number is compared as its unsigned value against the library's minimum and maximum
        /// for the tag type; with no library every number is treated as out of range.
        /// </summary>
        private static bool ValidateImageNumber(UInt32 number, ManagedLibrary _manageLIB, TagDataType associatedTagDataType)
        {
            bool res = false;
            if (null != _manageLIB)
            {
                double min = _manageLIB.TagMinValue(associatedTagDataType);
                double max = _manageLIB.TagMaxValue(associatedTagDataType);
                double target = number;
                if (min <= target && target <= max)
                {
                    res = true;
                }
            }
            return res;
        }

        /// <summary>
        /// イメージの追加方法
        /// </summary>
        private enum AddImageMode
        {
            AddFromDisk,
            AddFromSymbol,
            AddFromClipboard,
        }
        /// <summary>
        /// Backing field for AddMode; set it through the property so the menu check marks stay in
        /// step.
        /// </summary>
        private AddImageMode _AddMode;
        /// <summary>
        /// The current source for the split button's main click; the setter checks exactly the
        /// matching menu item.
        /// </summary>
        private AddImageMode AddMode
        {
            get
            {
                return _AddMode;
            }
            set
            {
                _AddMode = value;
                diskToolStripMenuItem.Checked = AddImageMode.AddFromDisk == value;
                symbolFactoryToolStripMenuItem.Checked = AddImageMode.AddFromSymbol == value;
                clipboardToolStripMenuItem.Checked = AddImageMode.AddFromClipboard == value;
            }
        }
        /// <summary>
        /// Each menu choice runs its import at once and also becomes the default for later clicks
        /// on the split button.
        /// </summary>
        private void diskToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AddFromDisc();
            AddMode = AddImageMode.AddFromDisk;
        }
        private void symbolFactoryToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CallSymbolFactory();
            AddMode = AddImageMode.AddFromSymbol;
        }
        private void clipboardToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AddFromClipBoard();
            AddMode = AddImageMode.AddFromClipboard;
        }

        /// <summary>
        /// Builds a new bitmap item from an imported image file name and gives it the form's
        /// current mode, octal flag and tag type. The number is chosen before the item joins
        /// ItemList, so the duplicate search sees only existing items.
        /// </summary>
        private void AddExec(string fileName)
        {
            // リストに信頼できる値を設定
            PropertyElementArrayItem_MultiStateBitmap item = new PropertyElementArrayItem_MultiStateBitmap();
            item.Init(_manageLIB);
            
            item.Index = ItemList.Count;
            item.ObjDef = ObjDef;
            item.AssociatedTagDataType = AssociatedTagDataType;
            item.LoadValues();
            item.InitValue();
            item.BmpName = fileName;
            item.IsBitMode = IsBit;
            item.IsOctalMode = IsOctalMode;
            item.Number = GetInsertNumber();
            item.UpdateElements();
            item.OnListValueChanged += item_OnListValueChanged;

            // Itemの追加
            ItemList.Add(item);

            //数値でSort
            this.SortList(false);

            //現在追加したビットNoを表示位置
            int dspnumber = listView_ItemList.Items.Count - 1;
            // The sort can move the new item, so its row is found by reference; if it is not found
            // the last row is used.
            for (int i = 0; i < ItemList.Count; i++)
            {
                if (ItemList[i] == item)
                {
                    dspnumber = i;
                    break;
                }
            }

            // リストの更新とセレクト
            UpdateList();
            SelectItemList(dspnumber);

            // ボタン状態の更新
            SetButtonEnable();
        }
        private void AddFromDisc()
        {
            string fileName = "";
            // The item is added only when the static reader reports success and supplies a file
            // name.
            if (UIBitmapSelector_OnList.ReadImageFromDisc_Static(ref fileName, _manageLIB, this))
            {
                AddExec(fileName);
            }
        }
        /// <summary>
        /// The symbol factory runs separately; the timer (200 ms interval) polls for it to finish
        /// and then imports its result from the clipboard.
        /// </summary>
        private void CallSymbolFactory()
        {
            _manageLIB.CallSymbolFactory();
            timer_SymbolFactory.Start();
        }
        private void AddFromClipBoard()
        {
            string fileName = "";
            if (UIBitmapSelector_OnList.ReadImageFromClipboard_Static(ref fileName, _manageLIB, this))
            {
                AddExec(fileName);
            }
        }
        /// <summary>
        /// Until CheckSymbolFactory reports true, or while the library is null, the timer keeps
        /// ticking and nothing is imported.
        /// </summary>
        private void timer_SymbolFactory_Tick(object sender, EventArgs e)
        {
            if (null != _manageLIB && _manageLIB.CheckSymbolFactory())
            {
                AddFromClipBoard();
                bool TopMostTemp = TopMost;
                try
                {
                    // TopMost is set briefly and then restored so the dialog comes back in front
                    // of the symbol factory window without staying on top.
                    TopMost = true;
                    BringToFront();
                }
                finally
                {
                    TopMost = TopMostTemp;
                }
                // The timer stops only after a finished symbol factory run has been handled, so
                // each launch produces at most one import.
                timer_SymbolFactory.Enabled = false;
            }
        }

        /// <summary>
        /// The main part of the split button repeats whichever source was last chosen from its
        /// drop-down menu.
        /// </summary>
        private void uiSplitButton_Add_ButtonClick(object sender, EventArgs e)
        {
            switch (AddMode)
            {
                case AddImageMode.AddFromDisk:
                    AddFromDisc();
                    break;
                case AddImageMode.AddFromSymbol:
                    CallSymbolFactory();
                    break;
                case AddImageMode.AddFromClipboard:
                    AddFromClipBoard();
                    break;
            }
        }

        /// <summary>
        /// Only bitmap items take part; the first match returns true.
        /// </summary>
        private bool FindNumberFromItemList(uint number)
        {
            foreach (PropertyElementArrayItem item in ItemList)
            {
                PropertyElementArrayItem_MultiStateBitmap item2 = item as PropertyElementArrayItem_MultiStateBitmap;
                if ((item2 != null) && (item2.Number == number))
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// The search for a free number starts at the number of the first selected row, or at 0
        /// when nothing is selected.
        /// </summary>
        private uint GetInsertNumber()
        {
            uint insertNumber = 0;
            if (listView_ItemList.SelectedIndices.Count > 0)
            {
                int selectedIndex = listView_ItemList.SelectedIndices[0];
                if (0 <= selectedIndex && selectedIndex < ItemList.Count)
                {
                    PropertyElementArrayItem_MultiStateBitmap item = ItemList[selectedIndex] as PropertyElementArrayItem_MultiStateBitmap;
                    if (item != null)
                    {
                        insertNumber = item.Number;
                    }
                }
            }
            return GetInsertNumber(insertNumber);
        }
        /// <summary>
        /// Steps through candidates until one is unused or the loop wraps back to the start. In bit
        /// mode 0 steps to 1 and then doubles, wrapping to 0 at the top bit: with 0, 1 and 2 used,
        /// starting at 0 gives 4. In image mode the value is incremented and wraps to the tag
        /// minimum at the maximum: with 5 and 6 used, starting at 5 gives 7. If every candidate is
        /// taken, the starting number is returned.
        /// </summary>
        private uint GetInsertNumber(uint insertNumber)
        {
            uint firstNumber = insertNumber;
            double max = Convert.ToInt64(_manageLIB.TagMaxValue(AssociatedTagDataType));
            double min = Convert.ToInt64(_manageLIB.TagMinValue(AssociatedTagDataType));
            do
            {
                uint oldInsertNumber = insertNumber;
                if (!FindNumberFromItemList(insertNumber))
                {
                    //inserNumberがなければ終了
                    break;
                }
                if (IsBit)
                {
                    if (insertNumber == 0)
                    {
                        insertNumber = 1;
                    }
                    else
                    {
                        // The top bit is 0x8000 for 16-bit tags and 0x80000000 for 32-bit tags;
                        // doubling past it would overflow, so the search wraps to 0 instead.
                        uint bitMax = IsUse32BitTag ? 0x80000000u : 0x8000u;
                        if (insertNumber >= bitMax)
                        {
                            insertNumber = 0;
                        }
                        else
                        {
                            insertNumber <<= 1;
                        }
                    }
                }
                else
                {
                    if (AssociatedTagDataType == TagDataType.TYPE_INT16)
                    {
                        // Signed tag types compare the reinterpreted signed value with the
                        // maximum, so a stored negative number is not mistaken for a value above
                        // it.
                        Int16 work = (Int16)insertNumber;
                        if (work >= max)
                        {
                            insertNumber = (uint)Convert.ToInt16(min);
                        }
                    }
                    else if (AssociatedTagDataType == TagDataType.TYPE_INT32)
                    {
                        Int32 work = (Int32)insertNumber;
                        if (work >= max)
                        {
                            insertNumber = (uint)Convert.ToInt32(min);
                        }
                    }
                    else if (insertNumber >= max)
                    {
                        insertNumber = Convert.ToUInt32(min);
                    }
                    //上記処理をせずに++することもできるが、最大値を超えて超えて一周したとき等に
                    //変な値になるため上記処理を入れてある。
                    if (insertNumber == oldInsertNumber)
                    {
                        // The increment is skipped after a wrap, so the minimum itself is tested
                        // on the next pass.
                        insertNumber++;
                    }
                }
            }
            while (insertNumber != firstNumber);
            return insertNumber;
        }
    }
}
