/*
 * Edits a keypad selection through a selector control hosted in the pull-down. The value is
 * committed when the pull-down closes, not on each change. Closing is cancelled while the
 * selector's own list is open; otherwise the selector's combo value is applied, copied to Value,
 * and the grid is notified. Each opening re-applies width, Value and KeypadType and reloads the
 * keypads, so changes to those properties between openings take effect.
 */
using System.Windows.Forms;
using System.Drawing;

namespace Manage_PropertyList
{
    /// <summary>
    /// PropertyGridCell: キーパッド選択編集用
    /// </summary>
    public class PropertyGridCell_Keypad : PropertyGridCell
    {
        /// <summary>キーパッドコンボボックス</summary>
        protected UIKeypadSelector_OnList _KeypadSelector;
        /// <summary>値スペック</summary>
        public PropertyElement_Keypad.KeypadTypeEnum KeypadType { get; set; }

        /// <summary>編集値</summary>
        public int Value { get; set; }
        /// <summary>
        /// Set when a close is refused because the selector's list is open, and cleared on each
        /// opening.
        /// </summary>
        protected bool isDropDownShown;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public PropertyGridCell_Keypad()
            : base()
        {
            EditType = GridEditType.FlowRayout;
            Value = 0;
        }

        /// <summary>
        /// 破棄処理
        /// </summary>
        public override void Dispose()
        {
            if (_KeypadSelector != null)
            {
                _KeypadSelector.Dispose();
                _KeypadSelector = null;
            }
            base.Dispose();
        }


        protected override Control GetEditControl()
        {
            InitKeypadSelector();
            return _KeypadSelector;
        }

        /// <summary>
        /// 描画ウィンドウ初期化処理
        /// </summary>
        protected void InitKeypadSelector()
        {
            if (_KeypadSelector == null)
            {
                _KeypadSelector = new UIKeypadSelector_OnList();
                _KeypadSelector.Font = Grid.Font;
                _KeypadSelector.Width = Grid.ValueCellWidth;
                DropDownMinimumSize = _KeypadSelector.Size;
                // Init with the library comes before the first value assignment;
                // OnShowEditControlBefore repeats the assignment before loading the keypads.
                _KeypadSelector.Init(_manageLIB);
                _KeypadSelector.Value = Value;
                _KeypadSelector.KeypadType = KeypadType;
            }
        }

        protected override void OnShowEditControlBefore()
        {
            if (_KeypadSelector != null)
            {
                _KeypadSelector.Width = Grid.ValueCellWidth;
                DropDownMinimumSize = _KeypadSelector.Size;
                _KeypadSelector.SetDropDownWidth(125);
                _KeypadSelector.Value = Value;
                _KeypadSelector.KeypadType = KeypadType;
                _KeypadSelector.LoadKeypads();
                isDropDownShown = false;
            }
        }


        protected override void ValidateDropDownClosing(ToolStripDropDownClosingEventArgs e)
        {
            if (_KeypadSelector != null)
            {
                if (_KeypadSelector.IsDropDownVisible)
                {
                    e.Cancel = true;
                    isDropDownShown = true;
                }
                else
                {
                    _KeypadSelector.SetValueFromCombo();
                    Value = _KeypadSelector.Value;
                    // Every completed close notifies, whether or not the value changed.
                    NotifyGridValueChanged(null);
                }
            }
            base.ValidateDropDownClosing(e);
        }
    }
}
