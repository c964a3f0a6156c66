using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

using PPGLIB_CLI;
using PPGLIB_Managed;
using Manage_PropertyList;

namespace Manage_PropertyList
{
    /// <summary>
    /// 필드 리스트-속성칸 기본 컴포넌트
    /// </summary>
    public class PropertyGridCell : IDisposable
    {
        #region 필드

        /// <summary>
        /// 셀 편집 타입
        /// </summary>
        public enum GridEditType
        {
            ReadOnly,
            Button,
            PullDown,
            Checkbox,
            FlowRayout,
            Toggle,
            WideButton,
            NonEdit = ReadOnly,
        }

        /// <summary>
        /// 라이브러리
        /// </summary>
        protected ManagedLibrary _manageLIB;

        /// <summary>
        /// 타일 폭
        /// </summary>
        public static int ButtonWidth { get; set; }

        /// <summary>
        /// 표시할 텍스트
        /// </summary>
        protected string _Text = "";
        public string Text
        {
            get
            {
                return GetText();
            }
            set
            {
                this._Text = value;
            }
        }

        /// <summary>
        ///  표시할 텍스트를 가져옴
        /// </summary>
        /// <returns></returns>
        protected string GetText()
        {
            // 알 수 없는 문자열을 출력할지 여부
            if (EditType != GridEditType.Checkbox && Indeterminate)
            {
                // An indeterminate value shows as empty text in every mode except Checkbox, which
                // shows its state through the checkbox image.
                return "";
            }

            return _Text;
        }

        // Icon 배열의 인덱스 값으로 해당 Icon에 대한 각각의 처리를 한다.
        // 아이콘 배열의 원소가 2개이므로 2개밖에 구분하지 못한다.
        // 아이콘을 여러개 표시할 수 있게하려면 Icon 배열과 인덱스값으로 구분하는 방식을 Icon 클래스를 통해 처리해야 한다.
        // 다만 현재 필요한 Icon의 수가 2개이므로 이런 방식으로 처리하기로 한 것이다.

