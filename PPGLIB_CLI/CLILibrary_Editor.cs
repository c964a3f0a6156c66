/*
 * Implements the editor-facing part of CLILibrary: module handles that stay zero, pass-throughs to
 * EditorApp and EditorDialogs, error message boxes, and an INI reader. Error text flows from a
 * number through GetErrorNumber and EZH_LoadString into ReplaceFormatString, then to the
 * one-string ErrorMessageBox_OK_Owner overload. The INI functions re-read the file on every call
 * through ReadIniFile. They match section and key names regardless of case, and they append
 * results to the caller's list or table without clearing it first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Editor;

namespace PPGLIB_CLI
{
    //エディタ(stubs/Editor)への窓口
    public partial class CLILibrary
    {
        //実行ファイル・ダイアログDLLのハンドル
        //エディタは同じプロセスで動くので読み込むモジュールはなく、ハンドルは0のまま (ReleaseHandlerはFreeLibraryしない)
        protected void LoadHandle_EZAPP_Handler(string path)
        {
            exefileHandle = IntPtr.Zero;
        }

        protected void LoadHandle_DlgShow(string directory)
        {
            dialogDllHandle = IntPtr.Zero;
        }

        protected void LoadHandle_DlgShow_Owner(string directory)
        {
            dialogDllHandle = IntPtr.Zero;
        }

        //ネイティブ文字列を取得する
        protected unsafe string ToManagedString(IntPtr param)
        {
            // Module1 reads a 32-bit text pointer from this address and returns "" when that
            // pointer is zero.
            return Module1.memMarshalToManagedFromString((ATL.NativeString*)param);
        }

        //文字列テーブルから取得する
        public string EZH_LoadString(string section, int number)
        {
            return EditorApp.LoadString(section, number);
        }

        //画面ビットマップを取得する (-1: 現在の画面)
        public System.Drawing.Bitmap EZH_GetScreenBitmap(int screenNumber)
        {
            return EditorApp.GetScreenBitmap(screenNumber);
        }

        //フォントを表示する
        public bool ShowBitmapTextFontDialog(ref string _fontName, ref int _Size, ref int _Bold, ref int _Italic
            , ref int _Underline, ref int _StrikeOut, ref byte _Charset, ref int _Color, IntPtr _owner)
        {
            // _Color is not passed to the font dialog, so it comes back as given; the other values
            // are whatever ShowFontDialog leaves in them.
            return EditorDialogs.ShowFontDialog(ref _fontName, ref _Size, ref _Bold, ref _Italic, ref _Underline, ref _StrikeOut, ref _Charset, _owner);
        }

        //現在のオブジェクト (SetID) の位置とサイズ
        public void EZH_GetObjectRect(ref int left, ref int top, ref int width, ref int height)
        {
            // When no object has the current ID, the four values are left as the caller passed
            // them.
            ScreenObject obj = EditorApp.Current.FindByID(nID);
            if (obj != null)
            {
                left = obj.Rect.Left;
                top = obj.Rect.Top;
                width = obj.Rect.Width;
                height = obj.Rect.Height;
            }
        }

        //バージョン文字列
        public string GetAppVersionString()
        {
            return EditorApp.Version;
        }

        //書式文字列の %1, %2 ... を引数で置き換える (文字列表にない番号の文字列は引数を後ろに付ける)
        static public string ReplaceFormatString(string format, string[] args)
        {
            // Runs from the highest number down, so %1 is not matched inside %10 before %10 is
            // replaced. "%1 of %2" with {"a","b"} gives "a of b". Numbers missing from the format
            // append their argument, last argument first: "Err" becomes "Err b a".
            for (int i = args.Length; i >= 1; i--)
                format = format.Contains("%" + i) ? format.Replace("%" + i, args[i - 1]) : format + " " + args[i - 1];
            return format;
        }

        public void ErrorMessageBox_OK_Owner(IWin32Window _owner, short _errorNumber, double _num1, double _num2)
        {
            // The doubles are formatted with ToString under the current culture.
            ErrorMessageBox_OK_Owner(_owner, ErrorText(_errorNumber, _num1.ToString(), _num2.ToString()));
        }

        public void ErrorMessageBox_OK_Owner(IWin32Window _owner, short _errorNumber, string _str1)
        {
            ErrorMessageBox_OK_Owner(_owner, ErrorText(_errorNumber, _str1));
        }

        public void ErrorMessageBox_OK_Owner(IWin32Window _owner, short _errorNumber, int _num1)
        {
            ErrorMessageBox_OK_Owner(_owner, ErrorText(_errorNumber, _num1.ToString()));
        }

        //空エラーメッセージ表示 (項目名は _key の _errorNumber 番)
        public void ErrorMessageBox_CannotEmpty_Owner(IWin32Window _owner, string _key, short _errorNumber)
        {
            // Loads the shared empty-field message and inserts the field name, string _errorNumber
            // of section _key, as %1.
            ErrorMessageBox_OK_Owner(_owner, ReplaceFormatString(EZH_LoadString("PPG Error", EPTH_ERR_PLCPGM_FIRST_ERROR_EMPTY),
                new string[] { EZH_LoadString(_key, _errorNumber) }));
        }

        private string ErrorText(short _errorNumber, params string[] args)
        {
            // The short is cast to UInt16 before the lookup, so -1 becomes 65535.
            return ReplaceFormatString(EZH_LoadString("PPG Error", GetErrorNumber((UInt16)_errorNumber)), args);
        }

        //INIファイルから取得する (Win32 GetPrivateProfileString と同じ規則)
        // appName が空: セクション名の一覧、keyName が空: セクションのキーの一覧、それ以外: 値 (無ければ defaultString)
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        static public bool Call_GetPrivateProfileString(String _appName, String _keyName, String _defaultString, String _fileName, UInt32 _defaultBufferSize, ref List<string> _strings)
        {
            // A missing file gives no sections, so every lookup below falls through to its empty
            // or default result.
            List<KeyValuePair<string, List<KeyValuePair<string, string>>>> sections = ReadIniFile(_fileName);
            if (_appName.Length == 0)
            {
                foreach (KeyValuePair<string, List<KeyValuePair<string, string>>> section in sections)
                    _strings.Add(section.Key);
                // False when the file has no sections; names are appended in file order.
                return sections.Count > 0;
            }
            // A missing section yields an empty list, so a key lookup ends at the default value.
            List<KeyValuePair<string, string>> keys = FindIniSection(sections, _appName);
            if (_keyName.Length == 0)
            {
                foreach (KeyValuePair<string, string> key in keys)
                    _strings.Add(key.Key);
                return keys.Count > 0;
            }
            foreach (KeyValuePair<string, string> key in keys)
            {
                // If a key appears twice in a section, the first case-insensitive match wins.
                if (string.Compare(key.Key, _keyName, true) == 0)
                {
                    _strings.Add(key.Value);
                    return true;
                }
            }
            // The default is appended even when empty, but then the result is false.
            _strings.Add(_defaultString);
            return _defaultString.Length > 0;
        }

        //INIファイルからセクションのキーと値を取得する
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        static public bool Call_GetPrivateProfileSection(String _appName, String _fileName, int _bufferSize, ref Hashtable _table)
        {
            // Later duplicates overwrite earlier ones in the table, whereas
            // Call_GetPrivateProfileString keeps the first; Hashtable keys compare
            // case-sensitively, so keys differing only in case stay separate.
            List<KeyValuePair<string, string>> keys = FindIniSection(ReadIniFile(_fileName), _appName);
            foreach (KeyValuePair<string, string> key in keys)
                _table[key.Key] = key.Value;
            return keys.Count > 0;
        }

        //INIファイルのセクション (ファイル順、キーと値もファイル順)。ファイルが無ければ空
        static List<KeyValuePair<string, List<KeyValuePair<string, string>>>> ReadIniFile(string _fileName)
        {
            List<KeyValuePair<string, List<KeyValuePair<string, string>>>> sections = new List<KeyValuePair<string, List<KeyValuePair<string, string>>>>();
            if (!File.Exists(_fileName))
                return sections;
            // Stays null until the first header, so key lines before any section are dropped.
            List<KeyValuePair<string, string>> keys = null;
            foreach (string raw in File.ReadAllLines(_fileName))
            {
                // Trimming lets indented headers and comments count; blank lines and lines
                // starting with ';' are skipped.
                string line = raw.Trim();
                if (line.Length == 0 || line[0] == ';')
                    continue;
                // A header needs brackets at both ends after trimming; "[Main] ; note" is not a
                // header and becomes a key line with no '='.
                if (line[0] == '[' && line[line.Length - 1] == ']')
                {
                    keys = new List<KeyValuePair<string, string>>();
                    // Duplicate section names give separate entries, and FindIniSection returns
                    // the first.
                    sections.Add(new KeyValuePair<string, List<KeyValuePair<string, string>>>(line.Substring(1, line.Length - 2).Trim(), keys));
                }
                else if (keys != null)
                {
                    // Splits at the first '=', so "a=b=c" gives key "a" and value "b=c"; a line
                    // without '=' becomes a key with an empty value.
                    int equal = line.IndexOf('=');
                    keys.Add(equal < 0 ? new KeyValuePair<string, string>(line, "")
                        : new KeyValuePair<string, string>(line.Substring(0, equal).Trim(), line.Substring(equal + 1).Trim()));
                }
            }
            return sections;
        }

        static List<KeyValuePair<string, string>> FindIniSection(List<KeyValuePair<string, List<KeyValuePair<string, string>>>> sections, string _appName)
        {
            foreach (KeyValuePair<string, List<KeyValuePair<string, string>>> section in sections)
            {
                if (string.Compare(section.Key, _appName, true) == 0)
                    return section.Value;
            }
            // A fresh empty list for a missing section, so callers can enumerate without a null
            // check.
            return new List<KeyValuePair<string, string>>();
        }
    }
}
