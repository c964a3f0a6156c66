/*
 * Base class for importing CSV or Excel .xls files through the Jet OLE DB provider: a derived
 * importer sets FilePath, builds a connection string with GetReadConnectionString, opens
 * dbConnection and dbTransaction, and reads rows with OleDbDataReader. Each Parse helper reads one
 * column, validates it and turns any failure into an ImportParseException carrying the caller's
 * error text. The BackgroundWorker reports percentages to the progress form through
 * backgroundWorker_ProgressChanged, and Dispose rolls back an uncommitted transaction before
 * closing the connection. The static path helpers clean up quoted folder strings and choose a
 * starting folder for file dialogs.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Linq;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using PPGLIB_Managed;
using System.Globalization;

namespace Manage_ImportExport
{
    /// <summary>
    /// インポートの基底クラス
    /// </summary>
    class ImportBase : IDisposable
    {
        /// <summary>
        /// Chosen from the file extension by ParseFileType; it decides the provider's Extended
        /// Properties and what Data Source points at.
        /// </summary>
        public enum ImportFileType
        {
            CSV,
            XLS,
        }

        /// <summary>
        /// Used by ParseTag to resolve tag names and by ParseEmbeddedString to encode text, so it
        /// must be set before those helpers run.
        /// </summary>
        protected ManagedLibrary _manageLIB;

        protected OleDbConnection dbConnection;
        protected OleDbTransaction dbTransaction;

        protected string FilePath { get; set; }
        protected ImportFileType FileType { get; set; }
        protected string ErrorMessage { get; set; }
        protected const string Empty = "";

        protected virtual void SetErrorMessage(string message)
        {
            // ErrorMessage starts as null, and string concatenation treats null as empty, so the
            // first call yields just the message plus CRLF; later calls append one line each.
            ErrorMessage = ErrorMessage + message + "\r\n";
        }

        protected BackgroundWorker backgroundWorker = new BackgroundWorker();
        protected Form_ImportProgress progressForm = new Form_ImportProgress();
        /// <summary>
        /// A fixed English culture with user overrides off, so ParseDateTime reads times the same
        /// way whatever the machine's regional settings are.
        /// </summary>
        protected CultureInfo cultureInfo = new CultureInfo("en", false);

        public ImportBase(ManagedLibrary library)
        {
            _manageLIB = library;

            // Both flags must be on, or CancelAsync and ReportProgress calls on this worker throw
            // InvalidOperationException.
            backgroundWorker.WorkerSupportsCancellation = true;
            backgroundWorker.WorkerReportsProgress = true;
        }

        ~ImportBase()
        {
            Dispose();
        }

        /// <summary>
        /// トランザクションと接続を破棄する。
        /// </summary>
        public virtual void Dispose()
        {
            // Commitを終えていない場合は破棄する
            if (dbTransaction != null && dbTransaction.Connection != null)
            {
                // A transaction whose Connection is still set has been neither committed nor
                // rolled back, so its pending changes are undone here before the connection is
                // closed.
                dbTransaction.Rollback();
            }

            // 開いていれば閉じる
            if (dbConnection != null && dbConnection.State != System.Data.ConnectionState.Closed)
            {
                dbConnection.Close();
            }

            // 破棄する
            if (dbTransaction != null)
            {
                // Both fields are nulled after disposal, so a second call (for example from the
                // finalizer after an explicit Dispose) skips every step.
                dbTransaction.Dispose();
                dbTransaction = null;
            }
            if (dbConnection != null)
            {
                dbConnection.Dispose();
                dbConnection = null;
            }
        }

        protected static ImportFileType ParseFileType(string filePath)
        {
            try
            {
                // Only a case-insensitive ".xls" selects XLS; ".XLS" also matches, while ".xlsx",
                // ".csv", no extension, or a path that makes GetExtension throw all fall back to
                // CSV.
                var extention = Path.GetExtension(filePath);
                if (string.Compare(extention, ".xls", true) == 0)
                {
                    return ImportFileType.XLS;
                }
            }
            catch
            {
                return ImportFileType.CSV;
            }

            return ImportBase.ImportFileType.CSV;
        }

        protected string GetReadConnectionString(bool containHeader)
        {
            return GetReadConnectionString(FilePath, containHeader, ParseFileType(FilePath));
        }

        protected static string GetReadConnectionString(string filePath, bool containHeader, ImportFileType importFileType)
        {
            // Every case starts from this Jet provider prefix; only the Data Source and Extended
            // Properties parts differ.
            string result = @"Provider=Microsoft.Jet.OLEDB.4.0;Data Source=";
            switch (importFileType)
            {
                case ImportFileType.XLS:
                    if (containHeader)
                    {
                        // With no HDR setting the provider treats the first row as column names;
                        // the HDR=No branch wraps Extended Properties in quotes because that value
                        // contains a semicolon itself.
                        result = result + filePath + @";Extended Properties=Excel 8.0;Persist Security Info=False";
                    }
                    else
                    {
                        //FalseではHDR=Noは必要
                        result = result + filePath + @";Extended Properties=""Excel 8.0;HDR=No;"";Persist Security Info=False";
                    }
                    break;
                case ImportFileType.CSV:
                    // The Jet text driver treats a folder as the database and each file in it as a
                    // table, so Data Source is the containing folder rather than the file, e.g.
                    // C:\in\data.csv gives C:\in.
                    var filePathOnly = Path.GetDirectoryName(filePath);
                    if (containHeader)
                    {
                        result = result + filePathOnly + ";Extended Properties=Text;Persist Security Info=False";
                    }
                    else
                    {
                        result = result + filePathOnly + @";Extended Properties=""Text;HDR=No;"";Persist Security Info=False";
                    }
                    break;
            }
            return result;
        }

        #region backgroundworker

        /// <summary>
        /// 進捗表示を変更するためのイベント
        /// </summary>
        /// <param name="sender">sender.</param>
        /// <param name="e">The <see cref="System.ComponentModel.ProgressChangedEventArgs" /> instance containing the event data.</param>
        protected void backgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Runs on the thread that started the worker, so the form can be updated directly with
            // the reported percentage.
            progressForm.Current = e.ProgressPercentage;
        }
        #endregion

        #region db functions

        protected void RemoveTable(string tableName)
        {
            try
            {
                using (var dbCommand = dbConnection.CreateCommand())
                {
                    dbCommand.Transaction = dbTransaction;
                    // The name is bracketed so names with spaces or dots still work; any failure,
                    // including a table that does not exist, is swallowed so the import can carry
                    // on.
                    dbCommand.CommandText = @"DROP TABLE [" + tableName + "];";
                    dbCommand.ExecuteNonQuery();
                }
            }
            catch (Exception)
            {
            }
        }

        #endregion

        #region parse
        protected static int ParseInt(OleDbDataReader dbReader, int index, string error, Int32 minimum = Int32.MinValue, Int32 maximum = Int32.MaxValue)
        {
            Int32 value = 0;
            try
            {
                // Convert.ToInt32 rejects DBNull and non-numeric text, and rounds fractional
                // doubles to even, e.g. 2.5 becomes 2.
                value = Convert.ToInt32(dbReader[index]);
                // This throw lands in the catch below, so out-of-range and unconvertible values
                // end in the same exception; e.g. 120 with maximum 100 fails.
                if (value < minimum || value > maximum)
                {
                    throw new ImportParseException(error, ImportParseException.CheckType.Integer, "");
                }
            }
            catch
            {
                throw new ImportParseException(error, ImportParseException.CheckType.Integer, "");
            }
            return value;
        }

        protected static short ParseShort(OleDbDataReader dbReader, int index, string error, Int16 minimum = Int16.MinValue, Int16 maximum = Int16.MaxValue)
        {
            short value = 0;
            try
            {
                // Same pattern as ParseInt but with Int16 conversion, so a value such as 40000
                // fails in the conversion itself before the range check.
                value = Convert.ToInt16(dbReader[index]);
                if (value < minimum || value > maximum)
                {
                    throw new ImportParseException(error, ImportParseException.CheckType.Integer, "");
                }
            }
            catch
            {
                throw new ImportParseException(error, ImportParseException.CheckType.Integer, "");
            }
            return value;
        }

        protected static double ParseDouble(OleDbDataReader dbReader, int index, string error, double minimum = Double.MinValue, double maximum = Double.MaxValue)
        {
            double value = 0;
            try
            {
                // Values outside minimum..maximum are thrown here and rewrapped by the catch as an
                // ImportParseException with the caller's text.
                value = Convert.ToDouble(dbReader[index]);
                if (value < minimum || value > maximum)
                {
                    throw new Exception();
                }
            }
            catch
            {
                throw new ImportParseException(error, ImportParseException.CheckType.Integer, "");
            }
            return value;
        }

        protected static bool ParseBool(OleDbDataReader dbReader, int index, string error)
        {
            bool value = false;
            try
            {
                // Accepts true or false in any letter case, or a nonzero/zero number; text such as
                // "1" or "yes" fails and is reported as a Bit error.
                value = Convert.ToBoolean(dbReader[index]);
            }
            catch
            {
                throw new ImportParseException(error, ImportParseException.CheckType.Bit, "");
            }
            return value;
        }


        protected string ParseFileName(OleDbDataReader dbReader, int index, string error, string extention)
        {
            string fileName = "";
            try
            {
                fileName = dbReader[index].ToString();
                // Strips one pair of surrounding quotes, e.g. "\"pic\"" becomes pic.
                if (fileName.Length >= 2 && fileName.First() == '"' && fileName.Last() == '"')
                {
                    fileName = fileName.Substring(1, fileName.Length - 2);
                }
                if (fileName.Length > 0)
                {
                    string fileonly = fileName;
                    var replaceIndex = fileonly.IndexOf('<');
                    // Only the part before a '<' is checked for an extension, and only when '<' is
                    // not the first character; the returned name keeps that suffix.
                    if (replaceIndex > 0)
                    {
                        fileonly = fileonly.Substring(0, replaceIndex);
                    }
                    fileonly = Path.GetFileName(fileonly);           // パス付きで取得したので、ファイル名だけにする
                    // The extension is judged on the bare file name so a dot in a folder name does
                    // not count; e.g. C:\a.b\pic with "bmp" becomes C:\a.b\pic.bmp, while an empty
                    // value stays empty.
                    if (fileonly.IndexOf('.') < 0)
                    {
                        fileName = fileName + "." + extention;
                    }
                }
            }
            catch
            {
                throw new ImportParseException(error, ImportParseException.CheckType.FileName, "");
            }
            return fileName;
        }

        protected string ParseEmbeddedString(OleDbDataReader dbReader, int index, string error, int maxLength = Int32.MaxValue)
        {
            // Uses the library-wide embedded limit when the caller gives none.
            return ParseEmbeddedString(dbReader, index, error, maxLength, EmbeddedStruct.MAX_EMBEDDED);
        }

        protected string ParseEmbeddedString(OleDbDataReader dbReader, int index, string error, int maxLength, int maxEmbedded)
        {
            string convertedText = "";
            try
            {
                convertedText = dbReader[index].ToString();
                // The length limit is checked on the raw text, before encoding.
                if (convertedText.Length > maxLength)
                {
                    throw new Exception(error);
                }
                if (convertedText.Length > 0)
                {
                    convertedText = EmbeddedStruct.EncodeEmbeddedText_ForImport(convertedText, _manageLIB, error, maxEmbedded); // 埋め込み型文字列にエンコードする
                }
            }
            catch (Exception error_e)
            {
                // The message is passed through, so the exception text is either the caller's
                // error or whatever text the encoder threw with.
                throw new ImportParseException(error_e.Message, ImportParseException.CheckType.EmbeddedString, "");
            }

            return convertedText;
        }

        protected static string ParseString(OleDbDataReader dbReader, int index, string error, int maxLength = Int32.MaxValue)
        {
            string convertedText = "";
            try
            {
                // A DBNull cell becomes an empty string here and passes the length check.
                convertedText = dbReader[index].ToString();
                if (convertedText.Length > maxLength)
                {
                    throw new Exception();
                }
            }
            catch
            {
                throw new ImportParseException(error, ImportParseException.CheckType.String, "");
            }
            return convertedText;
        }

        protected short ParseTag(OleDbDataReader dbReader, int index, string error, bool isNullable = false, bool isNeedWritable = false)
        {
            short tagNo = 0;
            try
            {
                string tagName = dbReader[index].ToString();
                // When empty cells are allowed they map to tag number 0 instead of a lookup.
                if (isNullable && tagName.Length <= 0)
                {
                    return 0;
                }
                // A negative result means the name was not found.
                tagNo = _manageLIB.GetTagIDFromName(tagName);
                if (tagNo < 0)
                {
                    throw new Exception();
                }

                if (isNeedWritable)
                {
                    // When a writable tag is required, the tag must have the LINEMAIN_SETTAG I/O
                    // type or the cell is rejected.
                    TAGINFO tagInfo = _manageLIB.GetTagInfoFromID(tagNo, false);
                    bool isSetTAG = _manageLIB.CompareTagIOType(tagInfo, TagIOType.LINEMAIN_SETTAG);
                    if (!isSetTAG)
                    {
                        throw new Exception();
                    }
                }

            }
            catch
            {
                throw new ImportParseException(error, ImportParseException.CheckType.Tag, "");
            }
            return tagNo;
        }

        protected DateTime ParseDateTime(OleDbDataReader dbReader, int index, string error)
        {
            DateTime dateTime = new DateTime();
            try
            {
                // Only an hour:minute time is accepted, e.g. "9:05" or "17:30" after trimming;
                // text with seconds or a date fails.
                dateTime = DateTime.ParseExact((dbReader[index].ToString()).Trim(), "H:mm", cultureInfo);
            }
            catch
            {
                throw new ImportParseException(error, ImportParseException.CheckType.Integer, "");
            }
            return dateTime;
        }
        #endregion
        #region static functions

        public static string ParseDoubleQuote(string target)
        {
            // An empty string is returned unchanged rather than indexed.
            if (target.Length <= 0)
            {
                return target;
            }
            int beginIndex = 0;
            // endIndex ends up as the Substring length, not an end position: for "\"ab\"" both
            // quotes take one off, 4 becomes 2, and Substring(1, 2) returns ab.
            int endIndex = target.Length;
            if (target[0] == '"')
            {
                beginIndex = 1;
                endIndex--;
            }
            if (target[target.Length - 1] == '"')
            {
                endIndex--;
            }
            if (endIndex <= beginIndex)
            {
                return "";
            }
            // A lone quote, or a pair of quotes with nothing between, leaves a length of zero or
            // less and returns "" above instead.
            return target.Substring(beginIndex, endIndex);
        }

        public static string ParsePathString(string target)
        {
            target = ImportBase.ParseDoubleQuote(target);
            if (target.Length > 0)
            {
                target = target.Replace('/', '\\');    // 環境により/がエクスポートされているらしく、変換処理を追加
                // The first character is left alone so a leading UNC prefix survives, e.g.
                // //srv//a becomes \\srv\a before the trailing separator is added.
                target = target.Substring(0, 1) + target.Substring(1).Replace(@"\\", @"\");  // /は\\になるので、2つには不要のため1つにする
                // Guarantees the result ends with one backslash, so callers can append a file name
                // directly.
                if (ManagedLibrary.StringRight(target, 1) != @"\")
                {
                    target = target + @"\";              // 末尾が\で終わってなかったら足す
                }
            }
            return target;
        }


        public static string GetOpenFileDialogPath(string value)
        {
            if (System.IO.Directory.Exists(value))
            {
                return value;
            }
            else
            {
                // When the value is not an existing folder it is treated as a file path and its
                // folder is returned.
                return System.IO.Path.GetDirectoryName(value);
            }
        }
        #endregion
    }
}
