/*
 * A combo-and-button control for choosing a keypad screen. LoadKeypads fills the combo from the
 * library's screen list, first with the system keypads that match KeypadType and then with user
 * keypads, and it preselects the entry whose screen number equals Value. When the combo validates,
 * Value is written back from the selection. The right button opens a preview of the selected
 * keypad, with the library ID temporarily changed while the preview runs.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace Manage_PropertyList
{
    /// <summary>
    /// キーパッドスクリーン選択用クラス。
    /// プロパティリストから選択するように使われる。
    /// </summary>
    public class UIKeypadSelector_OnList : UIButtonCombo_OnList
    {
        /// <summary>
        /// 設定されてるキーパッドの番号
        /// </summary>
        public int Value
        {
            get;
            set;
        }

        /// <summary>
        /// キーパッドの種類。
        /// </summary>
        public PropertyElement_Keypad.KeypadTypeEnum KeypadType
        {
            get; set;
        }

        /// <summary>
        /// データ形式
        /// </summary>
        public int DataType
        {
            get; set;
        }

#region コンストラクタ、プロパティ
        public UIKeypadSelector_OnList()
        {
            InitializeComponent();

            // Value starts at 0; set it before calling LoadKeypads so that the matching entry is
            // preselected.
            this.Value = 0;
            ( ( Bitmap )( this.button_Right.Image ) ).MakeTransparent();
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // comboBox_Left
            // 
            this.comboBox_Left.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // 
            // button_Right
            // 
            this.button_Right.Image = global::Manage_PropertyList.Properties.Resources.KeypadPreview;
            this.button_Right.Text = "";
            // 
            // UIKeypadSelector_OnList
            // 
            this.Name = "UIKeypadSelector_OnList";
            this.ResumeLayout( false );
        }
#endregion

#region UI初期化
        /// <summary>
        /// コンボにスクリーンリストを追加する
        /// </summary>
        public void LoadKeypads()
        {
            if ( this._manageLIB != null ) {
                this.comboBox_Left.Items.Clear();
                // This flag is static, so it applies to every SCREENINFO instance, not only to
                // those added to this combo.
                PPGLIB_Managed.SCREENINFO.ToStringMode_Keypad = true;

                // 表示するスクリーンリスト
                Dictionary<int , PPGLIB_Managed.SCREENINFO> screenList =
                    new Dictionary<int , PPGLIB_Managed.SCREENINFO>();
                this._manageLIB.GetScreenList( ref screenList , true , true );

                // システムキーパッドを表示順を整え、ユーザ定義キーパッドを最後に表示する。
                List<int> sortedSystemKeypad = new List<int>();
                List<int> sortedUserKeypad = new List<int>();
                // Screens that are neither user keypads nor system keypads of the current
                // KeypadType are left out; both lists keep the dictionary's enumeration order.
                foreach ( int screenIndex in screenList.Keys ) {
                    PPGLIB_Managed.SCREENINFO si = screenList[ screenIndex ];
                    if ( si.IsUserKeypad ) {
                        sortedUserKeypad.Add( screenIndex );
                    }
                    else if (
                        ( this.KeypadType == PropertyElement_Keypad.KeypadTypeEnum.Decimal && si.IsSystemKeypad_Decimal ) ||
                        ( this.KeypadType == PropertyElement_Keypad.KeypadTypeEnum.Text && si.IsSystemKeypad_Text ) ||
                        ( this.KeypadType == PropertyElement_Keypad.KeypadTypeEnum.Password && si.IsSystemKeypad_Password ) ) {
                        sortedSystemKeypad.Add( screenIndex );
                    }
                }

                // システムキーパッドを追加
                foreach ( int screenIndex in sortedSystemKeypad ) {
                    PPGLIB_Managed.SCREENINFO si = screenList[ screenIndex ];
                    // System keypads take their display name from the library, looked up by screen
                    // number, before they are added to the combo.
                    si.ScreenName = this._manageLIB.EZH_GetSystemKeypadScreenName( ref si.ScreenNumber );
                    this.SetCombo_ScreenInfo( si , this.Value );
                }

                // ユーザ定義キーパッドを追加。
                foreach ( int screenIndex in sortedUserKeypad ) {
                    PPGLIB_Managed.SCREENINFO si = screenList[ screenIndex ];
                    this.SetCombo_ScreenInfo( si , this.Value );
                }
            }
        }

        /// <summary>
        /// コンボにscreenInfoを追加する
        /// </summary>
        protected void SetCombo_ScreenInfo( PPGLIB_Managed.SCREENINFO screenInfo , int value )
        {
            this.comboBox_Left.Items.Add(screenInfo);
            // The new entry is selected when its number equals value. With several matches the
            // last one added stays selected, and with none, nothing is selected after the Clear in
            // LoadKeypads.
            if (screenInfo.ScreenNumber == value)
            {
                this.comboBox_Left.SelectedIndex = this.comboBox_Left.Items.Count - 1;
            }
        }
#endregion

#region イベント
        /// <summary>
        /// 右ボタンクリック。
        /// </summary>
        protected override void OnRightButtonClick()
        {
            if (this._manageLIB != null && comboBox_Left.SelectedItem is PPGLIB_Managed.SCREENINFO)
            {
                // プレビュー
                PPGLIB_Managed.UIKeypadPreviewDlg dlg = new PPGLIB_Managed.UIKeypadPreviewDlg();
                PPGLIB_Managed.SCREENINFO screenInfo = (PPGLIB_Managed.SCREENINFO)comboBox_Left.SelectedItem;

                // For decimal system keypads the previewed screen is offset by DataType: 2 adds 1,
                // 3 adds 2, 5 adds 3, and any other value adds nothing. For example, screen 10
                // with DataType 3 previews screen 12.
                int previewScreenNumber = screenInfo.ScreenNumber;
                if ( screenInfo.IsSystemKeypad_Decimal )
                {
                    switch ( this.DataType )
                    {
                        case 2:
                        case 3:
                            previewScreenNumber += this.DataType - 1;
                            break;
                        case 5:
                            previewScreenNumber += this.DataType - 2;
                            break;
                        default:
                            break;
                    }
                }

                // The library ID is set to uint.MaxValue - 1 only while the preview runs; the
                // finally block restores it even if the preview throws.
                uint id = this._manageLIB.GetID();
                try
                {
                    this._manageLIB.SetID( uint.MaxValue - 1 );
                    dlg.ShowKeypadPreview(this._manageLIB, previewScreenNumber, this);
                }
                finally
                {
                    this._manageLIB.SetID( id );
                }
            }
            // The base handler runs whether or not a preview was shown.
            base.OnRightButtonClick();
        }

        /// <summary>
        /// 左のコンボ要素の選択値チェックを行った場合に値を格納する
        /// </summary>
        protected override void OnValidatingCombo(CancelEventArgs e)
        {
            base.OnValidatingCombo(e);
            SetValueFromCombo();
        }

        public void SetValueFromCombo()
        {
            // Value stays unchanged when nothing is selected or the selection is not a SCREENINFO.
            if (comboBox_Left.SelectedItem is PPGLIB_Managed.SCREENINFO)
            {
                PPGLIB_Managed.SCREENINFO si = (PPGLIB_Managed.SCREENINFO)comboBox_Left.SelectedItem;
                this.Value = si.ScreenNumber;
            }
        }
#endregion
    }
}
