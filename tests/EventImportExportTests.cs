/*
 * Round-trips event definitions through the event Excel export and import. Each test seeds a
 * project from the Project XML and SQL rows, then describes its events by reflection and exports
 * them with Manage_ExportEvent. Some tests then edit cells of the written sheet with NPOI. The
 * file is imported into a freshly opened project, and the descriptions or the error log are
 * compared. Import watches open forms with a Windows Forms timer so that it can read and close the
 * error viewer if one appears. Descriptions are sorted by event number, so two projects' events
 * line up in sequence.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using EventInfo = Manage_EventManager.EventInfo;
using System.Windows.Forms;
using Editor;
using Manage_EventManager;
using Manage_ImportExport;
using Microsoft.Data.Sqlite;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using PPGLIB_Managed;
using Xunit;

namespace Tests
{
    public class EventImportExportTests
    {
        const string Project = @"<Project name='Events'>
  <Language index='0' name='English' font='Arial'/>
  <Language index='1' name='Deutsch' font='Arial'/>
  <Device id='0' name='System' protocol='0'/>
  <Device id='1' name='Internal' protocol='0'/>
  <Device id='2' name='PLC' protocol='100'/>
  <Tag id='2' name='Run' device='1' type='0'/>
  <Tag id='3' name='Counter' device='1' type='4'/>
  <Tag id='4' name='Speed' device='1' type='7'/>
  <Tag id='5' name='Operator_Message' device='1' type='8' count='20'/>
  <Tag id='6' name='Motor' device='2' type='0' memory='0x' address='1'/>
  <Tag id='7' name='Level' device='2' type='5' memory='4x' address='100'/>
  <Tag id='8' name='Pressure' device='2' type='7' memory='4x' address='200'/>
  <Tag id='9' name='Door_Open' device='2' type='0' memory='1x' address='5'/>
  <Tag id='10' name='Setpoint' device='2' type='3' memory='4x' address='300'/>
  <Tag id='11' name='Total' device='1' type='2'/>
  <Tag id='12' name='Hours' device='1' type='6'/>
  <Tag id='13' name='Batch' device='1' type='1'/>
  <Screen number='1' name='Main'/>
  <Screen number='2' name='Settings'/>
</Project>";

        // Events of every condition kind and every action type (the sample's, shortened).
        const string Events = @"
INSERT INTO AlarmEvent VALUES (10, 'Pressure high', 0);
INSERT INTO AlarmEvent VALUES (11, 'Door open', 0);
INSERT INTO AlarmEvent VALUES (13, 'Shift start', 1);
INSERT INTO AlarmEvent VALUES (14, 'Settings opened', 2);
INSERT INTO AlarmEvent VALUES (15, 'Pump check', 3);
INSERT INTO AlarmEvent VALUES (16, 'Weekend report', 1);
INSERT INTO AlarmConditionTag VALUES (10, 0, 8, 0, '5', 80, 0);
INSERT INTO AlarmConditionTag VALUES (11, 0, 9, 1, '0', 0, 0);
INSERT INTO AlarmConditionTime VALUES (13, 62, '7:00', '17:30', 0, 1, 30);
INSERT INTO AlarmConditionScreen VALUES (14, 2, 1);
INSERT INTO AlarmConditionTagCombination VALUES (15, 5);
INSERT INTO AlarmConditionTag VALUES (15, 1, 6, 1, '0', 0, 0);
INSERT INTO AlarmConditionTag VALUES (15, 2, 4, 0, '1', 100, 1500);
INSERT INTO AlarmConditionTag VALUES (15, 3, 7, 0, '6', 20, 0);
INSERT INTO AlarmConditionTime VALUES (16, 65, '0:00', '23:59', 1, 12, 0);
INSERT INTO AlarmAction VALUES (1001, 10, 1, 0, 1);
INSERT INTO AlarmAction VALUES (1002, 10, 2, 3, 1);
INSERT INTO AlarmAction VALUES (1003, 10, 3, 7, 1);
INSERT INTO AlarmAction VALUES (1004, 10, 4, 8, 0);
INSERT INTO AlarmAction VALUES (1101, 11, 1, 0, 0);
INSERT INTO AlarmAction VALUES (1102, 11, 2, 9, 1);
INSERT INTO AlarmAction VALUES (1103, 11, 3, 1, 1);
INSERT INTO AlarmAction VALUES (1301, 13, 1, 1, 1);
INSERT INTO AlarmAction VALUES (1302, 13, 2, 10, 1);
INSERT INTO AlarmAction VALUES (1303, 13, 3, 8, 1);
INSERT INTO AlarmAction VALUES (1401, 14, 1, 4, 1);
INSERT INTO AlarmAction VALUES (1501, 15, 1, 0, 1);
INSERT INTO AlarmAction VALUES (1502, 15, 2, 2, 1);
INSERT INTO AlarmAction VALUES (1503, 15, 3, 1, 1);
INSERT INTO AlarmAction VALUES (1601, 16, 1, 5, 1);
INSERT INTO AlarmAction VALUES (1602, 16, 2, 6, 1);
INSERT INTO AlarmActionAlarm VALUES (1001, 'Pressure high: <@8> bar', 'Druck hoch: <@8> bar', '', '', '', '', '', '', '', 1, 1, 1, 1, 7, 0, 1, 0);
INSERT INTO AlarmActionAlarm VALUES (1101, 'Door open', 'Tür offen', '', '', '', '', '', '', '', 1, 0, 1, 0, 0, 3, 0, 1);
INSERT INTO AlarmActionAlarm VALUES (1501, 'Pump check', '', '', '', '', '', '', '', '', 0, 1, 0, 1, 1, 127, 0, 0);
INSERT INTO AlarmActionSound VALUES (1002, 'alarm.wav', 3);
INSERT INTO AlarmActionBacklight VALUES (1003, 1);
INSERT INTO AlarmActionScreenChange VALUES (1004, 2);
INSERT INTO AlarmActionScreenChange VALUES (1303, -2);
INSERT INTO AlarmActionMsgBox VALUES (1102, 2, 'Door', 'Tür', '', '', '', '', '', '', '', 'Setpoint is <@10>.', 'Sollwert ist <@10>.', '', '', '', '', '', '', '');
INSERT INTO AlarmActionTag VALUES (1103, 2, 1, '', 0, 0);
INSERT INTO AlarmActionTag VALUES (1301, 10, 0, '-100', 0, 1);
INSERT INTO AlarmActionTag VALUES (1503, 7, 0, '50', 3, 0);
INSERT INTO AlarmActionTagCopy VALUES (1502, 4, 8, 0, 1);
INSERT INTO AlarmActionMath VALUES (1302, 3, '<@3> + 1', '<#Counter> + 1', 0, 0, 0);
INSERT INTO AlarmActionScreenCapture VALUES (1401, 2, 'settings.jpg', 1);
INSERT INTO AlarmActionMail VALUES (1601, '1,2', 'Report', '', '', '', '', '', '', '', '', 'Level: <@7>', '', '', '', '', '', '', '', '', '2' || char(10));
INSERT INTO AlarmActionFTP VALUES (1602, '1', '1' || char(10) || '6' || char(9) || '14' || char(9) || '1' || char(9) || '2' || char(10));
";

        // The address books the mail and FTP actions send to (each project has its own).
        const string AddressBooks = @"
INSERT INTO MailAddrBook (MailAddrID, Name, MailAddress, Language) VALUES (1, 'Operator', 'operator@example.com', 0), (2, 'Maintenance', 'maintenance@example.com', 1);
INSERT INTO FTPAddrBook VALUES (1, 'Archive', 'ftp.example.com', '/reports', 1, 1, '', '');
";

        /// <summary>
        /// All eleven action-type flags are set, so export and import cover every action type;
        /// OnlyTheChosenActionTypesAreExportedAndImported passes narrower sets.
        /// </summary>
        static readonly ExportEventActionTypeArgs AllActions = new ExportEventActionTypeArgs(true, true, true, true, true, true, true, true, true, true, true);

        // Opens a project of the test's own with the given database rows; the library on it.
        static ManagedLibrary Open(string rows)
        {
            // The rows go into the database file at EA_mdbPath after Init; Described later reads
            // the events through the library's ConnectionString.
            ProjectFolder.Open(Project);
            ManagedLibrary library = new ManagedLibrary();
            library.Init(IntPtr.Zero, false);
            Execute(library, rows);
            return library;
        }

        static void Execute(ManagedLibrary library, string rows)
        {
            // All statements in rows run in one ExecuteNonQuery, since Microsoft.Data.Sqlite
            // executes a multi-statement command text statement by statement. Connection and
            // command are disposed before the test goes on.
            using (SqliteConnection connection = TagDatabase.Connect(library.EA_mdbPath))
            using (SqliteCommand command = connection.CreateCommand())
            {
                command.CommandText = rows;
                command.ExecuteNonQuery();
            }
        }

        // Exports the open project's events as the dialog does (Manage_ExportEvent), into the project's
        // folder; the file's path.
        static string Export(ManagedLibrary library, bool isSimple, ExportEventActionTypeArgs actionTypes)
        {
            // CreateDirectory does nothing when the folder exists, so repeated exports in one test
            // write into the same folder.
            string folder = Path.Combine(EditorApp.Current.Folder, "export");
            Directory.CreateDirectory(folder);
            bool result = false;
            // ShownMessages.During collects the message boxes shown while the export runs; exactly
            // the one asserted below is expected, so any other box fails the test.
            List<string> shown = ShownMessages.During(() =>
            {
                using (Manage_ExportEvent export = new Manage_ExportEvent(library))
                    result = export.Export(folder, "Events", ExportBase.ExportFileType.XLS, isSimple, actionTypes);
            });
            Assert.True(result);
            Assert.Equal(new[] { "STRING 10502" }, shown);
            // The file name follows from the "Events" name and the XLS type passed to Export.
            return Path.Combine(folder, "Events.xls");
        }

        // Imports the file as the Import Events command does: the layout from the header row, then
        // Import. Returns the log the error viewer showed ("" when the import showed its success).
        static string Import(ManagedLibrary library, string path, bool overWrite, ExportEventActionTypeArgs actionTypes)
        {
            bool isSimple = false;
            // GetFileTypeFromHeaderRow reads the header row and sets isSimple by reference, so a
            // simple-layout file is imported as simple without the test saying so.
            Assert.True(Manage_ImportEvent.GetFileTypeFromHeaderRow(library, path, ref isSimple));
            string log = null;
            // Its Tick runs on the UI thread whenever messages are pumped, including while the
            // import shows a dialog, so every 100 ms it can find the error viewer, keep its log
            // and close it.
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                // OpenForms is copied first because closing a form removes it from the live
                // collection, which would break the enumeration.
                foreach (Form form in new ArrayList(Application.OpenForms))
                {
                    if (form is Form_ImportExportErrorViewer)
                    {
                        log = ((Form_ImportExportErrorViewer)form).LogText;
                        form.Close();
                    }
                }
            };
            timer.Start();
            List<string> shown;
            try
            {
                shown = ShownMessages.During(() =>
                {
                    using (Manage_ImportEvent import = new Manage_ImportEvent(library))
                        import.Import(path, overWrite, isSimple, actionTypes);
                });
            }
            finally
            {
                // Disposed in finally so the timer also stops when the import throws, and cannot
                // fire during later tests.
                timer.Dispose();
            }
            // A null log means no error viewer opened; then only the asserted message may have
            // been shown, and "" marks a clean import. When the viewer opened, the shown messages
            // are not checked.
            if (log == null)
            {
                Assert.Equal(new[] { "STRING 10503" }, shown);
                return "";
            }
            return log;
        }

        // An event with its condition and actions as text, property by property.
        static string Describe(EventInfo eventInfo)
        {
            // The event number leads the text, so tests can filter and sort descriptions by what
            // stands before the first space.
            List<string> parts = new List<string> { eventInfo.AlarmID + " " + eventInfo.EventName, Describe(eventInfo.ConditionInfo) };
            EventConditionInfo_TagCombination combination = eventInfo.ConditionInfo as EventConditionInfo_TagCombination;
            if (combination != null)
                parts.AddRange(combination.TagTriggerList.Take(combination.ConditionNum).Select(Describe));
            for (int i = 0; i < eventInfo.ActionCount; i++)
                parts.Add(Describe(eventInfo.GetActionInfo(i)));
            return string.Join("\n", parts);
        }

        static string Describe(object info)
        {
            // Every public instance property and field takes part in the comparison without being
            // listed. Array-typed properties are dropped, since their text would only be the
            // array's type name.
            IEnumerable<string> members = info.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => !p.PropertyType.IsArray).Select(p => p.Name + "=" + p.GetValue(info))
                .Concat(info.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance).Select(f => f.Name + "=" + f.GetValue(info)));
            // Members are sorted by their text because reflection does not promise declaration
            // order; the type name prefix keeps different info classes with equal values apart.
            return info.GetType().Name + " " + string.Join(" ", members.OrderBy(m => m));
        }

        // The project's events, described.
        static string[] Described(ManagedLibrary library)
        {
            // Ordering by AlarmID lets the lists of two projects line up position by position for
            // Assert.Equal.
            return EventManage.LoadEventDictonary(library.ConnectionString).Values.OrderBy(e => e.AlarmID).Select(Describe).ToArray();
        }

        // The sheet's rows, each its cells' texts joined by '|', trailing empty cells left out.
        static List<string> Sheet(string path)
        {
            using (FileStream stream = File.OpenRead(path))
            {
                ISheet sheet = new HSSFWorkbook(stream).GetSheet("EventMgr");
                List<string> rows = new List<string>();
                // LastRowNum is the last row's index, hence <=. Rows NPOI never created come back
                // null and become "", so list positions match sheet rows.
                for (int r = 0; r <= sheet.LastRowNum; r++)
                {
                    IRow row = sheet.GetRow(r);
                    List<string> cells = new List<string>();
                    for (int c = 0; row != null && c < row.LastCellNum; c++)
                        cells.Add(row.GetCell(c) == null ? "" : row.GetCell(c).ToString());
                    // Trailing empty cells are trimmed so a row's text does not depend on how many
                    // cells exist: cells "10-00", "Pressure high", "", "" give "10-00|Pressure
                    // high".
                    rows.Add(string.Join("|", cells).TrimEnd('|'));
                }
                return rows;
            }
        }

        // Sets a cell of the row of the event number (column 0 is EventNo).
        static void SetCell(string path, string eventNo, int column, string value)
        {
            HSSFWorkbook workbook;
            using (FileStream stream = File.OpenRead(path))
                workbook = new HSSFWorkbook(stream);
            ISheet sheet = workbook.GetSheet("EventMgr");
            for (int r = 0; r <= sheet.LastRowNum; r++)
            {
                IRow row = sheet.GetRow(r);
                // Every row whose first cell's text equals eventNo exactly is changed. A missing
                // cell is created, and the value is always written as text.
                if (row != null && row.GetCell(0) != null && row.GetCell(0).ToString() == eventNo)
                    (row.GetCell(column) ?? row.CreateCell(column)).SetCellValue(value);
            }
            using (FileStream stream = File.Create(path))
                workbook.Write(stream);
        }

        static string[] Lines(string log)
        {
            // Empty entries are removed, so the length is the number of logged lines.
            return log.Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
        }

        // A column of the sheet's rows whose EventNo matches the pattern.
        static List<string> Column(List<string> sheet, string eventNo, int column)
        {
            // eventNo is a regular expression matched anywhere in the first cell unless anchored:
            // "-00$" takes each event's condition row, "^$" rows with an empty first cell. Rows
            // trimmed shorter than the column give "".
            return sheet.Select(r => r.Split('|')).Where(c => Regex.IsMatch(c[0], eventNo)).Select(c => c.Length > column ? c[column] : "").ToList();
        }

        [Fact]
        public void FullExportImportsIntoAnotherProjectAsItWas()
        {
            string[] events;
            string path;
            using (ManagedLibrary library = Open(Events + AddressBooks))
            {
                events = Described(library);
                path = Export(library, false, AllActions);
            }
            // The target has the address books but no events, so the entries the mail and FTP
            // actions refer to exist there too.
            using (ManagedLibrary library = Open(AddressBooks))
            {
                // An empty log means no error viewer opened, and only the success message Import
                // checks was shown; the descriptions must then match property for property.
                Assert.Equal("", Import(library, path, false, AllActions));
                Assert.Equal(events, Described(library));
            }
        }

        [Fact]
        public void SimpleExportImportsTheTagEventsWithTheirAlarm()
        {
            List<string> events = new List<string>();
            string path;
            using (ManagedLibrary library = Open(Events + AddressBooks))
            {
                foreach (EventInfo eventInfo in EventManage.LoadEventDictonary(library.ConnectionString).Values.OrderBy(e => e.AlarmID))
                {
                    // A tag condition and an alarm: the event with its first alarm alone.
                    if (eventInfo.ConditionInfo is EventConditionInfo_Tag && eventInfo.IsUseAction_Alarm_withDisable)
                    {
                        EventInfo simple = new EventInfo { AlarmID = eventInfo.AlarmID, EventName = eventInfo.EventName, ConditionInfo = eventInfo.ConditionInfo };
                        simple.AddAction(Enumerable.Range(0, eventInfo.ActionCount).Select(eventInfo.GetActionInfo).First(a => a is EventActionInfo_Alarm));
                        events.Add(Describe(simple));
                    }
                }
                path = Export(library, true, AllActions);
            }
            // Two of the six events have a tag condition and an alarm.
            Assert.Equal(2, events.Count);
            // Import reads the layout back from this header row.
            Assert.Equal(new[] { "EventNo", "EventName", "TagName", "TagDataType", "AlarmState" }, Sheet(path)[0].Split('|').Take(5));

            // The expected events carry only alarm actions, so a project without address books is
            // enough.
            using (ManagedLibrary library = Open(""))
            {
                Assert.Equal("", Import(library, path, false, AllActions));
                Assert.Equal(events, Described(library));
            }
        }

        [Fact]
        public void CompareTypesAndDataTypesAreTextsInTheSheetAndReadBack()
        {
            // Conditions: each compare type on a tag of each data type, a discrete tag, and a
            // compare type out of range (event 30); actions: each display type of a tag action.
            string rows = @"
INSERT INTO AlarmEvent VALUES (21, 'B32', 0), (22, 'B16', 0), (23, 'S16', 0), (24, 'S32', 0), (25, 'U16', 0), (26, 'U32', 0), (27, 'F32', 0), (28, 'F32', 0), (29, 'D', 0), (30, 'Bad', 0);
INSERT INTO AlarmConditionTag VALUES (21, 0, 11, 0, '0', 10, 90), (22, 0, 13, 0, '1', 1, 9), (23, 0, 10, 0, '2', -5, 0), (24, 0, 3, 0, '3', 5, 0),
    (25, 0, 7, 0, '4', 5, 0), (26, 0, 12, 0, '5', 5, 0), (27, 0, 4, 0, '6', 0.5, 0), (28, 0, 8, 0, '7', 5, 0), (29, 0, 2, 0, '0', 0, 0), (30, 0, 7, 0, '8', 5, 0);
INSERT INTO AlarmAction VALUES (2101, 21, 1, 1, 1), (2201, 22, 1, 1, 1), (2301, 23, 1, 1, 1), (2401, 24, 1, 1, 1), (2501, 25, 1, 1, 1), (2601, 26, 1, 1, 1),
    (2701, 27, 1, 1, 1), (2801, 28, 1, 1, 1), (2901, 29, 1, 1, 1), (3001, 30, 1, 1, 1);
INSERT INTO AlarmActionTag VALUES (2101, 13, 0, '99', 4, 0), (2201, 10, 0, '-5', 0, 0), (2301, 7, 0, '5', 1, 0), (2401, 7, 0, '5', 2, 0), (2501, 7, 0, '5', 3, 0),
    (2601, 4, 0, '0.5', 5, 0), (2701, 5, 0, 'Hello', 6, 0), (2801, 2, 1, '', 0, 0), (2901, 3, 0, '5', 0, 0), (3001, 3, 0, '5', 0, 0);
";
            string[] events;
            string path;
            using (ManagedLibrary library = Open(rows))
            {
                // Take(9) drops event 30, whose compare type is expected to be rejected on import.
                events = Described(library).Take(9).ToArray();
                path = Export(library, false, AllActions);
            }
            List<string> sheet = Sheet(path);
            // Condition rows hold the tag's data type as text in column 4, taken from the tag's
            // type in Project: event 30 is on Level, so "U16".
            Assert.Equal(new[] { "B32", "B16", "S16", "S32", "U16", "U32", "F32", "F32", "D", "U16" }, Column(sheet, "-00$", 4));
            // Rows 21 to 28 cover compare types '0' to '7' in order, and event 29's discrete tag
            // gives "OFF". Event 30's '8' has no text, so its cell is empty.
            Assert.Equal(new[] { "Outside", "Range", "=", "<>", "<", ">", "<=", ">=", "OFF", "" }, Column(sheet, "-00$", 5));
            // The texts follow the display type column of each AlarmActionTag row; 2801, on the
            // discrete Run tag, gives "Discrete".
            Assert.Equal(new[] { "BCD", "Signed Decimal", "Unsigned Decimal", "Octal", "Hex", "Floating Point", "Ascii String", "Discrete", "Signed Decimal", "Signed Decimal" },
                Column(sheet, "-01$", 7));

            // The event whose compare type has no text is logged; the rest arrive as they were.
            using (ManagedLibrary library = Open(""))
            {
                // The one log line is for event 30; the nine other events arrive exactly as they
                // were.
                Assert.Single(Lines(Import(library, path, false, AllActions)));
                Assert.Equal(events, Described(library));
            }
        }

        [Fact]
        public void RowsWithAnUnknownTagOrAWrongDataTypeAreLoggedAndTheRestImports()
        {
            string path;
            string[] events;
            using (ManagedLibrary library = Open(Events + AddressBooks))
            {
                events = Described(library);
                path = Export(library, false, AllActions);
            }
            // 10's condition names no tag of the project; 15's third tag (Level, U16) says S16.
            SetCell(path, "10-00", 3, "NoSuchTag");
            SetCell(path, "15-00", 16, "S16");

            using (ManagedLibrary library = Open(AddressBooks))
            {
                // One line for each broken event; only the first line's wording is checked.
                string[] log = Lines(Import(library, path, false, AllActions));
                Assert.Equal(2, log.Length);
                Assert.EndsWith("TagName not found.", log[0]);
                // The prefixes include the space so that "10 " matches event 10 alone and not a
                // longer number.
                Assert.Equal(events.Where(e => !e.StartsWith("10 ") && !e.StartsWith("15 ")), Described(library));
            }
        }

        [Fact]
        public void ScreenChangesToPowerUpForwardAndPreviousScreenAreNamed()
        {
            // Event 1's actions go to screens -1, -2, -3 and 2. Event 2's single action goes to
            // screen 2, and the test edits that screen before importing.
            string rows = @"
INSERT INTO AlarmEvent VALUES (1, 'Screens', 2), (2, 'Missing screen', 2);
INSERT INTO AlarmConditionScreen VALUES (1, 1, 0), (2, 1, 0);
INSERT INTO AlarmAction VALUES (101, 1, 1, 8, 1), (102, 1, 2, 8, 1), (103, 1, 3, 8, 1), (104, 1, 4, 8, 1), (201, 2, 1, 8, 1);
INSERT INTO AlarmActionScreenChange VALUES (101, -1), (102, -2), (103, -3), (104, 2), (201, 2);
";
            string path;
            using (ManagedLibrary library = Open(rows))
                path = Export(library, false, AllActions);
            // Negative screen numbers are written as names, and a real screen as its number.
            Assert.Equal(new[] { "Power Up Screen", "Forward Screen", "Previous Screen", "2" }, Column(Sheet(path), "^1-0[1-4]$", 3));
            // Project has only screens 1 and 2, so event 2 is expected to be logged and skipped.
            SetCell(path, "2-01", 3, "3");

            using (ManagedLibrary library = Open(""))
            {
                Assert.Single(Lines(Import(library, path, false, AllActions)));
                Dictionary<int, EventInfo> events = EventManage.LoadEventDictonary(library.ConnectionString);
                Assert.Equal(new[] { 1 }, events.Keys);
                // The names read back as the same negative numbers, in the same action order.
                Assert.Equal(new[] { -1, -2, -3, 2 }, Enumerable.Range(0, 4).Select(i => ((EventActionInfo_ScreenChange)events[1].GetActionInfo(i)).ScreenChange));
            }
        }

        [Fact]
        public void OnlyTheChosenActionTypesAreExportedAndImported()
        {
            string path;
            using (ManagedLibrary library = Open(Events + AddressBooks))
            {
                // Export: the headers and rows of the chosen types, numbered without gaps; an
                // event without such an action has no rows.
                List<string> sheet = Sheet(Export(library, false, new ExportEventActionTypeArgs(true, false, false, false, false, false, false, false, true, false, false)));
                // Rows with an empty first cell hold headers; apart from those starting with
                // "Event", exactly one remains per chosen action type.
                Assert.Equal(new[] { "Alarm", "ScreenChange" }, Column(sheet, "^$", 1).Where(t => t.Length > 0 && !t.StartsWith("Event")));
                // Event 10's alarm and screen change are its first and fourth actions in the
                // database, yet they become 10-01 and 10-02. Events 14 and 16, which have neither
                // type, get no rows, not even a condition row.
                Assert.Equal(new[] { "10-00", "10-01", "10-02", "11-00", "11-01", "13-00", "13-01", "15-00", "15-01" },
                    sheet.Select(r => r.Split('|')[0]).Where(n => n.Contains("-")));
                Assert.Equal(new[] { "Alarm", "ScreenChange" }, Column(sheet, "^10-0[1-9]$", 1));
                // The full export is the file imported below, so filtering on import is tested
                // apart from filtering on export.
                path = Export(library, false, AllActions);
            }

            // Import: the other actions are left out; an event left without actions is logged.
            using (ManagedLibrary library = Open(AddressBooks))
            {
                // Only alarm and tag actions are chosen; events 14 and 16 have neither and make
                // the two log lines.
                string[] log = Lines(Import(library, path, false, new ExportEventActionTypeArgs(true, true, false, false, false, false, false, false, false, false, false)));
                Assert.Equal(2, log.Length);
                Dictionary<int, EventInfo> events = EventManage.LoadEventDictonary(library.ConnectionString);
                Assert.Equal(new[] { 10, 11, 13, 15 }, events.Keys.OrderBy(k => k));
                // Event 10 keeps only its alarm, 11 and 15 their alarm and tag action, and 13 its
                // tag action.
                Assert.Equal(new[] { "Alarm", "Alarm Tag", "Tag", "Alarm Tag" }, events.Values.OrderBy(e => e.AlarmID)
                    .Select(e => string.Join(" ", Enumerable.Range(0, e.ActionCount).Select(i => e.GetActionInfo(i).ActionString))));
            }
        }

        [Fact]
        public void ExistingEventsAreReplacedOnlyWithOverwrite()
        {
            string path;
            string[] events;
            using (ManagedLibrary library = Open(Events + AddressBooks))
            {
                events = Described(library);
                path = Export(library, false, AllActions);
            }
            // The target already holds event 10, under another name and condition, and event 20,
            // which the file does not contain.
            string existing = @"
INSERT INTO AlarmEvent VALUES (10, 'Old', 2), (20, 'Other', 2);
INSERT INTO AlarmConditionScreen VALUES (10, 1, 0), (20, 1, 0);
INSERT INTO AlarmAction VALUES (1001, 10, 1, 7, 1), (2001, 20, 1, 7, 1);
INSERT INTO AlarmActionBacklight VALUES (1001, 1), (2001, 1);
";
            using (ManagedLibrary library = Open(existing + AddressBooks))
            {
                string[] before = Described(library);
                // Without overwrite, event 10 is logged once and kept as it was, while the other
                // events join event 20.
                Assert.Single(Lines(Import(library, path, false, AllActions)));
                // events.Skip(1) drops event 10, which comes first because Described sorts by
                // number; the expectation is re-sorted numerically by the number before the first
                // space.
                Assert.Equal(events.Skip(1).Concat(before).OrderBy(e => int.Parse(e.Split(' ')[0])), Described(library));

                // With overwrite, every event already present, event 10 and those the first import
                // added, is replaced without a log line.
                Assert.Equal("", Import(library, path, true, AllActions));
                // before.Skip(1) keeps only event 20 from the original target.
                Assert.Equal(events.Concat(before.Skip(1)).OrderBy(e => int.Parse(e.Split(' ')[0])), Described(library));
            }
        }
    }
}
