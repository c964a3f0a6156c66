using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Editor;
using Screen = Editor.Screen;

namespace EditorHost
{
    // The editor's main window: the open project's screens, the objects of the current screen and
    // the tags, and a menu command for each job of the managed parts.
    public class MainWindow : Form
    {
        private readonly ListBox _screens = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false };
        private readonly ListView _objects = NewList("Name", "Control", "Left", "Top", "Width", "Height");
        private readonly ListView _tags = NewList("ID", "Tag Name", "Device", "Data Type", "Address");
        private readonly MenuStrip _menu = new MenuStrip();
        private readonly StatusStrip _status = new StatusStrip();
        private readonly ToolStripStatusLabel _statusText = new ToolStripStatusLabel();
        private bool _filling;

        public MainWindow()
        {
            Text = EditorApp.Title;
            Size = new Size(1000, 640);

            ToolStripMenuItem file = new ToolStripMenuItem("&File");
            file.DropDownItems.Add("&Open Project...", null, (s, e) => OpenProject());
            file.DropDownItems.Add("E&xit", null, (s, e) => Close());
            _menu.Items.Add(file);
            _status.Items.Add(_statusText);

            SplitContainer left = new SplitContainer { Dock = DockStyle.Fill };
            SplitContainer right = new SplitContainer { Dock = DockStyle.Fill, Orientation = Orientation.Horizontal };
            Load += (s, e) => { left.SplitterDistance = 200; right.SplitterDistance = 280; };
            left.Panel1.Controls.Add(WithTitle("Screens", _screens));
            left.Panel2.Controls.Add(right);
            right.Panel1.Controls.Add(WithTitle("Objects", _objects));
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
            _objects.SelectedIndexChanged += (s, e) =>
            {
                if (!_filling)
                    EditorApp.Select(_objects.SelectedItems.Cast<ListViewItem>().Select(i => (ScreenObject)i.Tag).ToList());
            };
            EditorApp.ProjectChanged += (s, e) => FillAll();
            EditorApp.SelectionChanged += (s, e) => FillAll();
            FillAll();
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            EditorApp.MainWindow = Handle;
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
                    EditorApp.Open(dialog.SelectedPath);
                    FillAll();
                }
            }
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
