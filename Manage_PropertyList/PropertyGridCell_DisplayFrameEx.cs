/*
 * Provides a grid cell that edits an integer frame choice through a pull-down image selector. The
 * first call to GetEditControl creates the selector through DisplayFrameExSelector.CreateSelector,
 * passing the grid's window handle. The selector is set to Value when it is created and again
 * before every drop-down. A selection writes the selected item's Data back to Value, notifies the
 * grid when needed, and closes the pull-down.
 */
using PPGLIB_Managed;
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Manage_PropertyList
{
    /// <summary>
    /// フレームセレクト用のセルです
    /// </summary>
    public class PropertyGridCell_DisplayFrameEx : PropertyGridCell
    {
        #region フィールド
        protected int _Value = 0;
        protected UIImageSelector _frameSelector;
        #endregion

        #region プロパティ
        public int Value
        {
            get { return _Value; }
            set { _Value = value; }
        }
        #endregion

        #region コンストラクタ
        public PropertyGridCell_DisplayFrameEx()
        {
            //プルダウンエディタに
            EditType = GridEditType.PullDown;
            Value = 0;

            DropDownSizeMode = DropDownSizeModeEnum.Fixed;
            DropDownShowDirection = DropDownShowDirectionEnum.CellLeft_PullDownLeft;
        }
        #endregion

        #region その他のメソッド

        /// <summary>
        /// Dispose()処理
        /// </summary>
        public override void Dispose()
        {
            if (_frameSelector != null)
            {
                _frameSelector = null;
            }

            base.Dispose();
        }

        /// <summary>
        /// ロード時の処理
        /// </summary>
        public override void OnLoadToGrid()
        {
            base.OnLoadToGrid();
        }

        /// <summary>
        /// ドロップダウン表示前の処理
        /// </summary>
        protected override void OnShowEditControlBefore()
        {
            // The selector is resynchronised on each show because Value may have been set after
            // the selector was created.
            if (_frameSelector != null)
            {
                _frameSelector.Select(Value);
            }
        }


        /// <summary>
        /// プルダウンエディタで表示するコントロールを返します
        /// </summary>
        protected override Control GetEditControl()
        {
            InitSelector();

            return _frameSelector;
        }
        #endregion

        #region その他のメソッド(privete)

        /// <summary>
        /// セレクタの初期化
        /// </summary>
        protected void InitSelector()
        {
            if (_frameSelector == null)
            {
                //セレクタ取得
                _frameSelector = DisplayFrameExSelector.CreateSelector(Grid.Handle);

                // The minimum drop-down size is taken from the selector as returned by
                // CreateSelector.
                DropDownMinimumSize = _frameSelector.Size;

                _frameSelector.Select(Value);
                _frameSelector.SelectChanged += new EventHandler(_frameSelector_SelectChanged);
            }
        }

        /// <summary>
        /// セレクタで選択された値が変わった時のイベント
        /// </summary>
        protected void _frameSelector_SelectChanged(object sender, EventArgs e)
        {
            // When Indeterminate is true, the value is written and the grid notified even if Data
            // equals Value; otherwise only a real change notifies. SelectedValue.Data must be a
            // boxed int, or the cast throws InvalidCastException. The pull-down closes in every
            // case.
            if (Indeterminate || Value != (int)_frameSelector.SelectedValue.Data)
            {
                Value = (int)_frameSelector.SelectedValue.Data;
                
                NotifyGridValueChanged(null);     //値変更通知
            }

            ClosePullDown();
        }
        #endregion
    }
}
