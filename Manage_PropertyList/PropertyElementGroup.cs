/*
 * Groups two or more property elements under RootElement so they appear as one, and handles them
 * as a tree. UpdateGridRows loads values and then builds grid rows depth first, attaching each
 * child's row to its parent's row. Verification walks the same tree and stops at the first failing
 * element, selecting its row. AddDefineGroup merges another group's top elements under a given
 * parent element and remembers that group so OnGridSet can pass the grid instance to it. Value
 * moving, visibility and load-complete hooks are empty virtual methods for subclasses to fill.
 */
using System.Collections.Generic;

namespace Manage_PropertyList
{
    /// <summary>
    /// Element groupクラス。
    /// 進捗状況ボタンみたいに2個以上のElementをまとめて1つに見せる場合に使う。
    /// </summary>
    public class PropertyElementGroup : PropertyGridItemsContainer
    {
        /// <summary>
        /// グループ全体を無効化する。
        /// 単独ではEditabilityを変更できないので、個別にEnableにするならばこれを使用。
        /// </summary>
        public bool IsGroupVisible { get; set; }

        /// <summary>
        /// Language value returned by GetEALanguage; it changes only through SetEALanguage.
        /// </summary>
        protected int _EALanguage;

        /// <summary>
        /// Groups merged in through AddDefineGroup. They are kept only so OnGridSet can hand them
        /// the current Grid.
        /// </summary>
        protected List<PropertyElementGroup> elementGroupList = new List<PropertyElementGroup>();

        /// <summary>
        /// Backing field for DuplicateFrom, which is passed to MoveElementsValue on every load. It
        /// stays null unless a subclass sets it.
        /// </summary>
        protected PropertyElementGroup _duplicateFrom;

        /// <summary>
        /// Stored by Verify so the recursive VerifyElement can read the flag without passing it
        /// down.
        /// </summary>
        private bool _isShowErrorDlg = true;


        // Constructor

        public PropertyElementGroup()
        {
            // The root element is not tied to any object definition at construction.
            RootElement.ObjDef = null;
            IsGroupVisible = true;
        }


        // Const / Readonly settings

        /// <summary>
        /// 主にDispose処理をオーバーライドするため覆面としてOverrideできるようにするだけのものです。
        /// 親クラス（PropertyGridItemsContainer）の方で基本的にはdispose処理しているため、
        /// 通常開発ではDisposeをOverrideする必要はありません。Overrideする場合は親のメソッドを呼び出してください。
        /// </summary>
        public override void Dispose()
        {
        }


        // Processing

        public override int GetEALanguage()
        {
            return _EALanguage;
        }
        public void SetEALanguage(int value)
        {
            _EALanguage = value;
        }

        /// <summary>
        /// ライブラリオブジェクトのセット用メソッド
        /// </summary>
        /// <param name="library"></param>
        public virtual void InitElementGroup(PPGLIB_Managed.ManagedLibrary library)
        {
            _manageLIB = library;
        }

        /// <summary>
        /// 選択された変数に適合した変数&プロパティグリッド列を作成する。
        /// </summary>
        public override void UpdateGridRows()
        {
            GridRows.Clear();

            // Element values are loaded before any rows are built, so InitRow sees current values.
            LoadAssciatedModeValueFromElements();

            List<PropertyGridRow> list = new List<PropertyGridRow>();

            // Each top-level element gets its own row first, followed by its descendants' rows, so
            // the list is in pre-order.
            foreach (PropertyElement el in RootElement.Children)
            {
                CreateGridRow(el, list);
                GetChildrenGridRow(el, list);
            }

            // The rebuilt list replaces the one cleared at the start.
            GridRows = list;
        }

        /// <summary>
        /// Elementにライブラリをセットして行を作成し、リストに追加する。
        /// </summary>
        /// <param name="element"></param>
        /// <param name="rowList"></param>
        protected void CreateGridRow(PropertyElement element, List<PropertyGridRow> rowList)
        {
            // The library is set before InitRow. Elements whose Row is still null afterwards add
            // nothing to the list.
            element.SetLibrary(_manageLIB);
            element.InitRow();
            if (element.Row != null)
            {
                rowList.Add(element.Row);
            }
        }

        protected void GetChildrenGridRow(PropertyElement element, List<PropertyGridRow> rowList)
        {
            if (element.HasChildren)
            {
                foreach (PropertyElement child in element.Children)
                {
                    CreateGridRow(child, rowList);

                    // A child row is linked only when it exists, and linking requires the parent
                    // element to have a Row too.
                    if (child.Row != null)
                    {
                        element.Row.AddChild(child.Row);
                    }


                    // Recursing after linking keeps descendant rows directly after their parent in
                    // the list.
                    GetChildrenGridRow(child, rowList);
                }
            }
        }

