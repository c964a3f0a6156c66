/*
 * Dialog for editing a list of recipe items, where each row shows one item of the inherited
 * ItemList. itemIndexList maps row positions to ItemList positions and holds only items in use, so
 * row counts, verification, adding, deleting and swapping all go through it. Adding takes the
 * first ItemList item not yet set and appends it as a new row. Deleting clears the chosen items
 * and moves them to the end of ItemList, then renumbers every item and rebuilds the map. InitForm
 * builds the bold font and the map before handing over to the base form.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using PPGLIB_Managed;
using Manage_PropertyList.Properties;

using PPGLIB_CLI;

namespace Manage_PropertyList
{
    /// <summary>
    /// Form for UISingleRecipeEditForm provides editing a array element.
    /// </summary>
    public class UISingleRecipeEditForm : UIArrayItemEditForm
    {
        #region protected members
        /// <summary>
        /// Bold font for The displaying row.
        /// </summary>
        protected Font BoldFont;
        #endregion

        #region Designer
        /// <summary>
        /// These two columns come after the inherited number and item columns, giving the four
        /// columns that SetListItem fills.
        /// </summary>
        private System.Windows.Forms.ColumnHeader columnHeader_Destination;
        private System.Windows.Forms.ColumnHeader columnHeader_Source;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;

        private void InitializeComponent()
        {
            this.columnHeader_Destination = new System.Windows.Forms.ColumnHeader();
            this.columnHeader_Source = new System.Windows.Forms.ColumnHeader();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // button_OK
            // 
            this.button_OK.Location = new System.Drawing.Point(491, 335);
            // 
            // button_Cancel
            // 
            this.button_Cancel.Location = new System.Drawing.Point(572, 335);
            // 
            // listView_ItemList
            // 
            this.listView_ItemList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader_Destination,
            this.columnHeader_Source});
            this.listView_ItemList.Size = new System.Drawing.Size(378, 299);
            // 
            // uiPropertyGrid_Editor
            // 
            this.uiPropertyGrid_Editor.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.uiPropertyGrid_Editor.Location = new System.Drawing.Point(396, 23);
            // 
            // button_Add
            // 
            this.button_Add.Location = new System.Drawing.Point(11, 325);
            // 
            // button_Delete
            // 
            this.button_Delete.Location = new System.Drawing.Point(70, 325);
            // 
            // button_Up
            // 
            this.button_Up.Location = new System.Drawing.Point(133, 325);
            this.button_Up.Click += new System.EventHandler(this.button_Up_Click);
            // 
            // button_Down
            // 
            this.button_Down.Location = new System.Drawing.Point(165, 325);
            this.button_Down.Click += new System.EventHandler(this.button_Down_Click);
            // 
            // columnHeader_No
            // 
            this.columnHeader_No.Width = 40;
            // 
            // columnHeader_Item
            // 
            this.columnHeader_Item.Text = "Data Type";
            this.columnHeader_Item.Width = 100;
            // 
            // columnHeader_Destination
            // 
            this.columnHeader_Destination.Text = "Destination Data";
            this.columnHeader_Destination.Width = 110;
            // 
            // columnHeader_Source
            // 
            this.columnHeader_Source.Text = "Source Data";
            this.columnHeader_Source.Width = 110;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(13, 3);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(64, 13);
            this.label1.TabIndex = 8;
            this.label1.Text = "Recipe List:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(393, 3);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(41, 13);
            this.label2.TabIndex = 9;
            this.label2.Text = "Editor:";
            // 
            // UISingleRecipeEditForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(654, 365);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Name = "UISingleRecipeEditForm";
            this.Text = "Recipe Edit";
            this.Controls.SetChildIndex(this.button_OK, 0);
            this.Controls.SetChildIndex(this.button_Cancel, 0);
            this.Controls.SetChildIndex(this.listView_ItemList, 0);
            this.Controls.SetChildIndex(this.uiPropertyGrid_Editor, 0);
            this.Controls.SetChildIndex(this.button_Add, 0);
            this.Controls.SetChildIndex(this.button_Delete, 0);
            this.Controls.SetChildIndex(this.button_Up, 0);
            this.Controls.SetChildIndex(this.button_Down, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.label2, 0);
            this.ResumeLayout(false);
			this.PerformLayout();
        }
        #endregion

        /// <summary>
        /// Used for the message boxes in Verify and DeleteExec, so it must be set before those run.
        /// </summary>
        public ManagedLibrary _manageLIB = null;

        /// <summary>
        /// Entry i is the ItemList position shown in row i, for example [0, 2, 5] when only those
        /// three items are in use.
        /// </summary>
        protected List<int> itemIndexList = new List<int>();

        #region constructor
        /// <summary>
        ///  Initialize a new instance of the UISingleRecipeEditForm class.
        /// </summary>
        public UISingleRecipeEditForm()
        {
            InitializeComponent();

            this.Disposed += new EventHandler(UISingleRecipeEditForm_Disposed);
        }

        private void UISingleRecipeEditForm_Disposed(object sender, EventArgs e)
        {
            // The handler detaches itself and releases the bold font created in InitForm.
            this.Disposed -= new EventHandler(UISingleRecipeEditForm_Disposed);

            if (BoldFont != null)
            {
                BoldFont.Dispose();
                BoldFont = null;
            }
        }
        #endregion

        #region Override Functions
        /// <summary>
        /// set enable on some buttons from list.
        /// </summary>
        protected override void SetButtonEnable()
        {
            base.SetButtonEnable();

            // Rows are capped at 99; once there are 99 rows, Add is disabled.
            button_Add.Enabled = GetItemListCount() < 99;
            button_Delete.Enabled = listSelectedIndexCollection.Count > 0;

            if (listSelectedIndexCollection.Count > 0)
            {
                List<int> selList = new List<int>();
                foreach (int i in listSelectedIndexCollection)
                {
                    selList.Add(i);
                }

                // Example with 5 rows and rows 0 and 1 selected: Up is off because row 0, the only
                // row before row 1, is selected. Down is on because row 2 is unselected.
                int minIndex = selList.Min();
                int maxIndex = selList.Max();

                // If there is an unselected item before the last selected item, 'Up' button is available.
                bool isAvailableUp = false;
                for (int i = maxIndex - 1; i >= 0; i--)
                {
                    if (!selList.Contains(i))
                    {
                        isAvailableUp = true;
                        break;
                    }
                }

                // If there is an unselected item after the first selected item, 'Down' button is available.
                bool isAvailableDown = false;
                for (int i = minIndex + 1; i < GetItemListCount(); i++)
                {
                    if (!selList.Contains(i))
                    {
                        isAvailableDown = true;
                        break;
                    }
                }

                button_Up.Enabled = isAvailableUp;
                button_Down.Enabled = isAvailableDown;
            }
            else
            {
                button_Up.Enabled = false;
                button_Down.Enabled = false;
            }
        }

        protected override void InitForm()
        {
            // Copies the list font's name and size; SetListItem applies it to rows that fail
            // verification.
            BoldFont = new Font(listView_ItemList.Font.Name, listView_ItemList.Font.Size, FontStyle.Bold);

            // The map is built before base.InitForm runs, so the overrides that read it already
            // match the current items.
            InitItemIndexList();

            base.InitForm();
        }

        /// <summary>
        /// Verify all items in editting.
        /// </summary>
        /// <returns>Verify result</returns>
        protected override bool Verify()
        {
            if (ItemList != null)
            {
                // An empty list fails with message 229 instead of passing.
                if (itemIndexList.Count <= 0)
                {
					_manageLIB.ErrorMessageBox_OK_Owner(this, 229);
                    return false;
                }

                for (int i = 0; i < itemIndexList.Count; i++)
                {
                    // Only items shown in rows are verified; the first failure selects its row and
                    // ends the check.
                    if (!ItemList[itemIndexList[i]].Verify(true))
                    {
                        SelectItemList(i);
                        return false;
                    }
                }

                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Clear the multi-selection of all items and save.
        /// </summary>
        protected override void Save()
        {
            if (ItemList != null)
            {
                // Every item in ItemList is cleared, including those shown in no row.
                foreach (PropertyElementArrayItem item in ItemList)
                {
                    item.ClearMultiSelect();
                }
            }
            base.Save();
        }

        protected override int GetItemListCount()
        {
            return itemIndexList.Count;
        }
        #endregion

        #region List Item Functions
        protected void InitItemIndexList()
        {
            itemIndexList.Clear();
            if (ItemList != null)
            {
                for (int i = 0; i < ItemList.Count; i++)
                {
                    // Every item, shown or not, gets the handler, which repaints the list whenever
                    // an item's value changes.
                    ItemList[i].OnListValueChanged += new EventHandler(item_OnListValueChanged);

                    PropertyElementArrayItem_Recipe item = ItemList[i] as PropertyElementArrayItem_Recipe;
                    // At load time an item counts as in use when its DestinationTagID is non-zero.
                    // After a delete, the map is rebuilt from IsSet instead.
                    if (item != null && item.DestinationTagID != 0)
                    {
                        itemIndexList.Add(i);
                    }
                }
            }
        }

        void item_OnListValueChanged(object sender, EventArgs e)
        {
            listView_ItemList.Refresh();
        }

        protected override int GetItemIndexFromListIndex(int listIndex)
        {
            if (listIndex >= 0 && listIndex < itemIndexList.Count)
            {
                return itemIndexList[listIndex];
            }
            else
            {
                // -1 marks a row outside the map; DeleteExec skips such positions.
                return -1;
            }
        }

        /// <summary>
        /// set item to the list on index as the string "ctrlText".
        /// </summary>
        /// <param name="listItem">a item of list</param>
        /// <param name="index">index of item</param>
        protected override void SetListItem(ListViewItem listItem, int index)
        {
            PropertyElementArrayItem_Recipe item = ItemList[index] as PropertyElementArrayItem_Recipe;
            if (item != null)
            {
                // index is used for the ItemList lookup and, plus one, as the number column text.
                listItem.SubItems[0].Text = (index + 1).ToString();
                listItem.SubItems[1].Text = item.GetDataTypeString();
                listItem.SubItems[2].Text = item.GetItemNameString();
                listItem.SubItems[3].Text = item.GetSourceString();

                if (!item.Verify(false))
                {
                    listItem.Font = BoldFont;
                    listItem.ForeColor = Color.Red;
                }
            }
        }
        
        protected int FindAddItemIndex()
        {
            for (int index = 0; index < ItemList.Count; index++)
            {
                PropertyElementArrayItem_Recipe addItem = ItemList[index] as PropertyElementArrayItem_Recipe;
                // The first unset recipe item is marked set here, before the caller adds its row;
                // -1 means every recipe slot is taken.
                if (addItem != null && !addItem.IsSet)
                {
                    addItem.IsSet = true;
                    return index;
                }
            }

            return -1;
        }

        protected override void AddExec()
        {
            int index = FindAddItemIndex();
            if (index >= 0 && index < ItemList.Count)
            {
                // The new row is appended at the end even when the free slot lies before items
                // already shown; for example, map [0, 2] with slot 1 free becomes [0, 2, 1].
                itemIndexList.Add(index);
                SetListSize(GetItemListCount());
                SelectItemList(itemIndexList.Count - 1);
            }
        }

        protected override void DeleteExec()
        {
            if (listView_ItemList.SelectedIndices != null && listView_ItemList.SelectedIndices.Count > 0)
            {
				if (_manageLIB.MessageBox_OKCancel_Owner(this, "STRING", 10526) == System.Windows.Forms.DialogResult.OK)
                {
                    // Selected rows are turned into ItemList positions through the map.
                    List<int> orderedIndexList = listView_ItemList.SelectedIndices.Cast<int>().Select(GetItemIndexFromListIndex).ToList();
                    // Items are removed from the highest ItemList position down. Each removal moves later items
                    // up by one, so going in ascending order would remove the wrong items.
                    orderedIndexList.Sort();
                    orderedIndexList.Reverse();

                    foreach (int removeIndex in orderedIndexList)
                    {
                        if (removeIndex >= 0 && removeIndex < ItemList.Count)
                        {
                            PropertyElementArrayItem_Recipe removeItem = ItemList[removeIndex] as PropertyElementArrayItem_Recipe;
                            if (removeItem != null)
                            {
                                // Each deleted item is cleared and moved to the end of ItemList
                                // rather than dropped, so the total item count stays the same.
                                removeItem.ClearRecipeValue();

                                ItemList.RemoveAt(removeIndex);
                                ItemList.Add(removeItem);
                            }
                        }
                    }

                    // The moves change positions, so every item is renumbered and the map is
                    // rebuilt from IsSet. For example, items [A, B, C] with B deleted become [A,
                    // C, B] with Index values 0, 1 and 2.
                    itemIndexList.Clear();
                    for (int i = 0; i < ItemList.Count; i++)
                    {
                        ItemList[i].Index = i;
                        ItemList[i].SetIndexToAllElements();

                        PropertyElementArrayItem_Recipe itemRecipe = ItemList[i] as PropertyElementArrayItem_Recipe;
                        if (itemRecipe != null && itemRecipe.IsSet)
                        {
                            itemIndexList.Add(i);
                        }
                    }

                    UpdateList();
                    int listCount = GetItemListCount();
                    // The first row is selected after a delete; with no rows left, the editor grid
                    // is cleared.
                    SelectItemList(0);
                    if (listCount <= 0)
                    {
                        uiPropertyGrid_Editor.Clear();
                    }
                }
            }
        }

        private void button_Up_Click(object sender, EventArgs e)
        {
            UpDownExec(true);
        }

        private void button_Down_Click(object sender, EventArgs e)
        {
            UpDownExec(false);
        }

        /// <summary>
        /// Swap items of the [indexA] and the [indexB].
        /// </summary>
        /// <param name="indexA">index A</param>
        /// <param name="indexB">index B</param>
        /// <returns>when succeeded to swap True, or failed it is False.</returns>
        protected override bool SwapItem(int indexA, int indexB)
        {
            // Both indices are checked against the number of rows shown, and then mapped to
            // their ItemList positions.
            if (indexA >= 0 && indexA < GetItemListCount() 
                && indexB >= 0 && indexB < GetItemListCount()  && indexA != indexB)
            {
                int itemIndexA = GetItemIndexFromListIndex(indexA);
                int itemIndexB = GetItemIndexFromListIndex(indexB);
                // Both positions must hold recipe items, because the casts throw otherwise.
                PropertyElementArrayItem_Recipe a = (PropertyElementArrayItem_Recipe)ItemList[itemIndexA];
                PropertyElementArrayItem_Recipe b = (PropertyElementArrayItem_Recipe)ItemList[itemIndexB];
                PropertyElementArrayItem_Recipe tmp = (PropertyElementArrayItem_Recipe)ItemList[itemIndexA];
                ItemList[itemIndexA] = b;
                ItemList[itemIndexB] = tmp;
                // The map is left unchanged, so each row now shows the item swapped into its
                // ItemList slot, and each item's Index follows its new slot. Example: rows 0 and 1
                // mapping to 4 and 7 swap the items at positions 4 and 7.
                a.Index = itemIndexB;		// swap
                a.SetIndexToAllElements();
                b.Index = itemIndexA;
                b.SetIndexToAllElements();

                return true;
            }

            return false;
        }
        #endregion
    }
}
