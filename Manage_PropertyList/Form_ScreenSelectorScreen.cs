/*
 * Lets the user choose which screens go in a list and in what order, using two list boxes: screens
 * available and screens currently chosen. ShowScreenSelectorDialog stores the library and opens
 * the dialog modally. The Load handler then fills both lists from the library's screen list and
 * the caller's CurrentScreenList and IsAllScreen. The move buttons and the select-all check box
 * change the lists through AddRemoveExec and UpDownExec, and each change is followed by
 * SetControlsEnable. OK writes the chosen order back into CurrentScreenList and IsAllScreen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using PPGLIB_Managed;

namespace Manage_PropertyList
{
    public partial class Form_ScreenSelectorScreen : Form
    {
        /// <summary>
        /// Set by ShowScreenSelectorDialog; when it is null, Load leaves both lists empty.
        /// </summary>
        protected ManagedLibrary _manageLIB;
        /// <summary>
        /// Stays false while Load runs, so that Load setting the check box does not trigger the
        /// move in checkBox_SelectAll_CheckedChanged; the finally block sets it even if loading
        /// throws.
        /// </summary>
        private bool _LoadComplete;

        // スクリーンリスト(スクリーン番号, スクリーン情報)
        private Dictionary<int, SCREENINFO> screenInfoList = new Dictionary<int, SCREENINFO>();
        // functions
        #region constractor
        public Form_ScreenSelectorScreen()
        {
            InitializeComponent();
        }
        #endregion

        #region Parameter
        /// <summary>
        /// 全画面
        /// </summary>
        public bool IsAllScreen { get; set; }
        /// <summary>
        /// 現在のスクリーンリスト
        /// </summary>
        public List<int> CurrentScreenList { get; set; }
        #endregion

        #region public method

        /// <summary>
        /// スクリーンセレクターダイアログの表示
        /// </summary>
        /// <param name="library"></param>
        /// <param name="owner"></param>
        /// <returns></returns>
        public DialogResult ShowScreenSelectorDialog(ManagedLibrary library, IWin32Window owner)
        {
            // This must be assigned before ShowDialog, because the Load handler runs inside
            // ShowDialog and reads it.
            _manageLIB = library;
            _LoadComplete = false;
            DialogResult ret = ShowDialog(owner);
            return ret;
        }
        #endregion
        #region event

        private void Form_ScreenSelectorScreen_Load(object sender, EventArgs e)
        {
            try
            {
                if (_manageLIB != null)
                {
                    SCREENINFO.ToStringMode_Keypad = false;
                    // screenInfoList is filled through the ref parameter and keyed by screen
                    // number.
                    _manageLIB.GetScreenList(ref screenInfoList, false, true);

                    // Setting Checked raises CheckedChanged here, but the handler does nothing yet
                    // because _LoadComplete is still false.
                    checkBox_SelectAll.Checked = this.IsAllScreen;
                    // In all-screen mode every user screen goes to the current list in dictionary
                    // order, and the available list stays empty.
                    if (this.IsAllScreen)
                    {
                        foreach (int screenNumber in screenInfoList.Keys)
                        {
                            SCREENINFO info = screenInfoList[screenNumber];
                            if (info.IsUserScreen)
                            {
                                listBox_Current.Items.Add(info);
                            }
                        }
                    }
                    else
                    {
                        // Keeps the caller's order and silently drops numbers the library did not
                        // return; for example {5, 2, 9} with 9 unknown shows 5 then 2.
                        foreach (int cui in CurrentScreenList)
                        {
                            if (screenInfoList.ContainsKey(cui))
                            {
                                SCREENINFO info = screenInfoList[cui];
                                listBox_Current.Items.Add(info);
                            }
                        }
                        // The available list gets every user screen whose number is not already in
                        // CurrentScreenList.
                        foreach (int screenNumber in screenInfoList.Keys)
                        {
                            SCREENINFO info = screenInfoList[screenNumber];
                            if (info.IsUserScreen)
                            {
                                // IsAllScreen is always false in this branch, so only the IndexOf
                                // test decides.
                                bool flag = (this.IsAllScreen == false) && this.CurrentScreenList.IndexOf(info.ScreenNumber) < 0;
                                if (flag)
                                {
                                    listBox_Available.Items.Add(info);
                                }
                            }
                        }
                    }
                    if (listBox_Current.Items.Count > 0)
                    {
                        // Selects the first item so that Up and Down have a target straight away.
                        listBox_Current.SelectedIndex = 0;
                    }
                    SetControlsEnable();
                }
            }
            finally
            {
                _LoadComplete = true;
            }
        }

        // Mono centres a dialog on its owner without keeping it on the screen, as Windows does.
        protected override void OnShown(EventArgs e)
        {
            // Clamps the dialog into the working area of its screen. For example, an area spanning
            // 0–1920 with Width 515 and Left 1700 gives min(1700, 1405) = 1405; a dialog wider
            // than the area is pinned to area.Left.
            System.Drawing.Rectangle area = Screen.FromControl(this).WorkingArea;
            Location = new System.Drawing.Point(Math.Max(area.Left, Math.Min(Left, area.Right - Width)), Math.Max(area.Top, Math.Min(Top, area.Bottom - Height)));
            base.OnShown(e);
        }

        private bool VerifyProperty()
        {
            // An empty current list blocks OK: message 261 is shown through the library and the
            // dialog stays open.
            if (listBox_Current.Items.Count <= 0)
            {
                _manageLIB.ErrorMessageBox_OK_Owner(this, 261);
                return false;
            }
            return true;
        }

        private void button_OK_Click(object sender, EventArgs e)
        {
            if (VerifyProperty())
            {
                // Fills the caller's own list object in place, and only on OK; Cancel leaves
                // CurrentScreenList unchanged.
                CurrentScreenList.Clear();
                foreach (Object obj in listBox_Current.Items)
                {
                    SCREENINFO info = (SCREENINFO)obj;
                    CurrentScreenList.Add(info.ScreenNumber);
                }
                this.IsAllScreen = checkBox_SelectAll.Checked;
                // Setting DialogResult closes the modal dialog and makes ShowDialog return OK.
                this.DialogResult = DialogResult.OK;
            }
        }

        /// <summary>
        /// 追加削除実行処理
        /// </summary>
        /// <param name="before"></param>
        /// <param name="after"></param>
        private void AddRemoveExec(ListBox before, ListBox after, bool isAll = false)
        {
            if (before != null && after != null)
            {
                // Without the isAll flag, having nothing selected means there is nothing to move.
                if (!isAll && before.SelectedItems.Count <= 0)
                {
                    return;
                }
                // Maps each source index to its item, so the items can be added in order and then
                // removed by index.
                Dictionary<int, Object> dic = new Dictionary<int, object>();
                for (int i = 0; i < before.Items.Count; i++)
                {
                    if (isAll || before.SelectedIndices.Contains(i))
                    {
                        dic.Add(i, before.Items[i]);
                    }
                }
                List<int> keys = dic.Keys.ToList<int>();
                if (keys.Count > 0)
                {
                    // Items are appended to the target in source order and then removed from the
                    // highest index down, so that lower indexes stay valid. For [A,B,C,D] with 1
                    // and 3 selected, the target gains B then D, and the source becomes [A,C].
                    keys.Sort();
                    foreach (int index in keys)
                    {
                        after.Items.Add(dic[index]);
                    }
                    keys.Reverse();
                    foreach (int index in keys)
                    {
                        before.Items.RemoveAt(index);
                    }

                    // The selection goes to the lowest moved index, where the next item has slid
                    // in, or else to the last item. In the example above, index 1 selects C. If
                    // every item moved, nothing is selected.
                    int newSelectIndex = keys.Min();
                    if (0 <= newSelectIndex && newSelectIndex < before.Items.Count)
                    {
                        before.SelectedIndices.Clear();
                        before.SelectedIndices.Add(newSelectIndex);
                    }
                    else if (before.Items.Count > 0)
                    {
                        before.SelectedIndices.Clear();
                        before.SelectedIndices.Add(before.Items.Count - 1);
                    }
                }
                SetControlsEnable();
            }
        }
        private void button_Add_Click(object sender, EventArgs e)
        {
            AddRemoveExec(listBox_Available, listBox_Current);
        }

        private void button_Delete_Click(object sender, EventArgs e)
        {
            AddRemoveExec(listBox_Current, listBox_Available);
        }

        private void button_AddAll_Click(object sender, EventArgs e)
        {
            AddRemoveExec(listBox_Available, listBox_Current, true);
        }

        private void button_DeleteAll_Click(object sender, EventArgs e)
        {
            AddRemoveExec(listBox_Current, listBox_Available, true);
        }

        private void SwapListItem(ListBox target, int indexA, int indexB)
        {
            // The swap only happens when both indexes are in range and indexA is below indexB.
            // Removing A and inserting at B swaps neighbours, so [x,y] becomes [y,x].
            bool ex_A = 0 <= indexA && indexA < target.Items.Count;
            bool ex_B = 0 <= indexB && indexB < target.Items.Count;
            bool isAB = indexA < indexB;
            if (ex_A && ex_B && isAB)
            {
                Object temp = target.Items[indexA];
                target.Items.RemoveAt(indexA);
                target.Items.Insert(indexB, temp);
            }
        }

        private void UpDownExec(bool isUp)
        {
            if (listBox_Current.SelectedIndex >= 0)
            {
                // Up pairs (selected−1, selected) and Down pairs (selected, selected+1), and the
                // selection follows the moved item. At either end, SwapListItem skips the swap and
                // the out-of-range setIndex leaves the selection as it was.
                int beforeIndex = 0;
                int afterIndex = 0;
                if (isUp)
                {
                    afterIndex = listBox_Current.SelectedIndex;
                    beforeIndex = afterIndex - 1;
                }
                else
                {
                    beforeIndex = listBox_Current.SelectedIndex;
                    afterIndex = beforeIndex + 1;
                }
                SwapListItem(listBox_Current, beforeIndex, afterIndex);
                int setIndex = isUp ? beforeIndex : afterIndex;
                if (0 <= setIndex && setIndex < listBox_Current.Items.Count)
                {
                    listBox_Current.SelectedIndex = setIndex;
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

        private void checkBox_SelectAll_CheckedChanged(object sender, EventArgs e)
        {
            // Unchecking only re-enables the controls; items moved while the box was checked stay
            // in the current list.
            if (_LoadComplete)
            {
                if (checkBox_SelectAll.Checked)
                {
                    // Checking the box moves every available screen into the current list.
                    AddRemoveExec(listBox_Available, listBox_Current, true);
                }
                SetControlsEnable();
            }
        }

        private void SetControlsEnable()
        {
            // In all-screen mode both lists and every move button are locked.
            if (checkBox_SelectAll.Checked)
            {
                listBox_Available.Enabled = false;
                listBox_Current.Enabled = false;
                button_Add.Enabled = false;
                button_Delete.Enabled = false;
                button_AddAll.Enabled = false;
                button_DeleteAll.Enabled = false;
                button_Up.Enabled = false;
                button_Down.Enabled = false;
            }
            else
            {
                listBox_Available.Enabled = true;
                listBox_Current.Enabled = true;
                // Reordering needs at least two items.
                if (listBox_Current.Items.Count <= 1)
                {
                    button_Up.Enabled = false;
                    button_Down.Enabled = false;
                }
                else
                {
                    button_Up.Enabled = true;
                    button_Down.Enabled = true;
                }

                // When both lists are empty, this first branch applies, so Add and Add All stay
                // enabled.
                if (listBox_Current.Items.Count == 0)
                {
                    button_Add.Enabled = true;
                    button_Delete.Enabled = false;
                    button_AddAll.Enabled = true;
                    button_DeleteAll.Enabled = false;
                }
                else if (listBox_Available.Items.Count == 0)
                {
                    button_Add.Enabled = false;
                    button_Delete.Enabled = true;
                    button_AddAll.Enabled = false;
                    button_DeleteAll.Enabled = true;
                }
                else
                {
                    button_Add.Enabled = true;
                    button_Delete.Enabled = true;
                    button_AddAll.Enabled = true;
                    button_DeleteAll.Enabled = true;
                }
            }
        }
        #endregion
    }
}
