/*
 * Imports an FTP or mail address book from an Excel sheet or CSV file into the application's
 * Access database through OLE DB. Import runs the FTP path first: ReadBook2MDB copies the first
 * sheet or the CSV into a temporary table, and the format step checks its column count. A
 * four-column table returns Error_WithoutTarget, so the same file is read again as a mail book.
 * Each book loads existing address IDs into a dictionary, then a BackgroundWorker reads the
 * temporary table and inserts valid rows, moving taken IDs, while a modal progress form blocks the
 * caller. The shared dbConnection and dbTransaction fields stay open for that worker until the
 * form closes, and row errors gathered through SetErrorMessage are shown in a log viewer at the
 * end.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using PPGLIB_Managed;

namespace Manage_ImportExport
{
    /// <summary>
    /// Per-run state sits in the fields below. The ID dictionaries live only from loading the
    /// existing addresses to the end of one book's import, and ContainHeader and FileType are set
    /// by Import before either book is read.
    /// </summary>
    class Manage_ImportAddressBook : ImportBase
    {
        /// <summary>
        /// Maps FTPAddrID to address for every row already in the database and for each row
        /// inserted during this run. GetNewAddrID_FTP uses it to pick free IDs, and ImportFTPBook
        /// clears it when the book is done.
        /// </summary>
        Dictionary<int, FTPAddressStruct> _ftpDict;
        /// <summary>
        /// Mail counterpart of the FTP dictionary: existing MailAddrIDs plus rows inserted in this
        /// run, searched by GetNewAddrID_Mail and cleared by ImportMailBook.
        /// </summary>
        Dictionary<int, MailAddressStruct> _mailDict;

        /// <summary>
        /// The ProgressChanged handler is attached once here. Each book attaches and detaches its
        /// own DoWork handler around a run, so the same worker serves both books.
        /// </summary>
        public Manage_ImportAddressBook(ManagedLibrary library) : base(library)
        {
            this.progressForm.Text = "Import Address Book";

            this.backgroundWorker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(backgroundWorker_ProgressChanged);
        }
        /// <summary>
        /// Bounds for FTP IDs come from FTPAddressStruct. GetNewAddrID_FTP searches inside them,
        /// and the background parse rejects any final ID outside them.
        /// </summary>
        int FTPAddrID_Min { get { return FTPAddressStruct.AddrID_Min; } }
        int FTPAddrID_Max { get { return FTPAddressStruct.AddrID_Max; } }
        int MailAddrID_Min { get { return MailAddressStruct.AddrID_Min; } }
        int MailAddrID_Max { get { return MailAddressStruct.AddrID_Max; } }
        /// <summary>
        /// Passed to GetReadConnectionString and tested by the format steps. When false, the
        /// temporary table's columns carry the default names F1, F2 and so on, and they are renamed
        /// by rebuilding the table.
        /// </summary>
        bool ContainHeader { get; set; }

        /// <summary>
        /// Outcome of each stage. Import turns some values into a log message and treats anything
        /// but Success as failure.
        /// </summary>
        enum ImportExecResult
        {
            Success,
            /// <summary>
            /// Returned when the FTP temporary table has exactly four columns, which makes Import
            /// retry the file as a mail book.
            /// </summary>
            Error_WithoutTarget,
            Error_ParseError,
            Error_OleDB,
            /// <summary>
            /// Chosen when the progress form closes without OK and the worker itself recorded no
            /// error.
            /// </summary>
            Error_Cancel,
            Error_InvalidFile,
            Error_EmptyFile
        }

        /// <summary>
        /// Returns true only when the book imported without a stage error. Rows rejected one by one
        /// are logged but do not by themselves make the result false. An exception escaping the
        /// steps below returns false with no dialog.
        /// </summary>
        public bool Import(string filePath, bool containHeader)
        {
            bool retResult = true;

            FilePath = filePath;
            ContainHeader = containHeader;

            // FileType drives both the FROM clause in ReadBook2MDB and the quote stripping in the
            // nested _Import classes.
            FileType = ParseFileType(FilePath);

            // Cleared here so the log check after the import sees only messages from this run.
            ErrorMessage = Empty;

            string tempFile = Empty;

            if (FileType == ImportFileType.CSV)
            {
                // For CSV the file name becomes the table name in ReadBook2MDB's query. A name
                // with an extra dot, for example 'book.v2.csv', is therefore copied to the fixed
                // name 'importTemp.csv' in the temp folder, and FilePath is pointed at the copy.
                string fileName = Path.GetFileNameWithoutExtension(FilePath);
                if (fileName.IndexOf('.') >= 0)
                {
                    string tempFilePath = Path.Combine(_manageLIB.TempPath, "importTemp.csv");
                    File.Copy(FilePath, tempFilePath, true);

                    tempFile = tempFilePath;
                    FilePath = tempFile;
                }
            }

            try
            {
                // The FTP path runs first. Only Error_WithoutTarget, a four-column file, leads to
                // the mail path, so any other FTP outcome is final and the mail layout is not
                // tried.
                ImportExecResult execResult = this.ImportFTPBook();
                if (execResult == ImportExecResult.Error_WithoutTarget)
                {
                    execResult = this.ImportMailBook();
                }

                if (execResult != ImportExecResult.Success)
                {
                    retResult = false;


                    // Only three results add a message here. OleDB and InvalidFile share one
                    // string resource and EmptyFile uses another, while ParseError, Cancel and
                    // WithoutTarget add nothing.
                    switch (execResult)
                    {
                        case ImportExecResult.Error_OleDB:
                            SetErrorMessage(_manageLIB.EZH_LoadString("STRING", _manageLIB.GetErrorNumber((ushort)514)));
                            break;
                        case ImportExecResult.Error_EmptyFile:
                            SetErrorMessage(_manageLIB.EZH_LoadString("STRING", _manageLIB.GetErrorNumber((ushort)505)));
                            break;
                        case ImportExecResult.Error_InvalidFile:
                            SetErrorMessage(_manageLIB.EZH_LoadString("STRING", _manageLIB.GetErrorNumber((ushort)514)));
                            break;
                        default:
                            break;
                    }
                }

                // ErrorMessage holds both the row errors gathered by the background parse and the
                // stage message above, so one log view shows them together. An empty log shows the
                // string-resource message box instead, whatever retResult is.
                if (this.ErrorMessage.Length > 0)
                {
                    Form_ImportExportErrorViewer dlg = new Form_ImportExportErrorViewer();
                    dlg.Title = "Address Book Log View";
                    dlg.LogText = this.ErrorMessage;
                    dlg.ShowImportExportError();
                }
                else
                {
                    MessageBox.Show(_manageLIB.EZH_LoadString("STRING", (ushort)10503), _manageLIB.MainTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                return retResult;
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
                // Runs on success, failure and exception alike, so the CSV copy made above is
                // removed before the call returns.
                if (tempFile.Length > 0)
                {
                    File.Delete(tempFile);
                    tempFile = Empty;
                }
            }
        }

#region Import FTPBook
        /// <summary>
        /// Written by the worker only on an OLE DB failure and reset to Success before each run.
        /// The UI thread reads it after the worker stops, to tell a cancel from an error.
        /// </summary>
        ImportExecResult BackgroundExecResult { get; set; }

        /// <summary>
        /// Copies the source sheet or CSV into a new table named tempTableName inside the database
        /// at EA_mdbPath. It does this with one SELECT ... INTO ... IN statement run on a
        /// connection to the source file. Any exception returns Error_OleDB.
        /// </summary>
        ImportExecResult ReadBook2MDB(string tempTableName)
        {
            StringBuilder sb = new StringBuilder();
            try
            {
                using (dbConnection = new OleDbConnection(this.GetReadConnectionString(ContainHeader)))
                {
                    dbConnection.Open();
                    using (dbTransaction = dbConnection.BeginTransaction())
                    {
                        bool success = false;

                        // Lists the tables the source connection exposes. For XLS the chosen name
                        // goes into the query; for CSV the list only has to be non-empty, because
                        // the file name is used instead.
                        using (DataTable sheets = this.dbConnection.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, new Object[] { null, null, null, "TABLE" }))
                        {
                            if (sheets.Rows.Count > 0)
                            {
                                string firstSheetName = "";
                                // Keeps the first name ending in '$'; if none does, the last
                                // non-empty name wins. With names 'Print_Area', 'Sheet1$',
                                // 'Sheet2$' the loop stops at 'Sheet1$'.
                                foreach (DataRow rows in sheets.Rows)
                                {
                                    string sheetName = rows["TABLE_NAME"].ToString();
                                    if (sheetName.Length > 0)
                                    {
                                        firstSheetName = sheetName;
                                        if (firstSheetName.Length > 0 && ManagedLibrary.StringRight(firstSheetName, 1) == "$")
                                            break;
                                    }
                                }

                                using (OleDbCommand dbCommand = this.dbConnection.CreateCommand())
                                {
                                    dbCommand.Transaction = this.dbTransaction;

                                    // Builds, for example, SELECT * INTO FTP_Temp IN '<mdb path>'
                                    // FROM [Sheet1$]; and runs it inside the source connection's
                                    // transaction, which is committed right after.
                                    sb.Append("SELECT * INTO ");
                                    sb.Append(tempTableName); 
                                    sb.Append(" IN '");
                                    sb.Append(_manageLIB.EA_mdbPath);
                                    sb.Append("' ");

                                    sb.Append("FROM [");
                                    if (FileType == ImportFileType.XLS)
                                    {
                                        sb.Append(firstSheetName);

                                        // A sheet name without the trailing '$' gets one appended,
                                        // so 'Sheet1' becomes [Sheet1$].
                                        if (ManagedLibrary.StringRight(firstSheetName, 1) != "$")
                                            sb.Append("$");
                                    }
                                    else
                                    {
                                        // Path.GetFileName keeps the extension, so the table is
                                        // named like 'book.csv'. This is why Import copies names
                                        // with extra dots first.
                                        string csvName = Path.GetFileName(FilePath);
                                        sb.Append(csvName);
                                    }
                                    sb.Append("];");

                                    dbCommand.CommandText = sb.ToString();

                                    dbCommand.ExecuteNonQuery();

                                    dbTransaction.Commit();

                                    success = true;
                                }
                            }


                            // Reached without success only when the source lists no tables. The
                            // rollback is tried with its errors ignored, and the method still
                            // returns Success, which leaves the outcome to the later SELECT on the
                            // temp table.
                            if (!success)
                            {
                                try
                                {
                                    this.dbTransaction.Rollback();
                                }
                                catch
                                {
                                }
                            }
                        }
                    }

                    dbConnection.Close();
                }

                // Clears the shared fields so later code does not reach the disposed connection.
                // ParseFTPBook and ParseMailBook reopen them against the application database.
                this.dbTransaction = null;
                this.dbConnection = null;
            }
            catch (Exception)
            {
                return ImportExecResult.Error_OleDB;
            }
            return ImportExecResult.Success;
        }

        /// <summary>
        /// Name of the temporary table in the application database. A header-less rebuild reuses
        /// this name, with FTP_Temp_ as the scratch copy.
        /// </summary>
        string TempFTPTableName { get { return "FTP_Temp"; } }

        /// <summary>
        /// Loads existing FTP addresses and indexes them by AddrID, with a later duplicate
        /// replacing an earlier one. It then copies the file into FTP_Temp and parses it only if
        /// the copy succeeded. Both collections are cleared whatever the result.
        /// </summary>
        ImportExecResult ImportFTPBook()
        {
            var ftpList = FTPAddressStruct.LoadFTPAddressList(_manageLIB.ConnectionString);

            if (_ftpDict != null)
                _ftpDict.Clear();
            else
                _ftpDict = new Dictionary<int, FTPAddressStruct>();

            foreach (var item in ftpList)
            {
                if (_ftpDict.ContainsKey(item.AddrID))
                    _ftpDict[item.AddrID] = item;
                else
                    _ftpDict.Add(item.AddrID, item);
            }

            // Parsing is skipped when the copy fails, so Import sees the copy's Error_OleDB.
            var execResult = this.ReadFTPBook2MDB();
            if (execResult == ImportExecResult.Success)
                execResult = this.ParseFTPBook();

            _ftpDict.Clear();
            ftpList.Clear();
            return execResult;
        }

        ImportExecResult ReadFTPBook2MDB()
        {
            return ReadBook2MDB(TempFTPTableName);
        }

        /// <summary>
        /// Works in one transaction on the application database: format check and rename, row
        /// count, background insert, then removal of FTP_Temp and commit. The temp table is removed
        /// and the transaction committed even when the format step returns InvalidFile or
        /// WithoutTarget. An exception skips the commit, the disposed transaction rolls back, and
        /// Error_OleDB is returned.
        /// </summary>
        ImportExecResult ParseFTPBook()
        {
            var successResult = ImportExecResult.Error_ParseError;

            try
            {
                using (dbConnection = new OleDbConnection(_manageLIB.ConnectionString))
                {
                    dbConnection.Open();
                    using (dbTransaction = dbConnection.BeginTransaction())
                    {
                        using (OleDbCommand dbCommand = this.dbConnection.CreateCommand())
                        {
                            dbCommand.Transaction = this.dbTransaction;

                            successResult = ParseFTPBook_TempTableFormat(dbCommand);

                            if (successResult == ImportExecResult.Success)
                            {
                                // The count uses the same filter as the worker's SELECT, so the
                                // progress maximum equals the rows the worker reads. A failed
                                // count comes back as -1 and, like 0, gives Error_EmptyFile.
                                var readRowCount = this.GetFTPReadCount(dbCommand);

                                if (readRowCount > 0)
                                {
                                    progressForm.Current = 0;
                                    progressForm.Maximum = readRowCount;

                                    // The handler is attached for this run only and removed in
                                    // finally, so it does not also run when the mail path later
                                    // starts the same worker.
                                    this.backgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(ParseFTPBook2MDB_Background);
                                    try
                                    {
                                        this.BackgroundExecResult = ImportExecResult.Success;
                                        // The worker starts before the form is shown and waits for
                                        // IsShown before touching it. ShowProgress blocks here
                                        // until the form closes.
                                        this.backgroundWorker.RunWorkerAsync();
                                        if (this.progressForm.ShowProgress() == DialogResult.OK)
                                        {
                                            successResult = ImportExecResult.Success;
                                        }
                                        else
                                        {
                                            // Any result but OK is a cancel or a worker error.
                                            // Cancellation is requested, then the message loop is
                                            // pumped until the worker exits, so it has stopped
                                            // using dbConnection before the transaction below is
                                            // committed and disposed.
                                            if (this.backgroundWorker.IsBusy)
                                            {
                                                backgroundWorker.CancelAsync();
                                            }
                                            while (this.backgroundWorker.IsBusy)
                                            {
                                                Application.DoEvents();
                                            }
                                            // A worker that recorded no error means the form was
                                            // closed early, giving Error_Cancel; otherwise the
                                            // worker's error is passed on. Rows inserted before
                                            // the stop are still committed below.
                                            if (this.BackgroundExecResult == ImportExecResult.Success)
                                                successResult = ImportExecResult.Error_Cancel;
                                            else
                                                successResult = BackgroundExecResult;
                                        }
                                    }
                                    finally
                                    {
                                        this.backgroundWorker.DoWork -= new System.ComponentModel.DoWorkEventHandler(ParseFTPBook2MDB_Background);
                                    }
                                }
                                else
                                {
                                    successResult = ImportExecResult.Error_EmptyFile;
                                }
                            }

                            // Runs for every result of the steps above short of an exception,
                            // dropping FTP_Temp inside the same transaction.
                            RemoveFTPTempTable();
                            dbTransaction.Commit();
                        }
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
            return successResult;
        }

        /// <summary>
        /// Reads all of FTP_Temp into a DataTable only to learn its column count, then shapes the
        /// table for the worker. Any OLE DB failure returns Error_OleDB to ParseFTPBook.
        /// </summary>
        ImportExecResult ParseFTPBook_TempTableFormat(OleDbCommand dbCommand)
        {
            dbCommand.CommandText = (new StringBuilder()).Append("SELECT * FROM [").Append(TempFTPTableName).Append("];").ToString();
            using (OleDbDataAdapter adapter = new OleDbDataAdapter(dbCommand))
            {
                using (DataTable table = new DataTable())
                {
                    try
                    {
                        adapter.Fill(table);

                        // More than 8 columns is InvalidFile, and exactly 4 is WithoutTarget, the
                        // mail layout. Exactly 6 gains F7 and F8 below. Any other count of 8 or
                        // fewer goes on unchanged.
                        if (table.Columns.Count > 8)
                            return ImportExecResult.Error_InvalidFile;

                        if (table.Columns.Count == 4)
                            return ImportExecResult.Error_WithoutTarget;

                        // Without a header the six columns arrive as F1 to F6. Adding F7 and F8
                        // lets the eight-column copy below run, leaving ID and Password null in
                        // every row.
                        if (table.Columns.Count == 6)
                        {
                            dbCommand.CommandText = (new StringBuilder()).Append("ALTER TABLE [").Append(TempFTPTableName).Append("] ADD F7 String;").ToString();
                            dbCommand.ExecuteNonQuery();

                            dbCommand.CommandText = (new StringBuilder()).Append("ALTER TABLE [").Append(TempFTPTableName).Append("] ADD F8 String;").ToString();
                            dbCommand.ExecuteNonQuery();
                        }

                        // The worker reads columns by name. With a header the file's header row
                        // supplies the names; without one, the table is rebuilt. The steps are:
                        // copy into FTP_Temp_ with the typed schema, drop FTP_Temp, recreate it
                        // with that schema and copy back, then drop FTP_Temp_.
                        if (this.ContainHeader == false)
                        {
                            string tempTable = TempFTPTableName + "_";
                            // The column order matches F1 to F8 in the copy, so a header-less file
                            // must list FTPAddrID, ServerName, ServerAddress, Path, PASV,
                            // Anonymous, ID and Password in that order.
                            string cmdPart = "([FTPAddrID] Integer,[ServerName] String,[ServerAddress] String,[Path] String,[PASV] Bit,[Anonymous] Bit,[ID] String,[Password] String)";
                            try
                            {
                                dbCommand.CommandText = (new StringBuilder()).Append("CREATE TABLE ").Append(tempTable).Append(cmdPart).ToString();
                                dbCommand.ExecuteNonQuery();

                                dbCommand.CommandText = (new StringBuilder()).Append("Insert Into ").Append(tempTable).Append("(").Append("[FTPAddrID] ,[ServerName] ,[ServerAddress] ,[Path],[PASV] ,[Anonymous] ,[ID] ,[Password] ").Append(")").Append(" Select ").Append(TempFTPTableName).Append(".F1,").Append(TempFTPTableName).Append(".F2,").Append(TempFTPTableName).Append(".F3,").Append(TempFTPTableName).Append(".F4,").Append(TempFTPTableName).Append(".F5,").Append(TempFTPTableName).Append(".F6,").Append(TempFTPTableName).Append(".F7,").Append(TempFTPTableName).Append(".F8").Append(" FROM ").Append(TempFTPTableName).Append(";").ToString();
                                dbCommand.ExecuteNonQuery();

                                dbCommand.CommandText = (new StringBuilder()).Append("DROP TABLE ").Append(TempFTPTableName).Append(";").ToString();
                                dbCommand.ExecuteNonQuery();

                                dbCommand.CommandText = (new StringBuilder()).Append("CREATE TABLE ").Append(TempFTPTableName).Append(cmdPart).ToString();
                                dbCommand.ExecuteNonQuery();

                                dbCommand.CommandText = (new StringBuilder()).Append("Insert Into ").Append(TempFTPTableName).Append(" Select * From ").Append(tempTable).ToString();
                                dbCommand.ExecuteNonQuery();

                                dbCommand.CommandText = (new StringBuilder()).Append("DROP TABLE ").Append(tempTable).Append(";").ToString();
                                dbCommand.ExecuteNonQuery();
                            }
                            catch (Exception)
                            {
                                // On any failure the scratch table is dropped. If that drop throws
                                // too, the outer catch still returns Error_OleDB.
                                dbCommand.CommandText = (new StringBuilder()).Append("DROP TABLE ").Append(tempTable).Append(";").ToString();
                                dbCommand.ExecuteNonQuery();
                                return ImportExecResult.Error_OleDB;
                            }
                        }
                    }
                    catch (Exception)
                    {
                        return ImportExecResult.Error_OleDB;
                    }
                }
            }

            return ImportExecResult.Success;
        }

        /// <summary>
        /// Counts rows with at least one of FTPAddrID, ServerName or ServerAddress set, so fully
        /// blank lines are not counted. Returns -1 on any error.
        /// </summary>
        int GetFTPReadCount(OleDbCommand dbCommand)
        {
            int readRowCount = -1;

            try
            {
                dbCommand.CommandText = (new StringBuilder()).Append("SELECT COUNT(*) FROM ").Append(TempFTPTableName).Append(" WHERE ( FTPAddrID IS NOT NULL ) OR ( ServerName IS NOT NULL ) OR ( ServerAddress IS NOT NULL );").ToString();
                readRowCount = (int)dbCommand.ExecuteScalar();
            }
            catch (Exception)
            {
            }
            return readRowCount;
        }

        /// <summary>
        /// Keeps a free ID as is; otherwise returns the lowest unused ID from FTPAddrID_Min to
        /// FTPAddrID_Max. With IDs 1 and 2 taken and a minimum of 1, a row with ID 2 gets 3 and a
        /// row with ID 9 keeps 9. A full range, or a null dictionary, throws with message
        /// FTPAddrID. An unused ID outside the range is returned unchanged and rejected later by
        /// the worker's range check.
        /// </summary>
        int GetNewAddrID_FTP(int addrID)
        {
            if (_ftpDict != null)
            {
                if (!_ftpDict.ContainsKey(addrID))
                    return addrID;

                for (int newID = FTPAddrID_Min; newID <= FTPAddrID_Max; newID++)
                {
                    if (!_ftpDict.ContainsKey(newID))
                        return newID;
                }
            }
            throw new Exception("FTPAddrID");
        }

        /// <summary>
        /// Runs on the worker thread, using the connection and transaction ParseFTPBook opened.
        /// Each row is read into an FTPAddressStruct_Import, checked and inserted into FTPAddrBook;
        /// a bad row is logged and skipped while the loop goes on. It ends with CloseOK, or with
        /// CloseError after setting BackgroundExecResult when the query itself fails.
        /// </summary>
        void ParseFTPBook2MDB_Background(object sender, System.ComponentModel.DoWorkEventArgs de)
        {
            // Polls every 50 ms until ShowProgress has displayed the form, so the CloseOK or
            // CloseError calls below act on a shown dialog.
            while (this.progressForm.IsShown == false)
            {
                System.Threading.Thread.Sleep(50);
            }

            // The static applies to every FTPAddressStruct_Import created below. It must be set
            // before the first property assignment for CSV quote stripping to apply.
            FTPAddressStruct_Import.FileType = FileType;

            try
            {
                using (OleDbCommand command = this.dbConnection.CreateCommand())
                {
                    command.Transaction = this.dbTransaction;

                    // Uses the same filter as GetFTPReadCount. ORDER BY FTPAddrID means lower file
                    // IDs claim free numbers first, so the order decides which of two clashing
                    // rows keeps its ID.
                    command.CommandText = (new StringBuilder())
                        .Append("SELECT * FROM [")
                        .Append(TempFTPTableName)
                        .Append("] WHERE ( FTPAddrID IS NOT NULL ) OR ( ServerName IS NOT NULL ) OR ( ServerAddress IS NOT NULL )  ORDER BY FTPAddrID;")
                        .ToString();

                    using (OleDbDataReader reader = command.ExecuteReader())
                    {
                        // A second command on the same connection and transaction does the inserts
                        // while the reader stays open.
                        using (OleDbCommand dbCommand = this.dbConnection.CreateCommand())
                        {
                            dbCommand.Transaction = this.dbTransaction;

                            // Counts every row handled, rejected ones included, because the
                            // increment sits in finally. It is the progress value, not a tally of
                            // successes.
                            int successCount = 0;

                            while (reader.Read() == true)
                            {
                                // Checked once per row, so a cancel stops before the next row;
                                // rows inserted so far stay in the transaction.
                                if (backgroundWorker.CancellationPending)
                                    break;
                                FTPAddressStruct_Import item = new FTPAddressStruct_Import();

                                try
                                {
                                    try
                                    {
                                        // Each field read is wrapped so a failure is rethrown with
                                        // the field name as its message, which the outer catch
                                        // uses to pick the log text. Convert.ToInt32 throws on
                                        // DBNull, so an empty ID cell is reported as an FTPAddrID
                                        // error.
                                        item.AddrID = Convert.ToInt32(reader["FTPAddrID"]);
                                    }
                                    catch
                                    {
                                        throw new Exception("FTPAddrID");
                                    }

                                    try
                                    {
                                        // ToString on DBNull gives an empty string, so a blank
                                        // cell passes here and is caught by the length checks
                                        // further down.
                                        item.ServerName = reader["ServerName"].ToString();
                                    }
                                    catch
                                    {
                                        throw new Exception("ServerName");
                                    }

                                    try
                                    {
                                        item.ServerAddress = reader["ServerAddress"].ToString();
                                    }
                                    catch
                                    {
                                        throw new Exception("ServerAddress");
                                    }

                                    try
                                    {
                                        item.Path = reader["Path"].ToString();
                                    }
                                    catch
                                    {
                                        throw new Exception("Path");
                                    }

                                    try
                                    {
                                        // PASV first tries a boolean, then any integer where
                                        // nonzero means true, for example 1 or -1. Anything else,
                                        // an empty cell included, becomes false rather than an
                                        // error.
                                        item.Pasv = Convert.ToBoolean(reader["PASV"]);
                                    }
                                    catch
                                    {
                                        try
                                        {
                                            item.Pasv = Convert.ToInt32(reader["PASV"]) != 0;
                                        }
                                        catch
                                        {
                                            item.Pasv = false;
                                        }
                                    }

                                    try
                                    {
                                        // Same fallback as PASV: boolean, then nonzero integer,
                                        // else false.
                                        item.Anonymous = Convert.ToBoolean(reader["Anonymous"]);
                                    }
                                    catch
                                    {
                                        try
                                        {
                                            item.Anonymous = Convert.ToInt32(reader["Anonymous"]) != 0;
                                        }
                                        catch
                                        {
                                            item.Anonymous = false;
                                        }
                                    }

                                    try
                                    {
                                        // A missing ID column is reported as an ID error. An empty
                                        // ID is allowed only for anonymous entries, which is
                                        // checked below.
                                        item.ID = reader["ID"].ToString();
                                    }
                                    catch
                                    {
                                        throw new Exception("ID");
                                    }

                                    try
                                    {
                                        item.Password = reader["Password"].ToString();
                                        // The password is stored as encoded by EZH_Base64Encode.
                                        // If reading or encoding fails, the row still imports with
                                        // an empty password.
                                        item.Password = _manageLIB.EZH_Base64Encode(item.Password);
                                    }
                                    catch
                                    {
                                        item.Password = Empty;
                                    }

                                    // The ID is moved before the checks so the range check sees
                                    // the final value. The dictionary already holds rows inserted
                                    // earlier in this run.
                                    item.AddrID = GetNewAddrID_FTP(item.AddrID);
                                    if (item.ServerName.Length <= 0)
                                        throw new Exception("ServerName");
                                    if (item.ServerAddress.Length <= 0)
                                        throw new Exception("ServerAddress");
                                    // A named login needs an ID; anonymous entries may leave it
                                    // empty.
                                    if (item.Anonymous == false && item.ID.Length <= 0)
                                        throw new Exception("ID");
                                    if (item.AddrID < FTPAddrID_Min || item.AddrID > FTPAddrID_Max)
                                        throw new Exception("FTPAddrID");

                                    try
                                    {
                                        // Cleared because the same command is reused for every
                                        // row.
                                        dbCommand.Parameters.Clear();

                                        StringBuilder cmdPart = new StringBuilder();
                                        // OLE DB matches ? placeholders by position, not by name,
                                        // so the AddWithValue calls must follow this column list,
                                        // where Anonymous comes before PASV.
                                        cmdPart.Append("INSERT INTO FTPAddrBook([FTPAddrID],[ServerName],[ServerAddress],[Path],[Anonymous],[PASV],[ID],[Password])");
                                        cmdPart.Append(" VALUES(?,?,?,?,?,?,?,?);");

                                        dbCommand.CommandText = cmdPart.ToString();

                                        dbCommand.Parameters.AddWithValue("[FTPAddrID]", item.AddrID);
                                        dbCommand.Parameters.AddWithValue("[ServerName]", item.ServerName ?? String.Empty);
                                        dbCommand.Parameters.AddWithValue("[ServerAddress]", item.ServerAddress ?? String.Empty);
                                        dbCommand.Parameters.AddWithValue("[Path]", item.Path ?? String.Empty);
                                        // Booleans go in as -1 for true and 0 for false, the
                                        // values Access uses for Yes/No fields.
                                        dbCommand.Parameters.AddWithValue("[Anonymous]", item.Anonymous ? -1 : 0);
                                        dbCommand.Parameters.AddWithValue("[PASV]", item.Pasv ? -1 : 0);
                                        dbCommand.Parameters.AddWithValue("[ID]", item.ID ?? String.Empty);
                                        dbCommand.Parameters.AddWithValue("[Password]", item.Password ?? String.Empty);
                                        dbCommand.ExecuteNonQuery();
                                        // The new row's ID is taken too, so a later row is moved past it.
                                        _ftpDict[item.AddrID] = item;
                                    }
                                    catch (Exception)
                                    {
                                        // Any insert failure is logged as an FTPAddrID error and
                                        // leaves the dictionary unchanged.
                                        throw new Exception("FTPAddrID");
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // The log line starts with a string resource whose %s is
                                    // replaced by the row's AddrID. That may already be the moved
                                    // value, or the initial one when the ID could not be read.
                                    string prefix = _manageLIB.EZH_LoadString("STRING", (ushort)10535);
                                    prefix = prefix.Replace("%s", item.AddrID.ToString());

                                    // FTPAddrID errors get their own message. Missing ServerName,
                                    // ServerAddress or ID share a resource whose %s becomes the
                                    // field name. Any other message, such as one from Path, is not
                                    // logged, but the row is still skipped and counted.
                                    if (String.Compare(ex.Message, "FTPAddrID") == 0)
                                    {
                                        SetErrorMessage(prefix + " " + _manageLIB.EZH_LoadString("STRING", (ushort)10539) + " ");
                                        continue;
                                    }

                                    if (String.Compare(ex.Message, "ServerName") == 0 ||
                                        String.Compare(ex.Message, "ServerAddress") == 0 ||
                                        String.Compare(ex.Message, "ID") == 0)
                                    {
                                        string postfix = _manageLIB.EZH_LoadString("STRING", (ushort)10606);
                                        postfix = postfix.Replace("%s", ex.Message);

                                        SetErrorMessage(prefix + " " + postfix + " ");
                                        continue;
                                    }
                                }
                                finally
                                {
                                    // Runs after continue as well, so progress advances once per
                                    // row read. ReportProgress reaches the ProgressChanged handler
                                    // attached in the constructor.
                                    ++successCount;
                                    backgroundWorker.ReportProgress(successCount);
                                }
                            }
                        }
                        // Reached after the last row or a cancel request; CloseOK is what makes
                        // ShowProgress return OK on a normal finish.
                        this.progressForm.CloseOK();
                    }
                }
            }
            catch (Exception)
            {
                // Only failures outside the per-row handling land here, such as the SELECT or the
                // reader failing. The error is recorded before the form closes, so ParseFTPBook
                // reads it after the worker stops.
                this.BackgroundExecResult = ImportExecResult.Error_OleDB;
                this.progressForm.CloseError();
            }
        }

        int GetLastFTPID(OleDbCommand dbCommand)
        {
            int lastID = 0;

            dbCommand.CommandText = "SELECT FTPAddrBook.FTPAddrID FROM FTPAddrBook ORDER BY FTPAddrBook.FTPAddrID DESC;";
            using (OleDbDataReader reader = dbCommand.ExecuteReader())
            {
                while (reader.Read() == true)
                {
                    try
                    {
                        lastID = Convert.ToInt32(reader[0]);
                    }
                    catch (Exception)
                    {
                        lastID = 0;
                    }
                    break;
                }
            }
            return lastID;
        }
        void RemoveFTPTempTable()
        {
            // Drops FTP_Temp through the base class RemoveTable.
            this.RemoveTable(TempFTPTableName);
        }
#endregion

#region Import MailBook
        /// <summary>
        /// Name of the mail book's temporary table; Mail_Temp_ is the scratch copy during a
        /// header-less rebuild.
        /// </summary>
        string TempMailTableName { get { return "Mail_Temp"; } }

        /// <summary>
        /// Follows the same sequence as ImportFTPBook for mail addresses. It indexes existing
        /// MailAddrIDs, copies the file into Mail_Temp, parses on success and clears both
        /// collections.
        /// </summary>
        ImportExecResult ImportMailBook()
        {
            var mailList = MailAddressStruct.LoadMailAddressList(_manageLIB.ConnectionString);

            if (_mailDict != null)
                _mailDict.Clear();
            else
                _mailDict = new Dictionary<int, MailAddressStruct>();

            foreach (var item in mailList)
            {
                if (_mailDict.ContainsKey(item.AddrID))
                    _mailDict[item.AddrID] = item;
                else
                    _mailDict.Add(item.AddrID, item);
            }

            // The file is copied again here, since the FTP path dropped FTP_Temp after finding
            // four columns.
            var execResult = ReadMailBook2MDB();
            if (execResult == ImportExecResult.Success)
                execResult = ParseMailBook();

            mailList.Clear();
            _mailDict.Clear();
            return execResult;
        }

        ImportExecResult ReadMailBook2MDB()
        {
            return this.ReadBook2MDB(TempMailTableName);
        }

        /// <summary>
        /// Mirrors ParseFTPBook: format check, row count, background insert, then Mail_Temp removal
        /// and commit in one transaction on the application database. Any exception gives
        /// Error_OleDB.
        /// </summary>
        ImportExecResult ParseMailBook()
        {
            var successResult = ImportExecResult.Error_ParseError;

            try
            {
                using (dbConnection = new OleDbConnection(_manageLIB.ConnectionString))
                {
                    dbConnection.Open();
                    using (dbTransaction = dbConnection.BeginTransaction())
                    {
                        using (OleDbCommand dbCommand = this.dbConnection.CreateCommand())
                        {
                            dbCommand.Transaction = this.dbTransaction;

                            successResult = ParseMailBook_TempTableFormat(dbCommand);
                            if (successResult == ImportExecResult.Success)
                            {
                                // Counts every row of Mail_Temp without a filter, matching the
                                // worker's SELECT. Both -1 from a failure and 0 give
                                // Error_EmptyFile.
                                var readRowCount = this.GetMailReadCount(dbCommand);
                                if (readRowCount > 0)
                                {
                                    progressForm.Current = 0;
                                    progressForm.Maximum = readRowCount;

                                    // Attached only for this run and removed in finally, like the
                                    // FTP handler.
                                    this.backgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.ParseMailBook2MDB_Background);
                                    try
                                    {
                                        this.BackgroundExecResult = ImportExecResult.Success;
                                        this.backgroundWorker.RunWorkerAsync();
                                        if (this.progressForm.ShowProgress() == DialogResult.OK)
                                        {
                                            successResult = ImportExecResult.Success;
                                        }
                                        else
                                        {
                                            // Same stop handling as the FTP path: request cancel,
                                            // pump messages until the worker stops, then report
                                            // Error_Cancel unless the worker recorded an error.
                                            if (this.backgroundWorker.IsBusy)
                                                backgroundWorker.CancelAsync();
                                            while (this.backgroundWorker.IsBusy)
                                            {
                                                Application.DoEvents();
                                            }

                                            if (BackgroundExecResult == ImportExecResult.Success)
                                                successResult = ImportExecResult.Error_Cancel;
                                            else
                                                successResult = BackgroundExecResult;
                                        }
                                    }
                                    finally
                                    {
                                        this.backgroundWorker.DoWork -= new System.ComponentModel.DoWorkEventHandler(this.ParseMailBook2MDB_Background);
                                    }
                                }
                                else
                                {
                                    successResult = ImportExecResult.Error_EmptyFile;
                                }
                            }

                            RemoveMailTempTable();
                            this.dbTransaction.Commit();
                        }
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
            return successResult;
        }

        /// <summary>
        /// Accepts only a four-column table; any other count is InvalidFile, which Import reports
        /// with the OLE DB message. Without a header, F1 to F4 are renamed to MailAddrID, Name,
        /// MailAddress and Language by the same drop-and-copy rebuild used for the FTP table.
        /// </summary>
        ImportExecResult ParseMailBook_TempTableFormat(OleDbCommand dbCommand)
        {
            dbCommand.CommandText = "SELECT * FROM [" + TempMailTableName + "];";
            using (OleDbDataAdapter adapter = new OleDbDataAdapter(dbCommand))
            {
                using (DataTable table = new DataTable())
                {
                    try
                    {
                        adapter.Fill(table);

                        if (table.Columns.Count != 4)
                            return ImportExecResult.Error_InvalidFile;


                        if (this.ContainHeader == false)
                        {
                            string tempTable = this.TempMailTableName + "_";
                            // A header-less file must list MailAddrID, Name, MailAddress and
                            // Language in that order to line up with F1 to F4.
                            string cmdPart = "([MailAddrID] Integer,[Name] String,[MailAddress] String,[Language] Integer)";

                            try
                            {
                                dbCommand.CommandText = (new StringBuilder())
                                    .Append("CREATE TABLE ")
                                    .Append(tempTable)
                                    .Append(cmdPart)
                                    .ToString();
                                dbCommand.ExecuteNonQuery();

                                dbCommand.CommandText = (new StringBuilder())
                                    .Append("Insert Into ")
                                    .Append(tempTable)
                                    .Append("(")
                                    .Append("[MailAddrID] ,[Name] ,[MailAddress] ,[Language] ")
                                    .Append(")")
                                    .Append(" Select ")
                                    .Append(TempMailTableName).Append(".F1,")
                                    .Append(TempMailTableName).Append(".F2,")
                                    .Append(TempMailTableName).Append(".F3,")
                                    .Append(TempMailTableName).Append(".F4")
                                    .Append(" FROM ")
                                    .Append(TempMailTableName)
                                    .Append(";")
                                    .ToString();
                                dbCommand.ExecuteNonQuery();

                                dbCommand.CommandText = (new StringBuilder())
                                    .Append("DROP TABLE ")
                                    .Append(TempMailTableName)
                                    .Append(";")
                                    .ToString();
                                dbCommand.ExecuteNonQuery();


                                dbCommand.CommandText = (new StringBuilder())
                                    .Append("CREATE TABLE ")
                                    .Append(TempMailTableName)
                                    .Append(cmdPart)
                                    .ToString();
                                dbCommand.ExecuteNonQuery();

                                dbCommand.CommandText = (new StringBuilder())
                                    .Append("Insert Into ")
                                    .Append(TempMailTableName)
                                    .Append(" Select * From ")
                                    .Append(tempTable)
                                    .ToString();
                                dbCommand.ExecuteNonQuery();


                                dbCommand.CommandText = (new StringBuilder())
                                    .Append("DROP TABLE ")
                                    .Append(tempTable)
                                    .Append(";")
                                    .ToString();
                                dbCommand.ExecuteNonQuery();
                            }
                            catch (Exception)
                            {
                                // On failure the scratch table is dropped. A throwing drop still
                                // ends in the outer catch and Error_OleDB.
                                dbCommand.CommandText = (new StringBuilder())
                                    .Append("DROP TABLE ")
                                    .Append(tempTable)
                                    .Append(";")
                                    .ToString();
                                dbCommand.ExecuteNonQuery();
                                return ImportExecResult.Error_OleDB;
                            }
                        }
                    }
                    catch (Exception)
                    {
                        return ImportExecResult.Error_OleDB;
                    }
                }
            }

            return ImportExecResult.Success;
        }

        /// <summary>
        /// Applies the same rule as GetNewAddrID_FTP over MailAddrID_Min to MailAddrID_Max. A full
        /// range or null dictionary throws with message MailAddrID.
        /// </summary>
        int GetNewAddrID_Mail(int addrID)
        {
            if (_mailDict != null)
            {
                if (!_mailDict.ContainsKey(addrID))
                    return addrID;

                for (int newID = MailAddrID_Min; newID <= MailAddrID_Max; newID++)
                {
                    if (!_mailDict.ContainsKey(newID))
                        return newID;
                }
            }
            throw new Exception("MailAddrID");
        }

        /// <summary>
        /// Worker for the mail book. It reads Mail_Temp ordered by MailAddrID, turns 'Tag Name'
        /// values into tag references, then checks and inserts each row into MailAddrBook, logging
        /// and skipping bad ones.
        /// </summary>
        void ParseMailBook2MDB_Background(object sender, System.ComponentModel.DoWorkEventArgs de)
        {
            while (this.progressForm.IsShown == false)
            {
                System.Threading.Thread.Sleep(50);
            }

            MailAddressStruct_Import.FileType = FileType;

            try
            {
                using (OleDbCommand command = this.dbConnection.CreateCommand())
                {
                    command.Transaction = this.dbTransaction;

                    // No filter here, so a blank line is read as a row and rejected with a
                    // MailAddrID error, since an empty ID cannot be converted.
                    command.CommandText =
                        (new StringBuilder())
                        .Append("SELECT * FROM [")
                        .Append(TempMailTableName)
                        .Append("] ORDER BY MailAddrID;")
                        .ToString();

                    using (OleDbDataReader reader = command.ExecuteReader())
                    {
                        using (OleDbCommand dbCommand = this.dbConnection.CreateCommand())
                        {
                            dbCommand.Transaction = this.dbTransaction;

                            int successCount = 0;
                            while (reader.Read() == true)
                            {
                                if (backgroundWorker.CancellationPending)
                                    break;
                                MailAddressStruct_Import item = new MailAddressStruct_Import();

                                try
                                {
                                    try
                                    {
                                        item.AddrID = Convert.ToInt32(reader["MailAddrID"]);
                                    }
                                    catch
                                    {
                                        throw new Exception("MailAddrID");
                                    }

                                    try
                                    {
                                        item.Name = reader["Name"].ToString();
                                    }
                                    catch
                                    {
                                        throw new Exception("Name");
                                    }

                                    try
                                    {
                                        item.MailAddress = reader["MailAddress"].ToString();
                                    }
                                    catch
                                    {
                                        throw new Exception("MailAddress");
                                    }

                                    try
                                    {
                                        // Language must convert to an integer; the range 0 to 8 is
                                        // checked below.
                                        item.Language = Convert.ToInt32(reader["Language"]);
                                    }
                                    catch
                                    {
                                        throw new Exception("Language");
                                    }


                                    // A Name of the form Tag Name "X" becomes a tag ID. Its text
                                    // is then cleared, and only the ID and the byte-swap flag are
                                    // stored. A value not in that form returns 0 and is kept as
                                    // literal text; an unknown tag, or one with the wrong data
                                    // type, throws with the field name.
                                    item.NameTagID = GetTagID_AsciiString(item.Name, "Name");
                                    if (item.NameTagID > 0)
                                    {
                                        item.NameTagByteSwap = GetByteSwap(item.Name);
                                        item.Name = Empty;
                                    }
                                    item.MailAddressTagID = GetTagID_AsciiString(item.MailAddress, "MailAddress");
                                    if( item.MailAddressTagID > 0)
                                    {
                                        item.MailAddressByteSwap = GetByteSwap(item.MailAddress);
                                        item.MailAddress = Empty;
                                    }

                                    // Moved before the checks, as in the FTP worker.
                                    item.AddrID = GetNewAddrID_Mail(item.AddrID);
                                    // Literal names must be non-empty, and literal addresses must
                                    // pass CheckMailAddress; tagged fields skip both. Language
                                    // must lie in 0 to 8.
                                    if (item.NameTagID == 0 && item.Name.Length <= 0)
                                        throw new Exception("Name");
                                    if (item.Language < 0 || item.Language >= 9)
                                        throw new Exception("Language");
                                    if (item.MailAddressTagID == 0 && !CheckMailAddress(item.MailAddress))
                                        throw new Exception("MailAddress");
                                    if (item.AddrID < MailAddrID_Min || item.AddrID > MailAddrID_Max)
                                        throw new Exception("MailAddrID");

                                    try
                                    {
                                        dbCommand.Parameters.Clear();

                                        StringBuilder cmdPart = new StringBuilder();
                                        cmdPart.Append("INSERT INTO");
                                        // The placeholders are positional, so the parameter order
                                        // below must match this column list.
                                        cmdPart.Append(" MailAddrBook([MailAddrID],[Name],[MailAddress],[Language],[NameTagID],[MailAddressTagID],[NameTagByteSwap],[MailAddressTagByteSwap]");
                                        cmdPart.Append(") VALUES(?,?,?,?,?,?,?,?);");

                                        dbCommand.CommandText = cmdPart.ToString();

                                        dbCommand.Parameters.AddWithValue("[MailAddrID]", item.AddrID);
                                        // For tagged fields Name and MailAddress are empty
                                        // strings, not null, since they were set to Empty above.
                                        dbCommand.Parameters.AddWithValue("[Name]", item.Name);
                                        dbCommand.Parameters.AddWithValue("[MailAddress]", item.MailAddress);
                                        dbCommand.Parameters.AddWithValue("[Language]", item.Language);
                                        dbCommand.Parameters.AddWithValue("[NameTagID]", item.NameTagID);
                                        dbCommand.Parameters.AddWithValue("[MailAddressTagID]", item.MailAddressTagID);
                                        dbCommand.Parameters.AddWithValue("[NameTagByteSwap]", item.NameTagByteSwap ? -1 : 0);
                                        dbCommand.Parameters.AddWithValue("[MailAddressTagByteSwap]", item.MailAddressByteSwap ? -1 : 0);
                                        dbCommand.ExecuteNonQuery();
                                        // Recorded so a later row with the same ID is moved to a
                                        // free one.
                                        _mailDict[item.AddrID] = item;
                                    }
                                    catch (Exception)
                                    {
                                        throw new Exception("MailAddrID");
                                    }
                                }
                                catch (Exception ex)
                                {
                                    string prefix = _manageLIB.EZH_LoadString("STRING", (ushort)10537);
                                    // The resource text is split on %s. When it has at least three
                                    // placeholders, they are filled with the row's name, address
                                    // and Language plus one, so Language 0 shows as 1. Fewer
                                    // placeholders leave the text as loaded.
                                    string[] temps = prefix.Split(new string[] { "%s" }, StringSplitOptions.None);
                                    if (temps.Count() >= 4)
                                    {
                                        prefix = temps[0] + item.Name + temps[1] + item.MailAddress + temps[2] + (item.Language + 1).ToString() + temps[3];
                                    }
                                    // MailAddrID errors get their own message and Language gets
                                    // another. Name and MailAddress share a resource whose %s
                                    // becomes the field name. Other messages are not logged,
                                    // though the row is still skipped.
                                    if (String.Compare(ex.Message, "MailAddrID") == 0)
                                    {
                                        SetErrorMessage(prefix + " " + _manageLIB.EZH_LoadString("STRING", (ushort)10542) + " ");
                                        continue;
                                    }

                                    if (String.Compare(ex.Message, "Name") == 0 ||
                                        String.Compare(ex.Message, "MailAddress") == 0 ||
                                        String.Compare(ex.Message, "Language") == 0)
                                    {
                                        string postfix = Empty;
                                        if (String.Compare(ex.Message, "Language") == 0)
                                            postfix = _manageLIB.EZH_LoadString("STRING", (ushort)10534);
                                        else
                                            postfix = _manageLIB.EZH_LoadString("STRING", (ushort)10606);

                                        postfix = postfix.Replace("%s", ex.Message);

                                        SetErrorMessage(prefix + " " + postfix + " ");
                                    }
                                }
                                finally
                                {
                                    // Counts every row handled, rejected ones included, as in the
                                    // FTP worker.
                                    ++successCount;
                                    this.backgroundWorker.ReportProgress(successCount);
                                }
                            }
                        }

                        this.progressForm.CloseOK();
                    }
                }
            }
            catch (Exception)
            {
                this.BackgroundExecResult = ImportExecResult.Error_OleDB;
                this.progressForm.CloseError();
            }
        }

        /// <summary>
        /// Parses a value that starts exactly with 'Tag Name', followed by a quoted name. For 'Tag
        /// Name "ab" ByteSwap=TRUE' it drops 'Tag Name' and the next character, trims, strips the
        /// opening quote, cuts at the closing quote, and looks up 'AB'. It returns 0 when the
        /// prefix or a quote is missing or the name is empty. It throws exceptionMsg when the
        /// lookup gives no positive ID or a data type other than 8.
        /// </summary>
        short GetTagID_AsciiString(string value, string exceptionMsg)
        {
            short tagID = 0;

            if (value.Length > 0)
            {
                int pos = value.IndexOf("Tag Name");
                if (pos == 0)
                {
                    string tagName = value.Substring("Tag Name".Length + 1, value.Length - "Tag Name".Length - 1).Trim();
                    pos = tagName.IndexOf('"');
                    if (pos == 0)
                    {
                        tagName = tagName.Substring(1, tagName.Length - 1).Trim();
                        pos = tagName.IndexOf('"');
                        if (pos > 0)
                        {
                            tagName = tagName.Substring(0, pos).ToUpper();
                            tagID = _manageLIB.GetTagIDFromName(tagName);
                            if (tagID <= 0)
                                throw new Exception(exceptionMsg);
                            if (_manageLIB.GetTagDataTypeFromID(tagID) != 8)
                                throw new Exception(exceptionMsg);
                        }
                    }
                }
            }
            return tagID;
        }

        bool GetByteSwap(string value)
        {
            // True when 'ByteSwap=TRUE', matched ignoring case, appears anywhere after the first
            // character; a value starting with it gives false.
            if (value.Length > 0 && value.IndexOf("ByteSwap=TRUE", StringComparison.OrdinalIgnoreCase) > 0)
            {
                return true;
            }
            return false;
        }

        int GetMailReadCount(OleDbCommand dbCommand)
        {
            int readRowCount = -1;

            try
            {
                dbCommand.CommandText = "SELECT COUNT(*) FROM " + TempMailTableName + ";";
                readRowCount = (int)dbCommand.ExecuteScalar();
            }
            catch (Exception)
            {
            }
            return readRowCount;
        }

        void RemoveMailTempTable()
        {
            this.RemoveTable(TempMailTableName);
        }

        bool CheckMailAddress(string target)
        {
            // Delegates to MailAddressStruct.CheckMailAddress; the worker calls it only for
            // literal addresses.
            return MailAddressStruct.CheckMailAddress(target);
        }
#endregion

        /// <summary>
        /// Address type used during import whose setters clean CSV text through ImportBase helpers.
        /// Quotes are stripped from ServerName, ID and Password, and Path goes through
        /// ParsePathString, while ServerAddress is stored as read. The static FileType is shared by
        /// all instances, so the worker sets it before building rows.
        /// </summary>
        class FTPAddressStruct_Import : FTPAddressStruct
        {
            public static ImportFileType FileType { get; set; }
            public override string ServerName
            {
                get { return _ServerName; }
                // The enum values are compared as integers. CSV values pass through
                // ParseDoubleQuote, while other file types are stored as given.
                set { _ServerName = (int)FileType == (int)ImportFileType.CSV ? ImportBase.ParseDoubleQuote(value) : value; }
            }

            public override string Path
            {
                get { return _Path; }
                set { _Path = (int)FileType == (int)ImportFileType.CSV ? ImportBase.ParsePathString(value) : value; }
            }

            public override string ID
            {
                get { return _ID; }
                set { _ID = (int)FileType == (int)ImportFileType.CSV ? ImportBase.ParseDoubleQuote(value) : value; }
            }

            public override string Password
            {
                get { return _Password; }
                set { _Password = (int)FileType == (int)ImportFileType.CSV ? ImportBase.ParseDoubleQuote(value) : value; }
            }

            /// <summary>
            /// Joins the fields one per line with CRLF, in the order the worker reads them, with ID
            /// and Password last.
            /// </summary>
            public override string ToString()
            {
                StringBuilder sb = new StringBuilder();
                sb.Append(this.AddrID.ToString());
                sb.Append("\r\n");
                sb.Append(this.ServerName);
                sb.Append("\r\n");
                sb.Append(this.ServerAddress);
                sb.Append("\r\n");
                sb.Append(this.Path);
                sb.Append("\r\n");
                sb.Append(this.Pasv.ToString());
                sb.Append("\r\n");
                sb.Append(this.Anonymous.ToString());
                sb.Append("\r\n");
                sb.Append(this.ID);
                sb.Append("\r\n");
                sb.Append(this.Password);

                return sb.ToString();
            }
        }

        /// <summary>
        /// Mail address type used during import: Name and MailAddress have their quotes stripped
        /// when the shared static FileType is CSV.
        /// </summary>
        class MailAddressStruct_Import : MailAddressStruct
        {
            public static ImportFileType FileType { get; set; }
            public override string Name
            {
                get
                {
                    return _Name;
                }
                set
                {
                    _Name = (int)FileType == (int)ImportFileType.CSV ? ImportBase.ParseDoubleQuote(value) : value;
                }
            }

            public override string MailAddress
            {
                get
                {
                    return _MailAddress;
                }
                set
                {
                    _MailAddress = (int)FileType == (int)ImportFileType.CSV ? ImportBase.ParseDoubleQuote(value) : value;
                }
            }
        }
    }
}
