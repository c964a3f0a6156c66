/*
 * Reads and writes the Event Manager's events through OleDb and lists the trend-graph logs and
 * screen captures that mail and FTP actions can send. Loading reads the events first, then builds
 * each event's condition object from its stored EventType and fills it from the condition tables.
 * It then reads every action-settings table into one map keyed by ActionID and attaches the
 * entries to events in AlarmAction's order. Saving runs in one transaction that empties every
 * event table and inserts each event anew, so the committed tables hold exactly the dictionary
 * passed in. The read helpers turn DBNull into 0, "" or false, and Bool stores flags as 0 or 1.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Linq;
using Editor;
using PPGLIB_Managed;

namespace Manage_EventManager
{
    /// <summary>
    /// The Event Manager's events in the project database (ProjectDatabase.sql): AlarmEvent holds
    /// the events, AlarmConditionTag/Time/Screen/TagCombination their conditions, AlarmAction their
    /// actions in order (ActionID = AlarmID * 100 + ActionNo, ActionNo from 1) and one table per
    /// kind of action (AlarmActionAlarm, AlarmActionMail, ...) the action's settings by ActionID.
    /// A text per language is one column per language (Text1 to Text9); a bool is 0 or 1.
    /// </summary>
    public static class EventManage
    {
        //言語の数 (言語ごとの文字列の列)
        internal const int LANGUAGE_COUNT = 9;

        //トレンドグラフの「ログデータを保存する」とオブジェクト名のプロパティ
        private const ushort DISPID_SAVELOGDATA = 5347;
        /// <summary>
        /// Property ids passed to ManagedLibrary.EZH_Direct_GetPropBool and
        /// EZH_Direct_GetPropString in LoadLogObjectList, together with OBJECT_TYPE and the
        /// object's property data.
        /// </summary>
        private const ushort DISPID_OBJECTNAME = 25078;
        private const byte OBJECT_TYPE = 1;

        //アクションの種類 (AlarmAction.ActionType)
        private enum ActionType
        {
            /// <summary>
            /// These numbers are the values stored in AlarmAction.ActionType. GetActionType maps
            /// each action class to one of them, and loading drops an action whose stored number
            /// differs from its class's number, so renumbering breaks existing projects.
            /// </summary>
            Alarm = 0,
            Tag = 1,
            TagCopy = 2,
            Sound = 3,
            ScreenCapture = 4,
            Mail = 5,
            FTP = 6,
            Backlight = 7,
            ScreenChange = 8,
            MessageBox = 9,
            Math = 10,
        }

        /// <summary>
        /// The tables SaveEventDictonary empties before writing. A new event or action table must
        /// be added here, or its old rows would survive a save and be read back into unrelated
        /// ActionIDs.
        /// </summary>
        private static readonly string[] EventTables =
        {
            "AlarmEvent", "AlarmConditionTag", "AlarmConditionTime", "AlarmConditionScreen", "AlarmConditionTagCombination",
            "AlarmAction", "AlarmActionAlarm", "AlarmActionTag", "AlarmActionTagCopy", "AlarmActionSound", "AlarmActionScreenCapture",
            "AlarmActionMail", "AlarmActionFTP", "AlarmActionBacklight", "AlarmActionScreenChange", "AlarmActionMsgBox", "AlarmActionMath",
        };

        #region load

        /// <summary>
        /// The project's events by event number; null when the database cannot be read.
        /// </summary>
        public static Dictionary<int, EventInfo> LoadEventDictonary(string connectionString)
        {
            // Filled first with bare events so that LoadConditions and LoadActions can attach
            // conditions and actions by AlarmID; rows in those tables whose AlarmID has no event
            // here are ignored.
            Dictionary<int, EventInfo> eventDict = new Dictionary<int, EventInfo>();
            try
            {
                using (OleDbConnection dbConnection = new OleDbConnection(connectionString))
                {
                    // One connection serves all the queries of the load; each reader is disposed
                    // before the next query runs.
                    dbConnection.Open();

                    using (OleDbCommand dbCommand = dbConnection.CreateCommand())
                    {
                        dbCommand.CommandText = "SELECT [AlarmID], [EventName], [EventType] FROM [AlarmEvent] ORDER BY [AlarmID];";
                        using (OleDbDataReader dbReader = dbCommand.ExecuteReader())
                        {
                            while (dbReader.Read())
                            {
                                EventInfo eventInfo = new EventInfo();
                                eventInfo.AlarmID = ReadInt(dbReader["AlarmID"]);
                                eventInfo.EventName = ReadString(dbReader["EventName"]);
                                eventInfo.EventType = ReadInt(dbReader["EventType"]);
                                // Keyed by AlarmID; if two rows share an AlarmID, the later row
                                // replaces the earlier event.
                                eventDict[eventInfo.AlarmID] = eventInfo;
                            }
                        }
                    }

                    // Conditions are attached before actions, and both need the events already in
                    // eventDict.
                    LoadConditions(dbConnection, eventDict);
                    LoadActions(dbConnection, eventDict);

                    dbConnection.Close();
                }
            }
            catch (Exception ex)
            {
                // Any failure, such as an unopenable database or a column value Convert cannot
                // turn into a number, ends the whole load and yields null, not a partly filled
                // dictionary.
                ex.ToString();
                return null;
            }
            return eventDict;
        }

        /// <summary>
        /// Creates each event's condition from its stored EventType, then copies the rows of the
        /// four condition tables into these objects. A row is used only when the event exists and
        /// its condition has the matching class.
        /// </summary>
        private static void LoadConditions(OleDbConnection dbConnection, Dictionary<int, EventInfo> eventDict)
        {
            foreach (EventInfo eventInfo in eventDict.Values)
            {
                // An unknown EventType, such as -1, leaves ConditionInfo null, and every condition
                // row for that event is then skipped.
                switch (eventInfo.EventType)
                {
                    case 0:
                        eventInfo.ConditionInfo = new EventConditionInfo_Tag();
                        break;
                    case 1:
                        eventInfo.ConditionInfo = new EventConditionInfo_Time();
                        break;
                    case 2:
                        eventInfo.ConditionInfo = new EventConditionInfo_Screen();
                        break;
                    case 3:
                        eventInfo.ConditionInfo = new EventConditionInfo_TagCombination();
                        break;
                }
                if (eventInfo.ConditionInfo != null)
                    eventInfo.ConditionInfo.AlarmID = eventInfo.AlarmID;
            }

            // ConditionNo 0: the tag condition; 1 to 4: the tag conditions of a tag combination
            ReadRows(dbConnection, "SELECT [AlarmID], [ConditionNo], [TagID], [AlarmState], [ExprString], [LimitMin], [LimitMax] FROM [AlarmConditionTag];", dbReader =>
            {
                // ConditionNo picks the target: 0 is the plain tag condition, 1 to 4 are the slots
                // of a tag combination. For example, ConditionNo 3 goes to TagTriggerList[2],
                // condition C.
                EventInfo eventInfo;
                if (!eventDict.TryGetValue(ReadInt(dbReader["AlarmID"]), out eventInfo))
                    return;
                int conditionNo = ReadInt(dbReader["ConditionNo"]);
                EventConditionInfo_Tag conditionInfo = null;
                // A ConditionNo 0 row for a combination event, or a ConditionNo above 0 for a tag
                // event, finds no target here and is dropped.
                if (conditionNo == 0)
                    conditionInfo = eventInfo.ConditionInfo as EventConditionInfo_Tag;
                else if (conditionNo > 0 && eventInfo.ConditionInfo is EventConditionInfo_TagCombination)
                {
                    EventConditionInfo_Tag[] list = ((EventConditionInfo_TagCombination)eventInfo.ConditionInfo).TagTriggerList;
                    // TagTriggerList has four slots, always created by the combination's
                    // constructor, so ConditionNo 5 or more is ignored. A slot with no row keeps
                    // its default tag condition.
                    if (conditionNo <= list.Length)
                        conditionInfo = list[conditionNo - 1];
                }
                if (conditionInfo == null)
                    return;
                // The tag conditions of a combination are separate objects, so each gets the event
                // number as well.
                conditionInfo.AlarmID = eventInfo.AlarmID;
                conditionInfo.TagID = ReadShort(dbReader["TagID"]);
                conditionInfo.AlarmState = ReadBool(dbReader["AlarmState"]);
                conditionInfo.ExprString = ReadString(dbReader["ExprString"]);
                conditionInfo.LimitMin = ReadDouble(dbReader["LimitMin"]);
                conditionInfo.LimitMax = ReadDouble(dbReader["LimitMax"]);
            });

            // Date/time settings are applied only to an event whose condition is
            // EventConditionInfo_Time; a row for any other event is ignored, and a second row for
            // the same event overwrites the first.
            ReadRows(dbConnection, "SELECT [AlarmID], [Week], [StartTime], [EndTime], [AllDayEvent], [EveryHour], [EveryMin] FROM [AlarmConditionTime];", dbReader =>
            {
                // FindCondition returns null both for a missing event and for a condition of
                // another class.
                EventConditionInfo_Time conditionInfo = FindCondition<EventConditionInfo_Time>(eventDict, dbReader["AlarmID"]);
                if (conditionInfo == null)
                    return;
                conditionInfo.Week = ReadInt(dbReader["Week"]);
                conditionInfo.StartTime = ReadString(dbReader["StartTime"]);
                conditionInfo.EndTime = ReadString(dbReader["EndTime"]);
                conditionInfo.AllDayEvent = ReadBool(dbReader["AllDayEvent"]);
                conditionInfo.EveryHour = ReadInt(dbReader["EveryHour"]);
                conditionInfo.EveryMin = ReadInt(dbReader["EveryMin"]);
            });

            ReadRows(dbConnection, "SELECT [AlarmID], [ScreenNumber], [WhenScreenIs] FROM [AlarmConditionScreen];", dbReader =>
            {
                EventConditionInfo_Screen conditionInfo = FindCondition<EventConditionInfo_Screen>(eventDict, dbReader["AlarmID"]);
                if (conditionInfo == null)
                    return;
                conditionInfo.ScreenNumber = ReadInt(dbReader["ScreenNumber"]);
                conditionInfo.WhenScreenIs = ReadInt(dbReader["WhenScreenIs"]);
            });

            // Only the combination type is stored here; its tag conditions come from
            // AlarmConditionTag rows with ConditionNo 1 to 4, read above.
            ReadRows(dbConnection, "SELECT [AlarmID], [CombinationType] FROM [AlarmConditionTagCombination];", dbReader =>
            {
                EventConditionInfo_TagCombination conditionInfo = FindCondition<EventConditionInfo_TagCombination>(eventDict, dbReader["AlarmID"]);
                if (conditionInfo == null)
                    return;
                conditionInfo.CombinationType = ReadInt(dbReader["CombinationType"]);
            });
        }

        /// <summary>
        /// Looks up the event by the row's AlarmID (DBNull reads as 0) and returns its condition
        /// cast to T, or null when either is missing or of another type.
        /// </summary>
        private static T FindCondition<T>(Dictionary<int, EventInfo> eventDict, object alarmID) where T : EventConditionInfo
        {
            EventInfo eventInfo;
            return eventDict.TryGetValue(ReadInt(alarmID), out eventInfo) ? eventInfo.ConditionInfo as T : null;
        }

        /// <summary>
        /// Works in two passes. The first reads each kind's settings table into actions by
        /// ActionID, without knowing the event. The second walks AlarmAction and hands each setting
        /// to its event in ActionNo order.
        /// </summary>
        private static void LoadActions(OleDbConnection dbConnection, Dictionary<int, EventInfo> eventDict)
        {
            // the settings of each kind of action, by ActionID
            Dictionary<int, EventActionInfo> actions = new Dictionary<int, EventActionInfo>();

            // SELECT * is read by column name, so extra columns in the table do no harm, but a
            // column missing from a table makes the indexer throw and the whole load return null.
            ReadRows(dbConnection, "SELECT * FROM [AlarmActionAlarm];", dbReader =>
            {
                EventActionInfo_Alarm actionInfo = new EventActionInfo_Alarm();
                // The nine columns Text1 to Text9 become one string, each text followed by '\t'.
                actionInfo.Text = ReadLanguageText(dbReader, "Text");
                actionInfo.Log = ReadBool(dbReader["Log"]);
                actionInfo.Confirmation = ReadBool(dbReader["Confirmation"]);
                actionInfo.AlarmSave = ReadBool(dbReader["AlarmSave"]);
                actionInfo.AlarmDisplay = ReadBool(dbReader["AlarmDisplay"]);
                actionInfo.AlarmTextColor = ReadInt(dbReader["AlarmTextColor"]);
                actionInfo.AlarmBackColor = ReadInt(dbReader["AlarmBackColor"]);
                actionInfo.AlarmTextBlink = ReadBool(dbReader["AlarmTextBlink"]);
                actionInfo.AlarmBackBlink = ReadBool(dbReader["AlarmBackBlink"]);
                // If one ActionID appears in more than one settings table, the table read later
                // replaces the earlier entry, and the type check below then decides whether it is
                // used.
                actions[ReadInt(dbReader["ActionID"])] = actionInfo;
            });

            ReadRows(dbConnection, "SELECT * FROM [AlarmActionTag];", dbReader =>
            {
                EventActionInfo_Tag actionInfo = new EventActionInfo_Tag();
                actionInfo.TagID = ReadShort(dbReader["TagID"]);
                actionInfo.WriteState = ReadBool(dbReader["WriteState"]);
                actionInfo.WriteValue = ReadString(dbReader["WriteValue"]);
                actionInfo.DataType = ReadInt(dbReader["DataType"]);
                actionInfo.ByteSwap = ReadBool(dbReader["ByteSwap"]);
                actions[ReadInt(dbReader["ActionID"])] = actionInfo;
            });

            ReadRows(dbConnection, "SELECT * FROM [AlarmActionTagCopy];", dbReader =>
            {
                EventActionInfo_TagCopy actionInfo = new EventActionInfo_TagCopy();
                actionInfo.SrcTagID = ReadShort(dbReader["SrcTagID"]);
                actionInfo.DstTagID = ReadShort(dbReader["DstTagID"]);
                actionInfo.SrcByteSwap = ReadBool(dbReader["SrcByteSwap"]);
                actionInfo.DstByteSwap = ReadBool(dbReader["DstByteSwap"]);
                actions[ReadInt(dbReader["ActionID"])] = actionInfo;
            });

            ReadRows(dbConnection, "SELECT * FROM [AlarmActionSound];", dbReader =>
            {
                EventActionInfo_Sound actionInfo = new EventActionInfo_Sound();
                actionInfo.SoundFile = ReadString(dbReader["SoundFile"]);
                actionInfo.SoundRepeat = ReadInt(dbReader["SoundRepeat"]);
                actions[ReadInt(dbReader["ActionID"])] = actionInfo;
            });

            ReadRows(dbConnection, "SELECT * FROM [AlarmActionScreenCapture];", dbReader =>
            {
                // EventActionInfo_ScreenCapture is not defined among these files; only the three
                // properties set here are used.
                EventActionInfo_ScreenCapture actionInfo = new EventActionInfo_ScreenCapture();
                actionInfo.ScreenNumber = ReadInt(dbReader["ScreenNumber"]);
                // SaveFileName resets IsDateTime, so the flag is set after it
                actionInfo.SaveFileName = ReadString(dbReader["SaveFileName"]);
                // Must follow the SaveFileName assignment, as the comment above says.
                actionInfo.IsDateTime = ReadBool(dbReader["IsDateTime"]);
                actions[ReadInt(dbReader["ActionID"])] = actionInfo;
            });

            ReadRows(dbConnection, "SELECT * FROM [AlarmActionMail];", dbReader =>
            {
                EventActionInfo_Mail actionInfo = new EventActionInfo_Mail();
                actionInfo.SendAddress = ReadString(dbReader["SendAddress"]);
                actionInfo.Title = ReadLanguageText(dbReader, "Title");
                actionInfo.Message = ReadLanguageText(dbReader, "Message");
                actionInfo.AttachedFileInfo = ReadString(dbReader["AttachedFileInfo"]);
                actions[ReadInt(dbReader["ActionID"])] = actionInfo;
            });

            ReadRows(dbConnection, "SELECT * FROM [AlarmActionFTP];", dbReader =>
            {
                EventActionInfo_FTP actionInfo = new EventActionInfo_FTP();
                actionInfo.SendAddress = ReadString(dbReader["SendAddress"]);
                actionInfo.SendFileInfo = ReadString(dbReader["SendFileInfo"]);
                actions[ReadInt(dbReader["ActionID"])] = actionInfo;
            });

            ReadRows(dbConnection, "SELECT * FROM [AlarmActionBacklight];", dbReader =>
            {
                EventActionInfo_Backlight actionInfo = new EventActionInfo_Backlight();
                actionInfo.Backlight = ReadBool(dbReader["Backlight"]);
                actions[ReadInt(dbReader["ActionID"])] = actionInfo;
            });

            ReadRows(dbConnection, "SELECT * FROM [AlarmActionScreenChange];", dbReader =>
            {
                EventActionInfo_ScreenChange actionInfo = new EventActionInfo_ScreenChange();
                actionInfo.ScreenChange = ReadInt(dbReader["ScreenChange"]);
                actions[ReadInt(dbReader["ActionID"])] = actionInfo;
            });

            ReadRows(dbConnection, "SELECT * FROM [AlarmActionMsgBox];", dbReader =>
            {
                EventActionInfo_MessageBox actionInfo = new EventActionInfo_MessageBox();
                actionInfo.Icon = ReadInt(dbReader["Icon"]);
                actionInfo.Title = ReadLanguageText(dbReader, "Title");
                actionInfo.Text = ReadLanguageText(dbReader, "Text");
                actions[ReadInt(dbReader["ActionID"])] = actionInfo;
            });

            ReadRows(dbConnection, "SELECT * FROM [AlarmActionMath];", dbReader =>
            {
                EventActionInfo_Math actionInfo = new EventActionInfo_Math();
                actionInfo.TagID = ReadShort(dbReader["TagID"]);
                actionInfo.Formula = ReadString(dbReader["Formula"]);
                actionInfo.FormulaDisplay = ReadString(dbReader["FormulaDisplay"]);
                actionInfo.IsHexMode = ReadBool(dbReader["IsHexMode"]);
                // These setters are internal, so within this assembly this load is the way the
                // error tags get their values.
                actionInfo.ErrorFlagTagID = ReadShort(dbReader["ErrorFlagTagID"]);
                actionInfo.ErrorCodeTagID = ReadShort(dbReader["ErrorCodeTagID"]);
                actions[ReadInt(dbReader["ActionID"])] = actionInfo;
            });

            // the actions of each event in their order; a kind that does not match its settings is left out
            ReadRows(dbConnection, "SELECT [ActionID], [AlarmID], [ActionType], [ActionEnable] FROM [AlarmAction] ORDER BY [AlarmID], [ActionNo];", dbReader =>
            {
                // The ORDER BY makes AddAction receive an event's actions in ActionNo order, so
                // GetActionInfo(i) follows the stored numbering even when ActionNo has gaps.
                EventInfo eventInfo;
                EventActionInfo actionInfo;
                // Drops the row when the event, the settings or a matching kind is missing. For
                // example, ActionID 1203 found in AlarmActionMail gives kind 5; if AlarmAction
                // says 6 (FTP), the action is not added.
                if (!eventDict.TryGetValue(ReadInt(dbReader["AlarmID"]), out eventInfo)
                    || !actions.TryGetValue(ReadInt(dbReader["ActionID"]), out actionInfo)
                    || GetActionType(actionInfo) != ReadInt(dbReader["ActionType"]))
                    return;
                // AlarmID and ActionEnable come from AlarmAction, not from the settings table.
                actionInfo.AlarmID = eventInfo.AlarmID;
                actionInfo.ActionEnable = ReadBool(dbReader["ActionEnable"]);
                eventInfo.AddAction(actionInfo);
            });
        }

        #endregion

        #region save

        /// <summary>
        /// Replaces the project's events with eventDict (one transaction; on an error nothing is
        /// changed and the exception is passed on). Each event's type is set from its condition.
        /// </summary>
        public static void SaveEventDictonary(Dictionary<int, EventInfo> eventDict, string connectionString)
        {
            // If any statement throws before Commit, disposing the uncommitted transaction rolls
            // it back, so the deletes are undone as well.
            using (OleDbConnection dbConnection = new OleDbConnection(connectionString))
            {
                dbConnection.Open();
                using (OleDbTransaction dbTransaction = dbConnection.BeginTransaction())
                {
                    using (OleDbCommand dbCommand = dbConnection.CreateCommand())
                    {
                        // Each command on this connection must carry the transaction; Insert sets
                        // it for every INSERT too.
                        dbCommand.Transaction = dbTransaction;
                        foreach (string table in EventTables)
                        {
                            dbCommand.CommandText = "DELETE FROM [" + table + "];";
                            dbCommand.ExecuteNonQuery();
                        }
                    }

                    // Events are inserted in ascending key order. The AlarmID written is
                    // eventInfo.AlarmID, not the dictionary key.
                    List<int> keyList = eventDict.Keys.ToList();
                    keyList.Sort();
                    foreach (int key in keyList)
                    {
                        // All rows of one event (event, condition, actions) are written together
                        // before the next event starts.
                        SaveEvent(dbConnection, dbTransaction, eventDict[key]);
                    }

                    dbTransaction.Commit();
                }
                dbConnection.Close();
            }
        }

        /// <summary>
        /// Writes one event: its AlarmEvent row, the row(s) of its condition and one AlarmAction
        /// row plus one settings row per action.
        /// </summary>
        private static void SaveEvent(OleDbConnection dbConnection, OleDbTransaction dbTransaction, EventInfo eventInfo)
        {
            int alarmID = eventInfo.AlarmID;
            // Updates EventType on the passed event so that the stored type matches the
            // condition's class; LoadConditions relies on that type to choose the class. A null
            // condition stores -1 and no condition row.
            eventInfo.SetEventType();
            Insert(dbConnection, dbTransaction, "AlarmEvent", new string[] { "AlarmID", "EventName", "EventType" }
                , new object[] { alarmID, eventInfo.EventName ?? "", eventInfo.EventType });

            EventConditionInfo conditionInfo = eventInfo.ConditionInfo;
            if (conditionInfo is EventConditionInfo_Tag)
            {
                // ConditionNo 0 marks the single tag condition; combination conditions use 1 to 4.
                SaveCondition_Tag(dbConnection, dbTransaction, alarmID, 0, (EventConditionInfo_Tag)conditionInfo);
            }
            else if (conditionInfo is EventConditionInfo_Time)
            {
                EventConditionInfo_Time timeInfo = (EventConditionInfo_Time)conditionInfo;
                Insert(dbConnection, dbTransaction, "AlarmConditionTime"
                    , new string[] { "AlarmID", "Week", "StartTime", "EndTime", "AllDayEvent", "EveryHour", "EveryMin" }
                    , new object[] { alarmID, timeInfo.Week, timeInfo.StartTime ?? "", timeInfo.EndTime ?? "", Bool(timeInfo.AllDayEvent), timeInfo.EveryHour, timeInfo.EveryMin });
            }
            else if (conditionInfo is EventConditionInfo_Screen)
            {
                EventConditionInfo_Screen screenInfo = (EventConditionInfo_Screen)conditionInfo;
                Insert(dbConnection, dbTransaction, "AlarmConditionScreen", new string[] { "AlarmID", "ScreenNumber", "WhenScreenIs" }
                    , new object[] { alarmID, screenInfo.ScreenNumber, screenInfo.WhenScreenIs });
            }
            else if (conditionInfo is EventConditionInfo_TagCombination)
            {
                EventConditionInfo_TagCombination combinationInfo = (EventConditionInfo_TagCombination)conditionInfo;
                Insert(dbConnection, dbTransaction, "AlarmConditionTagCombination", new string[] { "AlarmID", "CombinationType" }
                    , new object[] { alarmID, combinationInfo.CombinationType });
                // Only the first ConditionNum slots are written. For example, CombinationType 5
                // ((A and B) or C) gives 3, so rows with ConditionNo 1, 2 and 3. An unknown type
                // gives 0, so no tag rows.
                for (int i = 0; i < combinationInfo.ConditionNum; i++)
                {
                    // A null slot is skipped, leaving a gap in ConditionNo; on load that slot
                    // keeps a default tag condition.
                    if (combinationInfo.TagTriggerList[i] != null)
                        SaveCondition_Tag(dbConnection, dbTransaction, alarmID, i + 1, combinationInfo.TagTriggerList[i]);
                }
            }

            for (int i = 0; i < eventInfo.ActionCount; i++)
            {
                // Action numbers start at 1 and follow the list position. A null or unknown action
                // is skipped by SaveAction, but the numbers of the actions after it still advance.
                SaveAction(dbConnection, dbTransaction, alarmID, i + 1, eventInfo.GetActionInfo(i));
            }
        }

        /// <summary>
        /// Writes one AlarmConditionTag row. TagID is widened to int and a null ExprString is
        /// stored as "".
        /// </summary>
        private static void SaveCondition_Tag(OleDbConnection dbConnection, OleDbTransaction dbTransaction, int alarmID, int conditionNo, EventConditionInfo_Tag conditionInfo)
        {
            Insert(dbConnection, dbTransaction, "AlarmConditionTag"
                , new string[] { "AlarmID", "ConditionNo", "TagID", "AlarmState", "ExprString", "LimitMin", "LimitMax" }
                , new object[] { alarmID, conditionNo, (int)conditionInfo.TagID, Bool(conditionInfo.AlarmState), conditionInfo.ExprString ?? "", conditionInfo.LimitMin, conditionInfo.LimitMax });
        }

        //アクション (種類の分からないものは書かない)
        private static void SaveAction(OleDbConnection dbConnection, OleDbTransaction dbTransaction, int alarmID, int actionNo, EventActionInfo actionInfo)
        {
            // -1 for null or for a class GetActionType does not know; such an action gets neither
            // an AlarmAction row nor a settings row.
            int actionType = GetActionType(actionInfo);
            if (actionType < 0)
                return;
            // For example, event 12, action 3 gives ActionID 1203. Loading matches settings to
            // AlarmAction rows by this value only.
            int actionID = alarmID * 100 + actionNo;
            Insert(dbConnection, dbTransaction, "AlarmAction", new string[] { "ActionID", "AlarmID", "ActionNo", "ActionType", "ActionEnable" }
                , new object[] { actionID, alarmID, actionNo, actionType, Bool(actionInfo.ActionEnable) });

            // Columns and values are built as parallel lists, index for index, because Insert
            // binds values by position.
            List<string> columns = new List<string>() { "ActionID" };
            List<object> values = new List<object>() { actionID };
            string table = "";
            switch ((ActionType)actionType)
            {
                case ActionType.Alarm:
                    {
                        EventActionInfo_Alarm info = (EventActionInfo_Alarm)actionInfo;
                        table = "AlarmActionAlarm";
                        // Adds the nine columns Text1 to Text9 from the tab-separated Text.
                        AddLanguageText(columns, values, "Text", info.Text);
                        columns.AddRange(new string[] { "Log", "Confirmation", "AlarmSave", "AlarmDisplay", "AlarmTextColor", "AlarmBackColor", "AlarmTextBlink", "AlarmBackBlink" });
                        values.AddRange(new object[] { Bool(info.Log), Bool(info.Confirmation), Bool(info.AlarmSave), Bool(info.AlarmDisplay)
                            , info.AlarmTextColor, info.AlarmBackColor, Bool(info.AlarmTextBlink), Bool(info.AlarmBackBlink) });
                    }
                    break;
                case ActionType.Tag:
                    {
                        EventActionInfo_Tag info = (EventActionInfo_Tag)actionInfo;
                        table = "AlarmActionTag";
                        columns.AddRange(new string[] { "TagID", "WriteState", "WriteValue", "DataType", "ByteSwap" });
                        values.AddRange(new object[] { (int)info.TagID, Bool(info.WriteState), info.WriteValue ?? "", info.DataType, Bool(info.ByteSwap) });
                    }
                    break;
                case ActionType.TagCopy:
                    {
                        EventActionInfo_TagCopy info = (EventActionInfo_TagCopy)actionInfo;
                        table = "AlarmActionTagCopy";
                        columns.AddRange(new string[] { "SrcTagID", "DstTagID", "SrcByteSwap", "DstByteSwap" });
                        values.AddRange(new object[] { (int)info.SrcTagID, (int)info.DstTagID, Bool(info.SrcByteSwap), Bool(info.DstByteSwap) });
                    }
                    break;
                case ActionType.Sound:
                    {
                        EventActionInfo_Sound info = (EventActionInfo_Sound)actionInfo;
                        table = "AlarmActionSound";
                        columns.AddRange(new string[] { "SoundFile", "SoundRepeat" });
                        values.AddRange(new object[] { info.SoundFile ?? "", info.SoundRepeat });
                    }
                    break;
                case ActionType.ScreenCapture:
                    {
                        EventActionInfo_ScreenCapture info = (EventActionInfo_ScreenCapture)actionInfo;
                        table = "AlarmActionScreenCapture";
                        columns.AddRange(new string[] { "ScreenNumber", "SaveFileName", "IsDateTime" });
                        values.AddRange(new object[] { info.ScreenNumber, info.SaveFileName ?? "", Bool(info.IsDateTime) });
                    }
                    break;
                case ActionType.Mail:
                    {
                        EventActionInfo_Mail info = (EventActionInfo_Mail)actionInfo;
                        table = "AlarmActionMail";
                        columns.Add("SendAddress");
                        values.Add(info.SendAddress ?? "");
                        AddLanguageText(columns, values, "Title", info.Title);
                        AddLanguageText(columns, values, "Message", info.Message);
                        columns.Add("AttachedFileInfo");
                        values.Add(info.AttachedFileInfo ?? "");
                    }
                    break;
                case ActionType.FTP:
                    {
                        EventActionInfo_FTP info = (EventActionInfo_FTP)actionInfo;
                        table = "AlarmActionFTP";
                        columns.AddRange(new string[] { "SendAddress", "SendFileInfo" });
                        values.AddRange(new object[] { info.SendAddress ?? "", info.SendFileInfo ?? "" });
                    }
                    break;
                case ActionType.Backlight:
                    table = "AlarmActionBacklight";
                    columns.Add("Backlight");
                    values.Add(Bool(((EventActionInfo_Backlight)actionInfo).Backlight));
                    break;
                case ActionType.ScreenChange:
                    table = "AlarmActionScreenChange";
                    columns.Add("ScreenChange");
                    values.Add(((EventActionInfo_ScreenChange)actionInfo).ScreenChange);
                    break;
                case ActionType.MessageBox:
                    {
                        EventActionInfo_MessageBox info = (EventActionInfo_MessageBox)actionInfo;
                        table = "AlarmActionMsgBox";
                        columns.Add("Icon");
                        values.Add(info.Icon);
                        AddLanguageText(columns, values, "Title", info.Title);
                        AddLanguageText(columns, values, "Text", info.Text);
                    }
                    break;
                case ActionType.Math:
                    {
                        EventActionInfo_Math info = (EventActionInfo_Math)actionInfo;
                        table = "AlarmActionMath";
                        columns.AddRange(new string[] { "TagID", "Formula", "FormulaDisplay", "IsHexMode", "ErrorFlagTagID", "ErrorCodeTagID" });
                        values.AddRange(new object[] { (int)info.TagID, info.Formula ?? "", info.FormulaDisplay ?? "", Bool(info.IsHexMode), (int)info.ErrorFlagTagID, (int)info.ErrorCodeTagID });
                    }
                    break;
            }
            // Every known action type sets table in the switch above, and an unknown type has
            // already returned.
            Insert(dbConnection, dbTransaction, table, columns.ToArray(), values.ToArray());
        }

        /// <summary>
        /// The first matching 'is' test wins, so a class derived from one of these is stored as
        /// that kind.
        /// </summary>
        private static int GetActionType(EventActionInfo actionInfo)
        {
            if (actionInfo is EventActionInfo_Alarm) return (int)ActionType.Alarm;
            if (actionInfo is EventActionInfo_Tag) return (int)ActionType.Tag;
            if (actionInfo is EventActionInfo_TagCopy) return (int)ActionType.TagCopy;
            if (actionInfo is EventActionInfo_Sound) return (int)ActionType.Sound;
            if (actionInfo is EventActionInfo_ScreenCapture) return (int)ActionType.ScreenCapture;
            if (actionInfo is EventActionInfo_Mail) return (int)ActionType.Mail;
            if (actionInfo is EventActionInfo_FTP) return (int)ActionType.FTP;
            if (actionInfo is EventActionInfo_Backlight) return (int)ActionType.Backlight;
            if (actionInfo is EventActionInfo_ScreenChange) return (int)ActionType.ScreenChange;
            if (actionInfo is EventActionInfo_MessageBox) return (int)ActionType.MessageBox;
            if (actionInfo is EventActionInfo_Math) return (int)ActionType.Math;
            return -1;
        }

        #endregion

        #region send files

        /// <summary>
        /// The screen-capture actions of the events (in event and action order), whose images mail
        /// and FTP actions can send.
        /// </summary>
        public static List<EventSendFile_ScreenCapture> GetScreenCaptureActionList(Dictionary<int, EventInfo> eventDict)
        {
            // A null dictionary yields an empty list.
            List<EventSendFile_ScreenCapture> list = new List<EventSendFile_ScreenCapture>();
            if (eventDict == null)
                return list;
            // Sorted keys give the list in event order; within an event, the action number is the
            // list position plus 1.
            List<int> keyList = eventDict.Keys.ToList();
            keyList.Sort();
            foreach (int key in keyList)
            {
                EventInfo eventInfo = eventDict[key];
                for (int i = 0; i < eventInfo.ActionCount; i++)
                {
                    // Only screen-capture actions are listed, whether enabled or not.
                    EventActionInfo_ScreenCapture captureInfo = eventInfo.GetActionInfo(i) as EventActionInfo_ScreenCapture;
                    if (captureInfo != null)
                        list.Add(new EventSendFile_ScreenCapture(eventInfo.AlarmID, i + 1, captureInfo.ScreenNumber));
                }
            }
            return list;
        }

        /// <summary>
        /// Fills the lists with the line trend graphs and the PID faceplate trend graphs on the
        /// screens of screenInfoList that save their log data (the files mail and FTP actions can
        /// send).
        /// </summary>
        public static void LoadLogObjectList(ManagedLibrary manageLIB, Dictionary<int, SCREENINFO> screenInfoList
            , List<EventSendFile_ObjectFile> list_LineTrendGraph, List<EventSendFile_ObjectFile> list_PIDTrendGraph)
        {
            // Both lists are cleared first, so they hold only the objects found by this call.
            list_LineTrendGraph.Clear();
            list_PIDTrendGraph.Clear();
            // screenInfoList must not be null; its screens are visited in ascending number.
            List<int> screenList = screenInfoList.Keys.ToList();
            screenList.Sort();
            foreach (int screenNumber in screenList)
            {
                // A screen number that the editor cannot find is skipped.
                Editor.Screen screen = EditorApp.Current.FindScreen(screenNumber);
                if (screen == null)
                    continue;
                foreach (ScreenObject obj in screen.AllObjects())
                {
                    List<EventSendFile_ObjectFile> list = null;
                    // ControlName must equal "LineTrendGraph" or "PIDTrendGraph" exactly,
                    // including case; all other objects are ignored.
                    if (string.Compare(obj.ControlName, "LineTrendGraph") == 0)
                        list = list_LineTrendGraph;
                    else if (string.Compare(obj.ControlName, "PIDTrendGraph") == 0)
                        list = list_PIDTrendGraph;
                    // The object name is read only for a graph whose SaveLogData property is true;
                    // graphs not saving a log are left out of both lists.
                    if (list != null && manageLIB.EZH_Direct_GetPropBool(DISPID_SAVELOGDATA, OBJECT_TYPE, obj.ObjProperty))
                        list.Add(new EventSendFile_ObjectFile(screenNumber, manageLIB.EZH_Direct_GetPropString(DISPID_OBJECTNAME, OBJECT_TYPE, obj.ObjProperty)));
                }
            }
        }

        #endregion

        #region database

        /// <summary>
        /// Runs commandText on the open connection and calls readRow once for each row, in the
        /// order the query returns them. The reader is valid only during the call.
        /// </summary>
        private static void ReadRows(OleDbConnection dbConnection, string commandText, Action<OleDbDataReader> readRow)
        {
            using (OleDbCommand dbCommand = dbConnection.CreateCommand())
            {
                dbCommand.CommandText = commandText;
                using (OleDbDataReader dbReader = dbCommand.ExecuteReader())
                {
                    while (dbReader.Read())
                        readRow(dbReader);
                }
            }
        }

        /// <summary>
        /// Builds "INSERT INTO [table] ([a], [b]) VALUES (?, ?);" with one placeholder per column.
        /// Values must be in the same order as columns, and each array must have as many items as
        /// the other.
        /// </summary>
        private static void Insert(OleDbConnection dbConnection, OleDbTransaction dbTransaction, string table, string[] columns, object[] values)
        {
            using (OleDbCommand dbCommand = dbConnection.CreateCommand())
            {
                dbCommand.Transaction = dbTransaction;
                // Table and column names are joined into the text directly; only the values go in
                // as parameters.
                dbCommand.CommandText = "INSERT INTO [" + table + "] ([" + string.Join("], [", columns) + "]) VALUES ("
                    + string.Join(", ", Enumerable.Repeat("?", columns.Length).ToArray()) + ");";
                // "?" is bound by position
                for (int i = 0; i < columns.Length; i++)
                    dbCommand.Parameters.AddWithValue("[" + columns[i] + "]", values[i]);
                // Runs inside the caller's transaction, so a failing insert leaves the whole save
                // to be rolled back.
                dbCommand.ExecuteNonQuery();
            }
        }

        //言語ごとの文字列 (各言語の後に '\t') を列 name1 から name9 に
        private static void AddLanguageText(List<string> columns, List<object> values, string name, string text)
        {
            // A stored text such as "Hi\tHallo\t" splits into "Hi", "Hallo" and "". Text1 gets
            // "Hi", Text2 "Hallo" and Text3 to Text9 "". Pieces after the ninth, including the
            // trailing empty one of a full nine-language text, are not written.
            string[] texts = (text ?? "").Split('\t');
            for (int i = 0; i < LANGUAGE_COUNT; i++)
            {
                columns.Add(name + (i + 1).ToString());
                values.Add(i < texts.Length ? texts[i] : "");
            }
        }

        /// <summary>
        /// The reverse of AddLanguageText: name1 to name9 joined with a '\t' after each. A null
        /// column gives an empty text, so all-null columns give nine tabs, as EmptyLanguageText
        /// does.
        /// </summary>
        private static string ReadLanguageText(OleDbDataReader dbReader, string name)
        {
            string text = "";
            for (int i = 0; i < LANGUAGE_COUNT; i++)
                text += ReadString(dbReader[name + (i + 1).ToString()]) + "\t";
            return text;
        }

        /// <summary>
        /// Flags are stored as 0 or 1; ReadBool accepts any nonzero value as true.
        /// </summary>
        private static int Bool(bool value)
        {
            return value ? 1 : 0;
        }

        private static string ReadString(object value)
        {
            // DBNull and null become "", so loaded strings are never null.
            return (value == null || value is DBNull) ? "" : value.ToString();
        }

        private static int ReadInt(object value)
        {
            // Convert.ToInt32 rounds a fractional value to the nearest integer, ties to even (2.5
            // gives 2). A text that is no number throws, and that ends LoadEventDictonary with
            // null.
            return (value == null || value is DBNull) ? 0 : Convert.ToInt32(value);
        }

        private static short ReadShort(object value)
        {
            // A value outside -32768 to 32767 makes Convert.ToInt16 throw an OverflowException.
            return (value == null || value is DBNull) ? (short)0 : Convert.ToInt16(value);
        }

        private static bool ReadBool(object value)
        {
            // Goes through ReadInt, so DBNull is false and, for example, -1 is true.
            return ReadInt(value) != 0;
        }

        private static double ReadDouble(object value)
        {
            // DBNull becomes 0, so a limit left empty in the table reads as 0.
            return (value == null || value is DBNull) ? 0d : Convert.ToDouble(value);
        }

        #endregion
    }
}
