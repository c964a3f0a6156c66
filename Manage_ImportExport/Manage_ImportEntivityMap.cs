/*
 * Imports tag definitions for one device from a comma-separated map file into the tag database.
 * ImportMapExec reads every line into lineList, then runs backgroundWorker_DoWork_Default on the
 * inherited background worker while the progress dialog is shown. The worker opens a TagManage,
 * lets ParseMapExec check each row with ParseDataType and ParseAddressIndex and write it as a tag,
 * and commits only if BackgroundExecResult is still Success. Problems with single rows become
 * numbered messages from the SetError helpers, and the UI thread shows them in a log viewer once
 * the worker has stopped.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using PPGLIB_CLI;
using PPGLIB_Managed;

namespace Manage_ImportExport
{
    /// <summary>
    /// ENTIVITY Map形式インポート処理
    /// </summary>
    class Manage_ImportEntivityMap : ImportBase
    {
        #region filed
        /// <summary>
        /// マップファイル読み込み用リスト
        /// </summary>
        protected List<string> lineList;

        /// <summary>
        /// Assigned only inside backgroundWorker_DoWork_Default's using block, so it is usable only
        /// while the worker is running.
        /// </summary>
        protected TagManage _tagManage;

        /// <summary>
        /// Set at the start of each import; every imported tag is written with this device ID.
        /// </summary>
        protected short DeviceID;
        /// <summary>
        /// Running number placed before each error message; reset to 0 at the start of every
        /// ImportMapExec.
        /// </summary>
        protected int ErrorCount;
        #endregion filed

        public Manage_ImportEntivityMap(ManagedLibrary library)
            : base(library)
        {
            progressForm.Text = "Import Map File";
            // The base handler is attached here and detached in Dispose, so each instance adds it
            // exactly once.
            backgroundWorker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(backgroundWorker_ProgressChanged);
        }
        public override void Dispose()
        {
            // Detaching with a new delegate instance works because delegates compare equal when
            // their target and method match.
            backgroundWorker.ProgressChanged -= new System.ComponentModel.ProgressChangedEventHandler(backgroundWorker_ProgressChanged);
            if (lineList != null)
            {
                lineList.Clear();
                lineList = null;
            }
            base.Dispose();
        }

        /// <summary>
        /// Written by the worker thread and read by the UI thread only after the IsBusy loops below
        /// have seen the worker finish.
        /// </summary>
        private ImportExecResult BackgroundExecResult { get; set; }

        /// <summary>
        /// マップファイルインポート処理
        /// </summary>
        public void ImportMap(short deviceID, string importFile)
        {
            ImportMapExec(deviceID, importFile);
        }

        #region ImportMap
        /// <summary>
        /// ENTIVITY Map形式インポート処理
        /// </summary>
        protected void ImportMapExec(short deviceID, string importFile)
        {
            // 戻り値初期化
            ImportExecResult execResult = ImportExecResult.Success;

            // エラー文字列
            this.ErrorMessage = "";

            // Stored in fields because the background handler takes no parameters and reads them
            // from here.
            this.DeviceID = deviceID;
            this.ErrorCount = 0;
            
            // インポート用のファイルを読む
            lineList = ReadLineString(importFile);

            // 行数チェック
            if (lineList == null || lineList.Count <= 0)
            {
                // A missing, unreadable or empty file skips the worker and gets the "Import Error"
                // message in the switch below.
                execResult = ImportExecResult.Error_InvalidFile;
            }
            else
            {
                var lineMax = lineList.Count;

                // プログレスバー初期化
                progressForm.Current = 0;
                // Progress is reported as a line count, so the bar's maximum is the number of
                // lines.
                progressForm.Maximum = lineMax;

                // 処理実行
                backgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker_DoWork_Default);
                try
                {
                    BackgroundExecResult = ImportExecResult.Success;
                    backgroundWorker.RunWorkerAsync();

                    // ShowProgress blocks until the worker calls CloseOK or CloseError, or the
                    // user closes the dialog.
                    if (progressForm.ShowProgress() == DialogResult.OK)
                    {
                        // CloseOK is called before the worker commits, so the UI keeps pumping
                        // messages until the commit and Close have finished.
                        while (backgroundWorker.IsBusy)
                        {
                            Application.DoEvents();
                        }
                        execResult = ImportExecResult.Success;
                    }
                    else
                    {
                        if (backgroundWorker.IsBusy)
                        {
                            // Only a worker that is still running is asked to cancel; ParseMapExec
                            // checks CancellationPending once per line.
                            backgroundWorker.CancelAsync();
                        }
                        while (backgroundWorker.IsBusy)
                        {
                            Application.DoEvents();
                        }

                        // A non-OK dialog with no error from the worker counts as a user cancel;
                        // otherwise the worker's own error is kept.
                        execResult = BackgroundExecResult == ImportExecResult.Success ? ImportExecResult.Error_Cancel : BackgroundExecResult;
                    }
                }
                finally
                {
                    backgroundWorker.DoWork -= new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker_DoWork_Default);
                }
            }

            // Only Error_InvalidFile adds a message here; Error_Cancel is reported by the
            // dedicated message box below.
            switch (execResult)
            {
                case ImportExecResult.Success:
                    break;
                case ImportExecResult.Error_InvalidFile:
                    this.SetErrorMessage("Import Error. Please check import file.");
                    break;
                default:
                    break;
            }

            // Cancel gets a warning box instead of the log, so any row errors recorded before the
            // cancel are not shown.
            if (execResult == ImportExecResult.Error_Cancel)
            {
                MessageBox.Show(_manageLIB.EZH_LoadString("STRING", 10115), _manageLIB.MainTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else if (ErrorMessage.Length > 0)
            {
                // Reached when any error text was recorded, including on Success when single rows
                // were rejected but the rest were imported.
                var f = new Form_ImportExportErrorViewer()
                {
                    Title = "MAP File Import Log",
                    LogText = this.ErrorMessage
                };
                f.ShowImportExportError();
            }

            if (execResult == ImportExecResult.Success)
            {
                // The tag database is marked modified only on Success, which is also the only case
                // where the worker committed.
                _manageLIB.SetModifiedFlag(ManagedLibrary.ModifiedFlags.TagDB, true);
            }
        }
        #endregion ImportMap

        #region utility_file
        /// <summary>
        /// ファイルを読んでリスト化
        /// </summary>
        protected List<string> ReadLineString(string importFile)
        {
            // 存在チェック
            if (!File.Exists(importFile)) return null;

            // ファイル読み込み
            try
            {
                // Lines are kept in file order; the parser depends on the first line being the
                // header.
                List<string> lines = new List<string>();

                // utf8でファイル開く
                using (var stream = new StreamReader(importFile))
                {
                    // StreamReader without an explicit encoding reads UTF-8 and detects a byte
                    // order mark if present.
                    string line;

                    while ((line = stream.ReadLine()) != null)
                    {
                        lines.Add(line);
                    }
                }

                return lines;
            }
            catch (Exception)
            {
                // Any read failure is reported like a missing file, with null, which ImportMapExec
                // treats as Error_InvalidFile.
                return null;
            }
        }
        #endregion utility_file

        #region utility_conversion
        /// <summary>
        /// Type文字列をDataInfoに変換
        /// </summary>
        protected bool ParseDataType(string typeString, ref TAGINFO tagInfo, ref int type)
        {
            try
            {
                // type is set before the switch, so the caller can report the numeric code even
                // when it is unsupported; text that is not a number throws and leaves type
                // unchanged.
                type = Convert.ToInt32(typeString);

                // Example: "2" gives DataType 0 and MemoryType "F", "22" (0x16) gives DataType 8
                // and MemoryType "S"; any other code returns false.
                switch (type)
                {
                    case 0x01:
                        tagInfo.DataType = 0;
                        tagInfo.MemoryType = "I";
                        break;
                    case 0x02:
                        tagInfo.DataType = 0;
                        tagInfo.MemoryType = "F";
                        break;
                    case 0x04:
                        tagInfo.DataType = 0;
                        tagInfo.MemoryType = "O";
                        break;
                    case 0x05:
                        tagInfo.DataType = 1;
                        tagInfo.MemoryType = "C";
                        break;
                    case 0x07:
                        tagInfo.DataType = 2;
                        tagInfo.MemoryType = "N";
                        break;
                    case 0x13:
                        tagInfo.DataType = 7;
                        tagInfo.MemoryType = "FP";
                        break;
                    case 0x16:
                        tagInfo.DataType = 8;
                        tagInfo.MemoryType = "S";
                        break;
                    default:
                        return false;
                }
            }
            catch
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 登録番号文字列をInt値に変換
        /// </summary>
        protected bool ParseAddressIndex(string indexString, ref TAGINFO tagInfo)
        {
            // Must run after ParseDataType, because the upper bound is chosen from the MemoryType
            // it set.
            int dev;

            try
            {
                // Non-numeric text throws and returns false from the catch.
                dev = Convert.ToInt32(indexString);
                int min = 0;
                int max;
                if (tagInfo.MemoryType == "I")
                {
                    max = 6143;
                }
                else if (tagInfo.MemoryType == "F")
                {
                    max = 9999;
                }
                else if (tagInfo.MemoryType == "O")
                {
                    max = 4095;
                }
                else if (tagInfo.MemoryType == "C")
                {
                    max = 9999;
                }
                else if (tagInfo.MemoryType == "N")
                {
                    max = 9999;
                }
                else if (tagInfo.MemoryType == "FP")
                {
                    max = 9999;
                }
                else if (tagInfo.MemoryType == "S")
                {
                    max = 192;
                }
                else
                {
                    // An unknown memory type allows only index 0.
                    max = 0;
                }

                // Example: MemoryType "I" with "6143" passes, "6144" or "-1" fails; failing values
                // fall through to return false.
                if (min <= dev && dev <= max)
                {
					return true;
                }
            }
            catch
            {
                return false;
            }

            return false;
        }
        #endregion utility_conversion

        #region backgroundWorker

        void backgroundWorker_DoWork_Default(object sender, System.ComponentModel.DoWorkEventArgs de)
        {
            try
            {
                // Waits for the progress dialog to appear, so the later CloseOK or CloseError
                // calls come after it is shown.
                while (progressForm.IsShown == false)
                {
                    System.Threading.Thread.Sleep(50);
                }

                using (_tagManage = new TagManage(_manageLIB, false, TagManage.GetDataInfo(TagGroup.STANDERDTAG, TagIOType.INT), 0))
                {
                    // Reload runs before parsing, so FindTagName and GetNewTagID see the current
                    // database contents.
                    _tagManage.Reload();

                    ParseMapExec(sender, de);

                    // コミット
                    if (BackgroundExecResult == ImportExecResult.Success)
                    {
                        _tagManage.Commit();
                    }
                    _tagManage.Close();
                }
            }
            catch (Exception)
            {
                // Any exception from loading, parsing or committing ends the import as
                // Error_InvalidFile and closes the dialog with an error result.
                BackgroundExecResult = ImportExecResult.Error_InvalidFile;
                progressForm.CloseError();
            }
        }

        /// <summary>
        /// 行ごとに処理
        /// </summary>
        void ParseMapExec(object sender, System.ComponentModel.DoWorkEventArgs de)
        {
            // Starts at -1 so the header line is not reported; the second line reports 1, and the
            // last of N lines reports N-1.
            int count = -1;
            bool start = false;

            TagDB_DeviceInfo deviceInfo = new TagDB_DeviceInfo();
            // The device's Protocol is copied into every tag built below.
            _tagManage.FindDeviceInfo(DeviceID, ref deviceInfo);

            foreach (var line in lineList)
            {
                Application.DoEvents();

                // プログレスバー更新
                count++;
                if (0 < count)
                {
                    backgroundWorker.ReportProgress(count);
                }

                if (backgroundWorker.CancellationPending)
                {
                    de.Cancel = true;
                    // The exception is caught in backgroundWorker_DoWork_Default, which also skips
                    // the commit.
                    throw new Exception("Cancel");
                }

                // Only the first line is checked for the header: it either switches start on or
                // ends the parse with Error_InvalidFile.
                if (!start)
                {
                    if (String.Compare(line.Substring(0, 8), "RTID MAP") == 0)
                    {
                        start = true;
                        continue;
                    }

                    // リストの始まり前なら、フォーマットエラー
                    BackgroundExecResult = ImportExecResult.Error_InvalidFile;
                    progressForm.CloseError();
                    return;
                }

                var lineDataArray = line.Split(',');
                // Rows with fewer than four fields are skipped silently; field 1 is not used.
                if (lineDataArray.Count() >= 4)
                {
                    // ４項目以上の場合
                    var tagName = lineDataArray[0].ToUpper();
                    var typeString = lineDataArray[2];
                    var indexString = lineDataArray[3];

                    var tagInfo = new TAGINFO();
                    tagInfo.Protocol = deviceInfo.Protocol;

                    tagInfo.TagID = _tagManage.GetNewTagID();
                    // break stops all further rows but still reaches CloseOK, so tags written so
                    // far are committed.
                    if (tagInfo.TagID < 0 || TagManage.MAX_TAG < tagInfo.TagID)
                    {
                        this.SetErrorMessage("Error : Too many Tag Name.");
                        break;
                    }
                    tagInfo.TagName = tagName;

                    // データタイプをチェック
                    int type = 0;
                    if (!ParseDataType(typeString, ref tagInfo, ref type))
                    {
                        // 文字列をタイプに変換できなかった場合
                        this.SetParseErrorMessage_DataType(line + "\r\n", type);
                        // A rejected row is logged and skipped; later rows are still imported.
                        continue;
                    }

                    // メモリタイプと登録番号をチェック
                    if (!ParseAddressIndex(indexString, ref tagInfo))
                    {
                        this.SetParseErrorMessage_AddressError(tagInfo.TagName, tagInfo.MemoryType, indexString);
                        continue;
                    }

                    // DataType 8, set only for type 0x16 ("S"), gets DataCount 40; every other
                    // accepted type gets 1.
                    if (tagInfo.DataType == 8)
                    {
                        tagInfo.DataCount = 40;
                    }
                    else
                    {
                        tagInfo.DataCount = 1;
                    }

                    // Address keeps the index text exactly as written in the file, not the parsed
                    // number.
                    tagInfo.Address = indexString;
                    tagInfo.DeviceID = this.DeviceID;
                    tagInfo.Bit = 0xFF;
                    tagInfo.Flag = 0xFF;
                    tagInfo.Retentive = 0;

                    // A name already in the database is not written, and gets the same message as
                    // a failed WriteTag.
                    if (_tagManage.FindTagName(tagInfo.TagName, 0))
                    {
                        this.SetParseError_WriteError(tagInfo.TagName);
                    }
                    else if (!_tagManage.WriteTag(tagInfo, true, true))
                    {
                        this.SetParseError_WriteError(tagInfo.TagName);
                    }
                }
            }

            // Reached after the loop ends or breaks; commit happens after this in the caller.
            progressForm.CloseOK();
        }

        #endregion backgroundWorker

        #region SetError

        protected string GetErrorMessage_UnableToRead()
        {
            ErrorCount++;
            // Example: the third error gives "3 )   -- Unable to Read".
            return ErrorCount.ToString() + " )   -- Unable to Read";
        }

        protected string GetFormatString(string format, string[] values)
        {
            // Each "%s" piece is followed by the matching value; values beyond the placeholders
            // are appended at the end, and missing values leave the placeholder empty.
            var split = format.Split(new string[] { "%s" }, StringSplitOptions.None);

            var sb = new StringBuilder();
            for (var i = 0; i < split.Count(); i++)
            {
                sb.Append(split[i]);

                // Example: "T%s at %s%s" with {"M1","F","100"} splits into {"T"," at ","",""} and
                // yields "TM1 at F100".
                if (i < values.Count()) sb.Append(values[i]);
            }

            return sb.ToString();
        }

        protected void SetParseErrorMessage_AddressError(string tagName, string memoryType, string indexString)
        {
            ErrorCount++;

            // タグ「%s」のアドレス「%s%s」は使用できません。&&&
            var es1 = GetFormatString(_manageLIB.EZH_LoadString("STRING", 10527), new string[] { tagName, memoryType, indexString });
            var es2 = _manageLIB.EZH_LoadString("STRING", 10530);   // 使用可能なアドレスは、次の範囲内です。&&&

            var eString = ErrorCount.ToString() + " ) " + es1;
            eString += "\r\n";
            eString += es2;
            eString += "\r\n";

            SetErrorMessage(eString);
        }

        protected void SetParseError_WriteError(string tagName)
        {
            ErrorCount++;

            var eString = ErrorCount.ToString() + " ) Tag with TagName " + tagName + "  -- Unable to add to TagData Base.";
            eString += "\r\n";
            eString += "Reason: Tag is already there in existing TagData Base.";
            eString += "\r\n";
            SetErrorMessage(eString);
        }

        /// <summary>
        /// typeString receives the whole input line with a line break, not just the type field.
        /// </summary>
        protected void SetParseErrorMessage_DataType(string typeString, int type)
        {
            string eString = GetErrorMessage_UnableToRead();
            eString += "\r\n";

            // A type that failed to parse stays at the caller's 0, so it takes this branch with an
            // empty type name.
            if (type != -1)
            {
                // 対応していないデータタイプ
                string typestr = "";
                switch (type)
                {
                    case 0x03:
                        typestr = "TIMER";
                        break;
                    case 0x06:
                        typestr = "REGISTER";
                        break;
                    case 0x08:
                        typestr = "ASCII";
                        break;
                    case 0x0A:
                        typestr = "COMM";
                        break;
                    case 0x0C:
                        typestr = "AXIS";
                        break;
                    case 0x14:
                        typestr = "SYSTEM";
                        break;
                    case 0x15:
                        typestr = "ARRAY";
                        break;
                    case 0x19:
                        typestr = "BYTE";
                        break;
                    default:
                        typestr = "";
                        break;
                }

                eString = eString + "Reason: Tag with TagName and Address " + typeString + " Data Type " + typestr + " Not Supported.";
                eString += "\r\n";
            }
            else
            {
                eString = eString + "Reason: Tag with TagName and Address " + typeString + " does not contain supported Type Id's.";
                eString += "\r\n";
            }
            eString += "In correct Data Type";
            eString += "\r\n";
            SetErrorMessage(eString);
        }
        #endregion SetError

        /// <summary>
        /// Success is the only value that lets the worker commit and marks the tag database
        /// modified.
        /// </summary>
        private enum ImportExecResult : int
        {
            Success = 0,
            Error_Cancel = 1,
            Error_InvalidFile = 2,
        }
    }
}
