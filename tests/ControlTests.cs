/*
 * Checks three editor input controls against a project of two languages and six tags. Each test
 * opens the project and a library with Open, and disposes both the library and the control through
 * using. Small subclasses reach the controls' inner combo box or text box so a test can read what
 * is offered and type as a user would. ShownMessages.During records the message boxes a step
 * shows, so a test can assert that a rejection showed one and an acceptance did not.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using PPGLIB_Managed;
using Xunit;

namespace Tests
{
    public class ControlTests
    {
        const string Project = @"<Project name='Controls'>
  <Language index='0' name='English' font='Arial'/>
  <Language index='1' name='Deutsch' font='Arial'/>
  <Device id='0' name='System' protocol='0'/>
  <Device id='1' name='Internal' protocol='0'/>
  <Device id='2' name='PLC' protocol='100'/>
  <Tag id='1' name='SYS_Screen' device='0' type='5'/>
  <Tag id='2' name='Run' device='1' type='0'/>
  <Tag id='3' name='Level' device='2' type='5' memory='4x' address='100'/>
  <Tag id='4' name='InputWord' device='2' type='5' memory='3x' address='5'/>
  <Tag id='5' name='Speed' device='2' type='7' memory='4x' address='200'/>
  <Tag id='6' name='Counter' device='1' type='4'/>
</Project>";

        static ManagedLibrary Open()
        {
            ProjectFolder.Open(Project);
            ManagedLibrary library = new ManagedLibrary();
            library.Init(IntPtr.Zero, false);
            return library;
        }

        class TagControl : UITagControl
        {
            /// <summary>
            /// Returns the combo box's items as text in their list order, so the assertion checks
            /// both the members and their order.
            /// </summary>
            public string[] Offered { get { return comboBox_TagSelect.Items.Cast<object>().Select(o => o.ToString()).ToArray(); } }
            public string Typed { set { comboBox_TagSelect.Text = value; } }
        }

        [Fact]
        public void TagControlOffersOnlyTagsOfItsGroupAndIOTypeAndKeepsAnUnsetTag()
        {
            using (ManagedLibrary library = Open())
            using (TagControl control = new TagControl { SelectableTagGroup = TagGroup.ANALOG, SelectableTagIOType = TagIOType.OUTPUT })
            {
                control.LoadProperty(library, 0, 0);
                // With ANALOG and OUTPUT selected, Run (type 0) and InputWord (memory 3x) are left
                // out. The list is ordered by name, not by tag ID (6, 3, 5).
                Assert.Equal(new[] { "Counter", "Level", "Speed" }, control.Offered);
                // LoadProperty was given tag ID 0, so no tag is set.
                Assert.Equal(0, control.TagID);

                control.Typed = "InputWord";
                // An existing tag outside the filter fails validation with a message, and TagID
                // keeps its old value.
                Assert.NotEmpty(ShownMessages.During(() => Assert.False(control.ValidateComboBox())));
                Assert.Equal(0, control.TagID);

                // "level" matching Level (ID 3) shows that typed names are matched regardless of
                // case. Clearing the text is valid and resets TagID to 0.
                control.Typed = "level";
                Assert.True(control.ValidateComboBox());
                Assert.Equal(3, control.TagID);
                control.Typed = "";
                Assert.True(control.ValidateComboBox());
                Assert.Equal(0, control.TagID);
            }
        }

        class LanguageTextBox : UILanguageTextBox
        {
            public string Shown { get { return textBox_Main.Text; } set { textBox_Main.Text = value; } }
        }

        [Fact]
        public void LanguageTextBoxKeepsEachLanguagesTextApart()
        {
            using (ManagedLibrary library = Open())
            using (LanguageTextBox box = new LanguageTextBox())
            {
                // The text holds one entry per language index, separated by a tab: English first,
                // Deutsch second.
                box.LoadProperty("Start\tBeginn", library);
                Assert.Equal("Start", box.Shown);
                box.Language = 1;
                Assert.Equal("Beginn", box.Shown);
                // The edit made under language 1 must survive switching away, and GetText joins
                // the entries again with a tab.
                box.Shown = "Los";
                box.Language = 0;
                Assert.Equal("Start", box.Shown);
                Assert.Equal("Start\tLos", box.GetText());
            }
        }

        class FontSizeCombo : UIFontSizeComboBox
        {
            public void Type(string text)
            {
                comboBox_FontSize.Text = text;
                // Validating is normally raised only when focus leaves the control, so the handler
                // is called directly with a fresh CancelEventArgs.
                comboBox_FontSize_Validating(comboBox_FontSize, new System.ComponentModel.CancelEventArgs());
            }
        }

        [Fact]
        public void FontSizeComboRejectsASizeItDoesNotList()
        {
            using (ManagedLibrary library = Open())
            using (FontSizeCombo combo = new FontSizeCombo())
            {
                combo.LoadProperty(new FONTINFO { Name = "Arial", Size = 12 }, library);
                // 13 is not listed, so a message shows and the size stays 12. 14 is listed and is
                // taken without a message.
                Assert.NotEmpty(ShownMessages.During(() => combo.Type("13")));
                Assert.Equal(12, combo.SelectedFont.Size);
                Assert.Empty(ShownMessages.During(() => combo.Type("14")));
                Assert.Equal(14, combo.SelectedFont.Size);
            }
        }
    }
}
