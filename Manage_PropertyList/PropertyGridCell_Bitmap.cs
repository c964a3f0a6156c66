using System;
using System.Windows.Forms;
using System.Drawing;

using PPGLIB_CLI;
using PPGLIB_Managed;

namespace Manage_PropertyList
{
    /// <summary>
    /// Cell that picks a bitmap file through a fixed-size drop-down selector.
    /// </summary>
    public class PropertyGridCell_Bitmap : PropertyGridCell
    {
        protected UIBitmapSelector_OnList _BitmapSelector = null;

        /// <summary>
        /// 값
        /// </summary>
        public string Value { get; set; }

        /// <summary>
        /// 생성
        /// </summary>
        public PropertyGridCell_Bitmap()
        {
            this.EditType = GridEditType.FlowRayout;
            // Bitmap icons keep their own colors instead of having a background color made
            // transparent.
            this.IsIconTransparent = false;
            this.Value = "";

            // 드랍다운 크기 모드를 지정한다. 기본값은 Variable
            // Variable : 밸류 셀의 높이보다 크면 설정된 크기만큼 커진다.
            // Fixed    : 밸류 셀의 높이보다 크던 작던 설정된 크기로 열린다.
            this.DropDownSizeMode = DropDownSizeModeEnum.Fixed;
        }

        /// <summary>
        /// Dispose
        /// </summary>
        public override void Dispose()
        {
            if (_BitmapSelector != null)
            {
                _BitmapSelector.Dispose();
                _BitmapSelector = null;
            }

            base.Dispose();
        }

        /// <summary>
        /// 컨트롤 반환
        /// </summary>
        /// <returns></returns>
        protected override Control GetEditControl()
        {
            InitBitmapSelector();
            return _BitmapSelector;
        }

        /// <summary>
        /// 초기화
        /// </summary>
        protected void InitBitmapSelector()
        {
            if (_BitmapSelector == null)
            {
                // 컨트롤 생성
                _BitmapSelector = new UIBitmapSelector_OnList();
                _BitmapSelector.Font = Grid.Font;

                // PropertyGridCell에서 DropDown 최소폭을 사용함
                this.DropDownMinimumSize = _BitmapSelector.Size;

                _BitmapSelector.Init(_manageLIB);
                _BitmapSelector.FileName = this.Value;
                // 이벤트 연결
                _BitmapSelector.OnFileNameChanged +=
                    new EventHandler(_BitmapSelector_OnFileNameChanged);
            }
        }

        /// <summary>
        /// 비트맵 선택기 파일 이름 변경시
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void _BitmapSelector_OnFileNameChanged(object sender, EventArgs e)
        {
            // Every file name change is taken as is, with no element verification, and always
            // notifies the grid.
            this.Value = _BitmapSelector.FileName;
            NotifyGridValueChanged(null);
        }

        /// <summary>
        /// 드롭다운이 열리기 직전
        /// 초기 항목을 후보에 추가해준다.
        /// </summary>
        protected override void OnShowEditControlBefore()
        {
            // 컨트롤에 값 할당
            if (_BitmapSelector != null)
            {
                // Setting FileName can raise OnFileNameChanged, so opening may notify the grid
                // with the current value.
                _BitmapSelector.FileName = this.Value;

                // 드롭다운이 닫힌 상태에서도
                // 화면에서 텍스트가 바뀌기 때문에 비정상 동작을 한다.
                // 텍스트가 바뀔때 화면에 대한 처리를 무시하도록 드롭다운을
                // 닫아 놓는다.
                ClosePullDown();
            }
        }

        /// <summary>
        /// DropDown 닫기전 값 검증
        /// </summary>
        /// <param name="e"></param>
        protected override void ValidateDropDownClosing(ToolStripDropDownClosingEventArgs e)
        {
            base.ValidateDropDownClosing(e);
        }
    }
}
