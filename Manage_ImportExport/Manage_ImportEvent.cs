/*
 * Imports event definitions from a spreadsheet into the project's event dictionary. Two layouts
 * are handled: a simple one with one row per event, and a full one where each row is keyed
 * "alarm-action" and carries one condition or one action. Each path copies the first sheet into a
 * temporary table in the project mdb, then opens the project database into the shared dbConnection
 * and dbTransaction fields and counts the rows. A background worker then parses the rows into
 * EventInfo objects behind a modal progress form. Bad rows are reported and skipped, the
 * dictionary is saved once after the last row, and the static GetFileTypeFromHeaderRow tells the
 * layouts apart from the header row.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using System.IO;
using PPGLIB_Managed;
using Manage_EventManager;

namespace Manage_ImportExport
{
    /// <summary>
    /// Event importer built on ImportBase, which supplies the progress form, background worker,
    /// file path, error text and the dbConnection/dbTransaction fields that the methods below pass
    /// work through.
    /// </summary>
    class Manage_ImportEvent : ImportBase
    {
        /// <summary>
        /// Existing events keyed by alarm number. Import loads them at the start, the worker adds
        /// or replaces entries as rows are accepted, and the whole dictionary is written back by
        /// SaveEventDictonary after the last row.
        /// </summary>
        Dictionary<int, EventInfo> eventDict;
        /// <summary>
        /// Project screens keyed by screen number, filled only by ImportEvent_Full. A screen number
        /// in a condition, an action or an attached-file entry is accepted only if it is a key
        /// here.
        /// </summary>
        Dictionary<int, SCREENINFO> screenInfoList = new Dictionary<int, SCREENINFO>();
        /// <summary>
        /// Screen capture actions already present in eventDict before the import. While this is
        /// null, every "Screen Capture Image" attachment entry is rejected.
        /// </summary>
        List<EventSendFile_ScreenCapture> captureEventList;
        /// <summary>
        /// Mail address list, loaded on the first Mail action row and kept for the rest of the
        /// import. ParseSendAddress uses its count as the upper bound for "No.n" entries.
        /// </summary>
        List<MailAddressStruct> _eventMailList;
        /// <summary>
        /// FTP counterpart of _eventMailList. It is loaded on the first FTP action row and bounds
        /// FTP send addresses in the same way.
        /// </summary>
        List<FTPAddressStruct> _eventFTPList;
        /// <summary>
        /// Line trend graph objects found on the project screens, filled by LoadLogObjectList in
        /// ImportEvent_Full. An attached-file entry naming a screen and an object must match one of
        /// these.
        /// </summary>
        List<EventSendFile_ObjectFile> list_LineTrendGraph = new List<EventSendFile_ObjectFile>();
        /// <summary>
        /// PID faceplate trend graph objects, filled and matched the same way as
        /// list_LineTrendGraph.
        /// </summary>
        List<EventSendFile_ObjectFile> list_PIDTrendGraph = new List<EventSendFile_ObjectFile>();
        /// <summary>
        /// Maximum length of each of the nine alarm texts. Import raises it to 2048 when the
        /// library reports an embedded limit above EmbeddedStruct.MAX_EMBEDDED.
        /// </summary>
        protected int _MaxLength_Alarm = 64;
        /// <summary>
        /// Embedded-item limit passed with each alarm text to ParseEmbeddedString. Import replaces
        /// it with the library's value whenever a library is present.
        /// </summary>
        protected int _MaxEmbedded_Alarm = EmbeddedStruct.MAX_EMBEDDED;

        //---------------------------------------------------------------------------------
        // Constractor
        //---------------------------------------------------------------------------------
        public Manage_ImportEvent(ManagedLibrary library)
            : base(library)
        {
            // Sets the progress window title. ProgressChanged is attached once per instance here,
            // while the DoWork handler differs per layout and is attached and detached around each
            // run in the ParseAndSet methods.
            progressForm.Text = "Import Event Manager Database";
            backgroundWorker.ProgressChanged +=new ProgressChangedEventHandler(backgroundWorker_ProgressChanged);
        }

        //---------------------------------------------------------------------------------
        // properties
        //---------------------------------------------------------------------------------
        private int EventID_Min { get { return 1; } }
        /// <summary>
        /// Together with EventID_Min above, event numbers run from 1 to 999 and action numbers from
        /// 1 to 16.
        /// </summary>
        private int EventID_Max { get {return 999;}}
        private int ActionID_Min { get { return 1; } }
        private int ActionID_Max { get { return 16; } }
        /// <summary>
        /// When false, an alarm number already in eventDict is reported as unable to add and its
        /// rows are skipped. When true, the imported event replaces the stored one.
        /// </summary>
        private bool OverWrite { get; set; }
        /// <summary>
        /// Per-action-type switches from the caller. In the full layout, an action row whose type
        /// is switched off yields no action and is dropped without a message.
        /// </summary>
        private ExportEventActionTypeArgs ActionTypeArgs { get; set; }
        /// <summary>
        /// Layout chosen by the caller: true for one row per event, false for the full alarm-action
        /// layout.
        /// </summary>
        private bool IsSimple { get; set; }
        /// <summary>
        /// Name of the temporary table that the SELECT INTO step creates in the project mdb.
        /// RemoveTempTable drops it at the end of each ParseAndSet method.
        /// </summary>
        private static string TempTableName_Read { get { return "ImportEvent_Temp_Read"; } }

        /// <summary>
        /// Outcome of each import stage. Import turns OleDB, EmptyFile and InvalidFile into a
        /// message, shows a warning box for Cancel, and records nothing for ParseError.
        /// </summary>
        private enum ImportExecResult
        {
            Success,
            /// <summary>
            /// Starting value in the ParseAndSet methods; every path through them either replaces
            /// it or returns Error_OleDB instead.
            /// </summary>
            Error_ParseError,
            Error_OleDB,
            /// <summary>
            /// Produced when the user closes the progress form before the worker finishes, or when
            /// the worker stops on a cancellation request.
            /// </summary>
            Error_Cancel,
            Error_InvalidFile,
            /// <summary>
            /// Returned when the temporary table holds no countable rows, including when the table
            /// could not be read at all.
            /// </summary>
            Error_EmptyFile,
        };

        /// <summary>
        /// Probes a file to see whether it is an event sheet and which layout it uses. It opens the
        /// first sheet, reads only the first row returned, and requires the first cell to be
        /// "EventNo" in any case. A second cell of "EventType" means the full layout; anything else
        /// means the simple one. Returns true only when the probe succeeds. An empty schema, a
        /// different first cell or any exception returns false and leaves isSimpleFormat unchanged.
        /// </summary>
        public static bool GetFileTypeFromHeaderRow(ManagedLibrary _manageLIB, string filePath, ref bool isSimpleFormat)
        {
            bool ret = false;
            // The type comes from the file path here, whereas Import always treats the file as
            // XLS.
            ImportFileType fileType = ParseFileType(filePath);

            StringBuilder sb = new StringBuilder();
            try
            {
                // The first row read below is compared with the column titles, so the probe
                // depends on the header line coming back as row data.
                string connection = ImportBase.GetReadConnectionString(filePath, false, fileType);
                using (OleDbConnection dbConnection = new OleDbConnection(connection))
                {
                    dbConnection.Open();

                    string sheetName;
                    // Restricting the fourth schema restriction, TABLE_TYPE, to "TABLE" lists only
                    // user tables; for a workbook these are its sheets.
                    using (DataTable schemaTable = dbConnection.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, new object[] { null, null, null, "TABLE" })) // 3 index "TABLE" or "SYSTEM TABLE" or NULL(All)
                    {
                        // Find the Sheet Table
                        if (schemaTable.Rows.Count > 0)
                        {
                            sheetName = "";
                            // Takes the first non-empty table name ending in "$", the suffix OLE
                            // DB gives worksheet names. If no name ends that way, the last
                            // non-empty name seen is used.
                            foreach (DataRow row in schemaTable.Rows)
                            {
                                string table = row["TABLE_NAME"].ToString(); // 2 index - Name of Object

                                if (table.Length > 0)
                                {
                                    sheetName = table;
                                    if (sheetName.Length > 0 && ManagedLibrary.StringRight(sheetName, 1) == "$")
                                        break;
                                }
                            }

                            // Read the Header String
                            using (OleDbCommand dbReaderCommand = dbConnection.CreateCommand())
                            {
                                sb.Append("SELECT TOP 1 *");
                                sb.Append(" FROM [");
                                // A workbook is addressed as [Sheet$], with the "$" added when the
                                // chosen name lacks it. Other file types are addressed by their
                                // file name, e.g. [events.csv].
                                if (fileType == ImportFileType.XLS)
                                {
                                    sb.Append(sheetName);
                                    if (ManagedLibrary.StringRight(sheetName, 1) != "$")
                                        sb.Append("$");
                                }
                                else
                                {
                                    string fileName = Path.GetFileName(filePath);
                                    sb.Append(fileName);
                                }
                                sb.Append("]");
                                sb.Append(";");

                                dbReaderCommand.CommandText = sb.ToString();
                                using (OleDbDataReader dbReader = dbReaderCommand.ExecuteReader())
                                {
                                    // Only the first row matters, because every branch leaves the
                                    // loop after it.
                                    while (dbReader.Read())
                                    {
                                        string columnFirst = ImportBase.ParseString(dbReader, 0, "", int.MaxValue);
                                        string columnSecond = ImportBase.ParseString(dbReader, 1, "", int.MaxValue);
                                        // The comparison ignores case. For example, a header of
                                        // EventNo, EventType, EventName gives the full layout,
                                        // while EventNo, EventName gives the simple one.
                                        if (string.Compare(columnFirst, "EventNo", true) != 0)
                                            break;

                                        if (string.Compare(columnSecond, "EventType", true) == 0)
                                            isSimpleFormat = false;
                                        else
                                            isSimpleFormat = true;
                                        ret = true;
                                        break;
                                    }
                                }
                            }
                        }
                    }

                    // The using block would also close the connection. Closing here happens only
                    // on the success path, since an exception skips straight to the catch.
                    dbConnection.Close();
                }
            }
            catch (Exception e_debug)
            {
            }

            // Any exception from opening or reading the file is swallowed above, so callers see
            // only false.
            return ret;
        }

        /// <summary>
        /// Outcome written by the worker's catch block and read on the UI thread after a cancelled
        /// or failed run. It is reset to Success before each RunWorkerAsync.
        /// </summary>
        private ImportExecResult BackgroundExecResult { get; set; }
        //---------------------------------------------------------------------------------
        // Import - OleDB를 이용해 Event Manager Excel Sheet를 mdb dataTable로 급속 import.
        //---------------------------------------------------------------------------------
        public bool Import(string filePath, bool overWrite, bool isSimple, ExportEventActionTypeArgs actionTypeArgs)
        {
            // Runs a whole import and reports it to the user. It stores the options for the
            // helpers, loads the current event dictionary and runs the chosen layout's two stages.
            // It then shows one of three results: a warning for cancel, a log viewer when any
            // message was recorded, or a success box. Returns false when a stage failed or an
            // exception escaped. Row-level problems still return true, because the accepted rows
            // have already been saved by the worker.
            bool ret = true;
            this.FilePath = filePath;
            this.OverWrite = overWrite;
            this.ActionTypeArgs = actionTypeArgs;
            this.IsSimple = isSimple;
            // The file is always read as a workbook here, whatever its extension. The sheet-name
            // handling in the Read methods follows this setting.
            this.FileType = ImportFileType.XLS;
            // Cleared so that the viewer check at the end reflects only messages from this run.
            this.ErrorMessage = "";

            // The embedded limit comes from the library. A value above the built-in maximum also
            // lifts the per-text length from 64 to 2048 characters.
            if (_manageLIB != null)
            {
                _MaxEmbedded_Alarm = EmbeddedStruct.GetMaxEmbedded_Alarm(_manageLIB);
                if (_MaxEmbedded_Alarm > EmbeddedStruct.MAX_EMBEDDED)
                    _MaxLength_Alarm = 2048;
            }

            try
            {
                ImportExecResult result = ImportExecResult.Success;

                // A null dictionary is treated as a database failure, and neither layout runs.
                eventDict = EventManage.LoadEventDictonary(_manageLIB.ConnectionString);
                if (eventDict == null)
                    result = ImportExecResult.Error_OleDB;
                else
                    result = (isSimple) ? ImportEvent_Simple() : ImportEvent_Full();

                // InvalidFile shares the OleDB message. ParseError and Cancel record nothing here;
                // Cancel is handled by the warning box below.
                if (result != ImportExecResult.Success)
                {
                    ret = false;
                    switch (result)
                    {
                        case ImportExecResult.Error_OleDB:
                            SetErrorMessage(_manageLIB.EZH_LoadString("STRING", _manageLIB.GetErrorNumber((ushort)ERROR_NUMBER.NOT_SUPPORT_EXCEL_FILE)));
                            break;
                        case ImportExecResult.Error_EmptyFile:
                            SetErrorMessage(_manageLIB.EZH_LoadString("STRING", _manageLIB.GetErrorNumber((ushort)ERROR_NUMBER.INPUT_JUST_EXISTENCE_FILE)));
                            break;
                        case ImportExecResult.Error_InvalidFile:
                            SetErrorMessage(_manageLIB.EZH_LoadString("STRING", _manageLIB.GetErrorNumber((ushort)ERROR_NUMBER.NOT_SUPPORT_EXCEL_FILE)));
                            break;
                        default:
                            break;
                    }
                }

                // ErrorMessage also holds the per-row messages recorded by the worker. A run that
                // saved some events can therefore still end in the log viewer rather than the
                // success box.
                if (result == ImportExecResult.Error_Cancel)
                    MessageBox.Show(_manageLIB.EZH_LoadString("STRING", 10115), _manageLIB.MainTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                else if (ErrorMessage.Length > 0) // # Error View
                {
                    Form_ImportExportErrorViewer viewer = new Form_ImportExportErrorViewer();
                    viewer.Title = "Event Manager Log View";
                    viewer.LogText = ErrorMessage;
                    viewer.ShowImportExportError();
                }
                else // # All Success Popup message
                    MessageBox.Show(_manageLIB.EZH_LoadString("STRING", 10503), _manageLIB.MainTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception e_debug)
            {
                // An unexpected exception ends the import with no message box and no log.
                return false;
            }
            return ret;
        }

        //---------------------------------------------------------------------------------
        // RemoveTempTable(DB)
        //---------------------------------------------------------------------------------        
        void RemoveTempTable()
        {
            // Drops the temporary read table. Both ParseAndSet methods call this on every outcome,
            // inside their transaction and before its commit.
            RemoveTable(TempTableName_Read);
        }

        //---------------------------------------------------------------------------------
        // Event OLE 함수
        //---------------------------------------------------------------------------------
        ImportExecResult ImportEvent_Simple()
        {
            // Simple layout: copy the sheet into the temporary table, then parse it. Parsing is
            // skipped when the copy fails.
            ImportExecResult ret = ReadSimpleEvent2MDB();
            if (ret == ImportExecResult.Success)
                ret = ParseAndSetSimpleEvent();

            return ret;
        }

        /// <summary>
        /// Copies the first sheet of the import file into the temporary table inside the project
        /// mdb with one SELECT ... INTO ... IN statement, run on a connection to the import file.
        /// Only rows whose EventNo text is one to three characters long are copied: "7" and "123"
        /// pass, but "" and a full-layout key such as "12-01" do not. Returns Error_OleDB on any
        /// exception and Success otherwise.
        /// </summary>
        ImportExecResult ReadSimpleEvent2MDB()
        {
            StringBuilder sb = new StringBuilder();
            try
            {
                // The connection and transaction are the shared base fields. They are set back to
                // null when this stage ends, so later code does not pick up the closed file
                // connection.
                using (dbConnection = new OleDbConnection(this.GetReadConnectionString(true)))
                {
                    dbConnection.Open();
                    using (dbTransaction = dbConnection.BeginTransaction())
                    {
                        bool ret = false;
                        // Same sheet choice as in GetFileTypeFromHeaderRow: the first name ending
                        // in "$", otherwise the last non-empty name.
                        using (DataTable schemaTable = dbConnection.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, new object[] { null, null, null, "TABLE" })) // 3 index "TABLE" or "SYSTEM TABLE" or NULL(All)
                        {
                            // Find the Sheet Table
                            if (schemaTable.Rows.Count > 0)
                            {
                                string sheetName = "";
                                foreach (DataRow row in schemaTable.Rows)
                                {
                                    string table = row["TABLE_NAME"].ToString(); // 2 index - Name of Object
                                    if (table.Length > 0)
                                    {
                                        sheetName = table;
                                        if (sheetName.Length > 0 && ManagedLibrary.StringRight(sheetName, 1) == "$")
                                            break;
                                    }
                                }

                                // Read
                                using (OleDbCommand dbReaderCommand = dbConnection.CreateCommand())
                                {
                                    // A command on a connection with a pending local transaction
                                    // must be enlisted in it, or OleDb throws on execute.
                                    dbReaderCommand.Transaction = dbTransaction;

                                    sb.Append("SELECT * INTO ");
                                    sb.Append(TempTableName_Read);
                                    sb.Append(" IN '");
                                    // The mdb path sits inside a quoted SQL literal, so each
                                    // apostrophe is doubled; for example, a'b becomes a''b.
                                    sb.Append(_manageLIB.EA_mdbPath.Replace("'", "''"));
                                    sb.Append("' FROM [");
                                    if (FileType == ImportFileType.XLS)
                                    {
                                        sb.Append(sheetName);
                                        if (ManagedLibrary.StringRight(sheetName, 1) != "$")
                                            sb.Append("$");
                                    }
                                    else
                                    {
                                        string fileName = Path.GetFileName(FilePath);
                                        sb.Append(fileName);
                                    }
                                    sb.Append("]");
                                    // A LEN(EventNo) from 1 to 3 keeps plain event numbers up to
                                    // 999 and drops blank rows and alarm-action keys.
                                    sb.Append(" WHERE LEN(EventNo) > 0");
                                    sb.Append(" AND LEN(EventNo) <= 3");
                                    sb.Append(";");

                                    dbReaderCommand.CommandText = sb.ToString();
                                    dbReaderCommand.ExecuteNonQuery();
                                    // The copy is committed as soon as it succeeds. The rollback
                                    // below runs only when no sheet was found.
                                    dbTransaction.Commit();
                                    ret = true;
                                }
                            }

                            // When the file has no table, nothing is copied, yet the method still
                            // reports Success. The count that follows then cannot read the
                            // temporary table and returns zero, so the import ends as
                            // Error_EmptyFile.
                            if (!ret)
                            {
                                try { dbTransaction.Rollback(); }
                                catch { }
                            }
                        }

                        dbConnection.Close();
                    }

                    // Clearing the shared fields makes the parse stage open its own connection to
                    // the project database.
                    dbTransaction = null;
                    dbConnection = null;
                }
            }
            catch (Exception e_debug)
            {
                return ImportExecResult.Error_OleDB;
            }
            return ImportExecResult.Success;
        }

        //---------------------------------------------------------------------------------
        // ParseAndSetEvent
        //---------------------------------------------------------------------------------
        ImportExecResult ParseAndSetSimpleEvent()
        {
            // Parses the temporary table into eventDict on a background worker, using one
            // connection to the project database held in the shared fields for the whole stage.
            // Returns Error_EmptyFile when no row counts, and Success when the worker closes the
            // progress form as OK. Otherwise it returns Error_Cancel or the worker's own failure.
            // On every outcome the temporary table is dropped and the transaction committed, after
            // a rollback when the stage failed.
            ImportExecResult ret = ImportExecResult.Error_ParseError;
            try
            {
                using (dbConnection = new OleDbConnection(_manageLIB.ConnectionString))
                {
                    dbConnection.Open();
                    using (dbTransaction = dbConnection.BeginTransaction())
                    {
                        // Needs the connection and transaction opened just above. The count also
                        // sets the progress bar's maximum.
                        int MaxRecCount = CountSimpleEvent();
                        if (MaxRecCount > 0)
                        {
                            progressForm.Current = 0;
                            progressForm.Maximum = MaxRecCount;

                            // Execute Background Thread
                            try
                            {
                                // The handler is attached only for this run and removed in
                                // finally, so a later run of the other layout does not also fire
                                // this one.
                                backgroundWorker.DoWork += new DoWorkEventHandler(backgroundWorker_DoWork_SimpleEvent);
                                {
                                    // Init
                                    BackgroundExecResult = ImportExecResult.Success;

                                    // Run
                                    backgroundWorker.RunWorkerAsync();
                                    // ShowProgress blocks as a modal dialog until the worker
                                    // closes it with CloseOK or CloseError, or until the user
                                    // closes it.
                                    if (progressForm.ShowProgress() == DialogResult.OK)
                                        ret = ImportExecResult.Success;
                                    else
                                    {
                                        // When the form closes early, cancellation is requested
                                        // and messages are pumped until the worker leaves DoWork.
                                        // The worker still uses the shared connection, which is
                                        // rolled back and closed below.
                                        if (backgroundWorker.IsBusy)
                                            backgroundWorker.CancelAsync();

                                        while (backgroundWorker.IsBusy)
                                            Application.DoEvents();

                                        // A value still at Success means the worker reported no
                                        // failure, so the early close counts as a user cancel.
                                        if (BackgroundExecResult == ImportExecResult.Success)
                                            ret = ImportExecResult.Error_Cancel;
                                        else
                                            ret = BackgroundExecResult;
                                    }
                                }
                            }
                            finally
                            {
                                backgroundWorker.DoWork -= new DoWorkEventHandler(backgroundWorker_DoWork_SimpleEvent);
                            }

                        }
                        else
                            ret = ImportExecResult.Error_EmptyFile;
                        
                        // On any failure, everything done on this transaction is rolled back. A
                        // fresh transaction is then started, so RemoveTempTable and the Commit
                        // below still have one.
                        if (ret != ImportExecResult.Success)
                        {
                            dbTransaction.Rollback(); // 모든 Error 취소
                            dbTransaction = dbConnection.BeginTransaction();
                        }

                        // DB
                        RemoveTempTable();

                        // Committed on success and failure alike, so the temporary table is gone
                        // after every run.
                        dbTransaction.Commit();
                    }

                    dbConnection.Close();
                }

                // Resets the shared fields; the worker and helpers must not run after this point.
                dbTransaction = null;
                dbConnection = null;
            }
            catch (Exception e_debug)
            {
                return ImportExecResult.Error_OleDB;
            }
            return ret;
        }

        /// <summary>
        /// Counts the rows of the temporary table whose first column converts to an integer; for
        /// example, values 4, 12 and "x" count 2. A failing query, such as when the table does not
        /// exist, gives zero. The method reads through the shared connection and transaction, so it
        /// must run while ParseAndSetSimpleEvent holds them open.
        /// </summary>
        int CountSimpleEvent()
        {
            int maxCount = 0;
            using (OleDbCommand dbReaderCommand = dbConnection.CreateCommand())
            {
                dbReaderCommand.Transaction = dbTransaction;

                try
                {
                    dbReaderCommand.CommandText = "SELECT [eventNo] FROM ["+TempTableName_Read+"];";
                    using (OleDbDataReader dbReader = dbReaderCommand.ExecuteReader())
                    {
                        while (dbReader.Read())
                        {
                            try
                            {
                                // Only the conversion matters; a row that fails it is simply not
                                // counted.
                                Convert.ToInt32(dbReader[0]);
                                maxCount++;
                            }
                            catch (Exception e_debug)
                            {
                            }
                        }
                    }
                }
                catch (Exception e_debug)
                {
                    maxCount = 0;
                }
            }
            return maxCount;
        }

        // DoWork - Simple Event
        private void backgroundWorker_DoWork_SimpleEvent(object sender, DoWorkEventArgs de)
        {
            // Worker body for the simple layout, where each row of the temporary table is one
            // event. Column 0 holds the number and column 1 the name of up to 40 characters; a tag
            // condition starts at column 2 and an alarm action at column 13. Duplicates without
            // OverWrite and rows with parse errors are reported and skipped. The dictionary is
            // saved once after the last row. A cancel request or any other exception ends the run
            // through the outer catch before the save.
            try
            {
                using (OleDbCommand dbReaderCommand = dbConnection.CreateCommand())
                {
                    dbReaderCommand.Transaction = dbTransaction;
                    dbReaderCommand.CommandText = "SELECT * FROM [" + TempTableName_Read + "];";
                    using (OleDbDataReader dbReader = dbReaderCommand.ExecuteReader())
                    {
                        int current = 0;
                        while (dbReader.Read())
                        {
                            // Upper->Down
                            if (backgroundWorker.CancellationPending)
                            {
                                // Marks the worker as cancelled and throws the "Cancel" text,
                                // which the outer catch uses to tell a cancel from other failures.
                                de.Cancel = true;
                                throw new Exception("Cancel");
                            }

                            // This conversion sits outside the per-row try. A first column that
                            // does not convert throws to the outer catch, and the whole run ends
                            // as Error_OleDB.
                            int alarmID = Convert.ToInt32(dbReader[0]); ;

                            // 중복 경우 Stop
                            if (!OverWrite && eventDict.ContainsKey(alarmID))
                                SetErrorMessage_UnableAdd(alarmID);
                            else
                            {
                                // Reached for a new number, or for any number when OverWrite is
                                // set. A duplicate without OverWrite was reported just above and
                                // does not advance the progress count.
                                try
                                {
                                    EventInfo eventInfo = new EventInfo();
                                    eventInfo.AlarmID = alarmID;
                                    eventInfo.EventName = ImportBase.ParseString(dbReader, 1, "EventName", 40);
                                    // The tag condition reads five columns, 2 to 6. The alarm
                                    // action then reads eighteen columns starting at 13.
                                    eventInfo.ConditionInfo = LoadConditionInfo_Tag(dbReader, alarmID, 2);
                                    eventInfo.AddAction(LoadActionInfo_Alarm(dbReader, alarmID, 13));

                                    // An event is stored only when its actions pass IsValidAction.
                                    // It then gets its type from SetEventType and replaces any
                                    // stored event with the same number.
                                    if (eventInfo.ConditionInfo != null)
                                    {
                                        if (eventInfo.IsValidAction)
                                        {
                                            eventInfo.SetEventType();

                                            if (eventDict.ContainsKey(eventInfo.AlarmID))
                                                eventDict[eventInfo.AlarmID] = eventInfo;
                                            else
                                                eventDict.Add(eventInfo.AlarmID, eventInfo);
                                        }
                                        else
                                            SetErrorMessage_UnableAdd(eventInfo.AlarmID);
                                    }

                                    // Progress advances only for rows that got past parsing. The
                                    // bar can therefore stop short of the counted maximum when
                                    // rows are rejected.
                                    current++;
                                    backgroundWorker.ReportProgress(current);
                                }
                                catch (ImportParseException parser_e)
                                {
                                    // Parse errors are per row: the message names the field, and
                                    // the loop carries on with the next row. String and Integer
                                    // kinds get specific messages; every other kind is reported as
                                    // unable to add.
                                    switch (parser_e.ErrorType)
                                    {
                                        case ImportParseException.CheckType.String:
                                            SetErrorMessage_IlligalString(alarmID, parser_e.Message);
                                            break;
                                        case ImportParseException.CheckType.Integer:
                                            SetErrorMessage_DataRangeError(alarmID, parser_e.Message);
                                            break;
                                        default:
                                            SetErrorMessage_UnableAdd(alarmID);
                                            break;
                                    }
                                }
                            }

                        }
                    }

                    // Save
                    EventManage.SaveEventDictonary(eventDict, _manageLIB.ConnectionString);

                    // Reached only after every row was read and the dictionary saved. A cancel or
                    // exception before the save leaves nothing from this run saved. The waiting
                    // ParseAndSet method treats an OK close of the form as success.
                    progressForm.CloseOK();
                }
            }
            catch (Exception e_debug)
            {
                // Any exception ends up here, including the thrown cancel. The result is stored
                // for the UI thread, which reads it after the worker stops.
                BackgroundExecResult = (string.Compare(e_debug.Message, "Cancel") == 0) ? ImportExecResult.Error_Cancel : ImportExecResult.Error_OleDB;
                progressForm.CloseError();
            }
        }

        /// <summary>
        /// Full layout. The project screens, their trend graph objects and the existing screen
        /// capture actions are gathered first, because row parsing validates screen numbers and
        /// attached-file entries against them. The sheet is then copied and parsed as in the simple
        /// path.
        /// </summary>
        ImportExecResult ImportEvent_Full()
        {
            _manageLIB.GetScreenList(ref screenInfoList, false, true);
            EventManage.LoadLogObjectList(_manageLIB, screenInfoList, list_LineTrendGraph, list_PIDTrendGraph);
            captureEventList = EventManage.GetScreenCaptureActionList(eventDict);

            ImportExecResult ret = ReadFullEvent2MDB();
            if (ret == ImportExecResult.Success)
                ret = ParseAndSetFullEvent();

            return ret;
        }

        /// <summary>
        /// Same copy step as ReadSimpleEvent2MDB, but the filter keeps rows that have both an
        /// EventNo and an EventType. Blank spacer rows and rows with a key but no type are left
        /// out. The copied keys are "alarm-action" texts such as "12-03".
        /// </summary>
        ImportExecResult ReadFullEvent2MDB()
        {
            StringBuilder sb = new StringBuilder();
            try
            {
                using (dbConnection = new OleDbConnection(this.GetReadConnectionString(true)))
                {
                    dbConnection.Open();
                    using (dbTransaction = dbConnection.BeginTransaction())
                    {
                        bool ret = false;
                        // Same sheet choice as the other readers: the first name ending in "$",
                        // otherwise the last non-empty name.
                        using (DataTable schemaTable = dbConnection.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, new object[] { null, null, null, "TABLE" })) // 3 index "TABLE" or "SYSTEM TABLE" or NULL(All)
                        {
                            // Find the Sheet Table
                            if (schemaTable.Rows.Count > 0)
                            {
                                string sheetName = "";
                                foreach (DataRow row in schemaTable.Rows)
                                {
                                    string table = row["TABLE_NAME"].ToString(); // 2 index - Name of Object
                                    if (table.Length > 0)
                                    {
                                        sheetName = table;
                                        if (sheetName.Length > 0 && ManagedLibrary.StringRight(sheetName, 1) == "$")
                                            break;
                                    }
                                }

                                // Read
                                using (OleDbCommand dbReaderCommand = dbConnection.CreateCommand())
                                {
                                    // Enlisted in the pending transaction, as OleDb requires for
                                    // commands on such a connection.
                                    dbReaderCommand.Transaction = dbTransaction;

                                    sb.Append("SELECT * INTO ");
                                    sb.Append(TempTableName_Read);
                                    sb.Append(" IN '");
                                    // The apostrophes in the mdb path are doubled because the path
                                    // is written inside a quoted SQL literal.
                                    sb.Append(_manageLIB.EA_mdbPath.Replace("'", "''"));
                                    sb.Append("' FROM [");
                                    if (FileType == ImportFileType.XLS)
                                    {
                                        sb.Append(sheetName);
                                        if (ManagedLibrary.StringRight(sheetName, 1) != "$")
                                            sb.Append("$");
                                    }
                                    else
                                    {
                                        string fileName = Path.GetFileName(FilePath);
                                        sb.Append(fileName);
                                    }
                                    sb.Append("]");
                                    sb.Append(" WHERE LEN(EventNo) > 0");
                                    // Every full-layout row carries a condition type or an action
                                    // type in column 1, so rows without one are dropped here.
                                    sb.Append(" AND LEN(EventType) > 0");
                                    sb.Append(";");

                                    dbReaderCommand.CommandText = sb.ToString();
                                    dbReaderCommand.ExecuteNonQuery();
                                    // Committed as soon as the copy succeeds; the rollback below
                                    // covers only a file without tables.
                                    dbTransaction.Commit();
                                    ret = true;
                                }
                            }

                            // As in the simple path, a file without tables returns Success with
                            // nothing copied, and the later count turns that into Error_EmptyFile.
                            if (!ret)
                            {
                                try { dbTransaction.Rollback(); }
                                catch { }
                            }
                        }

                        dbConnection.Close();
                    }

                    // Clearing the shared fields makes the parse stage open its own
                    // project-database connection.
                    dbTransaction = null;
                    dbConnection = null;
                }
            }
            catch (Exception e_debug)
            {
                return ImportExecResult.Error_OleDB;
            }
            return ImportExecResult.Success;
        }

        //---------------------------------------------------------------------------------
        // ParseAndSetEvent
        //---------------------------------------------------------------------------------
        ImportExecResult ParseAndSetFullEvent()
        {
            // Full-layout counterpart of ParseAndSetSimpleEvent, with the same flow: count the
            // rows, run the worker behind the modal progress form, settle the result, roll back on
            // failure, drop the temporary table and commit. The progress maximum here is the
            // number of distinct alarm numbers rather than rows. This matches the worker, which
            // reports once per finished event.
            ImportExecResult ret = ImportExecResult.Error_ParseError;
            try
            {
                using (dbConnection = new OleDbConnection(_manageLIB.ConnectionString))
                {
                    dbConnection.Open();
                    using (dbTransaction = dbConnection.BeginTransaction())
                    {
                        // Must run while this connection and transaction are open, because the
                        // count reads the temporary table through them.
                        int MaxRecCount = CountFullEvent();
                        if (MaxRecCount > 0)
                        {
                            progressForm.Current = 0;
                            progressForm.Maximum = MaxRecCount;

                            // Execute Background Thread
                            try
                            {
                                // Attached only for this run and detached in finally, so the
                                // simple-layout handler never runs alongside it.
                                backgroundWorker.DoWork += new DoWorkEventHandler(backgroundWorker_DoWork_FullEvent);
                                {
                                    // Init
                                    BackgroundExecResult = ImportExecResult.Success;

                                    // Run
                                    backgroundWorker.RunWorkerAsync();
                                    // The worker ends the modal dialog with CloseOK on success or
                                    // CloseError on failure; a user close also returns here.
                                    if (progressForm.ShowProgress() == DialogResult.OK)
                                        ret = ImportExecResult.Success;
                                    else
                                    {
                                        // Cancel and wait for the worker before the shared
                                        // connection is touched again by the rollback below.
                                        if (backgroundWorker.IsBusy)
                                            backgroundWorker.CancelAsync();

                                        while (backgroundWorker.IsBusy)
                                            Application.DoEvents();

                                        // Still at Success means the worker did not fail, so the
                                        // early close is a user cancel.
                                        if (BackgroundExecResult == ImportExecResult.Success)
                                            ret = ImportExecResult.Error_Cancel;
                                        else
                                            ret = BackgroundExecResult;
                                    }
                                }
                            }
                            finally
                            {
                                backgroundWorker.DoWork -= new DoWorkEventHandler(backgroundWorker_DoWork_FullEvent);
                            }

                        }
                        else
                            ret = ImportExecResult.Error_EmptyFile;

                        // On failure, the rollback undoes this stage's transaction. The new
                        // transaction gives RemoveTempTable and the Commit below one to work in.
                        if (ret != ImportExecResult.Success)
                        {
                            dbTransaction.Rollback(); // 모든 Error 취소
                            dbTransaction = dbConnection.BeginTransaction();
                        }

                        // DB
                        RemoveTempTable();

                        // Committed on every outcome, so the temporary table never outlives the
                        // import.
                        dbTransaction.Commit();
                    }

                    dbConnection.Close();
                }

                // Resets the shared fields; nothing may use them after this stage.
                dbTransaction = null;
                dbConnection = null;
            }
            catch (Exception e_debug)
            {
                return ImportExecResult.Error_OleDB;
            }
            return ret;
        }

        /// <summary>
        /// Counts the distinct alarm numbers among rows whose key parses as "alarm-action"; for
        /// example, keys 5-00, 5-01, 5-02 and 7-00 give 2. Keys without a dash are ignored. Only
        /// the dictionary's keys are used, so its stored values play no part. Returns zero when the
        /// temporary table cannot be read.
        /// </summary>
        int CountFullEvent()
        {
            int maxCount = 0;
            using (OleDbCommand dbReaderCommand = dbConnection.CreateCommand())
            {
                dbReaderCommand.Transaction = dbTransaction;
                Dictionary<int, int> alarmList = new Dictionary<int, int>();

                try
                {
                    dbReaderCommand.CommandText = "SELECT [eventNo] FROM [" + TempTableName_Read + "];";
                    using (OleDbDataReader dbReader = dbReaderCommand.ExecuteReader())
                    {
                        while (dbReader.Read())
                        {
                            try
                            {
                                int alarmNumber = 0, actionNumber = 0;
                                // LoadEventNo catches its own conversion errors, so an unparsable
                                // key just falls through uncounted.
                                if (LoadEventNo(dbReader[0].ToString(), out alarmNumber, out actionNumber))
                                {
                                    if(alarmList.ContainsKey(alarmNumber))
                                        alarmList[alarmNumber] = alarmList[alarmNumber] + 1;
                                    else
                                        alarmList.Add(alarmNumber, 0);
                                }

                            }
                            catch (Exception e_debug)
                            {
                            }
                        }

                        // The number of keys, not the stored values, is the count.
                        maxCount = alarmList.Keys.Count;
                    }
                }
                catch (Exception e_debug)
                {
                    maxCount = 0;
                }
            }
            return maxCount;
        }

        // DoWork - Full Event
        private void backgroundWorker_DoWork_FullEvent(object sender, DoWorkEventArgs de)
        {
            // Worker body for the full layout. Rows are read in sheet order and grouped by alarm
            // number. A pending EventInfo collects the condition and actions of consecutive rows
            // with the same number and is flushed into eventDict when the number changes, and once
            // more after the last row. Rows for one alarm must therefore be adjacent. A later
            // group with the same number starts a new event: with OverWrite it replaces the
            // earlier one, and without it it is reported as a duplicate. A parse error marks the
            // whole group as failed.
            try
            {
                using (OleDbCommand dbReaderCommand = dbConnection.CreateCommand())
                {
                    dbReaderCommand.Transaction = dbTransaction;
                    dbReaderCommand.CommandText = "SELECT * FROM [" + TempTableName_Read + "];";
                    using (OleDbDataReader dbReader = dbReaderCommand.ExecuteReader())
                    {
                        // Counts flushed events for ReportProgress; SetEventInfo2Dictonary
                        // advances it.
                        int reportProgress = 0;
                        // Holds the alarm number of a group being skipped because of a duplicate
                        // or a parse error, or -1 while the current group is fine.
                        int errorAlarmID = -1;
                        EventInfo eventInfo = null;

                        while (dbReader.Read())
                        {
                            // Upper->Down
                            if (backgroundWorker.CancellationPending)
                            {
                                // Marks the worker as cancelled and throws the "Cancel" text that
                                // the outer catch recognises.
                                de.Cancel = true;
                                throw new Exception("Cancel");
                            }

                            int alarmNumber = 0, actionNumber = 0;
                            // Rows whose key is not "alarm-action" are ignored entirely and do not
                            // flush the pending event.
                            if (LoadEventNo(dbReader[0].ToString(), out alarmNumber, out actionNumber))
                            {
                                if (eventInfo != null)
                                {
                                    // A new alarm number ends the previous group, so that group is
                                    // flushed before this row is handled.
                                    if (eventInfo.AlarmID != alarmNumber)
                                    {
                                        // Insert eventInfo to eventDict(by Reference)
                                        SetEventInfo2Dictonary(ref eventInfo, ref eventDict, ref errorAlarmID, ref reportProgress);
                                    }
                                }

                                // 오류가 발견되었고 다음 번호로 넘어갔으면 
                                if (errorAlarmID >= 0 && errorAlarmID != alarmNumber)
                                    errorAlarmID = -1;

                                // 중복 경우 Stop
                                if (!OverWrite && eventDict.ContainsKey(alarmNumber) && errorAlarmID != alarmNumber)
                                {
                                    // Reached once per group whose number is already stored while
                                    // OverWrite is off. The marker set here stops the message
                                    // repeating for the group's other rows. The check just above
                                    // clears a marker left by an earlier group once a different
                                    // number arrives, a case the flush does not reset because no
                                    // event was pending.
                                    errorAlarmID = alarmNumber;
                                    SetErrorMessage_UnableAdd(alarmNumber);
                                }

                                // Alarm Info
                                if (errorAlarmID < 0 && errorAlarmID != alarmNumber)
                                {
                                    // Only groups without a recorded error get here. The event
                                    // object is created on the group's first usable row.
                                    if (eventInfo == null)
                                    {
                                        eventInfo = new EventInfo();
                                        eventInfo.AlarmID = alarmNumber;
                                    }

                                    try
                                    {
                                        string eventName = "";
                                        // Each row is tried as a condition first.
                                        // LoadConditionInfo returns null for anything other than
                                        // the four condition types, and the row is then read as an
                                        // action. A second condition row for the same alarm
                                        // replaces the first, together with the name.
                                        EventConditionInfo conditionInfo = LoadConditionInfo(dbReader, ref eventName);
                                        if (conditionInfo != null)
                                        {
                                            eventInfo.ConditionInfo = conditionInfo;
                                            eventInfo.EventName = eventName;
                                        }
                                        else
                                        {
                                            // Null for unknown or switched-off action types, so
                                            // such rows add nothing.
                                            EventActionInfo actionInfo = LoadActionInfo(dbReader);
                                            if (actionInfo != null)
                                                eventInfo.AddAction(actionInfo);
                                        }
                                    }
                                    catch (ImportParseException parser_e)
                                    {
                                        // The pending event stays in place but is discarded at the
                                        // next flush because errorAlarmID is set. Bit errors from
                                        // ON/OFF fields and Math errors go to the default branch,
                                        // which appends MoreInfo.
                                        errorAlarmID = alarmNumber;
                                        switch(parser_e.ErrorType)
                                        {
                                            case ImportParseException.CheckType.String:
                                                SetErrorMessage_IlligalString(alarmNumber, parser_e.Message);
                                                break;
                                            case ImportParseException.CheckType.Integer:
                                                SetErrorMessage_DataRangeError(alarmNumber, parser_e.Message);
                                                break;
                                            case ImportParseException.CheckType.Tag:
                                                SetErrorMessage_UnableAdd(alarmNumber, parser_e.Message + " not found.");
                                                break;
                                            case ImportParseException.CheckType.MathFormula:
                                                SetErrorMessage_MathFormulaError(alarmNumber);
                                                break;
                                            default:
                                                SetErrorMessage_UnableAdd(alarmNumber, parser_e.MoreInfo);
                                                break;
                                        }
                                    }
                                }
                            }
                        }

                        // Last eventInfo to eventDict(by Reference)
                        SetEventInfo2Dictonary(ref eventInfo, ref eventDict, ref errorAlarmID, ref reportProgress);
                    }

                    // Save
                    EventManage.SaveEventDictonary(eventDict, _manageLIB.ConnectionString);

                    // Reached after the final group, which no later change of number would end,
                    // has been flushed and the dictionary saved. A cancel or exception before the
                    // save leaves nothing from this run saved.
                    progressForm.CloseOK();
                }
            }
            catch (Exception e_debug)
            {
                // Catches the thrown cancel as well as database or unexpected failures, and stores
                // which one it was for the UI thread.
                BackgroundExecResult = (string.Compare(e_debug.Message, "Cancel") == 0) ? ImportExecResult.Error_Cancel : ImportExecResult.Error_OleDB;
                progressForm.CloseError();
            }
        }

        /// <summary>
        /// Stores a finished group and resets the caller's grouping state through the ref
        /// parameters. The event is added or replaced only when no error was recorded, a condition
        /// row was seen and the actions pass IsValidAction. An event with invalid actions is
        /// reported, while one without any condition is dropped without a message. Whenever an
        /// event was pending, progress advances by one, the unit CountFullEvent counts. A null
        /// eventInfo changes nothing, not even errorAlarmID.
        /// </summary>
        void SetEventInfo2Dictonary(ref EventInfo eventInfo, ref Dictionary<int, EventInfo> eventDict, ref int errorAlarmID, ref int i)
        {
            if (eventInfo != null)
            {
                if (errorAlarmID < 0)
                {
                    if (eventInfo.ConditionInfo != null)
                    {
                        if (eventInfo.IsValidAction)
                        {
                            eventInfo.SetEventType();

                            if (eventDict.ContainsKey(eventInfo.AlarmID))
                                eventDict[eventInfo.AlarmID] = eventInfo;
                            else
                                eventDict.Add(eventInfo.AlarmID, eventInfo);
                        }
                        else
                            SetErrorMessage_UnableAdd(eventInfo.AlarmID);
                    }
                }

                eventInfo = null;
                errorAlarmID = -1;

                i++;
                backgroundWorker.ReportProgress(i);
            }
        }

        /// <summary>
        /// Builds the base unable-to-add message for the alarm number, with any detail appended
        /// after a space, e.g. a tag-not-found note.
        /// </summary>
        void SetErrorMessage_UnableAdd(int alarmID, string moreInfo = "")
        {
            string error_message = _manageLIB.GetErrorMessage((short)ERROR_MESSAGE_1.UNABLE_TO_ADD_BECAUSE_OF_INSUFFICIENT_DATA, alarmID.ToString());
            if (moreInfo.Length > 0) error_message += (" " + moreInfo);
            SetErrorMessage(error_message);
        }

        /// <summary>
        /// Same lead message, followed by the library's illegal-string message for the named field.
        /// </summary>
        void SetErrorMessage_IlligalString(int alarmID, string propertyName)
        {
            SetErrorMessage(_manageLIB.GetErrorMessage((short)ERROR_MESSAGE_1.UNABLE_TO_ADD_BECAUSE_OF_INSUFFICIENT_DATA, alarmID.ToString())
                          + " "
                          + _manageLIB.GetErrorMessage((short)ERROR_MESSAGE_2.IS_AN_ILLEGAL_STRING, propertyName));
        }

        /// <summary>
        /// Same lead message, followed by the library's data-range message for the named field.
        /// </summary>
        void SetErrorMessage_DataRangeError(int alarmID, string propertyName)
        {
            SetErrorMessage(_manageLIB.GetErrorMessage((short)ERROR_MESSAGE_1.UNABLE_TO_ADD_BECAUSE_OF_INSUFFICIENT_DATA, alarmID.ToString())
                          + " "
                          + _manageLIB.GetErrorMessage((short)ERROR_MESSAGE_1.DATA_RANGE_ERROR, propertyName));
        }

        /// <summary>
        /// Same lead message, followed by a fixed formula-error note. The detailed text built in
        /// LoadActionInfo_Math is not included.
        /// </summary>
        void SetErrorMessage_MathFormulaError(int alarmID)
        {
            SetErrorMessage(_manageLIB.GetErrorMessage((short)ERROR_MESSAGE_1.UNABLE_TO_ADD_BECAUSE_OF_INSUFFICIENT_DATA, alarmID.ToString())
                          + " The Formula has an error.");
        }

        //---------------------------------------------------------------------------------
        // EventNo : "alarm-action"
        //---------------------------------------------------------------------------------
        bool LoadEventNo(string eventNo, out int alarmID, out int actionIndex)
        {
            // Splits an "alarm-action" key into its two numbers; for example, "12-03" gives 12 and
            // 3. The dash must not be the first character, so "12" and "-3" return false. Extra
            // parts are ignored, so "12-03-9" still gives 12 and 3. A part that does not convert
            // makes the method return false, and callers then ignore the out values.
            alarmID = 0;
            actionIndex = 0;
            try
            {
                if (eventNo.IndexOf('-') > 0)
                {
                    string[] parts = eventNo.Split(new char[] { '-' });
                    if (parts.Length >= 2)
                    {
                        alarmID = Convert.ToInt32(parts[0]);
                        actionIndex = Convert.ToInt32(parts[1]);
                        return true;
                    }
                }
            }
            catch (Exception e_debug)
            {
            }
            return false;
        }

        //---------------------------------------------------------------------------------
        // Condition
        //---------------------------------------------------------------------------------
        EventConditionInfo LoadConditionInfo(OleDbDataReader dbReader, ref string eventName)
        {
            // Reads the condition row of a full-layout event. Column 1 holds the condition type
            // and column 2 the event name; the type decides where its fields start: 3 for EventTag
            // and EventTagCombination, 8 for EventDate, 14 for EventScreen. Types are matched
            // case-sensitively. eventName is filled before the type is checked, but the worker
            // uses it only when a condition comes back. Parse errors propagate; other exceptions
            // and unmatched types return null, so the row is then tried as an action.
            try
            {
                int alarmNumber, actionNumber;
                if (LoadEventNo(dbReader[0].ToString(), out alarmNumber, out actionNumber))
                {
                    string eventType = dbReader[1].ToString();
                    eventName = dbReader[2].ToString();

                    if (string.Compare(eventType, "EventTag") == 0)
                        return LoadConditionInfo_Tag(dbReader, alarmNumber, 3);
                    if (string.Compare(eventType, "EventDate") == 0)
                        return LoadConditionInfo_Time(dbReader, alarmNumber, 8);
                    if (string.Compare(eventType, "EventScreen") == 0)
                        return LoadConditionInfo_Screen(dbReader, alarmNumber, 14);
                    if (string.Compare(eventType, "EventTagCombination") == 0)
                        return LoadConditionInfo_TagCombination(dbReader, alarmNumber, 3);
                }
            }
            catch (ImportParseException)
            {
                throw;
            }
            catch (Exception e_debug)
            {
            }
            return null;
        }

        /// <summary>
        /// Builds a tag condition from five columns starting at startIndex: tag name, data type
        /// code, alarm state, lower limit and upper limit. For a discrete tag the state is true
        /// only for an exact "ON", and no other text is rejected. Numeric tags need a known
        /// comparison. The limits are stored in every case, but checked only as far as the
        /// comparison uses them.
        /// </summary>
        EventConditionInfo_Tag LoadConditionInfo_Tag(OleDbDataReader dbReader, int alarmID, int startIndex)
        {
            EventConditionInfo_Tag conditionInfo = new EventConditionInfo_Tag();
            conditionInfo.AlarmID = alarmID;

            int index = startIndex;
            short tagID = ParseTag(dbReader, index++, "TagName", false, false);
            string tagDataType = ImportBase.ParseString(dbReader, index++, "TagDataType", int.MaxValue);
            // The third argument, false, makes an "A" code fail, so ASCII tags cannot drive a
            // condition.
            if (!CompareTagDataType(tagID, tagDataType, false))
                throw new ImportParseException("TagDataType", ImportParseException.CheckType.Integer, "");

            string alarmState = ImportBase.ParseString(dbReader, index++, "AlarmState", int.MaxValue);
            double limitMin = ImportBase.ParseDouble(dbReader, index++, "LimitMin", double.MinValue, double.MaxValue);
            double limitMax = ImportBase.ParseDouble(dbReader, index++, "LimitMax", double.MinValue, double.MaxValue);

            bool state = false;
            int expression = 0;
            // The tag's actual type, not the code in the sheet, decides how AlarmState is read.
            TagDataType dataType = (TagDataType)_manageLIB.GetTagDataTypeFromID(tagID);
            if (dataType == TagDataType.Discrete)
                state = string.Compare(alarmState, "ON") == 0;
            else
            {
                bool isRange = false;
                // Outside and Range match in any case; the operators must match exactly. The codes
                // are Outside 0, Range 1, = 2, <> 3, < 4, > 5, <= 6 and >= 7, so "range" gives 1
                // and "<=" gives 6.
                if (string.Compare(alarmState, "Outside", true) == 0)
                {
                    expression = 0;
                    isRange = true;
                }
                else if (string.Compare(alarmState, "Range", true) == 0)
                {
                    expression = 1;
                    isRange = true;
                }
                else if (string.Compare(alarmState, "=") == 0)
                    expression = 2;
                else if (string.Compare(alarmState, "<>") == 0)
                    expression = 3;
                else if (string.Compare(alarmState, "<") == 0)
                    expression = 4;
                else if (string.Compare(alarmState, ">") == 0)
                    expression = 5;
                else if (string.Compare(alarmState, "<=") == 0)
                    expression = 6;
                else if (string.Compare(alarmState, ">=") == 0)
                    expression = 7;
                else
                    throw new ImportParseException("AlarmState", ImportParseException.CheckType.String, "");

                // The range forms need both limits valid for the type and strictly ordered; limits
                // of 10 to 5 or 5 to 5 are rejected under LimitMax. A single comparison checks
                // only LimitMin.
                if (isRange)
                {
                    if (!_manageLIB.IsRangeNumeric(dataType, limitMin))
                        throw new ImportParseException("LimitMin", ImportParseException.CheckType.Integer, "");
                    if (!_manageLIB.IsRangeNumeric(dataType, limitMax))
                        throw new ImportParseException("LimitMax", ImportParseException.CheckType.Integer, "");
                    if (limitMin >= limitMax)
                        throw new ImportParseException("LimitMax", ImportParseException.CheckType.Integer, "");
                }
                else if (!_manageLIB.IsRangeNumeric(dataType, limitMin))
                    throw new ImportParseException("LimitMin", ImportParseException.CheckType.Integer, "");
            }

            conditionInfo.AlarmState = state;
            // Stored as the decimal text of the expression code, e.g. "5" for >. Discrete tags
            // keep 0.
            conditionInfo.ExprString = expression.ToString();
            conditionInfo.TagID = tagID;
            conditionInfo.LimitMin = limitMin;
            conditionInfo.LimitMax = limitMax;
            return conditionInfo;
        }

        /// <summary>
        /// Builds a date condition from six columns starting at startIndex: weekdays, start time,
        /// end time, all-day flag, repeat hours from 0 to 12 and repeat minutes from 0 to 59.
        /// </summary>
        EventConditionInfo_Time LoadConditionInfo_Time(OleDbDataReader dbReader, int alarmID, int startIndex)
        {
            EventConditionInfo_Time conditionInfo = new EventConditionInfo_Time();
            conditionInfo.AlarmID = alarmID;

            int index = startIndex;
            string weekString = ImportBase.ParseString(dbReader, index++, "Week", int.MaxValue);
            int week = 0;
            // Each listed day adds its bit, from SUN 1 up to SAT 64; for example, "MON, FRI" gives
            // 2 + 32 = 34. Names are compared case-sensitively and unknown names are ignored, so a
            // list with no recognised day leaves 0 and is rejected.
            foreach (string day in weekString.Split(new char[] { ',' }))
            {
                string dayName = day.Trim();
                if (string.Compare(dayName, "SUN") == 0)
                    week += 1;
                else if (string.Compare(dayName, "MON") == 0)
                    week += 2;
                else if (string.Compare(dayName, "TUE") == 0)
                    week += 4;
                else if (string.Compare(dayName, "WED") == 0)
                    week += 8;
                else if (string.Compare(dayName, "THU") == 0)
                    week += 16;
                else if (string.Compare(dayName, "FRI") == 0)
                    week += 32;
                else if (string.Compare(dayName, "SAT") == 0)
                    week += 64;
            }
            if (week == 0)
                throw new ImportParseException("Week", ImportParseException.CheckType.String, "");

            DateTime startTime = ParseDateTime(dbReader, index++, "StartTime");
            DateTime endTime = ParseDateTime(dbReader, index++, "EndTime");
            bool allDayEvent = ImportBase.ParseBool(dbReader, index++, "AllDayEvent");
            int everyHour = ImportBase.ParseInt(dbReader, index++, "EveryHour", 0, 12);
            int everyMin = ImportBase.ParseInt(dbReader, index++, "EveryMin", 0, 59);
            // The repeat interval cannot be zero: 0 hours and 15 minutes passes, but 0 and 0 fails
            // under EveryMin.
            if (everyHour == 0 && everyMin == 0)
                throw new ImportParseException("EveryMin", ImportParseException.CheckType.Integer, "");

            conditionInfo.Week = week;
            // Times are stored with an unpadded hour and two-digit minutes, e.g. 9:05 or 14:30.
            conditionInfo.StartTime = startTime.ToString("H:mm").Trim();
            conditionInfo.EndTime = endTime.ToString("H:mm").Trim();
            conditionInfo.AllDayEvent = allDayEvent;
            conditionInfo.EveryHour = everyHour;
            conditionInfo.EveryMin = everyMin;
            return conditionInfo;
        }

        /// <summary>
        /// Builds a screen condition from two columns. The first is a screen number from 1 to 9999
        /// that must be a project screen. The second is "Opened" (0) or "Closed" (1), matched
        /// exactly.
        /// </summary>
        EventConditionInfo_Screen LoadConditionInfo_Screen(OleDbDataReader dbReader, int alarmID, int startIndex)
        {
            EventConditionInfo_Screen conditionInfo = new EventConditionInfo_Screen();
            conditionInfo.AlarmID = alarmID;

            int index = startIndex;
            int screenNumber = ImportBase.ParseInt(dbReader, index++, "ScreenNumber", 1, 9999);
            if (!screenInfoList.ContainsKey(screenNumber))
                throw new ImportParseException("ScreenNumber", ImportParseException.CheckType.Integer, "");

            int whenScreenIs = 0;
            string whenScreenIsString = ImportBase.ParseString(dbReader, index++, "WhenScreenIs", int.MaxValue);
            if (string.Compare(whenScreenIsString, "Opened") == 0)
                whenScreenIs = 0;
            else if (string.Compare(whenScreenIsString, "Closed") == 0)
                whenScreenIs = 1;
            else
                throw new ImportParseException("WhenScreenIs", ImportParseException.CheckType.String, "");

            conditionInfo.ScreenNumber = screenNumber;
            conditionInfo.WhenScreenIs = whenScreenIs;
            return conditionInfo;
        }

        /// <summary>
        /// Builds a combined tag condition from a count of 2 to 4 conditions, a combination type of
        /// 1 to 11, then five columns per condition. The object's ConditionNum is read after
        /// CombinationType is assigned, and the sheet's count must equal it or the row fails under
        /// ConditionNum. Starting at column 3, the conditions occupy columns 5 to 9, 10 to 14 and
        /// so on, because each call advances the shared index by five.
        /// </summary>
        EventConditionInfo_TagCombination LoadConditionInfo_TagCombination(OleDbDataReader dbReader, int alarmID, int startIndex)
        {
            EventConditionInfo_TagCombination conditionInfo = new EventConditionInfo_TagCombination();
            conditionInfo.AlarmID = alarmID;

            int index = startIndex;
            int conditionNum = ImportBase.ParseInt(dbReader, index++, "ConditionNum", 2, 4);
            int combinationType = ImportBase.ParseInt(dbReader, index++, "CombinationType", 1, 11);
            conditionInfo.CombinationType = combinationType;
            if (conditionInfo.ConditionNum != conditionNum)
                throw new ImportParseException("ConditionNum", ImportParseException.CheckType.Integer, "");

            for (int i = 0; i < conditionNum; i++)
            {
                // Each slot gets a fresh object, which the helper fills through a reference to the
                // array element.
                conditionInfo.TagTriggerList[i] = new EventConditionInfo_Tag();
                LoadConditionInfo_TagCombination_SubFunc(dbReader, ref conditionInfo.TagTriggerList[i], ref index, i + 1);
            }
            return conditionInfo;
        }

        /// <summary>
        /// Reads one sub-condition under the same rules as LoadConditionInfo_Tag. The tag, type and
        /// limit field names carry the condition's 1-based number as a suffix, e.g. "LimitMax2".
        /// index is left five columns further on for the next call.
        /// </summary>
        void LoadConditionInfo_TagCombination_SubFunc(OleDbDataReader dbReader, ref EventConditionInfo_Tag conditionInfo, ref int index, int conditionIndex)
        {
            string suffix = conditionIndex.ToString();

            short tagID = ParseTag(dbReader, index++, "TagName" + suffix, false, false);
            string tagDataType = ImportBase.ParseString(dbReader, index++, "TagDataType" + suffix, int.MaxValue);
            if (!CompareTagDataType(tagID, tagDataType, false))
                throw new ImportParseException("TagDataType" + suffix, ImportParseException.CheckType.Integer, "");

            string alarmState = ImportBase.ParseString(dbReader, index++, "AlarmState" + suffix, int.MaxValue);
            double limitMin = ImportBase.ParseDouble(dbReader, index++, "LimitMin" + suffix, double.MinValue, double.MaxValue);
            double limitMax = ImportBase.ParseDouble(dbReader, index++, "LimitMax" + suffix, double.MinValue, double.MaxValue);

            bool state = false;
            int expression = 0;
            // As in the single tag condition, the tag's real type decides whether the state or a
            // comparison is read.
            TagDataType dataType = (TagDataType)_manageLIB.GetTagDataTypeFromID(tagID);
            if (dataType == TagDataType.Discrete)
                state = string.Compare(alarmState, "ON") == 0;
            else
            {
                bool isRange = false;
                if (string.Compare(alarmState, "Outside", true) == 0)
                {
                    expression = 0;
                    isRange = true;
                }
                else if (string.Compare(alarmState, "Range", true) == 0)
                {
                    expression = 1;
                    isRange = true;
                }
                else if (string.Compare(alarmState, "=") == 0)
                    expression = 2;
                else if (string.Compare(alarmState, "<>") == 0)
                    expression = 3;
                else if (string.Compare(alarmState, "<") == 0)
                    expression = 4;
                else if (string.Compare(alarmState, ">") == 0)
                    expression = 5;
                else if (string.Compare(alarmState, "<=") == 0)
                    expression = 6;
                else if (string.Compare(alarmState, ">=") == 0)
                    expression = 7;
                else
                    throw new ImportParseException("AlarmState", ImportParseException.CheckType.String, "");

                if (isRange)
                {
                    if (!_manageLIB.IsRangeNumeric(dataType, limitMin))
                        throw new ImportParseException("LimitMin" + suffix, ImportParseException.CheckType.Integer, "");
                    if (!_manageLIB.IsRangeNumeric(dataType, limitMax))
                        throw new ImportParseException("LimitMax" + suffix, ImportParseException.CheckType.Integer, "");
                    if (limitMin >= limitMax)
                        throw new ImportParseException("LimitMax" + suffix, ImportParseException.CheckType.Integer, "");
                }
                else if (!_manageLIB.IsRangeNumeric(dataType, limitMin))
                    throw new ImportParseException("LimitMin" + suffix, ImportParseException.CheckType.Integer, "");
            }

            conditionInfo.AlarmState = state;
            conditionInfo.ExprString = expression.ToString();
            conditionInfo.TagID = tagID;
            conditionInfo.LimitMin = limitMin;
            conditionInfo.LimitMax = limitMax;
        }

        //---------------------------------------------------------------------------------
        // Action
        //---------------------------------------------------------------------------------
        EventActionInfo LoadActionInfo(OleDbDataReader dbReader)
        {
            // Reads an action row of a full-layout event. Column 1 holds the action type, matched
            // case-sensitively, and every action type reads its fields from column 2. A type is
            // accepted only when its switch in ActionTypeArgs is on; switched-off or unknown types
            // return null, and the row is dropped without a message. Parse errors propagate to the
            // worker, while other exceptions return null.
            try
            {
                int alarmNumber, actionNumber;
                if (LoadEventNo(dbReader[0].ToString(), out alarmNumber, out actionNumber))
                {
                    string actionType = dbReader[1].ToString();

                    if (ActionTypeArgs.Action_Alarm && string.Compare(actionType, "Alarm") == 0)
                        return LoadActionInfo_Alarm(dbReader, alarmNumber, 2);
                    if (ActionTypeArgs.Action_Tag && string.Compare(actionType, "Tag") == 0)
                        return LoadActionInfo_Tag(dbReader, alarmNumber, 2);
                    if (ActionTypeArgs.Action_TagCopy && string.Compare(actionType, "TagCopy") == 0)
                        return LoadActionInfo_TagCopy(dbReader, alarmNumber, 2);
                    if (ActionTypeArgs.Action_Mail && string.Compare(actionType, "Mail") == 0)
                        return LoadActionInfo_Mail(dbReader, alarmNumber, 2);
                    if (ActionTypeArgs.Action_FTP && string.Compare(actionType, "FTP") == 0)
                        return LoadActionInfo_FTP(dbReader, alarmNumber, 2);
                    if (ActionTypeArgs.Action_Sound && string.Compare(actionType, "Sound") == 0)
                        return LoadActionInfo_Sound(dbReader, alarmNumber, 2);
                    if (ActionTypeArgs.Action_ScreenCapture && string.Compare(actionType, "ScreenCapture") == 0)
                        return LoadActionInfo_ScreenCapture(dbReader, alarmNumber, 2);
                    if (ActionTypeArgs.Action_Backlight && string.Compare(actionType, "Backlight") == 0)
                        return LoadActionInfo_Backlight(dbReader, alarmNumber, 2);
                    if (ActionTypeArgs.Action_ScreenChange && string.Compare(actionType, "ScreenChange") == 0)
                        return LoadActionInfo_ScreenChange(dbReader, alarmNumber, 2);
                    if (ActionTypeArgs.Action_MessageBox && string.Compare(actionType, "MessageBox") == 0)
                        return LoadActionInfo_MessageBox(dbReader, alarmNumber, 2);
                    if (ActionTypeArgs.Action_Math && string.Compare(actionType, "Math") == 0)
                        return LoadActionInfo_Math(dbReader, alarmNumber, 2);
                }
            }
            catch (ImportParseException)
            {
                throw;
            }
            catch (Exception e_debug)
            {
            }
            return null;
        }

        /// <summary>
        /// Builds an alarm action from eighteen columns starting at startIndex: Valid, nine texts,
        /// Log, Confirmation, AlarmSave, AlarmDisplay, text and back colours from 0 to 127, and the
        /// two blink flags. The simple layout calls it at column 13 and the full layout at column
        /// 2.
        /// </summary>
        EventActionInfo_Alarm LoadActionInfo_Alarm(OleDbDataReader dbReader, int alarmID, int startIndex)
        {
            EventActionInfo_Alarm actionInfo = new EventActionInfo_Alarm();
            actionInfo.AlarmID = alarmID;

            int index = startIndex;
            actionInfo.ActionEnable = ImportBase.ParseBool(dbReader, index++, "Valid");

            string[] texts = new string[9];
            // Each text is limited by _MaxLength_Alarm and _MaxEmbedded_Alarm, which Import sets
            // before parsing starts.
            for (int i = 0; i < 9; i++)
                texts[i] = ParseEmbeddedString(dbReader, index++, "Text" + (i + 1).ToString(), _MaxLength_Alarm, _MaxEmbedded_Alarm);

            bool log = ImportBase.ParseBool(dbReader, index++, "Log");
            bool confirmation = ImportBase.ParseBool(dbReader, index++, "Confirmation");
            bool alarmSave = ImportBase.ParseBool(dbReader, index++, "AlarmSave");
            bool alarmDisplay = ImportBase.ParseBool(dbReader, index++, "AlarmDisplay");
            int alarmTextColor = ImportBase.ParseInt(dbReader, index++, "AlarmTextColor", 0, 127);
            int alarmBackColor = ImportBase.ParseInt(dbReader, index++, "AlarmBackColor", 0, 127);
            bool alarmTextBlink = ImportBase.ParseBool(dbReader, index++, "AlarmTextBlink");
            bool alarmBackBlink = ImportBase.ParseBool(dbReader, index++, "AlarmBackBlink");

            actionInfo.Text = "";
            // The nine texts are joined with a tab after each one, including the last; "Hi"
            // followed by eight empty texts gives "Hi" and nine tabs.
            foreach (string text in texts)
                actionInfo.Text = actionInfo.Text + text + "\t";
            actionInfo.Log = log;
            actionInfo.Confirmation = confirmation;
            actionInfo.AlarmSave = alarmSave;
            actionInfo.AlarmDisplay = alarmDisplay;
            actionInfo.AlarmTextColor = alarmTextColor;
            actionInfo.AlarmBackColor = alarmBackColor;
            actionInfo.AlarmTextBlink = alarmTextBlink;
            actionInfo.AlarmBackBlink = alarmBackBlink;
            return actionInfo;
        }

        /// <summary>
        /// Builds a tag write action from seven columns: Valid, TagName, TagDataType, WriteState, a
        /// WriteValue of up to 128 characters, the display DataType and ByteSwap. The data type
        /// code may be ASCII here. The display text must fit the tag's type and gives the codes
        /// Discrete 0, Signed Decimal 0, Unsigned Decimal 1, Octal 2, Hex 3, BCD 4, Floating Point
        /// 5 and Ascii String 6.
        /// </summary>
        EventActionInfo_Tag LoadActionInfo_Tag(OleDbDataReader dbReader, int alarmID, int startIndex)
        {
            EventActionInfo_Tag actionInfo = new EventActionInfo_Tag();
            actionInfo.AlarmID = alarmID;

            int index = startIndex;
            actionInfo.ActionEnable = ImportBase.ParseBool(dbReader, index++, "Valid");

            short tagID = ParseTag(dbReader, index++, "TagName", false, true);
            string tagDataType = ImportBase.ParseString(dbReader, index++, "TagDataType", int.MaxValue);
            if (!CompareTagDataType(tagID, tagDataType, true))
                throw new ImportParseException("TagDataType", ImportParseException.CheckType.Integer, "");

            bool writeState = false;
            string writeStateString = ImportBase.ParseString(dbReader, index++, "WriteState", int.MaxValue);
            // WriteState must be exactly ON or OFF for every tag type. Anything else is a Bit
            // error, which the worker reports through its default branch.
            if (string.Compare(writeStateString, "ON") == 0)
                writeState = true;
            else if (string.Compare(writeStateString, "OFF") == 0)
                writeState = false;
            else
                throw new ImportParseException("WriteState", ImportParseException.CheckType.Bit, "");

            string writeValue = ImportBase.ParseString(dbReader, index++, "WriteValue", 128);

            int displayType = 0;
            string displayTypeString = ImportBase.ParseString(dbReader, index++, "DataType", int.MaxValue);
            TagDataType dataType = (TagDataType)_manageLIB.GetTagDataTypeFromID(tagID);
            if (dataType == TagDataType.Discrete)
            {
                if (string.Compare(displayTypeString, "Discrete") != 0)
                    throw new ImportParseException("DataType", ImportParseException.CheckType.String, "");
                displayType = 0;
            }
            else if (dataType == TagDataType.Ascii)
            {
                if (string.Compare(displayTypeString, "Ascii String") != 0)
                    throw new ImportParseException("DataType", ImportParseException.CheckType.String, "");
                displayType = 6;
            }
            else
            {
                // Numeric tags need a WriteValue that converts to a number within the tag's range,
                // and this is checked before the display type. Even an Octal or Hex display
                // therefore needs a value such as 255 rather than FF.
                double numericValue = 0d;
                try
                {
                    numericValue = Convert.ToDouble(writeValue);
                }
                catch
                {
                    throw new ImportParseException("WriteValue", ImportParseException.CheckType.Integer, "");
                }
                if (!_manageLIB.IsRangeNumeric(dataType, numericValue))
                    throw new ImportParseException("WriteValue", ImportParseException.CheckType.Integer, "");

                switch (dataType)
                {
                    case TagDataType.BCD16:
                    case TagDataType.BCD32:
                        if (string.Compare(displayTypeString, "BCD") != 0)
                            throw new ImportParseException("DataType", ImportParseException.CheckType.String, "");
                        displayType = 4;
                        break;
                    case TagDataType.Signed16:
                    case TagDataType.Signed32:
                        if (string.Compare(displayTypeString, "Signed Decimal") != 0)
                            throw new ImportParseException("DataType", ImportParseException.CheckType.String, "");
                        displayType = 0;
                        break;
                    case TagDataType.Float32:
                        if (string.Compare(displayTypeString, "Floating Point") != 0)
                            throw new ImportParseException("DataType", ImportParseException.CheckType.String, "");
                        displayType = 5;
                        break;
                    case TagDataType.Unsigned16:
                    case TagDataType.Unsigned32:
                        // Unsigned tags are the only ones with a choice of display: Unsigned
                        // Decimal, Octal or Hex.
                        if (string.Compare(displayTypeString, "Unsigned Decimal") == 0)
                            displayType = 1;
                        else if (string.Compare(displayTypeString, "Octal") == 0)
                            displayType = 2;
                        else if (string.Compare(displayTypeString, "Hex") == 0)
                            displayType = 3;
                        else
                            throw new ImportParseException("DataType", ImportParseException.CheckType.String, "");
                        break;
                }
            }

            bool byteSwap = ImportBase.ParseBool(dbReader, index++, "ByteSwap");

            actionInfo.TagID = tagID;
            actionInfo.DataType = displayType;
            actionInfo.WriteState = writeState;
            actionInfo.WriteValue = writeValue;
            actionInfo.ByteSwap = byteSwap;
            return actionInfo;
        }

        /// <summary>
        /// Builds a tag copy action from seven columns: Valid, source tag and type code,
        /// destination tag and type code, and the two byte-swap flags. Both codes must match their
        /// tags, with ASCII allowed, and the two tags must share one data type. Copying a U16 tag
        /// into an S16 tag, for example, is rejected under DstTagDataType.
        /// </summary>
        EventActionInfo_TagCopy LoadActionInfo_TagCopy(OleDbDataReader dbReader, int alarmID, int startIndex)
        {
            EventActionInfo_TagCopy actionInfo = new EventActionInfo_TagCopy();
            actionInfo.AlarmID = alarmID;

            int index = startIndex;
            actionInfo.ActionEnable = ImportBase.ParseBool(dbReader, index++, "Valid");

            short srcTagID = ParseTag(dbReader, index++, "SrcTagName", false, false);
            string srcTagDataType = ImportBase.ParseString(dbReader, index++, "SrcTagDataType", int.MaxValue);
            if (!CompareTagDataType(srcTagID, srcTagDataType, true))
                throw new ImportParseException("SrcTagDataType", ImportParseException.CheckType.Integer, "SrcTagName not found.");

            short dstTagID = ParseTag(dbReader, index++, "DstTagName", false, true);
            string dstTagDataType = ImportBase.ParseString(dbReader, index++, "DstTagDataType", int.MaxValue);
            if (!CompareTagDataType(dstTagID, dstTagDataType, true))
                throw new ImportParseException("DstTagDataType", ImportParseException.CheckType.Integer, "DstTagName not found.");

            if (_manageLIB.GetTagDataTypeFromID(srcTagID) != _manageLIB.GetTagDataTypeFromID(dstTagID))
                throw new ImportParseException("DstTagDataType", ImportParseException.CheckType.Integer, "DstTagName not found.");

            bool srcByteSwap = ImportBase.ParseBool(dbReader, index++, "SrcByteSwap");
            bool dstByteSwap = ImportBase.ParseBool(dbReader, index++, "DstByteSwap");

            actionInfo.SrcTagID = srcTagID;
            actionInfo.DstTagID = dstTagID;
            actionInfo.SrcByteSwap = srcByteSwap;
            actionInfo.DstByteSwap = dstByteSwap;
            return actionInfo;
        }

        /// <summary>
        /// Builds a mail action from twenty-one columns: Valid, SendAddress, nine titles of up to
        /// 256 characters, nine messages of up to 400 and AttachedFileInfo. Titles and messages are
        /// each joined with a trailing tab per item, as with the alarm texts.
        /// </summary>
        EventActionInfo_Mail LoadActionInfo_Mail(OleDbDataReader dbReader, int alarmID, int startIndex)
        {
            // Loaded before SendAddress is parsed, because ParseSendAddress bounds the "No.n"
            // numbers by this list's count.
            if (_eventMailList == null)
                _eventMailList = MailAddressStruct.LoadMailAddressList(_manageLIB.ConnectionString);

            EventActionInfo_Mail actionInfo = new EventActionInfo_Mail();
            actionInfo.AlarmID = alarmID;

            int index = startIndex;
            actionInfo.ActionEnable = ImportBase.ParseBool(dbReader, index++, "Valid");

            string sendAddress = ParseSendAddress(ImportBase.ParseString(dbReader, index++, "SendAddress", int.MaxValue), false);

            string[] titles = new string[9];
            for (int i = 0; i < 9; i++)
                titles[i] = ParseEmbeddedString(dbReader, index++, "Title" + (i + 1).ToString(), 256);

            string[] messages = new string[9];
            for (int i = 0; i < 9; i++)
                messages[i] = ParseEmbeddedString(dbReader, index++, "Message" + (i + 1).ToString(), 400);

            // In mail mode only the first line of the cell is read.
            string attachedFileInfo = ParseAttachedFileInfo(ImportBase.ParseString(dbReader, index++, "AttachedFileInfo", int.MaxValue), true);

            actionInfo.SendAddress = sendAddress;
            actionInfo.Title = "";
            foreach (string title in titles)
                actionInfo.Title = actionInfo.Title + title + "\t";
            actionInfo.Message = "";
            foreach (string message in messages)
                actionInfo.Message = actionInfo.Message + message + "\t";
            actionInfo.AttachedFileInfo = attachedFileInfo;
            return actionInfo;
        }

        /// <summary>
        /// Builds an FTP action from Valid, a SendAddress checked against the FTP address list, and
        /// SendFileInfo. Unlike the mail attachment, SendFileInfo may list several lines.
        /// </summary>
        EventActionInfo_FTP LoadActionInfo_FTP(OleDbDataReader dbReader, int alarmID, int startIndex)
        {
            if (_eventFTPList == null)
                _eventFTPList = FTPAddressStruct.LoadFTPAddressList(_manageLIB.ConnectionString);

            EventActionInfo_FTP actionInfo = new EventActionInfo_FTP();
            actionInfo.AlarmID = alarmID;

            int index = startIndex;
            actionInfo.ActionEnable = ImportBase.ParseBool(dbReader, index++, "Valid");

            string sendAddress = ParseSendAddress(ImportBase.ParseString(dbReader, index++, "SendAddress", int.MaxValue), true);
            string sendFileInfo = ParseAttachedFileInfo(ImportBase.ParseString(dbReader, index++, "SendFileInfo", int.MaxValue), false);

            actionInfo.SendAddress = sendAddress;
            actionInfo.SendFileInfo = sendFileInfo;
            return actionInfo;
        }

        /// <summary>
        /// Builds a sound action from Valid, a file name checked by ParseFileName with "wav" as its
        /// last argument, and a repeat count from 0 to 10.
        /// </summary>
        EventActionInfo_Sound LoadActionInfo_Sound(OleDbDataReader dbReader, int alarmID, int startIndex)
        {
            EventActionInfo_Sound actionInfo = new EventActionInfo_Sound();
            actionInfo.AlarmID = alarmID;

            int index = startIndex;
            actionInfo.ActionEnable = ImportBase.ParseBool(dbReader, index++, "Valid");

            string soundFile = ParseFileName(dbReader, index++, "SoundFile", "wav");
            int soundRepeat = ImportBase.ParseInt(dbReader, index++, "SoundRepeat", 0, 10);

            actionInfo.SoundFile = soundFile;
            actionInfo.SoundRepeat = soundRepeat;
            return actionInfo;
        }

        /// <summary>
        /// Builds a screen capture action from Valid, a screen number from 0 to 9999 and a
        /// non-empty SaveFileName. 0 is accepted without a lookup; any other number must be a
        /// project screen.
        /// </summary>
        EventActionInfo_ScreenCapture LoadActionInfo_ScreenCapture(OleDbDataReader dbReader, int alarmID, int startIndex)
        {
            EventActionInfo_ScreenCapture actionInfo = new EventActionInfo_ScreenCapture();
            actionInfo.AlarmID = alarmID;

            int index = startIndex;
            actionInfo.ActionEnable = ImportBase.ParseBool(dbReader, index++, "Valid");

            int screenNumber = ImportBase.ParseInt(dbReader, index++, "ScreenNumber", 0, 9999);
            if (screenNumber != 0 && !screenInfoList.ContainsKey(screenNumber))
                throw new ImportParseException("ScreenNumber", ImportParseException.CheckType.Integer, "");

            string saveFileName = ImportBase.ParseString(dbReader, index++, "SaveFileName", int.MaxValue);
            if (saveFileName.Length <= 0)
                throw new ImportParseException("SaveFileName", ImportParseException.CheckType.String, "");

            actionInfo.ScreenNumber = screenNumber;
            actionInfo.SaveFileName = saveFileName;
            return actionInfo;
        }

        /// <summary>
        /// Builds a backlight action from Valid plus ON or OFF, matched exactly. Other text is a
        /// Bit error, which the worker reports through its default branch.
        /// </summary>
        EventActionInfo_Backlight LoadActionInfo_Backlight(OleDbDataReader dbReader, int alarmID, int startIndex)
        {
            EventActionInfo_Backlight actionInfo = new EventActionInfo_Backlight();
            actionInfo.AlarmID = alarmID;

            int index = startIndex;
            actionInfo.ActionEnable = ImportBase.ParseBool(dbReader, index++, "Valid");

            bool backlight = false;
            string backlightString = ImportBase.ParseString(dbReader, index++, "Backlight", int.MaxValue);
            if (string.Compare(backlightString, "ON") == 0)
                backlight = true;
            else if (string.Compare(backlightString, "OFF") == 0)
                backlight = false;
            else
                throw new ImportParseException("Backlight", ImportParseException.CheckType.Bit, "");

            actionInfo.Backlight = backlight;
            return actionInfo;
        }

        /// <summary>
        /// Builds a screen change action. Three fixed texts map to negative codes: "Power Up
        /// Screen" -1, "Forward Screen" -2 and "Previous Screen" -3. Any other text must be a whole
        /// number from 1 to 9999 naming a project screen, so "12" gives 12 while "0" or "Home" is
        /// rejected.
        /// </summary>
        EventActionInfo_ScreenChange LoadActionInfo_ScreenChange(OleDbDataReader dbReader, int alarmID, int startIndex)
        {
            EventActionInfo_ScreenChange actionInfo = new EventActionInfo_ScreenChange();
            actionInfo.AlarmID = alarmID;

            int index = startIndex;
            actionInfo.ActionEnable = ImportBase.ParseBool(dbReader, index++, "Valid");

            string screenChange = ImportBase.ParseString(dbReader, index++, "ScreenChange", int.MaxValue);
            if (string.Compare(screenChange, "Power Up Screen") == 0)
                actionInfo.ScreenChange = -1;
            else if (string.Compare(screenChange, "Forward Screen") == 0)
                actionInfo.ScreenChange = -2;
            else if (string.Compare(screenChange, "Previous Screen") == 0)
                actionInfo.ScreenChange = -3;
            else
            {
                int screenNumber = 0;
                try
                {
                    screenNumber = Convert.ToInt32(screenChange);
                }
                catch
                {
                    throw new ImportParseException("ScreenChange", ImportParseException.CheckType.Integer, "");
                }
                if (screenNumber < 1 || screenNumber > 9999 || !screenInfoList.ContainsKey(screenNumber))
                    throw new ImportParseException("ScreenChange", ImportParseException.CheckType.Integer, "");

                actionInfo.ScreenChange = screenNumber;
            }
            return actionInfo;
        }

        /// <summary>
        /// Builds a message box action from twenty columns: Valid, Icon, nine titles and nine
        /// texts. Icon codes are INFORMATION 0, QUESTION 1, EXCLAMATION 2 and ERROR 3, matched
        /// exactly. Titles are read as plain strings and texts go through ParseEmbeddedString; both
        /// are limited to 256 characters and joined with a trailing tab per item.
        /// </summary>
        EventActionInfo_MessageBox LoadActionInfo_MessageBox(OleDbDataReader dbReader, int alarmID, int startIndex)
        {
            EventActionInfo_MessageBox actionInfo = new EventActionInfo_MessageBox();
            actionInfo.AlarmID = alarmID;

            int index = startIndex;
            actionInfo.ActionEnable = ImportBase.ParseBool(dbReader, index++, "Valid");

            int icon = 0;
            string iconString = ImportBase.ParseString(dbReader, index++, "Icon", int.MaxValue);
            if (string.Compare(iconString, "INFORMATION") == 0)
                icon = 0;
            else if (string.Compare(iconString, "QUESTION") == 0)
                icon = 1;
            else if (string.Compare(iconString, "EXCLAMATION") == 0)
                icon = 2;
            else if (string.Compare(iconString, "ERROR") == 0)
                icon = 3;
            else
                throw new ImportParseException("Icon", ImportParseException.CheckType.String, "");

            string[] titles = new string[9];
            for (int i = 0; i < 9; i++)
                titles[i] = ImportBase.ParseString(dbReader, index++, "Title" + (i + 1).ToString(), 256);

            string[] texts = new string[9];
            for (int i = 0; i < 9; i++)
                texts[i] = ParseEmbeddedString(dbReader, index++, "Text" + (i + 1).ToString(), 256);

            actionInfo.Icon = icon;
            actionInfo.Title = "";
            foreach (string title in titles)
                actionInfo.Title = actionInfo.Title + title + "\t";
            actionInfo.Text = "";
            foreach (string text in texts)
                actionInfo.Text = actionInfo.Text + text + "\t";
            return actionInfo;
        }

        /// <summary>
        /// Builds a math action from Valid, TagName, DataType and Formula. A DataType of "Hex" in
        /// any case turns on hex mode; any other text leaves it off. The formula is converted by
        /// UIMathTextBox.ParseFormulaForImport into a stored form and a display form. A failure
        /// there becomes a MathFormula error, which the worker reports with its fixed formula note.
        /// </summary>
        EventActionInfo_Math LoadActionInfo_Math(OleDbDataReader dbReader, int alarmID, int startIndex)
        {
            EventActionInfo_Math actionInfo = new EventActionInfo_Math();
            actionInfo.AlarmID = alarmID;

            int index = startIndex;
            actionInfo.ActionEnable = ImportBase.ParseBool(dbReader, index++, "Valid");

            short tagID = ParseTag(dbReader, index++, "TagName", false, true);
            bool isHexMode = false;
            string formulaText = "";
            try
            {
                string dataType = ImportBase.ParseString(dbReader, index++, "DataType", int.MaxValue);
                isHexMode = string.Compare(dataType, "Hex", true) == 0;
                formulaText = ImportBase.ParseString(dbReader, index++, "Formula", int.MaxValue);
            }
            catch (ParseFormulaException formula_e)
            {
                throw new ImportParseException(formula_e.Message, ImportParseException.CheckType.Math, "");
            }

            TAGINFO tagInfo = _manageLIB.GetTagInfoFromID(tagID, false);
            // Only tags in the numeric group can receive a formula result; any other tag is a Tag
            // error for TagName.
            if (!_manageLIB.CompareTagDataType(tagInfo, TagGroup.Numeric))
                throw new ImportParseException("TagName", ImportParseException.CheckType.Tag, "");

            actionInfo.TagID = tagID;
            actionInfo.IsHexMode = isHexMode;
            try
            {
                string formula = "";
                string formulaDisplay = "";
                UIMathTextBox.ParseFormulaForImport(_manageLIB, formulaText, isHexMode, ref formula, ref formulaDisplay);
                actionInfo.Formula = formula;
                actionInfo.FormulaDisplay = formulaDisplay;
            }
            catch (ParseFormulaException formula_e)
            {
                string errorMessage = formula_e.GetErrorMessage(_manageLIB);
                throw new ImportParseException(errorMessage, ImportParseException.CheckType.MathFormula, "");
            }
            return actionInfo;
        }

        //---------------------------------------------------------------------------------
        // Helper
        //---------------------------------------------------------------------------------
        bool CompareTagDataType(short tagID, string tagDataType, bool isAsciiAllow = true)
        {
            // Checks the sheet's type code against the tag's real data type. The codes D, B16,
            // B32, U16, U32, S16, S32, F32 and A are matched case-sensitively, and "A" passes only
            // when isAsciiAllow is true. An unknown code, a mismatch such as "U16" for a Signed16
            // tag, or an exception returns false.
            try
            {
                if (string.Compare(tagDataType, "D") == 0)
                    return (TagDataType)_manageLIB.GetTagDataTypeFromID(tagID) == TagDataType.Discrete;
                if (string.Compare(tagDataType, "B16") == 0)
                    return (TagDataType)_manageLIB.GetTagDataTypeFromID(tagID) == TagDataType.BCD16;
                if (string.Compare(tagDataType, "B32") == 0)
                    return (TagDataType)_manageLIB.GetTagDataTypeFromID(tagID) == TagDataType.BCD32;
                if (string.Compare(tagDataType, "U16") == 0)
                    return (TagDataType)_manageLIB.GetTagDataTypeFromID(tagID) == TagDataType.Unsigned16;
                if (string.Compare(tagDataType, "U32") == 0)
                    return (TagDataType)_manageLIB.GetTagDataTypeFromID(tagID) == TagDataType.Unsigned32;
                if (string.Compare(tagDataType, "S16") == 0)
                    return (TagDataType)_manageLIB.GetTagDataTypeFromID(tagID) == TagDataType.Signed16;
                if (string.Compare(tagDataType, "S32") == 0)
                    return (TagDataType)_manageLIB.GetTagDataTypeFromID(tagID) == TagDataType.Signed32;
                if (string.Compare(tagDataType, "F32") == 0)
                    return (TagDataType)_manageLIB.GetTagDataTypeFromID(tagID) == TagDataType.Float32;
                if (string.Compare(tagDataType, "A") == 0)
                    return isAsciiAllow && (TagDataType)_manageLIB.GetTagDataTypeFromID(tagID) == TagDataType.Ascii;
            }
            catch (Exception e_debug)
            {
            }
            return false;
        }

        /// <summary>
        /// Turns a comma-separated list of "No.n" entries into the bare numbers; for example,
        /// "No.2, No.5" becomes "2,5". Each trimmed entry must start with "No.", and its number
        /// must not exceed the count of the FTP or mail list, which must already be loaded. An
        /// empty cell also fails, because its single empty entry lacks the prefix. Every failure
        /// becomes a SendAddress string error.
        /// </summary>
        string ParseSendAddress(string sendAddressString, bool isFTP = false)
        {
            string result = "";
            foreach (string address in sendAddressString.Split(new char[] { ',' }))
            {
                string trimmed = address.Trim();
                if (trimmed.IndexOf("No.") != 0)
                    throw new ImportParseException("SendAddress", ImportParseException.CheckType.String, "");

                try
                {
                    // Substring drops the three-character "No." prefix, and the rest must convert
                    // in full, so "No.2a" fails.
                    int addressNumber = Convert.ToInt32(trimmed.Substring(3, trimmed.Length - 3));
                    if (isFTP)
                    {
                        // The bound is the list count: with three addresses, No.3 passes and No.4
                        // fails.
                        if (_eventFTPList == null || addressNumber > _eventFTPList.Count)
                            throw new Exception();
                    }
                    else if (_eventMailList == null || addressNumber > _eventMailList.Count)
                        throw new Exception();

                    if (result.Length > 0)
                        result += ",";
                    result += addressNumber.ToString();
                }
                catch
                {
                    throw new ImportParseException("SendAddress", ImportParseException.CheckType.String, "");
                }
            }
            return result;
        }

        /// <summary>
        /// Converts the attachment lines of a cell into coded lines. The two fixed log phrases,
        /// matched in any case, become "1" and "2" in the order given. Trend graph and screen
        /// capture entries are gathered per kind and appended afterwards as one tab-separated line
        /// each. Any other non-empty line is an error for the column, and an empty cell gives an
        /// empty result. For example, "Log Message of EventManager" and "Line Trend Graph Scr#3 T1"
        /// give "2\n3\t3\tT1\n".
        /// </summary>
        string ParseAttachedFileInfo(string value, bool isMailMode)
        {
            StringBuilder result = new StringBuilder();
            StringBuilder lineTrendBuilder = new StringBuilder();
            StringBuilder pidTrendBuilder = new StringBuilder();
            StringBuilder screenCaptureBuilder = new StringBuilder();
            string columnName = isMailMode ? "AttachedFileInfo" : "SendFileInfo";

            // Windows line breaks are normalised first, so a cell with either line ending splits
            // the same way.
            foreach (string line in value.Replace("\r\n", "\n").Split(new char[] { '\n' }))
            {
                string item = line.Trim();
                if (item.Length > 0)
                {
                    if (string.Compare(item, "Log Message of Message Database", true) == 0)
                        result.Append("1\n");
                    else if (string.Compare(item, "Log Message of EventManager", true) == 0)
                        result.Append("2\n");
                    else if (item.IndexOf("Line Trend Graph Scr#") == 0)
                        ParseAttachedFileInfo_Object(item, columnName, "Line Trend Graph Scr#", 3, ref list_LineTrendGraph, ref lineTrendBuilder);
                    else if (item.IndexOf("PID Faceplate Trend Graph Scr#") == 0)
                        ParseAttachedFileInfo_Object(item, columnName, "PID Faceplate Trend Graph Scr#", 4, ref list_PIDTrendGraph, ref pidTrendBuilder);
                    else if (item.IndexOf("Screen Capture Image Alm#") == 0)
                        ParseAttachedFileInfo_ScreenCapture(item, columnName, ref screenCaptureBuilder);
                    else
                        throw new ImportParseException(columnName, ImportParseException.CheckType.String, "");
                }

                // Mail attachments use only the first line, even when it is empty, so text on
                // later lines is ignored.
                if (isMailMode)
                    break;
            }

            // Grouped entries follow the fixed phrases, in the order line trend, PID trend, screen
            // capture.
            if (lineTrendBuilder.Length > 0)
                result.Append(lineTrendBuilder.ToString() + "\n");
            if (pidTrendBuilder.Length > 0)
                result.Append(pidTrendBuilder.ToString() + "\n");
            if (screenCaptureBuilder.Length > 0)
                result.Append(screenCaptureBuilder.ToString() + "\n");

            return result.ToString();
        }

        /// <summary>
        /// Parses "&lt;prefix&gt;&lt;screen&gt; &lt;object&gt;" for a trend graph entry. The screen
        /// must be a project screen, and the pair must match an entry of objectList; the object
        /// name is compared in any case but stored as written. The first match appends a tab, the
        /// screen and the name to builder, which gets typeNumber in front on its first entry, so
        /// two entries give "3\t3\tA\t5\tB". A missing space, a bad number or no match throws a
        /// string error for the column.
        /// </summary>
        void ParseAttachedFileInfo_Object(string value, string error, string leftValue, int typeNumber, ref List<EventSendFile_ObjectFile> objectList, ref StringBuilder builder)
        {
            if (value.Length > 0 && value.IndexOf(leftValue) == 0)
            {
                // rest is everything after the prefix, e.g. "3 T1" for "Line Trend Graph Scr#3
                // T1".
                string rest = value.Substring(leftValue.Length, value.Length - leftValue.Length);
                int spaceIndex = rest.IndexOf(' ');
                // A space at position 0, or no space at all, leaves no screen number, and the
                // entry falls through to the error below.
                if (spaceIndex > 0)
                {
                    try
                    {
                        int screenNumber = Convert.ToInt32(rest.Substring(0, spaceIndex));
                        if (screenInfoList.ContainsKey(screenNumber))
                        {
                            string objectName = rest.Substring(spaceIndex + 1, rest.Length - (spaceIndex + 1));
                            foreach (EventSendFile_ObjectFile objectFile in objectList)
                            {
                                if (objectFile.ScreenNumber == screenNumber && string.Compare(objectFile.ObjectName, objectName, true) == 0)
                                {
                                    if (builder.Length <= 0)
                                        builder.Append(typeNumber.ToString());
                                    builder.Append("\t");
                                    builder.Append(screenNumber.ToString());
                                    builder.Append("\t");
                                    builder.Append(objectName);
                                    return;
                                }
                            }
                        }
                    }
                    catch
                    {
                        throw new ImportParseException(error, ImportParseException.CheckType.String, "");
                    }
                }
            }
            throw new ImportParseException(error, ImportParseException.CheckType.String, "");
        }

        /// <summary>
        /// Parses "Screen Capture Image Alm#&lt;alarm&gt; &lt;x&gt;#&lt;action&gt;
        /// &lt;y&gt;#&lt;screen&gt;", where the last part may be wrapped in angle brackets;
        /// "...Alm#5 A#2 &lt;S#10&gt;" gives alarm 5, action 2 and screen 10. The referenced
        /// capture action must be confirmed by IsFindScreenCaptureAction. Entries are added as
        /// tab-separated triples after a leading "6". When captureEventList is null, or on any
        /// parse or lookup failure, a string error for the column is thrown.
        /// </summary>
        void ParseAttachedFileInfo_ScreenCapture(string value, string error, ref StringBuilder builder)
        {
            const string leftValue = "Screen Capture Image Alm#";
            if (captureEventList != null && value.Length > 0 && value.IndexOf(leftValue) == 0)
            {
                string rest = value.Substring(leftValue.Length, value.Length - leftValue.Length);
                string[] parts = rest.Split(new char[] { ' ' });
                if (parts.Length >= 3)
                {
                    try
                    {
                        int alarmNumber = Convert.ToInt32(parts[0]);
                        // Only the number after the first '#' counts; a part without '#' throws
                        // inside the try and becomes the column's error.
                        int actionNumber = Convert.ToInt32(parts[1].Split(new char[] { '#' })[1]);
                        int screenNumber = Convert.ToInt32(parts[2].Replace("<", "").Replace(">", "").Split(new char[] { '#' })[1]);
                        if (IsFindScreenCaptureAction(alarmNumber, actionNumber, screenNumber))
                        {
                            if (builder.Length <= 0)
                                builder.Append("6");
                            builder.Append("\t");
                            builder.Append(alarmNumber.ToString());
                            builder.Append("\t");
                            builder.Append(actionNumber.ToString());
                            builder.Append("\t");
                            builder.Append(screenNumber.ToString());
                            return;
                        }
                    }
                    catch
                    {
                        throw new ImportParseException(error, ImportParseException.CheckType.String, "");
                    }
                }
            }
            throw new ImportParseException(error, ImportParseException.CheckType.String, "");
        }

        /// <summary>
        /// Decides whether a screen capture action exists for this alarm, 1-based action number and
        /// screen. With OverWrite, the imported sheet is searched. Without it, an alarm already in
        /// eventDict is checked through its stored action, and any other alarm is searched in the
        /// sheet.
        /// </summary>
        bool IsFindScreenCaptureAction(int alarmNumber, int actionNumber, int screenNumber)
        {
            bool found = false;
            if (OverWrite)
                found = IsFindScreenCaptureAction_FromReadSheet(alarmNumber, actionNumber, screenNumber);
            else if (eventDict.ContainsKey(alarmNumber))
            {
                EventInfo eventInfo = eventDict[alarmNumber];
                // GetActionInfo is 0-based, hence the minus one. An action that is not a screen
                // capture gives null, and the lookup fails.
                EventActionInfo_ScreenCapture captureInfo = eventInfo.GetActionInfo(actionNumber - 1) as EventActionInfo_ScreenCapture;
                if (captureInfo != null)
                    found = captureInfo.ScreenNumber == screenNumber;
            }
            else
                found = IsFindScreenCaptureAction_FromReadSheet(alarmNumber, actionNumber, screenNumber);

            return found;
        }

        /// <summary>
        /// Looks up the row keyed alarm-action in the temporary table through the shared connection
        /// that the count and worker use. The row is accepted when its type is ScreenCapture in any
        /// case and its fourth selected column, Field1, equals the screen number. The key uses a
        /// two-digit action, so alarm 5 and action 2 give "5-02", and a sheet key written "5-2" is
        /// not found. Conversion or query failures return false.
        /// </summary>
        bool IsFindScreenCaptureAction_FromReadSheet(int alarmNumber, int actionNumber, int screenNumber)
        {
            string query = "SELECT [EventNo], [EventType], [EventName], [Field1] FROM [" + TempTableName_Read + "] WHERE [EventNo] = ?;";
            try
            {
                using (OleDbCommand dbReaderCommand = dbConnection.CreateCommand())
                {
                    dbReaderCommand.Transaction = dbTransaction;
                    dbReaderCommand.CommandText = query;
                    // OleDb binds "?" placeholders by position, so the parameter name has no
                    // effect.
                    dbReaderCommand.Parameters.AddWithValue("@EventNo", alarmNumber.ToString() + "-" + actionNumber.ToString("00"));
                    using (OleDbDataReader dbReader = dbReaderCommand.ExecuteReader())
                    {
                        while (dbReader.Read())
                        {
                            string eventType = dbReader[1].ToString();
                            // A Field1 that does not convert throws, and the general catch below
                            // turns that into false.
                            int field1 = Convert.ToInt32(dbReader[3]);
                            if (string.Compare(eventType, "ScreenCapture", true) == 0 && screenNumber == field1)
                                return true;
                        }
                    }
                }
            }
            catch (ImportParseException)
            {
                throw;
            }
            catch (Exception e_debug)
            {
            }
            return false;
        }
    }
}