        /// <summary>
        /// 絶対パスで共通項目を複製する元の項目を定義するためのプロパティ
        /// </summary>
        protected PropertyElementGroup DuplicateFrom
        {
            get
            {
                return _duplicateFrom;
            }
            set
            {
                _duplicateFrom = value;
            }
        }

        /// <summary>
        /// ライブリを元に変数を更新する。
        /// PropertyGridRowから呼び出される形式。
        /// </summary>
        public override void LoadValues()
        {
            LoadAssciatedModeValueFromElements();
        }
        protected virtual void LoadAssciatedModeValueFromElements()
        {
            // By default DuplicateFrom goes to MoveElementsValue, which does nothing at this
            // level.
            MoveElementsValue(DuplicateFrom);
        }

        /// <summary>
        /// 保持していたfromElementの値を各Elementに代入する
        /// </summary>
        public virtual void MoveElementsValue(PropertyElementGroup fromGroup)
        {
        }

        /// <summary>
        /// ライブラリに適合した値であるかどうかを調べる。
        /// 要素がなければ、これをオーバーライドは不要。
        /// </summary>
        /// <param name="isShowErrorDlg"></param>
        /// <returns></returns>
        public override bool Verify(bool isShowErrorDlg = true)
        {
            // Verification starts at RootElement itself, not only its children.
            _isShowErrorDlg = isShowErrorDlg;
            return VerifyElement(RootElement);
        }

        protected virtual bool VerifyElement(PropertyElement target)
        {
            // The first failing element in pre-order gets its row selected, and false stops
            // checking of the rest of the tree.
            if (!target.VerifyElement(null, _isShowErrorDlg))
            {
                target.RowSelect();
                return false;
            }
            if (target.HasChildren)
            {
                foreach (PropertyElement element in target.Children)
                {
                    if (!VerifyElement(element)) return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Elementを有効にしたり無効にしたりする処理。
        /// 下部クラスで各Elementに対して定義する。
        /// </summary>
        /// <param name="isVisible"></param>
        public virtual void SetVisible(bool isVisible)
        {
        }

        protected void SetVisibleExec(PropertyElement element, bool isVisible)
        {
            // The flag is set on the element and, recursively, on every descendant.
            element.IsElementVisible = isVisible;

            foreach (PropertyElement child in element.Children)
            {
                SetVisibleExec(child, isVisible);
            }
        }

        public override void OnGridSet()
        {
            // グリッドインスタンスの再設定。
            if (elementGroupList.Count > 0)
            {
                // Nested groups receive the grid before the base class runs its own grid setup.
                foreach (PropertyElementGroup item in elementGroupList)
                {
                    item.Grid = Grid;
                }
            }

            base.OnGridSet();
        }

        /// <summary>
        /// Element GroupをElement Groupに追加するためのメソッド
        /// </summary>
        /// <param name="group"></param>
        protected void AddDefineGroup(PropertyElement parentElement, PropertyElementGroup group)
        {
            // The group is recorded so OnGridSet can update its Grid later.
            elementGroupList.Add(group);

            foreach (PropertyElement element in group.RootElement.Children)
            {
                // Each top element of the merged group is reparented under parentElement and given
                // this group's library across its whole subtree before it is added.
                element.Parent = parentElement;

                SetElementLibrary(element);

                parentElement.AddChild(element);
            }
        }
        protected void SetElementLibrary(PropertyElement element)
        {
            element.SetLibrary(_manageLIB);

            if (element.HasChildren)
            {
                foreach (PropertyElement child in element.Children)
                {
                    SetElementLibrary(child);
                }
            }
        }

        /// <summary>
        /// 共通プロパティ用メソッド。
        /// ランタイムダウンロード時に、複数選択時に単一オブジェクトタイプのみ（モノタイプ共通プロパティ抽出）
        /// の時だけ編集できるプロパティに使用。
        /// デフォルトはtrue。
        /// </summary>
        /// <param name="value"></param>
        public void Set_IsMultiEdit_SingleTypeOnly(bool value)
        {
            // Applies the flag to RootElement and every descendant, through the recursive
            // overload.
            Set_IsMultiEdit_SingleTypeOnly(RootElement, value);
        }
        protected void Set_IsMultiEdit_SingleTypeOnly(PropertyElement element, bool value)
        {
            element.IsMultiEdit_SingleTypeOnly = value;

            foreach (PropertyElement child in element.Children)
            {
                Set_IsMultiEdit_SingleTypeOnly(child, value);
            }
        }

        /// <summary>
        /// 選択されたすべてのオブジェクトのプロパティを保持して
        /// 各プロパティグループの設定をまとめて行うタイミングで呼ぶメソッド。
        /// ビットマップの枚数選択に応じて最大数を再定義するなど。
        /// </summary>
        public virtual void OnLoadComplete_AllSelectedObjects()
        {
        }

        /// <summary>
        /// 自オブジェクトのプロパティを設定した直後に呼ぶメソッド。
        /// </summary>
        public virtual void OnLoadComplete_Own()
        {
        }
    }
}
