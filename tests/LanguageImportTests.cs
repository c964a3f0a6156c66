/*
 * Drives language import against a project whose Main screen holds five named objects with
 * two-language texts. Two tests write an .xls language file with NPOI and run Form_ImportLanguage
 * as a user would, with a timer answering its dialogs. The two others fill ImportLang_Screen
 * values by hand and call ManagedLibrary.SetObjectLanguage with their own callbacks. Results are
 * read back from the screen objects' strings, where each text holds nine tab-separated language
 * slots, and from the project database through SQLite.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Editor;
using Manage_ImportExport;
using Microsoft.Data.Sqlite;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using PPGLIB_CLI;
using PPGLIB_Managed;
using Xunit;
using Screen = Editor.Screen;

namespace Tests
{
    public class LanguageImportTests
    {
        const string Project = @"<Project name='Panel'>
  <Language index='0' name='English' font='Arial'/>
  <Language index='1' name='Deutsch' font='Arial'/>
  <Device id='0' name='System' protocol='0'/>
  <Device id='1' name='Internal' protocol='0'/>
  <Tag id='1' name='Level' device='1' type='5'/>
  <Screen number='1' name='Main'>
    <Object control='StaticText' left='20' top='10' width='300' height='30'><P id='25078' value='ST_Title'/><P id='25227' value='Title&#9;Titel'/></Object>
    <Object control='PushButton' left='20' top='60' width='120' height='40'><P id='25078' value='PB_Start'/><P id='25232' value='On&#9;Ein'/></Object>
    <Object control='ScreenSelector' left='20' top='120' width='200' height='40'><P id='25078' value='SS_1'/><P id='25227' value='Go&#9;Los'/></Object>
    <Object control='PIDBarMeter' left='300' top='60' width='100' height='200'><P id='25078' value='PID_1'/><P id='25327' value='Auto&#9;Auto'/></Object>
    <Object control='MultiStateIndicator' left='20' top='200' width='200' height='40'><P id='25078' value='MS_1'/>
      <P id='59146' index='0' value='Off&#9;Aus'/><P id='59146' index='1' value='On&#9;Ein'/><P id='59146' index='2' value='Fault&#9;Fehler'/></Object>
  </Screen>
</Project>";

        /// <summary>
        /// Thirteen columns: three keys, nine languages, then Key4; WriteFile writes them as the
        /// first row.
        /// </summary>
        static readonly string[] Header = { "Key1", "Key2", "Key3", "Language1", "Language2", "Language3", "Language4", "Language5",
            "Language6", "Language7", "Language8", "Language9", "Key4" };

        // A language file as the editor's export writes it: the header row, then Key1, Key2, Key3,
        // the languages and Key4.
        static string WriteFile(params string[][] rows)
        {
            // The new GUID gives each call a file name of its own in the temp folder.
            string path = Path.Combine(Path.GetTempPath(), "lang_" + Guid.NewGuid().ToString("N") + ".xls");
            HSSFWorkbook workbook = new HSSFWorkbook();
            ISheet sheet = workbook.CreateSheet("Language");
            foreach (string[] values in new[] { Header }.Concat(rows))
            {
                // PhysicalNumberOfRows counts the rows created so far, so each row is appended
                // below the last: the header at 0, then the data rows.
                IRow row = sheet.CreateRow(sheet.PhysicalNumberOfRows);
                for (int i = 0; i < values.Length; i++)
                    row.CreateCell(i).SetCellValue(values[i]);
            }
            using (FileStream stream = File.Create(path))
                workbook.Write(stream);
            return path;
        }

        static string[] Row(string key1, string key2, string key3, string language1, string language2, string key4 = "")
        {
            // Languages 3 to 9 stay empty, keeping the row to the Header's thirteen columns.
            return new[] { key1, key2, key3, language1, language2, "", "", "", "", "", "", "", key4 };
        }

        static T Field<T>(object form, string name)
        {
            // Reads a private instance field of the dialog by name; the tests use it for the path
            // box and the Import button.
            return (T)typeof(Form_ImportLanguage).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
        }

        // Runs Import Language as the editor's command does and as a user answers it: the file
        // dialog that opens with the form is cancelled, the path typed, Import clicked, and the
        // message box or log view after the import closed. Returns what the dialog returned; the
        // texts shown go to shown.
        static int Import(string path, List<string> shown)
        {
            // The field is looked up once, before the timer starts, and read from each open
            // message box.
            FieldInfo messageText = typeof(MessageBox).GetNestedType("MessageBoxForm", BindingFlags.NonPublic).GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
            bool clicked = false;
            // Ticks run on the UI thread while the dialog runs modally. Setting DialogResult on a
            // modal form closes it, and each branch below does that to the box it handles.
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                // OpenForms is copied because forms closing during the loop change the live
                // collection.
                foreach (Form form in new ArrayList(Application.OpenForms))
                {
                    if (form.GetType().DeclaringType == typeof(CommonDialog))
                    {
                        form.DialogResult = DialogResult.Cancel;
                    }
                    else if (form.GetType().DeclaringType == typeof(MessageBox))
                    {
                        shown.Add((string)messageText.GetValue(form));
                        form.DialogResult = DialogResult.OK;
                    }
                    else if (form is Form_ImportExportErrorViewer)
                    {
                        shown.Add(((Form_ImportExportErrorViewer)form).LogText);
                        form.DialogResult = DialogResult.Cancel;
                    }
                    else if (form is Form_ImportLanguage && form.Visible && !clicked
                        && !Application.OpenForms.Cast<Form>().Any(f => f.GetType().DeclaringType == typeof(CommonDialog)))
                    {
                        clicked = true;
                        Field<TextBox>(form, "textBox_FilePath").Text = path;
                        // BeginInvoke queues the click so it runs after this tick returns; the
                        // boxes the import then shows are handled by later ticks.
                        form.BeginInvoke((Action)Field<Button>(form, "button_Import").PerformClick);
                    }
                }
            };
            timer.Start();
            try
            {
                using (Form_ImportLanguage dialog = new Form_ImportLanguage())
                    return dialog.ShowImportLanguageDialog(IntPtr.Zero);
            }
            finally
            {
                // Stopped and disposed even if the dialog throws, so no tick reaches the forms of
                // a later test.
                timer.Stop();
                timer.Dispose();
            }
        }

        // Runs SQL on the project database; the first row's values.
        static object[] Sql(Project project, string sql)
        {
            // Initialises SQLitePCL's native provider before the connection is opened.
            SQLitePCL.Batteries.Init();
            using (SqliteConnection connection = new SqliteConnection("Data Source=" + project.DatabasePath))
            {
                connection.Open();
                using (SqliteCommand command = connection.CreateCommand())
                {
                    command.CommandText = sql;
                    using (SqliteDataReader reader = command.ExecuteReader())
                    {
                        object[] values = new object[reader.FieldCount];
                        // Without a row the array keeps its nulls; for a statement returning no
                        // columns, such as an INSERT, it is empty.
                        if (reader.Read())
                            reader.GetValues(values);
                        return values;
                    }
                }
            }
        }

        static string Texts(string language1, string language2)
        {
            // One slot per language, nine in all, separated by eight tabs; only the first two are
            // filled.
            return language1 + "\t" + language2 + "\t\t\t\t\t\t\t";
        }

        [Fact]
        public void ImportingALanguageFileChangesTheObjectsTexts()
        {
            Screen screen = ProjectFolder.Open(Project).FindScreen(1);
            // Keys need not match exactly: "1:Main" with a screen-number prefix and lower-case
            // "main", "pb_start" and "ontext" both reach their objects, as the asserts show.
            string path = WriteFile(Row("1:Main", "ST_Title", "Text", "Line Overview", "Linienübersicht"),
                Row("main", "pb_start", "ontext", "Running", "Läuft"));

            List<string> shown = new List<string>();
            // 1 is what the dialog returns after the import; the only text shown must be the one
            // asserted.
            Assert.Equal(1, Import(path, shown));

            Assert.Equal(new[] { "STRING 10503" }, shown);
            Assert.Equal(Texts("Line Overview", "Linienübersicht"), screen.Objects[0].GetString(25227, 0));
            Assert.Equal(Texts("Running", "Läuft"), screen.Objects[1].GetString(25232, 0));
            Assert.True(EditorApp.Modified);
        }

        // The limits of CheckObjectLanguageNum as the import applies them: a rejected row leaves
        // the object as it was and names the first language over the limit.
        [Fact]
        public void ObjectTextsAreLimitedByControlAndProperty()
        {
            Screen screen = ProjectFolder.Open(Project).FindScreen(1);
            // One value per object, so each limit can be checked on its own without a file or
            // dialog.
            ImportLang_Screen langScreen = new ImportLang_Screen("Main");
            ImportLang_Value staticText = Add(langScreen, "ST_Title", "Text", new string('s', 500), "");
            ImportLang_Value selectorText = Add(langScreen, "SS_1", "Text", "Go", new string('g', 41));
            ImportLang_Value legend = Add(langScreen, "PID_1", "AutoText", new string('a', 11), "");
            ImportLang_Value state = Add(langScreen, "MS_1", "StateText", "Level <#Level>", "Stand <#Level>");
            List<int> asked = new List<int>();
            int progress = 0;

            using (ManagedLibrary library = new ManagedLibrary())
            {
                library.Init(IntPtr.Zero, false);
                // The first callback sums the reported counts. The second encodes embedded tag
                // names, and the third records each limit asked and rejects text still holding
                // "<#". That the state text passes shows the check sees the encoded text,
                // "<#Level>" having become "<@1>".
                library.SetObjectLanguage(1, ref langScreen, count => progress += count,
                    (ref string value, int language, ref string error) =>
                    {
                        value = EmbeddedStruct.EncodeEmbeddedText_ForImport(value, library, "Language" + language, EmbeddedStruct.MAX_EMBEDDED);
                        return true;
                    },
                    (text, max) => { asked.Add(max); return !text.Contains("<#"); });
            }

            Assert.True(staticText.IsFound());
            Assert.Equal(Texts(new string('s', 500), ""), screen.Objects[0].GetString(25227, 0));
            // The selector's 41 characters in the second language are over its limit, so the row
            // is rejected, names "Language2" and leaves "Go\tLos" on the object.
            Assert.True(selectorText.IsOverLength());
            Assert.Equal("Language2", selectorText.ErrorMessage);
            Assert.Equal("Go\tLos", screen.Objects[2].GetString(25227, 0));
            // The legend's 11 characters are rejected the same way, and the meter keeps its texts.
            Assert.True(legend.IsOverLength());
            Assert.Equal("Auto\tAuto", screen.Objects[3].GetString(25327, 0));
            Assert.True(state.IsFound());
            // Every check was asked with the same limit, 200.
            Assert.Equal(200, asked.Distinct().Single());
            Assert.Equal(Texts("Level <@1>", "Stand <@1>"), screen.Objects[4].GetString(59146, 0));
            // The reported counts add up to four, the number of values.
            Assert.Equal(4, progress);
        }

        static ImportLang_Value Add(ImportLang_Screen langScreen, string objectName, string property, string language1, string language2, int arrayTarget = -1)
        {
            if (!langScreen.ObjectDict.ContainsKey(objectName))
                langScreen.ObjectDict.Add(objectName, new ImportLang_Object(objectName));
            // Ten entries: the property name, then nine languages.
            ImportLang_Value value = new ImportLang_Value(new[] { property, language1, language2, "", "", "", "", "", "", "" });
            // A negative target leaves the value to take the next element in order.
            if (arrayTarget >= 0)
            {
                value.IsArrayTargetEnable = true;
                value.ArrayTarget = arrayTarget;
            }
            langScreen.ObjectDict[objectName].Add(value);
            return value;
        }

        // Rows for an array text take its elements in order; a row with Key4's element goes to that
        // element, and one for an element the object does not have stays not found.
        [Fact]
        public void Key4TargetsTheElementOfAnArrayText()
        {
            Screen screen = ProjectFolder.Open(Project).FindScreen(1);
            ImportLang_Screen langScreen = new ImportLang_Screen("Main");
            // Element 2 is filled by target, and the next two untargeted values take elements 0
            // and 1. The indicator has only three states, so the value for element 7 is not found
            // and nothing is written there.
            Add(langScreen, "MS_1", "StateText", "Fault!", "Fehler!", 2);
            Add(langScreen, "MS_1", "StateText", "Stopped", "Gestoppt");
            Add(langScreen, "MS_1", "StateText", "Running", "Läuft");
            ImportLang_Value missing = Add(langScreen, "MS_1", "StateText", "Unknown", "Unbekannt", 7);

            using (ManagedLibrary library = new ManagedLibrary())
            {
                library.Init(IntPtr.Zero, false);
                // The callbacks accept everything, so only targeting decides where each value
                // lands.
                library.SetObjectLanguage(1, ref langScreen, count => { },
                    (ref string value, int language, ref string error) => true, (text, max) => true);
            }

            ScreenObject indicator = screen.Objects[4];
            Assert.Equal(Texts("Stopped", "Gestoppt"), indicator.GetString(59146, 0));
            Assert.Equal(Texts("Running", "Läuft"), indicator.GetString(59146, 1));
            Assert.Equal(Texts("Fault!", "Fehler!"), indicator.GetString(59146, 2));
            Assert.True(missing.IsNotFound());
            Assert.Equal("", indicator.GetString(59146, 7));
        }

        // Key4 "text|n" targets element n; without the splitter, or with no number after it, the
        // row takes the next element in order. A key that matches no object is logged and the rest
        // of the file imports, the reserved keys into the project database.
        [Fact]
        public void Key4IsSplitOnTheBarAndUnmatchedKeysAreLogged()
        {
            Project project = ProjectFolder.Open(Project);
            // Message 5 gets old texts in its first two languages; String3 is not set.
            Sql(project, "INSERT INTO Message (MsgID, String1, String2) VALUES (5, 'Old', 'Alt');");
            // "Fault|2" targets element 2. "Off;1" has no bar and "On|x" no number after it, so
            // they take elements 0 and 1 in order. PB_Nothing matches no object, and the
            // "<Message>" row goes to the Message table.
            string path = WriteFile(Row("Main", "MS_1", "StateText", "Fault!", "Fehler!", "Fault|2"),
                Row("Main", "MS_1", "StateText", "Stopped", "Gestoppt", "Off;1"),
                Row("Main", "MS_1", "StateText", "Running", "Läuft", "On|x"),
                Row("Main", "PB_Nothing", "OnText", "On", "Ein"),
                Row("<Message>", "5", "String", "Filling", "Befüllen"));

            List<string> shown = new List<string>();
            Assert.Equal(1, Import(path, shown));

            ScreenObject indicator = project.FindScreen(1).Objects[4];
            Assert.Equal(Texts("Stopped", "Gestoppt"), indicator.GetString(59146, 0));
            Assert.Equal(Texts("Running", "Läuft"), indicator.GetString(59146, 1));
            Assert.Equal(Texts("Fault!", "Fehler!"), indicator.GetString(59146, 2));
            // A single text is shown, the log, in which the unmatched row's keys and languages
            // appear comma-separated.
            Assert.StartsWith("STRING 10459\r\nSTRING 10460Main,PB_Nothing,OnText,On,Ein,", shown.Single());
            // The row's first two languages replace the old texts, and String3 reads back as "".
            Assert.Equal(new object[] { "Filling", "Befüllen", "" }, Sql(project, "SELECT String1, String2, String3 FROM Message WHERE MsgID = 5;"));
        }
    }
}
