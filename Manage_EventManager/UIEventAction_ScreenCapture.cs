/*
 * Edits a screen-capture event action: a file name box, a Current/Other screen radio pair, and a
 * screen number spinner kept in step with a screen name combo. LoadProperty fills screenInfoList
 * from the library and fills the controls from an EventActionInfo_ScreenCapture, in which
 * ScreenNumber 0 means the current screen. VerifyProperty and the spinner handler look screens up
 * in that dictionary, so LoadProperty must run first. The spinner and combo update each other
 * through their change handlers. SaveProperty builds a new action from the controls, and edits set
 * IsModify.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using PPGLIB_Managed;

namespace Manage_EventManager
{
    /// <summary>
    /// イベント・スクリーンキャプチャ・コントロール設定
    /// </summary>
    public partial class UIEventAction_ScreenCapture : UIEventAction
    {
        /// <summary>
        /// Keyed by screen number and holding every screen the library returns, including non-user
        /// screens, although only user screens are added to the combo.
        /// </summary>
        private Dictionary<int, SCREENINFO> screenInfoList;

        /// <summary>
        /// スクリーンキャプチャ・コントロール
        /// </summary>
        public UIEventAction_ScreenCapture()
        {
            InitializeComponent();

            // Created empty here so that lookups simply find nothing until LoadProperty fills the
            // dictionary.
            screenInfoList = new Dictionary<int, SCREENINFO>();

            // Screen Numericのデフォルト値をセットする
            ManagedLibrary.SetScreenNumericUpDown(ref this.numericUpDown_ScreenNumber);

            checkBox_TimeStamp.Visible = false;
        }

        /// <summary>
        /// コントロールの設定内容を行う
        /// </summary>
        /// <param name="library">ManageLIBクラスオブジェクト</param>
        public override void LoadProperty(ManagedLibrary library, EventActionInfo actionInfo)
        {
            // Kept because VerifyProperty shows its error boxes through this library object.
            this._manageLIB = library;
            // The cast throws InvalidCastException if a different action type is passed in.
            EventActionInfo_ScreenCapture eventActionInfo = (EventActionInfo_ScreenCapture)actionInfo;

            textBox_SaveFileName.Text = eventActionInfo.SaveFileName;
            checkBox_TimeStamp.Checked = eventActionInfo.IsDateTime;
            
            // コンボボックスリストを作る
            SCREENINFO.ToStringMode_Keypad = true;
            this._manageLIB.GetScreenList(ref this.screenInfoList, false, true);
            this.comboBox_ScreenName.Items.Clear();
            // Each user screen is added in key order, and the one whose key equals the spinner's
            // current value becomes selected. Setting SelectedIndex raises SelectedValueChanged,
            // which writes that screen's number back to the spinner and sets IsModify.
            foreach (int keyNo in screenInfoList.Keys)
            {
                SCREENINFO scrInfo = this.screenInfoList[keyNo];
                if (scrInfo.IsUserScreen)
                {
                    this.comboBox_ScreenName.Items.Add(scrInfo);
                    if (this.numericUpDown_ScreenNumber.Value == keyNo)
                    {
                        this.comboBox_ScreenName.SelectedIndex = this.comboBox_ScreenName.Items.Count - 1;
                    }
                }
            }
            // Falls back to the first user screen when no key matched the spinner, for example
            // when the spinner shows 1 but screen 1 is not a user screen.
            if ((this.comboBox_ScreenName.SelectedIndex < 0) && (this.comboBox_ScreenName.Items.Count > 0))
            {
                this.comboBox_ScreenName.SelectedIndex = 0;
            }

            // ファイル名が空文字の場合、現スクリーンが保存されるので、保存スクリーン番号の値を設定する(Tools用処理)
            if (eventActionInfo.SaveFileName.Length <= 0)
            {
                SCREENINFO comboScreenInfo = this.GetComboSelectedScreenInfo();
                // GetComboSelectedScreenInfo returns ScreenNumber -1 when nothing is selected, so
                // this guard skips that case.
                if (0 < comboScreenInfo.ScreenNumber)
                {
                    eventActionInfo.ScreenNumber = comboScreenInfo.ScreenNumber;
                }
            }

            // Even for the current screen, the spinner is moved to the selected combo screen so
            // that switching to Other Screen starts on a listed screen.
            if (eventActionInfo.ScreenNumber == 0)
            {
                this.radioButton_CurrentScreen.Checked = true;
                SCREENINFO comboScreenInfo = this.GetComboSelectedScreenInfo();
                if (0 < comboScreenInfo.ScreenNumber)
                {
                    this.numericUpDown_ScreenNumber.Value = comboScreenInfo.ScreenNumber;
                }
            }
            else
            {
                this.radioButton_OtherScreen.Checked = true;
                // NumericUpDown throws ArgumentOutOfRangeException if this number lies outside its
                // Minimum..Maximum.
                numericUpDown_ScreenNumber.Value = eventActionInfo.ScreenNumber;
            }
            IsLoadProperty = true;
        }

        /// <summary>
        /// コントロールの初期値を設定する
        /// </summary>
        /// <param name="library">ManageLIBクラスオブジェクト</param>
        public override void LoadProperty(ManagedLibrary library)
        {
            this.LoadProperty(library, new EventActionInfo_ScreenCapture());
        }

        /// <summary>
        /// 値チェックを行う
        /// </summary>
        /// <returns>false:チェックNG,true:チェックOK</returns>
        public override bool VerifyProperty()
        {
            short errorNo;
            // Checks run in order: empty name, invalid name, then unknown screen. The first
            // failure shows a message, focuses the offending control and returns false.
            if (textBox_SaveFileName.Text.Length <= 0)
            {
                //ファイル名が入力されていません。
                this._manageLIB.ErrorMessageBox_OK(345);
                textBox_SaveFileName.Focus();
                return (false);
            }

            // The library reports which error applies through errorNo, and that number is passed
            // straight to the message box.
            if (ManagedLibrary.IsInvalidFileName(textBox_SaveFileName.Text, out errorNo))
            {
                this._manageLIB.ErrorMessageBox_OK(errorNo);
                //入力値が不正の場合はエラーとしてフォーカスを移動する
                if (textBox_SaveFileName.CanFocus)
                {
                    textBox_SaveFileName.Focus();
                }
                return (false);
            }

            // The spinner value is checked even when Current Screen is chosen, and any screen in
            // the dictionary passes, user screen or not.
            if (!this.screenInfoList.ContainsKey((int)numericUpDown_ScreenNumber.Value))
            {
                //スクリーンは存在しません。
                this._manageLIB.ErrorMessageBox_OK(344);
                numericUpDown_ScreenNumber.Focus();
                return (false);
            }
            return (true);
        }

        /// <summary>
        /// エラー時の内容措置を行う
        /// </summary>
        public override void SetErrorControlFocus()
        {
            // Brought to the front first so that focus lands on a visible control.
            this.BringToFront();//MainPanelに表示
            textBox_SaveFileName.Focus();
        }

        /// <summary>
        /// コントロールの設定内容を行う
        /// </summary>
        /// <returns>イベントアクション情報</returns>
        public override EventActionInfo SaveProperty()
        {
            const string EXTENSION = ".jpg";	//拡張子
            EventActionInfo_ScreenCapture eventActionInfo = new EventActionInfo_ScreenCapture();

            if (this.radioButton_CurrentScreen.Checked)
            {
                eventActionInfo.ScreenNumber = 0;
            }
            else
            {
                eventActionInfo.ScreenNumber = Convert.ToInt32(numericUpDown_ScreenNumber.Value);
            }
            eventActionInfo.SaveFileName = textBox_SaveFileName.Text;

            //切除した拡張子を後付する
            if (eventActionInfo.SaveFileName.Length > 0)
            {
                // The comparison ignores case and adds ".jpg" when it is missing: "shot" becomes
                // "shot.jpg", "shot.JPG" is kept, and "ab" becomes "ab.jpg". The length test stops
                // Substring from getting a negative start.
                if (eventActionInfo.SaveFileName.Length < EXTENSION.Length
                 || string.Compare(eventActionInfo.SaveFileName.Substring(
                                                eventActionInfo.SaveFileName.Length - EXTENSION.Length, EXTENSION.Length)
                                         , EXTENSION, true) != 0)
                {
                    eventActionInfo.SaveFileName += EXTENSION;
                }
            }
            // Writing the completed name back raises TextChanged, which sets IsModify.
            textBox_SaveFileName.Text = eventActionInfo.SaveFileName;

            eventActionInfo.IsDateTime = checkBox_TimeStamp.Checked; 
            eventActionInfo.IsDateTime = false;
            return eventActionInfo;
        }

        /// <summary>
        /// 放送画面番号が変更されたときのイベント
        /// コンボボックスを変更する
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void numericUpDown_ScreenNumber_ValueChanged(object sender, EventArgs e)
        {
            int screenNumber = 0;
            try
            {
                // Convert.ToInt32 on a decimal throws only outside the int range, and in that case
                // the combo is left as it is.
                screenNumber = Convert.ToInt32(numericUpDown_ScreenNumber.Value);
            }
            catch
            {
                return;
            }
            if ((0 < screenNumber) && this.screenInfoList.ContainsKey(screenNumber))
            {
                // Setting Text on this drop-down-list combo selects an item only if one's text
                // matches exactly.
                this.comboBox_ScreenName.Text = this.screenInfoList[screenNumber].ScreenName;
            }
            else
            {
                // Clearing the selection raises SelectedValueChanged with index -1, which only
                // sets IsModify.
                this.comboBox_ScreenName.SelectedIndex = -1;
            }
        }

        /// <summary>
        /// 放送画面名コンボボックスが変更されたときのイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void comboBox_ScreenName_SelectedValueChanged(object sender, EventArgs e)
        {
            // The loop between the two controls stops because the spinner raises ValueChanged only
            // when its value actually changes, and here it is set to the number it already holds.
            if (this.comboBox_ScreenName.SelectedIndex >= 0)
            {
                SCREENINFO comboScreenInfo = this.GetComboSelectedScreenInfo();
                if (0 < comboScreenInfo.ScreenNumber)
                {
                    this.numericUpDown_ScreenNumber.Value = comboScreenInfo.ScreenNumber;
                }
            }
            IsModify = true;
        }

        /// <summary>
        /// コンボボックスのSCREENINFO取得
        /// </summary>
        /// <returns></returns>
        private SCREENINFO GetComboSelectedScreenInfo()
        {
            // Returns the selected item, or a new SCREENINFO with ScreenNumber -1 as a sentinel
            // that callers test with 0 < ScreenNumber.
            if ((0 <= this.comboBox_ScreenName.SelectedIndex) && (this.comboBox_ScreenName.SelectedIndex < this.comboBox_ScreenName.Items.Count))
            {
                SCREENINFO scrInfo = (SCREENINFO)this.comboBox_ScreenName.SelectedItem;
                return scrInfo;
            }
            return new SCREENINFO() { ScreenNumber = -1 };
        }

        /// <summary>
        /// [現行画面]、[他の画面]チェックの変更
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void radioButton_OtherScreen_CheckedChanged(object sender, EventArgs e)
        {
            // Both radio buttons share this handler, and it fires for the button being unchecked
            // too. Acting only for the newly checked button enables the screen controls exactly
            // when Other Screen is selected.
            if (sender is RadioButton)
            {
                RadioButton radioBtn = (RadioButton)sender;
                if (radioBtn.Checked)
                {
                    label_ScreenName.Enabled = radioButton_OtherScreen.Checked;
                    label_ScreenNo.Enabled = radioButton_OtherScreen.Checked;
                    numericUpDown_ScreenNumber.Enabled = radioButton_OtherScreen.Checked;
                    comboBox_ScreenName.Enabled = radioButton_OtherScreen.Checked;
                    IsModify = true;
                }
            }
        }

        /// <summary>
        /// 「イベント−スクリーンキャプチャ美セーブ(JPEG形式)-保存ファイル名」が変更された
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void textBox_SaveFileName_TextChanged(object sender, EventArgs e)
        {
            // Any edit to the name marks the settings as modified, including the write-back done
            // in SaveProperty.
            IsModify = true;
        }

        /// <summary>
        /// タイムスタンプの追加状態の変更
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void checkBox_TimeStamp_CheckedChanged(object sender, EventArgs e)
        {
            // Marks the settings as modified whenever the time stamp box is toggled.
            IsModify = true;
        }
    }
}