        /// <summary>
        /// 아이콘을 표시하는 클래스
        /// </summary>
        public class GridCellIcon
        {
            /// <summary>
            /// 컨트롤
            /// </summary>
            public PropertyGridCell _Cell { get; set; }
            /// <summary>
            /// 생성자
            /// </summary>
            public GridCellIcon()
            {
                _Cell = null;
                _Icon = null;
                IsIconTransparent = true;
            }
            /// <summary>
            /// 아이콘을 투명으로 표시할지 여부
            /// </summary>
            public bool IsIconTransparent { get; set; }
            /// <summary>
            /// 아이콘
            /// </summary>
            protected Bitmap _Icon;
            public Bitmap Icon
            {
                get
                {
                    // Indeterminate 일때,
                    // Indeterminate 아이콘을 Checkbox 모드이면 표시안함
                    // 체크 박스 모드는 체크박스 이미지로 구분하기 때문
                    // 다른 모드도 Indeterminate 글자를 표시하기 때문에 아이콘이 겹치게 된다.
                    // 그래서 Indeterminate 아이콘을 표시 안하는 것이다.
                    if (_Cell == null ||
                        (_Cell.EditType != GridEditType.Checkbox && _Cell.Indeterminate))
                    {
                        // A cell not yet attached, or an indeterminate non-checkbox cell, draws no
                        // icon so it does not overlap the indeterminate text.
                        return null;
                    }

                    // Indeterminate 아이콘을 Checkbox 이외의 모드에서 표시
                    return _Icon;
                }
                // MakeTransparent changes the bitmap passed in, so the caller's bitmap is altered
                // as well.
                set { _Icon = value; if (_Icon != null && IsIconTransparent) _Icon.MakeTransparent(); }
            }
            /// <summary>
            /// 아이콘 테두리를 표시할지 여부
            /// </summary>
            protected bool _IsIconBorder;
            public bool IsIconBorder
            {
                get { return _IsIconBorder; }
                set { _IsIconBorder = value; }
            }
        }
        /// <summary>
        /// Icons
        /// </summary>
        public GridCellIcon[] Icons;
        /// <summary>
        /// 아이콘 테두리를 표시할지 여부
        /// </summary>
        protected bool _IsIconBorder;
        /// <summary>
        /// Grid에서 그릴 아이콘 여부
        /// </summary>
        public bool IsIconBorder
        {
            get
            {
                // 아이콘이 없을 경우 false로 반환
                if (Icons == null)
                {
                    // Only the first icon's border flag is exposed; the second icon keeps its own
                    // setting.
                    return false;
                }
                // 첫번째 아이콘에 대해서만 테두리 표시 여부를 반환
                // 테두리가 필요할 경우, 추가적인 기능 구현이 필요
                return Icons[0].IsIconBorder;
            }
            set
            {
                if (Icons != null)
                {
                    // 첫번째 아이콘에 대해서만 테두리 표시 여부를 설정
                    // 테두리가 필요할 경우, 추가적인 기능 구현이 필요
                    Icons[0].IsIconBorder = value;
                }
            }
        }
        /// <summary>
        /// Icon을 투명으로 표시할지 여부
        /// </summary>
        public bool IsIconTransparent
        {
            get
            {
                // 아이콘이 없을 경우 false로 반환
                if (Icons == null)
                {
                    return false;
                }
                // 첫번째 아이콘에 대해서만 투명 표시 여부를 반환
                return Icons[0].IsIconTransparent;
            }
            set
            {
                if (Icons != null)
                {
                    // 첫번째 아이콘에 대해서만 투명 표시 여부를 설정
                    Icons[0].IsIconTransparent = value;
                }
            }
        }
        /// <summary>
        /// Icon 설정
        /// </summary>
        public void SetIcon(Bitmap icon)
        {
            if (Icons != null)
            {
                // 첫번째 아이콘에 대해서만 아이콘을 설정
                // 다른 아이콘이 추가될 경우, 추가적인 기능 구현이 필요
                Icons[0].Icon = icon;
            }
        }
        /// <summary>
        /// 활성화여부
        /// </summary>
        public bool IsEnable { get; set; }
        /// <summary>
        /// 프로퍼티 이름 셀여부
        /// </summary>
        public bool IsNameCell { get; set; }
        /// <summary>
        /// 필터링 셀여부
        /// </summary>
        public bool IsFilterCell { get; set; }
        /// <summary>
        /// 잠금 셀여부
        /// </summary>
        public bool IsLockCell { get; set; }
        /// <summary>
        /// 연결된 셀여부
        /// </summary>
        public bool IsLinkCell { get; set; }
        /// <summary>
        /// 연결된거
        /// </summary>
        public bool IsLinkEnable { get; set; }
        /// <summary>
        /// 연결된거
        /// </summary>
        public Rectangle LinkRect { get; set; }
        /// <summary>
        /// 언어 폰트
        /// </summary>
        protected Font _LanguageFont = null;
        public Font LanguageFont
        {
            get
            {
                return _LanguageFont;
            }
            set
            {
                // 기본 폰트를 Dispose 시킨다.
                if (_LanguageFont != null && _LanguageFont != value)
                {
                    // The old font is disposed when replaced, so the cell owns any font assigned
                    // here and a caller must not reuse it afterwards.
                    _LanguageFont.Dispose();
                    _LanguageFont = null;
                }

                _LanguageFont = value;
            }
        }

        protected int _ValueChange_WParam = 0;
        public int ValueChange_WParam
        {
            get { return _ValueChange_WParam; }
            set { _ValueChange_WParam = value; }
        }
        protected int _ValueChange_LParam = 0;
        public int ValueChange_LParam
        {
            get { return _ValueChange_LParam; }
            set { _ValueChange_LParam = value; }
        }
        protected bool _IsSendStartEndProperty = true;
        public bool IsSendStartEndProperty
        {
            get { return _IsSendStartEndProperty; }
            set { _IsSendStartEndProperty = value; }
        }

