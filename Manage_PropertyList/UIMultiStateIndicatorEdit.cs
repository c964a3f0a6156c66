/*
 * Edits a list of multi-state indicator entries, each keyed by a number that is either a bit value
 * or a plain value (the "image number" mode), with bit positions shown in decimal or octal.
 * ShowArrayItemEditDialog installs VerifyNumber as the shared duplicate check only while the
 * dialog runs. InitForm fills the language list, hooks item events and sorts, before the base form
 * takes over. Add, delete and swap work on ItemList, whose set entries are counted only up to the
 * first unset slot. The two radio groups are the only store of IsBit and IsOctalMode: switching
 * them retags every item and can erase entries that the new mode rejects, and Save writes both
 * flags to ObjDef and re-stamps each slot's Index.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using PPGLIB_Managed;

namespace Manage_PropertyList
{
    /// <summary>
    /// Multi-State Indicator編集画面
    /// </summary>
    public partial class UIMultiStateIndicatorEdit : UIArrayItemEditForm
    {
        #region private data

        /// <summary>
        /// Library used for message boxes, the language list and tag min/max values; it must be
        /// assigned before the dialog is shown, because InitForm, Verify, DeleteExec and the number
        /// helpers call it without a null check.
        /// </summary>
        public ManagedLibrary _manageLIB;

        #endregion

        #region control methods

        /// <summary>
        /// Object whose property values are read in InitForm (display language index) and written
        /// in Save (number and radix mode).
        /// </summary>
        public ObjDefine ObjDef { get; set; }
        /// <summary>
        /// Type of the tag the indicator is bound to; it decides 16- versus 32-bit bit limits, how
        /// numbers print in number mode, and the min/max range used when picking a number for a new
        /// entry.
        /// </summary>
        public TagDataType AssociatedTagDataType { get; set; }
        /// <summary>
        /// Guard flag: while false, the mode radio handler only toggles groupBox_DataFormat and
        /// skips the range check, erase prompt and item update; it is dropped only inside
        /// try/finally so it is always restored.
        /// </summary>
        private bool NumberModeValidateEnable = true;

        /// <summary>
        /// Constructor
        /// </summary>
        public UIMultiStateIndicatorEdit()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 配列項目編集ダイアログ表示
        /// </summary>
        /// <param name="owner">このダイアログの持ち主を表すIWin32Ownerを実装したオブジェクト。nullは可</param>
        /// <returns></returns>
        public override bool ShowArrayItemEditDialog(IWin32Window owner = null)
        {
            // 数値の重複が無いことをチェックするデリゲートを設定する
            PropertyElementArrayItem_MultiStateBase.VerifyNumberExec = VerifyNumber;
            // The delegate is a static member of PropertyElementArrayItem_MultiStateBase, so it is
            // shared by all items; it is set before the base dialog opens so edits made in the
            // grid are checked against this list.
            try
            {
                return base.ShowArrayItemEditDialog(owner);
            }
            finally
            {
                // Cleared in finally so the check is removed even when the dialog throws, leaving
                // no reference to this form behind.
                PropertyElementArrayItem_MultiStateBase.VerifyNumberExec = null;
            }
        }

        /// <summary>
        /// 数値の重複チェック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="value"></param>
        /// <param name="isShowErrorDlg"></param>
        /// <param name="owner"></param>
        /// <returns></returns>
        protected bool VerifyNumber(PropertyElementArrayItem_MultiStateBase sender, uint value, bool isShowErrorDlg, IWin32Window owner)
        {
            // The foreach casts every ItemList element to
            // PropertyElementArrayItem_MultiStateIndicator, so the list is expected to hold only
            // that type, set or not.
            foreach (PropertyElementArrayItem_MultiStateIndicator item in ItemList)
            {
                // The sender is skipped so re-entering an item's own number is not a duplicate,
                // and unset slots never count; e.g. items numbered 1 and 2, editing the first to 2
                // matches the second and fails.
                if (item != sender
                    && item.IsSet
                    && item.Number == value)
                {
                    // 数値が入力済み
                    if (isShowErrorDlg)
                    {
                        // The message number depends only on the current mode; the dialog is
                        // optional, but the result is false either way.
                        short msg_no = (IsBit) ? (short)144 : (short)145;
                        _manageLIB.ErrorMessageBox_OK_Owner(owner, msg_no);
                    }
                    return false;
                }
            }
            // Reached when no other set item carries the value, including when the list has no set
            // items at all.
            return true;
        }

        /// <summary>フォーム初期化</summary>
        protected override void InitForm()
        {
            // フォーム部品初期化
            List<LANGINFO> langList = _manageLIB.ArrayLangInfo;
            // Languages are added in ArrayLangInfo order, so a combo index equals a position in
            // that list; the stored index assigned next must be within that count, otherwise the
            // ComboBox throws, and the assignment fires comboBox_Language_SelectedIndexChanged,
            // which pushes the language to every item.
            foreach (LANGINFO lang in langList)
            {
                comboBox_Language.Items.Add(lang.Name);
            }

            // 表示言語
            comboBox_Language.SelectedIndex = ObjDef.GetProperty_Long(8696, 0);

            // 配列項目リストにイベントハンドラをセットする
            foreach (PropertyElementArrayItem item in ItemList)
            {
                // Each item raises OnListValueChanged when its values change, so the list view is
                // repainted as the grid edits the item; the handlers are added here and not
                // removed in this form.
                item.OnListValueChanged += item_OnListValueChanged;
            }

            // リストを並び替える
            SortList(false);

            // Called last, after the language is applied, handlers are attached and the list is
            // sorted.
            base.InitForm();
        }

        /// <summary>
        /// リスト値変更イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void item_OnListValueChanged(object sender, EventArgs e)
        {
            // Only repaints the list view control; the row texts are rebuilt by UpdateList, which
            // this handler does not call.
            listView_ItemList.Refresh();
        }

        /// <summary>
        /// Rejects a list with no set entries with an error message before any of the base checks
        /// run.
        /// </summary>
        protected override bool Verify()
        {
            // 配列項目リストが空かチェックする
            if (GetItemListCount() <= 0)
            {
                // Shown with this form as owner; the dialog stays open because false is returned.
                _manageLIB.ErrorMessageBox_OK_Owner(this, 143);
                return false;
            }

            return base.Verify();
        }

        /// <summary>
        /// Fixed slot count taken from the item class; Save and the counting loops index ItemList
        /// from 0 to MAX_ARRAY - 1, so ItemList must hold at least that many entries.
        /// </summary>
        public int MAX_ARRAY
        {
            get
            {
                return PropertyElementArrayItem_MultiStateIndicator.MAX_ARRAY;
            }
        }

        /// <summary>
        /// Writes the mode flags first: property 9890 gets 0 in bit mode and 1 in number mode, and
        /// property 9891 gets 1 for octal and 0 for decimal.
        /// </summary>
        protected override void Save()
        {
            // ビット数かどうか
            ObjDef.SetProperty_Long(9890, (IsBit) ? 0 : 1);

            // 進数
            ObjDef.SetProperty_Long(9891, (IsOctalMode) ? 1 : 0);

            // 配列項目リストを変換してプロパティに保存する
            for (int i = 0; i < MAX_ARRAY; ++i)
            {
                PropertyElementArrayItem_MultiStateIndicator item = ItemList[i] as PropertyElementArrayItem_MultiStateIndicator;
                if (item != null)
                {
                    // Swaps and sorts move items between slots, so each item is re-stamped with
                    // its current slot before the base save runs.
                    item.Index = i;
                    item.SetIndexToAllElements();
                    item.ClearMultiSelect();
                }
            }

            base.Save();
        }

        #endregion // #region control methods

        #region リスト操作

        /// <summary>
        /// リストに登録できる最大値
        /// </summary>
        private int ListItem_Maximum
        {
            // Maximum number of entries the Add button allows; in bit mode it equals the length of
            // GetBitNoArray, e.g. an Int16 tag gives 17 (0 for Default plus 16 bit values) and an
            // Int32 tag gives 33.
            get
            {
                if (!IsBit)
                {
                    // 数値モード
                    return MAX_ARRAY;
                }
                // Both values count the Default entry 0 plus one entry per bit of the tag.
                return (IsUse32BitTag) ? 33 : 17;
            }
        }

        /// <summary>
        /// ボタンの状態を更新する
        /// </summary>
        protected override void SetButtonEnable()
        {
            // The base settings are applied first and then overridden for Add, Delete, Up and
            // Down.
            base.SetButtonEnable();

            // 追加ボタン
            button_Add.Enabled = GetItemListCount() < ListItem_Maximum;

            // 削除ボタン
            button_Delete.Enabled = listSelectedIndexCollection.Count > 0;

            // 上下ボタン
            if (listSelectedIndexCollection.Count > 0)
            {
                // Selected rows are copied into a list so Min, Max and Contains can be used on
                // them.
                List<int> indices = new List<int>();

                foreach (int index in listSelectedIndexCollection)
                {
                    indices.Add(index);
                }

                int minIndex = indices.Min();
                int maxIndex = indices.Max();

                // アイテムの上
                bool isEnabledUp = false;
                // Up is allowed when some unselected row lies above the lowest selected row; e.g.
                // rows {0,1} selected gives maxIndex 1 and row 0 is selected, so Up is off, while
                // {0,2} finds row 1 free, so Up is on.
                for (int index = maxIndex - 1; index >= 0; --index)
                {
                    if (!indices.Contains(index))
                    {
                        isEnabledUp = true;
                        break;
                    }
                }

                // アイテムの下
                bool isEnabledDown = false;
                // Down mirrors Up: some unselected row must lie below the highest selected row;
                // e.g. in a 5-row list with {3,4} selected, minIndex is 3 and row 4 is selected,
                // so Down is off.
                for (int index = minIndex + 1; index < GetItemListCount(); ++index)
                {
                    if (!indices.Contains(index))
                    {
                        isEnabledDown = true;
                        break;
                    }
                }

                button_Up.Enabled = isEnabledUp;
                button_Down.Enabled = isEnabledDown;
            }
            else
            {
                button_Up.Enabled = false;
                button_Down.Enabled = false;
            }

        }

        /// <summary>
        /// Counts only the leading run of set slots and stops at the first unset or non-indicator
        /// slot; e.g. set, set, unset, set gives 2, so set entries must sit at the front of
        /// ItemList to be counted.
        /// </summary>
        protected override int GetItemListCount()
        {
            int count = 0;

            for (int i = 0; i < MAX_ARRAY; ++i)
            {
                PropertyElementArrayItem_MultiStateIndicator item = ItemList[i] as PropertyElementArrayItem_MultiStateIndicator;
                if (item != null && item.IsSet)
                {
                    ++count;
                }
                else
                {
                    break;
                }
            }

            return count;
        }

        /// <summary>
        /// Maps a list row to its ItemList slot within that same leading run, which yields the row
        /// number itself; a row at or beyond the run returns -1.
        /// </summary>
        protected override int GetItemIndexFromListIndex(int listIndex)
        {
            int count = 0;

            for (int i = 0; i < MAX_ARRAY; ++i)
            {
                PropertyElementArrayItem_MultiStateIndicator item = ItemList[i] as PropertyElementArrayItem_MultiStateIndicator;
                if (item != null && item.IsSet)
                {
                    if (listIndex == count)
                    {
                        return i;
                    }

                    ++count;
                }
                else
                {
                    break;
                }
            }

            return -1;
        }

        /// <summary>
        /// Sub-item positions follow the columns: 0 number, 1 message, then text color, text blink,
        /// BG color, BG blink, log and text size, matching the six columns the designer appends
        /// after the number and message columns.
        /// </summary>
        protected override void SetListItem(ListViewItem listItem, int index)
        {
            PropertyElementArrayItem_MultiStateIndicator item = ItemList[index] as PropertyElementArrayItem_MultiStateIndicator;
            if (item != null)
            {
                // Must be false for the per-sub-item BackColor set below to be drawn, because
                // WinForms otherwise paints sub-items with the row's style.
                listItem.UseItemStyleForSubItems = false;

                listItem.SubItems[0].Text = GetNumberString(item.Number);

                // Line breaks in the message are replaced by spaces so a multi-line text fits one
                // list row.
                listItem.SubItems[1].Text = item.Text.Replace("\r\n", " ");

                // The color columns show the color as the cell background and leave the text
                // empty.
                listItem.SubItems[2].BackColor = ManagedLibrary.GetColor(item.TextColor);
                listItem.SubItems[3].Text = PrintFormat.Format_Boolean_YesNo(item.TextBlink);
                listItem.SubItems[4].BackColor = ManagedLibrary.GetColor(item.BackColor);
                listItem.SubItems[5].Text = PrintFormat.Format_Boolean_YesNo(item.BackBlink);
                listItem.SubItems[6].Text = PrintFormat.Format_Boolean_YesNo(item.IsLog);
                listItem.SubItems[7].Text = ManagedLibrary.GetFontSizeString(item.FontInfo);
            }
        }

        /// <summary>
        /// The number is chosen before any slot changes, so GetInsertNumber sees only the existing
        /// entries; the first unset slot then receives the new entry.
        /// </summary>
        protected override void AddExec()
        {
            uint insertNumber = GetInsertNumber();

            for (int i = 0; i < MAX_ARRAY; ++i)
            {
                PropertyElementArrayItem_MultiStateIndicator item
                    = ItemList[i] as PropertyElementArrayItem_MultiStateIndicator;
                if (item != null && !item.IsSet)
                {
                    // The tag type is given before InitValue runs; the mode, set flag and number
                    // are applied after the reset, followed by UpdateElements.
                    item.AssociatedTagDataType = AssociatedTagDataType;
                    item.InitValue();
                    item.IsBitMode = IsBit;
                    item.IsSet = true;
                    item.Number = insertNumber;
                    item.UpdateElements();

                    // Sorting can move the new entry to another slot, so it is located again by
                    // its number below instead of by i.
                    SortList(false);
                    UpdateList();

                    // 追加したアイテムを選択する
                    for (int j = 0; j < MAX_ARRAY; ++j)
                    {
                        PropertyElementArrayItem_MultiStateIndicator cmpItem
                            = ItemList[j] as PropertyElementArrayItem_MultiStateIndicator;
                        if (cmpItem.IsSet
                            && cmpItem.Number == insertNumber)
                        {
                            SelectItemList(j);
                            break;
                        }
                    }

                    // Returning here adds one entry per call; when every slot is set, the loop
                    // ends and nothing is added.
                    SetButtonEnable();
                    return;
                }
            }
        }

        /// <summary>
        /// 項目のクリア処理
        /// </summary>
        /// <param name="index"></param>
        protected void EraseExec(int index)
        {
            // Out-of-range indices and non-indicator slots are ignored; the slot is reset and
            // marked unset but not removed, so its position stays empty until the caller re-sorts.
            if (0 <= index && index < ItemList.Count)
            {
                PropertyElementArrayItem_MultiStateIndicator item
                    = ItemList[index] as PropertyElementArrayItem_MultiStateIndicator;
                if (item != null)
                {
                    item.InitValue();
                    item.IsSet = false;
                }
            }
        }

        /// <summary>
        /// Nothing happens on an empty list or without a selection.
        /// </summary>
        protected override void DeleteExec()
        {
            if (ItemList.Count <= 0
                || listView_ItemList.SelectedIndices.Count <= 0)
            {
                return;
            }

            // Nothing is erased unless the user confirms with OK.
            if (_manageLIB.MessageBox_OKCancel_Owner(this, "STRING", 10202) == DialogResult.OK)
            {
                // 選択リストの内容を消す
                List<int> selIndexList = new List<int>();

                // Selected list rows are passed to EraseExec directly as ItemList slots, which
                // matches GetItemIndexFromListIndex inside the leading run of set slots.
                foreach (int selIndex in listView_ItemList.SelectedIndices)
                {
                    selIndexList.Add(selIndex);
                }

                selIndexList.Sort();

                // reverseすることで、後ろから処理をすることになる
                selIndexList.Reverse();

                foreach (int selIndex in selIndexList)
                {
                    EraseExec(selIndex);
                }

                // As after every add and erase in this form, the list is re-sorted before
                // UpdateList redraws it.
                SortList(false);
                UpdateList();

                // Selection returns to the first row after a delete.
                SelectItemList(0);

                if (GetItemListCount() <= 0)
                {
                    // With no entries left the property grid would still show an erased item, so
                    // it is cleared.
                    uiPropertyGrid_Editor.Clear();
                }

                SetButtonEnable();
            }
        }

        /// <summary>
        /// Both indices must lie inside the leading run of set slots and differ, otherwise false is
        /// returned and nothing changes.
        /// </summary>
        protected override bool SwapItem(int indexA, int indexB)
        {
            if (0 <= indexA && indexA < GetItemListCount()
                && 0 <= indexB && indexB < GetItemListCount()
                && indexA != indexB)
            {
                PropertyElementArrayItem_MultiStateBase item1 = (PropertyElementArrayItem_MultiStateBase)ItemList[indexA];
                PropertyElementArrayItem_MultiStateBase item2 = (PropertyElementArrayItem_MultiStateBase)ItemList[indexB];

                // The Number values are exchanged as well as the slots, so the numbers stay in
                // place and only the other content moves; e.g. slot 0 {1, "A"} and slot 1 {2, "B"}
                // become slot 0 {1, "B"} and slot 1 {2, "A"}.
                uint number = item1.Number;
                item1.Number = item2.Number;
                item2.Number = number;
                ItemList[indexA] = item2;
                ItemList[indexB] = item1;
                return true;
            }

            return false;
        }

        protected override void UpExec()
        {
            // Up and Down both go through UpDownExec, with true for up and false for down.
            UpDownExec(true);
        }

        protected override void DownExec()
        {
            UpDownExec(false);
        }

        #endregion // #region リスト操作

        #region 「...を元にした番号」方式

        /// <summary>
        /// Read straight from the radio button, so the mode is whatever the UI currently shows.
        /// </summary>
        public bool IsBit
        {
            get
            {
                return radioButton_BitNo.Checked;
            }
            set
            {
                // Setting the mode from code suppresses the range check and item retagging in the
                // radio handler, so only the radix group's enabled state follows the new value.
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
        /// BitNo方式／ImageNo方式ラジオボタンが押された時の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void radioButton_BitNo_CheckedChanged(object sender, EventArgs e)
        {
            // Bound to both mode buttons; a switch fires CheckedChanged on the button being
            // cleared and the one being checked, and the Checked test makes the body run once, for
            // the newly checked button.
            RadioButton button = sender as RadioButton;
            if (button != null
                && button.Checked)
            {
                // 進数を「8進数」に切り替える機能は、Bit数が有効な場合のみ連携する
                groupBox_DataFormat.Enabled = IsBit;

                // Moving into number mode performs no range check; only entering bit mode can
                // erase entries.
                if (NumberModeValidateEnable)
                {
                    // Bit数の状態に応じて、配列項目リストをクリア＆ソートする

                    if (IsBit)
                    {
                        // Bit数で使えないアイテムがあるかどうかチェック
                        if (EraseOutRangeItem(false))
                        {
                            // The first EraseOutRangeItem(false) call only detects a value that is
                            // not a valid bit value; the second, after OK, erases every such
                            // entry.
                            if (_manageLIB.MessageBox_OKCancel_Owner(this, "STRING", 10519) == System.Windows.Forms.DialogResult.OK)
                            {
                                this.EraseOutRangeItem(true);
                            }
                            else
                            {
                                // Bit数以外の方式に切り替える

                                NumberModeValidateEnable = false;
                                try
                                {
                                    radioButton_ImageNo.Checked = true;
                                }
                                finally
                                {
                                    NumberModeValidateEnable = true;
                                }

                                return;
                            }
                        }
                    }

                    // 各項目のモード更新
                    SetBitModeToItems();

                    // リストは0行目を選択
                    listView_ItemList.SelectedIndices.Clear();

                    // The first row is selected only when the list has rows.
                    if (listView_ItemList.Items.Count > 0)
                    {
                        listView_ItemList.SelectedIndices.Add(0);
                    }

                    UpdateList();
                    SetButtonEnable();
                }
            }
        }

        /// <summary>
        /// 各項目にIsBit情報をセットする
        /// </summary>
        protected void SetBitModeToItems()
        {
            // Every slot is retagged, set or not, so unset slots also carry the current mode when
            // Add uses them.
            foreach (PropertyElementArrayItem_MultiStateBase propItem in ItemList)
            {
                PropertyElementArrayItem_MultiStateIndicator cmpItem = propItem as PropertyElementArrayItem_MultiStateIndicator;
                if (cmpItem != null)
                {
                    // The mode is written before MoveValue and UpdateElements run for the same
                    // item.
                    cmpItem.IsBitMode = IsBit;
                    cmpItem.MoveValue();
                    cmpItem.UpdateElements();
                }
            }
        }

        #endregion // #region 「...を元にした番号」方式

        #region 進数方式

        /// <summary>
        /// Unlike IsBit, setting this from code is not guarded, so it raises
        /// radioButton_Decimal_CheckedChanged, which pushes the radix to every item.
        /// </summary>
        public bool IsOctalMode
        {
            get
            {
                return radioButton_Octal.Checked;
            }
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

        private void radioButton_Decimal_CheckedChanged(object sender, EventArgs e)
        {
            // Only the newly checked button acts, and nothing is done while ItemList is null.
            RadioButton button = sender as RadioButton;
            if (button != null
                && button.Checked
                && ItemList != null)
            {
                foreach (PropertyElementArrayItem item in ItemList)
                {
                    PropertyElementArrayItem_MultiStateBase cmpItem
                        = item as PropertyElementArrayItem_MultiStateBase;
                    if (cmpItem != null)
                    {
                        // Each item receives the form's current radix so items and list show
                        // numbers the same way.
                        cmpItem.IsOctalMode = IsOctalMode;
                    }
                }

                UpdateList();
            }
        }

        #endregion // #region 進数方式

        #region 数値文字列の取得

        /// <summary>
        /// Formats with the form's current mode, radix and tag type.
        /// </summary>
        private string GetNumberString(uint number)
        {
            return GetNumberString(number, IsBit, IsOctalMode, AssociatedTagDataType);
        }

        private string GetNumberString(uint number, bool isBitMode, bool isOctalMode, TagDataType tagDataType)
        {
            string result = "";

            // In bit mode 0 prints "Default"; any other value prints the position of its highest
            // set bit.
            if (isBitMode)
            {
                // Bit
                if (number == 0)
                {
                    result = "Default";
                }
                else
                {
                    uint token = number;
                    int bitNo = 0;

                    // Shifts right until the value is 0 or 1; e.g. 8 → 4 → 2 → 1 gives bitNo 3,
                    // and 1024 gives 10, printed "12" in octal; the count is capped at 32.
                    for (; bitNo < 32; ++bitNo)
                    {
                        if (token <= 1)
                        {
                            break;
                        }

                        token >>= 1;
                    }

                    result = Convert.ToString(bitNo, (isOctalMode) ? 8 : 10);
                }
            }
            else
            {
                // ImageNo
                switch (tagDataType)
                {
                    // Number mode reinterprets the stored unsigned value with the default
                    // unchecked conversion, so under Int16 the value 65535 prints as -1 and under
                    // Int32 4294967295 prints as -1.
                    case TagDataType.Int16:
                        {
                            result = ((short)number).ToString();
                        }
                        break;

                    case TagDataType.Int32:
                        {
                            result = ((int)number).ToString();
                        }
                        break;

                    default:
                        // Every other tag type prints the unsigned value as is.
                        result = number.ToString();
                        break;
                }
            }

            return result;
        }

        #endregion // #region 数値文字列の取得

        #region Bit番号

        /// <summary>
        /// 32bit変数かどうか
        /// </summary>
        protected bool IsUse32BitTag
        {
            get
            {
                return GetIsUse32BitTag(AssociatedTagDataType);
            }
        }

        /// <summary>
        /// 32bit変数かどうか
        /// </summary>
        static public bool GetIsUse32BitTag(TagDataType associatedTagDataType)
        {
            // Int32, UInt32 and BCD8 are treated as 32-bit; every other type, BCD4 included, is
            // treated as 16-bit.
            switch (associatedTagDataType)
            {
                case TagDataType.Int32:
                case TagDataType.UInt32:
                case TagDataType.BCD8:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// bit数指定の場合の番号リスト
        /// </summary>
        /// <param name="isUse32BitTag">32bit変数の場合はtrue、16bit変数の場合はfalse</param>
        /// <returns></returns>
        static public uint[] GetBitNoArray(bool isUse32BitTag)
        {
            // Entry 0 is 0 (Default) and entry i is 2^(i-1); e.g. the 16-bit array is {0, 1, 2, 4,
            // …, 32768} with 17 entries, and the 32-bit one ends at 2^31 with 33 entries.
            uint maxIndex = (uint)((isUse32BitTag) ? 33 : 17);
            uint[] list = new uint[maxIndex];

            for (uint i = 0; i < maxIndex; ++i)
            {
                list[i] = (i < 1) ? i : Convert.ToUInt32(Math.Pow(2, i - 1));
            }

            return list;
        }

        /// <summary>
        /// Bit数指定で使えない配列項目を消す
        /// </summary>
        /// <param name="isEraseExecute">消す場合はtrue、消さない場合はfalse</param>
        /// <returns>変更有: true, 変更無: false</returns>
        private bool EraseOutRangeItem(bool isEraseExecute)
        {
            // Two-phase check: with false it stops at the first invalid entry and only reports;
            // with true it collects every invalid set slot and erases them. The current IsBit is
            // used, which is true when the radio handler calls it.
            bool isDataChange = false;

            // ビット配列
            uint[] bitNoArray = GetBitNoArray(GetIsUse32BitTag(AssociatedTagDataType));

            List<int> eraseListItem = new List<int>();

            for (int i = 0; i < ItemList.Count; ++i)
            {
                PropertyElementArrayItem_MultiStateIndicator item
                    = ItemList[i] as PropertyElementArrayItem_MultiStateIndicator;
                if (item.IsSet
                    && EraseOutRangeItem(_manageLIB, item, AssociatedTagDataType, IsBit, bitNoArray))
                {
                    isDataChange = true;

                    if (!isEraseExecute)
                    {
                        break;
                    }

                    eraseListItem.Add(i);
                }
            }

            if (isEraseExecute)
            {
                if (isDataChange && eraseListItem.Count > 0)
                {
                    // EraseExec does not shift slots, so the collected indices stay valid while
                    // erasing in ascending order.
                    foreach (int eraseIndex in eraseListItem)
                    {
                        EraseExec(eraseIndex);
                    }

                    SortList(true);
                    UpdateList();
                    listView_ItemList.SelectedIndices.Clear();
                    if (listView_ItemList.Items.Count > 0)
                    {
                        listView_ItemList.SelectedIndices.Add(0);
                    }
                }
            }

            return isDataChange;
        }

        /// <summary>
        /// Returns true when the item's number is not allowed in the given mode: in bit mode it
        /// must be one of bitNoArray, in number mode it must fit the tag's min/max range.
        /// </summary>
        static public bool EraseOutRangeItem(ManagedLibrary _manageLIB, PropertyElementArrayItem_MultiStateBase item, TagDataType associatedTagDataType, bool isBit, uint[] bitNoArray)
        {
            bool isDataChange = false;
            bool isValidUse = false;

            if (isBit)
            {
                uint number = item.Number;
                if (associatedTagDataType == TagDataType.BCD4
                    || associatedTagDataType == TagDataType.BCD8)
                {
                    // For BCD tags the stored number is passed through BCDToUInt before it is
                    // compared with the plain bit values.
                    number = ManagedLibrary.BCDToUInt(item.Number);
                }

                isValidUse = ValidateBitNumber(number, ref bitNoArray);
            }
            else
            {
                isValidUse = ValidateImageNumber(item.Number, _manageLIB, associatedTagDataType);
            }

            if (!isValidUse)
            {
                isDataChange = true;
            }

            return isDataChange;
        }

        /// <summary>
        /// ビット数指定時、指定した数値がビット数に対して合法かどうかを調べる
        /// </summary>
        /// <param name="number"></param>
        /// <param name="bitNoArray"></param>
        /// <returns></returns>
        static private bool ValidateBitNumber(uint number, ref uint[] bitNoArray)
        {
            // Linear membership test against the bit array; e.g. 0x10000 is not in the 16-bit
            // array, so it is invalid there.
            bool result = false;

            foreach (uint item in bitNoArray)
            {
                if (item == number)
                {
                    result = true;
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// イメージ番号指定時、指定した数値がイメージ番号変数に収まる数値か。
        /// </summary>
        /// <param name="number"></param>
        /// <param name="_manageLIB"></param>
        /// <param name="associatedTagDataType">対象となる変数の型</param>
        /// <returns></returns>
        static private bool ValidateImageNumber(uint number, ManagedLibrary _manageLIB, TagDataType associatedTagDataType)
        {
            // Without a library no range can be read, so the value is reported as invalid; the
            // min/max comparison is inclusive and done in double.
            bool result = false;

            if (_manageLIB != null)
            {
                double min = _manageLIB.TagMinValue(associatedTagDataType);
                double max = _manageLIB.TagMaxValue(associatedTagDataType);
                double token = (double)number;

                if (min <= token && token <= max)
                {
                    result = true;
                }
            }

            return result;
        }

        #endregion // #region Bit番号

        #region 数値入力支援(新規追加時の初期数値)

        /// <summary>
        /// リストに指定した数値と同じ物があるか
        /// </summary>
        /// <param name="number"></param>
        /// <returns></returns>
        private bool FindNumberFromItemList(uint number)
        {
            // Only set entries count; unset slots keep old numbers that must not block reuse.
            foreach (PropertyElementArrayItem item in ItemList)
            {
                PropertyElementArrayItem_MultiStateIndicator cmpItem = item as PropertyElementArrayItem_MultiStateIndicator;
                if (cmpItem != null)
                {
                    if (cmpItem.IsSet && cmpItem.Number == number)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// 新規アイテム挿入番号取得
        /// </summary>
        /// <returns></returns>
        private uint GetInsertNumber()
        {
            // The search seed is the number of the first selected row's slot, or 0 when nothing is
            // selected.
            uint listSelIndexNumber = 0;

            // 選択中リストから番号を取得
            if (listView_ItemList.SelectedIndices.Count > 0)
            {
                int listSelIndex = listView_ItemList.SelectedIndices[0];
                if (0 <= listSelIndex && listSelIndex < ItemList.Count)
                {
                    PropertyElementArrayItem_MultiStateIndicator item
                        = ItemList[listSelIndex] as PropertyElementArrayItem_MultiStateIndicator;
                    if (item != null)
                    {
                        listSelIndexNumber = item.Number;
                    }
                }
            }

            return GetInsertNumber(listSelIndexNumber);
        }

        /// <summary>
        /// 新規アイテム挿入番号取得
        /// </summary>
        /// <param name="insertNumber"></param>
        /// <returns></returns>
        private uint GetInsertNumber(uint insertNumber)
        {
            // 最初の番号
            uint baseNumber = insertNumber;
            double max = Convert.ToInt64(_manageLIB.TagMaxValue(AssociatedTagDataType));
            double min = Convert.ToInt64(_manageLIB.TagMinValue(AssociatedTagDataType));

            // Walks from the seed to the first number no set entry uses, wrapping from the top
            // value back to the bottom; if the walk returns to the seed, every candidate is taken
            // and the seed is returned.
            while (true)
            {
                uint before = insertNumber;

                // 空いている番号が出たら終了
                if (!FindNumberFromItemList(insertNumber))
                {
                    break;
                }

                // Bit mode steps 0 → 1 → 2 → 4 … up to the top bit and then wraps to 0; e.g. with
                // 0, 1 and 2 used and seed 0, the walk returns 4.
                if (IsBit)
                {
                    // ビットの場合
                    if (insertNumber == 0)
                    {
                        insertNumber = 1;
                    }
                    else
                    {
                        // The top bit of a 32-bit or 16-bit tag, matching the last entry of
                        // GetBitNoArray.
                        uint max_cmp = (uint)((IsUse32BitTag) ? 0x80000000 : 0x8000);
                        if (insertNumber >= max_cmp)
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
                    if (AssociatedTagDataType == TagDataType.Int16)
                    {
                        // Int16 values are handled as signed and stored as their 16-bit pattern;
                        // e.g. seed 5 with 5 and 6 used gives 7, and at the maximum the walk wraps
                        // to the minimum.
                        short current = (short)insertNumber;
                        if (current >= max)
                        {
                            short min_ = Convert.ToInt16(min);
                            insertNumber = (ushort)min_;
                        }
                        else if (insertNumber == before)
                        {
                            // 選択行が重複していたら、下にずらす
                            ++current;
                            insertNumber = (ushort)current;
                        }
                    }
                    else if (AssociatedTagDataType == TagDataType.Int32)
                    {
                        // After a wrap to the minimum insertNumber differs from before, so no
                        // extra step is taken in that pass.
                        int current = (int)insertNumber;
                        if (current >= max)
                        {
                            insertNumber = (uint)Convert.ToInt32(min);
                        }
                        if (insertNumber == before)
                        {
                            // 選択行が重複していたら、下にずらす
                            insertNumber = (uint)(current + 1);
                        }
                    }
                    else
                    {
                        // その他の型
                        if (insertNumber >= max)
                        {
                            // Other types are stepped as unsigned values, wrapping to min when max
                            // is reached.
                            insertNumber = Convert.ToUInt32(min);
                        }
                        if (insertNumber == before)
                        {
                            // 選択行が重複していたら、下にずらす
                            ++insertNumber;
                        }
                    }
                }

                // 基準がmaxか、baseに戻ってしまった場合
                if (insertNumber == baseNumber)
                {
                    // Also ends the loop when the walk wraps back to the starting number.
                    break;
                }
            }

            return insertNumber;
        }

        #endregion // #region 数値入力支援(新規追加時の初期数値)

        /// <summary>
        /// 表示言語変更時に全ての配列項目のLanguageを更新する
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void comboBox_Language_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Pushes the selected language index to every item and redraws; this also runs when
            // InitForm sets the stored language.
            foreach (PropertyElementArrayItem item in ItemList)
            {
                PropertyElementArrayItem_MultiStateIndicator cmpItem = item as PropertyElementArrayItem_MultiStateIndicator;
                if (cmpItem != null)
                {
                    cmpItem.SetLanguage(comboBox_Language.SelectedIndex);
                }
            }
            UpdateList();
        }
    }
}
