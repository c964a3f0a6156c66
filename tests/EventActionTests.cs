/*
 * Checks the screen-capture event action panel. Event 1 is stored in the project database, the
 * panel is shown inside a form, and it is edited through its private controls. The tests then
 * check what SaveProperty returns and what survives a save and a reload of the event dictionary.
 * Other tests cover the name rules (the .jpg ending and the time-stamp marker), the refusals of
 * VerifyProperty and the default screen of a new capture.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using Editor;
using Manage_EventManager;
using PPGLIB_Managed;
using Xunit;
using EventInfo = Manage_EventManager.EventInfo;

namespace Tests
{
    public class EventActionTests
    {
        /// <summary>
        /// Screen 2, named Settings, is the one the tests pick by name or number. Screen 5 does not
        /// exist, which is used to test the refusal of an unknown screen.
        /// </summary>
        const string Project = @"<Project name='Panel'>
  <Language index='0' name='English' font='Arial'/>
  <Device id='0' name='System' protocol='0'/>
  <Device id='1' name='Internal' protocol='0'/>
  <Tag id='1' name='Door' device='1' type='0'/>
  <Screen number='1' name='Main'/>
  <Screen number='2' name='Settings'/>
  <Screen number='1001' name='Keypad'/>
</Project>";

        // Opens the project with event 1 (a tag condition, an alarm and a disabled capture of the
        // current screen) in its database and, in a shown dialog, the panel as the Events > Event
        // action: Screen Capture command does.
        static void WithPanel(Action<ManagedLibrary, UIEventAction_ScreenCapture> test)
        {
            ProjectFolder.Open(Project);
            using (ManagedLibrary lib = new ManagedLibrary())
            using (Form dialog = new Form())
            {
                lib.Init(IntPtr.Zero, false);
                // The actions are added in order, so GetActionInfo(0) is the alarm and
                // GetActionInfo(1) is the disabled capture.
                EventInfo eventInfo = new EventInfo { AlarmID = 1, EventName = "Door open", ConditionInfo = new EventConditionInfo_Tag { TagID = 1, AlarmState = true } };
                eventInfo.AddAction(new EventActionInfo_Alarm { Text = "Door open\t\t\t\t\t\t\t\t\t" });
                eventInfo.AddAction(new EventActionInfo_ScreenCapture { SaveFileName = "door.jpg", ActionEnable = false });
                // The event is written through the library's connection string, so the tests can
                // load it back with the same string.
                EventManage.SaveEventDictonary(new Dictionary<int, EventInfo> { { 1, eventInfo } }, lib.ConnectionString);

                UIEventAction_ScreenCapture panel = new UIEventAction_ScreenCapture();
                dialog.Controls.Add(panel);
                dialog.Show();
                lib.Win32Window = dialog;
                test(lib, panel);
            }
        }

        static T Field<T>(UIEventAction_ScreenCapture panel, string name)
        {
            // Only fields declared on the panel's own type are searched; an unknown name leaves
            // GetField null, and the GetValue call then throws.
            return (T)typeof(UIEventAction_ScreenCapture).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(panel);
        }

        static string SavedName(UIEventAction_ScreenCapture panel, string typed)
        {
            Field<TextBox>(panel, "textBox_SaveFileName").Text = typed;
            // Types the name into the box and returns the name that SaveProperty builds from it.
            return ((EventActionInfo_ScreenCapture)panel.SaveProperty()).SaveFileName;
        }

        [Fact]
        public void AnEventsCaptureEditedInThePanelIsSavedIntoTheProjectDatabase()
        {
            WithPanel((lib, panel) =>
            {
                Dictionary<int, EventInfo> eventDict = EventManage.LoadEventDictonary(lib.ConnectionString);
                EventInfo oldInfo = eventDict[1];
                // Right after loading the stored capture, the current-screen choice and the name
                // door.jpg are shown, and the panel reports no modification.
                panel.LoadProperty(lib, oldInfo.GetActionInfo(1));
                Assert.True(Field<RadioButton>(panel, "radioButton_CurrentScreen").Checked);
                Assert.Equal("door.jpg", Field<TextBox>(panel, "textBox_SaveFileName").Text);
                Assert.False(panel.IsModify);

                // Other Screen, picked by name; a name without the ending
                Field<RadioButton>(panel, "radioButton_OtherScreen").Checked = true;
                ComboBox screens = Field<ComboBox>(panel, "comboBox_ScreenName");
                // Picking Settings by name sets the number box to its screen number, 2.
                screens.SelectedIndex = screens.FindStringExact("Settings");
                Assert.Equal(2, Field<NumericUpDown>(panel, "numericUpDown_ScreenNumber").Value);
                Field<TextBox>(panel, "textBox_SaveFileName").Text = "shot";
                Assert.True(panel.IsModify);
                Assert.True(panel.VerifyProperty());

                // the event with the saved action in its place, as the command saves it
                EventActionInfo actionInfo = panel.SaveProperty();
                // The stored event's enabled flag (false here) is copied onto the saved action, so
                // the reload keeps it disabled.
                actionInfo.ActionEnable = oldInfo.GetActionInfo(1).ActionEnable;
                // The event is rebuilt with the old alarm first and the new capture second,
                // keeping the action order the assertions below read by index.
                EventInfo eventInfo = new EventInfo { AlarmID = 1, EventName = oldInfo.EventName, ConditionInfo = oldInfo.ConditionInfo };
                eventInfo.AddAction(oldInfo.GetActionInfo(0));
                eventInfo.AddAction(actionInfo);
                eventDict[1] = eventInfo;
                EventManage.SaveEventDictonary(eventDict, lib.ConnectionString);

                EventInfo loaded = EventManage.LoadEventDictonary(lib.ConnectionString)[1];
                Assert.Equal("Door open", loaded.EventName);
                Assert.IsType<EventConditionInfo_Tag>(loaded.ConditionInfo);
                Assert.IsType<EventActionInfo_Alarm>(loaded.GetActionInfo(0));
                EventActionInfo_ScreenCapture capture = (EventActionInfo_ScreenCapture)loaded.GetActionInfo(1);
                Assert.Equal(2, capture.ScreenNumber);
                // The name was typed as "shot" and is stored with .jpg appended.
                Assert.Equal("shot.jpg", capture.SaveFileName);
                Assert.False(capture.ActionEnable);
                Assert.Equal("Screen Capture", capture.ActionString);
            });
        }

        [Fact]
        public void TheSavedNameEndsInJpgWhateverItsCase()
        {
            WithPanel((lib, panel) =>
            {
                panel.LoadProperty(lib);
                // A bare name gets .jpg, and the box is updated to show it. A second SaveProperty
                // gives the same name, and an existing .JPG is kept in its own case.
                Assert.Equal("shot.jpg", SavedName(panel, "shot"));
                Assert.Equal("shot.jpg", Field<TextBox>(panel, "textBox_SaveFileName").Text);
                Assert.Equal("shot.jpg", ((EventActionInfo_ScreenCapture)panel.SaveProperty()).SaveFileName);
                Assert.Equal("shot.JPG", SavedName(panel, "shot.JPG"));
                Assert.Equal("ab.jpg", SavedName(panel, "ab"));
            });
        }

        [Fact]
        public void TheTimeStampMarkerIsTakenOutOfTheNameAndPutBackBeforeTheEnding()
        {
            // Assigning a name containing the marker removes the marker and sets IsDateTime.
            // GetSaveFileName_WithDateTime puts the marker back just before .jpg, or at the end
            // when there is no ending. Assigning a plain name clears the flag again.
            EventActionInfo_ScreenCapture info = new EventActionInfo_ScreenCapture { SaveFileName = "shot<Now()>.jpg" };
            Assert.Equal("shot.jpg", info.SaveFileName);
            Assert.True(info.IsDateTime);
            Assert.Equal("shot<Now()>.jpg", info.GetSaveFileName_WithDateTime());

            info.SaveFileName = "shot<Now()>";
            Assert.Equal("shot<Now()>", info.GetSaveFileName_WithDateTime());

            info.SaveFileName = "shot.jpg";
            Assert.False(info.IsDateTime);
            Assert.Equal("shot.jpg", info.GetSaveFileName_WithDateTime());

            // the panel never saves a time stamp
            WithPanel((lib, panel) =>
            {
                panel.LoadProperty(lib, new EventActionInfo_ScreenCapture { SaveFileName = "shot<Now()>.jpg" });
                Assert.False(((EventActionInfo_ScreenCapture)panel.SaveProperty()).IsDateTime);
            });
        }

        [Fact]
        public void AnEmptyNameOrAScreenNotInTheProjectIsRefused()
        {
            WithPanel((lib, panel) =>
            {
                panel.LoadProperty(lib);
                NumericUpDown number = Field<NumericUpDown>(panel, "numericUpDown_ScreenNumber");
                Field<RadioButton>(panel, "radioButton_OtherScreen").Checked = true;

                // verified starts as true so that the assertion proves VerifyProperty returned
                // false. The empty name is refused first, with one message.
                bool verified = true;
                Assert.Equal(new[] { "PPG Error 21244" }, ShownMessages.During(() => verified = panel.VerifyProperty()));
                Assert.False(verified);

                Field<TextBox>(panel, "textBox_SaveFileName").Text = "shot";
                // Number 5 is not a screen of the project, so the name combo box loses its
                // selection and verification is refused with a different message.
                number.Value = 5;
                Assert.Equal(-1, Field<ComboBox>(panel, "comboBox_ScreenName").SelectedIndex);
                Assert.Equal(new[] { "PPG Error 21243" }, ShownMessages.During(() => verified = panel.VerifyProperty()));
                Assert.False(verified);

                // Number 2 exists, so verification passes without any message and the number is
                // saved.
                number.Value = 2;
                Assert.Empty(ShownMessages.During(() => verified = panel.VerifyProperty()));
                Assert.True(verified);
                Assert.Equal(2, ((EventActionInfo_ScreenCapture)panel.SaveProperty()).ScreenNumber);
            });
        }

        [Fact]
        public void ANewCaptureDefaultsToTheEditorsCurrentScreen()
        {
            WithPanel((lib, panel) =>
            {
                // The editor switches to screen 2 before the new panel is created. Loaded without
                // an action, the panel then chooses Other Screen, names Settings and saves screen
                // number 2.
                EditorApp.ChangeScreen(2);
                UIEventAction_ScreenCapture newPanel = new UIEventAction_ScreenCapture();
                panel.Parent.Controls.Add(newPanel);
                newPanel.LoadProperty(lib);
                Assert.True(Field<RadioButton>(newPanel, "radioButton_OtherScreen").Checked);
                Assert.Equal("Settings", Field<ComboBox>(newPanel, "comboBox_ScreenName").Text);
                Field<TextBox>(newPanel, "textBox_SaveFileName").Text = "shot";
                Assert.Equal(2, ((EventActionInfo_ScreenCapture)newPanel.SaveProperty()).ScreenNumber);
            });
        }
    }
}
