/*
 * Drives the property list pane along the editor's own path. It opens a project and shows the pane
 * over a main window that records notifications. It then changes the selection, sends the pane the
 * selection-change or screen-change message, and inspects the grid through reflection. Select
 * returns the ObjDefine sheet the grid holds, and Row finds a row by name anywhere in the sheet's
 * tree. EditControl, Choose and Type reach the non-public members that a click, a pick or Enter
 * would call. Edits are checked on the opened screen's ScreenObject instances, and notifications
 * on the main window's list.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Editor;
using Manage_PropertyList;
using PPGLIB_Managed;
using Xunit;

namespace Tests
{
    public class PropertyListTests
    {
        /// <summary>
        /// Objects 1 and 2 are both StaticText, with equal heights but different texts, which the
        /// multi-selection test relies on.
        /// </summary>
        const string Project = @"<Project name='Panel'>
  <Language index='0' name='English' font='Arial'/>
  <Device id='0' name='System' protocol='0'/>
  <Device id='1' name='Internal' protocol='0'/>
  <Device id='2' name='PLC' protocol='100'/>
  <Tag id='1' name='Level' device='2' type='5' memory='4x' address='100'/>
  <Tag id='2' name='Run' device='1' type='0'/>
  <Screen number='1' name='Main'>
    <Object control='NumericDisplay' left='160' top='60' width='120' height='40'><P id='25078' value='ND_Level'/><P id='12389' value='1'/></Object>
    <Object control='StaticText' left='20' top='10' width='300' height='30'><P id='25078' value='ST_1'/><P id='25227' value='Title'/></Object>
    <Object control='StaticText' left='90' top='130' width='190' height='30'><P id='25078' value='ST_2'/><P id='25227' value='Motor'/></Object>
    <Object control='Gauge3D' left='0' top='200' width='50' height='50'><P id='25078' value='G_1'/></Object>
  </Screen>
</Project>";

        /// <summary>
        /// Each id is WM_USER (0x0400) plus an offset. The UM_PL ids are sent to the pane, and the
        /// UM_PLN ids are the notifications the main window records.
        /// </summary>
        const int UM_PL_SCREENCHANGE = 0x0400 + 0x550;
        const int UM_PL_SELOBJCHANGE = 0x0400 + 0x551;
        const int UM_PLN_STARTSETPROPERTY = 0x0400 + 0x572;
        const int UM_PLN_ENDSETPROPERTY = 0x0400 + 0x573;

        // The editor's main window: records the pane's notifications.
        class MainWindow : Form
        {
            /// <summary>
            /// Holds every message at or above WM_USER, in arrival order.
            /// </summary>
            public readonly List<int> Received = new List<int>();
            protected override void WndProc(ref Message m)
            {
                if (m.Msg >= 0x0400)
                    Received.Add(m.Msg);
                base.WndProc(ref m);
            }
        }

        // Opens the project and, over a main window, the pane as the View > Property List command does.
        static void WithPane(Action<Form, MainWindow, List<ScreenObject>> test)
        {
            // Only screen 1's objects are passed on, indexed in their XML order.
            List<ScreenObject> objects = ProjectFolder.Open(Project).FindScreen(1).Objects;
            using (MainWindow main = new MainWindow())
            using (Form pane = (Form)Control.FromHandle(Form_PropertyList.ShowPropertyList(main.Handle)))
                test(pane, main, objects);
        }

        // Selects the objects in the editor, tells the pane as the main window does and returns
        // what the pane's grid shows.
        internal static ObjDefine Select(Form pane, params ScreenObject[] objects)
        {
            // The selection is set before the message so the pane finds it when it rebuilds; an
            // empty selection yields the screen's sheet.
            EditorApp.Select(objects.ToList());
            ManagedLibrary.SendMessage(pane.Handle, UM_PL_SELOBJCHANGE, 0, 0);
            // The grid is a private field of the pane. Clearing IsReadOnly lets its cells apply
            // edits.
            UIPropertyGrid grid = (UIPropertyGrid)pane.GetType().GetField("uiPropertyGrid", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(pane);
            grid.IsReadOnly = false;
            return (ObjDefine)grid.GetItemsContainer();
        }

        internal static PropertyElement Row(ObjDefine sheet, string name)
        {
            Func<PropertyElement, IEnumerable<PropertyElement>> all = null;
            // all flattens a row and its children depth-first, parent before children. First then
            // returns the earliest row with the name and throws InvalidOperationException when
            // there is none.
            all = e => new[] { e }.Concat(e.Children.SelectMany(c => all(c)));
            return all(sheet.RootElement).First(e => e.Name == name);
        }

        // The control a row's cell edits with, made as when the row is clicked.
        internal static Control EditControl(PropertyElement row)
        {
            // GetEditControl is non-public and takes no arguments.
            return (Control)row.ValueCell.GetType().GetMethod("GetEditControl", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(row.ValueCell, null);
        }

        internal static object Invoke(object target, string method, params object[] args)
        {
            // Walks up from the runtime type with DeclaredOnly, because GetMethod with NonPublic
            // does not return private methods declared on a base class.
            for (Type type = target.GetType(); type != null; type = type.BaseType)
            {
                MethodInfo info = type.GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
                if (info != null)
                    return info.Invoke(target, args);
            }
            throw new MissingMethodException(method);
        }

        // Picks an item of a combo cell's list as a click does.
        internal static void Choose(PropertyElement row, string text)
        {
            // A combo cell edits with a ListView. Clearing the selection first leaves exactly the
            // chosen item selected before the cell's handler runs.
            ListView list = (ListView)EditControl(row);
            ListViewItem item = list.Items.Cast<ListViewItem>().First(i => i.Text == text);
            list.SelectedIndices.Clear();
            list.SelectedIndices.Add(item.Index);
            Invoke(row.ValueCell, "OnSelectedIndexChanged");
        }

        // Types a number into the row's text cell and commits it as Enter does (answering the
        // pane's error, if any); returns whether the cell took it.
        static bool Type(PropertyElement row, string text)
        {
            PropertyGridCell_NumText cell = (PropertyGridCell_NumText)row.ValueCell;
            // ApplyValueChange runs only when Validation passes, so a rejected value never reaches
            // the object.
            EditControl(row).Text = text;
            bool taken = false;
            ShownMessages.During(() =>
            {
                taken = cell.Validation();
                if (taken)
                    cell.GetType().GetMethod("ApplyValueChange", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(cell, null);
            });
            return taken;
        }

        [Fact]
        public void ThePaneShowsTheSelectedObjectAndWritesAnEditIntoTheProject()
        {
            WithPane((pane, main, objects) =>
            {
                // Selecting nothing gives the screen sheet, which shows screen 1's name.
                ObjDefine screen = Select(pane);
                Assert.IsType<ObjDefine_Screen>(screen);
                Assert.Equal("Main", Row(screen, "Screen Name").ValueCell.Text);

                ObjDefine sheet = Select(pane, objects[0]);
                Assert.IsType<ObjDefine_NumericDisplay>(sheet);
                // The tag row shows the tag's name, Level.
                Assert.Equal("Level", Row(sheet, "Data Display Tag").ValueCell.Text);

                // The typed Left reaches the object's Rect, and the pane brackets the write with
                // start and end notifications to the main window.
                Assert.True(Type(Row(sheet, "Left"), "170"));
                Assert.Equal(170, objects[0].Rect.Left);
                Assert.Contains(UM_PLN_STARTSETPROPERTY, main.Received);
                Assert.Contains(UM_PLN_ENDSETPROPERTY, main.Received);

                // 99999 fails Validation, so the object keeps 170.
                Assert.False(Type(Row(sheet, "Left"), "99999"));
                Assert.Equal(170, objects[0].Rect.Left);
            });
        }

        [Fact]
        public void SeveralObjectsShowTheValuesTheyShareAndTakeAnEditTogether()
        {
            WithPane((pane, main, objects) =>
            {
                ObjDefine sheet = Select(pane, objects[1], objects[2]);
                // Both static texts are 30 high, so the Height row shows that value. Their texts
                // differ, so the Text row is indeterminate.
                Assert.Equal("30", Row(sheet, "Height").ValueCell.Text);
                Assert.False(Row(sheet, "Height").Indeterminate);
                Assert.True(Row(sheet, "Text").Indeterminate);

                // One typed value is written to every selected object, and only Top changes:
                // object 1 keeps its Left of 20.
                Assert.True(Type(Row(sheet, "Top"), "50"));
                Assert.Equal(50, objects[1].Rect.Top);
                Assert.Equal(50, objects[2].Rect.Top);
                Assert.Equal(20, objects[1].Rect.Left);
            });
        }

        [Fact]
        public void TheSheetFollowsTheControlNameAndATagRowOffersOnlyItsGroup()
        {
            WithPane((pane, main, objects) =>
            {
                // The sheet type follows the control name. Gauge3D gets the plain ObjDefine, whose
                // rows include Width but not Description, so Row throws there.
                Assert.IsType<ObjDefine_StaticText>(Select(pane, objects[1]));
                ObjDefine plain = Select(pane, objects[3]);
                Assert.Equal(typeof(ObjDefine), plain.GetType());
                Assert.Equal("50", Row(plain, "Width").ValueCell.Text);
                Assert.Throws<InvalidOperationException>(() => Row(plain, "Description"));

                // The tag row edits with a UITagControl whose private combo lists only Level, not
                // Run.
                UITagControl tags = (UITagControl)EditControl(Row(Select(pane, objects[0]), "Data Display Tag"));
                ComboBox combo = (ComboBox)typeof(UITagControl).GetField("comboBox_TagSelect", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(tags);
                Assert.Equal(new[] { "Level" }, combo.Items.Cast<object>().Select(o => o.ToString()));
            });
        }

        // Each filter, picked in the Filter row's drop-down, rebuilds the rows from inside that
        // drop-down; Mono is left holding no disposed drop-down (its next click reads the one it holds).
        [Fact]
        public void TheFilterRowFiltersTheRowsFromItsDropDown()
        {
            WithPane((pane, main, objects) =>
            {
                ObjDefine sheet = Select(pane, objects[0]);
                // KeyboardCapture is a non-public static of Application, read through reflection
                // after each pick.
                PropertyInfo capture = typeof(Application).GetProperty("KeyboardCapture", BindingFlags.Static | BindingFlags.NonPublic);
                foreach (string filter in new[] { "Color", "Text", "Tag", "All" })
                {
                    PropertyElement row = Row(sheet, "Filter");
                    // The drop-down opens at a screen rectangle converted from pane coordinates.
                    row.ValueCell.ShowEditControl(pane.RectangleToScreen(new Rectangle(100, 90, 150, 19)), System.Windows.Forms.Screen.PrimaryScreen);
                    Choose(row, filter);
                    ToolStrip held = (ToolStrip)capture.GetValue(null, null);
                    Assert.True(held == null || !held.IsDisposed);
                    // Only the Color filter both shows Text Color and hides Left. "All" comes last
                    // and brings Left back.
                    Assert.Equal(filter == "Color", sheet.GridRows.Any(r => r.Name == "Text Color") && sheet.GridRows.All(r => r.Name != "Left"));
                }
                Assert.Contains(sheet.GridRows, r => r.Name == "Left");
            });
        }

        // Once a text row's editor has closed, its text box no longer holds the focus (Mono would
        // still send it the keys typed in the pane).
        [Fact]
        public void AClosedTextEditorLetsGoOfTheFocus()
        {
            WithPane((pane, main, objects) =>
            {
                PropertyElement row = Row(Select(pane, objects[0]), "Prefix");
                // Opening the editor gives its text box the focus, which ClosePullDown has to take
                // away.
                row.ValueCell.ShowEditControl(pane.RectangleToScreen(new Rectangle(100, 90, 150, 19)), System.Windows.Forms.Screen.PrimaryScreen);
                Control box = EditControl(row);
                Assert.True(box.Focused);
                row.ValueCell.ClosePullDown();
                Assert.False(box.Focused);
            });
        }

        // A screen change clears the rows while the current cell sits below hidden ones.
        [Fact]
        public void AScreenChangeClearsTheRowsWhicheverCellIsCurrent()
        {
            WithPane((pane, main, objects) =>
            {
                // Fixed bounds give the pane the same size on every run.
                pane.Bounds = new Rectangle(940, 0, 320, 640);
                ObjDefine sheet = Select(pane, objects[1]);
                DataGridView view = (DataGridView)typeof(UIPropertyGrid).GetField("dataGridView_Grid", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(sheet.Grid);
                // The grid's private DataGridView is reached by reflection, and its current cell
                // is moved to the Text Color row.
                view.CurrentCell = view.Rows[Row(sheet, "Text Color").Row.RowIndex].Cells[0];
                EditorApp.Select(new List<ScreenObject>());
                ManagedLibrary.SendMessage(pane.Handle, UM_PL_SCREENCHANGE, 0, 0);
                Assert.IsType<ObjDefine_Screen>(sheet.Grid.GetItemsContainer());
            });
        }

        // Lock disables the object's rows but Lock and Filter, also when the object is selected
        // again; unlocked, they are enabled again.
        [Fact]
        public void LockDisablesTheObjectsRowsUntilUnlocked()
        {
            WithPane((pane, main, objects) =>
            {
                ObjDefine sheet = Select(pane, objects[0]);
                // Checking Lock takes effect at once, with no commit step.
                Row(sheet, "Lock").ValueCell.Checked = true;
                Assert.False(Row(sheet, "Left").Row.IsEnable);
                Assert.False(Row(sheet, "Data Display Tag").Row.IsEnable);

                // Selecting the object again builds a new sheet, and its rows still come up
                // disabled.
                sheet = Select(pane, objects[0]);
                Assert.False(Row(sheet, "Left").Row.IsEnable);
                Assert.True(Row(sheet, "Lock").Row.IsEnable && Row(sheet, "Filter").Row.IsEnable);

                // Unchecking Lock re-enables the rows on the same sheet.
                Row(sheet, "Lock").ValueCell.Checked = false;
                Assert.True(Row(sheet, "Left").Row.IsEnable);
                Assert.True(Row(sheet, "Data Display Tag").Row.IsEnable);
            });
        }
    }
}