        /// <summary>
        /// 그리드 셀 밸류 변경 이벤트
        /// </summary>
        public event EventHandler OnGridValueChanged;

        /// <summary>
        /// 그리드 밸류 변경 이벤트를 호출함
        /// </summary>
        protected void NotifyGridValueChanged(EventArgs args = null)
        {
            // With no subscriber the grid gets neither the start nor the end notice.
            if (OnGridValueChanged != null)
            {
                // 그리드에 쓰기 시작을 알림
                if (Grid != null && IsSendStartEndProperty)
                    Grid.StartSetProperty();

                // 연락하기
                OnGridValueChanged(this, args);

                // 그리드에 쓰기 완료를 알림
                if (Grid != null && IsSendStartEndProperty)
                    Grid.EndSetProperty(ValueChange_WParam, ValueChange_LParam);
            }
        }
        /// <summary>
        /// bool 체크박스속성
        /// </summary>
        protected bool _Checked = true;
        public bool Checked
        {
            get
            {
                return _Checked;
            }
            set
            {
                // A cell not yet in a row, or a row without an element, takes the new value
                // without verification.
                if (Row != null && Row.Element != null)
                {
                    PL_CheckValidateEventArgs args = new PL_CheckValidateEventArgs();
                    args.Checked = value;
                    // TagID 검증
                    if (!Row.Element.VerifyElement(args))
                    {
                        // A rejected value leaves Checked unchanged and raises no change event.
                        return;
                    }
                }

                this._Checked = value;
                NotifyGridValueChanged(null);
            }
        }
        /// <summary>
        /// CheckBox 이벤트없이 바로 체크값을 세팅한다.
        /// </summary>
        public void SetCheck_WithoutEvent( bool value )
        {
            // Used to mirror a stored value without verification or a grid notification.
            this._Checked = value;
        }
        /// <summary>
        /// 값이 n/a인지 여부
        /// </summary>
        public bool Indeterminate { get; set; }
        /// <summary>
        /// 셀에 풀다운 UI가 필요한지 여부
        /// (키보드 누를때는 마우스로 포커스 가지 않게)
        /// </summary>
        public bool IsPullDown { get; set; }
        /// <summary>
        /// 옵셋 계층수
        /// </summary>
        public int OffsetDepth { get; set; }
        /// <summary>
        /// 풀다운 수정가능여부
        /// </summary>
        public GridEditType EditType { get; set; }
        /// <summary>
        /// 단일 그리드뷰 밸류셀일때 설정
        /// </summary>
        public UIPropertyGrid Grid { get; set; }
        /// <summary>
        /// 주 그리드뷰 밸류셀여부
        /// </summary>
        public bool IsMainGridMode
        {
            get
            {
                // Only a cell attached to a grid in MainMode counts as main-grid mode; a detached
                // cell never does.
                return Grid != null && Grid.GridMode == UIPropertyGrid.GridModeEnum.MainMode;
            }
        }
        /// <summary>
        /// row
        /// </summary>
        public PropertyGridRow Row { get; set; }
        /// <summary>
        /// Dispose
        /// </summary>
        public bool Disposed { get; set; }
        /// <summary>
        /// 값 옵셋
        /// </summary>
        public Point Offset { get; set; }
        /// <summary>
        /// DropDown 이 커지거나 고정인지 정한다.
        /// Variable : 밸류 셀의 높이보다 크면 설정된 크기만큼 커진다.
        /// Fixed    : 밸류 셀의 높이보다 크던 작던 설정된 크기로 열린다.
        /// </summary>
        public enum DropDownSizeModeEnum
        {
            Variable,
            Fixed,
        }
        /// <summary>
        /// DropDown 이 커지거나 고정인지 정한다.
        /// Variable : 밸류 셀의 높이보다 크면 설정된 크기만큼 커진다.
        /// Fixed    : 밸류 셀의 높이보다 크던 작던 설정된 크기로 열린다.
        /// </summary>
        public DropDownSizeModeEnum DropDownSizeMode { get; set; }
        /// <summary>
        /// 값이 변경되었는가?
        /// </summary>
        public bool IsChangeValue { get; set; }
        /// <summary>
        /// Value Cell 이 클릭된 이후 true로 변경됨.
        /// </summary>
        public bool IsPointUp_Background { get; set; }
        /// <summary>
        /// 에러 판단
        /// </summary>
        public bool IsShowError { get; set; }
        /// <summary>
        /// 고정된 행인가?
        /// </summary>
        public bool IsFrozenCell { get; set; }

