using System;
using System.Drawing;
using System.Windows.Forms;

using PPGLIB_CLI;
using PPGLIB_Managed;

namespace Manage_PropertyList
{
    /// <summary>
    /// PropertyGrid 셀 - Tag에 사용
    /// </summary>
    public class PropertyGridCell_Tag : PropertyGridCell
    {
        /// <summary>
        /// 태그 컨트롤
        /// </summary>
        protected UITagControl_OnList _TagControl = null;
        /// <summary>
        /// 태그 ID값
        /// </summary>
        protected short _TagID = 0;
        /// <summary>
        /// 현재 태크 정보
        /// </summary>
        public TAGINFO CurrentTagInfo
        {
            // Set only through the TagID setter, and only when a library is present.
            get;
            protected set;
        }
        /// <summary>
        /// 현재 태크 ID값
        /// </summary>
        public short TagID
        {
            get
            {
                return _TagID;
            }
             set
            {
                _TagID = value;

                if (_manageLIB != null)
                {
                    // Without a library CurrentTagInfo keeps its old value, so the ID and info can
                    // disagree.
                    CurrentTagInfo = _manageLIB.GetTagInfoFromID(_TagID);
                }
            }
        }
        /// <summary>
        /// 선택된 태그 타입
        /// </summary>
        public TagDataType SelectedTagDataType
        {
            get
            {
                if (_TagControl == null)
                {
                    // Before the edit control is created the selected type reads as invalid.
                    return TagDataType.INVALID_TAG_DATA_TYPE;
                }
                else
                {
                    return _TagControl.SelectedTagDataType;
                }
            }
        }
        /// <summary>
        /// 선택 가능한 태그 IO타입
        /// </summary>
        public TagIOType SelectableTagIOType { get; set; }
        /// <summary>
        /// 선택 가능한 태그 그룹
        /// </summary>
        public TagGroup SelectableTagGroup { get; set; }
        /// <summary>
        /// n/a값 표시시, n/a(somthing)을 표시할 수 있도록 하는 ID조합값
        /// </summary>
        public ushort BlankErrorID { get; set; }
        /// <summary>
        /// 생성자
        /// </summary>
        public PropertyGridCell_Tag()
        {
            EditType = GridEditType.FlowRayout;

            SelectableTagIOType = TagIOType.ALL;
            SelectableTagGroup = TagGroup.ALL;
            BlankErrorID = 0;
        }

        /// <summary>
        /// Dispose
        /// </summary>
        public override void Dispose()
        {
            if (_TagControl != null)
            {
                _TagControl.OnDropDownClosed -= new EventHandler(_TagControl_OnDropDownClosed);
                _TagControl.SelectedTagChanged -= new EventHandler(_TagControl_SelectedTagChanged);
                _TagControl = null;
            }

            base.Dispose();
        }

        /// <summary>
        /// 컨트롤 반환
        /// </summary>
        /// <returns></returns>
        protected override Control GetEditControl()
        {
            InitTagControl();
            return _TagControl;
        }

        /// <summary>
        /// 태그 컨트롤 초기화
        /// </summary>
        protected void InitTagControl()
        {
            if (_TagControl == null)
            {
                // 컨트롤 생성
                _TagControl = new UITagControl_OnList();
                // The control is created on first use and needs Grid, so a cell not attached to a
                // grid throws here.
                _TagControl.Font = Grid.Font;

                // 선택할 수 있는 태그 그룹
                _TagControl.SelectableTagGroup = SelectableTagGroup;

                // 선택할 수 있는 태그 IO
                _TagControl.SelectableTagIOType = SelectableTagIOType;

                // PropertyGrid의 밸류 셀과 폭을 맞춘다.
                _TagControl.Width = Grid.ValueCellWidth;
                _TagControl.Height = Grid.ValueCellHeight;

                // PropertyGridCell에서 DropDown 최소폭을 사용함
                DropDownMinimumSize = _TagControl.Size;

                // Tag ID를 설정한다.
                _TagControl.LoadProperty(_manageLIB, this.TagID, this.BlankErrorID);

                _TagControl.OnDropDownClosed +=
                    new EventHandler(_TagControl_OnDropDownClosed);
                _TagControl.SelectedTagChanged +=
                    new EventHandler(_TagControl_SelectedTagChanged);
            }
        }

        /// <summary>
        /// 드롭다운이 열리기 직전
        /// 초기 항목을 후보에 추가해준다.
        /// </summary>
        protected override void OnShowEditControlBefore()
        {
            if (_TagControl != null)
            {
                // 선택할 수 있는 태그 그룹
                _TagControl.SelectableTagGroup = SelectableTagGroup;

                // 선택할 수 있는 태그 IO
                _TagControl.SelectableTagIOType = SelectableTagIOType;

                short tagID = this.TagID;

                // ~ 이면 TagID를 0 으로 설정한다.
                if(this.Indeterminate)
                {
                    // An indeterminate cell opens with no tag selected rather than the stale
                    // stored ID.
                    tagID = 0;
                }

                // Tag ID를 설정한다.
                _TagControl.SetTagID(tagID);

                // PropertyGrid의 밸류 셀과 폭을 맞춘다.
                _TagControl.Width = Grid.ValueCellWidth;
                _TagControl.Height = Grid.ValueCellHeight;

                // PropertyGridCell에서 DropDown 최소폭을 사용함
                DropDownMinimumSize = _TagControl.Size;

                // TagControl의 콤보박스 DropDown 폭 조정
                _TagControl.SetDropDownWidth();

                // Owner 연결 -> 기존에 MaingridView로 포커스 주던 걸, 최대화된 콤보의 드롭다운으로 포커스
                _TagControl.Owner = Grid;
            }

            _IsShowEditControlBefore_Complete = true;
        }

