/*
 * Edits a recipe sheet name through a sheet combo hosted in the pull-down, storing the name as a
 * string in Value. The combo is created on first request, loaded with Value on every opening, and
 * asked to validate its sheet when the pull-down closes. Its validation event checks the choice
 * with the row's element and commits it only if it is accepted and different.
 * ShowRecipeSheetDialog offers a second path through the combo's dialog that works even before the
 * pull-down has been opened.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace Manage_PropertyList
{
    /// <summary>
    /// PropertyGridCell: レシピシート一覧編集用
    /// </summary>
    public class PropertyGridCell_MultiRecipeSheet : PropertyGridCell
    {
        /// <summary>レシピシート一覧エディタ</summary>
        protected UIMultiRecipeSheetCombo _MultiRecipeEditor;

        /// <summary>編集値</summary>
        public string Value { get; set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public PropertyGridCell_MultiRecipeSheet():base()
        {
            EditType = GridEditType.FlowRayout;
            Value = "";
        }

        /// <summary>
        /// 破棄処理
        /// </summary>
        public override void Dispose()
        {
            if (_MultiRecipeEditor != null)
            {
                _MultiRecipeEditor.Dispose();
                _MultiRecipeEditor = null;
            }
            base.Dispose();
        }
        
        protected override Control GetEditControl()
        {
            InitMultiRecipeEditor();
            return _MultiRecipeEditor;
        }
        
        /// <summary>
        /// 描画ウィンドウ初期化処理
        /// </summary>
        protected void InitMultiRecipeEditor()
        {
            // Grid must be set before the first call, because its font and cell size are read.
            if (_MultiRecipeEditor == null)
            {
                _MultiRecipeEditor = new UIMultiRecipeSheetCombo();
                _MultiRecipeEditor.Font = Grid.Font;
                _MultiRecipeEditor.Width = Grid.ValueCellWidth;
                _MultiRecipeEditor.Height = Grid.ValueCellHeight;
                DropDownMinimumSize = _MultiRecipeEditor.Size;
                _MultiRecipeEditor.Init(_manageLIB);
                _MultiRecipeEditor.SheetName = Value;
                _MultiRecipeEditor.OnValidatingSheet += new EventHandler(_MultiRecipeEditor_OnValidatingSheet);
            }
        }

        void _MultiRecipeEditor_OnValidatingSheet(object sender, EventArgs e)
        {
            // Only PL_MultiRecipeSheetValidateEventArgs are handled, and nothing happens without a
            // row element, so this handler changes nothing for a cell outside a row.
            PL_MultiRecipeSheetValidateEventArgs tmpSheetArgs = e as PL_MultiRecipeSheetValidateEventArgs;
            if (Row != null &&
                Row.Element != null &&
                tmpSheetArgs != null)
            {
                // The original event args are passed to VerifyElement; a rejected sheet leaves
                // Value as it was, without notifying the grid.
                bool valid = Row.Element.VerifyElement(e, true);
                if (valid &&
                    String.Compare(Value, tmpSheetArgs.SheetName) != 0)
                {
                    Value = tmpSheetArgs.SheetName;
                    NotifyGridValueChanged(null);
                }
            }
        }

        /// <summary>
        /// エディタ表示前処理
        /// </summary>
        protected override void OnShowEditControlBefore()
        {
            if (_MultiRecipeEditor != null)
            {
                _MultiRecipeEditor.SheetName = Value;
            }
        }

        protected override void ValidateDropDownClosing(ToolStripDropDownClosingEventArgs e)
        {
            if (_MultiRecipeEditor != null)
            {
                // Validation runs on every close attempt, so the sheet in the combo is committed
                // through the handler above before the pull-down closes.
                _MultiRecipeEditor.CallValidatingSheet();
            }
            base.ValidateDropDownClosing(e);
        }


        /// <summary>
        /// Returns the dialog's result (false when it is cancelled). Value is updated only when
        /// isNotifyUpdate is set and the dialog returns true.
        /// </summary>
        public bool ShowRecipeSheetDialog(bool isNotifyUpdate = false)
        {
            if (_MultiRecipeEditor == null)
            {
                InitMultiRecipeEditor();
            }
            if (_MultiRecipeEditor != null)
            {
                bool ret = _MultiRecipeEditor.ShowRecipeSheetDialog();
                // When isNotifyUpdate is false, the combo's SheetName may now differ from Value;
                // the next opening overwrites it with Value again.
                if (ret)
                {
                    if (isNotifyUpdate)
                    {
                        Value = _MultiRecipeEditor.SheetName;
                        NotifyGridValueChanged(null);
                    }
                }
                return ret;
            }
            return false;
        }
    }
}