        #endregion
        #region 생성자
        /// <summary>
        /// 생성자
        /// </summary>
        public PropertyGridCell()
        {
            Text = "";
            // Runs through the Checked setter, but Row is still null so no verification happens,
            // and no handler is attached yet so no event fires.
            Checked = true;
            IsPullDown = false;
            OffsetDepth = 0;
            EditType = GridEditType.ReadOnly;
            IsEnable = true;
            IsNameCell = false;
            IsFilterCell = false;
            IsLockCell = false;
            LanguageFont = null;
            Grid = null;
            Row = null;
            Offset = new Point(0, 0);
            DropDownMinimumSize = new Size(0, 0);
            DropDownSizeMode = DropDownSizeModeEnum.Variable;// 기본값, 가변상태
            Indeterminate = false;
            IsChangeValue = false;
            IsPointUp_Background = false;
            IsShowError = false;
            IsLinkCell = false;
            IsLinkEnable = true;
            IsFrozenCell = false;
            // Exactly two icons are created, and the icon helpers touch only index 0.
            Icons = new GridCellIcon[2] { new GridCellIcon() { _Cell = this }, new GridCellIcon() { _Cell = this } };
            Disposed = false;
        }

        #endregion
        #region 소멸자

        /// <summary>
        /// *DropDown
        /// Control Host
        /// </summary>
        protected ToolStripControlHost _host = null;

        /// <summary>
        /// *DropDown
        /// Drop Down
        /// </summary>
        protected ToolStripDropDown _dropDown = null;

        /// <summary>
        /// 리소스 객체 제거
        /// </summary>
        public virtual void Dispose()
        {
            // Dispose can be called more than once; later calls only set the flag again.
            if (!Disposed)
            {
                // DropDown의 핸들 제거
                ReleaseDropDown();

                // DropDown을 제외한 핸들 해제
                if (_LanguageFont != null)
                {
                    _LanguageFont.Dispose();
                    _LanguageFont = null;
                }
                _manageLIB = null;
            }

            this.Disposed = true;
        }

        /// <summary>
        /// DropDown 과 DropDown이 가지고 있는 객체들을 Dispose 시킨다.
        /// </summary>
        protected virtual void ReleaseDropDown()
        {
            // EditControl 제거 : ToolStripControlHost 가 EditControl의
            // 핸들 제거를 처리함
            if (_host != null)
            {
                // Disposing the host also disposes the control it hosts, so subclasses must drop
                // their own reference to that control.
                _host.Dispose();
                _host = null;
            }

            // DropDown의 핸들 제거를 시작함.
            // 다음번 핸들 요구 시 새 _dropDown으로 핸들을 받는다.
            if (_dropDown != null)
            {
                // _dropDown의 이벤트를 해제
                _dropDown.Closing -= new ToolStripDropDownClosingEventHandler(dropDown_Closing);
                // Handlers are removed before disposing so a close during teardown does not call
                // back into this cell.
                _dropDown.Closed -= new ToolStripDropDownClosedEventHandler(dropDown_Closed);
                _dropDown.LostFocus -= new EventHandler(dropDown_LostFocus);

                // Mono keeps a closed drop-down as its keyboard capture until the next click, which
                // then reads its handle: it lets go of it before it is disposed.
                PropertyInfo capture = typeof(Application).GetProperty("KeyboardCapture", BindingFlags.Static | BindingFlags.NonPublic);
                if ((capture != null) && (capture.GetValue(null, null) == _dropDown))
                {
                    capture.SetValue(null, null, null);
                }
                _dropDown.Dispose();
                _dropDown = null;
            }
        }

