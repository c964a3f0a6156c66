/*
 * Provides a grid cell whose pull-down editor is an alignment selector. The first call to
 * GetEditControl creates the selector and gives it the grid font and the current Mode and Value.
 * Before each later drop-down, OnShowEditControlBefore copies Value back into the selector, so the
 * editor opens on the stored alignment. A selection writes Value, notifies the grid only when the
 * value changed, and closes the pull-down. Dispose detaches that handler and disposes the
 * selector.
 */
using PPGLIB_Managed;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Manage_PropertyList
{
    /// <summary>
    /// 文字位置用のセルです
    /// </summary>
    public class PropertyGridCell_Alignment : PropertyGridCell
    {
        #region フィールド
        protected UIAlignment_SelectorControl _alignSelector;
        #endregion

        #region プロパティ
        public UIAlignment_Selector.AlignmentType Value { get; set; }
        public UIAlignment_Selector.AlignmentMode Mode { get; set; }
        #endregion

        #region コンストラクタ
        /// <summary>
        /// インスタンスを生成します。
        /// </summary>
        public PropertyGridCell_Alignment()
        {
            //プルダウンエディタに
            EditType = GridEditType.PullDown;

            DropDownSizeMode = DropDownSizeModeEnum.Fixed;
            DropDownShowDirection = DropDownShowDirectionEnum.CellRight_PullDownLeft;

            // These defaults apply until the owner sets the properties. Mode is read only when the
            // selector is first created, so changing Mode after the first drop-down does not reach
            // the selector. Value is copied to the selector again on every show.
            Value = UIAlignment_Selector.AlignmentType.MIDDLE_CENTER;
            Mode = UIAlignment_Selector.AlignmentMode.ALIGMENT_MODE_IMAGE;
        }
        #endregion

        #region その他のメソッド

        /// <summary>
        /// Dispose()処理
        /// </summary>
        public override void Dispose()
        {
            if (_alignSelector != null)
            {
                // The handler is removed before disposal so the disposed selector no longer refers
                // to this cell. Removing it with a new delegate works because delegates compare
                // equal by target and method.
                _alignSelector.SelectChanged -= new EventHandler(_alignSelector_SelectChanged);
                _alignSelector.Dispose();
                _alignSelector = null;
            }

            base.Dispose();
        }

        /// <summary>
        /// プルダウンエディタで表示するコントロールを返します
        /// </summary>
        protected override Control GetEditControl()
        {
            InitAligmnentSelector();

            return _alignSelector;
        }
        #endregion

        #region その他のメソッド(privete)

        /// <summary>
        /// セレクタの初期化
        /// </summary>
        protected void InitAligmnentSelector()
        {
            if (_alignSelector == null)
            {
                _alignSelector = new UIAlignment_SelectorControl();
                _alignSelector.Font = Grid.Font;
                _alignSelector.Mode = Mode;
                _alignSelector.Alignment = Value;
                // The minimum drop-down size comes from the selector's size as constructed, before
                // it is ever shown.
                DropDownMinimumSize = _alignSelector.Size;
                _alignSelector.SelectChanged += new EventHandler(_alignSelector_SelectChanged);
            }
        }

        /// <summary>
        /// セレクタで選択された値が変わった時のイベント
        /// </summary>
        private void _alignSelector_SelectChanged(object sender, EventArgs e)
        {
            // Because the value is compared first, picking the current alignment again closes the
            // pull-down without a change notification.
            if (Value != _alignSelector.Alignment)
            {
                Value = _alignSelector.Alignment;

                NotifyGridValueChanged(null);     //値変更通知
            }

            ClosePullDown();
        }

        /// <summary>
        /// ドロップダウン前の処理
        /// </summary>
        protected override void OnShowEditControlBefore()
        {
            if (_alignSelector != null)
            {
                _alignSelector.Alignment = Value;
            }
        }
        #endregion
    }
}
