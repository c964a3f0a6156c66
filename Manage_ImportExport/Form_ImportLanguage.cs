/*
 * Imports a language-text table from an Excel (.xls) file. The form gathers a file path and a
 * header-row flag, checks that the file exists and can be opened for reading, then hands both to
 * the nested Manage_ImportLanguage importer. The importer copies a worksheet into a temporary
 * database table over OleDb and reads it back into a dictionary grouped by screen key (column 1)
 * and object key (column 2). A background worker then writes each group into the alarm, mail,
 * message-box or message tables with UPDATE statements, or through
 * ManagedLibrary.SetObjectLanguage for screen objects. Row-level problems are collected into one
 * error log; a cancel or any non-success result rolls the writes back before the temp table is
 * dropped. ShowImportLanguageDialog is the entry point: it creates the library, swaps in a
 * language font and shows the form modally.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Text;
using System.Threading;
using System.Linq;
using PPGLIB_Managed;

namespace Manage_ImportExport
{
    public partial class Form_ImportLanguage : Form
    {
        /// <summary>
        /// Only builds the designer controls; _manageLIB stays null until ShowImportLanguageDialog
        /// assigns it, which is why Load, Help and ValidateImport test it for null.
        /// </summary>
        public Form_ImportLanguage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Importer for a single run, built on ImportBase, which supplies the progress form,
        /// background worker, shared dbConnection/dbTransaction fields, FilePath, FileType,
        /// ErrorMessage and the SetErrorMessage and RemoveTable helpers. The form creates one per
        /// Import click and disposes it in a using block.
        /// </summary>
        private class Manage_ImportLanguage : ImportBase
        {
            /// <summary>
            /// Import turns Error_OleDB, Error_EmptyFile and Error_InvalidFile into log text and
            /// Error_Cancel into a warning box; Success is the only value that makes Import return
            /// true.
            /// </summary>
            private enum ImportExecResult
            {
                Success = 0,
                Error_ParseError = 1,
                Error_OleDB,
                Error_Cancel,
                Error_InvalidFile,
                Error_EmptyFile,
            }

            /// <summary>
            /// Maps the raw text of column 1 to its group of objects. ParseLanguage fills it and
            /// DoWork consumes it. Keys use the default case-sensitive comparer, so "Main" and
            /// "main" form separate groups, while DoWork matches its special keys without regard to
            /// case.
            /// </summary>
            private Dictionary<string, PPGLIB_CLI.ImportLang_Screen> _languageDict = new Dictionary<string, PPGLIB_CLI.ImportLang_Screen>();

            /// <summary>
            /// Largest decoded length allowed for alarm text. Import raises it to 2048 when the
            /// library reports an embedded limit above MAX_EMBEDDED; otherwise it stays 64.
            /// </summary>
            protected int _MaxLength_Alarm = 64;
            /// <summary>
            /// Embedded-item limit used when encoding alarm text; Import replaces it with the
            /// library's value whenever a library is present.
            /// </summary>
            protected int _MaxEmbedded_Alarm = EmbeddedStruct.MAX_EMBEDDED;
            /// <summary>
            /// Screens of the loaded project keyed by int. ImportLanguage fills it before any
            /// write, and SetLanguage_Object scans its values to match screen keys.
            /// </summary>
            private Dictionary<int, SCREENINFO> screenInfoList = new Dictionary<int, SCREENINFO>();

            /// <summary>
            /// ProgressChanged is subscribed once for the importer's lifetime, whereas DoWork is
            /// attached and detached around each run in ParseAndSetLanguage.
            /// </summary>
            public Manage_ImportLanguage(ManagedLibrary library)
                : base(library)
            {
                this.progressForm.Text = "Import Language";
                this.backgroundWorker.ProgressChanged += new ProgressChangedEventHandler(backgroundWorker_ProgressChanged);
            }

            /// <summary>
            /// Decides which column names ParseLanguage reads (header names such as Key1, or the
            /// provider's F1, F2, …) and is passed to GetReadConnectionString when the workbook is
            /// opened.
            /// </summary>
            private bool ContainHeader { get; set; }

            /// <summary>
            /// Scratch table that ReadLanguage2MDB creates with SELECT INTO in the database at
            /// EA_mdbPath. RemoveTempTable drops it in the same transaction that holds the imported
            /// changes.
            /// </summary>
            private string TempTableName_Read
            {
                get
                {
                    return "ImportLanguage_Temp_Read";
                }
            }

            /// <summary>
            /// Set to Success just before the worker starts. After a cancel it is read back: if it
            /// still holds Success the run ends as Error_Cancel, otherwise the stored value is
            /// returned.
            /// </summary>
            private ImportExecResult BackgroundExecResult { get; set; }

            /// <summary>
            /// Stores the inputs in the base fields and clears ErrorMessage so the log holds only
            /// this run's entries. It then runs the import and shows exactly one outcome: a warning
            /// on cancel, the log viewer if any text was collected, or an information box. Rows
            /// logged by ErrorEnum leave the result at Success, so a run with some bad rows shows
            /// the viewer but still returns true.
            /// </summary>
            public bool Import(string filePath, bool containHeader)
            {
                bool isSuccess = true;
                this.FilePath = filePath;
                this.ContainHeader = containHeader;
                this.FileType = ImportFileType.XLS;
                this.ErrorMessage = "";

                // The alarm limits are adjusted only when a library is present. Example: if the
                // library reports more than MAX_EMBEDDED embedded items, the alarm text limit
                // grows from 64 to 2048.
                if (this._manageLIB != null)
                {
                    _MaxEmbedded_Alarm = EmbeddedStruct.GetMaxEmbedded_Alarm(this._manageLIB);
                    if (_MaxEmbedded_Alarm > EmbeddedStruct.MAX_EMBEDDED)
                    {
                        _MaxLength_Alarm = 2048;
                    }
                }

                ImportExecResult result = this.ImportLanguage();
                if (result != ImportExecResult.Success)
                {
                    isSuccess = false;
                    // Error_OleDB and Error_InvalidFile load the same message number. Any result
                    // not listed here adds no log text and only makes the method return false.
                    switch (result)
                    {
                        case ImportExecResult.Error_OleDB:
                            SetErrorMessage(this._manageLIB.EZH_LoadString("STRING", this._manageLIB.GetErrorNumber(514)));
                            break;
                        case ImportExecResult.Error_EmptyFile:
                            SetErrorMessage(this._manageLIB.EZH_LoadString("STRING", this._manageLIB.GetErrorNumber(505)));
                            break;
                        case ImportExecResult.Error_InvalidFile:
                            SetErrorMessage(this._manageLIB.EZH_LoadString("STRING", this._manageLIB.GetErrorNumber(514)));
                            break;

                    }
                }
                else
                {
                    // Only a fully successful run notifies the library that the language import
                    // has completed.
                    if (this._manageLIB != null)
                    {
                        this._manageLIB.Send_ImportLanguageComplete();
                    }
                }

                // Cancel is tested before the error text so that the cancel warning wins over log
                // entries gathered before the user cancelled.
                if (result == ImportExecResult.Error_Cancel)
                {
                    MessageBox.Show(this._manageLIB.EZH_LoadString("STRING", 10115), this._manageLIB.MainTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else if (this.ErrorMessage.Length > 0)
                {
                    Form_ImportExportErrorViewer viewer = new Form_ImportExportErrorViewer();
                    viewer.Title = "Language Edit Log View";
                    viewer.LogText = this.ErrorMessage;
                    viewer.ShowImportExportError();
                }
                else
                {
                    MessageBox.Show(this._manageLIB.EZH_LoadString("STRING", 10503), this._manageLIB.MainTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }


                return isSuccess;
            }

            /// <summary>
            /// Order matters. The screen list must be loaded before the worker needs it in
            /// SetLanguage_Object, and the sheet must first be copied into the temp table that
            /// ParseLanguage reads. If the copy fails, parsing and writing are skipped.
            /// </summary>
            private ImportExecResult ImportLanguage()
            {
                this._manageLIB.GetScreenList(ref this.screenInfoList, false, true);

                ImportExecResult ret = ReadLanguage2MDB();
                if (ret == ImportExecResult.Success)
                {
                    ret = ParseAndSetLanguage();
                }



                return ret;
            }

            /// <summary>
            /// Opens the project database through the base dbConnection/dbTransaction fields, so
            /// ParseLanguage, SetLanguage_EventAndMessage and RemoveTable all share one connection
            /// and one transaction. The final result comes from the row count and the progress
            /// dialog: zero parsed rows gives Error_EmptyFile; otherwise the result is Success,
            /// Error_Cancel or BackgroundExecResult.
            /// </summary>
            private ImportExecResult ParseAndSetLanguage()
            {
                ImportExecResult ret = ImportExecResult.Error_ParseError;

                try
                {
                    using (this.dbConnection = new OleDbConnection(this._manageLIB.ConnectionString))
                    {
                        this.dbConnection.Open();
                        using (this.dbTransaction = this.dbConnection.BeginTransaction())
                        {
                            int count = 0;
                            ret = ParseLanguage(out count);
                            if (count > 0)
                            {
                                // The progress maximum equals the number of parsed rows, and the
                                // write path and ErrorEnum advance it by one per value. Example:
                                // 120 rows give a maximum of 120.
                                this.progressForm.Current = 0;
                                this.progressForm.Maximum = count;
                                this.progressForm.IsEnableCancel = false;


                                // DoWork is attached only for this run and removed in the finally
                                // block, so running the same worker again does not stack a second
                                // handler.
                                this.backgroundWorker.DoWork += new DoWorkEventHandler(backgroundWorker_DoWork);
                                try
                                {

                                    BackgroundExecResult = ImportExecResult.Success;
                                    // ShowProgress blocks modally while the worker runs. DoWork
                                    // ends by calling CloseOK, and any result from ShowProgress
                                    // other than OK is handled as a cancel.
                                    this.backgroundWorker.RunWorkerAsync();
                                    if (this.progressForm.ShowProgress() == DialogResult.OK)
                                    {
                                        // OK
                                        ret = ImportExecResult.Success;
                                    }
                                    else
                                    {
                                        // Cancel
                                        if (backgroundWorker.IsBusy)
                                        {
                                            this.backgroundWorker.CancelAsync();
                                        }

                                        // The BackgroundWorker delivers its completion to this
                                        // thread and IsBusy only clears afterwards, so messages
                                        // must be pumped here; a plain blocking wait would never
                                        // see IsBusy turn false.
                                        while (this.backgroundWorker.IsBusy)
                                        {
                                            Application.DoEvents();
                                        }
                                        if (BackgroundExecResult == ImportExecResult.Success)
                                        {
                                            ret = ImportExecResult.Error_Cancel;
                                        }
                                        else
                                        {
                                            ret = BackgroundExecResult;
                                        }
                                    }
                                }
                                finally
                                {
                                    this.backgroundWorker.DoWork -= new DoWorkEventHandler(backgroundWorker_DoWork);
                                }
                            }
                            else
                            {
                                ret = ImportExecResult.Error_EmptyFile;
                            }


                            // A failed or cancelled run rolls back every UPDATE, then opens a new
                            // transaction so the temp-table drop below can still be committed. On
                            // success a single commit covers both the writes and the drop.
                            if (ret != ImportExecResult.Success)
                            {
                                this.dbTransaction.Rollback();
                                this.dbTransaction = this.dbConnection.BeginTransaction();
                            }

                            RemoveTempTable();
                            this.dbTransaction.Commit();
                        }
                        this.dbConnection.Close();
                    }
                    this.dbTransaction = null;
                    this.dbConnection = null;
                }
                catch (Exception)
                {
                    // Any exception while opening, parsing, rolling back or committing is reported
                    // as Error_OleDB, whatever happened earlier in the run.
                    return ImportExecResult.Error_OleDB;
                }

                return ret;
            }

            /// <summary>
            /// Builds a not-found log entry: two loaded strings, then the row echoed back as
            /// key1,key2 and the ten values. values[0] is Key3 and values[1..9] are Language1..9,
            /// so a row "Main","Btn1","Text","A",… appears as "Main,Btn1,Text,A,…".
            /// </summary>
            private void SetErrorMessage_DataNotFound(string key1, string key2, PPGLIB_CLI.ImportLang_Value langValue)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append(this._manageLIB.EZH_LoadString("STRING", 10459));
                sb.Append("\r\n");
                sb.Append(this._manageLIB.EZH_LoadString("STRING", 10460));
                sb.Append(key1);
                sb.Append(",");
                sb.Append(key2);

                for (int i = 0; i < 10; i++)
                {
                    sb.Append(",");
                    sb.Append(langValue.values[i]);
                }
                sb.Append("\r\n");

                SetErrorMessage(sb.ToString());
            }

            /// <summary>
            /// Uses the same row echo as SetErrorMessage_DataNotFound, but with the heading strings
            /// that the embedded and over-length entries also use.
            /// </summary>
            private void SetErrorMessage_ImportError(string key1, string key2, PPGLIB_CLI.ImportLang_Value langValue)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append(this._manageLIB.EZH_LoadString("STRING", 10457));
                sb.Append("\r\n");
                sb.Append(this._manageLIB.EZH_LoadString("STRING", 10458));
                sb.Append(key1);
                sb.Append(",");
                sb.Append(key2);

                for (int i = 0; i < 10; i++)
                {
                    sb.Append(",");
                    sb.Append(langValue.values[i]);
                }
                sb.Append("\r\n");

                SetErrorMessage(sb.ToString());
            }

            /// <summary>
            /// Adds a third line holding the exception text that EncodeEmbeddedText stored in
            /// langValue.ErrorMessage.
            /// </summary>
            private void SetErrorMessage_EncodeEmbedded(string key1, string key2, PPGLIB_CLI.ImportLang_Value langValue)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append(this._manageLIB.EZH_LoadString("STRING", 10457));
                sb.Append("\r\n");
                sb.Append(this._manageLIB.EZH_LoadString("STRING", 10458));
                sb.Append(key1);
                sb.Append(",");
                sb.Append(key2);

                for (int i = 0; i < 10; i++)
                {
                    sb.Append(",");
                    sb.Append(langValue.values[i]);
                }
                sb.Append("\r\n");

                sb.Append(langValue.ErrorMessage);
                sb.Append("\r\n");

                SetErrorMessage(sb.ToString());
            }

            /// <summary>
            /// langValue.ErrorMessage holds the name of the failing column, such as "Language3",
            /// and it is substituted into loaded format string 10605 by ReplaceFormatString.
            /// </summary>
            private void SetErrorMessage_OverLength(string key1, string key2, PPGLIB_CLI.ImportLang_Value langValue)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append(this._manageLIB.EZH_LoadString("STRING", 10457));
                sb.Append("\r\n");
                sb.Append(this._manageLIB.EZH_LoadString("STRING", 10458));
                sb.Append(key1);
                sb.Append(",");
                sb.Append(key2);

                for (int i = 0; i < 10; i++)
                {
                    sb.Append(",");
                    sb.Append(langValue.values[i]);
                }
                sb.Append("\r\n");

                sb.Append(ManagedLibrary.ReplaceFormatString(this._manageLIB.EZH_LoadString("STRING", 10605), new string[] { langValue.ErrorMessage }));
                sb.Append("\r\n");

                SetErrorMessage(sb.ToString());
            }

            /// <summary>
            /// Runs after each screen group has been written and logs every value whose state shows
            /// it was not applied. The first matching state decides the entry, so each value is
            /// logged at most once. Only not-found values advance progress here, because applied
            /// values already advanced in the write path; set-property failures reuse the not-found
            /// text.
            /// </summary>
            private void ErrorEnum(PPGLIB_CLI.ImportLang_Screen langScreen)
            {
                foreach (PPGLIB_CLI.ImportLang_Object langObj in langScreen.ObjectDict.Values)
                {
                    foreach (PPGLIB_CLI.ImportLang_Value langValue in langObj.valueList)
                    {
                        if (langValue.IsNotFound())
                        {
                            SetErrorMessage_DataNotFound(langScreen.Name, langObj.Name, langValue);
                            ReportProgress_Increment(1);
                        }
                        else if (langValue.IsFailSetProperty())
                        {
                            SetErrorMessage_DataNotFound(langScreen.Name, langObj.Name, langValue);
                        }
                        else if (langValue.IsFailEncodeEmbedded())
                        {
                            SetErrorMessage_EncodeEmbedded(langScreen.Name, langObj.Name, langValue);
                        }
                        else if (langValue.IsOverLength())
                        {
                                SetErrorMessage_OverLength(langScreen.Name, langObj.Name, langValue);
                        }
                    }
                }

            }

            /// <summary>
            /// Runs on the worker thread. It waits in 50 ms steps until the progress form is shown,
            /// so CloseOK cannot run before the dialog exists. Each screen key is then dispatched
            /// in dictionary order, with its errors logged immediately afterwards. On cancel it
            /// sets de.Cancel and throws; the worker catches the exception, so CloseOK is skipped
            /// and ShowProgress returns something other than OK.
            /// </summary>
            void backgroundWorker_DoWork(object sender, DoWorkEventArgs de)
            {
                while(!this.progressForm.IsShown)
                {
                    System.Threading.Thread.Sleep(50);
                }

                foreach (string key1 in this._languageDict.Keys)
                {
                    if (this.backgroundWorker.CancellationPending)
                    {
                        de.Cancel = true;
                        throw new Exception("Cancel");
                    }

                    PPGLIB_CLI.ImportLang_Screen langScreen = this._languageDict[key1];
                    // The special keys are compared without regard to case, so "<message>" also
                    // goes to SetLanguage_Message. Any other key, including an empty one, is
                    // treated as a screen key.
                    if (string.Compare(key1, "<AlarmActionAlarm>", true) == 0)
                    {
                        SetLanguage_Event_Alarm(key1, langScreen);
                    }
                    else if (string.Compare(key1, "<AlarmActionMail>", true) == 0)
                    {
                        SetLanguage_Event_Mail(key1, langScreen);
                    }
                    else if (string.Compare(key1, "<AlarmActionMsgBox>", true) == 0)
                    {
                        SetLanguage_Event_MessageBox(key1, langScreen);
                    }
                    else if (string.Compare(key1, "<Message>", true) == 0)
                    {
                        SetLanguage_Message(key1, langScreen);
                    }
                    else
                    {
                        SetLanguage_Object(key1, langScreen);
                    }

                    ErrorEnum(langScreen);
                }

                this.progressForm.CloseOK();
            }

            /// <summary>
            /// Accepts "number:name" or a bare name. Example: "12:Main" matches only screen 12 if
            /// its name equals "Main" in any case. A bare "Main" matches every screen with that
            /// name, and each match gets its own SetObjectLanguage call. A key that starts with ':'
            /// counts as a bare name. With several colons, only the text between the first two is
            /// compared. A non-numeric prefix throws, and the exception is swallowed, so the screen
            /// stays unmatched.
            /// </summary>
            private void SetLanguage_Object(string key1, PPGLIB_CLI.ImportLang_Screen langScreen)
            {
                try
                {
                    int screenNum_Export = -1;
                    string screenName = "";
                    if (key1.IndexOf(':') > 0)
                    {
                        string[] sp = key1.Split(':');
                        screenNum_Export = Convert.ToInt32(sp[0]);
                        screenName = sp[1];
                    }
                    else
                    {
                        screenName = key1;               
                    }

                    foreach (SCREENINFO screenInfo in this.screenInfoList.Values)
                    {

                        if (screenNum_Export > 0)
                        {
                            if (screenInfo.ScreenNumber != screenNum_Export)
                            {
                                continue;
                            }
                        }                       

                        if (string.Compare(screenName, screenInfo.ScreenName, true) == 0)
                        {
                            langScreen.Found();


                            // Passes three delegates so the library calls back into this importer
                            // for progress steps, embedded-text encoding and decoded-length
                            // checks; langScreen is passed by ref and may be updated by the call.
                            this._manageLIB.SetObjectLanguage(screenInfo.ScreenNumber, ref langScreen,
                                new PPGLIB_CLI.CLILibrary.ImportLanguage_ReportProgressDelegate(ReportProgress_Increment),
                                new PPGLIB_CLI.CLILibrary.EncodeEmbeddedTextDelegate(EncodeEmbeddedText),
                                new PPGLIB_CLI.CLILibrary.CheckEmbeddedTextLengthDelegate(CheckEmbeddedTextLength));
                        }
                    }

                }
                catch (Exception)
                {

                }
            }

            #region Alarm
            /// <summary>
            /// Alarm actions have no plain-text column, so every value goes to Text1..Text9
            /// whatever its Key3 says, checked against the alarm limits that Import set. The alarm
            /// modified flag is set only if at least one UPDATE ran.
            /// </summary>
            private void SetLanguage_Event_Alarm(string key1, PPGLIB_CLI.ImportLang_Screen langScreen)
            {
                bool isChg = SetLanguage_EventAndMessage(key1, langScreen, "AlarmActionAlarm", "ActionID", "Text", this._MaxLength_Alarm, this._MaxEmbedded_Alarm, "", -1);
                if (isChg)
                {
                    this._manageLIB.SetModifiedFlag(ManagedLibrary.ModifiedFlags.MDT_ALARM, true); //DataModifiedAlarm
                }
            }

            private void SetLanguage_Event_Mail(string key1, PPGLIB_CLI.ImportLang_Screen langScreen)
            {
                // Mail actions use Key3 to choose the column family: "Message" is encoded and
                // checked at 400 decoded characters, "Title" is stored as plain text up to 256. A
                // value with any other Key3 is skipped.
                bool isChg = SetLanguage_EventAndMessage(key1, langScreen, "AlarmActionMail", "ActionID", "Message", 400, EmbeddedStruct.MAX_EMBEDDED, "Title", 256);

                if (isChg)
                {
                    this._manageLIB.SetModifiedFlag(ManagedLibrary.ModifiedFlags.MDT_ALARM, true); //DataModifiedAlarm
                }
            }

            private void SetLanguage_Event_MessageBox(string key1, PPGLIB_CLI.ImportLang_Screen langScreen)
            {
                // Message-box actions follow the same split as mail, with a 256-character limit
                // for both Text and Title.
                bool isChg = SetLanguage_EventAndMessage(key1, langScreen, "AlarmActionMsgBox", "ActionID", "Text", 256, EmbeddedStruct.MAX_EMBEDDED, "Title", 256);
                if (isChg)
                {
                    this._manageLIB.SetModifiedFlag(ManagedLibrary.ModifiedFlags.MDT_ALARM, true); //DataModifiedAlarm
                }
            }

            private void SetLanguage_Message(string key1, PPGLIB_CLI.ImportLang_Screen langScreen)
            {
                // User messages live in the Message table keyed by MsgID, with only encoded
                // String1..String9 columns limited to 200 decoded characters. A change sets the
                // user-message modified flag, not the alarm flag.
                bool isChg = SetLanguage_EventAndMessage(key1, langScreen, "Message", "MsgID", "String", 200, EmbeddedStruct.MAX_EMBEDDED, "");
                if (isChg)
                {
                    this._manageLIB.SetModifiedFlag(ManagedLibrary.ModifiedFlags.MDT_USERMSG, true); //DataModifiedMessage
                }
            }

            #endregion Alarm

            //Alarm, Mail, MessageBox, Message기존 Import로직이 서로 비슷하여 통합
            private bool SetLanguage_EventAndMessage(string key1, PPGLIB_CLI.ImportLang_Screen langScreen, string tableName, string idName, string column_emb, int emb_MaxLength, int maxEmbedded, string column_noemb = "", int noemb_MaxLength = -1)
            {
                // Shared writer for the four special tables. The object key must be the integer
                // row id, the row must already exist, and values[1..9] become the nine column
                // parameters of one UPDATE. Returns true if at least one UPDATE executed. Special
                // groups are marked found without any lookup, unlike screen keys.
                bool isChg = false;

                langScreen.Found();

                using (OleDbCommand command_Local = this.dbConnection.CreateCommand())
                {
                    command_Local.Transaction = this.dbTransaction;
                    // Only table and column names are concatenated, and they come from the
                    // callers' constants; cell text travels as parameters. Example:
                    // "Message"/"MsgID"/"String" yields UPDATE [Message] SET
                    // [String1]=?,…,[String9]=? WHERE [MsgID]=?;.
                    string sql_emb = "UPDATE [" + tableName + "] SET [" + column_emb + "1]=?,[" + column_emb + "2]=?,[" + column_emb + "3]=?,[" + column_emb + "4]=?,[" + column_emb + "5]=?,[" + column_emb + "6]=?,[" + column_emb + "7]=?,[" + column_emb + "8]=?,[" + column_emb + "9]=? WHERE [" + idName + "]=?;";
                    string sql_noemb = "UPDATE [" + tableName + "] SET [" + column_noemb + "1]=?,[" + column_noemb + "2]=?,[" + column_noemb + "3]=?,[" + column_noemb + "4]=?,[" + column_noemb + "5]=?,[" + column_noemb + "6]=?,[" + column_noemb + "7]=?,[" + column_noemb + "8]=?,[" + column_noemb + "9]=? WHERE [" + idName + "]=?;";

                    foreach (PPGLIB_CLI.ImportLang_Object langObj in langScreen.ObjectDict.Values)
                    {
                        foreach (PPGLIB_CLI.ImportLang_Value langValue in langObj.valueList)
                        {
                            string sql = "";
                            // Column choice: with no plain column every value takes the encoded
                            // statement. Otherwise Key3 must equal one of the two column names in
                            // any case, so "title" selects the Title columns. Any other Key3
                            // leaves sql empty, and the value is skipped without advancing
                            // progress.
                            if (column_noemb.Length <= 0)
                            {
                                sql = sql_emb;
                            }
                            else if (string.Compare(langValue.values[0], column_emb, true) == 0)
                            {
                                sql = sql_emb;
                            }
                            else if (string.Compare(langValue.values[0], column_noemb, true) == 0)
                            {
                                sql = sql_noemb;
                            }

                            if (sql.Length > 0)
                            {
                                int id = 0;
                                try
                                {
                                    // An object key such as "17" targets row 17. A non-numeric key
                                    // such as "abc" skips the value, leaving its state untouched
                                    // for ErrorEnum.
                                    id = Convert.ToInt32(langObj.Name);
                                }
                                catch (Exception)
                                {
                                    continue;
                                }

                                // OleDb parameters are positional, so the names given to
                                // AddWithValue serve only as labels; the list is cleared before
                                // each statement so that the '?' placeholders line up.
                                command_Local.CommandText = "SELECT COUNT(*) FROM [" + tableName + "] WHERE [" + idName + "]=?;";
                                command_Local.Parameters.Clear();
                                command_Local.Parameters.AddWithValue("[" + idName + "]", id);
                                int count = (int)command_Local.ExecuteScalar();
                                if (count >= 1)
                                {

                                    command_Local.CommandText = sql;
                                    command_Local.Parameters.Clear();
                                    // Language columns 1..9 are read from values[1..9] because
                                    // values[0] holds Key3. The loop stops at the first language
                                    // that fails encoding or its length check, and the failing
                                    // column name is stored for the log.
                                    for (int langIndex = 1; langIndex <= 9; langIndex++)
                                    {
                                        if (string.Compare(sql, sql_noemb) == 0)
                                        {
                                            if (noemb_MaxLength > 0)
                                            {
                                                // Plain columns are checked on raw length only when
                                                // a limit is given. Example: a 300-character Title
                                                // against 256 marks Language N over-length.
                                                if (langValue.values[langIndex].Length > noemb_MaxLength)
                                                {
                                                    langValue.ErrorMessage = "Language" + langIndex.ToString();
                                                    langValue.OverLength();
                                                    break;
                                                }
                                            }
                                            command_Local.Parameters.AddWithValue("[" + column_noemb + langIndex.ToString() + "]", langValue.values[langIndex]);
                                        }
                                        else
                                        {
                                            string encodeStr = langValue.values[langIndex];
                                            // Encoded columns are first converted with the
                                            // caller's embedded limit, then measured on their
                                            // decoded text, so embedded markup does not count
                                            // against emb_MaxLength.
                                            if (!EncodeEmbeddedText(ref encodeStr, langIndex, ref langValue.ErrorMessage, maxEmbedded))
                                            {
                                                langValue.FailEncodeEmbedded();
                                                break;
                                            }

                                            if (!CheckEmbeddedTextLength(encodeStr, emb_MaxLength))
                                            {
                                                langValue.ErrorMessage = "Language" + langIndex.ToString();
                                                langValue.OverLength();
                                                break;
                                            }
                                            command_Local.Parameters.AddWithValue("[" + column_emb + langIndex.ToString() + "]", encodeStr);
                                        }
                                    }
                                    // The UPDATE runs only if the value still reports IsNotFound
                                    // after the loop. The id is added last to match the WHERE
                                    // placeholder. On success the value is marked found, isChg is
                                    // set and progress moves by one.
                                    if (langValue.IsNotFound())
                                    {
                                        try
                                        {
                                            command_Local.Parameters.AddWithValue("[" + idName + "]", id);
                                            command_Local.ExecuteNonQuery();
                                            langValue.Found();
                                            isChg = true;
                                            ReportProgress_Increment(1);
                                        }
                                        catch (Exception)
                                        {
                                            // A failed UPDATE leaves the value not found, so
                                            // ErrorEnum logs it; progress is not advanced for it.
                                            continue;
                                        }
                                    }
                                    else
                                    {
                                        // A value whose state changed during the loop still
                                        // advances progress once here, keeping the bar in step
                                        // with the row count.
                                        ReportProgress_Increment(1);
                                    }
                                }
                            }
                        }
                    }
                }

                return isChg;
            }

            private void ReportProgress_Increment(int count)
            {
                // Passes an absolute position (the form's current value plus count) as the percent
                // argument, which the ProgressChanged handler subscribed in the constructor
                // receives.
                this.backgroundWorker.ReportProgress(this.progressForm.Current + count);
            }

            /// <summary>
            /// Overload with the signature of EncodeEmbeddedTextDelegate, used by SetObjectLanguage
            /// for screen objects with the default MAX_EMBEDDED limit.
            /// </summary>
            private bool EncodeEmbeddedText(ref string value, int language, ref string errorMsg)
            {
                return EncodeEmbeddedText(ref value, language, ref errorMsg, EmbeddedStruct.MAX_EMBEDDED);
            }

            /// <summary>
            /// Replaces value only when encoding succeeds. On an exception the value is left
            /// unchanged, the exception text goes into errorMsg, and false is returned.
            /// </summary>
            private bool EncodeEmbeddedText(ref string value, int language, ref string errorMsg, int maxEmbedded)
            {
                try
                {
                    string encoded = EmbeddedStruct.EncodeEmbeddedText_ForImport(value, this._manageLIB, "Language" + language.ToString(), maxEmbedded);
                    value = encoded;
                }
                catch (Exception ex)
                {
                    errorMsg = ex.Message;
                    return false;
                }

                return true;
            }

            /// <summary>
            /// Measures the string returned by DecodeEmbeddedText, not the encoded form. A limit of
            /// zero or less turns the check off. Example: limit 64 with 65 decoded characters
            /// returns false.
            /// </summary>
            private bool CheckEmbeddedTextLength(string encodeString, int emb_MaxLength)
            {
                List<EmbeddedStruct> embeddedList = new List<EmbeddedStruct>();
                string strMsg = EmbeddedStruct.DecodeEmbeddedText(encodeString, ref embeddedList);
                if (emb_MaxLength > 0)
                {
                    if (strMsg.Length > emb_MaxLength)
                    {
                        return false;
                    }
                }
                return true;
            }

            /// <summary>
            /// Turns the temp table into _languageDict. With a header row the sheet's first row
            /// must name the columns Key1..Key3, Language1..Language9 (and Key4); without one, the
            /// provider's F1..F13 names are used. Rows appearing more than once under the same
            /// key1/key2 add extra values to one object, and count is the number of values added.
            /// </summary>
            private ImportExecResult ParseLanguage(out int count)
            {
                count = 0;
                try
                {
                    using (OleDbCommand command = this.dbConnection.CreateCommand())
                    {
                        command.Transaction = this.dbTransaction;

                        List<string> keys = new List<string>();

                        // The key list order is fixed: indexes 0-1 identify screen and object,
                        // indexes 2-11 fill values[0..9], and index 12 is Key4. The reads below
                        // index into this list.
                        keys.Add(ContainHeader ? "Key1" : "F1"); //0
                        keys.Add(ContainHeader ? "Key2" : "F2"); //1
                        keys.Add(ContainHeader ? "Key3" : "F3"); //2

                        keys.Add(ContainHeader ? "Language1" : "F4"); //3
                        keys.Add(ContainHeader ? "Language2" : "F5"); //4
                        keys.Add(ContainHeader ? "Language3" : "F6"); //5
                        keys.Add(ContainHeader ? "Language4" : "F7"); //6
                        keys.Add(ContainHeader ? "Language5" : "F8"); //7
                        keys.Add(ContainHeader ? "Language6" : "F9"); //8
                        keys.Add(ContainHeader ? "Language7" : "F10"); //9
                        keys.Add(ContainHeader ? "Language8" : "F11");  //10
                        keys.Add(ContainHeader ? "Language9" : "F12");  //11

                        bool isKey4 = false;
                        // Key4 is read only when the library enables it. It is split on the
                        // library's splitter, and a numeric second part becomes the value's array
                        // target; anything else leaves the target off.
                        if (PPGLIB_CLI.CLILibrary.ExportLanguage_EnableKey4)
                        {
                            isKey4 = true;
                            keys.Add(ContainHeader ? "Key4" : "F13");  //12
                        }

                        count = 0;

                        // Only rows with non-empty Key2 and Key3 are read; Key1 may be empty,
                        // which produces a screen key of "".
                        command.CommandText = "SELECT * FROM [" + TempTableName_Read + "] WHERE LEN(" + keys[1] + ") > 0 AND LEN(" + keys[2] + ") > 0;";
                        using (OleDbDataReader reader = command.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                try
                                {
                                    string key1 = reader[keys[0]].ToString();
                                    string key2 = reader[keys[1]].ToString();
                                    string[] values = new string[10];
                                    for (int i = 0; i < 10; i++)
                                    {
                                        values[i] = reader[keys[i + 2]].ToString();
                                    }

                                    bool isArrayTargetEnable = false;
                                    int arrayTarget = 0;
                                    if (isKey4)
                                    {
                                        try
                                        {
                                            // If the Key4 column cannot be read, isKey4 is cleared
                                            // outside the row loop, so Key4 is ignored for all
                                            // remaining rows.
                                            string key4 = reader[keys[12]].ToString();
                                            string[] arraySplit = key4.Split(PPGLIB_CLI.CLILibrary.ExportLanguage_Key4Splitter);
                                            if (arraySplit.Count() >= 2)
                                            {
                                                try
                                                {
                                                    isArrayTargetEnable = true;
                                                    arrayTarget = Convert.ToInt32(arraySplit[1]);
                                                }
                                                catch
                                                {
                                                    isArrayTargetEnable = false;
                                                    arrayTarget = 0;
                                                }
                                            }
                                        }
                                        catch
                                        {
                                            isKey4 = false;
                                        }
                                    }


                                    PPGLIB_CLI.ImportLang_Screen langScreen = null;
                                    if (this._languageDict.ContainsKey(key1))
                                    {
                                        langScreen = this._languageDict[key1];
                                    }
                                    else
                                    {
                                        langScreen = new PPGLIB_CLI.ImportLang_Screen(key1);
                                        this._languageDict.Add(key1, langScreen);
                                    }
                                    if (langScreen != null)
                                    {
                                        if (!langScreen.ObjectDict.ContainsKey(key2))
                                        {
                                            langScreen.ObjectDict.Add(key2, new PPGLIB_CLI.ImportLang_Object(key2));
                                        }

                                        PPGLIB_CLI.ImportLang_Value langValue = new PPGLIB_CLI.ImportLang_Value(values);
                                        if (isArrayTargetEnable)
                                        {
                                            langValue.IsArrayTargetEnable = true;
                                            langValue.ArrayTarget = arrayTarget;
                                        }
                                        langScreen.ObjectDict[key2].Add(langValue);
                                        // A row that throws anywhere above is skipped by the empty
                                        // catch and not counted. Only a failure of the query
                                        // itself returns Error_OleDB.
                                        count++;
                                    }
                                }
                                catch (Exception)
                                {

                                }
                            }
                        }
                    }
                }
                catch (Exception)
                {
                    return ImportExecResult.Error_OleDB;
                }

                return ImportExecResult.Success;
            }

            /// <summary>
            /// Opens the workbook with the header-aware connection string. It takes the first table
            /// name ending in "$", or the last non-empty name if none does, and copies that sheet
            /// into the temp table inside the database at EA_mdbPath. Example: "Data$" is used as
            /// is, while "Range1" becomes [Range1$]. If the workbook lists no tables, nothing is
            /// copied and Success is still returned.
            /// </summary>
            private ImportExecResult ReadLanguage2MDB()
            {
                StringBuilder sb = new StringBuilder();

                try
                {
                    using (this.dbConnection = new OleDbConnection(this.GetReadConnectionString(ContainHeader)))
                    {
                        this.dbConnection.Open();
                        using (this.dbTransaction = this.dbConnection.BeginTransaction())
                        {
                            bool isChange = false;
                            using (DataTable tables = this.dbConnection.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, new object[] { null, null, null, "TABLE" }))
                            {
                                if (tables.Rows.Count > 0)
                                {
                                    string sheetName = "";
                                    foreach (DataRow aRow in tables.Rows)
                                    {
                                        string tableName = aRow["TABLE_NAME"].ToString();
                                        if (tableName.Length > 0)
                                        {
                                            sheetName = tableName;
                                            if (sheetName.Length > 0 && ManagedLibrary.StringRight(sheetName, 1) == "$")
                                            {
                                                break;
                                            }
                                        }
                                    }

                                    using (OleDbCommand command = this.dbConnection.CreateCommand())
                                    {
                                        command.Transaction = this.dbTransaction;

                                        sb.Append("SELECT * INTO ");
                                        sb.Append(TempTableName_Read);
                                        sb.Append(" IN '");
                                        sb.Append(this._manageLIB.EA_mdbPath);
                                        sb.Append("' FROM [");
                                        if (FileType == ImportFileType.XLS)
                                        {
                                            sb.Append(sheetName);
                                            if (ManagedLibrary.StringRight(sheetName, 1) != "$")
                                            {
                                                sb.Append("$");
                                            }
                                        }
                                        else
                                        {
                                            // The non-XLS branch names the file itself as the
                                            // source table. Import always sets the XLS type first.
                                            string fileName = System.IO.Path.GetFileName(FilePath);
                                            sb.Append(fileName);
                                        }
                                        sb.Append("]");
                                        sb.Append(";");

                                        command.CommandText = sb.ToString();
                                        command.ExecuteNonQuery();
                                        // The copy is committed at once and isChange is set, so
                                        // the later rollback never touches a committed
                                        // transaction.
                                        this.dbTransaction.Commit();
                                        isChange = true;
                                    }
                                }
                                if (!isChange)
                                {
                                    try
                                    {
                                        // Runs only when no sheet was copied; errors from the
                                        // rollback are ignored.
                                        this.dbTransaction.Rollback();
                                    }
                                    catch
                                    {
                                    }
                                }
                            }
                        }
                        this.dbConnection.Close();
                    }
                    this.dbTransaction = null;
                    this.dbConnection = null;
                }
                catch (Exception)
                {
                    return ImportExecResult.Error_OleDB;
                }

                return ImportExecResult.Success;
            }

            private void RemoveTempTable()
            {
                // Runs inside ParseAndSetLanguage's transaction, so the drop is committed together
                // with the writes, or alone after a rollback.
                RemoveTable(TempTableName_Read);
            }
        }


        private void button_Browse_Click(object sender, EventArgs e)
        {
            BrowseFileExec();
        }

        private void BrowseFileExec()
        {
            // An empty path (none stored yet) has no folder; the dialog then starts in its default.
            if (this.textBox_FilePath.Text.Length > 0)
                this.openFileDialog_Import.InitialDirectory = ImportBase.GetOpenFileDialogPath(this.textBox_FilePath.Text);
            // Only OK replaces the path; cancelling the dialog keeps the previous text.
            if (this.openFileDialog_Import.ShowDialog() == DialogResult.OK)
            {
                this.textBox_FilePath.Text = this.openFileDialog_Import.FileName;
            }
        }

        private void checkBox_ContainHeaderRow_CheckedChanged(object sender, EventArgs e)
        {
            // Swaps the caption and preview image to match the flag; the designer's initial
            // checked state matches the first branch.
            if (this.checkBox_ContainHeaderRow.Checked)
            {
                this.label_ContainHeaderRow.Text = "1st Row is not imported.";
                this.pictureBox_ContainHeaderRow.Image = Manage_ImportExport.Properties.Resources.Import_ContainHeader_TRUE;
            }
            else
            {
                this.label_ContainHeaderRow.Text = "All rows are imported.";
                this.pictureBox_ContainHeaderRow.Image = Manage_ImportExport.Properties.Resources.Import_ContainHeader_FALSE;
            }
        }

        private void Form_ImportLanguage_Load(object sender, EventArgs e)
        {
            // Restores the folder saved by a successful import, then opens the file dialog
            // straight away. Saved values of three characters or fewer are ignored, so "C:\" is
            // dropped while "C:\Lang" is kept.
            if (this._manageLIB != null)
            {
                string loadedPath = this._manageLIB.GetPathFromSetting("Import/Export", "LanguageEdit Path");
                if (loadedPath.Length > 3)
                {
                    this.textBox_FilePath.Text = loadedPath;
                }

                BrowseFileExec();
            }
        }

        private void button_Import_Click(object sender, EventArgs e)
        {
            // Also runs on Enter, since the designer makes button_Import the AcceptButton.
            string filePath = this.textBox_FilePath.Text;
            bool containHeader = this.checkBox_ContainHeaderRow.Checked;

            Import(filePath, containHeader);
        }

        /// <summary>
        /// Returns false without a message when no library is set. A missing file shows an error
        /// and puts focus back on the path box. A file that cannot be opened for reading, for
        /// example one held open by another program, shows error 514.
        /// </summary>
        private bool ValidateImport(string filePath)
        {
            if (this._manageLIB == null)
            {
                return false;
            }

            if (File.Exists(filePath) == false)
            {
                this._manageLIB.ErrorMessageBox_OK(303);
                if (this.textBox_FilePath.CanFocus)
                {
                    this.textBox_FilePath.Focus();
                }
                return false;
            }

            try
            {
                using (FileStream f = System.IO.File.Open(filePath, FileMode.Open, FileAccess.Read))
                {
                    f.Close();
                }
            }
            catch
            {
                this._manageLIB.ErrorMessageBox_OK(514);  //File Busy!!                
                return false;
            }

            return true;
        }

        /// <summary>
        /// On success it saves the file's folder for the next Load and sets DialogResult to OK,
        /// which closes the modal form so ShowImportLanguageDialog returns 1. On failure the form
        /// stays open for another try.
        /// </summary>
        private void Import(string filePath, bool containHeader)
        {
            if (ValidateImport(filePath) == false)
            {
                return;
            }

            bool success = false;
            using (Manage_ImportLanguage import = new Manage_ImportLanguage(this._manageLIB))
            {
                success = import.Import(filePath, containHeader);
            }

            if (success)
            {
                this._manageLIB.EZH_WriteSettingString("Import/Export", "LanguageEdit Path", Path.GetDirectoryName(filePath));
                this.DialogResult = DialogResult.OK;
            }
        }

        private void button_Help_Click(object sender, EventArgs e)
        {
            if (this._manageLIB != null)
            {
                // The help topic is passed as an unsigned literal.
                this._manageLIB.EZH_ShowHtmlHelp(1000130000u);
            }
        }

        #region Language
        /// <summary>
        /// Returns 1 if the dialog closed with OK, otherwise 0. The library is created here and
        /// disposed by the outer using when the dialog ends. The language font is applied only
        /// while the form is shown; the original font is restored before the new one is disposed.
        /// </summary>
        public int ShowImportLanguageDialog(IntPtr hWnd)
        {
            int ret = 0;

            this._manageLIB = new ManagedLibrary();
            using (ManagedLibrary manage = this._manageLIB)
            {
                this._manageLIB.Init(hWnd, false);


                Font tempFont = this.Font;
                using (
                    Font font = ManagedLibrary.SetLanguageCulture_Direct())
                {
                    this.Font = font;
                    try
                    {

                        if (ShowDialog() == DialogResult.OK)
                        {
                            ret = 1;
                        }
                    }
                    finally
                    {
                        if (tempFont != null)
                        {
                            this.Font = tempFont;
                        }
                    }
                }
            }

            return ret;
        }
        #endregion Language
    }
}
