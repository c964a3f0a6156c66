using System;
using System.Drawing;
using System.Windows.Forms;

using PPGLIB_CLI;
using PPGLIB_Managed;

namespace Manage_PropertyList
{
    /// <summary>
    /// Cell that edits a sound file path through a drop-down editor.
    /// </summary>
    public class PropertyGridCell_SoundFile : PropertyGridCell
    {
        protected UISoundFile_OnList _SoundFileEditor = null;

        /// <summary>
        /// 값
        /// </summary>
        public string Value { get; set; }

        /// <summary>
        /// 생성
        /// </summary>
        public PropertyGridCell_SoundFile()
        {
            this.EditType = GridEditType.FlowRayout;
            this.Value = "";
        }

        /// <summary>
        /// 소멸
        /// </summary>
        public override void Dispose()
        {
            // 연결된 컨트롤 모두 Dispose
            if (_SoundFileEditor != null)
            {
                _SoundFileEditor.Dispose();
                _SoundFileEditor = null;
            }

            base.Dispose();
        }

        /// <summary>
        /// 컨트롤 반환
        /// </summary>
        /// <returns></returns>
        protected override Control GetEditControl()
        {
            InitSoundFileEditor();
            return _SoundFileEditor;
        }

        /// <summary>
        /// 초기화
        /// </summary>
        protected void InitSoundFileEditor()
        {
            if (_SoundFileEditor == null)
            {
                // 컨트롤 생성
                _SoundFileEditor = new UISoundFile_OnList();
                _SoundFileEditor.Font = Grid.Font;

                // PropertyGrid의 밸류 셀과 폭을 맞춘다.
                _SoundFileEditor.Width = Grid.ValueCellWidth;
                _SoundFileEditor.Height = Grid.ValueCellHeight;
                // PropertyGridCell에서 DropDown 최소폭을 사용함
                this.DropDownMinimumSize = _SoundFileEditor.Size;

                _SoundFileEditor.Init(_manageLIB);
                _SoundFileEditor.FilePath = this.Value;
                // 이벤트 연결
                _SoundFileEditor.OnValidatingPath +=
                    new EventHandler(_SoundFileEditor_OnValidatingPath);
            }
        }

        /// <summary>
        /// 사운드 파일 편집기 벨리데이팅시
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void _SoundFileEditor_OnValidatingPath(object sender, EventArgs e)
        {
            PL_SoundFileValidateEventArgs args = e as PL_SoundFileValidateEventArgs;
            if (Row != null &&
                Row.Element != null &&
                args != null)
            {
                // 동일한 사운드 파일 경로이면 패스
                string filePath = Value;
                // Text from the first '<' onward is ignored when comparing; a '<' at index 0 is
                // not removed.
                int splitDex = filePath.IndexOf('<');
                if (splitDex > 0)
                {
                    filePath = filePath.Substring(0, splitDex);
                }
                // 파일이 변경된 경우
                if (String.Compare(filePath, args.FilePath, true) != 0)
                {
                    bool isValidate = Row.Element.VerifyElement(e);
                    // 검증 성공
                    if (isValidate && String.Compare(this.Value, args.FilePath) != 0)
                    {
                        this.Value = args.FilePath;
                        NotifyGridValueChanged(null);
                    }
                }
            }
        }

        /// <summary>
        /// 드롭다운이 열리기 직전
        /// 초기 항목을 후보에 추가해준다.
        /// </summary>
        protected override void OnShowEditControlBefore()
        {
            // 컨트롤에 값 할당
            if (_SoundFileEditor != null)
            {
                _SoundFileEditor.FilePath = this.Value;
            }
        }

        /// <summary>
        /// DropDown 닫기전 값 검증
        /// </summary>
        /// <param name="e"></param>
        protected override void ValidateDropDownClosing(ToolStripDropDownClosingEventArgs e)
        {
            // 경로를 검증함
            if (_SoundFileEditor != null)
            {
                // Runs the same path validation as editing, so a path typed but not confirmed is
                // still applied when the drop-down closes.
                _SoundFileEditor.CallValidatingPath();
            }

            base.ValidateDropDownClosing(e);
        }

        /// <summary>
        /// Sound 파일 브라우저 다이얼로그을 보여줌
        /// </summary>
        public bool ShowSoundBrowseDialog()
        {
            if (_SoundFileEditor == null)
            {
                // The editor may be created here without the drop-down being opened; it still
                // needs Grid to be set.
                InitSoundFileEditor();
            }

            if (_SoundFileEditor != null)
            {
                if (_SoundFileEditor.ShowSoundBrowseDialog())
                {
                    return true;
                }
            }

            return false;
        }
    }
}
