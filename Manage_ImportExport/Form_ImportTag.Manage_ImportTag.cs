/*
 * Imports a tag file into the tag database. Import picks a converter for the chosen file type, or
 * none for .xls and the default CSV layout. A converted file is written to a temp CSV first.
 * ImportTag copies the rows into a temp table of the project database with SELECT INTO. It then
 * runs a BackgroundWorker that reads that table, checks each row against the device list and the
 * protocol's memory ranges, and writes the tag into a TagManage session. The session is committed
 * only when every step succeeds. Shared fields (_args, connection, transaction, _tagManage,
 * BackgroundExecResult) carry state between the UI thread and the worker, so Import must be the
 * entry point of each run.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using PPGLIB_CLI;
using PPGLIB_Managed;

namespace Manage_ImportExport
{
    public partial class Form_ImportTag
    {
        /// <summary>
        /// Options of one tag import run, set from the dialog's controls.
        /// </summary>
        internal class ImportTagArgs
        {
            /// <summary>
            /// The CSV Format items in the order of the combo, whose index is cast to this.
            /// </summary>
            public enum CSVFormat
            {
                /// <summary>
                /// Index 0 is the default format: GetConverter returns no converter for it, so the
                /// file must already have the columns of Column.
                /// </summary>
                CSV_Cmore = 0,
                CSV_DirectSOFT = 1,
                CSV_Click = 2,
                CSV_FPSeries = 3,
                CSV_Domore = 4,
                CSV_ABSLC = 5,
            }

            /// <summary>
            /// Only L5K, Micro800XML and the non-default CSV formats get a converter; XLS and
            /// CSV_Cmore files are read directly into the temp table.
            /// </summary>
            public enum ImportFileType
            {
                XLS,
                L5K,
                Micro800XML,
                CSV,
            }

            public CSVFormat SelectedFormat { get; set; }
            /// <summary>
            /// Null: each tag goes to the device named in its DeviceName column.
            /// </summary>
            public TagDB_DeviceInfo SelectedDeviceInfo { get; set; }
            /// <summary>
            /// Passed to every converter, and ParseTag also appends it to each tag name read from
            /// the temp table, after the empty-name check.
            /// </summary>
            public string AppendText { get; set; }
            /// <summary>
            /// Used only by GetConverter, which hands it to each converter's constructor.
            /// </summary>
            public int ArrayElementLimit { get; set; }
            public ImportFileType FileType { get; set; }
            /// <summary>
            /// Given only to L5KImport.
            /// </summary>
            public short L5K_AliasOption { get; set; }
        }

        /// <summary>
        /// Imports a tag file into the tag database. The default format (.csv or .xls with the
        /// columns the tag export writes) is read as it is; the other formats are first converted
        /// into it by their ImportTag_Base. The rows are copied into a temp table of the project
        /// database, then a background worker checks each row and writes it into one tag session,
        /// which is committed when all rows are done. Rejected rows go to the log viewer.
        /// </summary>
        internal class Manage_ImportTag : ImportBase
        {
            /// <summary>
            /// Import turns Error_OleDB and Error_InvalidFile into error 514 and Error_EmptyFile
            /// into error 505. Error_Cancel shows a warning box instead of the log.
            /// </summary>
            private enum ImportExecResult
            {
                Success = 0,
                Error_Cancel,
                Error_OleDB,
                Error_InvalidFile,
                Error_EmptyFile,
            }

            /// <summary>
            /// The columns of the default format, as the tag export writes them.
            /// </summary>
            private enum Column
            {
                /// <summary>
                /// Read by position, not by header name: ParseTag rejects a row with fewer than
                /// Count (9) fields, but more fields are allowed and ignored.
                /// </summary>
                ProtocolID = 0,
                DeviceName,
                TagName,
                DataType,
                DataCount,
                Retentive,
                Address,
                ArrayStart,
                ArrayEnd,
                Count,
            }

            //文字列タグの最大文字数
            private const int MAX_CHARACTERS = 128;

            /// <summary>
            /// Replaced on each Import call and read by GetConverter, ParseTag and ParseDevice.
            /// </summary>
            private ImportTagArgs _args;
            private bool _overWrite;
            /// <summary>
            /// 1 when the file has a header row, else 0; added to the reader's row number so the
            /// log shows the file row. For example, the third data row of a file with a header is
            /// logged as Row 4.
            /// </summary>
            private int _headerRows;
            /// <summary>
            /// Reset by Import; numbers the entries written by SetParseErrorMessage.
            /// </summary>
            private int ErrorCount;
            /// <summary>
            /// Created and disposed by each ImportTag call; ParseTag runs only while it is open.
            /// </summary>
            private TagManage _tagManage;
            /// <summary>
            /// Loaded once per run by ImportTagRows, before the worker starts, and only read by
            /// ParseDevice afterwards.
            /// </summary>
            private List<TagDB_DeviceInfo> _deviceList;
            /// <summary>
            /// Protocol info keyed by protocol ID, filled lazily by ParseAddress and never cleared,
            /// so it is kept across Import calls on the same instance.
            /// </summary>
            private Dictionary<int, PLCProtocol_CLI> _protocols = new Dictionary<int, PLCProtocol_CLI>();

            public static bool SUPPORT_L5X
            {
                get { return true; }
            }

            /// <summary>
            /// The progress handler added here is removed in Dispose; DoWork is added and removed
            /// per run in ImportTagRows instead.
            /// </summary>
            public Manage_ImportTag(ManagedLibrary library)
                : base(library)
            {
                progressForm.Text = "Import Tag";
                backgroundWorker.ProgressChanged += new ProgressChangedEventHandler(backgroundWorker_ProgressChanged);
            }

            public override void Dispose()
            {
                // A new delegate for the same method and instance compares equal to the one added
                // in the constructor, so this removes it.
                backgroundWorker.ProgressChanged -= new ProgressChangedEventHandler(backgroundWorker_ProgressChanged);
                base.Dispose();
            }

            /// <summary>
            /// The same name is used by ReadTag2MDB to create the table, by the worker to read it
            /// and by ImportTag to drop it.
            /// </summary>
            private string TempTableName_Read
            {
                get { return "ImportTag_Temp_Read"; }
            }

            /// <summary>
            /// Set to Success before the worker starts. The worker changes it only to Error_OleDB;
            /// ImportTagRows reads it after a non-OK close.
            /// </summary>
            private ImportExecResult BackgroundExecResult { get; set; }

            /// <summary>
            /// The CSV format of the file (the CSV Format index), from its first line: a Do-more
            /// export, the header row of CLICK or of Productivity Series, an A-B address or a
            /// DirectSOFT element in the first cells. Anything else, or a file that cannot be read,
            /// is the default format.
            /// </summary>
            public static int GetCSVFileType(string filePath)
            {
                string line;
                try
                {
                    // File.ReadLines is lazy, so only the lines up to the first non-blank one are
                    // read. A missing or locked file throws here and falls back to the default
                    // format.
                    line = File.ReadLines(filePath).FirstOrDefault(l => l.Trim().Length > 0);
                }
                catch (Exception)
                {
                    return (int)ImportTagArgs.CSVFormat.CSV_Cmore;
                }
                if (line == null)
                {
                    return (int)ImportTagArgs.CSVFormat.CSV_Cmore;
                }
                if (line.Trim().StartsWith("#DM_EXPORT_VERSION"))
                {
                    return (int)ImportTagArgs.CSVFormat.CSV_Domore;
                }
                // The checks below run in order and the first match wins. For example, a line
                // starting "Address,Data Type,Nickname" is CLICK even though it also contains
                // "Data Type".
                List<string> cells = ImportTag_Base.SplitCsvLine(line);
                // All three header names must be the first three cells, in this order; case is
                // ignored.
                if (cells.Count >= 3 && string.Compare(cells[0], "Address", true) == 0 && string.Compare(cells[1], "Data Type", true) == 0 && string.Compare(cells[2], "Nickname", true) == 0)
                {
                    return (int)ImportTagArgs.CSVFormat.CSV_Click;
                }
                // Unlike CLICK, these two names may be in any cell of the line.
                if (cells.Any(c => string.Compare(c, "Tag Name", true) == 0) && cells.Any(c => string.Compare(c, "Data Type", true) == 0))
                {
                    return (int)ImportTagArgs.CSVFormat.CSV_FPSeries;
                }
                // An A-B address in either of the first two cells is enough.
                if (cells.Take(2).Any(ABSLCImport.IsAddress))
                {
                    return (int)ImportTagArgs.CSVFormat.CSV_ABSLC;
                }
                if (DirectSOFTImport.IsElement(cells[0]))
                {
                    return (int)ImportTagArgs.CSVFormat.CSV_DirectSOFT;
                }
                return (int)ImportTagArgs.CSVFormat.CSV_Cmore;
            }

            /// <summary>
            /// Returns true when the rows were read and the tags written; rejected rows are shown in
            /// the log viewer, otherwise the completion message.
            /// </summary>
            public bool Import(string filePath, bool overWrite, bool containHeader, ImportTagArgs args)
            {
                // Replaced by the temp file's path when a converter is used, because ReadTag2MDB
                // reads whatever FilePath names.
                this.FilePath = filePath;
                this.ErrorMessage = "";
                this.ErrorCount = 0;
                this._overWrite = overWrite;
                this._args = args;

                ImportExecResult result;
                // An empty path means no temp file was made, so the finally block deletes nothing.
                string tempFilePath = "";
                try
                {
                    ImportTag_Base converter = GetConverter();
                    if (converter == null)
                    {
                        result = ImportTag(containHeader);
                    }
                    else
                    {
                        // The converted file is in the default format without a header row.
                        tempFilePath = Path.Combine(_manageLIB.TempPath, "ImportTag_Temp.csv");
                        // The converter's messages are copied even when it succeeds, so they reach
                        // the log next to any rejected rows.
                        bool converted = converter.ImportExec(filePath, tempFilePath);
                        foreach (string message in converter.ErrorMessageList)
                        {
                            SetErrorMessage(message);
                        }
                        this.FilePath = tempFilePath;
                        // The converter writes no header row, so containHeader is ignored here. A
                        // failed conversion becomes Error_InvalidFile and shows error 514.
                        result = converted ? ImportTag(false) : ImportExecResult.Error_InvalidFile;
                    }
                }
                finally
                {
                    // Runs even if ImportTag throws, so the temp CSV does not outlive the import.
                    if (tempFilePath.Length > 0 && File.Exists(tempFilePath))
                    {
                        File.Delete(tempFilePath);
                    }
                }

                switch (result)
                {
                    case ImportExecResult.Error_OleDB:
                    case ImportExecResult.Error_InvalidFile:
                        SetErrorMessage(_manageLIB.EZH_LoadString("PPG Error", _manageLIB.GetErrorNumber(514)));
                        break;
                    case ImportExecResult.Error_EmptyFile:
                        SetErrorMessage(_manageLIB.EZH_LoadString("PPG Error", _manageLIB.GetErrorNumber(505)));
                        break;
                }

                // Cancel takes priority over any collected messages. Otherwise any text in
                // ErrorMessage, including rejected rows of a successful run, opens the log instead
                // of the completion box.
                if (result == ImportExecResult.Error_Cancel)
                {
                    MessageBox.Show(_manageLIB.EZH_LoadString("STRING", 10115), _manageLIB.MainTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else if (ErrorMessage.Length > 0)
                {
                    Form_ImportExportErrorViewer viewer = new Form_ImportExportErrorViewer();
                    viewer.Title = "Tag Name Database Log View";
                    viewer.LogText = ErrorMessage;
                    viewer.ShowImportExportError();
                }
                else
                {
                    MessageBox.Show(_manageLIB.EZH_LoadString("STRING", 10503), _manageLIB.MainTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                // True also when some rows were rejected, as long as the run itself ended with
                // Success.
                return result == ImportExecResult.Success;
            }

            /// <summary>
            /// The converter of a format other than the default one; the tags go to the selected
            /// device, which the dialog requires for these formats.
            /// </summary>
            private ImportTag_Base GetConverter()
            {
                // With no device selected, an empty device info is passed, so this line does not
                // dereference null.
                TagDB_DeviceInfo device = _args.SelectedDeviceInfo ?? new TagDB_DeviceInfo();
                int limit = _args.ArrayElementLimit;
                switch (_args.FileType)
                {
                    case ImportTagArgs.ImportFileType.L5K:
                        return new L5KImport(device.Protocol, device.DeviceName, _args.AppendText, limit, _args.L5K_AliasOption);
                    case ImportTagArgs.ImportFileType.Micro800XML:
                        return new Micro800XMLImport(device.Protocol, device.DeviceName, _args.AppendText, limit);
                    case ImportTagArgs.ImportFileType.CSV:
                        switch (_args.SelectedFormat)
                        {
                            case ImportTagArgs.CSVFormat.CSV_DirectSOFT:
                                return new DirectSOFTImport(device.Protocol, device.DeviceName, _args.AppendText, limit);
                            case ImportTagArgs.CSVFormat.CSV_Click:
                                return new ClickImport(device.Protocol, device.DeviceName, _args.AppendText, limit);
                            case ImportTagArgs.CSVFormat.CSV_FPSeries:
                                return new ProductivityImport(device.Protocol, device.DeviceName, _args.AppendText, limit);
                            case ImportTagArgs.CSVFormat.CSV_Domore:
                                return new DomoreImport(device.Protocol, device.DeviceName, _args.AppendText, limit);
                            case ImportTagArgs.CSVFormat.CSV_ABSLC:
                                return new ABSLCImport(device.Protocol, device.DeviceName, _args.AppendText, limit);
                        }
                        // CSV_Cmore matches no case and falls out of the switch to null, the same
                        // as XLS.
                        break;
                }
                return null;
            }

            private ImportExecResult ImportTag(bool containHeader)
            {
                // Set before the worker runs, because SetParseErrorMessage uses it to number the
                // file rows.
                _headerRows = containHeader ? 1 : 0;
                // The file is copied first; if that fails, no tag session is opened.
                ImportExecResult ret = ReadTag2MDB(containHeader);
                if (ret != ImportExecResult.Success)
                {
                    return ret;
                }
                using (_tagManage = new TagManage(_manageLIB, false, TagManage.GetDataInfo(TagGroup.STANDERDTAG, TagIOType.INT), 0))
                {
                    // The session is loaded before any row is parsed, because ParseTag's FindTag
                    // and FindTagName look up existing names in it.
                    _tagManage.Reload();
                    try
                    {
                        // A second connection, to the project database, where ReadTag2MDB created
                        // the temp table. ImportTagRows and the worker share it through the
                        // dbConnection and dbTransaction fields.
                        using (dbConnection = new OleDbConnection(_manageLIB.ConnectionString))
                        {
                            dbConnection.Open();
                            using (dbTransaction = dbConnection.BeginTransaction())
                            {
                                try
                                {
                                    ret = ImportTagRows();
                                }
                                finally
                                {
                                    // Dropped in any case: Jet does not copy into an existing table.
                                    RemoveTable(TempTableName_Read);
                                    // In the finally block, so the drop is committed after cancel,
                                    // empty file or worker failure as well. A throw from the drop
                                    // or the commit is caught below as Error_OleDB.
                                    dbTransaction.Commit();
                                }
                            }
                            dbConnection.Close();
                        }
                        // The using blocks have disposed these objects; clearing the shared fields
                        // keeps later code from reusing them.
                        dbTransaction = null;
                        dbConnection = null;
                    }
                    catch (Exception)
                    {
                        // Any exception, including one from ImportTagRows, is reported as
                        // Error_OleDB and prevents the session commit.
                        ret = ImportExecResult.Error_OleDB;
                    }
                    // The editor writes the session's tags into the project database, so this
                    // import's connection is closed first.
                    if (ret == ImportExecResult.Success)
                    {
                        // Commit is called only on Success; after cancel, empty file or an OleDB
                        // failure the session is only closed.
                        _tagManage.Commit();
                    }
                    _tagManage.Close();
                }
                return ret;
            }

            /// <summary>
            /// Copies the first sheet of the .xls, or the .csv file, into the temp table of the
            /// project database.
            /// </summary>
            private ImportExecResult ReadTag2MDB(bool containHeader)
            {
                // FileType decides below whether the FROM clause names a worksheet or the file
                // itself.
                FileType = ParseFileType(FilePath);
                try
                {
                    using (dbConnection = new OleDbConnection(GetReadConnectionString(containHeader)))
                    {
                        dbConnection.Open();
                        string sheetName = "";
                        // Restricting the schema query to type "TABLE" lists worksheets and named
                        // ranges, or the text file, but no system tables.
                        using (DataTable sheets = dbConnection.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, new object[] { null, null, null, "TABLE" }))
                        {
                            // The first worksheet ("Name$"), or the last table listed when no name
                            // ends with "$".
                            foreach (DataRow aRow in sheets.Rows)
                            {
                                sheetName = aRow["TABLE_NAME"].ToString();
                                if (ManagedLibrary.StringRight(sheetName, 1) == "$")
                                {
                                    break;
                                }
                            }
                        }
                        // Only an .xls with no table at all is treated as empty; a CSV is always
                        // read by its file name.
                        if (FileType == ImportFileType.XLS && sheetName.Length <= 0)
                        {
                            return ImportExecResult.Error_EmptyFile;
                        }
                        using (dbTransaction = dbConnection.BeginTransaction())
                        using (OleDbCommand dbCommand = dbConnection.CreateCommand())
                        {
                            dbCommand.Transaction = dbTransaction;
                            StringBuilder sb = new StringBuilder();
                            // Jet's SELECT ... INTO ... IN creates the table in the project .mdb
                            // while reading from the file connection. Example: SELECT * INTO
                            // ImportTag_Temp_Read IN '<project mdb>' FROM [Tags$];
                            sb.Append("SELECT * INTO ");
                            sb.Append(TempTableName_Read);
                            sb.Append(" IN '");
                            sb.Append(_manageLIB.EA_mdbPath);
                            sb.Append("' FROM [");
                            if (FileType == ImportFileType.XLS)
                            {
                                sb.Append(sheetName);
                                // Adds "$" when the name chosen above is the last listed table,
                                // which does not end with "$".
                                if (ManagedLibrary.StringRight(sheetName, 1) != "$")
                                {
                                    sb.Append("$");
                                }
                            }
                            else
                            {
                                // Only the file name goes in the FROM clause.
                                sb.Append(Path.GetFileName(FilePath));
                            }
                            sb.Append("];");
                            dbCommand.CommandText = sb.ToString();
                            dbCommand.ExecuteNonQuery();
                            dbTransaction.Commit();
                        }
                        dbConnection.Close();
                    }
                    dbTransaction = null;
                    dbConnection = null;
                }
                catch (Exception)
                {
                    return ImportExecResult.Error_OleDB;
                }
                return ImportExecResult.Success;
            }

            /// <summary>
            /// Runs the worker over the temp table's rows with the progress window; Success only
            /// when every row has been handled.
            /// </summary>
            private ImportExecResult ImportTagRows()
            {
                int count;
                using (OleDbCommand dbCommand = dbConnection.CreateCommand())
                {
                    dbCommand.Transaction = dbTransaction;
                    // Counted first so the progress maximum is known before the worker starts
                    // reporting.
                    dbCommand.CommandText = "SELECT COUNT(*) FROM [" + TempTableName_Read + "];";
                    count = Convert.ToInt32(dbCommand.ExecuteScalar());
                }
                if (count <= 0)
                {
                    // A file with no rows (for example, only a header) ends here; ImportTag still
                    // drops the temp table.
                    return ImportExecResult.Error_EmptyFile;
                }
                // Read through the same connection and transaction that the worker uses
                // afterwards.
                _deviceList = TagManage.GetDeviceList(ref dbConnection, ref dbTransaction);

                ImportExecResult ret;
                progressForm.Current = 0;
                // The worker reports 1, 2, ... up to count, one value per row before that row is
                // parsed.
                progressForm.Maximum = count;
                // Attached per run and removed in the finally block, so repeated imports do not
                // stack handlers.
                backgroundWorker.DoWork += new DoWorkEventHandler(backgroundWorker_DoWork);
                try
                {
                    // Reset before the worker starts, so an Error_OleDB from an earlier run does
                    // not remain.
                    BackgroundExecResult = ImportExecResult.Success;
                    backgroundWorker.RunWorkerAsync();
                    // OK follows the worker's CloseOK after its read loop. That includes a stop at
                    // the tag number limit, whose message is already in ErrorMessage.
                    if (progressForm.ShowProgress() == DialogResult.OK)
                    {
                        // The worker can still be finishing after the form closes. DoEvents keeps
                        // the UI thread pumping so its ReportProgress calls are delivered while
                        // waiting.
                        while (backgroundWorker.IsBusy)
                        {
                            Application.DoEvents();
                        }
                        ret = ImportExecResult.Success;
                    }
                    else
                    {
                        // Any other result means the user closed the form or the worker called
                        // CloseError; the worker is stopped before the shared connection is
                        // disposed.
                        if (backgroundWorker.IsBusy)
                        {
                            backgroundWorker.CancelAsync();
                        }
                        while (backgroundWorker.IsBusy)
                        {
                            Application.DoEvents();
                        }
                        // A worker error keeps its own result (Error_OleDB); otherwise the user's
                        // close counts as Error_Cancel.
                        ret = BackgroundExecResult == ImportExecResult.Success ? ImportExecResult.Error_Cancel : BackgroundExecResult;
                    }
                }
                finally
                {
                    backgroundWorker.DoWork -= new DoWorkEventHandler(backgroundWorker_DoWork);
                }
                return ret;
            }

            /// <summary>
            /// Runs on the worker thread and uses the connection and transaction that ImportTag
            /// opened on the UI thread, while that thread only waits in DoEvents.
            /// </summary>
            void backgroundWorker_DoWork(object sender, DoWorkEventArgs de)
            {
                try
                {
                    // Waits until the progress form is up, so CloseOK or CloseError is never
                    // called before the form has been shown.
                    while (!progressForm.IsShown)
                    {
                        System.Threading.Thread.Sleep(50);
                    }
                    using (OleDbCommand dbCommand = dbConnection.CreateCommand())
                    {
                        dbCommand.Transaction = dbTransaction;
                        dbCommand.CommandText = "SELECT * FROM [" + TempTableName_Read + "];";
                        using (OleDbDataReader dbReader = dbCommand.ExecuteReader())
                        {
                            int row = 0;
                            while (dbReader.Read())
                            {
                                // Checked before each row, so a cancel stops the loop after at
                                // most one more row has been written.
                                if (backgroundWorker.CancellationPending)
                                {
                                    de.Cancel = true;
                                    return;
                                }
                                row++;
                                // Reported before parsing, so the bar also advances for rejected
                                // rows.
                                backgroundWorker.ReportProgress(row);
                                if (!ParseTag(dbReader, row))
                                {
                                    // ParseTag returns false only when no tag ID is left; later
                                    // rows are skipped, but CloseOK still runs.
                                    break;
                                }
                            }
                        }
                    }
                    progressForm.CloseOK();
                }
                catch (Exception)
                {
                    // Reached only by exceptions other than ImportParseException, for example a
                    // database or TagManage error; the run ends with Error_OleDB.
                    BackgroundExecResult = ImportExecResult.Error_OleDB;
                    progressForm.CloseError();
                }
            }

            #region parse

            /// <summary>
            /// Checks one row and writes its tag into the session: a new tag, or with overWrite the
            /// tag of the same name. Returns false only when no tag number is left.
            /// </summary>
            private bool ParseTag(OleDbDataReader dbReader, int row)
            {
                string tagName = "";
                try
                {
                    // Guards the fixed column indexes below; a row with too few cells is logged
                    // instead of throwing out of range.
                    if (dbReader.FieldCount < (int)Column.Count)
                    {
                        throw new ImportParseException("The row has fewer than " + (int)Column.Count + " columns.", ImportParseException.CheckType.String);
                    }
                    tagName = ParseString(dbReader, (int)Column.TagName, "").Trim();
                    if (tagName.Length <= 0)
                    {
                        throw new ImportParseException("[TagName] The tag name is empty.", ImportParseException.CheckType.String);
                    }
                    // Appended after the empty check, so a blank name is rejected even when
                    // AppendText is set.
                    tagName = tagName + _args.AppendText;
                    TagDB_DeviceInfo device = ParseDevice(dbReader);
                    int dataType = ParseDataType(dbReader);
                    int dataCount = 1;
                    // Only an Ascii tag reads DataCount (1 to 128 characters); every other type
                    // gets 1 and its DataCount cell is ignored.
                    if (dataType == (int)TagDataType.Ascii)
                    {
                        dataCount = ParseInt(dbReader, (int)Column.DataCount, "[DataCount] The number of characters must be 1 to " + MAX_CHARACTERS + ".", 1, MAX_CHARACTERS);
                    }
                    // An empty Retentive cell means false rather than an error.
                    bool retentive = (dbReader[(int)Column.Retentive] is DBNull) ? false : ParseBool(dbReader, (int)Column.Retentive, "[Retentive] TRUE or FALSE is expected.");
                    string memoryType;
                    string address;
                    ParseAddress(dbReader, device, out memoryType, out address);
                    int arrayStart = ParseArrayIndex(dbReader, (int)Column.ArrayStart);
                    int arrayEnd = ParseArrayIndex(dbReader, (int)Column.ArrayEnd);

                    // Looks up the name with AppendText included. For example, with AppendText
                    // "_A", a row "Level" matches the session tag "Level_A".
                    TAGINFO tagInfo = _tagManage.FindTag(tagName);
                    if (tagInfo == null)
                    {
                        // A name found only outside the session is a system tag's, which stays.
                        if (_tagManage.FindTagName(tagName, 0))
                        {
                            throw new ImportParseException("Tag is already there in existing TagData Base.", ImportParseException.CheckType.Tag);
                        }
                        tagInfo = new TAGINFO();
                        tagInfo.TagID = _tagManage.GetNewTagID();
                        // Stops the whole import: ParseTag returns false and the worker ends its
                        // loop.
                        if (tagInfo.TagID < 0 || TagManage.MAX_TAG < tagInfo.TagID)
                        {
                            SetErrorMessage("Error : Too many Tag Name.");
                            return false;
                        }
                        // Set only for a new tag; an overwritten tag keeps its existing Bit and
                        // Flag.
                        tagInfo.Bit = 0xFF;
                        tagInfo.Flag = 0xFF;
                    }
                    else if (!_overWrite)
                    {
                        // Without overwrite, a duplicate row is logged and the tag already in the
                        // session stays unchanged.
                        throw new ImportParseException("Tag is already there in existing TagData Base.", ImportParseException.CheckType.Tag);
                    }
                    // The fields are set the same way for a new tag and an overwritten one, so
                    // every column in the row replaces the old value.
                    tagInfo.TagName = tagName;
                    tagInfo.DeviceID = device.DeviceID;
                    tagInfo.Protocol = device.Protocol;
                    tagInfo.DataType = dataType;
                    tagInfo.DataCount = dataCount;
                    tagInfo.Retentive = retentive ? 1 : 0;
                    tagInfo.MemoryType = memoryType;
                    tagInfo.Address = address;
                    tagInfo.ArrayStart = arrayStart;
                    tagInfo.ArrayEnd = arrayEnd;
                    if (!_tagManage.WriteTag(tagInfo, true, true))
                    {
                        throw new ImportParseException("The tag could not be written.", ImportParseException.CheckType.Tag);
                    }
                }
                catch (ImportParseException e)
                {
                    // Only ImportParseException is caught here; any other exception ends the
                    // worker with Error_OleDB.
                    SetParseErrorMessage(dbReader, row, tagName, e.Message);
                }
                return true;
            }

            /// <summary>
            /// The selected device, or the device named in the row ("&lt;INTERNAL&gt;" is the internal
            /// device), whose protocol must be the row's ProtocolID.
            /// </summary>
            private TagDB_DeviceInfo ParseDevice(OleDbDataReader dbReader)
            {
                // A selected device replaces the row's DeviceName and ProtocolID; neither cell is
                // read or checked then.
                if (_args.SelectedDeviceInfo != null)
                {
                    return _args.SelectedDeviceInfo;
                }
                string deviceName = ParseString(dbReader, (int)Column.DeviceName, "").Trim();
                // DeviceID 1 is the internal device. Other names are compared without case, and
                // the filter DeviceID >= 1 means that a matching name can also resolve to device
                // 1.
                TagDB_DeviceInfo device = (deviceName == "<INTERNAL>")
                    ? _deviceList.Find(info => info.DeviceID == 1)
                    : _deviceList.Find(info => info.DeviceID >= 1 && string.Compare(info.DeviceName, deviceName, true) == 0);
                if (device == null)
                {
                    throw new ImportParseException("[DeviceName] Device " + deviceName + " is not in the project.", ImportParseException.CheckType.String);
                }
                int protocolID = ParseInt(dbReader, (int)Column.ProtocolID, "[ProtocolID] A number is expected.");
                // Only applies to a device found by name; a row whose protocol differs from the
                // device's protocol is rejected.
                if (protocolID != device.Protocol)
                {
                    throw new ImportParseException("[ProtocolID] " + protocolID + " is not the protocol of device " + device.DeviceName + ".", ImportParseException.CheckType.Integer);
                }
                return device;
            }

            /// <summary>
            /// The data type code of the editor's data type name, with '_' or ' ' between the words
            /// and in any case.
            /// </summary>
            private int ParseDataType(OleDbDataReader dbReader)
            {
                string text = ParseString(dbReader, (int)Column.DataType, "").Trim();
                // Every data type code from 0 up to MaxCount is tried in order, and the first name
                // that matches wins.
                for (int dataType = 0; dataType < (int)TagDataType.MaxCount; dataType++)
                {
                    // Spaces become '_' on both sides and case is ignored; for example, an editor
                    // name "A B" matches a cell of "a_b" or "A B".
                    if (string.Compare(_manageLIB.GetTagDataTypeName(dataType).Replace(' ', '_'), text.Replace(' ', '_'), true) == 0)
                    {
                        return dataType;
                    }
                }
                throw new ImportParseException("[DataType] " + text + " is not supported.", ImportParseException.CheckType.String);
            }

            /// <summary>
            /// Splits the address into a memory type of the device's protocol and the address in
            /// it: the longest memory type that the address starts with and whose range holds the
            /// rest (a named memory takes any name). Internal tags have no address.
            /// </summary>
            private void ParseAddress(OleDbDataReader dbReader, TagDB_DeviceInfo device, out string memoryType, out string address)
            {
                memoryType = "";
                address = "";
                // For the internal device the Address cell is not read, and both values stay
                // empty.
                if (device.DeviceID == 1)
                {
                    return;
                }
                string text = ParseString(dbReader, (int)Column.Address, "").Trim();
                PLCProtocol_CLI protocol;
                // Protocol info is fetched once per protocol ID and then reused for later rows and
                // later runs.
                if (!_protocols.TryGetValue(device.Protocol, out protocol))
                {
                    protocol = new PLCProtocol_CLI();
                    if (!_manageLIB.EZH_GetProtocolInfo(device.Protocol, ref protocol))
                    {
                        // If the info cannot be fetched, the memory list is cleared, so every
                        // address of that protocol is rejected. The empty entry is also cached.
                        protocol.PLCMemList.Clear();
                    }
                    _protocols.Add(device.Protocol, protocol);
                }
                // Longest prefix first. Example with types "D" and "DS": "DS100" is tried as DS +
                // "100" before D + "S100", and falls back to D only if the DS range check fails.
                foreach (PLCMem_CLI memory in protocol.PLCMemList.OrderByDescending(m => m.strMemoryType.Length))
                {
                    if (!text.StartsWith(memory.strMemoryType, StringComparison.OrdinalIgnoreCase))
                    {
                        continue;
                    }
                    string rest = text.Substring(memory.strMemoryType.Length);
                    // A nickname memory accepts any non-empty rest; other memories need the rest
                    // to be a number in their base and range.
                    if (memory.bNickname != 0 ? rest.Length > 0 : IsInRange(rest, memory))
                    {
                        memoryType = memory.strMemoryType;
                        address = rest;
                        return;
                    }
                }
                throw new ImportParseException("[Address] " + text + " is not an address of device " + device.DeviceName + ".", ImportParseException.CheckType.String);
            }

            /// <summary>
            /// Convert.ToUInt32 with a base accepts only 2, 8, 10 or 16 and throws on invalid
            /// digits or overflow; each such case returns false. For example, in base 8, "17" is 15
            /// and "18" is rejected.
            /// </summary>
            private static bool IsInRange(string number, PLCMem_CLI memory)
            {
                try
                {
                    uint value = Convert.ToUInt32(number, memory.nBase);
                    // The length test keeps an empty rest from counting as an address.
                    return number.Length > 0 && memory.nAddrMin <= value && value <= memory.nAddrMax;
                }
                catch (Exception)
                {
                    return false;
                }
            }

            /// <summary>
            /// An empty cell is index 0; otherwise ParseInt is given a minimum of 0, so a negative
            /// value is rejected.
            /// </summary>
            private static int ParseArrayIndex(OleDbDataReader dbReader, int index)
            {
                if (dbReader[index] is DBNull)
                {
                    return 0;
                }
                return ParseInt(dbReader, index, "[Array] A number of 0 or more is expected.", 0);
            }

            /// <summary>
            /// Each entry names the tag, the file row (counting a header row) with its cells, and the
            /// reason.
            /// </summary>
            private void SetParseErrorMessage(OleDbDataReader dbReader, int row, string tagName, string reason)
            {
                // The count is shared with nothing else; Import resets it at the start of each
                // run.
                ErrorCount++;
                StringBuilder sb = new StringBuilder();
                sb.Append(ErrorCount + " ) Tag with TagName " + tagName + "  -- Unable to add to Tag Database.\r\n");
                // The reader's 1-based row plus the header row gives the line number in the file;
                // after conversion there is no header, so it is the converted file's row.
                sb.Append("Row " + (row + _headerRows) + ": ");
                for (int i = 0; i < dbReader.FieldCount; i++)
                {
                    sb.Append(i > 0 ? "," : "");
                    // All cells of the row are joined with commas in column order, so the log line
                    // mirrors the row as read.
                    sb.Append(dbReader[i]);
                }
                sb.Append("\r\n");
                sb.Append("Reason: " + reason + "\r\n");
                SetErrorMessage(sb.ToString());
            }

            #endregion parse
        }
    }
}