        /// <summary>
        /// Library 설정
        /// </summary>
        public virtual void SetLibrary(ManagedLibrary library)
        {
            _manageLIB = library;
        }
        #endregion
        #region 이벤트

        /// <summary>
        /// 버튼 클릭 이벤트
        /// </summary>
        public event EventHandler OnButtonClicked;

        /// <summary>
        /// 버튼 클릭 이벤트를 호출함
        /// </summary>
        public virtual void ButtonClicked()
        {
            if (OnButtonClicked != null)
                OnButtonClicked(this, null);
        }

        /// <summary>
        /// 풀다운 컨트롤
        /// </summary>
        protected Control EditControl { get { return GetEditControl(); } }
        /// <summary>
        /// 풀다운 컨트롤 반환
        /// </summary>
        protected virtual Control GetEditControl()
        {
            return null;
        }
        /// <summary>
        /// 붙다음에 호출, 외부에서 호출 하지 말것
        /// </summary>
        public virtual void OnLoadToGrid()
        {
        }

        /// <summary>
        /// DropDown 영역의 최소 사이즈
        /// </summary>
        protected Size DropDownMinimumSize { get; set; }

        /// <summary>
        /// DropDown이 표시되는 방향을 결정하기 위해 사용 된다.
        /// </summary>
        public enum DropDownShowDirectionEnum
        {
            CellLeft_PullDownLeft,
            CellRight_PullDownLeft,
            CellRight_PullDownRight,
            CellOffsetLeft_PullDownLeft,
        }

