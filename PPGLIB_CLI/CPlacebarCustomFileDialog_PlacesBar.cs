/*
 * Puts a folder in the file dialog's places bar by writing it as Place0 under a current-user
 * registry key before creating the OpenFileDialog; Reset removes that value and closes the key, so
 * it must follow Init.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;

namespace PPGLIB_CLI
{
    public partial class CPlacebarCustomFileDialog
    {
        //プレースバーにフォルダを表示してダイアログを作成する
        void Init(String folderPath, String filterString, String title)
        {
            _subKey = Registry.CurrentUser.CreateSubKey(Key_PlaceBar);
            _subKey.SetValue("Place0", folderPath);

            _openFileDialog = new OpenFileDialog();
            _openFileDialog.InitialDirectory = folderPath;
            _openFileDialog.Filter = filterString;
            _openFileDialog.Title = title;
        }

        //プレースバーの設定を戻す
        void Reset()
        {
            if (_subKey != null)
            {
                // false lets the call succeed even if the value is already gone.
                _subKey.DeleteValue("Place0", false);
                _subKey.Close();
                _subKey = null;
            }
            IsReset = true;
        }
    }
}
