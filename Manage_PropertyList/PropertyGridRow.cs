/*
 * One row of the custom property grid, made of a name cell and a value cell. Nesting is modelled
 * by Parent and Children links, with each child's indent one step deeper than its parent's. Most
 * properties forward to one of the two cells and return a fixed default when that cell is null.
 * Expand state is kept in a static dictionary shared by all rows and keyed by parent name and own
 * name. After InitExpand, a rebuilt row with the same names gets its previous state back, and
 * every later Expand change is written back. Two events, link click and grid update, use
 * compare-exchange add and remove.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using System.Drawing;
using System.Drawing.Design;
using PPGLIB_Managed; // PPGLIB_Managed == for managed C++ 用

namespace Manage_PropertyList
{
    // ******************************
    // 左セルの左オフセットを増やしていくことで疑似的にプロパティの階層をGUI上で表現する。
    // 親子の構成チェックや開閉状態の制御もおこなう
    // ******************************
    public class PropertyGridRow : IDisposable
    {
        // **********
        // member
        // **********
        #region member
        protected PropertyGridCell _NameCell = new PropertyGridCell();
        /// <summary>
        /// Null until assigned through ValueCell; every forwarding property checks for that.
        /// </summary>
        protected PropertyGridCell _ValueCell; // お好きなものを
        /// <summary>
        /// Rows start expanded.
        /// </summary>
        protected bool _Expand = true;
        /// <summary>
        /// False until InitExpand is called; while it is false, Expand changes stay out of the
        /// shared dictionary.
        /// </summary>
        protected bool _IsExpandSave;
        #endregion

        // **********
        // accessor
        // **********
        #region accessor
        public PropertyGridCell NameCell
        {
            get
            {
                return _NameCell;
            }
            set
            {
                _NameCell = value;
                if (_NameCell != null)
                {
                    // The back-reference lets the cell reach its row. Assigning null only clears
                    // the field.
                    _NameCell.Row = this;
                }
            }
        }
        public PropertyGridCell ValueCell
        {
            get
            {
                return _ValueCell;
            }
            set
            {
                _ValueCell = value;
                if (_ValueCell != null)
                {
                    _ValueCell.Row = this;
                }
            }
        }
        public bool IsChangeValue
        {
            get
            {
                if (_ValueCell == null)
                {
                    // A row without a value cell never reports a change.
                    return false;
                }
                else
                {
                    return _ValueCell.IsChangeValue;
                }
            }
            set
            {
                if (_ValueCell != null)
                {
                    _ValueCell.IsChangeValue = value;
                }
            }
        }
        // ReadOnlyModeの行かどうか
        public bool IsReadOnlyModeRow
        {
            get
            {
                // The test is on the element's runtime type, not on any flag.
                if (this.Element is PropertyElement_ReadOnlyMode)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        // セル配下の入力チェックでエラーならtrue
        public bool IsShowError
        {
            get
            {
                // The error state lives on the name cell.
                if (NameCell == null)
                {
                    return false;
                }
                return NameCell.IsShowError;
            }
            set
            {
                if (NameCell != null)
                {
                    NameCell.IsShowError = value;
                }
            }
        }
        public bool IsLinkRow // リンク表示などで縁取り色を変更するだけの事に利用する
        {
            get
            {
                // The link state is stored on the name cell.
                if (NameCell == null)
                {
                    return false;
                }
                else
                {
                    return NameCell.IsLinkCell;
                }
            }
            set
            {
                if (NameCell != null)
                {
                    NameCell.IsLinkCell = value;
                }
            }
        }
        public bool IsLinkEnable // リンク有効化 : 編集可能時は有効となる、編集不能時には選択はできるが色は薄くなりリンクされる訳でもない
        {
            get
            {
                // With no name cell, the link always reads as disabled.
                if (NameCell == null)
                {
                    return false;
                }
                else
                {
                    return NameCell.IsLinkEnable;
                }
            }
            set
            {
                if (NameCell != null)
                {
                    NameCell.IsLinkEnable = value;
                }
            }
        }
        #region OnLinkClicked
        // リンククリック時の処理
        EventHandler OnLinkClicked_Handler;
        public event EventHandler OnLinkClicked
        {
            add
            {
                // Takes a snapshot of the handler list, combines the new handler into it, and
                // publishes the result only if the field still holds that snapshot; otherwise it
                // retries with the newer list.
                EventHandler compare;
                EventHandler target = OnLinkClicked_Handler;
                do
                {
                    compare = target;
                    EventHandler setvalue = (EventHandler)System.Delegate.Combine(compare, value);
                    target = System.Threading.Interlocked.CompareExchange(ref OnLinkClicked_Handler, setvalue, compare);
                }
                while (target != compare);
            }
            remove
            {
                EventHandler compare;
                EventHandler target = OnLinkClicked_Handler;
                do
                {
                    compare = target;
                    // Same retry loop as add, removing the handler from the snapshot instead.
                    EventHandler setvalue = (EventHandler)System.Delegate.Remove(compare, value);
                    target = System.Threading.Interlocked.CompareExchange(ref OnLinkClicked_Handler, setvalue, compare);
                }
                while (target != compare);
            }
        }
        public bool IsRegister_OnLinkClicked
        {
            // True when at least one link handler is attached.
            get { return OnLinkClicked_Handler != null; }
        }
        public void LinkClicked()
        {
            // Handlers receive this row as sender and null arguments; with none attached, nothing
            // happens.
            if (OnLinkClicked_Handler != null)
                OnLinkClicked_Handler(this, null);
        }
        #endregion
        // 互換の為残しておく
        public string Name
        {
            get
            {
                if (NameCell == null)
                {
                    // With no name cell, the name reads as an empty string, which also becomes
                    // part of the expand key.
                    return "";
                }
                else
                {
                    return NameCell.Text;
                }
            }
            set
            {
                if (NameCell != null)
                {
                    NameCell.Text = value;
                }
            }
        }
        // 互換の為残しておく
        public string Text
        {
            get
            {
                if (ValueCell == null)
                {
                    return "";
                }
                else
                {
                    return ValueCell.Text;
                }
            }
            set
            {
                if (ValueCell != null)
                {
                    ValueCell.Text = value;
                }
            }
        }
        // 互換の為残しておく
        public Bitmap Icon
        {
            get
            {
                if (ValueCell == null)
                {
                    return null;
                }
                else
                {
                    // Returns the first icon entry of the value cell.
                    return ValueCell.Icons[0].Icon;
                }
            }
            set
            {
                if (ValueCell != null)
                {
                    ValueCell.SetIcon(value);
                }
            }
        }
        // 互換の為残しておく
        public PropertyGridCell.GridEditType EditType
        {
            get
            {
                if (ValueCell == null)
                {
                    // Without a value cell, the row reports itself as read-only.
                    return PropertyGridCell.GridEditType.ReadOnly;
                }
                else
                {
                    return ValueCell.EditType;
                }
            }
            set
            {
                if (ValueCell != null)
                {
                    ValueCell.EditType = value;
                }
            }
        }
        // 互換の為残しておく
        public bool Checked
        {
            get
            {
                if (ValueCell == null)
                {
                    return false;
                }
                else
                {
                    return ValueCell.Checked;
                }
            }
            set
            {
                if (ValueCell != null)
                {
                    ValueCell.Checked = value;
                }
            }
        }
        /// <summary>
        /// Set by AddChild; the expand key reads this parent's name.
        /// </summary>
        public PropertyGridRow Parent { get; set; }
        /// <summary>
        /// Starts as an empty list in the constructor, so HasChildren never sees null from
        /// construction.
        /// </summary>
        public List<PropertyGridRow> Children { get; protected set; }
        public int ParentDepth
        {
            get
            {
                // The depth is stored as the name cell's offset, which sets the left indent.
                return NameCell.OffsetDepth;
            }
            set
            {
                NameCell.OffsetDepth = value;
            }
        }
        public bool HasChildren
        {
            get
            {
                // True only when at least one child has been added.
                if ((Children != null) && (Children.Count > 0))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        // Onなら表示して、Offなら閉じる
        public bool Expand
        {
            get
            {
                return _Expand;
            }
            set
            {
                // Setting Expand always refreshes the icon, and stores the state once InitExpand
                // has turned saving on.
                _Expand = value;
                SetExpandIcon();
                SaveExpand();
            }
        }
        /// <summary>
        /// Call this after Name and Parent are set, because the key is built from them.
        /// </summary>
        public void InitExpand()
        {
            // Expandを保存できるように設定
            IsExpandSave = true;
            // このオブジェクトの検索キー取得
            ExpandDictKey expandKey = GetExpandKey();
            // The key is built from the current parent name and own name.
            string key = expandKey.GetKey();
            // 既にキーが存在しているならExpandを上書き
            if (_ExpandDictionary.ContainsKey(key))
            {
                // Writes the backing field directly, so nothing is saved; the icon is refreshed by
                // hand.
                _Expand = _ExpandDictionary[key];
                SetExpandIcon();
            }
            // 存在しないなら登録も行わない
        }
        protected void SaveExpand()
        {
            if (IsExpandSave)
            {
                // このオブジェクトの検索キー取得
                ExpandDictKey expandKey = GetExpandKey();

                // Expandを保存
                string key = expandKey.GetKey();
                // Adds the key the first time it is saved and overwrites it afterwards, so each
                // key holds one entry.
                if (_ExpandDictionary.ContainsKey(key))
                {
                    _ExpandDictionary[key] = this.Expand; // 上書き
                }
                else
                {
                    // 無いなら追加
                    _ExpandDictionary.Add(key, this.Expand);
                }
            }
        }
        // Expandが操作されたら保存するのか
        protected bool IsExpandSave
        {
            get
            {
                return _IsExpandSave;
            }
            set
            {
                _IsExpandSave = value;
            }
        }
        // Expand取得キー生成
        protected ExpandDictKey GetExpandKey()
        {
            // Example: a row "Rows" under "Table Setup" gives "[Table Setup] -> [Rows]". A root
            // row "Advanced" gives "[] -> [Advanced]". Two rows with the same name under parents
            // with the same name share one entry.
            ExpandDictKey expandKey = new ExpandDictKey()
            {
                 Name = this.Name,

            };
            if (this.Parent != null)
            {
                expandKey.ParentName = this.Parent.Name;
            }

            return expandKey;
        }
        // ExpandがOffの時でも子供の項目が見えるかどうか
        public bool ExpandParent { get; set; }
        /// <summary>
        /// The element this row displays; IsReadOnlyModeRow checks its type.
        /// </summary>
        public PropertyElement Element { get; set; }
        #region OnGridUpdated
        // OnGridUpdated
        EventHandler OnGridUpdated_Handler;
        public event EventHandler OnGridUpdated
        {
            add
            {
                EventHandler compare;
                EventHandler target = OnGridUpdated_Handler;
                do
                {
                    // Same compare-exchange retry as OnLinkClicked.
                    compare = target;
                    EventHandler setvalue = (EventHandler)System.Delegate.Combine(compare, value);
                    target = System.Threading.Interlocked.CompareExchange(ref OnGridUpdated_Handler, setvalue, compare);
                }
                while (target != compare);
            }
            remove
            {
                EventHandler compare;
                EventHandler target = OnGridUpdated_Handler;
                do
                {
                    compare = target;
                    EventHandler setvalue = (EventHandler)System.Delegate.Remove(compare, value);
                    target = System.Threading.Interlocked.CompareExchange(ref OnGridUpdated_Handler, setvalue, compare);
                }
                while (target != compare);
            }
        }
        #endregion
        /// <summary>
        /// -1 until the grid places the row; SelectInGrid skips negative values.
        /// </summary>
        public int RowIndex { get; set; } // グリッド上の行番号
        public UIPropertyGrid Grid
        {
            get
            {
                if (NameCell == null)
                {
                    return null;
                }
                else
                {
                    // Only the name cell is consulted when the grid is read.
                    return NameCell.Grid;
                }
            }
            set
            {
                if (NameCell != null)
                {
                    // The grid is written to both cells, each one only if it exists.
                    NameCell.Grid = value;
                }
                if (ValueCell != null)
                {
                    ValueCell.Grid = value;
                }
            }
        }
        // VisibilityがVisibleならtrue
        public bool IsRowVisible { get; set; }
        #endregion

        // **********
        // static member
        // **********
        #region static member
        static protected Dictionary<string, bool> _ExpandDictionary = new Dictionary<string, bool>(); // Expandを閉じた時に各項目を全部制御するために静的に、UIPropertyGridのCreateRowが呼ばれるごとに登録が必要
        #endregion
        #region static class
        // key:Nameの値を格納するクラス
        protected class ExpandDictKey
        {
            public string Name { get; set; }
            public string ParentName { get; set; }

            public ExpandDictKey()
            {
                // Both parts start empty, so the key is never built from null strings.
                Name = "";
                ParentName = "";
            }
            public string GetKey()
            {
                // The key is the same text ToString shows.
                return this.ToString();
            }
            public override string ToString()
            {
                string result = "[" + ParentName + "] -> [" + Name + "]";
                return result;
            }
        }
        #endregion

        // **********
        // constructor
        // **********
        #region constructor
        public PropertyGridRow()
        {
            this.Parent = null;
            // The child list starts empty, so the expand icon starts cleared.
            this.Children = new List<PropertyGridRow>();
            this.Element = null;

            this.RowIndex = -1;

            // Marks this cell as the name cell and links it back to the row, because the field
            // initializer runs before Row can be set.
            this.NameCell.IsNameCell = true;
            this.NameCell.Row = this;

            this.IsRowVisible = true;
            // Rows start visible, and ExpandParent starts true.
            this.ExpandParent = true;

            // 展開するなら+
            // 閉じるなら-
            SetExpandIcon();
        }
        #endregion

        // **********
        // method
        // **********
        #region method
        // 配下のセルを解放する為のメソッド
        public virtual void Dispose()
        {
            // Disposes and clears both cells; Parent and Children are not touched here.
            if (NameCell != null)
            {
                NameCell.Dispose();
                NameCell = null;
            }
            if (ValueCell != null)
            {
                ValueCell.Dispose();
                ValueCell = null;
            }
        }
        // 子供を追加
        public void AddChild(PropertyGridRow child)
        {
            // Depth is computed once, when the child is added. Example: a root at 0 gives its
            // child 1 and its grandchild 2, as long as they are added in that order.
            child.Parent = this; // 親をつける
            child.ParentDepth = this.ParentDepth + 1; // 左オフセット計算用
            Children.Add(child); // 子供に追加
            // The parent gains children, so its icon switches to the expand indicator that matches
            // Expand.
            SetExpandIcon(); // できたんならアイコンもあわせておく
        }
        // ExpandのON/OFFでアイコン変更
        protected void SetExpandIcon()
        {
            // The resource is chosen by the current Expand value.
            if (this.HasChildren)
            {
                // 展開する
                // 閉じる
                NameCell.SetIcon(this.Expand ? Manage_PropertyList.Properties.Resources.expand_off : Manage_PropertyList.Properties.Resources.expand_on);
            }
            else
            {
                // Rows without children show no icon.
                NameCell.SetIcon(null); // 詰めておく
            }
        }

        // nameもvalueも使用可否。Selectは可能減色で行動。
        public bool IsEnable
        {
            get
            {
                // The getter reads only the name cell; the setter writes to both cells.
                return NameCell.IsEnable;
            }
            set
            {
                if (NameCell != null)
                {
                    NameCell.IsEnable = value;
                }
                if (ValueCell != null)
                {
                    ValueCell.IsEnable = value;
                }
            }
        }

        #region OnGridUpdated_Handler
        // 保険の為に配下の要素なのに間違って操作出来てしまった時にGridの更新を配下の要素から伝達できるように用意しておく
        public void NotifyGridUpdated(EventArgs args = null)
        {
            if (OnGridUpdated_Handler != null)
            {
                // Sends this row and the given arguments, which default to null, to every attached
                // handler.
                OnGridUpdated_Handler(this, args);
            }
        }
        #endregion
        // プロパティを文字列で出した時のためのデバッグ用
        public override string ToString()
        {
            string result = "";

            // Produces "name : value" from the two cells' texts.
            result += this.Name + " : " + this.Text;

            return result;
        }
        // グリッドを作り直すのではなくグリッドの行選択を更新。基本的に削除した訳ではないのでRowIndexは更新する必要なし
        public void SelectInGrid()
        {
            // Selects again only when the row is visible, has an index of 0 or more, and has a
            // grid; otherwise nothing happens.
            if (this.IsRowVisible && this.RowIndex >= 0 && this.Grid != null)
            {
                // 実表示されている時には行だけ選択リセット
                this.Grid.RollbackRowSelection(this.RowIndex);
            }
            // 本当に再表示させる時には別のメソッドが呼んでいる
        }
        #endregion
    }
}