        /// <summary>
        /// DropDown이 표시되는 방향을 결정하기 위해 사용 된다.
        /// </summary>
        protected DropDownShowDirectionEnum _DropDownShowDirection;
        public DropDownShowDirectionEnum DropDownShowDirection
        {
            get
            {
                return _DropDownShowDirection;
            }
            set
            {
                _DropDownShowDirection = value;
            }
        }
        /// <summary>
        /// DropDown 을 보여준다.
        /// </summary>
        /// <param name="cellBounds"> 현재 셀 위치 </param>
        /// <param name="currentScreen"> 현재 화면 </param>
        public virtual void ShowEditControl(Rectangle cellBounds, Screen currentScreen)
        {
            // Lost-focus handling is held off while the drop-down is positioned and shown, so the
            // focus moves that Show causes do not close it.
            _Validate_DropDownLostFocus = false;

            try
            {
                int x = 0;
                int y = 0;
                ToolStripDropDownDirection downDir = ToolStripDropDownDirection.BelowRight;

                // ###########################################################################
                // 먼저 Host, DropDown을 설정하고 UI가 표시될 위치를 먼저 계산
                // ###########################################################################

                // EditControl을 가지고 있는 Control X -> Control O
                ToolStripControlHost host = GetToolStripControlHost();
                // Control 을 담을 DropDown X -> DropDown O
                ToolStripDropDown dropDown = GetDropDown();
                // All three are needed; a cell with no edit control, such as a checkbox, never
                // opens a drop-down.
                if (dropDown != null && EditControl != null && Grid != null)
                {
                    // DropDown이 보여지기 전
                    if ((Grid.IsPullDownTimer == false) || Grid.PullDownTimerCell != this)
                    {
                        // DropDown 이 열리기 전
                        OnShowEditControlBefore();

                        // DropDown의 몸체의 넓이 높이 재설정
                        SetDropDownSize(dropDown, host, cellBounds.Width);

                        // DropDown 이 보여지는 위치를 설정
                        switch (DropDownShowDirection)
                        {
                            // Cell X축 기준 왼쪽에서 부터 표시, 아래쪽으로 펼쳐저 감
                            default:
                            case DropDownShowDirectionEnum.CellLeft_PullDownLeft:
                                x = cellBounds.X;
                                break;
                            // Cell X축 기준 오른쪽에서 부터 표시, 아래 왼쪽으로 펼쳐저 감
                            case DropDownShowDirectionEnum.CellRight_PullDownLeft:
                                x = cellBounds.X + cellBounds.Width;
                                downDir = ToolStripDropDownDirection.BelowLeft;
                                break;
                            // Cell X축 기준 오른쪽에서 부터 표시, 아래 오른쪽으로 펼쳐저 감
                            case DropDownShowDirectionEnum.CellRight_PullDownRight:
                                x = cellBounds.X + cellBounds.Width;
                                downDir = ToolStripDropDownDirection.BelowRight;
                                break;
                            // Cell X축 기준 왼쪽에 오그라진 프로퍼티 표시 -> 키워드 값 리스트. Icon 기준, 아래 왼쪽으로 펼처저 감
                            case DropDownShowDirectionEnum.CellOffsetLeft_PullDownLeft:
                                // Starts past two icon widths plus two 7-pixel gaps; with
                                // IconHeight_Static 16 that gives X + 46.
                                x = cellBounds.X + UIPropertyGrid.IconHeight_Static * 2 + 7 + 7;
                                break;
                        }

                        // DropDown 이 보여지는 Y 위치를 설정
                        switch (EditType)
                        {
                            // Pull-down Cell Y축 기준 아래쪽에 표시
                            case GridEditType.PullDown:
                                y = cellBounds.Y + cellBounds.Height;
                                break;
                            // Flow-Layout 컨트롤 이므로 셀의 Y 위치에 표시
                            case GridEditType.FlowRayout:
                                y = cellBounds.Y;
                                break;
                            // 그 외 타입은 Y 값을 '0'으로 둔다.
                            default:
                                // Other edit types open at Y 0.
                                break;
                        }

                        // DropDown 보여주기
                        dropDown.Show(
                            new Point(x, y), downDir);

                        // Focus is given after Show because a control cannot take focus while its
                        // drop-down is hidden.
                        EditControl.Focus();

                        // DropDown 열린후
                        OnEditControlFocusAfter();

                        // 그리드 셀에대한 버튼 애니메이션을 위해 컨트롤 가능하도록 변경해준다.
                        Grid.IsEditVisible = true;
                    }
                }
            }
            finally
            {
                // Restored in finally so an exception while showing does not leave lost-focus
                // handling switched off.
                _Validate_DropDownLostFocus = true;
            }
        }

        /// <summary>
        /// DropDown 이 열리기 전
        /// </summary>
        protected virtual void OnShowEditControlBefore()
        {
        }

        /// <summary>
        /// 드롭다운이 포커쓰를 가진 후
        /// </summary>
        protected virtual void OnEditControlFocusAfter()
        {
        }

        /// <summary>
        /// DropDown Host들의 밸류셀 크기에 따른 Width,Height 값
        /// </summary>
        protected int DropDownWidth { get; set; }
        protected int DropDownHeight { get; set; }

