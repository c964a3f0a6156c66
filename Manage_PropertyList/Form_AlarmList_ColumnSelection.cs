/*
 * Lets the user choose which alarm list columns are visible and in what order, reading and writing
 * them as properties of an ObjDefine. ShowColumnSelectionDialog stores the object and the mode and
 * shows one of two layouts: an ordered checkbox list, or two plain checkboxes in count mode. It
 * then loads the current values, runs the dialog modally and writes the values back only when the
 * dialog returns OK. The order is stored under PROP_ColumnIndex as a list of eColumnType numbers,
 * one per position, and each column's visibility is stored under its own property. The first two
 * list rows are pinned: SetUpDownButtonEnable disables both buttons for them and disables Up for
 * the third row.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using PPGLIB_Managed;

namespace Manage_PropertyList
{
    public partial class Form_AlarmList_ColumnSelection : Form
    {
        ManagedLibrary _manageLIB;
        /// <summary>
        /// Object whose column properties are loaded before the dialog and saved after it; set by
        /// ShowColumnSelectionDialog.
        /// </summary>
        ObjDefine ObjDef;

        /// <summary>
        /// Indexed property: slot i holds the eColumnType number of the column shown at position i.
        /// </summary>
        private const ushort PROP_ColumnIndex = 47034;
        /// <summary>
        /// Per-column visibility flags, read into the checkboxes and written back on OK. Message
        /// has no flag because it is always shown.
        /// </summary>
        private const ushort PROP_CursorIconVisible = 6094;
        private const ushort PROP_StatusIconVisible = 6095;
        private const ushort PROP_RowNoVisible = 6073;
        private const ushort PROP_AlarmNoVisible = 6064;
        private const ushort PROP_ActivatedVisible = 6066;
        private const ushort PROP_ConfirmVisible = 6065;
        private const ushort PROP_ClearedVisible = 6068;
        private const ushort PROP_ConfirmClearedVisible = 6067;

        #region columnNameDict
        /// <summary>
        /// Chooses between the count-mode and summary layouts. The constructor resets it to false,
        /// and ShowColumnSelectionDialog sets it each time the dialog is shown.
        /// </summary>
        public bool IsCountMode { get; set; }
        /// <summary>
        /// Display entry for one column type. It is stored as each ListViewItem's Tag so that
        /// saving can recover the type after the rows are reordered.
        /// </summary>
        private class ColumnStruct
        {
            public static bool IsCountMode = false;
            public eColumnType ColumnType;
            public string Name = "";
            public string Name_Count = "";
            public ColumnStruct(
                eColumnType type = eColumnType.RowNo,
                string name = "",
                string name_count = "")
            {
                this.ColumnType = type;
                this.Name = name;
                // An empty count name falls back to the normal name, so Message shows as Message
                // in both modes.
                this.Name_Count = name_count.Length > 0 ? name_count : name;
            }

            public override string ToString()
            {
                // Picks the label by the static flag shared by every entry, not by the form's
                // IsCountMode property.
                return IsCountMode ? Name_Count : Name;
            }
        }
        /// <summary>
        /// The integer values are what gets stored in PROP_ColumnIndex, so reordering or inserting
        /// members changes how saved orders are read back.
        /// </summary>
        private enum eColumnType : int
        {
            RowNo,
            CursorIcon,
            StatusIcon,
            Activated,
            AlarmNo,
            Message,
            Confirm,
            Cleared,
            ConfirmCleared,
        }
        /// <summary>
        /// One entry per column type. Its count, nine, also sets how many PROP_ColumnIndex slots
        /// are read.
        /// </summary>
        private Dictionary<eColumnType, ColumnStruct> columnNameDict = new Dictionary<eColumnType, ColumnStruct>();
        #endregion
        public Form_AlarmList_ColumnSelection()
        {
            // Add Dictionary
            InitializeComponent();
            IsCountMode = false;
            // Both group boxes share one spot, and only one of them is visible at a time.
            groupBox_ColumnSelection_Count.Location = groupBox_ColumnSelection.Location;
            AddColumnNameDict(eColumnType.CursorIcon, "Cursor Icon");
            AddColumnNameDict(eColumnType.StatusIcon, "Confirm Status Icon");
            // In count mode the row-number column is labelled Alarm No and the alarm-number column
            // is labelled Alarm Count.
            AddColumnNameDict(eColumnType.RowNo, "Row No", "Alarm No");
            AddColumnNameDict(eColumnType.AlarmNo, "Alarm No", "Alarm Count");
            AddColumnNameDict(eColumnType.Message, "Message");
            AddColumnNameDict(eColumnType.Confirm, "Confirm Status Text");
            AddColumnNameDict(eColumnType.Activated, "Activated Date/Time");
            AddColumnNameDict(eColumnType.ConfirmCleared, "Confirmed Date/Time");
            AddColumnNameDict(eColumnType.Cleared, "Deactivated Date/Time");
        }

        private void AddColumnNameDict(eColumnType type, string name, string name_count = "")
        {
            columnNameDict.Add(type, new ColumnStruct(type, name, name_count));
        }

        /// <summary>
        /// Must be called instead of ShowDialog, because it sets the object and the mode that
        /// loading and saving read. Cancelling or closing the dialog leaves the object untouched.
        /// </summary>
        public DialogResult ShowColumnSelectionDialog(ManagedLibrary library, bool isCountMode, ObjDefine obj, IWin32Window owner)
        {
            _manageLIB = library;
            IsCountMode = isCountMode;
            ObjDef = obj;
            // IsCountMode select Dialog
            this.groupBox_ColumnSelection.Visible = !IsCountMode;
            this.groupBox_ColumnSelection_Count.Visible = IsCountMode;
            // Load Column Prop.
            LoadColumnProperty(ObjDef);

            // Save Column Prop.
            DialogResult result = ShowDialog(owner);
            if (result == DialogResult.OK)
            {
                SaveColumnProperty(ObjDef);
            }
            return result;
        }

        private void LoadColumnProperty(ObjDefine obj)
        {
            if (IsCountMode)
            {
                LoadColumnProperty_Count(obj);
                return;
            }
            LoadColumnProperty_Summary(obj);
        }
        private void LoadColumnProperty_Count(ObjDefine obj)
        {
            checkBox_CountColumn_Cursol.Checked = obj.GetProperty_Bool(PROP_CursorIconVisible);
            // The Alarm No checkbox maps to the row-number flag, matching RowNo's count-mode
            // label.
            checkBox_CountColumn_AlarmNo.Checked = obj.GetProperty_Bool(PROP_RowNoVisible);
        }
        private void LoadColumnProperty_Summary(ObjDefine obj)
        {
            // Rebuilds the list from scratch so that each showing reflects the object's current
            // order.
            listView_Column.Items.Clear();
            for (int i = 0; i < columnNameDict.Keys.Count; i++)
            {
                // Reads slot i. A number that is not an eColumnType member is skipped, which
                // leaves the list shorter than nine rows.
                int type_num = obj.GetProperty_Long(PROP_ColumnIndex, i);
                eColumnType list_type = (eColumnType)type_num;
                if (columnNameDict.ContainsKey(list_type))
                {
                    bool check = true;
                    bool able = true;
                    switch (list_type)
                    {
                        case eColumnType.CursorIcon: check = obj.GetProperty_Bool(PROP_CursorIconVisible); break;
                        case eColumnType.StatusIcon: check = obj.GetProperty_Bool(PROP_StatusIconVisible); break;
                        case eColumnType.RowNo: check = obj.GetProperty_Bool(PROP_RowNoVisible); break;
                        case eColumnType.AlarmNo: check = obj.GetProperty_Bool(PROP_AlarmNoVisible); break;
                        case eColumnType.Activated: check = obj.GetProperty_Bool(PROP_ActivatedVisible); break;
                        case eColumnType.Confirm: check = obj.GetProperty_Bool(PROP_ConfirmVisible); break;
                        case eColumnType.Cleared: check = obj.GetProperty_Bool(PROP_ClearedVisible); break;
                        case eColumnType.ConfirmCleared: check = obj.GetProperty_Bool(PROP_ConfirmClearedVisible); break;
                        // Message has no visibility property, so it is always checked and greyed
                        // out; ItemCheck keeps it checked.
                        case eColumnType.Message:
                            check = true;
                            able = false;
                            break;
                    }
                    // These columns are greyed only when the count flag is set; the flag affects
                    // their colour, not their check state.
                    switch (list_type)
                    {
                        case eColumnType.StatusIcon:
                        case eColumnType.Activated:
                        case eColumnType.Confirm:
                        case eColumnType.Cleared:
                        case eColumnType.ConfirmCleared:
                            able = !IsCountMode;
                            break;
                    }

                    ListViewItem item = new ListViewItem();
                    item.Text = columnNameDict[list_type].ToString();
                    item.Checked = check;
                    item.Tag = columnNameDict[list_type];
                    if (!able)
                    {
                        item.ForeColor = Color.Gray;
                    }
                    listView_Column.Items.Add(item);
                    // After the second row is added, a thin 3D label is placed under it to mark
                    // off the two pinned rows. For an item height h it sits at the list's Y plus
                    // 2h + 2, for example 36 pixels below the list's top when h is 17.
                    if (i == 1)
                    {
                        label_Border.Size = new Size(listView_Column.ClientSize.Width, 2);
                        label_Border.Location = new Point(listView_Column.Location.X + 2, listView_Column.Location.Y + item.Bounds.Height * (i+1) + 2);
                        label_Border.Visible = true;
                    }
                }
            }
        }
        private void SaveColumnProperty(ObjDefine obj)
        {
            // Batches the property writes between StartSetProperty and EndSetProperty on the grid,
            // when a grid exists.
            if (obj != null && obj.Grid != null)
                obj.Grid.StartSetProperty();

            if (IsCountMode)
            {
                obj.SetProperty_Bool(PROP_CursorIconVisible, this.checkBox_CountColumn_Cursol.Checked);
                obj.SetProperty_Bool(PROP_RowNoVisible, this.checkBox_CountColumn_AlarmNo.Checked);
            }
            else
            {
                // Writes the column type and visibility for position i. Message rows store only
                // their position.
                for (int i = 0; i < listView_Column.Items.Count; i++)
                {
                    ListViewItem item = listView_Column.Items[i];
                    // Tag is the ColumnStruct set when loading. Items without one are skipped, and
                    // their slot is left unwritten.
                    ColumnStruct data = item.Tag as ColumnStruct;
                    if (data == null)
                        continue;

                    obj.SetProperty_Long(PROP_ColumnIndex, (int)data.ColumnType, i);
                    switch (data.ColumnType)
                    {
                        case eColumnType.CursorIcon: obj.SetProperty_Bool(PROP_CursorIconVisible, item.Checked); break;
                        case eColumnType.StatusIcon: obj.SetProperty_Bool(PROP_StatusIconVisible, item.Checked); break;
                        case eColumnType.RowNo: obj.SetProperty_Bool(PROP_RowNoVisible, item.Checked); break;
                        case eColumnType.AlarmNo: obj.SetProperty_Bool(PROP_AlarmNoVisible, item.Checked); break;
                        case eColumnType.Activated: obj.SetProperty_Bool(PROP_ActivatedVisible, item.Checked); break;
                        case eColumnType.Confirm: obj.SetProperty_Bool(PROP_ConfirmVisible, item.Checked); break;
                        case eColumnType.Cleared: obj.SetProperty_Bool(PROP_ClearedVisible, item.Checked); break;
                        case eColumnType.ConfirmCleared: obj.SetProperty_Bool(PROP_ConfirmClearedVisible, item.Checked); break;
                    }
                }
            }
            if (obj != null && obj.Grid != null)
                obj.Grid.EndSetProperty();
        }

        /// <summary>
        /// Runs before the check state changes, so setting NewValue cancels any attempt to uncheck
        /// Message.
        /// </summary>
        private void listView_Column_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            ColumnStruct column = listView_Column.Items[e.Index].Tag as ColumnStruct;
            if (column != null && column.ColumnType == eColumnType.Message)
            {
                e.NewValue = CheckState.Checked;
                // Mono does not honour NewValue: the item is checked again once the click is done.
                ListViewItem item = listView_Column.Items[e.Index];
                // Posted to the message loop so that it runs after the click handling has
                // finished.
                BeginInvoke(new MethodInvoker(() => item.Checked = true));
            }
        }

        private void listView_Column_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetUpDownButtonEnable();
        }

        /// <summary>
        /// Rows 0 and 1 are pinned. With nine rows, for example, index 0 or 1 gets neither button,
        /// index 2 gets only Down, indexes 3 to 7 get both, and index 8 gets only Up.
        /// </summary>
        private void SetUpDownButtonEnable()
        {
            bool upable = false;
            bool downable = false;
            if (listView_Column.SelectedIndices.Count == 1)
            {
                int index = listView_Column.SelectedIndices[0];
                if (1 < index && index < listView_Column.Items.Count)
                {
                    upable = (index > 2);
                    downable = (index < listView_Column.Items.Count - 1);
                }
            }
            button_Column_Up.Enabled = upable;
            button_Column_Down.Enabled = downable;
        }

        private void button_Column_Up_Click(object sender, EventArgs e)
        {
            ColumnSwap(false);
        }
        private void button_Column_Down_Click(object sender, EventArgs e)
        {
            ColumnSwap(true);
        }
        /// <summary>
        /// Moves the selected item one row by removing it and reinserting it. It stops only at the
        /// ends of the list, so keeping the pinned rows in place depends on which buttons are
        /// enabled.
        /// </summary>
        private void ColumnSwap(bool isDown)
        {
            if (listView_Column.SelectedIndices.Count != 1)
            {
                return;
            }
            int target_index = listView_Column.SelectedIndices[0];
            int new_index = 0;
            if (isDown)
            {
                if (target_index >= listView_Column.Items.Count - 1)
                {
                    return;
                }
                new_index = target_index + 1;
            }
            else
            {
                if (target_index <= 0)
                {
                    return;
                }
                new_index = target_index - 1;
            }

            ListViewItem item = listView_Column.Items[target_index];
            listView_Column.Items.RemoveAt(target_index);
            listView_Column.Items.Insert(new_index, item);
        }

        /// <summary>
        /// Closing with OK comes from the button's DialogResult. Saving is done by
        /// ShowColumnSelectionDialog after ShowDialog returns.
        /// </summary>
        private void button_OK_Click(object sender, EventArgs e)
        {
        }
    }
}
