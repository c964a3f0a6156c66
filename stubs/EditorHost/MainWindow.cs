using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Editor;
using Manage_PropertyList;
using PPGLIB_Managed;
using Screen = Editor.Screen;

namespace EditorHost
{
    // The editor's main window: the open project's screens, the objects of the current screen, the
    // selected object's property values and the tags, and a menu command for each job of the
    // managed parts.
    public partial class MainWindow : Form
    {
        // Messages between the editor and the Property List pane (the numbers Form_PropertyList uses).
        private const int WM_USER = 0x0400;
        private const int UM_PL_SCREENCHANGE = WM_USER + 0x550;
        private const int UM_PL_SELOBJCHANGE = WM_USER + 0x551;
        private const int UM_PL_UPDATE = WM_USER + 0x552;
        private const int UM_PLN_STARTSETPROPERTY = WM_USER + 0x572;
        private const int UM_PLN_ENDSETPROPERTY = WM_USER + 0x573;
        private const int UM_PLN_DESTROY = WM_USER + 0x574;
        private const int UM_PLN_EDITCLOSE = WM_USER + 0x576;
        private const int UM_PL_KEY_THROW = WM_USER + 0x579;

        private readonly ListBox _screens = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false };
        private readonly ListView _objects = NewList("Name", "Control", "Left", "Top", "Width", "Height");
        private readonly ListView _properties = NewList("DispID", "Index", "Value");
        private readonly ListView _tags = NewList("ID", "Tag Name", "Device", "Data Type", "Address");
        private readonly MenuStrip _menu = new MenuStrip();
        private readonly StatusStrip _status = new StatusStrip();
        private readonly ToolStripStatusLabel _statusText = new ToolStripStatusLabel();
        private IntPtr _propertyList = IntPtr.Zero;
        private bool _filling;

        public MainWindow()
        {
            Text = EditorApp.Title;
            Size = new Size(940, 640);
            StartPosition = FormStartPosition.Manual;
            Location = Point.Empty;

            ToolStripMenuItem file = new ToolStripMenuItem("&File");
            file.DropDownItems.Add("&Open Project...", null, (s, e) => OpenProject());
            file.DropDownItems.Add("&Save", null, (s, e) => SaveProject());
            file.DropDownItems.Add("E&xit", null, (s, e) => Close());
            _menu.Items.Add(file);
            ToolStripMenuItem view = new ToolStripMenuItem("&View");
            view.DropDownItems.Add("&Property List", null, (s, e) => ShowPropertyList());
            _menu.Items.Add(view);
            ToolStripMenuItem tags = new ToolStripMenuItem("&Tags");
            AddTagCommands(tags);
            ToolStripMenuItem events = new ToolStripMenuItem("&Events");
            AddEventActionCommands(events);
            AddEventImportExportCommands(events);
            ToolStripMenuItem import = new ToolStripMenuItem("&Import");
            AddLanguageCommands(import);
            AddAddressBookCommands(import);
            foreach (ToolStripMenuItem menu in new[] { tags, events, import })
            {
                if (menu.DropDownItems.Count > 0)
                    _menu.Items.Add(menu);
            }
            _status.Items.Add(_statusText);

            SplitContainer left = new SplitContainer { Dock = DockStyle.Fill };
            SplitContainer right = new SplitContainer { Dock = DockStyle.Fill, Orientation = Orientation.Horizontal };
            SplitContainer top = new SplitContainer { Dock = DockStyle.Fill };
            Load += (s, e) => { left.SplitterDistance = 180; right.SplitterDistance = 280; top.SplitterDistance = 420; };
            left.Panel1.Controls.Add(WithTitle("Screens", _screens));
            left.Panel2.Controls.Add(right);
            right.Panel1.Controls.Add(top);
            top.Panel1.Controls.Add(WithTitle("Objects", _objects));
            top.Panel2.Controls.Add(WithTitle("Properties", _properties));
            right.Panel2.Controls.Add(WithTitle("Tags", _tags));
            Controls.Add(left);
            Controls.Add(_status);
            Controls.Add(_menu);
            MainMenuStrip = _menu;

            _screens.SelectedIndexChanged += (s, e) =>
            {
                Screen screen = _screens.SelectedItem as Screen;
                if (!_filling && screen != null && screen.Number != EditorApp.CurrentScreen)
                    EditorApp.ChangeScreen(screen.Number);
            };
            // A click on another object first clears the list's selection: the selection is taken
            // once the click has settled.
            _objects.SelectedIndexChanged += (s, e) =>
            {
                if (!_filling)
                    BeginInvoke((Action)SelectListedObjects);
            };
            EditorApp.ProjectChanged += (s, e) => FillAll();
            EditorApp.SelectionChanged += (s, e) => { FillAll(); TellPropertyList(UM_PL_SELOBJCHANGE); };
            EditorApp.ScreenChanged += (s, e) => { FillAll(); TellPropertyList(UM_PL_SCREENCHANGE); };
            FillAll();
        }