        /// <summary>
        /// DropDown 몸체의 넓이 높이 재설정
        /// </summary>
        /// <param name="dropDown"></param>
        /// <param name="host"></param>
        /// <param name="cellWidth"></param>
        protected virtual void SetDropDownSize(
            ToolStripDropDown dropDown, ToolStripControlHost host, int cellWidth)
        {
            int width = 0, height = 0;
            switch (DropDownSizeMode)
            {
                case DropDownSizeModeEnum.Variable:

                    // Variable widens past the cell only when the minimum is larger; with cell 120
                    // and minimum 200 the width is 200, with minimum 80 it stays 120.
                    width = (DropDownMinimumSize.Width > cellWidth) ?
                                    DropDownMinimumSize.Width :    //(Owner 최소 사이즈 덮어씀), 커짐
                                    cellWidth;                  //밸류 셀 사이즈 유지

                    height = DropDownMinimumSize.Height;
                    break;
                case DropDownSizeModeEnum.Fixed:

                    // Fixed ignores the cell width and uses the minimum size alone.
                    width = DropDownMinimumSize.Width;
                    height = DropDownMinimumSize.Height;
                    break;
            }

            //-----------------------------------------------------------------------------------
            // Host의 사이즈 재설정
            //-----------------------------------------------------------------------------------
            DropDownWidth = width;
            DropDownHeight = height;

            if (host != null)
            {
                // The host is reduced by Offset because the drop-down padding takes that space;
                // width 200 with Offset.X 4 gives a host 196 wide.
                host.Size = new Size(width - Offset.X, height - Offset.Y);
            }

            if (dropDown != null)
            {
                // The drop-down is one pixel larger on each side than the computed size.
                dropDown.Size = new Size(width + 1, height + 1);
            }
        }

        /// <summary>
        /// Pull down 을 닫는다.
        /// </summary>
        public void ClosePullDown()
        {
            ToolStripDropDown dropDown = GetDropDown();
            if (dropDown != null)
            {
                dropDown.Close();
            }
        }

        /// <summary>
        /// 풀다운 포커스 주기
        /// </summary>
        public void FocusPullDown()
        {
            ToolStripDropDown dropDown = GetDropDown();
            if (dropDown != null)
            {
                dropDown.Focus();
            }
        }

        /************************************************************************/
        /*폴다운 처리                                                           */
        /************************************************************************/
        /// <summary>
        /// 풀다운 자동차단 여부
        /// </summary>
        protected bool _Validate_DropDownLostFocus = true;
        protected bool _DropDown_ClosingValidate = true;

        public virtual System.Windows.Forms.ToolStripDropDown GetDropDown()
        {
            // DropDown 이 할당 되어 있는 경우
            if (_dropDown != null)
            {
                // The drop-down is created once and reused until ReleaseDropDown clears it.
                return _dropDown;
            }

            // DropDown 이 할당 되어있지 않은 경우

            // (Gird-pulldown, FlowRayout, CheckBox)
            switch (EditType)
            {
                case GridEditType.PullDown:
                case GridEditType.FlowRayout:
                    ToolStripDropDown dropDown = new ToolStripDropDown();
                    dropDown.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
                    // The padding equals Offset, which matches the Offset taken off the host size
                    // in SetDropDownSize.
                    dropDown.Padding = new Padding(Offset.X, Offset.Y, 0, 0);
                    dropDown.CausesValidation = true;
                    dropDown.Closing += new ToolStripDropDownClosingEventHandler(dropDown_Closing);
                    dropDown.Closed += new ToolStripDropDownClosedEventHandler(dropDown_Closed);
                    dropDown.LostFocus += new EventHandler(dropDown_LostFocus);

                    ToolStripControlHost cellControlBox = null;
                    if (EditControl != null)
                    {
                        dropDown.BackColor = EditControl.BackColor;
                        dropDown.AutoSize = false;

                        // ToolStripControlHost에 포함된 Control은 ToolStripDropDown의 표준
                        // ToolStrip Items에 추가되지 않는다.
                        // 부모 Control의 LostFocus가 적용되지 않는 문제가 발생하면,
                        // ToolStrip Host에 대한 Validating, LostFocus Event에 대한 처리를 해줘야 한다.
                        cellControlBox = GetToolStripControlHost();
                        // The host made here is the same one ShowEditControl receives, since
                        // GetToolStripControlHost caches it.
                        dropDown.Items.Add(cellControlBox);
                    }

                    _dropDown = dropDown;
                    return dropDown;
            }

            // (Gird-checkbox) EditControl 이 없을 경우 null 반환
            return null;

        }

