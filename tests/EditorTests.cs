/*
 * Drives the Property List's button-row editors end to end against one fixed in-memory project.
 * Each test shows the pane over a throwaway main form and selects one object of screen 1. Most
 * tests then click a row's button. The resulting dialog is modal, so a Forms timer polls the open
 * forms, runs the test's actions on the dialog and ends it with OK or Cancel, while the messages
 * shown during the click are collected. A sorted snapshot of the object's property map shows that
 * Cancel or a refused OK changes nothing and that OK writes the edited values. Reflection reaches
 * private controls and commit methods so that clicks and typing go through the editors' own
 * handlers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Editor;
using Manage_PropertyList;
using PPGLIB_Managed;
using Xunit;
using static Tests.PropertyListTests;

namespace Tests
{
    // The property editors that open from the Property List's button rows (jobs 13 to 19).
    public class EditorTests
    {
        /// <summary>
        /// Screen 1 holds one object for each editor under test, and the tests index them in this
        /// order as objects[0] to objects[6]. The images &lt;2&gt; and &lt;3&gt; are created as
        /// files by WithPane. Screens 2 and 3 exist so that the screen selector has a screen left
        /// to offer and the pen and recipe editors have tags to check against.
        /// </summary>
        const string Project = @"<Project name='Panel'>
  <Language index='0' name='English' font='Arial'/>
  <Language index='1' name='Deutsch' font='Arial'/>
  <Font id='1' name='Arial' size='12'/>
  <Device id='0' name='System' protocol='0'/>
  <Device id='1' name='Internal' protocol='0'/>
  <Device id='2' name='PLC' protocol='100'/>
  <Tag id='1' name='Level' device='2' type='5' memory='4x' address='100'/>
  <Tag id='2' name='Speed' device='1' type='7'/>
  <Tag id='3' name='Setpoint' device='2' type='3' memory='4x' address='300'/>
  <Tag id='4' name='Total' device='1' type='6'/>
  <Screen number='1' name='Main'>
    <Object control='MultiStateBitmap' left='0' top='0' width='80' height='80'><P id='25078' value='MSB'/><P id='12389' value='1'/><P id='13020' value='2'/><P id='9890' value='0'/>
      <P id='49873' index='0' value='0'/><P id='57748' index='0' value='&lt;2&gt;'/><P id='58075' index='0' value='Off'/>
      <P id='49873' index='1' value='1'/><P id='57748' index='1' value='&lt;3&gt;'/><P id='58075' index='1' value='On'/></Object>
    <Object control='MultiStateIndicator' left='100' top='0' width='80' height='40'><P id='25078' value='MSI'/><P id='12389' value='1'/><P id='9890' value='1'/>
      <P id='38664' index='0' value='1'/><P id='50504' index='0' value='0'/><P id='59146' index='0' value='Stopped&#9;Halt'/><P id='45376' index='0' value='1'/>
      <P id='38664' index='1' value='1'/><P id='50504' index='1' value='1'/><P id='59146' index='1' value='Running&#9;Lauf'/><P id='45376' index='1' value='1'/></Object>
    <Object control='AnimationBitmap' left='200' top='0' width='80' height='80'><P id='25078' value='AB'/><P id='5210' value='1'/><P id='12414' value='1'/><P id='13020' value='2'/>
      <P id='49873' index='0' value='0'/><P id='57748' index='0' value='&lt;2&gt;'/><P id='49873' index='1' value='1'/><P id='57748' index='1' value='&lt;3&gt;'/></Object>
    <Object control='Recipe' left='300' top='0' width='100' height='40'><P id='25078' value='RC'/><P id='10694' value='0'/>
      <P id='45189' index='0' value='3'/><P id='42363' index='0' value='0'/><P id='54652' index='0' value='150'/></Object>
    <Object control='LineTrendGraph' left='0' top='100' width='300' height='200'><P id='25078' value='LTG'/>
      <P id='45197' index='0' value='1'/><P id='45263' index='0' value='9'/><P id='42649' index='0' value='1'/><P id='42650' index='0' value='1'/><P id='59035' index='0' value='Level&#9;Pegel'/>
      <P id='45197' index='1' value='2'/><P id='45263' index='1' value='12'/><P id='42649' index='1' value='2'/><P id='42650' index='1' value='2'/><P id='59035' index='1' value='Speed&#9;Tempo'/>
      <P id='45197' index='2' value='3'/><P id='45263' index='2' value='10'/><P id='42649' index='2' value='3'/><P id='42650' index='2' value='3'/><P id='59035' index='2' value='Setpoint&#9;Soll'/></Object>
    <Object control='AlarmMessage2' left='300' top='100' width='300' height='200'><P id='25078' value='AL'/>
      <P id='47034' index='0' value='1'/><P id='47034' index='1' value='2'/><P id='47034' index='2' value='0'/><P id='47034' index='3' value='3'/><P id='47034' index='4' value='4'/>
      <P id='47034' index='5' value='5'/><P id='47034' index='6' value='6'/><P id='47034' index='7' value='7'/><P id='47034' index='8' value='8'/>
      <P id='6094' value='1'/><P id='6095' value='1'/><P id='6073' value='1'/><P id='6064' value='1'/><P id='6066' value='1'/><P id='6065' value='1'/></Object>
    <Object control='ScreenSelector' left='0' top='320' width='200' height='40'><P id='25078' value='SS'/><P id='46897' index='0' value='1'/><P id='46897' index='1' value='2'/></Object>
  </Screen>
  <Screen number='2' name='Settings'/>
  <Screen number='3' name='Alarms'/>
</Project>";

        // Opens the project (with its bitmaps <2> and <3>) and, over a main window, the pane as the
        // View > Property List command does.
        static void WithPane(Action<Form, List<ScreenObject>> test)
        {
            // ProjectFolder.Open takes the XML text itself, not a path.
            Project project = ProjectFolder.Open(Project);
            // The bitmap folder must exist before the image files are saved into it;
            // CreateDirectory does nothing if it is already there.
            Directory.CreateDirectory(project.BitmapFolder);
            // With 2.png and 3.png present, an image added by an editor becomes the next free
            // number; the bitmap and animation tests expect <4>.
            foreach (short number in new short[] { 2, 3 })
            {
                // The blank 16 by 16 image only has to exist as a file, and it is disposed once
                // saved.
                using (Bitmap bitmap = new Bitmap(16, 16))
                    bitmap.Save(Path.Combine(project.BitmapFolder, number + ".png"), ImageFormat.Png);
            }
            // The main form only supplies an owner handle; ShowPropertyList returns the pane's
            // handle, and Control.FromHandle turns it back into the Form so that it can be sized
            // and disposed with the main form.
            using (Form main = new Form())
            using (Form pane = (Form)Control.FromHandle(Form_PropertyList.ShowPropertyList(main.Handle)))
            {
                // Gives the pane a fixed size and place before the test touches its rows.
                pane.Bounds = new Rectangle(940, 0, 320, 640);
                // Only screen 1's objects are handed on; their list order is the XML order.
                test(pane, project.FindScreen(1).Objects);
            }
        }

        /// <summary>
        /// GetField with NonPublic finds private fields only on the type that declares them, so the
        /// loop climbs from the runtime type through each base type. The first type with the name
        /// wins, and MissingFieldException is thrown once object is passed. A field of another type
        /// fails at the cast with InvalidCastException.
        /// </summary>
        static T Field<T>(object owner, string name)
        {
            for (Type type = owner.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (field != null)
                    return (T)field.GetValue(owner);
            }
            throw new MissingFieldException(name);
        }

        // Clicks the row's button as the pane does, runs the action on the dialog it opens (the
        // action ends it with OK or Cancel) and returns the messages shown meanwhile, answered OK.
        static List<string> Edit<T>(ObjDefine sheet, string row, Action<T> onDialog) where T : Form
        {
            // An exception from the dialog's actions is raised inside the modal loop of
            // ButtonClicked; it is held here and rethrown after that loop returns, so that it
            // fails the calling test.
            Exception failure = null;
            // A Forms timer ticks on the UI thread, including inside the dialog's modal loop, so
            // the actions can touch the dialog's controls directly; it polls every 100 ms until a
            // dialog appears.
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                // OpenForms is copied into an ArrayList before filtering so that forms opening or
                // closing meanwhile do not disturb the enumeration; only a visible form of type T
                // counts.
                T dialog = new ArrayList(Application.OpenForms).OfType<T>().FirstOrDefault(f => f.Visible);
                if (dialog != null)
                {
                    // Stopping first keeps later ticks from running the actions a second time
                    // while they are still pumping messages, for example while a file dialog is
                    // open.
                    timer.Stop();
                    try
                    {
                        onDialog(dialog);
                    }
                    catch (Exception ex)
                    {
                        // The dialog is cancelled so that the modal call returns and the held
                        // failure can be rethrown instead of the test hanging.
                        failure = ex;
                        dialog.DialogResult = DialogResult.Cancel;
                    }
                }
            };
            timer.Start();
            try
            {
                // ButtonClicked blocks in the dialog's modal loop until the timer's actions end
                // it; ShownMessages.During gathers every message box text shown meanwhile, in
                // order.
                List<string> shown = ShownMessages.During(() => Row(sheet, row).ValueCell.ButtonClicked());
                // The dialog's exception is wrapped so that the test report shows it came from
                // inside the dialog, with the original kept as the inner exception.
                if (failure != null)
                    throw new Exception("In the dialog: " + failure.Message, failure);
                return shown;
            }
            finally
            {
                // The timer is disposed even when the click or the rethrow fails, so it cannot
                // keep ticking into a later test.
                timer.Dispose();
            }
        }

        static void Click(Form dialog, string button)
        {
            // PerformClick runs the button's own Click handlers, so OK and Cancel pass through the
            // dialog's checks exactly as a mouse click would.
            Field<Button>(dialog, button).PerformClick();
        }

        static List<string> Props(ScreenObject obj)
        {
            // Each entry becomes its key's upper 32 bits, then its lower 32 bits in brackets, then
            // the value; a key with upper half 25078, lower half 0 and value MSB gives
            // "25078[0]=MSB". Sorting by key lets two snapshots be compared whatever order the
            // entries were written in.
            return obj.Props.OrderBy(p => p.Key).Select(p => (p.Key >> 32) + "[" + (uint)p.Key + "]=" + p.Value).ToList();
        }

        static void SelectListRow(ListView list, int index)
        {
            // Clearing first leaves exactly the one row selected, so the editor shows that item
            // alone.
            list.SelectedIndices.Clear();
            list.SelectedIndices.Add(index);
        }

        // Types into a text cell and commits it as Enter does.
        static void TypeText(PropertyElement row, string text)
        {
            // The text goes into the cell's edit control, and the private Validation decides
            // whether it may be committed. When it refuses, ApplyValueChange is not called and the
            // old value stays; the recipe test types 99999 to reach that case.
            EditControl(row).Text = text;
            if ((bool)Invoke(row.ValueCell, "Validation"))
                Invoke(row.ValueCell, "ApplyValueChange");
        }

        // Sets a spin cell and commits it as Enter does.
        static void Spin(PropertyElement row, decimal value)
        {
            ((NumericUpDown)EditControl(row)).Value = value;
            // The private handler is called directly because setting Value alone stops at the
            // control and is not committed.
            Invoke(row.ValueCell, "ValueChangedExec", true);
        }

        // The element of a list editor's item, by its row name.
        static PropertyElement ItemRow(PropertyElementArrayItem item, string name)
        {
            // The lambda is declared as null first so that its own body can call it; the walk
            // yields the root, then each child's subtree in order.
            Func<PropertyElement, IEnumerable<PropertyElement>> all = null;
            all = e => new[] { e }.Concat(e.Children.SelectMany(c => all(c)));
            // The first element with the name, in that depth-first order, is returned; First
            // throws InvalidOperationException when no element has it.
            return all(item.RootElement).First(e => e.Name == name);
        }

        static IEnumerable<Control> AllControls(Control parent)
        {
            // Depth first: each child is yielded before its own descendants, so every control
            // under the parent appears once.
            foreach (Control child in parent.Controls)
            {
                yield return child;
                foreach (Control grandChild in AllControls(child))
                    yield return grandChild;
            }
        }

        // Answers the file dialogs (Mono's own open dialog) with this file until disposed.
        static Timer AnswerFileDialog(string path)
        {
            // Unlike the timer in Edit, this one keeps ticking after it answers, so it answers
            // every file dialog that opens until the caller disposes it.
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                // The dialog is matched by its runtime type name and visibility, since its type is
                // not referenced here.
                Form dialog = new ArrayList(Application.OpenForms).Cast<Form>().FirstOrDefault(f => f.GetType().Name == "DialogForm" && f.Visible);
                if (dialog == null)
                    return;
                // The first editable combo box takes the path as the file name; First throws if
                // the dialog has none.
                AllControls(dialog).OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
                // The & mnemonic markers are removed so that "&Open" and "Open" both match.
                AllControls(dialog).OfType<Button>().First(b => b.Text.Replace("&", "") == "Open").PerformClick();
            };
            timer.Start();
            return timer;
        }

        static string NewBitmapFile()
        {
            // A fresh GUID in the name keeps each call's file distinct in the shared temp folder;
            // the file is not removed afterwards.
            string path = Path.Combine(Path.GetTempPath(), "img_" + Guid.NewGuid().ToString("N") + ".bmp");
            using (Bitmap bitmap = new Bitmap(20, 20))
                bitmap.Save(path, ImageFormat.Bmp);
            return path;
        }

        static List<PropertyElementArrayItem> Items(Form dialog)
        {
            // Throws InvalidCastException for a dialog that is not a UIArrayItemEditForm, such as
            // the pen or column dialogs.
            return ((UIArrayItemEditForm)dialog).ItemList;
        }

        static ListView ItemListView(Form dialog)
        {
            return Field<ListView>(dialog, "listView_ItemList");
        }

        [Fact]
        public void MultiStateBitmapEditorAddsAndDeletesStatesAndWritesThemOnOkOnly()
        {
            // The first pass deletes a state and cancels, and the snapshot must be unchanged. The
            // second pass adds an image from a file, names it and deletes the old second state,
            // and only then presses OK.
            WithPane((pane, objects) =>
            {
                // objects[0] is the MultiStateBitmap, the first object of screen 1.
                ScreenObject msb = objects[0];
                ObjDefine sheet = Select(pane, msb);
                List<string> before = Props(msb);
                Edit<UIMultiStateBitmapEdit>(sheet, "Edit Images", dialog =>
                {
                    SelectListRow(ItemListView(dialog), 1);
                    Click(dialog, "button_Delete");
                    Click(dialog, "button_Cancel");
                });
                Assert.Equal(before, Props(msb));

                string file = NewBitmapFile();
                List<string> shown = Edit<UIMultiStateBitmapEdit>(sheet, "Edit Images", dialog =>
                {
                    SelectListRow(ItemListView(dialog), 0);
                    // The using block disposes the answering timer once PerformClick returns,
                    // which happens after the file dialog it opened has been answered.
                    using (AnswerFileDialog(file))
                        Field<UISplitButton>(dialog, "uiSplitButton_Add").PerformClick();
                    // The added state is appended as item 2 even though row 0 is selected, and it
                    // takes the number 2, after the existing 0 and 1.
                    PropertyElementArrayItem_MultiStateBitmap added = (PropertyElementArrayItem_MultiStateBitmap)Items(dialog)[2];
                    Assert.Equal(2u, added.Number);
                    Assert.Equal("", added.Note);
                    TypeText(ItemRow(added, "Note"), "High");

                    SelectListRow(ItemListView(dialog), 1);
                    Click(dialog, "button_Delete");
                    Click(dialog, "button_OK");
                });
                // Only the delete showed a message, answered OK. After it, index 0 keeps the Off
                // state and index 1 holds the added state with number 2 and note High, so the
                // count stays 2. Its image was copied in as 4.png because 2 and 3 were taken.
                Assert.Equal(new[] { "STRING 10202" }, shown);
                Assert.Equal(2, msb.GetLong(13020, 0));
                Assert.Equal(new[] { 0, 2 }, new[] { msb.GetLong(49873, 0), msb.GetLong(49873, 1) });
                Assert.Equal(new[] { "Off", "High" }, new[] { msb.GetString(58075, 0), msb.GetString(58075, 1) });
                Assert.Equal("<4>", msb.GetString(57748, 1));
                Assert.True(File.Exists(Path.Combine(EditorApp.Current.BitmapFolder, "4.png")));
            });
        }

        [Fact]
        public void MultiStateIndicatorEditorKeepsMessageNumbersUniqueAndWritesTheSetStates()
        {
            // Adding and cancelling must leave the snapshot as it was; the second pass also checks
            // that a taken message number is refused.
            WithPane((pane, objects) =>
            {
                ScreenObject msi = objects[1];
                ObjDefine sheet = Select(pane, msi);
                List<string> before = Props(msi);
                Edit<UIMultiStateIndicatorEdit>(sheet, "Edit Messages", dialog =>
                {
                    Click(dialog, "button_Add");
                    Click(dialog, "button_Cancel");
                });
                Assert.Equal(before, Props(msi));

                List<string> shown = Edit<UIMultiStateIndicatorEdit>(sheet, "Edit Messages", dialog =>
                {
                    Click(dialog, "button_Add");
                    // The added item is appended as item 2 and numbered 2, after the existing 0
                    // and 1.
                    PropertyElementArrayItem_MultiStateIndicator added = (PropertyElementArrayItem_MultiStateIndicator)Items(dialog)[2];
                    Assert.Equal(2u, added.Number);
                    // Spinning the new item to 1, a number item 1 already holds, is refused with
                    // the first shown message, and the number stays 2.
                    Spin(ItemRow(added, "Message No."), 1);
                    Assert.Equal(2u, added.Number);

                    // Deleting item 0 shows the second message. The old item 1 and the added item
                    // then move to indices 0 and 1 with numbers 1 and 2, and index 2, freed by the
                    // delete, reads 0.
                    SelectListRow(ItemListView(dialog), 0);
                    Click(dialog, "button_Delete");
                    Click(dialog, "button_OK");
                });
                Assert.Equal(new[] { "PPG Error 21044", "STRING 10202" }, shown);
                Assert.Equal(new[] { "1", "1", "0" }, new[] { msi.GetString(38664, 0), msi.GetString(38664, 1), msi.GetString(38664, 2) });
                Assert.Equal(new[] { 1, 2 }, new[] { msi.GetLong(50504, 0), msi.GetLong(50504, 1) });
                Assert.StartsWith("Running\tLauf", msi.GetString(59146, 0));
                Assert.Equal(1, msi.GetLong(9890, 0));
            });
        }

        // A click in the list shows that item, whichever row of the editor's grid is current.
        [Fact]
        public void TheListEditorShowsTheClickedItemWhicheverRowIsCurrent()
        {
            WithPane((pane, objects) =>
            {
                ObjDefine sheet = Select(pane, objects[1]);
                Edit<UIMultiStateIndicatorEdit>(sheet, "Edit Messages", dialog =>
                {
                    SelectListRow(ItemListView(dialog), 0);
                    UIPropertyGrid editor = Field<UIPropertyGrid>(dialog, "uiPropertyGrid_Editor");
                    DataGridView view = Field<DataGridView>(editor, "dataGridView_Grid");
                    // The current cell is moved to item 0's Font Size row, found through the
                    // element's Row.RowIndex, before the list selection changes to item 1.
                    view.CurrentCell = view.Rows[ItemRow(Items(dialog)[0], "Font Size").Row.RowIndex].Cells[0];
                    SelectListRow(ItemListView(dialog), 1);
                    // The grid must now hold item 1's elements, even though the current cell was
                    // on item 0's row.
                    Assert.Same(Items(dialog)[1], editor.GetItemsContainer());
                    Click(dialog, "button_Cancel");
                });
            });
        }

        [Fact]
        public void AnimationBitmapEditorNumbersFramesAndRefusesAnEmptyList()
        {
            // The first pass deletes both frames and presses OK. The refusal must keep the dialog
            // open and change nothing. The second pass adds a frame and moves it up.
            WithPane((pane, objects) =>
            {
                ScreenObject animation = objects[2];
                ObjDefine sheet = Select(pane, animation);
                List<string> before = Props(animation);
                List<string> shown = Edit<UIAnimationBitmapEdit>(sheet, "Edit Images", dialog =>
                {
                    SelectListRow(ItemListView(dialog), 0);
                    Click(dialog, "button_Delete");
                    // After the first delete, the former row 1 is row 0, so selecting row 0 again
                    // deletes the second frame.
                    SelectListRow(ItemListView(dialog), 0);
                    Click(dialog, "button_Delete");
                    Click(dialog, "button_OK");
                    // A refused OK leaves the dialog shown, so Cancel is still needed to end the
                    // Edit call.
                    Assert.True(dialog.Visible);
                    Click(dialog, "button_Cancel");
                });
                // One message for each delete, then the refusal of an empty list.
                Assert.Equal(new[] { "STRING 10202", "STRING 10202", "PPG Error 21124" }, shown);
                Assert.Equal(before, Props(animation));

                string file = NewBitmapFile();
                Edit<UIAnimationBitmapEdit>(sheet, "Edit Images", dialog =>
                {
                    SelectListRow(ItemListView(dialog), 1);
                    using (AnswerFileDialog(file))
                        Field<UISplitButton>(dialog, "uiSplitButton_Add").PerformClick();
                    // The file is appended as the third frame although row 1 is selected, and the
                    // frames are numbered by position, 0 to 2.
                    Assert.Equal(new uint[] { 0, 1, 2 }, Items(dialog).Cast<PropertyElementArrayItem_AnimationBitmap>().Select(i => i.Number));
                    SelectListRow(ItemListView(dialog), 2);
                    Click(dialog, "button_Up");
                    Click(dialog, "button_OK");
                });
                Assert.Equal(3, animation.GetLong(13020, 0));
                // Moving frame 2 up swaps it with frame 1, so the images read <2>, <4>, <3>, while
                // the numbers stay 0, 1, 2 by position rather than travelling with their frames.
                Assert.Equal(new[] { "<2>", "<4>", "<3>" }, new[] { animation.GetString(57748, 0), animation.GetString(57748, 1), animation.GetString(57748, 2) });
                Assert.Equal(new[] { 0, 1, 2 }, new[] { animation.GetLong(49873, 0), animation.GetLong(49873, 1), animation.GetLong(49873, 2) });
            });
        }

        [Fact]
        public void RecipeEditorChecksTheConstantAgainstTheDestinationAndWritesTheSlots()
        {
            WithPane((pane, objects) =>
            {
                ScreenObject recipe = objects[3];
                ObjDefine sheet = Select(pane, recipe);
                List<string> before = Props(recipe);
                Edit<UISingleRecipeEditForm>(sheet, "Single Recipe", dialog =>
                {
                    // Each action button must lie wholly inside the dialog's client area; the
                    // button name is passed as the assertion's message so that a failure names it.
                    foreach (string button in new[] { "button_Add", "button_Delete", "button_Up", "button_Down", "button_OK" })
                        Assert.True(dialog.ClientRectangle.Contains(Field<Button>(dialog, button).Bounds), button);
                    TypeText(ItemRow(Items(dialog)[0], "Value"), "120");
                    Click(dialog, "button_Cancel");
                });
                Assert.Equal(before, Props(recipe));

                // 99999 is refused when typed and 200 is kept. The added row makes the first OK
                // fail and leaves the dialog open, and deleting that row lets the second OK write.
                // The three messages below are checked in the order they were shown.
                List<string> shown = Edit<UISingleRecipeEditForm>(sheet, "Single Recipe", dialog =>
                {
                    PropertyElement value = ItemRow(Items(dialog)[0], "Value");
                    TypeText(value, "99999");
                    TypeText(value, "200");
                    Click(dialog, "button_Add");
                    Click(dialog, "button_OK");
                    Assert.True(dialog.Visible);
                    Click(dialog, "button_Delete");
                    Click(dialog, "button_OK");
                });
                Assert.Equal(new[] { "PPG Error 21154", "PPG Error 21009", "STRING 10526" }, shown);
                // Slot 0 keeps its 3 and now holds 200, and slot 1, where the deleted row was,
                // reads 0.
                Assert.Equal(3, recipe.GetLong(45189, 0));
                Assert.Equal(200, recipe.GetLong(54652, 0));
                Assert.Equal(0, recipe.GetLong(45189, 1));
            });
        }

        [Fact]
        public void RecipeEditorDeletesTheChosenRowsWhenAnAddedRowFillsAGap()
        {
            WithPane((pane, objects) =>
            {
                ScreenObject recipe = objects[3];
                // Index 2 is written straight into the map through ScreenObject.Key, so the recipe
                // starts with indices 0 and 2 filled and index 1 empty.
                recipe.Props[ScreenObject.Key(45189, 2)] = "1";
                recipe.Props[ScreenObject.Key(54652, 2)] = "250";
                ObjDefine sheet = Select(pane, recipe);
                Edit<UISingleRecipeEditForm>(sheet, "Single Recipe", dialog =>
                {
                    // The added row fills the empty index 1. Rows 1 and 2 are then both selected
                    // and deleted together, so only index 0 remains written.
                    Click(dialog, "button_Add");
                    ListView list = ItemListView(dialog);
                    list.SelectedIndices.Clear();
                    list.SelectedIndices.Add(1);
                    list.SelectedIndices.Add(2);
                    Click(dialog, "button_Delete");
                    Click(dialog, "button_OK");
                });
                Assert.Equal(new[] { 3, 0, 0 }, new[] { recipe.GetLong(45189, 0), recipe.GetLong(45189, 1), recipe.GetLong(45189, 2) });
            });
        }

        [Fact]
        public void RecipeOfMultipleSourceTakesASheetOfTheProject()
        {
            WithPane((pane, objects) =>
            {
                ScreenObject recipe = objects[3];
                // An empty Batch.csv in the recipe folder makes Batch the only sheet the dialog
                // can list.
                Directory.CreateDirectory(EditorApp.Current.RecipeFolder);
                File.WriteAllText(Path.Combine(EditorApp.Current.RecipeFolder, "Batch.csv"), "");
                ObjDefine sheet = Select(pane, recipe);

                // The sheet dialog, answered with the list's only sheet and OK, or with Cancel.
                Action<string> switchAnswering = button =>
                {
                    // Choose blocks while the sheet dialog is shown modally, so this timer answers
                    // it from inside that loop.
                    Timer answer = new Timer { Interval = 100 };
                    answer.Tick += (s, e) =>
                    {
                        Form dialog = new ArrayList(Application.OpenForms).Cast<Form>().FirstOrDefault(f => f.Text == "Recipe Sheet");
                        if (dialog == null)
                            return;
                        // Stopped before answering, so that clicking the button cannot lead to a
                        // second answer.
                        answer.Stop();
                        ListBox sheets = AllControls(dialog).OfType<ListBox>().First();
                        Assert.Equal(new[] { "Batch" }, sheets.Items.Cast<string>());
                        sheets.SelectedIndex = 0;
                        AllControls(dialog).OfType<Button>().First(b => b.Text == button).PerformClick();
                    };
                    answer.Start();
                    Choose(Row(sheet, "Recipe"), "Multiple Source");
                    // Choose has returned only after the dialog closed; the timer is disposed
                    // whether or not it fired.
                    answer.Dispose();
                };
                // Cancelling the sheet choice leaves the recipe at 0 and keeps the Single Recipe
                // row shown.
                switchAnswering("Cancel");
                Assert.Equal(0, recipe.GetLong(10694, 0));
                Assert.True(Row(sheet, "Single Recipe").Row.IsRowVisible);

                // With OK, the recipe switches to 1 and stores Batch. The Recipe Sheet row takes
                // the place of the Single Recipe row.
                switchAnswering("OK");
                Assert.Equal(1, recipe.GetLong(10694, 0));
                Assert.Equal("Batch", recipe.GetString(27079, 0));
                Assert.Equal("Batch", Row(sheet, "Recipe Sheet").ValueCell.Text);
                Assert.True(Row(sheet, "Recipe Sheet").Row.IsRowVisible);
                Assert.False(Row(sheet, "Single Recipe").Row.IsRowVisible);
            });
        }

        [Fact]
        public void PenEditorKeepsPensContiguousAndWritesAllSixteenOnOk()
        {
            WithPane((pane, objects) =>
            {
                ScreenObject graph = objects[4];
                ObjDefine sheet = Select(pane, graph);
                List<string> before = Props(graph);
                // Setting pen 3 to tag 4 and cancelling must leave the graph's snapshot unchanged.
                Edit<Form_LineTrendGraphPen>(sheet, "Edit pen", dialog =>
                {
                    Field<Form_LineTrendGraphPen.PenControlList>(dialog, "penControlList").TagControlList[3].SetTagID(4);
                    Click(dialog, "button_Cancel");
                });
                Assert.Equal(before, Props(graph));

                List<string> shown = Edit<Form_LineTrendGraphPen>(sheet, "Edit pen", dialog =>
                {
                    Form_LineTrendGraphPen.PenControlList pens = Field<Form_LineTrendGraphPen.PenControlList>(dialog, "penControlList");
                    // The three configured pens are enabled, together with the first empty one
                    // after them, so that a fourth pen can be set.
                    Assert.Equal("1111000000000000", string.Concat(pens.TagControlList.Select(t => t.Enabled ? "1" : "0")));

                    pens.TagControlList[1].SetTagID(0);
                    // Focus never leaves the control here, so its Validating handler is called
                    // directly with a fresh CancelEventArgs. Clearing pen 1 pulls pen 2's tag 3 up
                    // into its place and disables the now-unreachable fourth pen.
                    Invoke(dialog, "uiTagControl_Pen_Validating", pens.TagControlList[1], new System.ComponentModel.CancelEventArgs());
                    Assert.Equal(new short[] { 1, 3, 0 }, pens.TagControlList.Take(3).Select(t => t.TagID));
                    Assert.Equal("1110000000000000", string.Concat(pens.TagControlList.Select(t => t.Enabled ? "1" : "0")));

                    pens.TagControlList[2].SetTagID(4);
                    // Giving the third pen a tag enables the next slot again.
                    Assert.True(pens.TagControlList[3].Enabled);
                    Click(dialog, "button_OK");
                });
                Assert.Equal(new[] { "STRING 10525" }, shown);
                // The pens are written as 1, 3, 4 and 0. The other values of the old third pen
                // travel with it to index 1: 12 gives way to 10, 2 to 3, and Speed to Setpoint.
                // Index 0 keeps its 9 and its 1.
                Assert.Equal(new[] { 1, 3, 4, 0 }, Enumerable.Range(0, 4).Select(i => graph.GetLong(45197, i)));
                Assert.Equal(new[] { 9, 10 }, new[] { graph.GetLong(45263, 0), graph.GetLong(45263, 1) });
                Assert.Equal(new[] { 1, 3 }, new[] { graph.GetLong(42649, 0), graph.GetLong(42649, 1) });
                Assert.Equal("Setpoint\tSoll", graph.GetString(59035, 1));
            });
        }

        [Fact]
        public void PenEditorRefusesAGraphWithoutItsFirstPen()
        {
            WithPane((pane, objects) =>
            {
                ScreenObject graph = objects[4];
                ObjDefine sheet = Select(pane, graph);
                List<string> before = Props(graph);
                List<string> shown = Edit<Form_LineTrendGraphPen>(sheet, "Edit pen", dialog =>
                {
                    // Clearing the first pen makes OK refuse with exactly one message and keep the
                    // dialog open.
                    Field<Form_LineTrendGraphPen.PenControlList>(dialog, "penControlList").TagControlList[0].SetTagID(0);
                    Click(dialog, "button_OK");
                    Assert.True(dialog.Visible);
                    Click(dialog, "button_Cancel");
                });
                Assert.Single(shown);
                Assert.Equal(before, Props(graph));
            });
        }

        [Fact]
        public void ColumnSelectionWritesTheOrderAndTheShownColumns()
        {
            WithPane((pane, objects) =>
            {
                ScreenObject alarms = objects[5];
                ObjDefine sheet = Select(pane, alarms);
                List<string> before = Props(alarms);
                Edit<Form_AlarmList_ColumnSelection>(sheet, "Column Selection & Order", dialog =>
                {
                    ListView columns = Field<ListView>(dialog, "listView_Column");
                    columns.Items[2].Checked = false;
                    Click(dialog, "button_Cancel");
                });
                Assert.Equal(before, Props(alarms));

                Edit<Form_AlarmList_ColumnSelection>(sheet, "Column Selection & Order", dialog =>
                {
                    ListView columns = Field<ListView>(dialog, "listView_Column");
                    // Unchecking the Message row is reversed, since it stays checked after pending
                    // messages are pumped. Moving item 6 up swaps the order entries at positions 5
                    // and 6: the XML's 1, 2, 0, 3, 4, 5, 6, 7, 8 becomes 1, 2, 0, 3, 4, 6, 5, 7,
                    // 8.
                    Assert.Equal(new[] { "Cursor Icon", "Confirm Status Icon", "Row No", "Activated Date/Time", "Alarm No", "Message",
                        "Confirm Status Text", "Deactivated Date/Time", "Confirmed Date/Time" }, columns.Items.Cast<ListViewItem>().Select(i => i.Text));
                    columns.Items[5].Checked = false;
                    // Pumps pending messages, so that any handler that answers the uncheck has run
                    // before the state is read.
                    Application.DoEvents();
                    Assert.True(columns.Items[5].Checked);
                    columns.Items[6].Selected = true;
                    Click(dialog, "button_Column_Up");
                    columns.Items[2].Checked = false;
                    Click(dialog, "button_OK");
                });
                Assert.Equal(new[] { 1, 2, 0, 3, 4, 6, 5, 7, 8 }, Enumerable.Range(0, 9).Select(i => alarms.GetLong(47034, i)));
                // After item 2 is unchecked, 6073 reads 0, while 6065 keeps the 1 it had in the
                // XML.
                Assert.Equal("0", alarms.GetString(6073, 0));
                Assert.Equal("1", alarms.GetString(6065, 0));
            });
        }

        [Fact]
        public void ScreenSelectorTakesTheChosenScreensInOrderAndRefusesNone()
        {
            WithPane((pane, objects) =>
            {
                ScreenObject selector = objects[6];
                ObjDefine sheet = Select(pane, selector);
                List<string> before = Props(selector);
                // Removing every screen makes OK refuse with one message and stay open; Cancel
                // then leaves the snapshot unchanged.
                List<string> shown = Edit<Form_ScreenSelectorScreen>(sheet, "Screen List", dialog =>
                {
                    Click(dialog, "button_DeleteAll");
                    Click(dialog, "button_OK");
                    Assert.True(dialog.Visible);
                    Click(dialog, "button_Cancel");
                });
                Assert.Equal(new[] { "PPG Error 21160" }, shown);
                Assert.Equal(before, Props(selector));

                Edit<Form_ScreenSelectorScreen>(sheet, "Screen List", dialog =>
                {
                    ListBox available = Field<ListBox>(dialog, "listBox_Available");
                    // Screens 1 and 2 are already in the list, so only screen 3 is offered.
                    Assert.Equal(new[] { "3: Alarms" }, available.Items.Cast<object>().Select(o => o.ToString()));
                    available.SelectedIndex = 0;
                    Click(dialog, "button_Add");
                    ListBox current = Field<ListBox>(dialog, "listBox_Current");
                    // Clearing first leaves index 2, the just-added Alarms, as the only selection,
                    // so Up moves just that entry.
                    current.ClearSelected();
                    current.SelectedIndex = 2;
                    Click(dialog, "button_Up");
                    Click(dialog, "button_OK");
                });
                // Adding gives 1, 2, 3 and moving the last one up gives 1, 3, 2; index 3 reads 0.
                Assert.Equal(new[] { 1, 3, 2, 0 }, Enumerable.Range(0, 4).Select(i => selector.GetLong(46897, i)));
                Assert.Equal("0", selector.GetString(5936, 0));
            });
        }

        // The rules the editors rest on.

        [Fact]
        public void BitNumberStatesAreLimitedByTheTagWidthAndImageNumbersAreNot()
        {
            // The false array has 17 entries starting 0, 1, 2, 4, and entry 32 of the true array
            // holds the top bit of 32.
            Assert.Equal(17, UIMultiStateBitmapEdit.GetBitNoArray(false).Length);
            Assert.Equal(new uint[] { 0, 1, 2, 4 }, UIMultiStateBitmapEdit.GetBitNoArray(false).Take(4));
            Assert.Equal(0x80000000u, UIMultiStateBitmapEdit.GetBitNoArray(true)[32]);

            WithPane((pane, objects) =>
            {
                ScreenObject msb = objects[0];
                // Indices 2 to 16 get 1 << (i - 1), which is 2 up to 32768. Together with the
                // XML's 0 and 1, the states hold seventeen values, as many as the false array has
                // entries.
                for (int i = 2; i < 17; i++)
                {
                    msb.SetValue(49873, i, 1 << (i - 1));
                    msb.SetValue(57748, i, "<2>");
                }
                msb.SetValue(13020, 0, 17);
                ObjDefine sheet = Select(pane, msb);
                Edit<UIMultiStateBitmapEdit>(sheet, "Edit Images", dialog =>
                {
                    UISplitButton add = Field<UISplitButton>(dialog, "uiSplitButton_Add");
                    // With every entry in use, Add is disabled in bit-number mode. Switching to
                    // image numbers, which have no such limit, enables it again.
                    Assert.False(add.Enabled);
                    Field<RadioButton>(dialog, "radioButton_ImageNo").Checked = true;
                    Assert.True(add.Enabled);
                    Click(dialog, "button_Cancel");
                });
                Assert.Equal(17, msb.GetLong(13020, 0));
            });
        }

        [Fact]
        public void CountModeShowsOnlyTheCursorAndAlarmNoColumns()
        {
            WithPane((pane, objects) =>
            {
                ScreenObject alarms = objects[5];
                // Setting 9895 to 1 before the pane reads the object puts the column dialog in
                // count mode, where the column group is hidden.
                alarms.SetValue(9895, 0, 1);
                ObjDefine sheet = Select(pane, alarms);
                Edit<Form_AlarmList_ColumnSelection>(sheet, "Column Selection & Order", dialog =>
                {
                    Assert.False(Field<GroupBox>(dialog, "groupBox_ColumnSelection").Visible);
                    Assert.True(Field<CheckBox>(dialog, "checkBox_CountColumn_AlarmNo").Checked);
                    Field<CheckBox>(dialog, "checkBox_CountColumn_AlarmNo").Checked = false;
                    Click(dialog, "button_OK");
                });
                // Unchecking the Alarm No box and pressing OK writes 0 under 6073 and 1 under
                // 6094, and the order entries 1, 2, 0 stay as they were.
                Assert.Equal("0", alarms.GetString(6073, 0));
                Assert.Equal("1", alarms.GetString(6094, 0));
                Assert.Equal(new[] { 1, 2, 0 }, Enumerable.Range(0, 3).Select(i => alarms.GetLong(47034, i)));
            });
        }
    }
}
