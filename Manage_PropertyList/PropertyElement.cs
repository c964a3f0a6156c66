/*
 * Defines the node of a property tree. Each element carries a name, a DispID and an index that
 * identify it, flags for visibility, enablement, locking and multi-editing, and an optional grid
 * row that mirrors those values. Elements in different trees are matched by exact type plus the
 * key from GetDictionaryKey; this is how several selected objects share one row. In the base
 * class, loading and saving only raise OnLoadComplete and OnSaveComplete. An owning container can
 * supply the row text and the indeterminate mark through delegates, and UpdateRow pushes state to
 * the row, redrawing the grid only when refreshing a whole subtree.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using PPGLIB_Managed;

namespace Manage_PropertyList
{
    /// <summary>
    /// プロパティツリーの要素。グリッドの1行 (名前、DispID、インデックス、値セル) を持ち、
    /// ObjDefine との読み書き、複数選択時の比較、検証、表示・有効状態を扱う。
    /// </summary>
    public class PropertyElement
    {
        public delegate string GetValueTextDelegate(PropertyElement element);
        public delegate bool IsEqualDelegate(PropertyElement element);
        /// <summary>
        /// Signature for VerifyExec: args can carry the value being edited, and isShowErrorDlg
        /// false requests a check without a dialog.
        /// </summary>
        public delegate bool VerifyDelegate(PropertyElement sender, EventArgs args, bool isShowErrorDlg = true);

        //定義文字列の列数 (名前、DispID、種類、インデックス、属性1、属性2)
        protected const int DEFINE_COLUMNS = 6;

        protected ManagedLibrary _manageLIB;
        /// <summary>
        /// Together with IsEnable_Element, these two flags form the three conditions that IsEnable
        /// combines with AND; both start true.
        /// </summary>
        protected bool _IsEnable_Tree = true;
        protected bool _IsEnable_Lock = true;
        /// <summary>
        /// The change mark lives on the element so it survives a recreated row: SetGridRowProperty
        /// copies it onto each new row.
        /// </summary>
        protected bool _IsChangeValue;
        protected Bitmap _Icon;

        /// <summary>
        /// When this is null, VerifyElement reports success.
        /// </summary>
        public VerifyDelegate VerifyExec;

        public event EventHandler OnElementValueChanged;
        public event EventHandler OnLoadComplete;
        public event EventHandler OnSaveComplete;
        public event EventHandler OnRowSelected;
        public event EventHandler OnLinkClicked;

        public PropertyElement()
        {
            Name = "";
            Text = "";
            Children = new List<PropertyElement>();
            IsElementVisible = true;
            IsEnable_Element = true;
            IsMultiEdit = true;
            IsFilterTarget = true;
            IsObjectProperty = true;
            IsPointUp_ValueChanged = true;
            IsLinkEnable = true;
            IsCalcDictKey_ContainIndex = true;
            IsCalcDictKey_ContainName = true;
        }

        /// <summary>
        /// Only recurses into the children; releasing the row is left to ReleaseRow.
        /// </summary>
        public virtual void Dispose()
        {
            foreach (PropertyElement child in Children)
            {
                child.Dispose();
            }
        }

        #region tree

        public string Name { get; set; }
        public string Text { get; set; }
        public ushort DispID { get; set; }
        public int Index { get; set; }
        //オブジェクトの種類で DispID が違う同じプロパティを探すための番号 (0: DispID で探す)
        public int SearchDispID { get; set; }
        public bool IsUseSearchDispID
        {
            get { return SearchDispID != 0; }
        }
        public ObjDefine ObjDef { get; set; }
        public PropertyElement Parent { get; set; }
        public List<PropertyElement> Children { get; protected set; }
        public bool IsRoot { get; set; }

        public bool HasChildren
        {
            get { return Children.Count > 0; }
        }

        public int VisibleChildrenCount
        {
            get { return Children.Count(child => child.IsElementVisible); }
        }

        /// <summary>
        /// Parent is not set here, unlike InsertChild; AddDefine sets it before calling this.
        /// </summary>
        public void AddChild(PropertyElement addElement)
        {
            Children.Add(addElement);
        }

        public void InsertChild(PropertyElement child, int index)
        {
            child.Parent = this;
            Children.Insert(index, child);
        }

        public void SetLibrary(ManagedLibrary manageLIB)
        {
            _manageLIB = manageLIB;
        }

        //比較用のキー: (SearchDispID または DispID)、インデックス、名前
        public virtual int GetDictionaryKey()
        {
            // Worked example: DispID 100, Index 2, both flags on gives 100*397+2 = 39702, then
            // 39702*397 XOR the hash of the name (* binds tighter than ^). Unchecked arithmetic
            // wraps on overflow instead of throwing. Keys are only compared for equality, so two
            // different elements that collide would still be treated as the same.
            int key = IsUseSearchDispID ? SearchDispID : DispID;
            if (IsCalcDictKey_ContainIndex)
            {
                key = key * 397 + Index;
            }
            if (IsCalcDictKey_ContainName)
            {
                key = key * 397 ^ Name.GetHashCode();
            }
            return key;
        }
        public bool IsCalcDictKey_ContainIndex { get; set; }
        public bool IsCalcDictKey_ContainName { get; set; }

        //この要素以下から、同じ種類で同じキーの要素を探す
        public PropertyElement SearchPropertyElement(PropertyElement target)
        {
            // The search is depth-first, checking itself before the children, and returns the
            // first match. The root never matches. The type must be identical, so an instance of a
            // subclass does not match its base type.
            if (!IsRoot && GetType() == target.GetType() && GetDictionaryKey() == target.GetDictionaryKey())
            {
                return this;
            }
            foreach (PropertyElement child in Children)
            {
                PropertyElement found = child.SearchPropertyElement(target);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        //同じ定義の要素か (複数選択で一緒に編集できるか)
        public virtual bool IsSameDefine(PropertyElement target)
        {
            // This checks only that the found element allows multi-edit; GetPropertyElements
            // checks the receiving element's own IsMultiEdit before calling.
            return target != null && target.GetType() == GetType() && target.IsMultiEdit;
        }

        public bool ValidateMultiEditable(PropertyElement find)
        {
            return IsSameDefine(find);
        }

        #endregion

        #region flags

        public bool IsMultiEdit { get; set; }
        public bool IsMultiEdit_SingleTypeOnly { get; set; }
        public bool IsFilterTarget { get; set; }
        public bool IsObjectProperty { get; set; }
        public bool IsPointup_Name { get; set; }
        public bool IsPointUp_ValueChanged { get; set; }
        public bool IsLockElement { get; set; }
        public bool IsLink { get; set; }
        public bool IsLinkEnable { get; set; }
        public bool IsElementVisible { get; set; }
        public bool IsEnable_Element { get; set; }

        //ロック中は無効 (子も同じ)
        public bool IsEnable_Lock
        {
            get { return _IsEnable_Lock; }
            set
            {
                // The value is pushed down the whole subtree. Each row gets the combined IsEnable
                // in place, without UpdateRow being called.
                _IsEnable_Lock = value;
                if (Row != null)
                {
                    Row.IsEnable = IsEnable;
                }
                foreach (PropertyElement child in Children)
                {
                    child.IsEnable_Lock = value;
                }
            }
        }

        //親の状態による有効・無効 (子に伝える)
        public bool IsEnable_Tree
        {
            get { return _IsEnable_Tree; }
            set { SetEnableTree(value); }
        }

        protected virtual void SetEnableTree(bool isEnable)
        {
            // The value goes to every descendant through its IsEnable_Tree setter, so overrides of
            // this method in descendants also run. Rows are not touched here; they see the change
            // at their next SetGridRowProperty.
            _IsEnable_Tree = isEnable;
            SetEnableTree_ToChildren(isEnable);
        }

        protected void SetEnableTree_ToChildren(bool isEnable)
        {
            foreach (PropertyElement child in Children)
            {
                child.IsEnable_Tree = isEnable;
            }
        }

        public bool IsEnable
        {
            // All three conditions must hold; for example, a locked subtree stays disabled even
            // when IsEnable_Element is true.
            get { return IsEnable_Element && _IsEnable_Tree && _IsEnable_Lock; }
        }

        //複数選択で値が揃っていないか
        public bool Indeterminate
        {
            get
            {
                // A delegate set by the owning container takes precedence. Without one, this
                // compares this element's text for ObjDef against each selected object and returns
                // true at the first difference. A null ObjDef or a single selection gives false.
                if (IsEqualFromDelegate != null)
                {
                    return !IsEqualFromDelegate(this);
                }
                if (ObjDef != null && ObjDef.IsMultiObjectSelected)
                {
                    foreach (ObjDefine obj in ObjDef.MultiSelectObjects)
                    {
                        if (!IsEqualValue(ObjDef, obj))
                        {
                            return true;
                        }
                    }
                }
                return false;
            }
        }

        //フィルタで表示するか (子を持つ要素は子で決まる)
        public bool IsFilter(PropertyElement_Filter.FilterTypeEnum filterType)
        {
            // An element with children passes every listed filter, and unlisted filter types pass
            // everything. Otherwise the concrete type decides; for example,
            // PropertyElement_FontSize passes Text but not Color.
            switch (filterType)
            {
                case PropertyElement_Filter.FilterTypeEnum.Color:
                    return HasChildren || this is PropertyElement_Color || this is PropertyElement_TransparentColor;
                case PropertyElement_Filter.FilterTypeEnum.Text:
                    return HasChildren || this is PropertyElement_Text || this is PropertyElement_LanguageText
                        || this is PropertyElement_EmbeddedText || this is PropertyElement_FontInfo || this is PropertyElement_FontSize;
                case PropertyElement_Filter.FilterTypeEnum.Tag:
                    return HasChildren || this is PropertyElement_Tag;
                default:
                    return true;
            }
        }

        public void SetElementVisible(bool isVisible, bool isWithChildren, bool isUpdateRow)
        {
            // Only flags change before the refresh. UpdateRow(true) then refreshes this row and
            // all descendant rows and redraws the grid, whatever isWithChildren is.
            SetElementVisibleExec(isVisible, isWithChildren);
            if (isUpdateRow)
            {
                UpdateRow(true);
            }
        }

        protected void SetElementVisibleExec(bool isVisible, bool isWithChildren)
        {
            IsElementVisible = isVisible;
            if (isWithChildren)
            {
                foreach (PropertyElement child in Children)
                {
                    child.SetElementVisibleExec(isVisible, true);
                }
            }
        }

        public void SetEnableElement(bool isEnable, bool isWithChildren)
        {
            SetEnableElement(isEnable, isWithChildren, true);
        }

        public void SetEnableElement(bool isEnable, bool isWithChildren, bool isUpdateRow)
        {
            // Here the refresh depth follows isWithChildren: false updates only this row and skips
            // the grid redraw.
            SetEnableElementExec(isEnable, isWithChildren);
            if (isUpdateRow)
            {
                UpdateRow(isWithChildren);
            }
        }

        protected void SetEnableElementExec(bool isEnable, bool isWithChildren)
        {
            IsEnable_Element = isEnable;
            if (isWithChildren)
            {
                foreach (PropertyElement child in Children)
                {
                    child.SetEnableElementExec(isEnable, true);
                }
            }
        }

        #endregion

        #region value

        /// <summary>
        /// When this delegate is set, SetGridRowProperty takes the row text from it instead of from
        /// GetValueTextFromObj(ObjDef).
        /// </summary>
        public GetValueTextDelegate GetValueTextFromDelegate { get; set; }
        public IsEqualDelegate IsEqualFromDelegate { get; set; }

        public virtual void LoadElementValue()
        {
            // The base class reads no value; it only raises OnLoadComplete.
            if (OnLoadComplete != null)
            {
                OnLoadComplete(this, EventArgs.Empty);
            }
        }

        public void LoadValue_WithChildren()
        {
            LoadElementValue();
            foreach (PropertyElement child in Children)
            {
                child.LoadValue_WithChildren();
            }
        }

        public virtual void SaveElementValue()
        {
            if (OnSaveComplete != null)
            {
                OnSaveComplete(this, EventArgs.Empty);
            }
        }

        //指定したオブジェクトに保存する
        public void SaveElementValue(ObjDefine objDef)
        {
            // ObjDef is swapped temporarily so that the virtual SaveElementValue writes to objDef.
            // The finally block restores the original even if saving throws.
            ObjDefine saved = ObjDef;
            try
            {
                ObjDef = objDef;
                SaveElementValue();
            }
            finally
            {
                ObjDef = saved;
            }
        }

        public virtual void SetValueFromElement(PropertyElement element, bool isSave)
        {
        }

        //オブジェクトの値を表示する文字列 (obj が null なら読み込んだ値)
        protected virtual string GetValueTextFromObj(ObjDefine obj)
        {
            // The base ignores obj and returns Text, so a null obj and ObjDef give the same string
            // unless a subclass overrides this.
            return Text;
        }

        public string GetValueTextFromNullObj()
        {
            return GetValueTextFromObj(null);
        }

        //全部同じなら value、違えば空
        public static string GetDuplicatedValueString(string value, List<string> valuesMultiSelect)
        {
            // string.Compare is case-sensitive and uses the current culture. For example, "ON"
            // with ["ON","ON"] returns "ON", and with ["ON","OFF"] returns "". An empty list
            // returns value.
            foreach (string other in valuesMultiSelect)
            {
                if (string.Compare(value, other) != 0)
                {
                    return "";
                }
            }
            return value;
        }

        public virtual bool IsEqualValue(ObjDefine objA, ObjDefine objB)
        {
            // Values are compared as display text, so two values that format the same count as
            // equal.
            return string.Compare(GetValueTextFromObj(objA), GetValueTextFromObj(objB)) == 0;
        }

        public virtual bool IsEqualValue(PropertyElement element)
        {
            return string.Compare(GetValueTextFromNullObj(), element.GetValueTextFromNullObj()) == 0;
        }

        public virtual bool VerifyElement(EventArgs args = null, bool isShowErrorDlg = true)
        {
            if (VerifyExec != null)
            {
                return VerifyExec(this, args, isShowErrorDlg);
            }
            return true;
        }

        public void NotifyElementValueChanged(EventArgs e = null)
        {
            // The mark is set before the handlers run, so a handler that refreshes the row already
            // sees IsChangeValue. When IsPointUp_ValueChanged is false, the event still fires but
            // nothing is marked.
            if (IsPointUp_ValueChanged)
            {
                SetIsChangeValueOn();
            }
            if (OnElementValueChanged != null)
            {
                OnElementValueChanged(this, e);
            }
        }

        //変更した値の印を付ける
        public void SetIsChangeValueOn()
        {
            // Nothing in this class clears the mark again.
            _IsChangeValue = true;
            if (Row != null)
            {
                Row.IsChangeValue = true;
            }
        }

        #endregion

        #region row

        public PropertyGridRow Row { get; set; }

        public PropertyGridCell ValueCell
        {
            get { return Row != null ? Row.ValueCell : null; }
        }

        public Bitmap Icon
        {
            get { return _Icon; }
            set
            {
                _Icon = value;
                if (Row != null)
                {
                    Row.Icon = value;
                }
            }
        }

        //行を作って値を反映する (ルートは行を持たない)
        public void InitRow()
        {
            // An existing Row is reused, because CreateGridRow creates one only when Row is null.
            // The handler is removed before it is added, so repeated calls from each
            // UpdateGridRows rebuild leave exactly one subscription.
            if (IsRoot)
            {
                return;
            }
            CreateGridRow();
            if (Row != null)
            {
                Row.Element = this;
                Row.OnLinkClicked -= Row_OnLinkClicked;
                Row.OnLinkClicked += Row_OnLinkClicked;
                SetGridRowProperty();
            }
        }

        protected virtual void CreateGridRow()
        {
            if (Row == null)
            {
                Row = new PropertyGridRow();
                Row.ValueCell = new PropertyGridCell();
            }
        }

        protected virtual void SetGridRowProperty()
        {
            Row.Name = Name;
            // The delegate lets an array item show a value only when all selected items agree.
            Row.Text = GetValueTextFromDelegate != null ? GetValueTextFromDelegate(this) : GetValueTextFromObj(ObjDef);
            Row.IsRowVisible = IsElementVisible;
            Row.IsEnable = IsEnable;
            Row.IsLinkRow = IsLink;
            Row.IsLinkEnable = IsLinkEnable;
            Row.NameCell.IsPointUp_Background = IsPointup_Name;
            Row.NameCell.IsLockCell = IsLockElement;
            // Indeterminate, lock, library, change mark and icon are applied only when a value
            // cell exists; a row made by the base CreateGridRow has one. A null icon leaves the
            // row's current icon in place.
            if (Row.ValueCell != null)
            {
                Row.ValueCell.Indeterminate = Indeterminate;
                Row.ValueCell.IsLockCell = IsLockElement;
                Row.ValueCell.SetLibrary(_manageLIB);
                Row.IsChangeValue = _IsChangeValue;
                if (_Icon != null)
                {
                    Row.Icon = _Icon;
                }
            }
        }

        private void Row_OnLinkClicked(object sender, EventArgs e)
        {
            if (OnLinkClicked != null)
            {
                OnLinkClicked(this, e);
            }
        }

        //親の行の子にする
        public void SetRowRelationship()
        {
            // The Contains check keeps repeated calls from adding the same row twice; nothing
            // removes the row from a previous parent's row.
            if (Row != null && Parent != null && Parent.Row != null && !Parent.Row.Children.Contains(Row))
            {
                Parent.Row.AddChild(Row);
            }
        }

        public void ReleaseRow()
        {
            // Both links back to this element, the event and Row.Element, are cut before the row
            // is disposed. The next InitRow then creates a fresh row.
            if (Row != null)
            {
                Row.OnLinkClicked -= Row_OnLinkClicked;
                Row.Element = null;
                Row.Dispose();
                Row = null;
            }
        }

        //子の行も更新する (呼び出し側は自分の行だけのとき false を渡す)
        public void UpdateRow()
        {
            UpdateRow(true);
        }

        //行の表示を更新する (isRefreshTree_OnSave: 子の行も更新してグリッドを描き直す)
        public void UpdateRow(bool isRefreshTree_OnSave)
        {
            // UpdateRow(false) refreshes only this row's cells. UpdateRow(true) refreshes the
            // whole subtree and then redraws the grid that FindGrid locates, once.
            UpdateRowExec(isRefreshTree_OnSave);
            UIPropertyGrid grid = isRefreshTree_OnSave ? FindGrid() : null;
            if (grid != null)
            {
                grid.RefreshGrid();
            }
        }

        //行のあるグリッド (行の無いグループのルートは子の行から)
        protected UIPropertyGrid FindGrid()
        {
            // Returns the first grid found depth-first, or null when no row in the subtree is
            // attached to one; UpdateRow then skips the redraw.
            if (Row != null && Row.Grid != null)
            {
                return Row.Grid;
            }
            foreach (PropertyElement child in Children)
            {
                UIPropertyGrid grid = child.FindGrid();
                if (grid != null)
                {
                    return grid;
                }
            }
            return null;
        }

        protected void UpdateRowExec(bool isWithChildren)
        {
            // A row without a NameCell is skipped, but its children are still visited.
            if (Row != null && Row.NameCell != null)
            {
                SetGridRowProperty();
                Row.NotifyGridUpdated();
            }
            if (isWithChildren)
            {
                foreach (PropertyElement child in Children)
                {
                    child.UpdateRowExec(true);
                }
            }
        }

        public void RowSelect()
        {
            if (Row != null)
            {
                Row.SelectInGrid();
            }
        }

        public void NotifyRowSelected(EventArgs e)
        {
            if (OnRowSelected != null)
            {
                OnRowSelected(this, e);
            }
        }

        #endregion

        #region define string

        protected virtual string GetDispIDName()
        {
            // When ConstValue returns an empty name, the number itself is used; for example, an
            // unnamed DispID 1234 gives "1234".
            string name = ConstValue.GetDispIDName(DispID);
            return name.Length > 0 ? name : DispID.ToString();
        }

        //定義文字列 (タブ区切り: 名前、DispID、種類、インデックス、属性)
        public string DefineString
        {
            get
            {
                List<string> result = new List<string>();
                SetDefineStringList(result, DEFINE_COLUMNS);
                return string.Join("\t", result);
            }
        }

        protected virtual void SetDefineStringList(List<string> result, int defineNum)
        {
            // The list is padded to defineNum entries first so the indexes below are valid;
            // columns 2, 4 and 5 stay empty here. Depth counts the non-root ancestors at two
            // spaces each, so an element under one group element gets two leading spaces. A DispID
            // of 0 leaves column 1 empty.
            while (result.Count < defineNum)
            {
                result.Add("");
            }
            int depth = 0;
            for (PropertyElement parent = Parent; parent != null && !parent.IsRoot; parent = parent.Parent)
            {
                depth++;
            }
            result[0] = new string(' ', depth * 2) + Name;
            result[1] = DispID != 0 ? GetDispIDName() : "";
            result[3] = Index.ToString();
        }

        #endregion
    }
}
