/*
 * Checks CLILibrary and its helper types in several groups. Project settings are read through the
 * table pointer the editor hands over, and defaults are used when no table is set. Also covered
 * are numeric and text helpers, INF file parsing, object sorting and native rectangle writes.
 * ProjectLibrary binds a library to the opened project's table, while a plain CLILibrary has none.
 * The static sort flag and the PlacesBar registry value are process-wide, so their tests set them
 * back in a finally block or on Dispose.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using Editor;
using Microsoft.Win32;
using PPGLIB_CLI;
using Xunit;

namespace Tests
{
    public class PPGLIBCLITests
    {
        // CLILibrary bound to the editor stand-in's table, as the editor hands it over.
        class ProjectLibrary : CLILibrary
        {
            /// <summary>
            /// EditorApp.Current.Table.Address is read once, here, so the project has to be open
            /// before the library is built, as the test does.
            /// </summary>
            public ProjectLibrary() { tablePointer = EditorApp.Current.Table.Address; }
        }

        /// <summary>
        /// The second language sets neither a system flag nor text sizes, and the Service password
        /// names no tag.
        /// </summary>
        const string Project = @"<Project name='Line 3'>
  <Language index='1' name='English' system='1' font='Arial' errorTextSize='12' alarmTextSize='14'/>
  <Language index='2' name='Deutsch' font='Tahoma'/>
  <Password name='Operator' type='1' value='1234' tag='7'/>
  <Password name='Service' type='2' value='9999'/>
</Project>";

        [Fact]
        public void ProjectConfigurationIsReadFromTheEditorTable()
        {
            Project project = ProjectFolder.Open(Project);
            using (ProjectLibrary library = new ProjectLibrary())
            {
                Assert.Equal("Line 3", library.GetProjectName());
                // GetProjectPath returns the folder that ProjectFolder created.
                Assert.Equal(project.Folder, library.GetProjectPath());

                List<M_ATTR_Password> passwords = library.GetPasswordAttribute();
                // The list holds eight entries although the project defines two; the defined
                // passwords fill the first slots in file order.
                Assert.Equal(8, passwords.Count);
                Assert.Equal("Service", passwords[1].Name);
                Assert.Equal(2, passwords[1].Type);
                // The password value is read as an unsigned number, 9999 from the text "9999".
                Assert.Equal(9999u, passwords[1].PasswordValue);
                Assert.Equal(7, passwords[0].TagID);

                // The pre-filled entry shows that group names are put ahead of what the list
                // already holds, not in its place.
                List<string> groups = new List<string> { "caller's" };
                Assert.True(library.GetPasswordGroupName(ref groups));
                // Unnamed groups get "Group n", where n is their 1-based position: 3 to 8 here.
                Assert.Equal(new[] { "Operator", "Service", "Group 3", "Group 4", "Group 5", "Group 6", "Group 7", "Group 8", "caller's" }, groups);

                string name = null, font = null;
                int system = 0, errorSize = 0, alarmSize = 0;
                // Language 1 sets every attribute, and only this variant also returns the two text
                // sizes.
                library.Get_SetupLanguageData2(1, ref name, ref system, ref font, ref errorSize, ref alarmSize);
                Assert.Equal(new object[] { "English", 1, "Arial", 12, 14 }, new object[] { name, system, font, errorSize, alarmSize });
                // Deutsch has no system attribute and reads as 0. The same variables are reused
                // and overwritten.
                library.Get_SetupLanguageData(2, ref name, ref system, ref font);
                Assert.Equal(new object[] { "Deutsch", 0, "Tahoma" }, new object[] { name, system, font });
            }
        }

        [Fact]
        public void WithoutATableTheAttributesAreDefaults()
        {
            // A CLILibrary built directly has no table pointer, so each read falls back to a
            // default.
            using (CLILibrary library = new CLILibrary())
            {
                Assert.Empty(library.GetPasswordAttribute());
                // The FTP port default is 21, the standard FTP control port.
                Assert.Equal(21, library.GetPanelNetworkAttribute_FTP().nPortNo);
                List<string> groups = new List<string>();
                // Without a table, the group-name call returns false and adds nothing to the list.
                Assert.False(library.GetPasswordGroupName(ref groups));
                Assert.Empty(groups);
            }
        }

        [Fact]
        public void ObjectIDAndErrorNumbers()
        {
            using (CLILibrary library = new CLILibrary())
            {
                // The second argument fills the high 16 bits and the first the low 16, so (5, 3)
                // gives 0x00030005. Wider arguments are cut to 16 bits: 0x10001 keeps 0x0001, and
                // 0x10000 leaves 0 in the high half.
                Assert.Equal(0x00030005u, library.GetObjectID(5, 3));
                Assert.Equal(0x00000001u, library.GetObjectID(0x10001, 0x10000));
                // Error number 5 maps to 20904, while 50000 throws OverflowException rather than
                // wrapping.
                Assert.Equal(20904, library.GetErrorNumber(5));
                Assert.Throws<OverflowException>(() => library.GetErrorNumber(50000));
                // 0x8001 and 0x0001 differ only in bit 15, which alone decides these two answers.
                Assert.True(library.IsPropertyArray(0x8001));
                Assert.False(library.IsPropertyArray(0x0001));
            }
        }

        /// <summary>
        /// Builds a ten-slot row in which slot 0 holds "Text", slot 3 the text under test, and
        /// every other slot is empty.
        /// </summary>
        static ImportLang_Value Languages(string text)
        {
            string[] values = new string[10];
            for (int i = 0; i < 10; i++)
                values[i] = i == 0 ? "Text" : "";
            values[3] = text;
            return new ImportLang_Value(values);
        }

        [Fact]
        public void LanguageTextLengthLimitsByControlAndProperty()
        {
            using (CLILibrary library = new CLILibrary())
            {
                int errorLanguage = 0;
                ImportLang_Value value = Languages(new string('x', 41));
                // 41 characters are too many for this control and property, and errorLanguage
                // reports slot 3, the one that failed.
                Assert.False(library.CheckObjectLanguageNum("PushButton", 0x625A, ref value, ref errorLanguage, null));
                Assert.Equal(3, errorLanguage);

                value = Languages(new string('x', 500));
                // The limit depends on the control. The same property takes 500 characters on
                // "statictext", matched in lower case, but refuses 41 on TriggeredText.
                Assert.True(library.CheckObjectLanguageNum("statictext", 0x628B, ref value, ref errorLanguage, null));
                value = Languages(new string('x', 41));
                Assert.False(library.CheckObjectLanguageNum("TriggeredText", 0x628B, ref value, ref errorLanguage, null));
                value = Languages(new string('x', 11));
                Assert.False(library.CheckObjectLanguageNum("PIDBarMeter", 0x62EF, ref value, ref errorLanguage, null));

                int asked = 0;
                value = Languages(new string('x', 300));
                // 0xE70A is above short.MaxValue, so unchecked reinterprets it as a negative
                // short. The callback receives the text and the limit, 200 here, and returning
                // true accepts the 300-character text.
                Assert.True(library.CheckObjectLanguageNum("MultiStateIndicator", unchecked((short)0xE70A), ref value, ref errorLanguage,
                    (text, max) => { asked = max; return true; }));
                Assert.Equal(200, asked);
            }
        }

        [Fact]
        public void LanguageRowsAndDoubleByteText()
        {
            ImportLang_Object obj = new ImportLang_Object("Button1");
            obj.Add(new[] { "Label", "a", "b", null, "", "", "", "", "", "i" });
            obj.Add(new[] { "label", "2", "", "", "", "", "", "", "", "" });
            // Find ignores case and returns the first matching row. GetWriteValue drops slot 0 and
            // joins the other nine slots with tabs, writing the null slot as empty. So "a", "b",
            // six empty slots and "i" give eight tabs.
            Assert.Equal("a\tb\t\t\t\t\t\t\ti", obj.Find("LABEL").GetWriteValue());
            // FindArray returns every row whose name matches without regard to case: both rows
            // here.
            Assert.Equal(2, obj.FindArray("Label").Count);
            Assert.Null(obj.Find("Other"));
            Assert.True(ImportLang_Object.IsSingleByteProperty("PIDTrendGraph", unchecked((short)0x66EE)));
            Assert.False(ImportLang_Object.IsEmbeddedProperty("Label", unchecked((short)0xE70A)));

            // Plain ASCII text counts as single-byte, and katakana counts as double-byte.
            Assert.False(CLILibrary.IsDoubleByteString("Pump 1"));
            Assert.True(CLILibrary.IsDoubleByteString("ポンプ"));
        }

        [Fact]
        public void InfFilesAreReadLikeTheWin32Calls()
        {
            string inf = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".inf");
            // The file holds a comment line, a spaced "key = value" pair and an unspaced one, to
            // check comment skipping and trimming.
            File.WriteAllText(inf, "; fonts\n[System Language]\nEnglish = English, 1033\n[Font English]\nArial=Arial\nTahoma = Tahoma\n");

            List<string> sections = new List<string>();
            // Section names come back in file order without brackets, and the comment line is not
            // taken as a section.
            Assert.True(CLILibrary.GetInfFileSectionList(inf, ref sections));
            Assert.Equal(new[] { "System Language", "Font English" }, sections);
            List<string> keys = new List<string>();
            // The section name matches without regard to case, and keys are trimmed, so "Tahoma =
            // Tahoma" yields "Tahoma".
            Assert.True(CLILibrary.GetInfFileKeyList("font english", inf, ref keys));
            Assert.Equal(new[] { "Arial", "Tahoma" }, keys);
            // Key lookup ignores case and the value is trimmed. A missing key and a missing file
            // both yield the default "".
            Assert.Equal("English, 1033", CLILibrary.Call_GetPrivateProfileString("System Language", "english", "", inf, 1024));
            Assert.Equal("", CLILibrary.Call_GetPrivateProfileString("System Language", "French", "", inf, 1024));
            Assert.Equal("", CLILibrary.Call_GetPrivateProfileString("Font", "FontName", "", inf + ".missing", 1024));

            System.Collections.Hashtable table = new System.Collections.Hashtable();
            // Each key=value line of the section becomes a table entry, with both sides trimmed.
            Assert.True(CLILibrary.Call_GetPrivateProfileSection("Font English", inf, 4096, ref table));
            Assert.Equal("Tahoma", table["Tahoma"]);
        }

        [Fact]
        public void ObjectsSortByIndexesWithNegativeSecondIndexFirst()
        {
            // Ascending order compares nIndex1, then nIndex2, with a negative nIndex2 first. C
            // (1,5), B (2,-1), A (2,0), D (2,3) gives CBAD. Descending gives BDAC: B, with its
            // negative second index, still leads, followed by D (2,3), A (2,0) and C (1,5).
            ObjectInfoCLI a = new ObjectInfoCLI { ControlName = "A", nIndex1 = 2, nIndex2 = 0 };
            ObjectInfoCLI b = new ObjectInfoCLI { ControlName = "B", nIndex1 = 2, nIndex2 = -1 };
            ObjectInfoCLI c = new ObjectInfoCLI { ControlName = "C", nIndex1 = 1, nIndex2 = 5 };
            ObjectInfoCLI d = new ObjectInfoCLI { ControlName = "D", nIndex1 = 2, nIndex2 = 3 };
            List<ObjectInfoCLI> list = new List<ObjectInfoCLI> { a, b, c, d };
            try
            {
                list.Sort();
                Assert.Equal("CBAD", string.Concat(list.ConvertAll(o => o.ControlName)));
                // SortAssending is static and read by the comparison, so the finally block sets it
                // back for the tests that follow.
                ObjectInfoCLI.SortAssending = false;
                list.Sort();
                Assert.Equal("BDAC", string.Concat(list.ConvertAll(o => o.ControlName)));
            }
            finally
            {
                ObjectInfoCLI.SortAssending = true;
            }
        }

        [Fact]
        public void UpdateRectWritesTheNativeRectangle()
        {
            // 24 bytes hold six ints, and UpdateRect writes the last four, at offsets 8 to 20.
            IntPtr info = Marshal.AllocHGlobal(24);
            try
            {
                ObjectInfoCLI obj = new ObjectInfoCLI { ObjInfo = info, Left = 10, Top = 20, Width = 30, Height = 5 };
                obj.UpdateRect();
                // Left and top are copied, and right and bottom become left+width and top+height:
                // 10+30=40 and 20+5=25.
                Assert.Equal(new[] { 10, 20, 40, 25 }, new[] { Marshal.ReadInt32(info, 8), Marshal.ReadInt32(info, 12), Marshal.ReadInt32(info, 16), Marshal.ReadInt32(info, 20) });
            }
            finally
            {
                Marshal.FreeHGlobal(info);
            }
        }

        [Fact]
        public void PlacesBarShowsThePresetFolderUntilDisposed()
        {
            // The PlacesBar policy under HKCU sets the side-bar folders of the common file dialog.
            // Place0 holds the project's User Sound folder while the dialog object lives and is
            // gone after Dispose.
            string key = @"Software\Microsoft\Windows\CurrentVersion\Policies\ComDlg32\PlacesBar";
            using (new CPlacebarCustomFileDialog(CPlacebarCustomFileDialog.MODE.SOUND, "/prj"))
            {
                using (RegistryKey placesBar = Registry.CurrentUser.OpenSubKey(key))
                    Assert.Equal(Path.Combine("/prj", "User Sound"), placesBar.GetValue("Place0"));
            }
            using (RegistryKey placesBar = Registry.CurrentUser.OpenSubKey(key))
                Assert.Null(placesBar.GetValue("Place0"));
        }

        [Fact]
        public void MessageTitleIsSetOnceAndTheRegistryKeyCarriesTheVersion()
        {
            using (CLILibrary library = new CLILibrary())
            {
                // Only the first assignment takes effect, so "Other" is ignored.
                library.MainTitle = "Screen Editor";
                library.MainTitle = "Other";
                Assert.Equal("Screen Editor", library.MainTitle);
                // The key ends with a space, the editor version and a backslash.
                Assert.EndsWith(" " + EditorApp.Version + @"\", library.GetAppRegistryKey());
            }
        }
    }
}
