/*
 * Implements a pull-down list cell whose items are kept as three parallel lists of text, value and
 * optional icon. AddItem fills the lists, and the ListView shown in the pull-down is built from
 * them the first time the editor is requested. ClearDefine empties the lists and drops the view so
 * the next request rebuilds it. Each time the pull-down opens, the selection is resynced to
 * CurrentIndex and the view is resized. A mouse click or Return on an item is validated by the
 * row's element, then the index is stored, the grid notified and the pull-down closed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;

namespace Manage_PropertyList
{
    /// <summary>
    /// PropertyGridCell: コンボボックス選択編集用
    /// </summary>
    public class PropertyGridCell_Combo : PropertyGridCell
    {
        /// <summary>
        /// Win32 call; InitComboList passes bar 0 (horizontal) and 0 (hide), so only vertical
        /// scrolling is offered.
        /// </summary>
        [DllImport("user32")]
        public static extern int ShowScrollBar(IntPtr handle, int wBar, int bShow);

        /// <summary>プルダウン表示文字列</summary>
        public List<string> TextList { get; protected set; }
        /// <summary>プルダウンデータ</summary>
        public List<object> ValueList { get; protected set; }
        /// <summary>プルダウンアイコン</summary>
        public List<Bitmap> IconList { get; protected set; }
        /// <summary>
        /// Created by the first AddItem that supplies an icon and sized to that icon. It stays null
        /// when no item has an icon, and the view then gets no image list.
        /// </summary>
        protected ImageList imageList;

        /// <summary>編集選択インデックス(ValueList)</summary>
        public int CurrentIndex { get; set; }
        /// <summary>
        /// Returns null when CurrentIndex is -1 (its initial value) or lies outside ValueList.
        /// </summary>
        public object CurrentValue
        {
            get
            {
                if (ValueList != null &&
                    0 <= CurrentIndex && CurrentIndex < ValueList.Count)
                {
                    return ValueList[CurrentIndex];
                }
                return null;
            }
        }

        /// <summary>コンボボックスのデータ一覧</summary>
        protected ListView _ListView;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public PropertyGridCell_Combo()
            : base()
        {
            EditType = GridEditType.PullDown;
            CurrentIndex = -1;
            TextList = new List<string>();
            ValueList = new List<object>();
            IconList = new List<Bitmap>();
        }

        /// <summary>
        /// コンボボックスデータ追加
        /// </summary>
        public void AddItem(string text, object value = null, Bitmap icon = null)
        {
            TextList.Add(text);
            // Without an explicit value, the item's position is stored as a boxed int:
            // AddItem("A") then AddItem("B") give values 0 and 1. Mixing supplied and default
            // values can repeat numbers, e.g. AddItem("A", 1) then AddItem("B") gives 1 and 1.
            ValueList.Add((value != null) ? value : ValueList.Count);
            IconList.Add(icon);
            if (imageList == null && icon != null)
            {
                imageList = new ImageList();
                imageList.ImageSize = icon.Size;
            }
        }

        protected override Control GetEditControl()
        {
            // Returns null when there are no items, because InitComboList then disposes any
            // existing view.
            InitComboList();
            return _ListView;
        }

        /// <summary>
        /// 破棄処理
        /// </summary>
        public override void Dispose()
        {
            if (!Disposed)
            {
                DisposeListView();
            }
            base.Dispose();
        }

        protected void DisposeListView()
        {
            if (_ListView != null)
            {
                _ListView.MouseClick -= new MouseEventHandler(_ListView_MouseClick);
                _ListView.Dispose();
                _ListView = null;
            }
        }

        /// <summary>
        /// コンボボックスデータクリア
        /// </summary>
        public void ClearDefine()
        {
            ValueList.Clear();
            TextList.Clear();
            IconList.Clear();
            // Dropping the view and the image list makes the next InitComboList and AddItem
            // rebuild from the new data; otherwise the old view would keep showing the old items.
            DisposeListView();
            ReleaseDropDown();
            if (imageList != null)
            {
                imageList.Dispose();
                imageList = null;
            }
        }

        /// <summary>
        /// 描画ウィンドウ初期化処理
        /// </summary>
        public void InitComboList()
        {
            if (ValueList == null ||
                ValueList.Count <= 0)
            {
                DisposeListView();
                return; 
            }
            // The view is built once. Items added after it exists do not appear until the view is
            // dropped by ClearDefine or Dispose. Grid must already be set, because its font is
            // read.
            if(_ListView == null)
            {
                _ListView = new ListView();
                _ListView.Font = Grid.Font;
                _ListView.Location = new Point(0, 0);
                _ListView.Margin = new Padding(0);
                _ListView.BorderStyle = BorderStyle.None;
                _ListView.MultiSelect = false;
                _ListView.FullRowSelect = true;
                _ListView.View = View.Details;
                _ListView.HideSelection = false;
                _ListView.Columns.Add("");
                _ListView.HeaderStyle = ColumnHeaderStyle.None;
                if (imageList != null)
                {
                    _ListView.SmallImageList = imageList;
                }

                for (int i = 0; i < TextList.Count; i++)
                {
                    ListViewItem tmpItem = new ListViewItem();
                    tmpItem.Text = TextList[i];
                    tmpItem.Tag = ValueList[i];
                    if (imageList != null && IconList[i] != null)
                    {
                        // Images are keyed by the item's position, which ties each item to its own
                        // icon; items without an icon get no image.
                        imageList.Images.Add(i.ToString(), IconList[i]);
                        tmpItem.ImageKey = i.ToString();
                    }
                    if (CurrentIndex >= 0 &&
                        i == CurrentIndex)
                    {
                        tmpItem.Selected = true;
                    }
                    _ListView.Items.Add(tmpItem);
                }
                SetListViewSize();
                ShowScrollBar(_ListView.Handle, 0, 0);
                _ListView.MouseClick += new MouseEventHandler(_ListView_MouseClick);
                _ListView.KeyDown += new KeyEventHandler(_ListView_KeyDown);
            }
        }

        /// <summary>
        /// Height is the bottom edge of the last item, capped at eight rows. Width is the value
        /// cell width, widened to the item width if that is larger. For example, with 16-pixel rows
        /// and 20 items the last item ends at 320, which is capped to 128. The drop-down's minimum
        /// size follows the view.
        /// </summary>
        protected void SetListViewSize()
        {
            if (_ListView != null)
            {
                Rectangle rect = _ListView.GetItemRect(_ListView.Items.Count - 1);
                int viewHeight = rect.Top + rect.Height;
                if (viewHeight > rect.Height * 8)
                {
                    viewHeight = rect.Height * 8;
                }
                int viewWidth = Grid.ValueCellWidth;
                if (viewWidth < rect.Width)
                {
                    viewWidth = rect.Width;
                }
                _ListView.ClientSize = new Size(viewWidth, viewHeight);
                _ListView.Columns[0].Width = viewWidth;
                DropDownMinimumSize = _ListView.Size;
            }
        }

        protected override void OnShowEditControlBefore()
        {
            if (_ListView != null)
            {
                // Clearing first leaves only CurrentIndex selected, and EnsureVisible scrolls it
                // into view when the list is taller than eight rows.
                _ListView.SelectedIndices.Clear();
                SetListViewSize();
                if (CurrentIndex >= 0 &&
                    CurrentIndex < _ListView.Items.Count)
                {
                    _ListView.SelectedIndices.Add(CurrentIndex);
                    _ListView.EnsureVisible(CurrentIndex);
                }
            }
        }

        protected override void OnEditControlFocusAfter()
        {
            base.OnEditControlFocusAfter();
            if (_ListView != null)
            {
                _ListView.Focus();
            }
        }

        protected override void SetDropDownSize(ToolStripDropDown dropDown, ToolStripControlHost host, int cellWidth)
        {
            base.SetDropDownSize(dropDown, host, cellWidth);
            Rectangle rect = _ListView.GetItemRect(_ListView.Items.Count - 1);
            // The single column spans the client width less one pixel, and it is narrowed by a
            // further 20 pixels when the list exceeds eight rows.
            _ListView.Columns[0].Width = _ListView.ClientRectangle.Width - 1;
            int viewHeight = rect.Top + rect.Height;
            if (viewHeight > rect.Height * 8)
            {
                _ListView.Columns[0].Width -= 20;
            }
        }
        
        protected void _ListView_MouseClick(object sender, MouseEventArgs e)
        {
            OnSelectedIndexChanged();
        }

        void _ListView_KeyDown(object sender, KeyEventArgs e)
        {
            Keys key = e.KeyCode;
            switch(key)
            {
                case Keys.Return:
                    OnSelectedIndexChanged();
                    break;
            }
        }

        protected void OnSelectedIndexChanged()
        {
            if (_ListView != null &&
                _ListView.SelectedIndices.Count > 0)
            {
                int index = _ListView.SelectedIndices[0];
                if (Row != null &&
                    Row.Element != null)
                {
                    PL_ComboValidateEventArgs args = new PL_ComboValidateEventArgs();
                    args.ListIndex = index;
                    args.Value = ValueList[args.ListIndex];
                    args.Owner = _ListView;
                    // A rejected choice returns before ClosePullDown, so the pull-down stays open
                    // and the stored index is unchanged.
                    if (!Row.Element.VerifyElement(args, true))
                    {
                        return;
                    }
                }
                // With Indeterminate set, picking the index already stored still notifies the
                // grid; otherwise an unchanged choice only closes the pull-down.
                if (Indeterminate ||
                    CurrentIndex != index)
                {
                    CurrentIndex = index;
                    NotifyGridValueChanged(null);
                }
                ClosePullDown();
            }
        }
    }
}
