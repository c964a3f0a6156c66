using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Editor
{
    // The editor's own dialogs that the parts open: plain WinForms dialogs that return what the
    // caller needs.
    public static class EditorDialogs
    {
        private static bool _symbolDone;

        // A dialog with a list and OK/Cancel; OK is taken only with an item selected.
        private static Form ListDialog(string title, ListBox list, out Button ok)
        {
            Form form = new Form { Text = title, Size = new Size(360, 420), StartPosition = FormStartPosition.CenterParent, MinimizeBox = false, MaximizeBox = false };
            list.Dock = DockStyle.Fill;
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            form.Controls.Add(list);
            form.Controls.Add(buttons);
            form.AcceptButton = ok;
            form.CancelButton = cancel;
            list.DoubleClick += (s, e) => { if (list.SelectedItem != null) form.DialogResult = DialogResult.OK; };
            return form;
        }

        // The tag browser: picks one of the offered tags; 0 when cancelled.
        public static short ShowTagBrowser(IEnumerable<Tag> tags, short current, IWin32Window owner)
        {
            ListBox list = new ListBox();
            foreach (Tag tag in tags)
            {
                list.Items.Add(new ListItem<Tag>(tag, tag.TagName));
                if (tag.TagID == current)
                    list.SelectedIndex = list.Items.Count - 1;
            }
            Button ok;
            using (Form form = ListDialog("Tag Name Database", list, out ok))
            {
                if (form.ShowDialog(owner) != DialogResult.OK || list.SelectedItem == null)
                    return 0;
                return ((ListItem<Tag>)list.SelectedItem).Value.TagID;
            }
        }

        // The panel manager: adds a device on one of the editor's protocols.
        public static bool ShowPanelManager(IWin32Window owner)
        {
            ListBox list = new ListBox();
            foreach (Protocol protocol in Protocols.All.Where(p => p.ID != 0))
                list.Items.Add(new ListItem<Protocol>(protocol, protocol.Name));
            TextBox name = new TextBox { Dock = DockStyle.Top, Text = "Device" + Current.Tags.Devices.Count };
            Button ok;
            using (Form form = ListDialog("Panel Manager - Add Device", list, out ok))
            {
                form.Controls.Add(name);
                if (form.ShowDialog(owner) != DialogResult.OK || list.SelectedItem == null || name.Text.Trim().Length == 0)
                    return false;
                short id = (short)(Current.Tags.Devices.Max(d => d.DeviceID) + 1);
                Current.Tags.AddDevice(new Device { DeviceID = id, DeviceName = name.Text.Trim(), Protocol = ((ListItem<Protocol>)list.SelectedItem).Value.ID });
                EditorApp.SetModified(0, true, false);
                return true;
            }
        }

        // Picks a recipe sheet of the project (Recipe/*.csv), or names a new one; false when cancelled.
        public static bool ShowRecipeSheetDialog(ref string sheetName, IWin32Window owner)
        {
            ListBox list = new ListBox();
            foreach (string sheet in RecipeSheets())
            {
                list.Items.Add(sheet);
                if (string.Compare(sheet, sheetName, true) == 0)
                    list.SelectedIndex = list.Items.Count - 1;
            }
            TextBox name = new TextBox { Dock = DockStyle.Top, Text = sheetName };
            list.SelectedIndexChanged += (s, e) => { if (list.SelectedItem != null) name.Text = (string)list.SelectedItem; };
            Button ok;
            using (Form form = ListDialog("Recipe Sheet", list, out ok))
            {
                form.Controls.Add(name);
                if (form.ShowDialog(owner) != DialogResult.OK || name.Text.Trim().Length == 0)
                    return false;
                sheetName = name.Text.Trim();
                string path = Path.Combine(EditorApp.CreatedFolder(Current.RecipeFolder), sheetName + ".csv");
                if (!File.Exists(path))
                    File.WriteAllText(path, "");
                return true;
            }
        }

        public static List<string> RecipeSheets()
        {
            if (!Directory.Exists(Current.RecipeFolder))
                return new List<string>();
            return Directory.GetFiles(Current.RecipeFolder, "*.csv").Select(Path.GetFileNameWithoutExtension).OrderBy(n => n).ToList();
        }

        // The symbol tool: the user picks a symbol, which goes to the clipboard; SymbolFactoryDone
        // then reports it once.
        public static void StartSymbolFactory()
        {
            _symbolDone = false;
            ListBox list = new ListBox();
            foreach (string symbol in new[] { "Circle", "Square", "Triangle" })
                list.Items.Add(symbol);
            Button ok;
            Form form = ListDialog("Symbol Factory", list, out ok);
            // Shown without a modal loop, so a set DialogResult doesn't close it: OK, Cancel and a
            // double click close it themselves.
            ok.Click += (s, e) => form.Close();
            ((Button)form.CancelButton).Click += (s, e) => form.Close();
            list.DoubleClick += (s, e) => { if (form.DialogResult == DialogResult.OK) form.Close(); };
            form.FormClosed += (s, e) =>
            {
                if (form.DialogResult == DialogResult.OK && list.SelectedItem != null)
                {
                    Clipboard.SetImage(DrawSymbol((string)list.SelectedItem));
                    _symbolDone = true;
                }
                form.Dispose();
            };
            form.Show();
        }

        public static bool SymbolFactoryDone()
        {
            bool done = _symbolDone;
            _symbolDone = false;
            return done;
        }

        private static Bitmap DrawSymbol(string symbol)
        {
            Bitmap bitmap = new Bitmap(64, 64);
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                g.Clear(Color.White);
                if (symbol == "Circle")
                    g.FillEllipse(Brushes.SteelBlue, 4, 4, 56, 56);
                else if (symbol == "Square")
                    g.FillRectangle(Brushes.SteelBlue, 4, 4, 56, 56);
                else
                    g.FillPolygon(Brushes.SteelBlue, new[] { new Point(32, 4), new Point(60, 60), new Point(4, 60) });
            }
            return bitmap;
        }

        public static void ShowHelp(uint topic, IWin32Window owner)
        {
            MessageBox.Show(owner, "Help topic " + topic, EditorApp.Title);
        }

        // The editor's font dialog. The colour is a palette index that this dialog leaves as it is.
        public static bool ShowFontDialog(ref string name, ref int size, ref int bold, ref int italic,
            ref int underline, ref int strikeOut, ref byte charSet, IntPtr owner)
        {
            FontStyle style = (bold != 0 ? FontStyle.Bold : 0) | (italic != 0 ? FontStyle.Italic : 0)
                | (underline != 0 ? FontStyle.Underline : 0) | (strikeOut != 0 ? FontStyle.Strikeout : 0);
            using (FontDialog dialog = new FontDialog())
            {
                dialog.Font = new Font(string.IsNullOrEmpty(name) ? SystemFonts.DefaultFont.Name : name, size > 0 ? size : 10, style, GraphicsUnit.Point, charSet);
                if (dialog.ShowDialog(Control.FromHandle(owner)) != DialogResult.OK)
                    return false;
                name = dialog.Font.Name;
                size = (int)Math.Round(dialog.Font.SizeInPoints);
                bold = dialog.Font.Bold ? 1 : 0;
                italic = dialog.Font.Italic ? 1 : 0;
                underline = dialog.Font.Underline ? 1 : 0;
                strikeOut = dialog.Font.Strikeout ? 1 : 0;
                charSet = dialog.Font.GdiCharSet;
                return true;
            }
        }

        private static Project Current
        {
            get { return EditorApp.Current; }
        }

        private class ListItem<T>
        {
            public readonly T Value;
            private readonly string _text;

            public ListItem(T value, string text)
            {
                Value = value;
                _text = text;
            }

            public override string ToString()
            {
                return _text;
            }
        }
    }
}
