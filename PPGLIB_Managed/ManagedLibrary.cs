using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Editor;
using PPGLIB_CLI;

namespace PPGLIB_Managed
{
    /// <summary>
    /// The parts' door to the editor: the editor's work (project, screens, objects, tags, fonts,
    /// bitmaps, sounds, settings) is handed on to it (stubs/Editor); the parts' own rules (tag
    /// types, conversions, list building) are written here.
    /// </summary>
    public partial class ManagedLibrary : CLILibrary
    {
        private const int WM_SETREDRAW = 0x000B;

        /// <summary>
        /// Which part of the project changed (SetModifiedFlag).
        /// </summary>
        public enum ModifiedFlags
        {
            TmpModified,
            MDT_ALARM,
            MDT_USERMSG,
            TagBrowser,
            TagDB,
        }

        public ManagedLibrary()
        {
        }

        //エディタと結び付ける (hWnd: メッセージを受けるウィンドウ)
        public void Init(IntPtr hWnd, bool reserved)
        {
            mainHWND = hWnd;
            tablePointer = EditorApp.Current.Table.Address;
            MainTitle = EditorApp.Title;
        }

        #region project

        public string EA_mdbPath
        {
            get { return EditorApp.Current.DatabasePath; }
        }

        public string ConnectionString
        {
            get { return "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + EA_mdbPath; }
        }

        static public string EA_IniPath
        {
            get { return EditorApp.LanguageInfPath; }
        }

        public string TempPath
        {
            get { return EditorApp.TempFolder; }
        }

        public string GetTempPath()
        {
            return TempPath;
        }

        static public string GetUserSettingFolderPath()
        {
            return EditorApp.UserSettingFolder;
        }

        public string GetPathFromSetting(string section, string key)
        {
            return EditorApp.ReadSetting(section, key);
        }

        public void EZH_WriteSettingString(string section, string key, string value)
        {
            EditorApp.WriteSetting(section, key, value);
        }

        public void EZH_ShowHtmlHelp(uint topic)
        {
            EditorDialogs.ShowHelp(topic, Win32Window);
        }

        public void SetModifiedFlag(ModifiedFlags flag, bool modified)
        {
            // The third argument is true only for TagBrowser and TagDB.
            EditorApp.SetModified((int)flag, modified, flag == ModifiedFlags.TagBrowser || flag == ModifiedFlags.TagDB);
        }

        //エラー文字列 (PPG Error 番号) に引数を入れる
        public string GetErrorMessage(short number, string arg)
        {
            // A negative number wraps in the ushort cast, e.g. -1 becomes 65535. arg fills the
            // first placeholder.
            return ReplaceFormatString(EZH_LoadString(KEY_ERR, GetErrorNumber((ushort)number)), new string[] { arg });
        }

        public string EZH_Base64Encode(string text)
        {
            // UTF-8 bytes, then Base64, e.g. "ab" gives "YWI=".
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(text));
        }

        #endregion

        #region window

        /// <summary>
        /// Delivers a message to the window procedure of the window of this process that owns the
        /// handle; a handle of no window here is ignored.
        /// </summary>
        static public void SendMessage(IntPtr hWnd, int msg, int wParam, int lParam)
        {
            // FromHandle is null for a handle that is not a control of this process, so nothing is
            // sent.
            Control target = Control.FromHandle(hWnd);
            if (target != null)
            {
                object[] args = { Message.Create(hWnd, msg, new IntPtr(wParam), new IntPtr(lParam)) };
                // WndProc is protected, so it is called by reflection. This runs it at once on
                // this thread, not through the message queue.
                typeof(Control).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, args);
            }
        }

        //描画を止める (WM_SETREDRAW FALSE)
        static public void BeginUpdate(Control control)
        {
            // Drawing stays off until EndUpdate is called, so every BeginUpdate needs a matching
            // EndUpdate.
            SendMessage(control.Handle, WM_SETREDRAW, 0, 0);
        }

