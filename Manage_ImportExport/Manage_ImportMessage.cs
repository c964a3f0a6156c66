/*
 * Imports message definitions from the first worksheet of an Excel file into the Message table of
 * an Access database in three stages. Import sets the options and calls ImportMessage. That first
 * copies the sheet as it stands into a read table inside the MDB with SELECT INTO, then checks
 * each row into a typed parse table, then merges the parse table into Message on a
 * BackgroundWorker while a progress dialog runs. Each stage opens its own connection and
 * transaction in the shared dbConnection and dbTransaction fields, which the helper methods use
 * without taking them as parameters. Row problems collect through SetErrorMessage and are shown
 * together at the end.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using System.ComponentModel;
using System.IO;

using PPGLIB_CLI;
using PPGLIB_Managed;

namespace Manage_ImportExport
{
    /// <summary>
    /// Import message from excel.
    /// </summary>
    class Manage_ImportMessage : ImportBase
    {
        /// <summary>Contructor</summary>
        public Manage_ImportMessage(ManagedLibrary library)
            : base(library)
        {
            //Set progress form title.
            progressForm.Text = "Import Message";

            //Add progress handler.
            backgroundWorker.ProgressChanged += new ProgressChangedEventHandler(backgroundWorker_ProgressChanged);
        }

        /// <summary>The minimum value of MessageID.</summary>
        int MessageID_Min
        {
            get
            {
                // Lowest ID that ParseMessage accepts, so a row whose ID cell holds 0 gets the ID
                // range error.
                return 1;
            }
        }

        /// <summary>The maximum value of MessageID.</summary>
        int MessageID_Max
        {
            get
            {
                // Highest accepted ID, so the valid range is 1 to 999 inclusive: 999 passes, and
                // 1000 is rejected with the same error as 0.
                return 999;
            }
        }

        /// <summary>Whether the header is included in the Excel file.</summary>
        bool ContainHeader
        {
            // Only read when ReadMessage2MDB builds the connection string for the Excel file.
            get;
            set;
        }

        /// <summary>Whether to overwrite it when same messgage number message data already exists.</summary>
        bool OverWrite
        {
            // When true, a row whose insert into Message fails is retried as an UPDATE of the
            // existing row; when false, that row is only reported.
            get;
            set;
        }

        /// <summary>The name of the temporary table ID list that read from Excel.</summary>
        string TempTableName_Read
        {
            get
            {
                // ReadMessage2MDB fills this table with a raw copy of the sheet, ParseMessage
                // reads it by this name, and RemoveTempTable drops it.
                return "ImportMessage_Temp_Read";
            }
        }

        /// <summary>The name of the temporary table ID list that parse from Excel.</summary>
        string TempTableName_Parse
        {
            get
            {
                // ParseMessage creates this typed table, and ParseMessageMain copies its rows into
                // Message with INSERT INTO Message SELECT *. Its column order must therefore line
                // up with Message.
                return "ImportMessage_Temp_Parse";
            }
        }

        /// <summary>The name of the temporary table that backup original message data.</summary>
        string TempTableName_Backup
        {
            get
            {
                return "ImportMessage_Temp_Backup";
            }
        }

        /// <summary>Keeping execution results when execution by background.</summary>
        ImportExecResult BackgroundExecResult
        {
            // Written by the worker thread in ParseMessageMain and read on the UI thread only
            // after IsBusy turns false. Success means the worker hit neither cancel nor an error.
            get;
            set;
        }

        /// <summary>All of execution result code.</summary>
        enum ImportExecResult
        {
            /// <summary>Normal</summary>
            Success,

            /// <summary>Parsing error.</summary>
            Error_ParseError,

            /// <summary>Accessing error.</summary>
            Error_OleDB,

            /// <summary>It was stopped by cancel instruction.</summary>
            Error_Cancel,

            /// <summary>It is not table data in the Excel file.</summary>
            Error_InvalidFile,

            /// <summary>There is not any message data in the Excel file.</summary>
            Error_EmptyFile,
        }

        /// <summary>Import the message of Excel.</summary>
        /// <param name="filePath">File path.</param>
        /// <param name="containHeader">True is containing header.</param>
        /// <param name="overWrite">True is overwrite.</param>
        /// <returns>True is success.</returns>
        public bool Import(string filePath, bool containHeader, bool overWrite)
        {
            // Stays true on Success even when single rows were rejected; only a non-Success result
            // code or an exception makes it false.
            bool ret = true;

            //Set parameters.
            this.FilePath = filePath;
            this.ContainHeader = containHeader;
            this.OverWrite = overWrite;

            //Set file type.
            this.FileType = ImportFileType.XLS;

            // Cleared first because the checks below pick between the error viewer and the success
            // box from its length.
            this.ErrorMessage = "";

            try
            {
                // Runs the whole pipeline on this thread, including the progress dialog of the
                // merge step.
                ImportExecResult result = this.ImportMessage();

                //Error message.
                if (result != ImportExecResult.Success)
                {
                    ret = false;

                    // Only three codes add a summary here: the OleDB and invalid file codes share
                    // one string, and the empty file code has its own. Codes with no case add
                    // nothing.
                    switch (result)
                    {
                        case ImportExecResult.Error_OleDB:
                            this.SetErrorMessage(this._manageLIB.EZH_LoadString("STRING", this._manageLIB.GetErrorNumber((ushort)514)));
                            break;
                        case ImportExecResult.Error_EmptyFile:
                            this.SetErrorMessage(this._manageLIB.EZH_LoadString("STRING", this._manageLIB.GetErrorNumber((ushort)505)));
                            break;
                        case ImportExecResult.Error_InvalidFile:
                            this.SetErrorMessage(this._manageLIB.EZH_LoadString("STRING", this._manageLIB.GetErrorNumber((ushort)514)));
                            break;
                    }
                }

                //Show error info.
                if (result == ImportExecResult.Error_Cancel)
                {
                    // Cancel takes priority over collected row errors: the user sees only the
                    // cancel warning, even if ErrorMessage holds text.
                    MessageBox.Show(this._manageLIB.EZH_LoadString("STRING", (ushort)10115), this._manageLIB.MainTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else if (this.ErrorMessage.Length > 0)
                {
                    // Any collected text is shown in one log viewer, whether it is row rejections
                    // from a successful run or the summary set above.
                    Form_ImportExportErrorViewer errorViewer = new Form_ImportExportErrorViewer();
                    errorViewer.Title = "Message Database Log View";
                    errorViewer.LogText = this.ErrorMessage;
                    errorViewer.ShowImportExportError();
                }
                else
                {
                    // Reached when the result is not Cancel and nothing was written to
                    // ErrorMessage.
                    MessageBox.Show(this._manageLIB.EZH_LoadString("STRING", (ushort)10503), this._manageLIB.MainTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception)
            {
                // Exceptions from the dialogs or the string lookups end the import with false and
                // no message. The pipeline methods catch their own database errors.
                ret = false;
            }

            return ret;
        }

        /// <summary>Import message table.</summary>
        /// <returns>Execution result code.</returns>
        ImportExecResult ImportMessage()
        {
            //First, read the Excel file by ADO.NET to change as MDB file of ACCESS.
            ImportExecResult result = this.ReadMessage2MDB();

            //Parse message data.
            if (result == ImportExecResult.Success)
            {
                // Skipped when the Excel copy failed, so the read stage's Error_OleDB is returned
                // without reaching the parse or merge steps.
                result = ParseAndSetMessage();
            }

            return result;
        }

        /// <summary>Read Excel file by ADO.NET.</summary>
        /// <returns>Execution result code.</returns>
        ImportExecResult ReadMessage2MDB()
        {
            //SQL Text Analysis Buffer
            StringBuilder strBuilder = new StringBuilder();

            try
            {
                // This connection opens the Excel file, not the MDB. ContainHeader is passed into
                // its connection string.
                using (dbConnection = new OleDbConnection(this.GetReadConnectionString(this.ContainHeader)))
                {
                    dbConnection.Open();
                    // The transaction wraps the single SELECT INTO and is rolled back below when
                    // the schema lists no table.
                    using (dbTransaction = dbConnection.BeginTransaction())
                    {
                        bool result = false;

                        // The restriction array filters the schema rows to those whose TABLE_TYPE
                        // is TABLE.
                        using (DataTable dbTable = dbConnection.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, new object[] { null, null, null, "TABLE" }))
                        {
                            if (dbTable.Rows.Count > 0)
                            {
                                //Get first sheet name.
                                string sheetName = "";
                                // Picks the first name ending in $; if none does, the last
                                // non-empty name is kept. For example, the names Data then Sheet1$
                                // yield Sheet1$. Data alone yields Data, which gets a $ added
                                // below.
                                foreach (DataRow row in dbTable.Rows)
                                {
                                    string tableName = row["TABLE_NAME"].ToString();
                                    if (tableName.Length > 0)
                                    {
                                        sheetName = tableName;

                                        if (sheetName.Length > 0
                                            && ManagedLibrary.StringRight(sheetName, 1) == "$")
                                        {
                                            //Supported only when excel sheet.
                                            break;
                                        }
                                    }
                                }

                                using (OleDbCommand dbCommand = this.dbConnection.CreateCommand())
                                {
                                    //Set OleDbCommand
                                    dbCommand.Transaction = this.dbTransaction;

                                    //Read to temporary table
                                    strBuilder.Append("SELECT * INTO ");

                                    //as mdb
                                    strBuilder.Append(this.TempTableName_Read);
                                    // IN with a quoted path makes SELECT INTO create the table
                                    // inside the application's MDB file while reading through the
                                    // Excel connection. For a sheet named Sheet1$ the statement
                                    // reads SELECT * INTO ImportMessage_Temp_Read IN '<mdb path>'
                                    // FROM [Sheet1$];
                                    strBuilder.Append(" IN '");
                                    strBuilder.Append(this._manageLIB.EA_mdbPath);
                                    strBuilder.Append("' FROM [");

                                    //Source sheet or CSV file.
                                    if (this.FileType == ImportFileType.XLS)
                                    {
                                        //Excel file.
                                        strBuilder.Append(sheetName);

                                        //Sheet name need to $.
                                        if (ManagedLibrary.StringRight(sheetName, 1) != "$")
                                        {
                                            // Names taken from the schema usually already end in
                                            // $. This covers the fallback name kept when no entry
                                            // had one.
                                            strBuilder.Append("$");
                                        }
                                    }
                                    else
                                    {
                                        //CSV file.
                                        string fileName = Path.GetFileName(this.FilePath);
                                        // For CSV, the bare file name without its folder is used
                                        // as the table name.
                                        strBuilder.Append(fileName);
                                    }

                                    strBuilder.Append("]");
                                    strBuilder.Append(";");

                                    //Execute command.
                                    dbCommand.CommandText = strBuilder.ToString();
                                    dbCommand.ExecuteNonQuery();

                                    //Commit
                                    this.dbTransaction.Commit();
                                    // Marks the copy as done so the rollback below is skipped.
                                    result = true;
                                }
                            }

                            if (!result)
                            {
                                try
                                {
                                    // Rollback failures are ignored. The outer catch only sees
                                    // errors from opening the file, reading the schema or running
                                    // the copy.
                                    this.dbTransaction.Rollback();
                                }
                                catch (Exception) { }
                            }
                        }
                    }

                    dbConnection.Close();
                }
                // Cleared so that later stages, which assign these same fields for their own MDB
                // connections, start from null.
                this.dbTransaction = null;
                this.dbConnection = null;
            }
            catch (Exception)
            {
                // Any failure in this stage, such as the file failing to open, is reported as the
                // OleDB code.
                return ImportExecResult.Error_OleDB;
            }

            return ImportExecResult.Success;
        }

        /// <summary>Execute parse for text of Excel.</summary>
        /// <param name="result">Execution result code.</param>
        /// <returns>Message count.</returns>
        int ParseMessageExec(ref ImportExecResult result)
        {
            // Runs ParseMessage inside a fresh MDB connection and transaction held in the shared
            // fields, which ParseMessage reads directly.
            try
            {
                //Connect acdess.
                using (dbConnection = new OleDbConnection(this._manageLIB.ConnectionString))
                {
                    dbConnection.Open();

                    try
                    {
                        //Transaction
                        using (dbTransaction = dbConnection.BeginTransaction())
                        {
                            //Parse messages for Excel to access
                            int count = 0;
                            // result is set only if ParseMessage returns. count then holds the
                            // number of rows that passed the checks and were written to the parse
                            // table.
                            result = this.ParseMessage(ref count);

                            //Commit
                            this.dbTransaction.Commit();

                            // Returning from inside the using blocks still disposes the
                            // transaction and runs the finally that closes the connection.
                            return count;
                        }
                    }
                    finally
                    {
                        dbConnection.Close();
                    }
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                this.dbConnection = null;
                this.dbTransaction = null;
            }

            // Reached only after an exception, such as the open or the commit failing.
            // ParseAndSetMessage turns -1 into the empty file code.
            return -1;
        }

        /// <summary>Parsing the message list in the temporary table for messages.</summary>
        /// <returns>Execution result code.</returns>
        ImportExecResult ParseAndSetMessage()
        {
            // Starting value only; ParseMessageExec overwrites it whenever ParseMessage completes.
            ImportExecResult result = ImportExecResult.Error_ParseError;

            try
            {
                //Parse messages for Excel to access
                int count = this.ParseMessageExec(ref result);
                // For example, if ParseMessage stops on a database error after 3 rows, it returns
                // count 3 with Error_OleDB. That lands here, and the code is kept without merging
                // anything.
                if (count >= 0 && result != ImportExecResult.Success)
                {
                    //Parse error, keep its result code.
                }
                else if (count <= 0)
                {
                    // Covers both "no valid rows" (0) and a failed parse step (-1).
                    //No worksheet
                    result = ImportExecResult.Error_EmptyFile;
                }
                else
                {
                    //Update the message table from the temporary table.

                    //Initialisation
                    progressForm.Current = 0;
                    // The progress maximum is the number of rows that passed the checks, which is
                    // the row count of the parse table that ParseMessageMain walks.
                    progressForm.Maximum = count;
                    // Attached for each run and detached in the finally, so a second import on the
                    // same object does not run the merge twice.
                    backgroundWorker.DoWork += new DoWorkEventHandler(backgroundWorker_DoWork);

                    try
                    {
                        //Run as background process.
                        this.BackgroundExecResult = ImportExecResult.Success;
                        // Reset before starting because the worker only ever writes error codes
                        // into it.
                        this.backgroundWorker.RunWorkerAsync();

                        // The dialog's result decides between normal completion and cancellation
                        // while the worker runs.
                        if (this.progressForm.ShowProgress() == DialogResult.OK)
                        {
                            //Normal process completion.
                            while (this.backgroundWorker.IsBusy)
                            {
                                // DoEvents lets the BackgroundWorker's posted completion run on
                                // this thread. IsBusy only turns false then, so a wait without
                                // pumping would never end.
                                Application.DoEvents();
                            }
                            result = ImportExecResult.Success;
                        }
                        else
                        {
                            //Be interrupted and cancel process.
                            if (this.backgroundWorker.IsBusy)
                            {
                                // Only requests a stop. ParseMessageMain checks
                                // CancellationPending before each row and then throws to end the
                                // work.
                                this.backgroundWorker.CancelAsync();
                            }
                            while (this.backgroundWorker.IsBusy)
                            {
                                Application.DoEvents();
                            }

                            //Judgment process end-in-error.
                            if (this.BackgroundExecResult == ImportExecResult.Success)
                            {
                                // The dialog ended without the worker recording an error, so the
                                // run counts as cancelled.
                                result = ImportExecResult.Error_Cancel;
                            }
                            else
                            {
                                // Keeps the worker's own code, either Error_Cancel or Error_OleDB.
                                result = this.BackgroundExecResult;
                            }
                        }
                    }
                    finally
                    {
                        backgroundWorker.DoWork -= new DoWorkEventHandler(backgroundWorker_DoWork);
                    }
                }
            }
            catch (Exception)
            {
                // Covers failures such as starting the worker; the finally below still drops the
                // temp tables.
                return ImportExecResult.Error_OleDB;
            }
            finally
            {
                // Runs on every path out of this method (success, error or cancel), so the next
                // run's SELECT INTO and CREATE TABLE find no leftover tables.
                this.RemoveTempTableExec();
            }

            return result;
        }

        /// <summary>Remove temporary tables.</summary>
        void RemoveTempTableExec()
        {
            // Uses its own MDB connection because the earlier stages have already closed theirs.
            // Errors are swallowed, so cleanup never changes the import result.
            try
            {
                //Connect acdess.
                using (dbConnection = new OleDbConnection(this._manageLIB.ConnectionString))
                {
                    dbConnection.Open();

                    //Transaction
                    using (dbTransaction = dbConnection.BeginTransaction())
                    {
                        //Remove temporary tables.
                        this.RemoveTempTable();

                        //Commit
                        dbTransaction.Commit();
                    }

                    dbConnection.Close();
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                this.dbConnection = null;
                this.dbTransaction = null;
            }
        }

        /// <summary>Remove temporary tables.</summary>
        void RemoveTempTable()
        {
            // RemoveTable works on the shared connection and transaction that RemoveTempTableExec
            // sets up.
            this.RemoveTable(this.TempTableName_Read);
            this.RemoveTable(this.TempTableName_Parse);
        }

        /// <summary>Parsing the message list in the temporary table for messages.</summary>
        /// <param name="count">Message count(it is update).</param>
        /// <returns>Execution result code.</returns>
        ImportExecResult ParseMessage(ref int count)
        {
            try
            {
                using (OleDbCommand dbCommand = this.dbConnection.CreateCommand())
                {
                    //Set OleDbCommand
                    dbCommand.Transaction = this.dbTransaction;

                    //Create temporary table.
                    string strSQLScheme = "([MsgID] Integer,[TextForeColor] Integer,[TextForeBlink] Bit,[TextBackColor] Integer,[TextBackBlink] Bit,[TextFontID] Integer,[TextSize] Integer,[Log] Bit,[LogWriteTo] Byte,[Sound] Bit,[SoundFile] Memo,[SoundRepeat] Byte,[String1] Memo,[String2] Memo,[String3] Memo,[String4] Memo,[String5] Memo,[String6] Memo,[String7] Memo,[String8] Memo,[String9] Memo)";
                    // CREATE TABLE fails if the parse table still exists; the outer catch turns
                    // that into Error_OleDB before any row is read.
                    dbCommand.CommandText = "CREATE TABLE " + this.TempTableName_Parse + strSQLScheme;
                    dbCommand.ExecuteNonQuery();

                    //Get instructions column from excel.
                    dbCommand.CommandText = "SELECT * FROM [" + this.TempTableName_Read + "];";

                    //Execute
                    count = 0;
                    // Sheet columns are read by position, not by header name. Column 0 is the ID;
                    // columns 1 to 9 are fore colour, fore blink, back colour, back blink, size,
                    // log, sound, sound file and repeat; columns 10 to 18 are String1 to String9.
                    using (OleDbDataReader dbReader = dbCommand.ExecuteReader())
                    {
                        while (dbReader.Read())
                        {
                            // Stays 0 if the conversion fails. Rows whose first cell is empty or
                            // not numeric are skipped with no error text, which drops blank rows.
                            // Numeric cells are rounded, so 7.6 becomes 8.
                            int msdID = 0;
                            try
                            {
                                //Convert to number.
                                msdID = Convert.ToInt32(dbReader[0]);
                            }
                            catch (Exception)
                            {
                                //Skip coversion errors
                                continue;
                            }

                            try
                            {
                                //Check message number.
                                if (msdID < this.MessageID_Min || msdID > this.MessageID_Max)
                                {
                                    // The message text msgID is the marker the catch below
                                    // compares against to pick the ID range error text.
                                    throw new ImportParseException("msgID", ImportParseException.CheckType.Integer, "");
                                }

                                //Set read column.
                                int colIndex = 1;

                                //Get colour parameters.
                                int iTextForeColor = ParseInt(dbReader, colIndex++, "TextForeColor", 0, 127);
                                // ParseInt and ParseBool throw ImportParseException on a bad
                                // value, which drops the row at the first failing column. Both
                                // colours accept 0 to 127.
                                bool bTextForeBlink = ParseBool(dbReader, colIndex++, "TextForeBlink");
                                int iTextBackColor = ParseInt(dbReader, colIndex++, "TextBackColor", 0, 127);
                                bool bTextBackBlink = ParseBool(dbReader, colIndex++, "TextBackBlink");

                                //Get size parameter.
                                int iTextSize = ParseInt(dbReader, colIndex++, "TextSize", 1, 500);

                                //Get log parameter.
                                bool bLog = ParseBool(dbReader, colIndex++, "Log");

                                //Get sound parameters.
                                bool bSound = ParseBool(dbReader, colIndex++, "Sound");
                                // Size is limited to 1 to 500 and repeat to 0 to 10. ParseFileName
                                // is given wav as its extension argument.
                                string sSoundFile = ParseFileName(dbReader, colIndex++, "SoundFile", "wav");
                                int iSoundRepeat = ParseInt(dbReader, colIndex++, "SoundRepeat", 0, 10);

                                //Get text parameters.
                                string[] strText = new string[9];

                                // strText.Count() is 9, so this reads columns 10 through 18 into
                                // String1 to String9, with Int32.MaxValue as the length argument.
                                for (int i = 1; i <= strText.Count(); i++)
                                {
                                    string colName = "String" + i.ToString();
                                    strText[i - 1] = ParseEmbeddedString(dbReader, colIndex++, colName, Int32.MaxValue);
                                }

                                //Insert to database.
                                using (OleDbCommand dbUpdCommand = this.dbConnection.CreateCommand())
                                {
                                    dbUpdCommand.Transaction = this.dbTransaction;
                                    // OleDb binds the ? placeholders by position, so the
                                    // AddWithValue calls below must follow this column list; the
                                    // bracketed names are only labels.
                                    dbUpdCommand.CommandText = "INSERT INTO [" + this.TempTableName_Parse + "]([MsgID],[TextForeColor],[TextForeBlink],[TextBackColor],[TextBackBlink],[TextFontID],[TextSize],[Log],[LogWriteTo],[Sound],[SoundFile],[SoundRepeat],[String1],[String2],[String3],[String4],[String5],[String6],[String7],[String8],[String9]) VALUES(?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?);";

                                    dbUpdCommand.Parameters.AddWithValue("[MsgID]", msdID);
                                    dbUpdCommand.Parameters.AddWithValue("[TextForeColor]", iTextForeColor);
                                    dbUpdCommand.Parameters.AddWithValue("[TextForeBlink]", bTextForeBlink);
                                    dbUpdCommand.Parameters.AddWithValue("[TextBackColor]", iTextBackColor);
                                    dbUpdCommand.Parameters.AddWithValue("[TextBackBlink]", bTextBackBlink);
                                    // TextFontID has no sheet column and is always stored as 0, as
                                    // is LogWriteTo below.
                                    dbUpdCommand.Parameters.AddWithValue("[TextFontID]", 0);
                                    dbUpdCommand.Parameters.AddWithValue("[TextSize]", iTextSize);
                                    dbUpdCommand.Parameters.AddWithValue("[Log]", bLog);
                                    dbUpdCommand.Parameters.AddWithValue("[LogWriteTo]", 0);
                                    dbUpdCommand.Parameters.AddWithValue("[Sound]", bSound);
                                    dbUpdCommand.Parameters.AddWithValue("[SoundFile]", sSoundFile);
                                    dbUpdCommand.Parameters.AddWithValue("[SoundRepeat]", iSoundRepeat);

                                    for (int i = 1; i <= strText.Count(); i++)
                                    {
                                        string colName = "String" + i.ToString();
                                        dbUpdCommand.Parameters.AddWithValue("[" + colName + "]", strText[i - 1]);
                                    }

                                    dbUpdCommand.ExecuteNonQuery();
                                }

                                // Counted only after the insert succeeds, so rejected and skipped
                                // rows do not add to the progress maximum.
                                count++;
                            }
                            catch (ImportParseException e)
                            {
                                //Error message.
                                string message = this._manageLIB.GetErrorMessage((short)10529, msdID.ToString());
                                // Each rejection message starts with the row's ID. An ID outside 1
                                // to 999 adds a fixed text; embedded string errors add the
                                // exception text as it is; other kinds wrap the field name in a
                                // second template.
                                if (String.Compare(e.Message, "msgID") == 0)
                                {
                                    message += this._manageLIB.EZH_LoadString("STRING", (ushort)10536);
                                }
                                else
                                {
                                    switch (e.ErrorType)
                                    {
                                        case ImportParseException.CheckType.EmbeddedString:
                                            message += e.Message;
                                            break;
                                        default:
                                            message += this._manageLIB.GetErrorMessage((short)10534, e.Message);
                                            break;
                                    }
                                }

                                if (message.Length > 0)
                                {
                                    SetErrorMessage(message);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Any other exception, such as an insert failing, stops the loop; count keeps the
                // rows written up to that point.
                return ImportExecResult.Error_OleDB;
            }

            return ImportExecResult.Success;
        }

        /// <summary>Update the message table from the temporary table.</summary>
        void backgroundWorker_DoWork(object sender, DoWorkEventArgs de)
        {
            // Runs on the worker thread with its own MDB connection and transaction in the shared
            // fields, which ParseMessageMain and UpdateMessageTable use.
            try
            {
                //Update the message table from the temporary table.

                //Connect acdess.
                using (dbConnection = new OleDbConnection(this._manageLIB.ConnectionString))
                {
                    dbConnection.Open();

                    //Transaction
                    using (dbTransaction = dbConnection.BeginTransaction())
                    {
                        //Parse.
                        this.ParseMessageMain(de);

                        //Commit
                        if (this.BackgroundExecResult == ImportExecResult.Success)
                        {
                            // When ParseMessageMain recorded a cancel or an error, Commit is
                            // skipped. Disposing the transaction then rolls back every insert and
                            // update of this run, so Message is left as it was.
                            dbTransaction.Commit();
                        }
                    }

                    dbConnection.Close();
                }
            }
            finally
            {
                dbConnection = null;
                dbTransaction = null;
            }
        }

        /// <summary>Update the message table from the temporary table.</summary>
        /// <param name="de">Event of background process.</param>
        void ParseMessageMain(DoWorkEventArgs de)
        {
            try
            {
                using (OleDbCommand dbCommand = this.dbConnection.CreateCommand())
                {
                    //Set OleDbCommand
                    dbCommand.Transaction = this.dbTransaction;

                    //Get messages from temporary table.
                    dbCommand.CommandText = "SELECT * FROM [" + this.TempTableName_Parse + "];";
                    using (OleDbDataReader dbReader = dbCommand.ExecuteReader())
                    {
                        // Counts every row read, skipped ones included, so progress reaches the
                        // parse-table row count set as the maximum.
                        int back = 0;
                        while (dbReader.Read())
                        {
                            //Cancel process confirm.
                            if (this.backgroundWorker.CancellationPending)
                            {
                                //Interrupt at midpoint.
                                de.Cancel = true;
                                // Throwing closes the reader and command and lands in the catch,
                                // where the text Cancel is matched to set Error_Cancel.
                                throw new Exception("Cancel");
                            }

                            //MSDID
                            int msgID = -1;
                            try
                            {
                                //Convert to number.
                                msgID = Convert.ToInt32(dbReader["msgID"]);
                            }
                            catch (Exception)
                            {
                                //Skip coversion errors
                                msgID = -1;
                            }

                            // The parse table holds only IDs 1 to 999, so this check guards
                            // against unreadable ID values.
                            if (msgID > 0)
                            {
                                try
                                {
                                    //New registration.
                                    using (OleDbCommand dbUpdCommand = this.dbConnection.CreateCommand())
                                    {
                                        dbUpdCommand.Transaction = this.dbTransaction;
                                        // Copies the single parse-table row for this ID. Any
                                        // failure, whatever its cause, falls to the catch, which
                                        // handles it as an ID already present in Message.
                                        dbUpdCommand.CommandText = "INSERT INTO Message SELECT * FROM " + this.TempTableName_Parse + " WHERE msgID = " + msgID.ToString();

                                        dbUpdCommand.ExecuteNonQuery();
                                    }
                                }
                                catch (Exception)
                                {
                                    bool bFail = true;

                                    //Edit
                                    if (this.OverWrite)
                                    {
                                        // The update takes its values from the reader's current
                                        // row, which is the same parse-table row the insert tried
                                        // to copy.
                                        bFail = !this.UpdateMessageTable(msgID, dbReader);
                                    }

                                    //Error detailed message.
                                    if (bFail)
                                    {
                                        // Uses the same ID error text that ParseMessage uses for
                                        // out-of-range IDs; the row still counts toward progress.
                                        string message = this._manageLIB.GetErrorMessage((short)10529, msgID.ToString());
                                        message += this._manageLIB.EZH_LoadString("STRING", (ushort)10536);
                                        SetErrorMessage(message);
                                    }
                                }
                            }

                            //Update progress.
                            back = back + 1;
                            // The running row count goes in as the progress argument to the
                            // handler attached in the constructor, which BackgroundWorker raises
                            // on the thread that started it.
                            backgroundWorker.ReportProgress(back);
                        }
                    }
                    // Called from the worker thread once every row is handled; ParseAndSetMessage
                    // treats the OK result as normal completion.
                    progressForm.CloseOK();
                }
            }
            catch (Exception ex)
            {
                // Only the exception thrown for cancellation carries the text Cancel. Any other
                // failure, such as reading the parse table, becomes Error_OleDB before CloseError
                // ends the dialog.
                this.BackgroundExecResult = string.Compare(ex.Message, "Cancel") == 0 ? ImportExecResult.Error_Cancel : ImportExecResult.Error_OleDB;
                progressForm.CloseError();
            }
        }

        /// <summary>Update the message table.</summary>
        /// <param name="msgID">MessageID.</param>
        /// <param name="dbReader">Read data.</param>
        /// <returns>True is success.</returns>
        bool UpdateMessageTable(int msgID, OleDbDataReader dbReader)
        {
            // Runs on the worker's connection and transaction, so the update commits or rolls back
            // with the rest of the run.
            try
            {
                using (OleDbCommand dbCommand = this.dbConnection.CreateCommand())
                {
                    //Set OleDbCommand
                    dbCommand.Transaction = this.dbTransaction;

                    //Update table.
                    dbCommand.CommandText = "UPDATE Message SET TextForeColor=?,TextForeBlink=?,TextBackColor=?,TextBackBlink=?,TextFontID=?,TextSize=?,Log=?,LogWriteTo=?,Sound=?,SoundFile=?,SoundRepeat=?,String1=?,String2=?,String3=?,String4=?,String5=?,String6=?,String7=?,String8=?,String9=? WHERE msgID = " + msgID.ToString();

                    // Parameters bind by position to the ? marks in the SET list, so their order
                    // must match it; the ID goes into the WHERE clause as text. TextFontID and
                    // LogWriteTo are overwritten with the 0 stored at parse time.
                    dbCommand.Parameters.AddWithValue("TextForeColor", dbReader["TextForeColor"]);
                    dbCommand.Parameters.AddWithValue("TextForeBlink", dbReader["TextForeBlink"]);
                    dbCommand.Parameters.AddWithValue("TextBackColor", dbReader["TextBackColor"]);
                    dbCommand.Parameters.AddWithValue("TextBackBlink", dbReader["TextBackBlink"]);
                    dbCommand.Parameters.AddWithValue("TextFontID", dbReader["TextFontID"]);
                    dbCommand.Parameters.AddWithValue("TextSize", dbReader["TextSize"]);
                    dbCommand.Parameters.AddWithValue("Log", dbReader["Log"]);
                    dbCommand.Parameters.AddWithValue("LogWriteTo", dbReader["LogWriteTo"]);
                    dbCommand.Parameters.AddWithValue("Sound", dbReader["Sound"]);
                    dbCommand.Parameters.AddWithValue("SoundFile", dbReader["SoundFile"]);
                    dbCommand.Parameters.AddWithValue("SoundRepeat", dbReader["SoundRepeat"]);
                    dbCommand.Parameters.AddWithValue("String1", dbReader["String1"]);
                    dbCommand.Parameters.AddWithValue("String2", dbReader["String2"]);
                    dbCommand.Parameters.AddWithValue("String3", dbReader["String3"]);
                    dbCommand.Parameters.AddWithValue("String4", dbReader["String4"]);
                    dbCommand.Parameters.AddWithValue("String5", dbReader["String5"]);
                    dbCommand.Parameters.AddWithValue("String6", dbReader["String6"]);
                    dbCommand.Parameters.AddWithValue("String7", dbReader["String7"]);
                    dbCommand.Parameters.AddWithValue("String8", dbReader["String8"]);
                    dbCommand.Parameters.AddWithValue("String9", dbReader["String9"]);

                    dbCommand.ExecuteNonQuery();
                }
            }
            catch (Exception)
            {
                // Any database error returns false, which ParseMessageMain reports as an error for
                // this ID.
                return false;
            }

            // Also true when no row matched the ID, since an UPDATE that matches nothing does not
            // throw.
            return true;
        }
    }
}
