using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Xml.Serialization;

using PPGLIB_CLI;
using PPGLIB_Managed;

namespace Manage_PropertyList
{
    /// <summary>
    /// 멀티 레시피시트 선택 컴포넌트
    /// UIButtonCombo_OnList를 상속 받음
    /// </summary>
    public class UIMultiRecipeSheetCombo :
        UIButtonCombo_OnList
    {
        /// <summary>
        /// 생성자
        /// </summary>
        public UIMultiRecipeSheetCombo()
        {
        }
        /// <summary>
        /// 시트 이름
        /// </summary>
        public string SheetName
        {
            get { return comboBox_Left.Text; }
            set { comboBox_Left.Text = value; }
        }
        /// <summary>
        /// 초기화
        /// </summary>
        /// <param name="library"></param>
        public override void Init(ManagedLibrary library)
        {
            // The base Init runs first so the library reference is set before the sheet list is
            // loaded.
            base.Init(library);
            LoadRecipeSheetList();
        }
        #region Recipe Sheet
        /// <summary>
        /// 시트 콤보에 시트 리스트를 추가하는 함수
        /// </summary>
        protected void LoadRecipeSheetList()
        {
            // Without a library nothing is cleared, so the combo keeps whatever items it already
            // had.
            if (_manageLIB != null)
            {
                comboBox_Left.Items.Clear();

                // 레시피 시트 리스트를 가져옴
                List<string> files =
                    _manageLIB.GetRecipeSheetList();

                // 가져온 리스트로 부터 콤보에 추가
                foreach(string file in files)
                    comboBox_Left.Items.Add(file);
            }
        }
        /// <summary>
        /// 레시피 선택 다이얼로그 보여주기
        /// </summary>
        public bool ShowRecipeSheetDialog()
        {
            if(_manageLIB != null)
            {
                // The current text is passed by ref so the dialog can start on it and return the
                // chosen sheet name.
                string FileName = comboBox_Left.Text;

                // 레시피 선택 다이얼로그 호출
                if (_manageLIB.CallRecipeSheet(
                    ref FileName,
                    false))
                {
                    // 메모리에서 시트리스트 초기화하고, 최신 시트리스트 로딩함
                    LoadRecipeSheetList();

                    // 최신 시트리스트에 추가된 새 시트가 자동 선택됨
                    // 선택한 새 시트를 콤보에 표시함
                    comboBox_Left.Text = FileName;
                    // The list is reloaded before the text is set, so a sheet created in the
                    // dialog is already an item when it is shown.
                    return true;
                }
            }
            // Also reached when the dialog is cancelled or no library is set.
            return false;
        }
        /// <summary>
        /// 오른쪽 버튼 클릭시
        /// '...' 버튼
        /// </summary>
        protected override void OnRightButtonClick()
        {
            // 현재 선택 파일 이름
            string fileName = comboBox_Left.Text;
            // The out value is not used; only the validity result matters here.
            short dummy;

            // 유효하지 않은 파일 이름이면, 중단
            if (ManagedLibrary.IsInvalidFileName(fileName, out dummy))
                return;

            // 레시피 선택 다이얼로그 보여주기
            ShowRecipeSheetDialog();
        }
        /// <summary>
        /// 콤보상자를 텍스트 입력으로 벨리데이트 할 경우 보냄
        /// </summary>
        protected override void OnValidatingCombo(CancelEventArgs e)
        {
            base.OnValidatingCombo(e);
        }
        #endregion
        #region For PropertyList Setting
        /// <summary>
        /// 시트 변경 이벤트
        /// </summary>
        public event EventHandler OnValidatingSheet = null;

        /// <summary>
        /// ValidatingSheet 이벤트를 실행한다.
        /// </summary>
        public void CallValidatingSheet()
        {
            if (OnValidatingSheet != null)
            {
                // The args are built only when a handler is attached, so with no subscriber this
                // does nothing.
                PL_MultiRecipeSheetValidateEventArgs args
                    = new PL_MultiRecipeSheetValidateEventArgs();
                // 선택된 아이템이 없으면 Text를 사용한다.
                args.SheetName = comboBox_Left.SelectedItem != null ?
                                 comboBox_Left.SelectedItem.ToString() :
                                 comboBox_Left.Text;
                // Owner lets the handler reach this combo, for example to restore its text after a
                // rejected name.
                args.Owner = this;
                OnValidatingSheet(this, args);
            }
        }
        #endregion
        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // UIMultiRecipeSheetCombo
            // 
            this.Name = "UIMultiRecipeSheetCombo";
            this.ResumeLayout(false);
        }
        #endregion
    }
}