        //描画を再開する (WM_SETREDRAW TRUE)
        static public void EndUpdate(Control control)
        {
            SendMessage(control.Handle, WM_SETREDRAW, 1, 0);
            // Nothing was painted while redraw was off, so the control and its children are
            // repainted.
            control.Invalidate(true);
        }

        //ダイアログのフォント (エディタの表示言語)
        static public Font SetLanguageCulture_Direct()
        {
            return new Font(SystemFonts.MessageBoxFont.FontFamily, 9f);
        }

        //入力できる文字を示すツールチップ
        public void SetTextBoxToolTip(ref TextBox textBox)
        {
            // Disposes the previous tooltip, so repeated calls do not stack tooltips.
            ResetTextBoxToolTip(ref textBox);
            ToolTip toolTip = new ToolTip();
            // The TextBox default MaxLength is 32767 (short.MaxValue), which is treated as
            // unlimited and gets an empty tip.
            toolTip.SetToolTip(textBox, textBox.MaxLength > 0 && textBox.MaxLength < short.MaxValue
                ? "Up to " + textBox.MaxLength + " characters" : "");
            // Tag holds the tooltip for ResetTextBoxToolTip, so Tag must not carry anything else
            // on these boxes.
            textBox.Tag = toolTip;
        }

        public void ResetTextBoxToolTip(ref TextBox textBox)
        {
            ToolTip toolTip = textBox.Tag as ToolTip;
            if (toolTip != null)
            {
                toolTip.Dispose();
                textBox.Tag = null;
            }
        }

        //画面番号の入力範囲と初期値 (エディタの現在の画面がユーザー画面ならその番号)
        static public void SetScreenNumericUpDown(ref NumericUpDown numericUpDown_ScreenNumber)
        {
            numericUpDown_ScreenNumber.Minimum = 1;
            numericUpDown_ScreenNumber.Maximum = SCREENINFO.USERSCREEN_COUNT;
            // Outside user screens the current value is left as it is.
            if (1 <= EditorApp.CurrentScreen && EditorApp.CurrentScreen <= SCREENINFO.USERSCREEN_COUNT)
                numericUpDown_ScreenNumber.Value = EditorApp.CurrentScreen;
        }

        #endregion

        #region string

        //右からlength文字 (文字列が短ければ全体)
        static public string StringRight(string text, int length)
        {
            // StringRight("ABCDE", 2) gives "DE". A negative length throws from Substring.
            return text.Length <= length ? text : text.Substring(text.Length - length);
        }

        //ファイル名に使えない文字・名前か (errorNo: エラー番号)
        static public bool IsInvalidFileName(string text, out short errorNo)
        {
            string[] reserved = { "CON", "PRN", "AUX", "NUL", "COM1", "COM2", "COM3", "COM4", "LPT1", "LPT2", "LPT3" };
            errorNo = 0;
            // Reserved names are matched on the name without extension, ignoring case, so
            // "con.txt" is rejected.
            if (text.IndexOfAny("\\/:*?\"<>|".ToCharArray()) >= 0 || text.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0
                || Array.IndexOf(reserved, Path.GetFileNameWithoutExtension(text).ToUpperInvariant()) >= 0)
            {
                // Error 307 is the only code returned; errorNo stays 0 for a valid name.
                errorNo = 307;
                return true;
            }
            return false;
        }

        //区切り文字で分割する。maxCount > 0 なら maxCount 個ちょうど (足りない分は空文字)。個数を返す
        static public int DivineString(string text, ref List<string> list, int maxCount, char separator)
        {
            list.Clear();
            // With a count, the last piece keeps the remaining separators: "a,b,c" with 2 gives
            // "a","b,c"; with 4 gives "a","b","c","". An empty text gives one "".
            list.AddRange(maxCount > 0 ? text.Split(new char[] { separator }, maxCount) : text.Split(separator));
            while (list.Count < maxCount)
                list.Add("");
            return list.Count;
        }

        #endregion
    }
}
