/*
 * Combo control that lists sound files: Init fills the left combo with the name of each .wav file
 * in the system sound folder, prefixed "Sys/", and in the library sound folder, prefixed "Lib/",
 * all upper-cased. Validating the combo, and picking a file with the browse dialog opened by the
 * right button, both raise OnValidatingPath with the selected item or the typed text. FilePath
 * stores a path cut at its first '<' and shows it in the combo.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Collections;
using System.ComponentModel;
using PPGLIB_CLI;
using System.IO;

namespace Manage_PropertyList
{
    // UISoundFile_OnList
    public class UISoundFile_OnList : UIButtonCombo_OnList
    {
        //*****************************************
        // 성분
        //
        protected string
            _currentStringPath           // 파일주소
            = "";

        //*****************************************
        // 함수군
        //
        public UISoundFile_OnList()
        {
        }
        /// <summary>
        /// Example: setting "A.WAV&lt;1&gt;" stores and shows "A.WAV"; a value without '&lt;' is
        /// kept as given.
        /// </summary>
        public string FilePath
        {
            get
            {
                return _currentStringPath;
            }
            set
            {
                _currentStringPath = value;

                // An empty string is stored, but the combo text is left as it was.
                if (_currentStringPath.Length > 0)
                {
                    int findPos = _currentStringPath.IndexOf('<');

                    if (findPos >= 0)
                    {
                        _currentStringPath = _currentStringPath.Substring(0, findPos);
                    }

                    comboBox_Left.Text = _currentStringPath;
                }
            }
        }

        public override void Init(PPGLIB_Managed.ManagedLibrary library)
        {
            base.Init(library);

            // System sounds are added before library sounds, each from its own folder.
            FindSoundFile(_manageLIB.EZH_GetSysSoundPath(), "Sys/");
            FindSoundFile(_manageLIB.EZH_GetSoundPath(), "Lib/");

        }

        private void FindSoundFile(string path, string addText)
        {
            // Searches only the top level of the folder; EnumerateFiles throws if the path does
            // not exist.
            IEnumerable<string> filePathList = Directory.EnumerateFiles(path, "*.wav");
            string fileName;

            foreach (string filePath in filePathList)
            {
                fileName = addText + Path.GetFileName(filePath);
                // Example: "beep.wav" in the system folder becomes "SYS/BEEP.WAV", since the
                // prefix is upper-cased along with the name.
                comboBox_Left.Items.Add(fileName.ToUpper());
            }
        }

        //*****************************************
        // 이벤트 핸들러
        //
        private EventHandler
            OnValidatingPathHandler;

        public event EventHandler OnValidatingPath
        {
            add
            {
                OnValidatingPathHandler += value;
            }
            remove
            {
                OnValidatingPathHandler -= value;
            }
        }

        public void CallValidatingPath()
        {
            // With no subscribers nothing is built or raised.
            if (OnValidatingPathHandler != null)
            {
                PL_SoundFileValidateEventArgs eventArgs = new PL_SoundFileValidateEventArgs();

                // A selected list item takes priority; otherwise the typed or browsed text is
                // sent.
                string fileName = comboBox_Left.SelectedItem != null ? comboBox_Left.SelectedItem.ToString() : comboBox_Left.Text;

                eventArgs.FilePath = fileName;

                // Blank sounds are never accepted from this control.
                eventArgs.IsAcceptBlankSound = false;
                eventArgs.Owner = this;

                OnValidatingPathHandler(this, eventArgs);
            }
        }

        protected override void OnValidatingCombo(CancelEventArgs e)
        {
            // Handlers see the path before the base validation runs.
            CallValidatingPath();
            base.OnValidatingCombo(e);
        }

        // 파일 다이어로그를 열고 찾아온 파일경로를 설정한다.
        public bool ShowSoundBrowseDialog()
        {
            if (_manageLIB != null)
            {
                string filePath = _manageLIB.ShowPlacebarCustomFileDialog(CPlacebarCustomFileDialog.MODE.SOUND);

                // An empty returned path leaves the combo unchanged and returns false.
                if (filePath.Length > 0)
                {
                    // Clearing the selection makes CallValidatingPath send the browsed text rather
                    // than a list item.
                    comboBox_Left.SelectedItem = null;
                    comboBox_Left.Text = filePath.ToUpper();

                    CallValidatingPath();

                    return true;
                }
            }

            return false;
        }

        //*****************************************
        //
        // 오버라이드
        //
        protected override void OnRightButtonClick()
        {
            ShowSoundBrowseDialog();
        }


    }
}
