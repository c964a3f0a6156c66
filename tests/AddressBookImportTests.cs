/*
 * Runs the address-book, message and map imports end to end against a project opened from the XML
 * in Project, then checks the log each import shows and the rows it leaves in the project's SQLite
 * database. Each test calls Open first, and File, Workbook, Rows and Execute all take their paths
 * from EditorApp.Current. An input is written as CSV or map text by File or as an .xls sheet by
 * Workbook, then imported inside LogOf, whose timer collects and closes the log window. Rows reads
 * tables back as '|'-joined strings so whole rows can be compared exactly.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Editor;
using Manage_ImportExport;
using Microsoft.Data.Sqlite;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using PPGLIB_Managed;
using Xunit;

namespace Tests
{
    public class AddressBookImportTests
    {
        /// <summary>
        /// The three tags take IDs 1 to 3, so tags a map import adds start at 4, which is why the
        /// map tests select TagID &gt; 3. Mail_To is the internal type 8 tag the mail test accepts
        /// as ASCII, and Level is a type 5 tag on device 2 that it rejects.
        /// </summary>
        const string Project = @"<Project name='Panel'>
  <Language index='0' name='English' font='Arial'/>
  <Device id='0' name='System' protocol='0'/>
  <Device id='1' name='Internal' protocol='0'/>
  <Device id='2' name='PLC' protocol='100'/>
  <Device id='3' name='Entivity' protocol='100'/>
  <Tag id='1' name='Level' device='2' type='5' memory='4x' address='100'/>
  <Tag id='2' name='Mail_To' device='1' type='8' count='40'/>
  <Tag id='3' name='Run' device='1' type='0'/>
</Project>";

        static Project Open()
        {
            return ProjectFolder.Open(Project);
        }

        static ManagedLibrary Library()
        {
            ManagedLibrary library = new ManagedLibrary();
            library.Init(IntPtr.Zero, false);
            return library;
        }

        // Runs an import, closes the log it shows and returns the log's text ("" when it showed
        // none, but a message box).
        static string LogOf(Action import)
        {
            string log = "";
            // A WinForms timer ticks on the UI thread only while a message loop is pumping, so
            // these ticks arrive while the import has a window up. Every 100 ms a tick takes the
            // text of each open log viewer and closes it.
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                // ToList copies OpenForms first, because Close removes the form from
                // Application.OpenForms and changing a collection during foreach throws.
                foreach (Form viewer in Application.OpenForms.OfType<Form_ImportExportErrorViewer>().ToList())
                {
                    log += ((Form_ImportExportErrorViewer)viewer).LogText;
                    viewer.Close();
                }
            };
            timer.Start();
            try
            {
                ShownMessages.During(import);
            }
            finally
            {
                // Stopping in finally means an import that throws leaves no timer running to close
                // windows in later tests.
                timer.Stop();
                timer.Dispose();
            }
            return log;
        }

        static string ImportAddressBook(string path, bool containHeader)
        {
            return LogOf(() =>
            {
                // The library is created and disposed inside the action, so it is gone before
                // LogOf returns the log.
                using (ManagedLibrary library = Library())
                using (Manage_ImportAddressBook import = new Manage_ImportAddressBook(library))
                    import.Import(path, containHeader);
            });
        }

        static string ImportMessage(string path, bool overWrite)
        {
            return LogOf(() =>
            {
                using (ManagedLibrary library = Library())
                using (Manage_ImportMessage import = new Manage_ImportMessage(library))
                    import.Import(path, true, overWrite);
            });
        }

        static string File(string name, string text)
        {
            // WriteAllText replaces a file of the same name, so reusing a name starts from fresh
            // content.
            string path = Path.Combine(EditorApp.Current.Folder, name);
            System.IO.File.WriteAllText(path, text);
            return path;
        }

        // A workbook of one sheet; a cell is a number, a bool, a text, or null for none.
        static string Workbook(string name, params object[][] rows)
        {
            HSSFWorkbook workbook = new HSSFWorkbook();
            ISheet sheet = workbook.CreateSheet("Sheet1");
            for (int r = 0; r < rows.Length; r++)
            {
                IRow row = sheet.CreateRow(r);
                for (int c = 0; c < rows[r].Length; c++)
                {
                    object value = rows[r][c];
                    if (value is string)
                        row.CreateCell(c).SetCellValue((string)value);
                    else if (value is bool)
                        row.CreateCell(c).SetCellValue((bool)value);
                    else if (value != null)
                        row.CreateCell(c).SetCellValue(Convert.ToDouble(value));
                }
            }
            string path = Path.Combine(EditorApp.Current.Folder, name);
            using (FileStream stream = new FileStream(path, FileMode.Create))
                workbook.Write(stream);
            return path;
        }

        static object[] Message(int msgID, int foreColor, string text)
        {
            // Only the ID, fore color and String1 vary. The fixed values read back as in the
            // second expected Message row: back color 15, size 12, Log 1, Sound 0, an empty sound
            // file and repeat 0.
            return new object[] { msgID, foreColor, false, 15, false, 12, true, false, null, 0, text, "", "", "", "", "", "", "", "" };
        }

        /// <summary>
        /// The 19 names follow the order in which Message lays out its values, one per column.
        /// </summary>
        static readonly object[] MessageHeader = { "MsgID", "TextForeColor", "TextForeBlink", "TextBackColor", "TextBackBlink", "TextSize", "Log",
            "Sound", "SoundFile", "SoundRepeat", "String1", "String2", "String3", "String4", "String5", "String6", "String7", "String8", "String9" };

        // The rows of the project database, one string a row with the columns joined by '|'.
        static List<string> Rows(string sql)
        {
            // Each call opens its own connection. Convert.ToString turns DBNull into "", so a NULL
            // column shows as nothing between two bars, as in "…|-1|-1||".
            List<string> rows = new List<string>();
            using (SqliteConnection connection = TagDatabase.Connect(EditorApp.Current.DatabasePath))
            using (SqliteCommand command = connection.CreateCommand())
            {
                command.CommandText = sql;
                using (SqliteDataReader reader = command.ExecuteReader())
                    while (reader.Read())
                        rows.Add(string.Join("|", Enumerable.Range(0, reader.FieldCount).Select(i => Convert.ToString(reader.GetValue(i)))));
            }
            return rows;
        }

        static void Execute(string sql)
        {
            using (SqliteConnection connection = TagDatabase.Connect(EditorApp.Current.DatabasePath))
            using (SqliteCommand command = connection.CreateCommand())
            {
                // Several ';'-separated statements in one string all run, in order.
                command.CommandText = sql;
                command.ExecuteNonQuery();
            }
        }

        [Fact]
        public void AnFTPAddressBookArrivesAndARowWithoutServerNameIsLogged()
        {
            Open();
            string path = File("ftp.csv", "FTPAddrID,ServerName,ServerAddress,Path,PASV,Anonymous,ID,Password\r\n"
                + "1,Plant Server,ftp1.plant.example,/logs/line1,TRUE,FALSE,operator,secret\r\n"
                + "2,,ftp2.plant.example,/logs,FALSE,TRUE,,\r\n"
                + "3,Archive,archive.plant.example,/archive,TRUE,TRUE,,\r\n");

            string log = ImportAddressBook(path, true);

            // Only the second data row, which has no ServerName, is rejected, and it gives one log
            // line.
            Assert.Equal("STRING 10535 STRING 10606 \r\n", log);
            // "/logs/line1" is stored as "\logs\line1\", TRUE as -1 and FALSE as 0. Row 3's blank
            // ID and Password stay empty text.
            Assert.Equal(new[]
            {
                @"1|Plant Server|ftp1.plant.example|\logs\line1\|-1|0|operator|c2VjcmV0",
                @"3|Archive|archive.plant.example|\archive\|-1|-1||",
            }, Rows("SELECT * FROM FTPAddrBook ORDER BY FTPAddrID"));
            // The import's work tables must be dropped once it ends.
            Assert.Empty(Rows("SELECT name FROM sqlite_master WHERE name LIKE 'FTP_Temp%' OR name LIKE 'Mail_Temp%'"));
        }

        [Fact]
        public void AMessageFileArrivesAndANumberOutOfRangeIsLogged()
        {
            Open();
            // This row sets every field: Sound true, sound file "alarm" and repeat 2, with a tag
            // reference in two languages.
            object[] row1 = { 1, 9, false, 15, false, 12, true, true, "alarm", 2, "Level <#Level>", "Pegel <#Level>", "", "", "", "", "", "", "" };
            string path = Workbook("messages.xls", MessageHeader, row1, Message(2, 0, "Door open"), Message(1000, 0, "Too far"));

            string log = ImportMessage(path, false);

            // MsgID 1000 is the rejected row, and its ID appears inside the log line.
            Assert.Equal("PPG Error 31428 1000STRING 10536\r\n", log);
            // "alarm" gains ".wav", and "<#Level>" becomes "<@1>", Level's tag ID, in both
            // strings. Row 1000 is absent.
            Assert.Equal(new[]
            {
                "1|9|0|15|0|0|12|1|0|1|alarm.wav|2|Level <@1>|Pegel <@1>|||||||",
                "2|0|0|15|0|0|12|1|0|0||0|Door open||||||||",
            }, Rows("SELECT * FROM Message ORDER BY MsgID"));
            Assert.Empty(Rows("SELECT name FROM sqlite_master WHERE name LIKE 'ImportMessage%'"));
        }

        [Fact]
        public void AnEntityMapsTagsArriveOnTheChosenDeviceAndAnUnknownTypeIsLogged()
        {
            Open();
            // Each line after the header holds a name, a 0, a type ID and an index, and the 3
            // passed below puts every tag on device 3.
            string path = File("line.map", "RTID MAP\r\npump_run,0,1,10\r\nAXIS_POS,0,99,1\r\nTEMP,0,19,99\r\n");

            string log = LogOf(() => ImportEntivity.ImportEntivityMap(IntPtr.Zero, 3, path));

            // Type 99 has no name, so the log reads "Data Type  Not Supported." with an empty
            // name, unlike type 12 in the last test.
            Assert.Equal("1 )   -- Unable to Read\r\nReason: Tag with TagName and Address AXIS_POS,0,99,1\r\n Data Type  Not Supported.\r\nIn correct Data Type\r\n\r\n", log);
            // PUMP_RUN is upper-cased. The rejected line takes no ID, so the two tags get 4 and 5,
            // and each index lands in Address (10, 99).
            Assert.Equal(new[] { "4|PUMP_RUN|3|0|1|I|10", "5|TEMP|3|7|1|FP|99" },
                Rows("SELECT TagID, TagName, DeviceID, DataType, DataCount, MemoryType, Address FROM Tag WHERE TagID > 3 ORDER BY TagID"));
            // The editor's in-memory tag list must gain the tag too, not only the database.
            Assert.NotNull(EditorApp.Current.Tags.Find("TEMP"));
        }

        // A file whose first line is not "RTID MAP" ends at once as invalid, without tags; a
        // progress window still open after 5 s is closed as the user would and fails the test.
        [Fact]
        public void AFileThatIsNotAMapEndsAtOnceAsInvalid()
        {
            Open();
            string path = File("hello.map", "hello world\r\nA,x,1,5\r\n");
            bool leftOpen = false;
            // This 5000 ms timer ticks alongside LogOf's 100 ms one and only sets leftOpen if a
            // progress window outlives the import's first seconds.
            Timer timer = new Timer { Interval = 5000 };
            timer.Tick += (s, e) =>
            {
                foreach (Form_ImportProgress progress in Application.OpenForms.OfType<Form_ImportProgress>().ToList())
                {
                    leftOpen = true;
                    progress.Close();
                }
            };
            timer.Start();
            string log;
            try
            {
                log = LogOf(() => ImportEntivity.ImportEntivityMap(IntPtr.Zero, 3, path));
            }
            finally
            {
                timer.Dispose();
            }

            Assert.False(leftOpen);
            Assert.Equal("Import Error. Please check import file.\r\n", log);
            Assert.Empty(Rows("SELECT TagID FROM Tag WHERE TagID > 3"));
        }

        // A row whose ID is taken gets the lowest free ID, also past the rows this import adds;
        // both books without a header row (an FTP book of 6 columns, a mail book of 4).
        [Fact]
        public void NewAddressBookRowsTakeTheLowestFreeID()
        {
            Open();
            // IDs 1 and 3 are taken in FTPAddrBook and 2 in MailAddrBook before the import.
            Execute("INSERT INTO FTPAddrBook VALUES (1, 'A', 'a.example', '', 0, -1, '', ''), (3, 'C', 'c.example', '', 0, -1, '', '');"
                + "INSERT INTO MailAddrBook (MailAddrID, Name, MailAddress, Language) VALUES (2, 'B', 'b@plant.example', 0);");
            // No header row, so the six columns stop at Anonymous and there is no ID or Password.
            string ftp = Workbook("ftp.xls",
                new object[] { 1, "One", "one.example", @"\one\", true, true },
                new object[] { 2, "Two", "two.example", @"\two\", false, true },
                new object[] { 3, "Three", "three.example", @"\three\", true, true });
            string mail = Workbook("mail.xls",
                new object[] { 2, "Lead", "lead@plant.example", 0 },
                new object[] { 3, "Quality", "quality@plant.example", 1 });

            // An empty log means no row was rejected, although some IDs were moved.
            Assert.Equal("", ImportAddressBook(ftp, false));
            Assert.Equal("", ImportAddressBook(mail, false));

            // One (ID 1) is moved to 2. Two's ID 2 is now taken by One, so it goes to 4. Three (3)
            // goes to 5.
            Assert.Equal(new[] { "1|A", "2|One", "3|C", "4|Two", "5|Three" }, Rows("SELECT FTPAddrID, ServerName FROM FTPAddrBook ORDER BY FTPAddrID"));
            // Lead's 2 is taken, so it gets 1. Quality's 3 is free and stays.
            Assert.Equal(new[] { "1|Lead", "2|B", "3|Quality" }, Rows("SELECT MailAddrID, Name FROM MailAddrBook ORDER BY MailAddrID"));
        }

        // A mail name or address may be an ASCII tag (stored as its ID and byte swap, the text
        // cleared); a tag of another type and a malformed address reject their rows.
        [Fact]
        public void AMailEntryTakesAnAsciiTagAndACheckedAddress()
        {
            Open();
            // A quoted CSV field doubles its inner quotes, so the field reads Tag Name "Mail_To"
            // ByteSwap=TRUE.
            string path = File("mail.csv", "MailAddrID,Name,MailAddress,Language\r\n"
                + "1,\"Tag Name \"\"Mail_To\"\" ByteSwap=TRUE\",ops@plant.example,0\r\n"
                + "2,Lead,\"Tag Name \"\"Level\"\" ByteSwap=FALSE\",0\r\n"
                + "3,Night Shift,night-shift.plant.example,1\r\n");

            string log = ImportAddressBook(path, true);

            // One line each for row 2 (Level is not ASCII) and row 3 (its address has no '@').
            Assert.Equal("STRING 10537 STRING 10606 \r\nSTRING 10537 STRING 10606 \r\n", log);
            // Row 1 keeps ID 1 with its name cleared. Mail_To's ID 2 and the byte swap as -1 are
            // among the trailing columns.
            Assert.Equal(new[] { "1||ops@plant.example|0|2|0|-1|0" }, Rows("SELECT * FROM MailAddrBook"));
        }

        // Without overwrite an existing message stays and is logged; with it, it is replaced. A new
        // message is added either way.
        [Fact]
        public void AnExistingMessageIsReplacedOnlyWithOverwrite()
        {
            Open();
            // Message 1 starts with fore color 3 and the text 'Old', so a replacement shows as 9
            // and 'New'.
            Execute("INSERT INTO Message VALUES (1, 3, 0, 15, 0, 0, 12, 0, 0, 0, '', 0, 'Old', '', '', '', '', '', '', '', '');");
            string path = Workbook("messages.xls", MessageHeader, Message(1, 9, "New"), Message(2, 0, "Added"));

            string log = ImportMessage(path, false);
            // Message 1 is kept and logged with its ID, and message 2 is added.
            Assert.Equal("PPG Error 31428 1STRING 10536\r\n", log);
            Assert.Equal(new[] { "1|3|Old", "2|0|Added" }, Rows("SELECT MsgID, TextForeColor, String1 FROM Message ORDER BY MsgID"));

            // Deleting 2 makes it new again for the second run, so that run also checks that a new
            // message is added with overwrite on.
            Execute("DELETE FROM Message WHERE MsgID = 2;");
            Assert.Equal("", ImportMessage(path, true));
            Assert.Equal(new[] { "1|9|New", "2|0|Added" }, Rows("SELECT MsgID, TextForeColor, String1 FROM Message ORDER BY MsgID"));
        }

        // Each supported type ID gives its memory type and data type (a string 40 characters);
        // unsupported IDs are logged by name, and an index beyond the memory's range is rejected.
        [Fact]
        public void TheMapsTypeIDsGiveTheTagsDataTypes()
        {
            Open();
            string path = File("types.map", "RTID MAP\r\n"
                + "T_I,0,1,6143\r\nT_F,0,2,9999\r\nT_O,0,4,4095\r\nT_C,0,5,1\r\nT_N,0,7,2\r\nT_FP,0,19,3\r\nT_S,0,22,192\r\n"
                + "T_AXIS,0,12,1\r\nT_I2,0,1,6144\r\n");

            // Device 2 this time, and each line below tests one type ID.
            string log = LogOf(() => ImportEntivity.ImportEntivityMap(IntPtr.Zero, 2, path));

            // Type IDs 1, 2 and 4 give data type 0, 5 gives 1, 7 gives 2, 19 gives 7, and 22 gives
            // 8 with count 40. Index 6143 passes for type 1 while T_I2 at 6144 is missing.
            Assert.Equal(new[] { "T_I|0|1|I", "T_F|0|1|F", "T_O|0|1|O", "T_C|1|1|C", "T_N|2|1|N", "T_FP|7|1|FP", "T_S|8|40|S" },
                Rows("SELECT TagName, DataType, DataCount, MemoryType FROM Tag WHERE TagID > 3 ORDER BY TagID"));
            Assert.Contains("Data Type AXIS Not Supported.", log);
            // The rejected name T_I2 is logged right after its first string code.
            Assert.Contains("STRING 10527T_I2\r\nSTRING 10530", log);
        }
    }
}
