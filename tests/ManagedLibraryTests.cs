/*
 * Exercises ManagedLibrary and TagManage against a small XML project that ProjectFolder.Open
 * writes to a fresh folder, and every test that needs a library repeats that through Open. Tag
 * checks return 0 to accept a tag and nonzero to reject it. A TagManage session reads the
 * project's tags, holds the tags written to it, and makes them visible to the library only after
 * Commit. Screen listing, the BCD and text helpers and SendMessage are checked as plain calls;
 * SendMessage is checked against a form that records the user messages it receives.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Editor;
using PPGLIB_Managed;
using Xunit;

namespace Tests
{
    public class ManagedLibraryTests
    {
        /// <summary>
        /// Tags 1 to 7 sit on three devices, and 7 is the highest id, so a session's first new id
        /// is 8. Only the PLC tags carry a memory type and an address.
        /// </summary>
        const string Project = @"<Project name='Tags'>
  <Language index='0' name='English' font='Arial'/>
  <Device id='0' name='System' protocol='0'/>
  <Device id='1' name='Internal' protocol='0'/>
  <Device id='2' name='PLC' protocol='100'/>
  <Tag id='1' name='SYS_Screen' device='0' type='5'/>
  <Tag id='2' name='Run' device='1' type='0'/>
  <Tag id='3' name='Level' device='2' type='5' memory='4x' address='100'/>
  <Tag id='4' name='DoorOpen' device='2' type='0' memory='1x' address='5'/>
  <Tag id='5' name='Speed' device='2' type='7' memory='4x' address='200'/>
  <Tag id='6' name='Text' device='1' type='8' count='20'/>
  <Tag id='7' name='Total' device='1' type='2'/>
  <Screen number='1' name='Main'>
    <Object control='PushButton' left='1' top='2' width='3' height='4'><P id='25078' value='PB_1'/><P id='12389' value='2'/></Object>
  </Screen>
  <Screen number='2' name='Setup'/>
  <Screen number='1001' name='My Keypad'/>
</Project>";

        static ManagedLibrary Open()
        {
            // The project is opened first so the library created next reads this test's tags and
            // screens.
            ProjectFolder.Open(Project);
            ManagedLibrary library = new ManagedLibrary();
            library.Init(IntPtr.Zero, false);
            return library;
        }

        [Fact]
        public void TagsAreFilteredByGroupAndIOType()
        {
            using (ManagedLibrary library = Open())
            {
                // A numeric output entry takes writable numeric tags, not a read-only input bit or a system tag.
                Assert.Equal(0, library.TagCheck_WithoutErrorMsg(3, TagGroup.ANALOG, TagIOType.OUTPUT));
                // Tag 4 is rejected by the same ANALOG output check that accepts tag 3.
                Assert.NotEqual(0, library.TagCheck_WithoutErrorMsg(4, TagGroup.ANALOG, TagIOType.OUTPUT));
                // DoorOpen is refused for writing but accepted for monitoring, so between these
                // two calls the IO type alone decides.
                Assert.NotEqual(0, library.TagCheck_WithoutErrorMsg(4, TagGroup.TAGGROUP_BIT, TagIOType.Write));
                Assert.Equal(0, library.TagCheck_WithoutErrorMsg(4, TagGroup.TAGGROUP_BIT, TagIOType.TAGIOTYPE_MONITORING));
                // Groups are flags combined with |: SYS_Screen on device 0 fails with ANALOG alone
                // and passes once SYSTEM is added.
                Assert.NotEqual(0, library.TagCheck_WithoutErrorMsg(1, TagGroup.ANALOG, TagIOType.ALL));
                Assert.Equal(0, library.TagCheck_WithoutErrorMsg(1, TagGroup.ANALOG | TagGroup.SYSTEM, TagIOType.ALL));
                // An id with no tag is rejected even when every group and IO type is allowed.
                Assert.NotEqual(0, library.TagCheck_WithoutErrorMsg(99, TagGroup.ALL, TagIOType.ALL));

                // A session takes the tags of its groups; an IO type of 0 doesn't restrict.
                using (TagManage session = new TagManage(library, false, TagManage.GetDataInfo(TagGroup.TAG_GROUPALL & ~TagGroup.TAG_GROUP_SYSTEM, 0), 0))
                {
                    session.Reload();
                    // With all three devices asked for, the six non-system tags come back sorted
                    // by name, and the session's groups leave SYS_Screen out.
                    List<TAGINFO> tags = session.GetSelectedDeviceTagList(new List<short> { 0, 1, 2 }, false, false, true);
                    Assert.Equal(new[] { "DoorOpen", "Level", "Run", "Speed", "Text", "Total" }, tags.Select(t => t.TagName));
                    // With device 0 dropped and the last two flags swapped, only Run is returned.
                    Assert.Equal(new[] { "Run" }, session.GetSelectedDeviceTagList(new List<short> { 1, 2 }, false, true, false).Select(t => t.TagName));
                }
            }
        }

        [Fact]
        public void DataTypesBelongToTheirGroups()
        {
            using (ManagedLibrary library = Open())
            {
                // GetTagGroupFromTagDataType is static and needs no session.
                Assert.Equal(TagGroup.DIGITAL, TagManage.GetTagGroupFromTagDataType(TagDataType.Discrete));
                Assert.Equal(TagGroup.DOUBLEWORD, TagManage.GetTagGroupFromTagDataType(TagDataType.BCD32));
                // Tags 7 and 5 (types 2 and 7) count as Numeric, and the 20-element text tag 6
                // does not. Tag 2 (type 0) does not count as WordState.
                Assert.True(library.CompareTagDataType(library.GetTagInfoFromID(7), TagGroup.Numeric));
                Assert.True(library.CompareTagDataType(library.GetTagInfoFromID(5), TagGroup.Numeric));
                Assert.False(library.CompareTagDataType(library.GetTagInfoFromID(6), TagGroup.Numeric));
                Assert.False(library.CompareTagDataType(library.GetTagInfoFromID(2), TagGroup.WordState));
                // LINEMAIN_SETTAG accepts the 4x tag 3 but not the 1x tag 4.
                Assert.True(library.CompareTagIOType(library.GetTagInfoFromID(3), TagIOType.LINEMAIN_SETTAG));
                Assert.False(library.CompareTagIOType(library.GetTagInfoFromID(4), TagIOType.LINEMAIN_SETTAG));
                // No tag has id 0, so the not-set data type comes back.
                Assert.Equal((int)TagDataType.TAG_DATA_TYPE_NOT_SETTING, library.GetTagDataTypeFromID(0));
                // Name lookup gives -1 when nothing matches and ignores case, so "level" finds
                // Level with id 3.
                Assert.Equal(-1, library.GetTagIDFromName("Nothing"));
                Assert.Equal(3, library.GetTagIDFromName("level"));
            }
        }

        [Fact]
        public void ValueRangesAndBCD()
        {
            using (ManagedLibrary library = Open())
            {
                // -32768 is the lowest Signed16 value and passes. -1 can't be unsigned. 10000
                // needs a fifth BCD digit, beyond the four that fit in 16 bits.
                Assert.True(library.IsRangeNumeric(TagDataType.Signed16, -32768));
                Assert.False(library.IsRangeNumeric(TagDataType.Unsigned16, -1));
                Assert.False(library.IsRangeNumeric(TagDataType.BCD16, 10000));
                // Each decimal digit takes one nibble: 1234 becomes 0x1234, and 0x98765432 reads
                // back as 98765432.
                Assert.Equal(0x1234u, ManagedLibrary.UIntToBCD(1234));
                Assert.Equal(98765432u, ManagedLibrary.BCDToUInt(0x98765432));
            }
        }

        [Fact]
        public void ScreenListsHoldScreensOrKeypads()
        {
            using (ManagedLibrary library = Open())
            {
                Dictionary<int, SCREENINFO> screens = new Dictionary<int, SCREENINFO>();
                // With the first flag false, only the project's screens 1 and 2 come back. With it
                // true, the same dictionary also gets user keypad 1001 and at least one system
                // text keypad that the project doesn't list.
                library.GetScreenList(ref screens, false, true);
                Assert.Equal(new[] { 1, 2 }, screens.Keys);
                library.GetScreenList(ref screens, true, true);
                Assert.True(screens[1001].IsUserKeypad);
                Assert.True(screens.Values.Any(s => s.IsSystemKeypad_Text));
                Assert.False(screens[1001].IsUserScreen);

                // ToStringMode_Keypad is static, so it switches the format of every SCREENINFO.
                // False gives "number: name" and true gives the name alone.
                SCREENINFO.ToStringMode_Keypad = false;
                Assert.Equal("2: Setup", screens[2].ToString());
                SCREENINFO.ToStringMode_Keypad = true;
                Assert.Equal("Setup", screens[2].ToString());
            }
        }

        [Fact]
        public void ASessionWritesNewTagsIntoTheProject()
        {
            using (ManagedLibrary library = Open())
            using (TagManage session = new TagManage(library, false, TagManage.GetDataInfo(TagGroup.STANDERDTAG, TagIOType.INT), 0))
            {
                session.Reload();
                short id = session.GetNewTagID();
                Assert.Equal(8, id);
                // Name lookup in the session ignores case, so "RUN" matches Run on the given
                // device.
                Assert.True(session.FindTagName("RUN", 0));
                Assert.True(session.WriteTag(new TAGINFO { TagID = id, TagName = "NEW_TAG", DeviceID = 2, DataType = 3, DataCount = 1, MemoryType = "4x", Address = "7" }, true, true));
                // A tag with an empty name is refused.
                Assert.False(session.WriteTag(new TAGINFO { TagID = id, TagName = "" }, true, true));
                // Written tags stay in the session until Commit, so the library can't find NEW_TAG
                // yet.
                Assert.Equal(-1, library.GetTagIDFromName("NEW_TAG"));
                session.Commit();
                // After Commit, the library joins the memory type "4x" and the address "7" into
                // "4x7".
                Assert.Equal("4x7", library.GetTagInfoFromID(id).PLCAddress);
                Assert.Equal(3, library.GetTagDataTypeFromID(id));
            }
            // After the session is disposed, reloading the editor's own tag list shows the
            // committed tag under id 8.
            EditorApp.Current.Tags.Reload();
            Assert.Equal("NEW_TAG", EditorApp.Current.Tags.Find(8).TagName);
        }

        /// <summary>
        /// Records each user message as Msg*1000 + wParam + lParam, so one int carries all three.
        /// </summary>
        class MessageWindow : Form
        {
            public readonly List<int> Received = new List<int>();
            protected override void WndProc(ref Message m)
            {
                // 0x0400 is WM_USER; the form's lower, system messages are not recorded.
                if (m.Msg >= 0x0400)
                    Received.Add(m.Msg * 1000 + (int)m.WParam + (int)m.LParam);
                base.WndProc(ref m);
            }
        }

        [Fact]
        public void MessagesReachTheWindowThatOwnsTheHandle()
        {
            using (MessageWindow window = new MessageWindow())
            {
                // 0x0950 sent with 3 and 1 is recorded as 0x0950*1000+4. The message to a zero
                // handle reaches no window, so the list holds only that one entry.
                ManagedLibrary.SendMessage(window.Handle, 0x0950, 3, 1);
                ManagedLibrary.SendMessage(IntPtr.Zero, 0x0951, 0, 0);
                Assert.Equal(new[] { 0x0950 * 1000 + 4 }, window.Received);
            }
        }

        [Fact]
        public void FileNamesAndTextHelpers()
        {
            short error;
            // A colon makes the name invalid and sets a nonzero error code.
            Assert.True(ManagedLibrary.IsInvalidFileName("a:b", out error));
            Assert.NotEqual(0, error);
            // "con.jpg" is refused because CON is a reserved device name on Windows, even with an
            // extension.
            Assert.True(ManagedLibrary.IsInvalidFileName("con.jpg", out error));
            Assert.False(ManagedLibrary.IsInvalidFileName("Shot 1.jpg", out error));
            // StringRight returns the last n characters, or the whole string when it is shorter
            // than n.
            Assert.Equal(".JPG", ManagedLibrary.StringRight("a.JPG", 4));
            Assert.Equal("ab", ManagedLibrary.StringRight("ab", 4));
            List<string> parts = new List<string>();
            // With a count of 9, the split pads the list to nine parts with empty strings and
            // returns 9. With a count of 0, it returns the two pieces found in "x, y". The list is
            // reused through ref.
            Assert.Equal(9, ManagedLibrary.DivineString("A\tB", ref parts, 9, '\t'));
            Assert.Equal(new[] { "A", "B", "", "", "", "", "", "", "" }, parts);
            Assert.Equal(2, ManagedLibrary.DivineString("x, y", ref parts, 0, ','));
        }
    }
}
