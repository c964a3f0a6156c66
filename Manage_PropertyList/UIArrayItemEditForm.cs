/*
 * Edits a list of PropertyElementArrayItem objects in a dialog. A virtual-mode list view shows the
 * items; selecting rows loads the first selected item into the property grid, with the other
 * selected items as its multi-select companions. A caller fills the list with SetItemList and then
 * calls ShowArrayItemEditDialog. OK runs Verify over the items, and Save writes each item only
 * after the dialog has returned OK. Row text, button enabling, add, delete and swapping are empty
 * virtual hooks for subclasses, while UpDownExec supplies the reordering and reselection logic
 * around SwapItem.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Manage_PropertyList
{
    public partial class UIArrayItemEditForm : Form
    {
        /// <summary>
        /// Optional; when null, Save writes the items without the StartSetProperty/EndSetProperty
        /// bracket.
        /// </summary>
        public UIPropertyGrid MainGrid { get; set; }

        public UIArrayItemEditForm()
        {
            InitializeComponent();

            ItemList = null;
            MainGrid = null;
            // This collection is bound to the list view, so Clear and Add on it change the
            // selection shown in the list view (the list view's own collection: under Mono a
            // second SelectedIndexCollection keeps a selection of its own).
            listSelectedIndexCollection = listView_ItemList.SelectedIndices;
        }

        #region 編集内容

        /// <summary>
        /// Stays null until SetItemList runs; GetItemListCount, UpdateList, Verify and Save each
        /// check for null before using it.
        /// </summary>
        public List<PropertyElementArrayItem> ItemList { get; protected set; }
        protected ListView.SelectedIndexCollection listSelectedIndexCollection;

        public virtual void SetItemList(PropertyElementArrayItem[] items)
        {
            // Reuses the existing list instance, so code holding a reference to ItemList sees the
            // new contents. The list view is not refreshed here; InitForm does that on Load, and a
            // later call needs UpdateList.
            if (ItemList == null) ItemList = new List<PropertyElementArrayItem>();
            else ItemList.Clear();
            ItemList.AddRange(items);
        }

        /// <summary>
        /// 要素リスト編集フォームを表示する。
        /// </summary>
        /// <param name="owner">親ウィンドウ</param>
        /// <returns>[OK]ボタンがクリックされたか</returns>
        public virtual bool ShowArrayItemEditDialog(IWin32Window owner = null)
        {
            if (ShowDialog(owner) == DialogResult.OK)
            {
                // Save runs only after the modal dialog has closed with OK; Cancel returns false
                // without calling it.
                Save();
                return true;
            }
            else return false;
        }

        #endregion

        // Mono centres a dialog on its owner without keeping it on the screen, as Windows does.
        protected override void OnShown(EventArgs e)
        {
            System.Drawing.Rectangle area = Screen.FromControl(this).WorkingArea;
            // Clamps the form into the screen's working area, e.g. Right 1920, Width 466, Left
            // 1700 gives Min(1700, 1454) = 1454, so the form's right edge stays on screen.
            Location = new System.Drawing.Point(Math.Max(area.Left, Math.Min(Left, area.Right - Width)), Math.Max(area.Top, Math.Min(Top, area.Bottom - Height)));
            base.OnShown(e);
        }

        private void UIArrayItemEditForm_Load(object sender, EventArgs e)
        {
            InitForm();
        }

        #region ItemList表示

        protected void UpdateList()
        {
            if (ItemList != null)
            {
                // In virtual mode the list view asks RetrieveVirtualItem only for indices below
                // VirtualListSize, so this must equal the item count; Refresh repaints so rows are
                // fetched again.
                SetListSize(GetItemListCount());
                listView_ItemList.Refresh();
            }
        }

        protected void SetListSize(int value)
        {
            listView_ItemList.VirtualListSize = value;
        }

        protected virtual void SortList(bool isRefresh=true)
        {
            ItemList.Sort();
            // Pass false when the caller refreshes the view itself afterwards, for example through
            // UpdateList.
            if (isRefresh) listView_ItemList.Refresh();
        }

        #endregion

        protected virtual void InitForm()
        {
            UpdateList();
            SetButtonEnable();

            // Selecting row 0 raises the selection change, so the first item appears in the grid
            // as soon as the form opens.
            if (GetItemListCount() > 0) SelectItemList(0);
        }

        protected virtual int GetItemListCount()
        {
            if (ItemList == null) return 0;
            return ItemList.Count;
        }

        protected virtual void button_OK_Click(object sender, EventArgs e)
        {
            // When any item fails, Verify has already selected that item and the dialog stays
            // open.
            if (Verify())
            {
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        protected void SelectItemList(int index)
        {
            // In virtual mode Items.Count equals VirtualListSize; an out-of-range index is ignored
            // without error.
            if (0 <= index && index < listView_ItemList.Items.Count)
            {
                listSelectedIndexCollection.Clear();
                listSelectedIndexCollection.Add(index);
                listView_ItemList.EnsureVisible(index);
            }
        }

        protected virtual bool Verify()
        {
            if (ItemList != null)
            {
                // Stops at the first failing item so the grid shows it. A null ItemList also
                // counts as a failure, so OK cannot close the dialog without a list.
                for (int i = 0; i < ItemList.Count; i++)
                {
                    if (!ItemList[i].Verify(true))
                    {
                        SelectItemList(i);
                        return false;
                    }
                }

                return true;
            }
            return false;
        }

        protected virtual void Save()
        {
            if (ItemList != null)
            {
                // All item saves happen between one StartSetProperty and one EndSetProperty call
                // on MainGrid, not one pair per item.
                if (MainGrid != null) MainGrid.StartSetProperty(0, 0);

                foreach (PropertyElementArrayItem item in ItemList)
                {
                    item.Save();
                }

                if (MainGrid != null) MainGrid.EndSetProperty(0, 0);
            }
        }

        #region ListView処理

        protected virtual ListViewItem CreateListItem()
        {
            ListViewItem lvi = new ListViewItem();
            // Starts at 1 because the item's own Text fills the first column; with the two
            // designer columns this adds one empty subitem, so SetListItem can write SubItems by
            // index.
            for (int i = 1; i < listView_ItemList.Columns.Count; i++)
            {
                lvi.SubItems.Add("");
            }
            return lvi;
        }

        /// <summary>
        /// Base rows stay blank; subclasses fill the cells from ItemList[index].
        /// </summary>
        protected virtual void SetListItem(ListViewItem listItem, int index)
        {
        }

        private void listView_ItemList_RetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs e)
        {
            // e.Item must be set for every request, so an index with no matching item still gets a
            // blank row.
            ListViewItem lvi = CreateListItem();

            int itemIndex = GetItemIndexFromListIndex(e.ItemIndex);
            if (ItemList != null && 0 <= itemIndex && itemIndex < ItemList.Count)
            {
                SetListItem(lvi, itemIndex);
            }

            e.Item = lvi;
        }

        /// <summary>
        /// ListView対応で利用
        /// </summary>
        /// <param name="listIndex">ListViewのインデックス</param>
        /// <returns>アイテムのインデックス</returns>
        protected virtual int GetItemIndexFromListIndex(int listIndex)
        {
            // Identity mapping between list rows and ItemList positions; callers treat a negative
            // or out-of-range result as no item.
            return listIndex;
        }

        protected virtual int GetItemIndexFromSelectedListIndex()
        {
            if (listView_ItemList.SelectedIndices != null
                && listView_ItemList.SelectedIndices.Count > 0)
            {
                // Only the first selected row is used; GetItemIndexFromSelectedListIndices returns
                // all of them.
                int itemIndex = GetItemIndexFromListIndex(listView_ItemList.SelectedIndices[0]);
                return itemIndex;
            }
            return -1;
        }

        protected virtual List<int> GetItemIndexFromSelectedListIndices()
        {
            List<int> list = new List<int>();
            if (listView_ItemList.SelectedIndices != null
                && listView_ItemList.SelectedIndices.Count > 0)
            {
                int itemIndex;
                foreach (int listIndex in listView_ItemList.SelectedIndices)
                {
                    itemIndex = GetItemIndexFromListIndex(listIndex);
                    if (itemIndex >= 0) list.Add(itemIndex);
                }
            }
            return list;
        }

        #endregion


        protected PropertyElementArrayItem GetSelectedArrayItem()
        {
            int index = GetItemIndexFromSelectedListIndex();
            if (0 <= index && index < ItemList.Count) return ItemList[index];
            return null;
        }

        protected virtual void OnItemListSelectionChanged()
        {
            SetButtonEnable();

            //変更中の値をチェック
            PropertyElementArrayItem pe = uiPropertyGrid_Editor.GetItemsContainer() as PropertyElementArrayItem;
            // The item the grid is showing is checked with Verify(false) before the grid switches;
            // OK calls the same method with true.
            if (pe != null) pe.Verify(false);

            if (listSelectedIndexCollection.Count > 0)
            {
                int itemIndex = GetItemIndexFromListIndex(listSelectedIndexCollection[0]);
                if (ItemList != null && 0 <= itemIndex && itemIndex < ItemList.Count)
                {
                    PropertyElementArrayItem item = ItemList[itemIndex];

                    // The companions are rebuilt on every selection change, so earlier
                    // multi-select entries do not build up on this item.
                    item.ClearMultiSelect();

                    //複数選択
                    if (listSelectedIndexCollection.Count > 1)
                    {
                        for (int i = 1; i < listSelectedIndexCollection.Count; i++)
                        {
                            int index = GetItemIndexFromListIndex(listSelectedIndexCollection[i]);
                            if (0 <= index && index < ItemList.Count)
                            {
                                item.MultiSelectItems.Add(ItemList[index]);
                            }
                        }
                    }

                    //表示
                    uiPropertyGrid_Editor.SetItemsContainer(item);

                    return;
                }
            }

            // Reached when nothing is selected or the first selected row maps to no item.
            uiPropertyGrid_Editor.Clear();
        }

        private void listView_ItemList_SelectedIndexChanged(object sender, EventArgs e)
        {
            OnItemListSelectionChanged();
        }

        #region ボタン処理

        protected virtual void SetButtonEnable()
        {
        }

        private void button_Add_Click(object sender, EventArgs e)
        {
            AddExec();
        }

        private void button_Delete_Click(object sender, EventArgs e)
        {
            DeleteExec();
        }

        private void button_Up_Click(object sender, EventArgs e)
        {
            UpExec();
        }

        private void button_Down_Click(object sender, EventArgs e)
        {
            DownExec();
        }

        /// <summary>
        /// Add, delete and move do nothing in this class; the buttons act only when a subclass
        /// overrides these methods.
        /// </summary>
        protected virtual void AddExec()
        {
        }

        protected virtual void DeleteExec()
        {
        }

        protected virtual void UpExec()
        {
        }

        protected virtual void DownExec()
        {
        }

        #endregion

        private void listView_ItemList_VirtualItemsSelectionRangeChanged(object sender, ListViewVirtualItemsSelectionRangeChangedEventArgs e)
        {
            if (e.IsSelected)
            {
                // Range selection in virtual mode arrives through this event, e.g. StartIndex 2
                // and EndIndex 5 select rows 2, 3, 4 and 5; deselection ranges are ignored.
                listSelectedIndexCollection.Clear();
                for (int i = e.StartIndex; i <= e.EndIndex; i++)
                {
                    listSelectedIndexCollection.Add(i);
                }
                OnItemListSelectionChanged();
            }
        }

        protected void UpDownExec(bool isUp)
        {
            //選択Index取得順が保障されていないので、順番を整える。
            List<int> selIndexes = new List<int>();
            foreach (int n in listView_ItemList.SelectedIndices)
            {
                selIndexes.Add(n);
            }
            // Sorting ascending for up and descending for down moves the row nearest the edge
            // first. With rows 0 and 1 selected and moving up, if SwapItem reports no swap for (0,
            // -1), row 0 stays; row 1 then finds 0 already in results and also stays, so the block
            // stays together.
            selIndexes.Sort();
            if (!isUp) selIndexes.Reverse();

            List<int> results = new List<int>();
            foreach (int n in selIndexes)
            {
                int indexA;
                int indexB;

                if (isUp) { indexA = n; indexB = n - 1; }
                else { indexA = n; indexB = n + 1; }

                bool isSwap = false;
                // An indexB already in results holds a moved or blocked selected row, so this row
                // stays put instead of swapping into it.
                if (!results.Contains(indexB))
                {
                    isSwap = SwapItem(indexA, indexB);
                }
                if (isSwap)
                {
                    if (isUp) results.Add(n - 1);
                    else results.Add(n + 1);
                }
                else
                {
                    results.Add(n);
                }
            }

            //選択復帰
            listSelectedIndexCollection.Clear();
            foreach (int n in results)
            {
                listSelectedIndexCollection.Add(n);
            }
            {
                //位置移動
                if (isUp)
                {
                    // Scrolls to the topmost row after moving up, or the bottommost row after
                    // moving down, so the moved block stays in view.
                    int min = results.Min();
                    listView_ItemList.EnsureVisible(min);
                }
                else
                {
                    int max = results.Max();
                    listView_ItemList.EnsureVisible(max);
                }

                UpdateList();
            }
        }

        protected virtual bool SwapItem(int indexA, int indexB)
        {
            // Should return true only when the two items were exchanged; the base never swaps, so
            // UpDownExec keeps every selected row in place.
            return false;
        }
    }
}
