/*
 * Exports the project's event definitions into an Excel 8.0 workbook, on a sheet named EventMgr,
 * as either a simple sheet of tag alarms or a full sheet of conditions and chosen action types.
 * Rows are first inserted into a temporary Jet table through the inherited dbConnection and
 * dbTransaction, and the RowCount property numbers each one. A SELECT INTO then writes that table,
 * ordered by the row number, to a workbook in the temp folder. That file is copied over the chosen
 * target and deleted. In full mode an event's condition row is written just before its first
 * exported action row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Data.OleDb;
using System.IO;
using PPGLIB_CLI;
using PPGLIB_Managed;
using Manage_EventManager;

namespace Manage_ImportExport
{
    /// <summary>
    /// Keeps per-export state in instance members: RowCount is reset by each ExportEvent call, and
    /// the screen and capture lists are refilled by each full export, so one instance runs one
    /// export at a time.
    /// </summary>
    class Manage_ExportEvent : ExportBase
    {
        /// <summary>
        /// Each ColumnMax value is the last column index, counted from 0, that one action type's
        /// row fills in the full table. Index k from 4 up is [Field(k-3)], so ColumnMax_Alarm = 20
        /// covers [No] through [Field17]. That is 21 values: row number, ID, type, valid flag, nine
        /// texts and eight alarm settings. Every value must match both the count of AddWithValue
        /// calls in that type's WriteEventActionInfo_ method and its header method, or the
        /// positional placeholders no longer line up.
        /// </summary>
        private const int ColumnMax_Alarm = 20;
        /// <summary>
        /// Tag rows end at [Field6]: four leading values, then tag name, data type, write state,
        /// write value, format type and byte swap.
        /// </summary>
        private const int ColumnMax_Tag = 9;
        /// <summary>
        /// TagCopy rows also have ten values: four leading ones, then the source and destination
        /// tag names and data types, followed by the two byte-swap flags.
        /// </summary>
        private const int ColumnMax_TagCopy = 9;
        private const int ColumnMax_Sound = 5;
        private const int ColumnMax_ScreenCapture = 5;
        /// <summary>
        /// Mail rows end at index 23 ([Field20]): four leading values, the send address, nine
        /// titles, nine messages and the attachment text, 24 in all.
        /// </summary>
        private const int ColumnMax_Mail = 23;
        private const int ColumnMax_FTP = 5;
        private const int ColumnMax_Backlight = 4;
        private const int ColumnMax_ScreenChange = 4;
        /// <summary>
        /// MessageBox rows end at index 22: four leading values, the icon name, nine titles and
        /// nine texts, 23 in all.
        /// </summary>
        private const int ColumnMax_MessageBox = 22;
        /// <summary>
        /// Math rows end at index 6 ([Field3]): four leading values, then tag name, Hex/Dec mode
        /// and the exported formula.
        /// </summary>
        private const int ColumnMax_Math = 6;

        /// <summary>
        /// Filled in ExportEvent_Full from the loaded events and passed by reference to the FTP
        /// action's file-list builder. It must be set before any event row is written.
        /// </summary>
        private List<EventSendFile_ScreenCapture> _captureEventList;
        /// <summary>
        /// Filled by GetScreenList at the start of each full export. The Mail and FTP writers pass
        /// it by reference when they build their attachment text.
        /// </summary>
        private Dictionary<int, SCREENINFO> _screenInfoList = new Dictionary<int, SCREENINFO>();

        public Manage_ExportEvent(ManagedLibrary library) : base(library)
        {

        }

        /// <summary>
        /// Export Event 
        /// </summary>
        public bool Export(string savePath, string fileName, ExportFileType fileType
            , bool isSimple, ExportEventActionTypeArgs actionTypeArgs)
        {
            // Returns false at once, with no message, when the target folder does not exist.
            // ExportEvent's own failures also return false here and skip the success box.
            if (Directory.Exists(savePath) == false)
            {
                return false;
            }

            if (ExportEvent(savePath, fileName, fileType, isSimple, actionTypeArgs) == false)
            {
                return false;
            }

            // The information box is shown only after the workbook has been written and copied to
            // the target. Its text comes from the library's string table.
            MessageBox.Show(_manageLIB.EZH_LoadString("STRING", 10502)
                , _manageLIB.MainTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);

            return true;
        }

        /// <summary>
        /// Next value for the [No] column. Every insert takes it with RowCount++, and
        /// ExportEventExecute orders the sheet by [No], so rows appear in the order the insert
        /// calls ran. For example, the marker row gets 1 in simple mode, and the first alarm row
        /// gets 2.
        /// </summary>
        private int RowCount { get; set; }
        /// <summary>
        /// Builds the workbook in the temp folder under a fixed name, then copies it to savePath. A
        /// failed export never leaves a half-written file at the target, but any older target file
        /// has already been deleted by then. Returns false if the old file can't be removed, the
        /// chosen builder fails, or the copy throws.
        /// </summary>
        private bool ExportEvent(string savePath, string fileName, ExportFileType fileType
            , bool isSimple, ExportEventActionTypeArgs actionTypeArgs)
        {
            // The existing target is deleted up front. If it is still there afterwards, for
            // example because another program holds it open, the export stops and returns false.
            string filePath = GetSavePath(savePath, fileName, fileType);
            if (File.Exists(filePath) == true)
            {
                File.Delete(filePath);
                if (File.Exists(filePath) == true)
                {
                    return false;
                }
            }

            // The intermediate workbook is named _tempExport in the library's temp folder.
            // GetSavePath adds the extension for fileType, so tempFilePath is the same path the
            // builders write to.
            string tempPath = _manageLIB.GetTempPath();
            string tempName = "_tempExport";
            string tempFilePath = GetSavePath(tempPath, tempName, fileType);

            // All events are loaded fresh from the project database on each export. The dictionary
            // is keyed by event number, and the builders sort those keys before writing.
            Dictionary<int, EventInfo> eventDict = EventManage.LoadEventDictonary(_manageLIB.ConnectionString);
            // Reset here so each export numbers its rows from 1, however many exports this
            // instance has run before.
            RowCount = 1;
            bool result = false;
            // isSimple picks the sheet layout. actionTypeArgs is used only by the full layout,
            // where its flags choose which action types get header and data rows.
            if (isSimple == true)
            {
                result = ExportEvent_Simple(tempPath, tempName, fileType, ref eventDict);
            }
            else
            {
                result = ExportEvent_Full(tempPath, tempName, fileType, actionTypeArgs, ref eventDict);
            }

            if (result == true)
            {
                try
                {
                    // The copy overwrites the target. A copy that throws, for example when the
                    // target folder is read-only, turns the result into false without an error
                    // box.
                    File.Copy(tempFilePath, filePath, true);
                }
                catch
                {
                    result = false;
                }
                
            }

            // The temp workbook is removed whether or not the build or copy succeeded, so the next
            // run starts without it.
            if (File.Exists(tempFilePath) == true)
            {
                File.Delete(tempFilePath);
            }

            return result;
        }

        /// <summary>
        /// One fixed table name is shared by CREATE TABLE, every INSERT, and the final SELECT INTO,
        /// so all of those statements must name the same table.
        /// </summary>
        private string TempTableName
        {
            get
            {
                return "Export_Event_Temp";
            }
        }

        /// <summary>
        /// Maps the tag's data type to the short code used in the sheet, such as Signed16 to "S16".
        /// A type outside the nine listed cases gives an empty string. GetAlarmStateString relies
        /// on "D" meaning Discrete.
        /// </summary>
        private string GetTagDataTypeString(short tagID)
        {
            string dataTypeString = "";
            switch (_manageLIB.GetTagDataTypeFromID(tagID))
            {
                case TagDataTypes.Discrete:
                    dataTypeString = "D";
                    break;
                case TagDataTypes.Binary16:
                    dataTypeString = "B16";
                    break;
                case TagDataTypes.Binary32:
                    dataTypeString = "B32";
                    break;
                case TagDataTypes.Signed16:
                    dataTypeString = "S16";
                    break;
                case TagDataTypes.Signed32:
                    dataTypeString = "S32";
                    break;
                case TagDataTypes.Unsigned16:
                    dataTypeString = "U16";
                    break;
                case TagDataTypes.Unsigned32:
                    dataTypeString = "U32";
                    break;
                case TagDataTypes.Float32:
                    dataTypeString = "F32";
                    break;
                case TagDataTypes.Ascii:
                    dataTypeString = "A";
                    break;
            }
            return dataTypeString;
        }

        /// <summary>
        /// Gives the readable display format for a tag action. Discrete tags always get "Discrete"
        /// whatever dataType holds. For other tags, dataType is matched against the DataType codes,
        /// and an unknown code gives an empty string.
        /// </summary>
        private string GetTagFormatTypeString(short tagID, int dataType)
        {
            string formatTypeString = "";
            if (_manageLIB.GetTagDataTypeFromID(tagID) == TagDataTypes.Discrete)
            {
                formatTypeString = "Discrete";
            }
            else
            {
                switch (dataType)
                {
                    case (int)DataType.SignedDecimal:
                        formatTypeString = "Signed Decimal";
                        break;
                    case (int)DataType.UnsignedDecimal:
                        formatTypeString = "Unsigned Decimal";
                        break;
                    case (int)DataType.Octal:
                        formatTypeString = "Octal";
                        break;
                    case (int)DataType.Hex:
                        formatTypeString = "Hex";
                        break;
                    case (int)DataType.Bcd:
                        formatTypeString = "BCD";
                        break;
                    case (int)DataType.FloatingPoint:
                        formatTypeString = "Floating Point";
                        break;
                    case (int)DataType.AsciiString:
                        formatTypeString = "Ascii String";
                        break;
                }
            }

            return formatTypeString;
        }

        /// <summary>
        /// Builds the AlarmState cell for a tag trigger, used both by simple rows and by full tag
        /// and tag-combination condition rows. Discrete tags report their ON/OFF state. Other tags
        /// hold a comparison code in ExprString.
        /// </summary>
        private string GetAlarmStateString(EventConditionInfo_Tag conditionInfo)
        {
            string alarmStateString = "";
            // The type is compared through its short string, so a tag whose type maps to "D" is
            // the only one exported as ON/OFF.
            if (string.Compare(GetTagDataTypeString(conditionInfo.TagID), "D") == 0)
            {
                alarmStateString = conditionInfo.AlarmState ? "ON" : "OFF";
            }
            else
            {
                // ExprString holds the comparison code as text, for example "3". Text that
                // Convert.ToInt32 cannot parse, or a null that it turns into 0, ends up as -1 or 0
                // and then goes through the same switch.
                int compare = -1;
                try
                {
                    compare = Convert.ToInt32(conditionInfo.ExprString);
                }
                catch
                {
                    compare = -1;
                }

                // Each comparison code becomes the operator or word shown in the sheet. A code
                // that matches none of the eight cases leaves the cell empty.
                switch (compare)
                {
                    case (int)EventCompareType.OutSide:
                        alarmStateString = "Outside";
                        break;
                    case (int)EventCompareType.Range:
                        alarmStateString = "Range";
                        break;
                    case (int)EventCompareType.EQ:
                        alarmStateString = "=";
                        break;
                    case (int)EventCompareType.NotEQ:
                        alarmStateString = "<>";
                        break;
                    case (int)EventCompareType.LT:
                        alarmStateString = "<";
                        break;
                    case (int)EventCompareType.GT:
                        alarmStateString = ">";
                        break;
                    case (int)EventCompareType.LTOREQ:
                        alarmStateString = "<=";
                        break;
                    case (int)EventCompareType.GTOREQ:
                        alarmStateString = ">=";
                        break;
                }
            }
            return alarmStateString;
        }

        #region Simple
        /// <summary>
        /// Writes the simple layout: one row per event that has a tag condition and an alarm
        /// action. The condition and alarm settings sit side by side on that row. The temp workbook
        /// is deleted first, and the method returns false if it is still present.
        /// </summary>
        private bool ExportEvent_Simple(string savePath, string fileName, ExportFileType fileType
            , ref Dictionary<int, EventInfo> eventDict)
        {
            string filePath = GetSavePath(savePath, fileName, fileType);
            if (File.Exists(filePath) == true)
            {
                File.Delete(filePath);
                if (File.Exists(filePath) == true)
                {
                    return false;
                }
            }

            // Column order of the simple sheet. The positions matter elsewhere: index 0 is the
            // Integer row number, 1 and 2 are String columns, and the rest are Memo. The marker
            // row leaves indexes 2 to 14 blank and stars indexes 15 to 31, Text1 through
            // AlarmBackBlink.
            List<string> parameterList = new List<string>()
            {
                "[No]"
                , "[EventNo]"
                , "[EventName]"
                , "[TagName]"
                , "[TagDataType]"
                , "[AlarmState]"
                , "[LimitMin]"
                , "[LimitMax]"
                , "[Week]"
                , "[StartTime]"
                , "[EndTime]"
                , "[AllDayEvent]"
                , "[EveryHour]"
                , "[EveryMin]"
                , "[Valid]"
                , "[Text1]"
                , "[Text2]"
                , "[Text3]"
                , "[Text4]"
                , "[Text5]"
                , "[Text6]"
                , "[Text7]"
                , "[Text8]"
                , "[Text9]"
                , "[Log]"
                , "[Confirmation]"
                , "[AlarmSave]"
                , "[AlarmDisplay]"
                , "[AlarmTextColor]"
                , "[AlarmBackColor]"
                , "[AlarmTextBlink]"
                , "[AlarmBackBlink]"
            };

            // The SELECT INTO runs only if the temp table and all of its rows were written without
            // an exception.
            bool result = CreateTempTable_Simple(ref eventDict, ref parameterList);
            if (result == true)
            {
                result = ExportEventExecute(savePath, fileName, fileType, ref parameterList);
            }
            return result;
        }

        /// <summary>
        /// Creates the temp table, then inserts rows in this order: a marker row, the event rows,
        /// three blank rows and an End Of Record row. Any exception from the table creation, the
        /// marker, the blank rows or the end row stops the method, shows the message, and leaves
        /// result false.
        /// </summary>
        private bool CreateTempTable_Simple(ref Dictionary<int, EventInfo> eventDict, ref List<string> parameterList)
        {
            bool result = false;
            try
            {
                using (OleDbCommand dbCommand = dbConnection.CreateCommand())
                {
                    dbCommand.Transaction = dbTransaction;
                    //
                    // create a table
                    //
                    StringBuilder commandText = new StringBuilder();
                    // Column types are chosen by position: the first column is Integer so [No]
                    // sorts numerically, the next two are String, and the rest are Memo so long
                    // decoded texts fit.
                    commandText.Append("CREATE TABLE " + TempTableName + "(");
                    for (int i = 0; i < parameterList.Count; i++)
                    {
                        if (i > 0)
                        {
                            commandText.Append(", ");
                        }

                        commandText.Append(parameterList[i]);
                        if (i == 0)
                        {
                            commandText.Append("Integer");
                        }
                        else if (i < 3)
                        {
                            commandText.Append("String");
                        }
                        else
                        {
                            commandText.Append("Memo");
                        }
                    }
                    commandText.Append(" )");

                    dbCommand.CommandText = commandText.ToString();
                    dbCommand.ExecuteNonQuery();

                    dbCommand.Parameters.Clear();
                    // The marker row fills every column. MakeInsertFullTableCommand over the whole
                    // list gives the same statement MakeInsertSimpleTableCommand would. The
                    // positional ? placeholders take values in the order they are added here.
                    dbCommand.CommandText = MakeInsertFullTableCommand(ref parameterList, 0, parameterList.Count - 1);
                    for (int i = 0; i < parameterList.Count; i++)
                    {
                        if (i == 0)
                        {
                            // The marker takes row number 1 because RowCount was just reset, so it
                            // always sorts first.
                            dbCommand.Parameters.AddWithValue(parameterList[i], RowCount++);
                        }
                        else if (i == 1)
                        {
                            dbCommand.Parameters.AddWithValue(parameterList[i], "_DO NOT MODIFY THIS ROW_");
                        }
                        else if (i < 15)
                        {
                            dbCommand.Parameters.AddWithValue(parameterList[i], "");
                        }
                        else
                        {
                            // The text and alarm-setting columns, Text1 onward, get a long run of
                            // asterisks on the marker row.
                            dbCommand.Parameters.AddWithValue(parameterList[i]
                                , "****************************************************************************************************************************************************************************************************************************************************************");
                        }
                    }
                    dbCommand.ExecuteNonQuery();

                    // Event rows go between the marker and the trailing rows so their [No] values
                    // sort between them. The boolean result is not checked here, so a row that
                    // failed to insert is just missing from the sheet.
                    WriteEventInfo2SimpleTable(ref eventDict, ref parameterList);

                    // Three rows with only [No] and an empty [EventNo] set leave a gap of blank
                    // lines in the sheet before the end marker.
                    for (int k = 0; k < 3; k++)
                    {
                        dbCommand.Parameters.Clear();
                        dbCommand.CommandText = "INSERT INTO [" + TempTableName + "] ([No],[EventNo]) VALUES(?,?);";
                        dbCommand.Parameters.AddWithValue("[No]", RowCount++);
                        dbCommand.Parameters.AddWithValue("[EventNo]", "");
                        dbCommand.ExecuteNonQuery();
                    }

                    // The End Of Record row takes the highest row number, so it is always the last
                    // line of the sheet.
                    dbCommand.Parameters.Clear();
                    dbCommand.CommandText = "INSERT INTO [" + TempTableName + "] ([No],[EventNo]) VALUES(?,?);";
                    dbCommand.Parameters.AddWithValue("[No]", RowCount++);
                    dbCommand.Parameters.AddWithValue("[EventNo]", "End Of Record (DO NOT MODIFY THIS ROW)");
                    dbCommand.ExecuteNonQuery();

                    result = true;
                }
            }
            catch (Exception ex)
            {
                // Any failure, including one in CREATE TABLE, leaves result false and shows the
                // exception's message.
                _manageLIB.ErrorMessageBox_OK(ex.Message);
            }
            return result;
        }

        /// <summary>
        /// Builds one INSERT naming every column in parameterList, followed by the same number of ?
        /// placeholders. For 32 columns that is 32 names and 32 marks. Its output matches
        /// MakeInsertFullTableCommand(list, 0, Count - 1).
        /// </summary>
        private string MakeInsertSimpleTableCommand(ref List<string> parameterList)
        {
            StringBuilder commandText = new StringBuilder();
            commandText.Append("INSERT INTO [");
            commandText.Append(TempTableName);
            commandText.Append("] (");
            for (int i = 0; i < parameterList.Count; i++)
            {
                if (i > 0)
                {
                    commandText.Append(", ");
                }

                commandText.Append(parameterList[i]);
            }
            commandText.Append(") VALUES(");
            for (int i = 0; i < parameterList.Count; i++)
            {
                if (i > 0)
                {
                    commandText.Append(", ");
                }

                commandText.Append("?");
            }
            commandText.Append(");");

            return commandText.ToString();
        }

        /// <summary>
        /// Inserts one simple row for each qualifying event, in ascending event number. The command
        /// text is built once, and only the parameters are cleared and re-added for each row.
        /// Returns false if any row's insert threw, but the other rows are still written.
        /// </summary>
        private bool WriteEventInfo2SimpleTable(ref Dictionary<int, EventInfo> eventDict, ref List<string> parameterList)
        {
            bool result = true;

            using (OleDbCommand dbCommand = dbConnection.CreateCommand())
            {
                dbCommand.Transaction = dbTransaction;
                dbCommand.CommandText = MakeInsertSimpleTableCommand(ref parameterList);

                // Sorting the keys makes the sheet list events in ascending event number rather
                // than dictionary order.
                List<int> eventKeyList = eventDict.Keys.ToList();
                eventKeyList.Sort();
                foreach (int alarmID in eventKeyList)
                {
                    EventInfo eventInfo = eventDict[alarmID];
                    // Only events with a tag condition and with IsUseAction_Alarm_withDisable set
                    // get a row. Time, screen and tag-combination events have no place in this
                    // layout.
                    if ((eventInfo.ConditionInfo is EventConditionInfo_Tag) == true && eventInfo.IsUseAction_Alarm_withDisable == true)
                    {
                        #region Export Action_Alarm

                        EventConditionInfo_Tag conditionInfo = eventInfo.ConditionInfo as EventConditionInfo_Tag;

                        EventActionInfo_Alarm actionInfo = null;
                        // Only the first alarm action of the event is exported. Any later alarm
                        // actions on the same event are left out of the simple sheet.
                        for (int i = 0; i < eventInfo.ActionCount; i++)
                        {
                            EventActionInfo tempActionInfo = eventInfo.GetActionInfo(i);
                            if (tempActionInfo is EventActionInfo_Alarm)
                            {
                                actionInfo = (EventActionInfo_Alarm) tempActionInfo;
                                break;
                            }
                        }

                        if (conditionInfo != null && actionInfo != null)
                        {
                            string tagNane = _manageLIB.GetTagNameFromID(conditionInfo.TagID);
                            string dataType = GetTagDataTypeString(conditionInfo.TagID);
                            string state = GetAlarmStateString(conditionInfo);

                            // The alarm text holds tab-separated parts. At least nine are
                            // required, one for each of Text1 to Text9. Fewer skips the event
                            // without an error, and any parts past the ninth are ignored.
                            string[] stringArray = actionInfo.Text.Split('\t');
                            if (stringArray.Count() >= 9)
                            {
                                try
                                {
                                    // The parameters must be added in exactly the column order of
                                    // parameterList because OleDb matches ? placeholders by
                                    // position, not by the names passed here.
                                    dbCommand.Parameters.Clear();
                                    dbCommand.Parameters.AddWithValue("[No]", RowCount++);
                                    dbCommand.Parameters.AddWithValue("[EventNo]", eventInfo.AlarmID.ToString());
                                    dbCommand.Parameters.AddWithValue("[EventName]", eventInfo.EventName);
                                    dbCommand.Parameters.AddWithValue("[TagName]", tagNane);
                                    dbCommand.Parameters.AddWithValue("[TagDataType]", dataType);
                                    dbCommand.Parameters.AddWithValue("[AlarmState]", state);
                                    dbCommand.Parameters.AddWithValue("[LimitMin]", conditionInfo.LimitMin);
                                    dbCommand.Parameters.AddWithValue("[LimitMax]", conditionInfo.LimitMax);
                                    // The time-condition columns stay empty in the simple layout
                                    // because only tag-condition events reach this point.
                                    dbCommand.Parameters.AddWithValue("[Week]", "");
                                    dbCommand.Parameters.AddWithValue("[StartTime]", "");
                                    dbCommand.Parameters.AddWithValue("[EndTime]", "");
                                    dbCommand.Parameters.AddWithValue("[AllDayEvent]", "");
                                    dbCommand.Parameters.AddWithValue("[EveryHour]", "");
                                    dbCommand.Parameters.AddWithValue("[EveryMin]", "");
                                    dbCommand.Parameters.AddWithValue("[Valid]", actionInfo.ActionEnable ? "True" : "False");

                                    // The nine texts are taken in order from stringArray[0] to
                                    // stringArray[8]. Each is run through
                                    // DecodeEmbeddedText_ForExport so embedded items are written
                                    // in their export form.
                                    int j = 0;
                                    dbCommand.Parameters.AddWithValue("[Text1]", EmbeddedStruct.DecodeEmbeddedText_ForExport(stringArray[j++], _manageLIB));
                                    dbCommand.Parameters.AddWithValue("[Text2]", EmbeddedStruct.DecodeEmbeddedText_ForExport(stringArray[j++], _manageLIB));
                                    dbCommand.Parameters.AddWithValue("[Text3]", EmbeddedStruct.DecodeEmbeddedText_ForExport(stringArray[j++], _manageLIB));
                                    dbCommand.Parameters.AddWithValue("[Text4]", EmbeddedStruct.DecodeEmbeddedText_ForExport(stringArray[j++], _manageLIB));
                                    dbCommand.Parameters.AddWithValue("[Text5]", EmbeddedStruct.DecodeEmbeddedText_ForExport(stringArray[j++], _manageLIB));
                                    dbCommand.Parameters.AddWithValue("[Text6]", EmbeddedStruct.DecodeEmbeddedText_ForExport(stringArray[j++], _manageLIB));
                                    dbCommand.Parameters.AddWithValue("[Text7]", EmbeddedStruct.DecodeEmbeddedText_ForExport(stringArray[j++], _manageLIB));
                                    dbCommand.Parameters.AddWithValue("[Text8]", EmbeddedStruct.DecodeEmbeddedText_ForExport(stringArray[j++], _manageLIB));
                                    dbCommand.Parameters.AddWithValue("[Text9]", EmbeddedStruct.DecodeEmbeddedText_ForExport(stringArray[j++], _manageLIB));

                                    dbCommand.Parameters.AddWithValue("[Log]", actionInfo.Log ? "True" : "False");
                                    dbCommand.Parameters.AddWithValue("[Confirmation]", actionInfo.Confirmation ? "True" : "False");
                                    dbCommand.Parameters.AddWithValue("[AlarmSave]", actionInfo.AlarmSave ? "True" : "False");
                                    dbCommand.Parameters.AddWithValue("[AlarmDisplay]", actionInfo.AlarmDisplay ? "True" : "False");
                                    // The two color values are written as the alarm object holds
                                    // them, unlike the flags around them, which become "True" or
                                    // "False".
                                    dbCommand.Parameters.AddWithValue("[AlarmTextColor]", actionInfo.AlarmTextColor);
                                    dbCommand.Parameters.AddWithValue("[AlarmBackColor]", actionInfo.AlarmBackColor);
                                    dbCommand.Parameters.AddWithValue("[AlarmTextBlink]", actionInfo.AlarmTextBlink ? "True" : "False");
                                    dbCommand.Parameters.AddWithValue("[AlarmBackBlink]", actionInfo.AlarmBackBlink ? "True" : "False");

                                    dbCommand.ExecuteNonQuery();
                                }
                                catch (Exception ex)
                                {
                                    // The failed row is not inserted. The loop goes on with the
                                    // next event, and the method will return false.
                                    ex.ToString();
                                    result = false;
                                }
                            }
                        }
                        #endregion
                    }
                }
            }
            return result;
        }
        #endregion

        #region Full
        /// <summary>
        /// Writes the full layout: condition and action header rows, a marker row, then each
        /// event's condition row followed by one row per selected action. A leftover temp workbook
        /// is deleted first, and the method returns false if it remains.
        /// </summary>
        private bool ExportEvent_Full(string savePath, string fileName, ExportFileType fileType
            , ExportEventActionTypeArgs actionTypeArgs, ref Dictionary<int, EventInfo> eventDict)
        {
            string filePath = GetSavePath(savePath, fileName, fileType);
            if (File.Exists(filePath) == true)
            {
                File.Delete(filePath);
                if (File.Exists(filePath) == true)
                {
                    return false;
                }
            }

            // The screen list has to be loaded before any event row is written, because the Mail
            // and FTP writers read _screenInfoList when they build their attachment text.
            _manageLIB.GetScreenList(ref _screenInfoList, false, true);
            // The list of screen-capture actions is taken from the same event dictionary so the
            // FTP writer can resolve capture files by reference.
            _captureEventList = EventManage.GetScreenCaptureActionList(eventDict);

            // Four named columns, then Field1 to Field23, which change meaning with the row type.
            // The header rows tell the meaning of each Field column for each condition and action
            // type.
            List<string> parameterList = new List<string>()
            {
                "[No]"
                , "[EventNo]"
                , "[EventType]"
                , "[EventName]"
                , "[Field1]"
                , "[Field2]"
                , "[Field3]"
                , "[Field4]"
                , "[Field5]"
                , "[Field6]"
                , "[Field7]"
                , "[Field8]"
                , "[Field9]"
                , "[Field10]"
                , "[Field11]"
                , "[Field12]"
                , "[Field13]"
                , "[Field14]"
                , "[Field15]"
                , "[Field16]"
                , "[Field17]"
                , "[Field18]"
                , "[Field19]"
                , "[Field20]"
                , "[Field21]"
                , "[Field22]"
                , "[Field23]"
            };

            // Export runs only when every row write that reports errors succeeded. Header-row and
            // per-event failures are not reported here.
            bool result = CreateTempTable_Full(actionTypeArgs, ref eventDict, ref parameterList);
            if (result == true)
            {
                result = ExportEventExecute(savePath, fileName, fileType, ref parameterList);
            }
            return result;
        }

        /// <summary>
        /// Creates the temp table and inserts rows in a fixed order. That order is four condition
        /// header rows, the marker row, and one header row per selected action type. Then come the
        /// event rows in ascending event number, three blank rows and the End Of Record row.
        /// RowCount numbers them in that order.
        /// </summary>
        private bool CreateTempTable_Full(ExportEventActionTypeArgs actionTypeArgs, ref Dictionary<int, EventInfo> eventDict, ref List<string> parameterList)
        {
            bool result = false;
            try
            {
                using (OleDbCommand dbCommand = dbConnection.CreateCommand())
                {
                    dbCommand.Transaction = dbTransaction;
                    //
                    // create a table
                    //
                    StringBuilder commandText = new StringBuilder();
                    commandText.Append("CREATE TABLE " + TempTableName + "(");
                    for (int i = 0; i < parameterList.Count; i++)
                    {
                        if (i > 0)
                        {
                            commandText.Append(", ");
                        }

                        commandText.Append(parameterList[i]);
                        // The first column is Integer, and [EventNo], [EventType] and [EventName]
                        // are String. All the Field columns are Memo so long texts and file lists
                        // fit.
                        if (i == 0)
                        {
                            commandText.Append("Integer");
                        }
                        else if (i < 4)
                        {
                            commandText.Append("String");
                        }
                        else
                        {
                            commandText.Append("Memo");
                        }
                    }
                    commandText.Append(" )");

                    dbCommand.CommandText = commandText.ToString();
                    dbCommand.ExecuteNonQuery();

                    // Condition headers are inserted before the marker row, so they take row
                    // numbers 1 to 4 and the marker gets 5. This holds as long as none of the
                    // header inserts fails.
                    WriteConditionHeader(ref parameterList);

                    dbCommand.Parameters.Clear();
                    // In the full layout the marker leaves indexes 2 and 3 empty and stars every
                    // Field column, indexes 4 to 26.
                    dbCommand.CommandText = MakeInsertFullTableCommand(ref parameterList, 0, parameterList.Count - 1);
                    for (int i = 0; i < parameterList.Count; i++)
                    {
                        if (i == 0)
                        {
                            dbCommand.Parameters.AddWithValue(parameterList[i], RowCount++);
                        }
                        else if (i == 1)
                        {
                            dbCommand.Parameters.AddWithValue(parameterList[i], "_DO NOT MODIFY THIS ROW_");
                        }
                        else if (i < 4)
                        {
                            dbCommand.Parameters.AddWithValue(parameterList[i], "");
                        }
                        else
                        {
                            dbCommand.Parameters.AddWithValue(parameterList[i]
                                , "****************************************************************************************************************************************************************************************************************************************************************");
                        }
                    }
                    dbCommand.ExecuteNonQuery();

                    // Action header rows follow the marker, one per selected action type in a
                    // fixed order. For example, with only Alarm and Mail selected they take rows 6
                    // and 7, and the first event row gets 8.
                    WriteActionHeader(actionTypeArgs, ref parameterList);

                    // Events are written in ascending event number. Each event writes its
                    // condition row only if at least one of its actions is exported.
                    List<int> keyList = eventDict.Keys.ToList();
                    keyList.Sort();
                    for (int k = 0; k < keyList.Count; k++)
                    {
                        EventInfo eventInfo = eventDict[keyList[k]];
                        WriteEventInfo2FullTable(eventInfo, actionTypeArgs, ref parameterList);
                    }

                    // As in the simple layout, three rows with only a number and an empty
                    // [EventNo] separate the data from the end marker.
                    for (int i = 0; i < 3; i++)
                    {
                        dbCommand.Parameters.Clear();
                        dbCommand.CommandText = "INSERT INTO [" + TempTableName + "] ([No],[EventNo]) VALUES(?,?);";
                        dbCommand.Parameters.AddWithValue("[No]", RowCount++);
                        dbCommand.Parameters.AddWithValue("[EventNo]", "");
                        dbCommand.ExecuteNonQuery();
                    }

                    dbCommand.Parameters.Clear();
                    dbCommand.CommandText = "INSERT INTO [" + TempTableName + "] ([No],[EventNo]) VALUES(?,?);";
                    dbCommand.Parameters.AddWithValue("[No]", RowCount++);
                    dbCommand.Parameters.AddWithValue("[EventNo]", "End Of Record (DO NOT MODIFY THIS ROW)");
                    dbCommand.ExecuteNonQuery();

                    result = true;
                }
            }
            catch (Exception ex)
            {
                // Any exception from creating the table or from the marker, blank or end rows is
                // shown to the user, and the method returns false.
                _manageLIB.ErrorMessageBox_OK(ex.Message);
            }

            return result;
        }

        /// <summary>
        /// Inserts one header row for each condition type: Tag, Time, Screen and TagCombination.
        /// The header labels sit at the same column indexes that the matching
        /// WriteEventConditionInfo_ method fills. One statement covering all 27 columns is reused,
        /// and each row sets the columns given in indexDict.
        /// </summary>
        private void WriteConditionHeader(ref List<string> parameterList)
        {
            using (OleDbCommand dbCommand = dbConnection.CreateCommand())
            {
                try
                {
                    dbCommand.Transaction = dbTransaction;
                    // The statement covers every column, so WriteConditionHeader_Exec must add
                    // exactly parameterList.Count values each time.
                    dbCommand.CommandText = MakeInsertFullTableCommand(ref parameterList, 0, parameterList.Count - 1);
                    Dictionary<int, string> indexDict = new Dictionary<int, string>();

                    // for Condition_Tag
                    indexDict.Clear();
                    indexDict.Clear();
                    // Tag condition rows use [Field1] to [Field5] (indexes 4 to 8) for tag name,
                    // data type, alarm state and the two limits. [EventType] holds "EventTag".
                    indexDict.Add(2, "EventTag");
                    indexDict.Add(4, "TagName");
                    indexDict.Add(5, "TagDataType");
                    indexDict.Add(6, "AlarmState");
                    indexDict.Add(7, "LimitMin");
                    indexDict.Add(8, "LimitMax");
                    WriteConditionHeader_Exec(dbCommand, ref parameterList, ref indexDict);

                    // for Condition_Time
                    indexDict.Clear();
                    // Time conditions skip indexes 4 to 8 and use 9 to 14, [Field6] to [Field11].
                    // That keeps their columns apart from the tag condition columns in the same
                    // sheet.
                    indexDict.Add(2, "EventDate");
                    indexDict.Add(9, "Week");
                    indexDict.Add(10, "StartTime");
                    indexDict.Add(11, "EndTime");
                    indexDict.Add(12, "AllDayEvent");
                    indexDict.Add(13, "EveryHour");
                    indexDict.Add(14, "EveryMin");
                    WriteConditionHeader_Exec(dbCommand, ref parameterList, ref indexDict);

                    // for Condition_Screen
                    indexDict.Clear();
                    // Screen conditions use indexes 15 and 16, past both the tag and time columns.
                    indexDict.Add(2, "EventScreen");
                    indexDict.Add(15, "ScreenNumber");
                    indexDict.Add(16, "WhenScreenIs");
                    WriteConditionHeader_Exec(dbCommand, ref parameterList, ref indexDict);

                    // for Condition_TagCombination
                    indexDict.Clear();
                    // Tag-combination rows put the trigger count at index 4 and the combination
                    // type at index 5. Up to four triggers follow, five columns each.
                    indexDict.Add(2, "EventTagCombination");
                    indexDict.Add(4, "ConditionNum");
                    indexDict.Add(5, "CombinationType");
                    for (int j = 1; j <= 4; j++)
                    {
                        // Trigger j starts at 5 + (j - 1) * 5 + 1. For j = 1 that is 6, giving
                        // columns 6 to 10. For j = 4 it is 21, giving 21 to 25, which is
                        // [Field22], the highest column any condition row uses.
                        int index = 5 + ((j - 1) * 5) + 1;
                        indexDict.Add(index++, "TagName" + j.ToString());
                        indexDict.Add(index++, "TagDataType" + j.ToString());
                        indexDict.Add(index++, "AlarmState" + j.ToString());
                        indexDict.Add(index++, "LimitMin" + j.ToString());
                        indexDict.Add(index++, "LimitMax" + j.ToString());
                    }                    
                    WriteConditionHeader_Exec(dbCommand, ref parameterList, ref indexDict);
                }
                catch (Exception ex)
                {
                    // An exception leaves out the remaining condition header rows without a
                    // message. The full export carries on.
                    ex.ToString();
                }
            }
        }

        /// <summary>
        /// Adds one value per column in parameterList order and runs the statement prepared by the
        /// caller. Columns listed in parameterDict get that label. Column 0 gets the next row
        /// number, and all other columns are set to an empty string. Parameters are cleared first
        /// so each row starts with none.
        /// </summary>
        private void WriteConditionHeader_Exec(OleDbCommand dbCommand, ref List<string> parameterList, ref Dictionary<int, string> parameterDict)
        {
            dbCommand.Parameters.Clear();
            for (int i = 0; i < parameterList.Count; i++)
            {
                if (parameterDict.ContainsKey(i) == false)
                {
                    // None of the dictionaries contain index 0, so every header row takes its own
                    // row number here.
                    if (i == 0)
                    {
                        dbCommand.Parameters.AddWithValue(parameterList[i], RowCount++);
                    }
                    else
                    {
                        dbCommand.Parameters.AddWithValue(parameterList[i], "");
                    }
                }
                else
                {
                    dbCommand.Parameters.AddWithValue(parameterList[i], parameterDict[i]);
                }
            }
            dbCommand.ExecuteNonQuery();
        }

        /// <summary>
        /// Walks the event's actions in their stored order and passes each one to its writer only
        /// if its type is selected in actionTypeArgs. The first matching branch wins.
        /// isWriteCondition and actionIndex are shared by reference across the writers, so the
        /// condition row comes once and action numbers run on.
        /// </summary>
        private void WriteEventInfo2FullTable(EventInfo eventInfo, ExportEventActionTypeArgs actionTypeArgs, ref List<string> parameterList)
        {
            // actionIndex starts at 1 because suffix 00 is kept for the condition row. Each writer
            // advances it only after its own row is inserted, so skipped or failed actions take no
            // number.
            bool isWriteCondition = false;
            int actionIndex = 1;
            for (int i = 0; i < eventInfo.ActionCount; i++)
            {
                EventActionInfo actionInfo = eventInfo.GetActionInfo(i);

                if (actionTypeArgs.Action_Alarm == true && actionInfo is EventActionInfo_Alarm)
                {
                    #region Export Action_Alarm
                    WriteEventActionInfo_Alarm(actionInfo as EventActionInfo_Alarm, eventInfo, ref actionIndex, ref parameterList, ref isWriteCondition);
                    #endregion
                }
                else if (actionTypeArgs.Action_Tag == true && actionInfo is EventActionInfo_Tag)
                {
                    #region Export Action_Tag
                    WriteEventActionInfo_Tag(actionInfo as EventActionInfo_Tag, eventInfo, ref actionIndex, ref parameterList, ref isWriteCondition);
                    #endregion
                }
                else if (actionTypeArgs.Action_TagCopy == true && actionInfo is EventActionInfo_TagCopy)
                {
                    #region Export Action_TagCopy
                    WriteEventActionInfo_TagCopy(actionInfo as EventActionInfo_TagCopy, eventInfo, ref actionIndex, ref parameterList, ref isWriteCondition);
                    #endregion
                }
                else if (actionTypeArgs.Action_Sound == true && actionInfo is EventActionInfo_Sound)
                {
                    #region Export Action_Sound
                    WriteEventActionInfo_Sound(actionInfo as EventActionInfo_Sound, eventInfo, ref actionIndex, ref parameterList, ref isWriteCondition);
                    #endregion
                }
                else if (actionTypeArgs.Action_ScreenCapture == true && actionInfo is EventActionInfo_ScreenCapture)
                {
                    #region Export Action_ScreenCapture
                    WriteEventActionInfo_ScreenCapture(actionInfo as EventActionInfo_ScreenCapture, eventInfo, ref actionIndex, ref parameterList, ref isWriteCondition);
                    #endregion
                }
                else if (actionTypeArgs.Action_Mail == true && actionInfo is EventActionInfo_Mail)
                {
                    #region Export Action_Mail
                    WriteEventActionInfo_Mail(actionInfo as EventActionInfo_Mail, eventInfo, ref actionIndex, ref parameterList, ref isWriteCondition);
                    #endregion
                }
                else if (actionTypeArgs.Action_FTP == true && actionInfo is EventActionInfo_FTP)
                {
                    #region Export Action_FTP
                    WriteEventActionInfo_FTP(actionInfo as EventActionInfo_FTP, eventInfo, ref actionIndex, ref parameterList, ref isWriteCondition);
                    #endregion
                }
                else if (actionTypeArgs.Action_Backlight == true && actionInfo is EventActionInfo_Backlight)
                {
                    #region Export Action_Backlight
                    WriteEventActionInfo_Backlight(actionInfo as EventActionInfo_Backlight, eventInfo, ref actionIndex, ref parameterList, ref isWriteCondition);
                    #endregion
                }
                else if (actionTypeArgs.Action_ScreenChange == true && actionInfo is EventActionInfo_ScreenChange)
                {
                    #region Export Action_ScreenChange
                    WriteEventActionInfo_ScreenChange(actionInfo as EventActionInfo_ScreenChange, eventInfo, ref actionIndex, ref parameterList, ref isWriteCondition);
                    #endregion
                }
                else if (actionTypeArgs.Action_MessageBox == true && actionInfo is EventActionInfo_MessageBox)
                {
                    #region Export Action_MessageBox
                    WriteEventActionInfo_MessageBox(actionInfo as EventActionInfo_MessageBox, eventInfo, ref actionIndex, ref parameterList, ref isWriteCondition);
                    #endregion
                }
                else if (actionTypeArgs.Action_Math == true && actionInfo is EventActionInfo_Math)
                {
                    #region Export Action_Math
                    WriteEventActionInfo_Math(actionInfo as EventActionInfo_Math, eventInfo, ref actionIndex, ref parameterList, ref isWriteCondition);
                    #endregion
                }
            }
        }

        /// <summary>
        /// Writes the condition row for the four known condition types. It returns false when the
        /// condition is null or of any other type, so no action row of that event can be written.
        /// </summary>
        private bool WriteEventConditionInfo(EventInfo eventInfo, ref List<string> parameterList)
        {
            bool result = false;
            if (eventInfo.ConditionInfo != null)
            {
                if (eventInfo.ConditionInfo is EventConditionInfo_Tag)
                {
                    #region Export EventConditionInfo_Tag
                    result = WriteEventConditionInfo_Tag(eventInfo, ref parameterList);
                    #endregion
                }
                else if (eventInfo.ConditionInfo is EventConditionInfo_Time)
                {
                    #region Export EventConditionInfo_Time
                    result = WriteEventConditionInfo_Time(eventInfo, ref parameterList);
                    #endregion
                }
                else if (eventInfo.ConditionInfo is EventConditionInfo_Screen)
                {
                    #region Export EventConditionInfo_Screen
                    result = WriteEventConditionInfo_Screen(eventInfo, ref parameterList);
                    #endregion
                }
                else if (eventInfo.ConditionInfo is EventConditionInfo_TagCombination)
                {
                    #region Export EventConditionInfo_TagCombination
                    result = WriteEventConditionInfo_TagCombination(eventInfo, ref parameterList);
                    #endregion
                }
            }
            return result;
        }

        /// <summary>
        /// Inserts a 9-value row covering indexes 0 to 8: number, ID, "EventTag", event name, then
        /// tag name, data type, alarm state and both limits. Returns false, without a message, if
        /// the condition is missing or the insert throws.
        /// </summary>
        private bool WriteEventConditionInfo_Tag(EventInfo eventInfo, ref List<string> parameterList)
        {
            EventConditionInfo_Tag conditionInfo = eventInfo.ConditionInfo as EventConditionInfo_Tag;
            if (conditionInfo == null)
            {
                return false;
            }

            using (OleDbCommand dbCommand = dbConnection.CreateCommand())
            {
                try
                {
                    dbCommand.Transaction = dbTransaction;

                    // Condition rows always get the suffix -00, so event 12's condition is 12-00,
                    // and its actions follow as 12-01, 12-02 and so on.
                    string alarmID = conditionInfo.AlarmID.ToString() + "-00";
                    string tagName = _manageLIB.GetTagNameFromID(conditionInfo.TagID);
                    string dataType = GetTagDataTypeString(conditionInfo.TagID);
                    string state = GetAlarmStateString(conditionInfo);

                    // Indexes 0 to 8 are the nine columns that the tag condition header labels.
                    dbCommand.CommandText = MakeInsertFullTableCommand(ref parameterList, 0, 8);
                    int i = 0;
                    dbCommand.Parameters.AddWithValue(parameterList[i++], RowCount++);
                    dbCommand.Parameters.AddWithValue(parameterList[i++], alarmID);
                    dbCommand.Parameters.AddWithValue(parameterList[i++], "EventTag");
                    dbCommand.Parameters.AddWithValue(parameterList[i++], eventInfo.EventName);
                    dbCommand.Parameters.AddWithValue(parameterList[i++], tagName);
                    dbCommand.Parameters.AddWithValue(parameterList[i++], dataType);
                    dbCommand.Parameters.AddWithValue(parameterList[i++], state);
                    dbCommand.Parameters.AddWithValue(parameterList[i++], conditionInfo.LimitMin);
                    dbCommand.Parameters.AddWithValue(parameterList[i++], conditionInfo.LimitMax);
                    dbCommand.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    ex.ToString();
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Inserts a 15-value row ending at [Field11]. The tag-condition columns are left empty so
        /// the time values land under the Week to EveryMin header labels. Returns false on a
        /// missing condition or a failed insert.
        /// </summary>
        private bool WriteEventConditionInfo_Time(EventInfo eventInfo, ref List<string> parameterList)
        {
            EventConditionInfo_Time conditionInfo = eventInfo.ConditionInfo as EventConditionInfo_Time;
            if (conditionInfo == null)
            {
                return false;
            }

            using (OleDbCommand dbCommand = dbConnection.CreateCommand())
            {
                try
                {
                    dbCommand.Transaction = dbTransaction;

                    string alarmID = conditionInfo.AlarmID.ToString() + "-00";
                    string week = conditionInfo.GetWeekString();

                    // Indexes 0 to 14 make 15 placeholders. Four values come first, then five
                    // blanks (indexes 4 to 8), then six time values, which matches that count.
                    dbCommand.CommandText = MakeInsertFullTableCommand(ref parameterList, 0, 14);
                    int i = 0;
                    dbCommand.Parameters.AddWithValue(parameterList[i++], RowCount++);
                    dbCommand.Parameters.AddWithValue(parameterList[i++], alarmID);
                    dbCommand.Parameters.AddWithValue(parameterList[i++], "EventDate");
                    dbCommand.Parameters.AddWithValue(parameterList[i++], eventInfo.EventName);
                    // Fills indexes 4 to 8 with empty strings. The loop leaves i at 9, where the
                    // week string goes.
                    while (i <= 8)
                    {
                        dbCommand.Parameters.AddWithValue(parameterList[i++], "");
                    }
                    dbCommand.Parameters.AddWithValue(parameterList[i++], week);
                    dbCommand.Parameters.AddWithValue(parameterList[i++], conditionInfo.StartTime);
                    dbCommand.Parameters.AddWithValue(parameterList[i++], conditionInfo.EndTime);
                    dbCommand.Parameters.AddWithValue(parameterList[i++], conditionInfo.AllDayEvent ? "True" : "False");
                    dbCommand.Parameters.AddWithValue(parameterList[i++], conditionInfo.EveryHour);
                    dbCommand.Parameters.AddWithValue(parameterList[i++], conditionInfo.EveryMin);
                    dbCommand.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    ex.ToString();
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Inserts a 17-value row that leaves indexes 4 to 14 blank and puts the screen number and
        /// screen state at 15 and 16. Returns false on a missing condition or a failed insert.
        /// </summary>
        private bool WriteEventConditionInfo_Screen(EventInfo eventInfo, ref List<string> parameterList)
        {
            EventConditionInfo_Screen conditionInfo = eventInfo.ConditionInfo as EventConditionInfo_Screen;
            if (conditionInfo == null)
            {
                return false;
            }

            using (OleDbCommand dbCommand = dbConnection.CreateCommand())
            {
                try
                {
                    dbCommand.Transaction = dbTransaction;

                    string alarmID = conditionInfo.AlarmID.ToString() + "-00";

                    dbCommand.CommandText = MakeInsertFullTableCommand(ref parameterList, 0, 16);
                    int i = 0;
                    dbCommand.Parameters.AddWithValue(parameterList[i++], RowCount++);
                    dbCommand.Parameters.AddWithValue(parameterList[i++], alarmID);
                    dbCommand.Parameters.AddWithValue(parameterList[i++], "EventScreen");
                    dbCommand.Parameters.AddWithValue(parameterList[i++], eventInfo.EventName);
                    // After the loop i is 15, the ScreenNumber column that the screen header
                    // labels.
                    while (i <= 14)
                    {
                        dbCommand.Parameters.AddWithValue(parameterList[i++], "");
                    }
                    dbCommand.Parameters.AddWithValue(parameterList[i++], conditionInfo.ScreenNumber);
                    // WhenScreenIs 0 is exported as "Opened", and every other value as "Closed".
                    dbCommand.Parameters.AddWithValue(parameterList[i++], conditionInfo.WhenScreenIs == 0 ? "Opened" : "Closed");
                    dbCommand.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    ex.ToString();
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Inserts a row whose width depends on the number of triggers. Six leading values come
        /// first, then five values for each trigger taken from TagTriggerList in order. Returns
        /// false on a missing condition or any exception, including a list shorter than
        /// ConditionNum.
        /// </summary>
        private bool WriteEventConditionInfo_TagCombination(EventInfo eventInfo, ref List<string> parameterList)
        {
            EventConditionInfo_TagCombination conditionInfo = eventInfo.ConditionInfo as EventConditionInfo_TagCombination;
            if (conditionInfo == null)
            {
                return false;
            }

            using (OleDbCommand dbCommand = dbConnection.CreateCommand())
            {
                try
                {
                    dbCommand.Transaction = dbTransaction;

                    string alarmID = conditionInfo.AlarmID.ToString() + "-00";
                    // With n = ConditionNum, max is 4 + 5n and the statement ends at index 5 + 5n.
                    // For n = 2 that gives indexes 0 to 15: sixteen placeholders, six leading
                    // values and ten trigger values.
                    int max = 5 + (5 * conditionInfo.ConditionNum) - 1;

                    dbCommand.CommandText = MakeInsertFullTableCommand(ref parameterList, 0, max + 1);
                    int i = 0;
                    dbCommand.Parameters.AddWithValue(parameterList[i++], RowCount++);
                    dbCommand.Parameters.AddWithValue(parameterList[i++], alarmID);
                    dbCommand.Parameters.AddWithValue(parameterList[i++], "EventTagCombination");
                    dbCommand.Parameters.AddWithValue(parameterList[i++], eventInfo.EventName);
                    dbCommand.Parameters.AddWithValue(parameterList[i++], conditionInfo.ConditionNum);
                    dbCommand.Parameters.AddWithValue(parameterList[i++], conditionInfo.CombinationType);

                    // Each trigger's five values land in the block that WriteConditionHeader
                    // labels TagName(j+1) to LimitMax(j+1).
                    for (int j = 0; j < conditionInfo.ConditionNum; j++)
                    {
                        string tagName = _manageLIB.GetTagNameFromID(conditionInfo.TagTriggerList[j].TagID);
                        string dataType = GetTagDataTypeString(conditionInfo.TagTriggerList[j].TagID);
                        string state = GetAlarmStateString(conditionInfo.TagTriggerList[j]);

                        dbCommand.Parameters.AddWithValue(parameterList[i++], tagName);
                        dbCommand.Parameters.AddWithValue(parameterList[i++], dataType);
                        dbCommand.Parameters.AddWithValue(parameterList[i++], state);
                        dbCommand.Parameters.AddWithValue(parameterList[i++], conditionInfo.TagTriggerList[j].LimitMin);
                        dbCommand.Parameters.AddWithValue(parameterList[i++], conditionInfo.TagTriggerList[j].LimitMax);
                    }

                    dbCommand.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    ex.ToString();
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Writes one alarm action row. It requires at least nine tab-separated parts in the text
        /// and writes the condition row first if it is still missing. The row takes the next action
        /// number, for example 12-01. Returns false if any of these steps fails, and then
        /// actionIndex is not advanced.
        /// </summary>
        private bool WriteEventActionInfo_Alarm(EventActionInfo_Alarm actionInfo, EventInfo eventInfo, ref int actionIndex, ref List<string> parameterList, ref bool isWriteCondition)
        {
            if (actionInfo == null)
            {
                return false;
            }

            // The text check comes before the condition write, so an alarm with too few parts does
            // not cause the event's condition row to be written.
            string[] stringArray = actionInfo.Text.Split('\t');
            if (stringArray.Count() < 9)
            {
                return false;
            }

            // The first action of the event to reach this point writes the condition row. Later
            // actions see the flag set and skip it. If the write fails the flag stays false, and
            // the next action tries again.
            if (isWriteCondition == false)
            {
                isWriteCondition = WriteEventConditionInfo(eventInfo, ref parameterList);
            }
            if (isWriteCondition == false)
            {
                return false;
            }

            using (OleDbCommand dbCommand = dbConnection.CreateCommand())
            {
                try
                {
                    dbCommand.Transaction = dbTransaction;

                    // ToString("00") pads to two digits. Action 1 becomes 12-01, and action 123
                    // would become 12-123.
                    string alarmID = actionInfo.AlarmID.ToString() + "-" + actionIndex.ToString("00");

                    dbCommand.CommandText = MakeInsertFullTableCommand(ref parameterList, 0, ColumnMax_Alarm);
                    int i = 0;
                    dbCommand.Parameters.AddWithValue(parameterList[i++], RowCount++);
                    dbCommand.Parameters.AddWithValue(parameterList[i++], alarmID);
                    dbCommand.Parameters.AddWithValue(parameterList[i++], "Alarm");
                    // In action rows the [EventName] column holds the action's valid flag,
                    // matching the "Valid" label in the action header rows.
                    dbCommand.Parameters.AddWithValue(parameterList[i++], actionInfo.ActionEnable ? "True" : "False");
                    for (int j = 0; j < 9; j++)
                    {
                        dbCommand.Parameters.AddWithValue(parameterList[i++]
                            , EmbeddedStruct.DecodeEmbeddedText_ForExport(stringArray[j], _manageLIB));
                    }
                    dbCommand.Parameters.AddWithValue(parameterList[i++], actionInfo.Log ? "True" : "False");
                    dbCommand.Parameters.AddWithValue(parameterList[i++], actionInfo.Confirmation ? "True" : "False");
                    dbCommand.Parameters.AddWithValue(parameterList[i++], actionInfo.AlarmSave ? "True" : "False");
                    dbCommand.Parameters.AddWithValue(parameterList[i++], actionInfo.AlarmDisplay ? "True" : "False");
                    dbCommand.Parameters.AddWithValue(parameterList[i++], actionInfo.AlarmTextColor);
                    dbCommand.Parameters.AddWithValue(parameterList[i++], actionInfo.AlarmBackColor);
                    dbCommand.Parameters.AddWithValue(parameterList[i++], actionInfo.AlarmTextBlink ? "True" : "False");
                    dbCommand.Parameters.AddWithValue(parameterList[i++], actionInfo.AlarmBackBlink ? "True" : "False");
                    dbCommand.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    ex.ToString();
                    return false;
                }
            }
            // Only a row that was inserted advances the number, so the IDs of exported actions
            // have no gaps.
            actionIndex++;
            return true;
        }

        /// <summary>
        /// Writes a tag-write action row: target tag name, its type code, ON/OFF write state, write
        /// value, display format and byte-swap flag. It follows the same condition-first and
        /// numbering rules as the alarm writer.
        /// </summary>
        private bool WriteEventActionInfo_Tag(EventActionInfo_Tag actionInfo, EventInfo eventInfo, ref int actionIndex, ref List<string> parameterList, ref bool isWriteCondition)
        {
            if (actionInfo == null)
            {
                return false;
            }

            if (isWriteCondition == false)
            {
                isWriteCondition = WriteEventConditionInfo(eventInfo, ref parameterList);
            }
            if (isWriteCondition == false)
            {
                return false;
            }

            using (OleDbCommand dbCommand = dbConnection.CreateCommand())
            {
                try
                {
                    dbCommand.Transaction = dbTransaction;

                    string alarmID = actionInfo.AlarmID.ToString() + "-" + actionIndex.ToString("00");
                    string tagName = _manageLIB.GetTagNameFromID(actionInfo.TagID);
                    string dataType = GetTagDataTypeString(actionInfo.TagID);
                    string formatType = GetTagFormatTypeString(actionInfo.TagID, actionInfo.DataType);

                    dbCommand.CommandText = MakeInsertFullTableCommand(ref parameterList, 0, ColumnMax_Tag);
                    int i = 0;
                    dbCommand.Parameters.AddWithValue(parameterList[i++], RowCount++);
                    dbCommand.Parameters.AddWithValue(parameterList[i++], alarmID);
                    dbCommand.Parameters.AddWithValue(parameterList[i++], "Tag");
                    dbCommand.Parameters.AddWithValue(parameterList[i++], actionInfo.ActionEnable ? "True" : "False");
                    dbCommand.Parameters.AddWithValue(parameterList[i++], tagName);
                    dbCommand.Parameters.AddWithValue(parameterList[i++], dataType);
                    // WriteState and WriteValue are both always written. The format column shows
                    // "Discrete" for discrete tags.
                    dbCommand.Parameters.AddWithValue(parameterList[i++], actionInfo.WriteState ? "ON" : "OFF");
                    dbCommand.Parameters.AddWithValue(parameterList[i++], actionInfo.WriteValue);
                    dbCommand.Parameters.AddWithValue(parameterList[i++], formatType);
                    dbCommand.Parameters.AddWithValue(parameterList[i++], actionInfo.ByteSwap ? "True" : "False");
                    dbCommand.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    ex.ToString();
                    return false;
                }
            }
            actionIndex++;
            return true;
        }

        /// <summary>
        /// Writes a tag-copy action row with the source and destination tag names and type codes,
        /// followed by each side's byte-swap flag. It uses the same condition-first and numbering
        /// rules.
        /// </summary>
        private bool WriteEventActionInfo_TagCopy(EventActionInfo_TagCopy actionInfo, EventInfo eventInfo, ref int actionIndex, ref List<string> parameterList, ref bool isWriteCondition)
        {
            if (actionInfo == null)
            {
                return false;
            }

            if (isWriteCondition == false)
            {
                isWriteCondition = WriteEventConditionInfo(eventInfo, ref parameterList);
            }
            if (isWriteCondition == false)
            {
                return false;
            }

            using (OleDbCommand dbCommand = dbConnection.CreateCommand())
            {
                try
                {
                    dbCommand.Transaction = dbTransaction;

                    string alarmID = actionInfo.AlarmID.ToString() + "-" + actionIndex.ToString("00");
                    string srcTagName = _manageLIB.GetTagNameFromID(actionInfo.SrcTagID);
                    string dstTagName = _manageLIB.GetTagNameFromID(actionInfo.DstTagID);
                    string SrcDataType = GetTagDataTypeString(actionInfo.SrcTagID);
                    string DstDataType = GetTagDataTypeString(actionInfo.DstTagID);

                    dbCommand.CommandText = MakeInsertFullTableCommand(ref parameterList, 0, ColumnMax_TagCopy);
                    int i = 0;
                    dbCommand.Parameters.AddWithValue(parameterList[i++], RowCount++);
                    dbCommand.Parameters.AddWithValue(parameterList[i++], alarmID);
                    dbCommand.Parameters.AddWithValue(parameterList[i++], "TagCopy");
                    dbCommand.Parameters.AddWithValue(parameterList[i++], actionInfo.ActionEnable ? "True" : "False");
                    dbCommand.Parameters.AddWithValue(parameterList[i++], srcTagName);
                    dbCommand.Parameters.AddWithValue(parameterList[i++], SrcDataType);
                    dbCommand.Parameters.AddWithValue(parameterList[i++], dstTagName);
                    dbCommand.Parameters.AddWithValue(parameterList[i++], DstDataType);
                    dbCommand.Parameters.AddWithValue(parameterList[i++], actionInfo.SrcByteSwap ? "True" : "False");
                    dbCommand.Parameters.AddWithValue(parameterList[i++], actionInfo.DstByteSwap ? "True" : "False");
                    dbCommand.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    ex.ToString();
                    return false;
                }
            }
            actionIndex++;
            return true;
        }

        /// <summary>
        /// Writes a sound action row with the sound file name and repeat value as stored. It uses
        /// the same condition-first and numbering rules.
        /// </summary>
        private bool WriteEventActionInfo_Sound(EventActionInfo_Sound actionInfo, EventInfo eventInfo, ref int actionIndex, ref List<string> parameterList, ref bool isWriteCondition)
        {
            if (actionInfo == null)
            {
                return false;
            }

            if (isWriteCondition == false)
            {
                isWriteCondition = WriteEventConditionInfo(eventInfo, ref parameterList);
            }
            if (isWriteCondition == false)
            {
                return false;
            }

            using (OleDbCommand dbCommand = dbConnection.CreateCommand())
            {
                try
                {
                    dbCommand.Transaction = dbTransaction;

                    string alarmID = actionInfo.AlarmID.ToString() + "-" + actionIndex.ToString("00");
                    string soundFile = actionInfo.SoundFile;

                    dbCommand.CommandText = MakeInsertFullTableCommand(ref parameterList, 0, ColumnMax_Sound);
                    int i = 0;
                    dbCommand.Parameters.AddWithValue(parameterList[i++], RowCount++);
                    dbCommand.Parameters.AddWithValue(parameterList[i++], alarmID);
                    dbCommand.Parameters.AddWithValue(parameterList[i++], "Sound");
                    dbCommand.Parameters.AddWithValue(parameterList[i++], actionInfo.ActionEnable ? "True" : "False");
                    dbCommand.Parameters.AddWithValue(parameterList[i++], soundFile);
                    dbCommand.Parameters.AddWithValue(parameterList[i++], actionInfo.SoundRepeat);
                    dbCommand.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    ex.ToString();
                    return false;
                }
            }
            actionIndex++;
            return true;
        }

        /// <summary>
        /// Writes a screen-capture action row with the screen number and a save-file name. The name
        /// comes from GetSaveFileName_WithDateTime on the action, so the exported text depends on
        /// that method.
        /// </summary>
        private bool WriteEventActionInfo_ScreenCapture(EventActionInfo_ScreenCapture actionInfo, EventInfo eventInfo, ref int actionIndex, ref List<string> parameterList, ref bool isWriteCondition)
        {
            if (actionInfo == null)
            {
                return false;
            }

            if (isWriteCondition == false)
            {
                isWriteCondition = WriteEventConditionInfo(eventInfo, ref parameterList);
            }
            if (isWriteCondition == false)
            {
                return false;
            }

            using (OleDbCommand dbCommand = dbConnection.CreateCommand())
            {
                try
                {
                    dbCommand.Transaction = dbTransaction;

                    string alarmID = actionInfo.AlarmID.ToString() + "-" + actionIndex.ToString("00");
                    string fileName = actionInfo.GetSaveFileName_WithDateTime();

                    dbCommand.CommandText = MakeInsertFullTableCommand(ref parameterList, 0, ColumnMax_ScreenCapture);
                    int i = 0;
                    dbCommand.Parameters.AddWithValue(parameterList[i++], RowCount++);
                    dbCommand.Parameters.AddWithValue(parameterList[i++], alarmID);
                    dbCommand.Parameters.AddWithValue(parameterList[i++], "ScreenCapture");
                    dbCommand.Parameters.AddWithValue(parameterList[i++], actionInfo.ActionEnable ? "True" : "False");
                    dbCommand.Parameters.AddWithValue(parameterList[i++], actionInfo.ScreenNumber);
                    dbCommand.Parameters.AddWithValue(parameterList[i++], fileName);
                    dbCommand.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    ex.ToString();
                    return false;
                }
            }
            actionIndex++;
            return true;
        }

        /// <summary>
        /// Writes a mail action row: the recipients, nine title parts, nine message parts and the
        /// attachment description. Title and message must each split into at least nine
        /// tab-separated parts, checked before the condition row is written. It uses the same
        /// numbering rules.
        /// </summary>
        private bool WriteEventActionInfo_Mail(EventActionInfo_Mail actionInfo, EventInfo eventInfo, ref int actionIndex, ref List<string> parameterList, ref bool isWriteCondition)
        {
            if (actionInfo == null)
            {
                return false;
            }

            // Any parts after the ninth are ignored for both title and message.
            string[] stringArrayTitle = actionInfo.Title.Split('\t');
            if (stringArrayTitle.Count() < 9)
            {
                return false;
            }
            string[] stringArrayMessage = actionInfo.Message.Split('\t');
            if (stringArrayMessage.Count() < 9)
            {
                return false;
            }

            if (isWriteCondition == false)
            {
                isWriteCondition = WriteEventConditionInfo(eventInfo, ref parameterList);
            }
            if (isWriteCondition == false)
            {
                return false;
            }

            using (OleDbCommand dbCommand = dbConnection.CreateCommand())
            {
                try
                {
                    dbCommand.Transaction = dbTransaction;

                    string alarmID = actionInfo.AlarmID.ToString() + "-" + actionIndex.ToString("00");

                    // The comma-separated recipient numbers are rewritten one by one. For example,
                    // "1, 3" becomes "No.1,No.3": each entry is trimmed and given the "No."
                    // prefix, and the entries are joined with plain commas.
                    string sendAddress = "";
                    string[] sendAddressList = actionInfo.SendAddress.Split(',');
                    foreach (string number in sendAddressList)
                    {
                        try
                        {
                            if (sendAddress.Length > 0)
                            {
                                sendAddress += ",";
                            }
                            sendAddress += "No." + number.Trim();
                        }
                        catch
                        {
                        }
                    }
                    // The attachment text comes from the action using the screen list loaded at
                    // the start of the full export, so that list must already be filled.
                    string sendFileInfo = actionInfo.LoadSendFileText(ref _screenInfoList, true, false);

                    dbCommand.CommandText = MakeInsertFullTableCommand(ref parameterList, 0, ColumnMax_Mail);
                    int i = 0;
                    dbCommand.Parameters.AddWithValue(parameterList[i++], RowCount++);
                    dbCommand.Parameters.AddWithValue(parameterList[i++], alarmID);
                    dbCommand.Parameters.AddWithValue(parameterList[i++], "Mail");
                    dbCommand.Parameters.AddWithValue(parameterList[i++], actionInfo.ActionEnable ? "True" : "False");
                    dbCommand.Parameters.AddWithValue(parameterList[i++], sendAddress);
                    // Title parts are written as stored. Only the message parts go through
                    // DecodeEmbeddedText_ForExport.
                    for (int j = 0; j < 9; j++)
                    {
                        dbCommand.Parameters.AddWithValue(parameterList[i++], stringArrayTitle[j]);
                    }
                    for (int j = 0; j < 9; j++)
                    {
                        dbCommand.Parameters.AddWithValue(parameterList[i++]
                            , EmbeddedStruct.DecodeEmbeddedText_ForExport(stringArrayMessage[j], _manageLIB));
                    }
                    dbCommand.Parameters.AddWithValue(parameterList[i++], sendFileInfo);
                    dbCommand.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    ex.ToString();
                    return false;
                }
            }
            actionIndex++;
            return true;
        }

        /// <summary>
        /// Writes an FTP action row with the recipient list, in the same No.n form as mail, and the
        /// files to send. It uses the same condition-first and numbering rules.
        /// </summary>
        private bool WriteEventActionInfo_FTP(EventActionInfo_FTP actionInfo, EventInfo eventInfo, ref int actionIndex, ref List<string> parameterList, ref bool isWriteCondition)
        {
            if (actionInfo == null)
            {
                return false;
            }

            if (isWriteCondition == false)
            {
                isWriteCondition = WriteEventConditionInfo(eventInfo, ref parameterList);
            }
            if (isWriteCondition == false)
            {
                return false;
            }

            using (OleDbCommand dbCommand = dbConnection.CreateCommand())
            {
                try
                {
                    dbCommand.Transaction = dbTransaction;

                    string alarmID = actionInfo.AlarmID.ToString() + "-" + actionIndex.ToString("00");

                    string sendAddress = "";
                    string[] sendAddressList = actionInfo.SendAddress.Split(',');
                    foreach (string number in sendAddressList)
                    {
                        try
                        {
                            if (sendAddress.Length > 0)
                            {
                                sendAddress += ",";
                            }
                            sendAddress += "No." + number.Trim();
                        }
                        catch
                        {
                        }
                    }
                    string sendFileInfo = "";
                    // The file list is resolved against both the screen list and the
                    // screen-capture action list. Both must be loaded before the events are
                    // written.
                    List<string> sendFileInfoList = actionInfo.LoadSendFilesList(_manageLIB, ref _screenInfoList, ref _captureEventList, true, false);

                    // Files are joined with newline characters, so the cell holds one file per
                    // line. For example, two files give "a\nb" with no trailing newline.
                    foreach (string sendFile in sendFileInfoList)
                    {
                        if (sendFileInfo.Length > 0)
                        {
                            sendFileInfo += "\n";
                        }
                        sendFileInfo += sendFile;
                    }

                    dbCommand.CommandText = MakeInsertFullTableCommand(ref parameterList, 0, ColumnMax_FTP);
                    int i = 0;
                    dbCommand.Parameters.AddWithValue(parameterList[i++], RowCount++);
                    dbCommand.Parameters.AddWithValue(parameterList[i++], alarmID);
                    dbCommand.Parameters.AddWithValue(parameterList[i++], "FTP");
                    dbCommand.Parameters.AddWithValue(parameterList[i++], actionInfo.ActionEnable ? "True" : "False");
                    dbCommand.Parameters.AddWithValue(parameterList[i++], sendAddress);
                    dbCommand.Parameters.AddWithValue(parameterList[i++], sendFileInfo);
                    dbCommand.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    ex.ToString();
                    return false;
                }
            }
            actionIndex++;
            return true;
        }

        /// <summary>
        /// Writes a backlight action row with a single ON/OFF value for the backlight setting. It
        /// uses the same condition-first and numbering rules.
        /// </summary>
        private bool WriteEventActionInfo_Backlight(EventActionInfo_Backlight actionInfo, EventInfo eventInfo, ref int actionIndex, ref List<string> parameterList, ref bool isWriteCondition)
        {
            if (actionInfo == null)
            {
                return false;
            }

            if (isWriteCondition == false)
            {
                isWriteCondition = WriteEventConditionInfo(eventInfo, ref parameterList);
            }
            if (isWriteCondition == false)
            {
                return false;
            }

            using (OleDbCommand dbCommand = dbConnection.CreateCommand())
            {
                try
                {
                    dbCommand.Transaction = dbTransaction;

                    string alarmID = actionInfo.AlarmID.ToString() + "-" + actionIndex.ToString("00");

                    dbCommand.CommandText = MakeInsertFullTableCommand(ref parameterList, 0, ColumnMax_Backlight);
                    int i = 0;
                    dbCommand.Parameters.AddWithValue(parameterList[i++], RowCount++);
                    dbCommand.Parameters.AddWithValue(parameterList[i++], alarmID);
                    dbCommand.Parameters.AddWithValue(parameterList[i++], "Backlight");
                    dbCommand.Parameters.AddWithValue(parameterList[i++], actionInfo.ActionEnable ? "True" : "False");
                    dbCommand.Parameters.AddWithValue(parameterList[i++], actionInfo.Backlight ? "ON" : "OFF");
                    dbCommand.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    ex.ToString();
                    return false;
                }
            }
            actionIndex++;
            return true;
        }

        /// <summary>
        /// Writes a screen-change action row. It uses the same condition-first and numbering rules.
        /// </summary>
        private bool WriteEventActionInfo_ScreenChange(EventActionInfo_ScreenChange actionInfo, EventInfo eventInfo, ref int actionIndex, ref List<string> parameterList, ref bool isWriteCondition)
        {
            if (actionInfo == null)
            {
                return false;
            }

            if (isWriteCondition == false)
            {
                isWriteCondition = WriteEventConditionInfo(eventInfo, ref parameterList);
            }
            if (isWriteCondition == false)
            {
                return false;
            }

            using (OleDbCommand dbCommand = dbConnection.CreateCommand())
            {
                try
                {
                    dbCommand.Transaction = dbTransaction;

                    string alarmID = actionInfo.AlarmID.ToString() + "-" + actionIndex.ToString("00");

                    dbCommand.CommandText = MakeInsertFullTableCommand(ref parameterList, 0, ColumnMax_ScreenChange);
                    int i = 0;
                    dbCommand.Parameters.AddWithValue(parameterList[i++], RowCount++);
                    dbCommand.Parameters.AddWithValue(parameterList[i++], alarmID);
                    dbCommand.Parameters.AddWithValue(parameterList[i++], "ScreenChange");
                    dbCommand.Parameters.AddWithValue(parameterList[i++], actionInfo.ActionEnable ? "True" : "False");
                    // Three special codes are written as words. Any other value is written as the
                    // number itself.
                    switch (actionInfo.ScreenChange)
                    {
                        case (int)EventScreenChangeUDAction.Power_Up_Screen:
                            dbCommand.Parameters.AddWithValue(parameterList[i++], "Power Up Screen");
                            break;
                        case (int)EventScreenChangeUDAction.Forward_Screen:
                            dbCommand.Parameters.AddWithValue(parameterList[i++], "Forward Screen");
                            break;
                        case (int)EventScreenChangeUDAction.Previous_Screen:
                            dbCommand.Parameters.AddWithValue(parameterList[i++], "Previous Screen");
                            break;
                        default:
                            dbCommand.Parameters.AddWithValue(parameterList[i++], actionInfo.ScreenChange);
                            break;
                    }
                    dbCommand.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    ex.ToString();
                    return false;
                }
            }
            actionIndex++;
            return true;
        }

        /// <summary>
        /// Writes a message-box action row: icon name, nine title parts and nine text parts. Title
        /// and text must each split into at least nine tab-separated parts before the condition row
        /// is written.
        /// </summary>
        private bool WriteEventActionInfo_MessageBox(EventActionInfo_MessageBox actionInfo, EventInfo eventInfo, ref int actionIndex, ref List<string> parameterList, ref bool isWriteCondition)
        {
            if (actionInfo == null)
            {
                return false;
            }

            string[] stringArrayTitle = actionInfo.Title.Split('\t');
            if (stringArrayTitle.Count() < 9)
            {
                return false;
            }
            string[] stringArrayText = actionInfo.Text.Split('\t');
            if (stringArrayText.Count() < 9)
            {
                return false;
            }

            if (isWriteCondition == false)
            {
                isWriteCondition = WriteEventConditionInfo(eventInfo, ref parameterList);
            }
            if (isWriteCondition == false)
            {
                return false;
            }

            using (OleDbCommand dbCommand = dbConnection.CreateCommand())
            {
                try
                {
                    dbCommand.Transaction = dbTransaction;

                    string alarmID = actionInfo.AlarmID.ToString() + "-" + actionIndex.ToString("00");
                    string icon = "";
                    // Icon codes 1 to 3 get their own names. Code 0 and any unknown code are both
                    // exported as "INFORMATION".
                    switch (actionInfo.Icon)
                    {
                        case 1:
                            icon = "QUESTION";
                            break;
                        case 2:
                            icon = "EXCLAMATION";
                            break;
                        case 3:
                            icon = "ERROR";
                            break;
                        case 0:
                        default:
                            icon = "INFORMATION";
                            break;
                    }

                    dbCommand.CommandText = MakeInsertFullTableCommand(ref parameterList, 0, ColumnMax_MessageBox);
                    int i = 0;
                    dbCommand.Parameters.AddWithValue(parameterList[i++], RowCount++);
                    dbCommand.Parameters.AddWithValue(parameterList[i++], alarmID);
                    dbCommand.Parameters.AddWithValue(parameterList[i++], "MessageBox");
                    dbCommand.Parameters.AddWithValue(parameterList[i++], actionInfo.ActionEnable ? "True" : "False");
                    dbCommand.Parameters.AddWithValue(parameterList[i++], icon);
                    for (int j = 0; j < 9; j++)
                    {
                        dbCommand.Parameters.AddWithValue(parameterList[i++]
                            , stringArrayTitle[j]);
                    }
                    // As with mail, the titles are written raw and only the body texts are decoded
                    // for export.
                    for (int j = 0; j < 9; j++)
                    {
                        dbCommand.Parameters.AddWithValue(parameterList[i++]
                            , EmbeddedStruct.DecodeEmbeddedText_ForExport(stringArrayText[j], _manageLIB));
                    }
                    dbCommand.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    ex.ToString();
                    return false;
                }
            }
            actionIndex++;
            return true;
        }

        /// <summary>
        /// Writes a math action row with the result tag name, the Hex or Dec mode and the formula
        /// in its export form. It uses the same condition-first and numbering rules.
        /// </summary>
        private bool WriteEventActionInfo_Math(EventActionInfo_Math actionInfo, EventInfo eventInfo, ref int actionIndex, ref List<string> parameterList, ref bool isWriteCondition)
        {
            if (actionInfo == null)
            {
                return false;
            }

            if (isWriteCondition == false)
            {
                isWriteCondition = WriteEventConditionInfo(eventInfo, ref parameterList);
            }
            if (isWriteCondition == false)
            {
                return false;
            }

            using (OleDbCommand dbCommand = dbConnection.CreateCommand())
            {
                try
                {
                    dbCommand.Transaction = dbTransaction;

                    string alarmID = actionInfo.AlarmID.ToString() + "-" + actionIndex.ToString("00");

                    string tagName = _manageLIB.GetTagNameFromID(actionInfo.TagID);
                    string errorFlagTagName = _manageLIB.GetTagNameFromID(actionInfo.ErrorFlagTagID);
                    string errorCodeTagName = _manageLIB.GetTagNameFromID(actionInfo.ErrorCodeTagID);
                    // The stored formula is converted by UIMathTextBox.ParseFormulaForExport
                    // before it is written, so the sheet shows that converted form.
                    string formula = UIMathTextBox.ParseFormulaForExport(_manageLIB, actionInfo.Formula);
                    // The mode is written as the text "Hex" when IsHexMode is set and "Dec"
                    // otherwise.
                    string dataType = actionInfo.IsHexMode ? "Hex" : "Dec";

                    dbCommand.CommandText = MakeInsertFullTableCommand(ref parameterList, 0, ColumnMax_Math);
                    int i = 0;
                    dbCommand.Parameters.AddWithValue(parameterList[i++], RowCount++);
                    dbCommand.Parameters.AddWithValue(parameterList[i++], alarmID);
                    dbCommand.Parameters.AddWithValue(parameterList[i++], "Math");
                    dbCommand.Parameters.AddWithValue(parameterList[i++], actionInfo.ActionEnable ? "True" : "False");
                    dbCommand.Parameters.AddWithValue(parameterList[i++], tagName);
                    dbCommand.Parameters.AddWithValue(parameterList[i++], dataType);
                    dbCommand.Parameters.AddWithValue(parameterList[i++], formula);
                    dbCommand.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    ex.ToString();
                    return false;
                }
            }
            actionIndex++;
            return true;
        }

        /// <summary>
        /// Builds an INSERT for columns start to end, both included, with one ? per column. For
        /// example, (0, 8) names [No] through [Field5] and gives nine placeholders. Callers must
        /// then add exactly end - start + 1 values in column order.
        /// </summary>
        private string MakeInsertFullTableCommand(ref List<string> parameterList, int start, int end)
        {
            StringBuilder commandText = new StringBuilder();
            try
            {
                commandText.Append("INSERT INTO [");
                commandText.Append(TempTableName);
                commandText.Append("] (");
                for (int i = start; i <= end; i++)
                {
                    if (i > start)
                    {
                        commandText.Append(", ");
                    }

                    commandText.Append(parameterList[i]);
                }
                commandText.Append(") VALUES(");
                for (int i = start; i <= end; i++)
                {
                    if (i > start)
                    {
                        commandText.Append(", ");
                    }

                    commandText.Append("?");
                }
                commandText.Append(");");
            }
            catch (Exception ex)
            {
                // An index past the end of parameterList lands here, and the method returns an
                // empty command text instead of throwing.
                ex.ToString();
                return "";
            }

            return commandText.ToString();
        }

        /// <summary>
        /// Writes one header row per selected action type, in this fixed order. The same flags
        /// decide which data rows WriteEventInfo2FullTable writes, so every exported action type
        /// has its labels above the data.
        /// </summary>
        private void WriteActionHeader(ExportEventActionTypeArgs actionTypeArgs, ref List<string> parameterList)
        {
            if (actionTypeArgs.Action_Alarm == true)
            {
                WriteActionHeader_Alarm(ref parameterList);
            }

            if (actionTypeArgs.Action_Tag == true)
            {
                WriteActionHeader_Tag(ref parameterList);
            }

            if (actionTypeArgs.Action_TagCopy == true)
            {
                WriteActionHeader_TagCopy(ref parameterList);
            }

            if (actionTypeArgs.Action_Sound == true)
            {
                WriteActionHeader_Sound(ref parameterList);
            }

            if (actionTypeArgs.Action_ScreenCapture == true)
            {
                WriteActionHeader_ScreenCapture(ref parameterList);
            }

            if (actionTypeArgs.Action_Mail == true)
            {
                WriteActionHeader_Mail(ref parameterList);
            }

            if (actionTypeArgs.Action_FTP == true)
            {
                WriteActionHeader_FTP(ref parameterList);
            }

            if (actionTypeArgs.Action_Backlight == true)
            {
                WriteActionHeader_Backlight(ref parameterList);
            }

            if (actionTypeArgs.Action_ScreenChange == true)
            {
                WriteActionHeader_ScreenChange(ref parameterList);
            }

            if (actionTypeArgs.Action_MessageBox == true)
            {
                WriteActionHeader_MessageBox(ref parameterList);
            }

            if (actionTypeArgs.Action_Math == true)
            {
                WriteActionHeader_Math(ref parameterList);
            }
        }

        /// <summary>
        /// Labels the alarm action columns. The value order must match WriteEventActionInfo_Alarm
        /// one-for-one, since both fill indexes 0 to ColumnMax_Alarm.
        /// </summary>
        private void WriteActionHeader_Alarm(ref List<string> parameterList)
        {
            using (OleDbCommand dbCommand = dbConnection.CreateCommand())
            {
                try
                {
                    dbCommand.Transaction = dbTransaction;
                    int i = 0;

                    dbCommand.CommandText = MakeInsertFullTableCommand(ref parameterList, 0, ColumnMax_Alarm);

                    dbCommand.Parameters.AddWithValue(parameterList[i++], RowCount++);

                    // Header rows leave [EventNo] empty. Only data rows carry IDs such as 12-01.
                    dbCommand.Parameters.AddWithValue(parameterList[i++], "");
                    dbCommand.Parameters.AddWithValue(parameterList[i++], "Alarm");
                    // "Valid" sits in the [EventName] column because action data rows put their
                    // enable flag there.
                    dbCommand.Parameters.AddWithValue(parameterList[i++], "Valid");
                    dbCommand.Parameters.AddWithValue(parameterList[i++], "Text1");
                    dbCommand.Parameters.AddWithValue(parameterList[i++], "Text2");
                    dbCommand.Parameters.AddWithValue(parameterList[i++], "Text3");
                    dbCommand.Parameters.AddWithValue(parameterList[i++], "Text4");
                    dbCommand.Parameters.AddWithValue(parameterList[i++], "Text5");
                    dbCommand.Parameters.AddWithValue(parameterList[i++], "Text6");
                    dbCommand.Parameters.AddWithValue(parameterList[i++], "Text7");
                    dbCommand.Parameters.AddWithValue(parameterList[i++], "Text8");
                    dbCommand.Parameters.AddWithValue(parameterList[i++], "Text9");
                    dbCommand.Parameters.AddWithValue(parameterList[i++], "Log");
                    dbCommand.Parameters.AddWithValue(parameterList[i++], "Confirmation");
                    dbCommand.Parameters.AddWithValue(parameterList[i++], "AlarmSave");
                    dbCommand.Parameters.AddWithValue(parameterList[i++], "AlarmDisplay");
                    dbCommand.Parameters.AddWithValue(parameterList[i++], "AlarmTextColor");
                    dbCommand.Parameters.AddWithValue(parameterList[i++], "AlarmBackColor");
                    dbCommand.Parameters.AddWithValue(parameterList[i++], "AlarmTextBlink");
                    dbCommand.Parameters.AddWithValue(parameterList[i++], "AlarmBackBlink");
                    dbCommand.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    // A failed header insert just leaves out that header row. The data rows of
                    // that type are still written.
                    ex.ToString();
                }
            }
        }

        /// <summary>
        /// Labels the ten tag action columns in the order WriteEventActionInfo_Tag fills them.
        /// "DataType" here labels the display-format column.
        /// </summary>
        private void WriteActionHeader_Tag(ref List<string> parameterList)
        {
            using (OleDbCommand dbCommand = dbConnection.CreateCommand())
            {
                try
                {
                    dbCommand.Transaction = dbTransaction;
                    int i = 0;

                    dbCommand.CommandText = MakeInsertFullTableCommand(ref parameterList, 0, ColumnMax_Tag);

                    dbCommand.Parameters.AddWithValue(parameterList[i++], RowCount++);

                    dbCommand.Parameters.AddWithValue(parameterList[i++], "");
                    dbCommand.Parameters.AddWithValue(parameterList[i++], "Tag");
                    dbCommand.Parameters.AddWithValue(parameterList[i++], "Valid");
                    dbCommand.Parameters.AddWithValue(parameterList[i++], "TagName");
                    dbCommand.Parameters.AddWithValue(parameterList[i++], "TagDataType");
                    dbCommand.Parameters.AddWithValue(parameterList[i++], "WriteState");
                    dbCommand.Parameters.AddWithValue(parameterList[i++], "WriteValue");
                    dbCommand.Parameters.AddWithValue(parameterList[i++], "DataType");
                    dbCommand.Parameters.AddWithValue(parameterList[i++], "ByteSwap");
                    dbCommand.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    ex.ToString();
                }
            }
        }

        /// <summary>
        /// Labels the ten tag-copy action columns in the order WriteEventActionInfo_TagCopy fills
        /// them.
        /// </summary>
        private void WriteActionHeader_TagCopy(ref List<string> parameterList)
        {
            using (OleDbCommand dbCommand = dbConnection.CreateCommand())
            {
                try
                {
                    dbCommand.Transaction = dbTransaction;
                    int i = 0;

                    dbCommand.CommandText = MakeInsertFullTableCommand(ref parameterList, 0, ColumnMax_TagCopy);

                    dbCommand.Parameters.AddWithValue(parameterList[i++], RowCount++);

                    dbCommand.Parameters.AddWithValue(parameterList[i++], "");
                    dbCommand.Parameters.AddWithValue(parameterList[i++], "TagCopy");
                    dbCommand.Parameters.AddWithValue(parameterList[i++], "Valid");
                    dbCommand.Parameters.AddWithValue(parameterList[i++], "SrcTagName");
                    dbCommand.Parameters.AddWithValue(parameterList[i++], "SrcTagDataType");
                    dbCommand.Parameters.AddWithValue(parameterList[i++], "DstTagName");
                    dbCommand.Parameters.AddWithValue(parameterList[i++], "DstTagDataType");
                    dbCommand.Parameters.AddWithValue(parameterList[i++], "SrcByteSwap");
                    dbCommand.Parameters.AddWithValue(parameterList[i++], "DstByteSwap");
                    dbCommand.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    ex.ToString();
                }
            }
        }

        /// <summary>
        /// Labels the six sound action columns in the order WriteEventActionInfo_Sound fills them.
        /// </summary>
        private void WriteActionHeader_Sound(ref List<string> parameterList)
        {
            using (OleDbCommand dbCommand = dbConnection.CreateCommand())
            {
                try
                {
                    dbCommand.Transaction = dbTransaction;
                    int i = 0;

                    dbCommand.CommandText = MakeInsertFullTableCommand(ref parameterList, 0, ColumnMax_Sound);

                    dbCommand.Parameters.AddWithValue(parameterList[i++], RowCount++);

                    dbCommand.Parameters.AddWithValue(parameterList[i++], "");
                    dbCommand.Parameters.AddWithValue(parameterList[i++], "Sound");
                    dbCommand.Parameters.AddWithValue(parameterList[i++], "Valid");
                    dbCommand.Parameters.AddWithValue(parameterList[i++], "SoundFile");
                    dbCommand.Parameters.AddWithValue(parameterList[i++], "SoundRepeat");
                    dbCommand.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    ex.ToString();
                }
            }
        }

        /// <summary>
        /// Labels the six screen-capture action columns in the order
        /// WriteEventActionInfo_ScreenCapture fills them.
        /// </summary>
        private void WriteActionHeader_ScreenCapture(ref List<string> parameterList)
        {
            using (OleDbCommand dbCommand = dbConnection.CreateCommand())
            {
                try
                {
                    dbCommand.Transaction = dbTransaction;
                    int i = 0;

                    dbCommand.CommandText = MakeInsertFullTableCommand(ref parameterList, 0, ColumnMax_ScreenCapture);

                    dbCommand.Parameters.AddWithValue(parameterList[i++], RowCount++);

                    dbCommand.Parameters.AddWithValue(parameterList[i++], "");
                    dbCommand.Parameters.AddWithValue(parameterList[i++], "ScreenCapture");
                    dbCommand.Parameters.AddWithValue(parameterList[i++], "Valid");
                    dbCommand.Parameters.AddWithValue(parameterList[i++], "ScreenNumber");
                    dbCommand.Parameters.AddWithValue(parameterList[i++], "SaveFileName");
                    dbCommand.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    ex.ToString();
                }
            }
        }

        /// <summary>
        /// Labels all 24 mail action columns. Titles 1 to 9 and messages 1 to 9 fall on the same
        /// indexes that WriteEventActionInfo_Mail fills from the tab-split parts.
        /// </summary>
        private void WriteActionHeader_Mail(ref List<string> parameterList)
        {
            using (OleDbCommand dbCommand = dbConnection.CreateCommand())
            {
                try
                {
                    dbCommand.Transaction = dbTransaction;
                    int i = 0;

                    dbCommand.CommandText = MakeInsertFullTableCommand(ref parameterList, 0, ColumnMax_Mail);

                    dbCommand.Parameters.AddWithValue(parameterList[i++], RowCount++);

                    dbCommand.Parameters.AddWithValue(parameterList[i++], "");
                    dbCommand.Parameters.AddWithValue(parameterList[i++], "Mail");
                    dbCommand.Parameters.AddWithValue(parameterList[i++], "Valid");
                    dbCommand.Parameters.AddWithValue(parameterList[i++], "SendAddress");
                    dbCommand.Parameters.AddWithValue(parameterList[i++], "Title1");
                    dbCommand.Parameters.AddWithValue(parameterList[i++], "Title2");
                    dbCommand.Parameters.AddWithValue(parameterList[i++], "Title3");
                    dbCommand.Parameters.AddWithValue(parameterList[i++], "Title4");
                    dbCommand.Parameters.AddWithValue(parameterList[i++], "Title5");
                    dbCommand.Parameters.AddWithValue(parameterList[i++], "Title6");
                    dbCommand.Parameters.AddWithValue(parameterList[i++], "Title7");
                    dbCommand.Parameters.AddWithValue(parameterList[i++], "Title8");
                    dbCommand.Parameters.AddWithValue(parameterList[i++], "Title9");
                    dbCommand.Parameters.AddWithValue(parameterList[i++], "Message1");
                    dbCommand.Parameters.AddWithValue(parameterList[i++], "Message2");
                    dbCommand.Parameters.AddWithValue(parameterList[i++], "Message3");
                    dbCommand.Parameters.AddWithValue(parameterList[i++], "Message4");
                    dbCommand.Parameters.AddWithValue(parameterList[i++], "Message5");
                    dbCommand.Parameters.AddWithValue(parameterList[i++], "Message6");
                    dbCommand.Parameters.AddWithValue(parameterList[i++], "Message7");
                    dbCommand.Parameters.AddWithValue(parameterList[i++], "Message8");
                    dbCommand.Parameters.AddWithValue(parameterList[i++], "Message9");
                    dbCommand.Parameters.AddWithValue(parameterList[i++], "AttachedFileInfo");
                    dbCommand.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    ex.ToString();
                }
            }
        }

        /// <summary>
        /// Labels the six FTP action columns in the order WriteEventActionInfo_FTP fills them.
        /// </summary>
        private void WriteActionHeader_FTP(ref List<string> parameterList)
        {
            using (OleDbCommand dbCommand = dbConnection.CreateCommand())
            {
                try
                {
                    dbCommand.Transaction = dbTransaction;
                    int i = 0;

                    dbCommand.CommandText = MakeInsertFullTableCommand(ref parameterList, 0, ColumnMax_FTP);

                    dbCommand.Parameters.AddWithValue(parameterList[i++], RowCount++);

                    dbCommand.Parameters.AddWithValue(parameterList[i++], "");
                    dbCommand.Parameters.AddWithValue(parameterList[i++], "FTP");
                    dbCommand.Parameters.AddWithValue(parameterList[i++], "Valid");
                    dbCommand.Parameters.AddWithValue(parameterList[i++], "SendAddress");
                    dbCommand.Parameters.AddWithValue(parameterList[i++], "SendFileInfo");
                    dbCommand.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    ex.ToString();
                }
            }
        }

        /// <summary>
        /// Labels the five backlight action columns. Both [EventType] and [Field1] read
        /// "Backlight".
        /// </summary>
        private void WriteActionHeader_Backlight(ref List<string> parameterList)
        {
            using (OleDbCommand dbCommand = dbConnection.CreateCommand())
            {
                try
                {
                    dbCommand.Transaction = dbTransaction;
                    int i = 0;

                    dbCommand.CommandText = MakeInsertFullTableCommand(ref parameterList, 0, ColumnMax_Backlight);

                    dbCommand.Parameters.AddWithValue(parameterList[i++], RowCount++);

                    dbCommand.Parameters.AddWithValue(parameterList[i++], "");
                    dbCommand.Parameters.AddWithValue(parameterList[i++], "Backlight");
                    dbCommand.Parameters.AddWithValue(parameterList[i++], "Valid");
                    dbCommand.Parameters.AddWithValue(parameterList[i++], "Backlight");
                    dbCommand.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    ex.ToString();
                }
            }
        }

        /// <summary>
        /// Labels the five screen-change action columns. Both [EventType] and [Field1] read
        /// "ScreenChange".
        /// </summary>
        private void WriteActionHeader_ScreenChange(ref List<string> parameterList)
        {
            using (OleDbCommand dbCommand = dbConnection.CreateCommand())
            {
                try
                {
                    dbCommand.Transaction = dbTransaction;
                    int i = 0;

                    dbCommand.CommandText = MakeInsertFullTableCommand(ref parameterList, 0, ColumnMax_ScreenChange);

                    dbCommand.Parameters.AddWithValue(parameterList[i++], RowCount++);

                    dbCommand.Parameters.AddWithValue(parameterList[i++], "");
                    dbCommand.Parameters.AddWithValue(parameterList[i++], "ScreenChange");
                    dbCommand.Parameters.AddWithValue(parameterList[i++], "Valid");
                    dbCommand.Parameters.AddWithValue(parameterList[i++], "ScreenChange");
                    dbCommand.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    ex.ToString();
                }
            }
        }

        /// <summary>
        /// Labels the 23 message-box action columns in the order WriteEventActionInfo_MessageBox
        /// fills them.
        /// </summary>
        private void WriteActionHeader_MessageBox(ref List<string> parameterList)
        {
            using (OleDbCommand dbCommand = dbConnection.CreateCommand())
            {
                try
                {
                    dbCommand.Transaction = dbTransaction;
                    int i = 0;

                    dbCommand.CommandText = MakeInsertFullTableCommand(ref parameterList, 0, ColumnMax_MessageBox);

                    dbCommand.Parameters.AddWithValue(parameterList[i++], RowCount++);

                    dbCommand.Parameters.AddWithValue(parameterList[i++], "");
                    dbCommand.Parameters.AddWithValue(parameterList[i++], "MessageBox");
                    dbCommand.Parameters.AddWithValue(parameterList[i++], "Valid");
                    dbCommand.Parameters.AddWithValue(parameterList[i++], "Icon");
                    dbCommand.Parameters.AddWithValue(parameterList[i++], "Title1");
                    dbCommand.Parameters.AddWithValue(parameterList[i++], "Title2");
                    dbCommand.Parameters.AddWithValue(parameterList[i++], "Title3");
                    dbCommand.Parameters.AddWithValue(parameterList[i++], "Title4");
                    dbCommand.Parameters.AddWithValue(parameterList[i++], "Title5");
                    dbCommand.Parameters.AddWithValue(parameterList[i++], "Title6");
                    dbCommand.Parameters.AddWithValue(parameterList[i++], "Title7");
                    dbCommand.Parameters.AddWithValue(parameterList[i++], "Title8");
                    dbCommand.Parameters.AddWithValue(parameterList[i++], "Title9");
                    dbCommand.Parameters.AddWithValue(parameterList[i++], "Text1");
                    dbCommand.Parameters.AddWithValue(parameterList[i++], "Text2");
                    dbCommand.Parameters.AddWithValue(parameterList[i++], "Text3");
                    dbCommand.Parameters.AddWithValue(parameterList[i++], "Text4");
                    dbCommand.Parameters.AddWithValue(parameterList[i++], "Text5");
                    dbCommand.Parameters.AddWithValue(parameterList[i++], "Text6");
                    dbCommand.Parameters.AddWithValue(parameterList[i++], "Text7");
                    dbCommand.Parameters.AddWithValue(parameterList[i++], "Text8");
                    dbCommand.Parameters.AddWithValue(parameterList[i++], "Text9");
                    dbCommand.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    ex.ToString();
                }
            }
        }

        /// <summary>
        /// Labels the seven math action columns in the order WriteEventActionInfo_Math fills them.
        /// </summary>
        private void WriteActionHeader_Math(ref List<string> parameterList)
        {
            using (OleDbCommand dbCommand = dbConnection.CreateCommand())
            {
                try
                {
                    dbCommand.Transaction = dbTransaction;
                    int i = 0;

                    dbCommand.CommandText = MakeInsertFullTableCommand(ref parameterList, 0, ColumnMax_Math);

                    dbCommand.Parameters.AddWithValue(parameterList[i++], RowCount++);

                    dbCommand.Parameters.AddWithValue(parameterList[i++], "");
                    dbCommand.Parameters.AddWithValue(parameterList[i++], "Math");
                    dbCommand.Parameters.AddWithValue(parameterList[i++], "Valid");
                    dbCommand.Parameters.AddWithValue(parameterList[i++], "TagName");
                    dbCommand.Parameters.AddWithValue(parameterList[i++], "DataType");
                    dbCommand.Parameters.AddWithValue(parameterList[i++], "Formula");
                    dbCommand.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    ex.ToString();
                }
            }
        }

        /// <summary>
        /// Copies the temp table into the workbook at the path made from savePath, fileName and
        /// fileType. It uses a Jet SELECT INTO with an Excel 8.0 target and a sheet named EventMgr.
        /// Every column except [No] is selected, and [No] is used only for ordering. A failure
        /// shows the error message and returns false.
        /// </summary>
        private bool ExportEventExecute(string savePath, string fileName, ExportFileType fileType, ref List<string> parameterList)
        {
            bool result = false;
            string tempFilePath = GetSavePath(savePath, fileName, fileType);
            try
            {
                using (OleDbCommand dbCommand = dbConnection.CreateCommand())
                {
                    dbCommand.Transaction = dbTransaction;
                    StringBuilder commandText = new StringBuilder();
                    commandText.Append("SELECT ");
                    // The loop starts at 1, so the row number column is left out of the sheet. For
                    // the full layout it selects [EventNo] through [Field23].
                    for (int j = 1; j < parameterList.Count; j++)
                    {
                        if (j > 1)
                        {
                            commandText.Append(",");
                        }

                        commandText.Append(parameterList[j]);
                    }
                    commandText.Append(" INTO [");
                    // The bracketed "Excel 8.0; Database=path" prefix makes the provider write to
                    // a workbook file, not to a table in the open database.
                    commandText.Append("Excel 8.0; Database=" + tempFilePath);
                    commandText.Append("].[" + "EventMgr" + "]");
                    commandText.Append(" FROM [" + TempTableName + "]");
                    // Ordering by [No] puts the rows in the order they were inserted: headers and
                    // marker first, then the events, the blank rows and the end row last.
                    commandText.Append(" ORDER BY " + parameterList[0] + ";");

                    dbCommand.CommandText = commandText.ToString();
                    dbCommand.ExecuteNonQuery();
                    result = true;
                }
            }
            catch (Exception ex)
            {
                _manageLIB.ErrorMessageBox_OK(ex.Message);
            }
            return result;
        }

        /// <summary>
        /// This form selects every column, [No] included, and does not order the rows. Any
        /// exception is dropped without a message, and the method returns false.
        /// </summary>
        private bool ExportEventExecute(string savePath, string fileName, ExportFileType fileType)
        {
            bool result = false;
            string tempFilePath = GetSavePath(savePath, fileName, fileType);
            try
            {
                using (OleDbCommand dbCommand = dbConnection.CreateCommand())
                {
                    dbCommand.Transaction = dbTransaction;
                    StringBuilder commandText = new StringBuilder();
                    commandText.Append("SELECT * INTO [");
                    commandText.Append("Excel 8.0; Database=" + tempFilePath);
                    commandText.Append("].[" + "EventMgr" + "]");
                    commandText.Append(" FROM [" + TempTableName + "]");
                    commandText.Append(";");

                    dbCommand.CommandText = commandText.ToString();
                    dbCommand.ExecuteNonQuery();
                    result = true;
                }
            }
            catch (Exception ex)
            {
                ex.ToString();
            }
            return result;
        }
        #endregion
    }
}