        /// <summary>
        /// 드롭다운이 포커스를 잡기직전
        /// </summary>
        protected override void OnEditControlFocusAfter()
        {
            base.OnEditControlFocusAfter();

            if (_TagControl != null)
            {
                _TagControl.SetFocusCombo();
            }
        }

        /// <summary>
        /// 초기화 완료 여부
        /// </summary>
        protected bool _IsShowEditControlBefore_Complete = false;
        /// <summary>
        /// 태그 컨트롤의 처리
        /// 태그 선택했을 때 값 설정처리
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _TagControl_SelectedTagChanged(object sender, EventArgs e)
        {
            // 유효한 태그일 경우만
            if (_TagControl.TagID > 0)
            {
                TAGINFO TagInfo = _manageLIB.GetTagInfoFromID(_TagControl.TagID);

                // 태그 ID가 다르거나, 데이터 타입이 다르거나,
                // 데이터 카운트가 다르면 , 셀 값을 변경한다.
                if (this.Indeterminate == true ||
                    this.TagID != _TagControl.TagID ||
                    this.CurrentTagInfo.DataType != TagInfo.DataType ||
                    this.CurrentTagInfo.DataCount != TagInfo.DataCount)
                {
                    // A rejected tag leaves the cell and grid untouched.
                    if (!VerifyToElement())
                        return;

                    TagID = _TagControl.TagID;
                    NotifyGridValueChanged(null);
                }
            }
        }

        /// <summary>
        /// Element에서 TagControl의 TagID를 검증한다.
        /// </summary>
        /// <returns></returns>
        protected bool VerifyToElement()
        {
            if (Row != null &&
                Row.Element != null)
            {
                // modaless열려있으면 ID 체크만 함
                PropertyElement_Tag element = Row.Element as PropertyElement_Tag;
                if (element != null)
                {
                    // When a modeless editor is open, an ID the element rejects stops here before
                    // general verification.
                    if (element.VerifyModaless(_TagControl.TagID) == false)
                        return false;
                }

                PL_TagValidateEventArgs args = new PL_TagValidateEventArgs();
                args.TagID = _TagControl.TagID;
                args.Owner = _TagControl;
                // TagID 검증
                if (!Row.Element.VerifyElement(args))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// 드롭다운 닫기 처리
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void _TagControl_OnDropDownClosed(object sender, EventArgs e)
        {
            ClosePullDown();
        }

        /// <summary>
        /// 닫기
        /// </summary>
        /// <param name="e"></param>
        protected override void ValidateDropDownClosing(ToolStripDropDownClosingEventArgs e)
        {
            if (_TagControl != null)
            {
                // 드롭다운이 열려 있으면 입력 벨리데이트를 수행하지 못하도록
                if (_TagControl.IsDropDownVisible)
                {
                    // Closing is cancelled while the inner combo list is still open, so a click in
                    // that list does not close the cell.
                    e.Cancel = true;
                    return;
                }

                if (_TagControl.IsValidatingComboBox)
                {
                    // The combo is already validating its text, so validating again here is
                    // skipped.
                    return;
                }

                // Equipment에서 셀에 ~일때, ~(somethinv) 항목 선택후, 드랍다운 클로즈되었을때 아무 처리를 하지 않는다.
                if (this.Indeterminate && _TagControl.TagID == 0)
                {
                    return;
                }

                // Grid에 있는 콤보인 경우 텍스트를 검증함
                // 유효하지 않으면, OnProperty 이벤트호출 없이 입력창을 닫음
                if (!_TagControl.ValidateOnClosing())
                {
                    return;
                }

                // 태그 속성 변경일 경우만
                // 입력된 문자열이 유효한지 확인함
                // 유효하지 않으면, OnProperty 이벤트호출 없이 입력창을 닫음
                if (IsMainGridMode && !_TagControl.VerifyProperty())
                {
                    // An invalid entry in the main grid makes the control show the cell's stored
                    // tag again.
                    _TagControl.SetTagID(this.TagID);
                    return;
                }

                // 태그 연결 속성일 경우
                // 태그 이름을 한글지원 DB에서 가져옴
                if (!IsMainGridMode)
                {
                    // 선택된 TagID로 셀값 변경
                    this.Text = _manageLIB.GetTagNameFromID(this.TagID);
                }
            }
        }

        /// <summary>
        /// 키보드가 떠나가면
        /// </summary>
        protected override void OnDropDownLostFocus()
        {
        }
    }
}