        /// <summary>
        ///  모든 Host중 Control Host 를 반환한다.
        /// (EditType이 없을 경우에만 Control 을 새로 만들고 Dropdown 을 생성한다.)
        /// </summary>
        /// <returns></returns>
        protected virtual ToolStripControlHost GetToolStripControlHost()
        {
            // The host is cached; a new one is made only after ReleaseDropDown clears it.
            if (_host != null)
            {
                return _host;
            }

            // ToolStripControlHost 는 Control 을
            // 스트립 컨트롤(ToolStripDropDown, ToolStrip 등) 안에서 사용할 수 있게 해줌

            // Gird-pulldown, FlowRayout : 일반 컨트롤 가정
            if (EditControl != null)
            {
                ToolStripControlHost controlHost = new ToolStripControlHost(EditControl);
                controlHost.Padding = new Padding(0, 0, 0, 0);
                controlHost.Margin = new Padding(0, 0, 0, 0);
                controlHost.AutoSize = false;

                controlHost.BackColor = EditControl.BackColor;

                _host = controlHost;
                return controlHost;
            }

            return null;
        }

        #region DropDown이벤트
        protected void dropDown_LostFocus(object sender, EventArgs e)
        {
            // False only while ShowEditControl is running.
            if (_Validate_DropDownLostFocus)
                OnDropDownLostFocus();
        }

        /// <summary>
        /// 드롭다운에 포커스를 잃었을 때 컨트롤을 감춘다.
        /// </summary>
        protected virtual void OnDropDownLostFocus()
        {

        }

        /// <summary>
        /// *DropDown
        /// DropDown 이 닫힌 후 maingridView에 focus를 주고 clear해줍니다.
        /// </summary>
        protected virtual void dropDown_Closed(Object sender, ToolStripDropDownClosedEventArgs e)
        {
            if (Grid != null)
            {
                // The timer is started before the edit closes so a click on the same cell straight
                // after closing does not reopen it.
                Grid.StartPullDownTimer(this);
                Grid.IsEditVisible = false;
                Grid.Focus();
                Grid.EditClose(0, 0);
            }
        }

        /// <summary>
        /// *DropDown
        /// DropDown 이 닫히기 전
        /// 데이터 유효성 확인
        /// </summary>
        protected virtual void dropDown_Closing(Object sender, ToolStripDropDownClosingEventArgs e)
        {
            // This flag blocks re-entry when validation itself causes another close.
            if (_DropDown_ClosingValidate)
            {
                ToolStripDropDown dropDown = GetDropDown();

                // ####################################################################################
                // Validate 작업은 현재 DropDown 을 부모로 두어 Validate를 호출해 준다.
                // ####################################################################################
                IWin32Window orgWin32Window = this._manageLIB.Win32Window;
                this._manageLIB.Win32Window = dropDown;
                _DropDown_ClosingValidate = false;
                try
                {
                    ValidateDropDownClosing(e);
                }
                finally
                {
                    _DropDown_ClosingValidate = true;
                    this._manageLIB.Win32Window = orgWin32Window;
                }
            }

        }

        /// <summary>
        /// 데이터 유효성 확인
        /// </summary>
        protected virtual void ValidateDropDownClosing(ToolStripDropDownClosingEventArgs e)
        {

        }
        /// <summary>
        /// 유효성 체크
        /// 검증 해서 문제가 있으면 false
        /// 성공이면 true 하되 문제 생기면 메시지 꼭 보여줘야함
        /// </summary>
        public virtual bool Validation()
        {
            return true;
        }

        #endregion

        /// <summary>
        /// 전에 선택된 열 선택으로 되돌린다.
        /// </summary>
        public void RollbackRowSelection()
        {
            // Throws if the cell has no grid or row.
            this.Grid.RollbackRowSelection(this.Row.RowIndex);
        }
        #endregion
    }
}