        // The commands of the jobs, each in its own file beside this one.
        partial void AddTagCommands(ToolStripMenuItem menu);
        partial void AddEventActionCommands(ToolStripMenuItem menu);
        partial void AddEventImportExportCommands(ToolStripMenuItem menu);
        partial void AddLanguageCommands(ToolStripMenuItem menu);
        partial void AddAddressBookCommands(ToolStripMenuItem menu);

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            EditorApp.MainWindow = Handle;
        }

        // The Property List pane's notifications.
        protected override void WndProc(ref Message m)
        {
            switch (m.Msg)
            {
                case UM_PLN_STARTSETPROPERTY:
                    _statusText.Text = "Setting a property...";
                    break;
                case UM_PLN_ENDSETPROPERTY:
                    EditorApp.SetModified(0, true, false);
                    FillAll();
                    break;
                case UM_PL_UPDATE:
                    FillAll();
                    break;
                case UM_PLN_EDITCLOSE:
                    Activate();
                    break;
                case UM_PL_KEY_THROW:
                    _statusText.Text = "Key from the Property List: " + (Keys)(int)m.LParam + " (modifiers " + (int)m.WParam + ")";
                    break;
                case UM_PLN_DESTROY:
                    _propertyList = IntPtr.Zero;
                    break;
            }
            base.WndProc(ref m);
        }

        // Opens the Property List as the editor did, docked at the window's right.
        private void ShowPropertyList()
        {
            _propertyList = Form_PropertyList.ShowPropertyList(Handle);
            Control pane = Control.FromHandle(_propertyList);
            if (pane != null)
            {
                pane.Bounds = new Rectangle(Right, Top, 320, Height);
            }
            TellPropertyList(UM_PL_SCREENCHANGE);
        }

        private void SelectListedObjects()
        {
            List<ScreenObject> selection = _objects.SelectedItems.Cast<ListViewItem>().Select(i => (ScreenObject)i.Tag).ToList();
            if (!selection.SequenceEqual(EditorApp.Selection))
                EditorApp.Select(selection);
        }

        private void TellPropertyList(int message)
        {
            if (_propertyList != IntPtr.Zero)
                ManagedLibrary.SendMessage(_propertyList, message, 0, 0);
        }

        private static ListView NewList(params string[] columns)
        {
            ListView list = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, HideSelection = false };
            foreach (string column in columns)
                list.Columns.Add(column, column.Length < 6 ? 70 : 150);
            return list;
        }

        private static Control WithTitle(string title, Control content)
        {
            Panel panel = new Panel { Dock = DockStyle.Fill };
            panel.Controls.Add(content);
            panel.Controls.Add(new Label { Text = title, Dock = DockStyle.Top, Height = 18, Font = new Font(SystemFonts.DefaultFont, FontStyle.Bold) });
            return panel;
        }

        private void OpenProject()
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog { Description = "Project folder (with project.xml)" })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    TellPropertyList(UM_PLN_DESTROY);
                    EditorApp.Open(dialog.SelectedPath);
                    FillAll();
                }
            }
        }

        private void SaveProject()
        {
            EditorApp.Current.Save();
            _statusText.Text = "Saved " + EditorApp.Current.Folder;
        }

        // Shows the project as the editor holds it now.
        private void FillAll()
        {
            _filling = true;
            Project project = EditorApp.Current;
            _statusText.Text = project.Name + " - " + project.Folder + (EditorApp.Modified ? " (modified)" : "");

            _screens.BeginUpdate();
            _screens.Items.Clear();
            foreach (Screen screen in project.Screens)
            {
                _screens.Items.Add(screen);
                if (screen.Number == EditorApp.CurrentScreen)
                    _screens.SelectedIndex = _screens.Items.Count - 1;
            }
            _screens.EndUpdate();

            _objects.BeginUpdate();
            _objects.Items.Clear();
            Screen current = EditorApp.Screen;
            if (current != null)
            {
                foreach (ScreenObject obj in current.AllObjects())
                {
                    Rectangle rect = obj.Rect;
                    bool member = !current.Objects.Contains(obj);
                    ListViewItem item = new ListViewItem(new[] { (member ? "  " : "") + obj.Name, obj.ControlName, rect.Left.ToString(), rect.Top.ToString(), rect.Width.ToString(), rect.Height.ToString() });
                    item.Tag = obj;
                    item.Selected = EditorApp.Selection.Contains(obj);
                    _objects.Items.Add(item);
                }
            }
            _objects.EndUpdate();

            _properties.BeginUpdate();
            _properties.Items.Clear();
            ScreenObject selected = EditorApp.Selection.Count == 1 ? EditorApp.Selection[0] : (current != null && EditorApp.Selection.Count == 0 ? current.Properties : null);
            if (selected != null)
            {
                foreach (KeyValuePair<long, string> p in selected.Props.OrderBy(p => p.Key))
                    _properties.Items.Add(new ListViewItem(new[] { ((ushort)(p.Key >> 32)).ToString(), ((int)(uint)p.Key).ToString(), p.Value }));
            }
            _properties.EndUpdate();

            _tags.BeginUpdate();
            _tags.Items.Clear();
            foreach (Tag tag in project.Tags.Tags)
            {
                Device device = project.Tags.FindDevice(tag.DeviceID);
                _tags.Items.Add(new ListViewItem(new[] { tag.TagID.ToString(), tag.TagName, device != null ? device.DeviceName : tag.DeviceID.ToString(),
                    tag.DataType.ToString(), tag.MemoryType + tag.Address }));
            }
            _tags.EndUpdate();
            _filling = false;
        }
    }
}
