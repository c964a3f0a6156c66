using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;

namespace Editor
{
    // Plain stand-in for the native screen editor that loaded the managed parts: it holds the open
    // project and does, on that project, the work of the editor functions that the parts call.
    public static class EditorApp
    {
        public const string Version = "1.0";
        public const string Title = "Screen Editor";

        // The editor's raster fonts (the panel's own) are named "Classic ..."; their sizes are pixels.
        public const string ClassicFontName = "Classic";

        // The editor's own keypads, numbered from 2001: decimal, text and password keypads.
        public static readonly Dictionary<int, string> SystemKeypads = new Dictionary<int, string>
        {
            { 2001, "Numeric Keypad" }, { 2002, "Numeric Keypad (Large)" },
            { 2101, "Text Keypad" }, { 2201, "Password Keypad" },
        };

        private static XElement _strings;

        public static Project Current { get; private set; }

        // The editor's main window (stubs/EditorHost), zero when none is shown.
        public static IntPtr MainWindow { get; set; }

        public static int CurrentScreen { get; set; }

        // The selected objects of the current screen.
        public static List<ScreenObject> Selection = new List<ScreenObject>();

        // Raised when the parts change the project (a property, the tags, the modified flag).
        public static event EventHandler ProjectChanged;

        public static bool Modified { get; private set; }

        public static Project Open(string folder)
        {
            Current = Project.Load(folder);
            CurrentScreen = Current.Screens.Count > 0 ? Current.Screens[0].Number : 0;
            Selection.Clear();
            Modified = false;
            return Current;
        }

        public static Screen Screen
        {
            get { return Current.FindScreen(CurrentScreen); }
        }

        // Selected objects or the current screen changed (the main window tells the Property List).
        public static event EventHandler SelectionChanged;
        public static event EventHandler ScreenChanged;

        public static void Select(IEnumerable<ScreenObject> objects)
        {
            Selection = objects.ToList();
            if (SelectionChanged != null)
                SelectionChanged(null, EventArgs.Empty);
        }

        public static void ChangeScreen(int screenNumber)
        {
            if (Current.FindScreen(screenNumber) == null)
                return;
            CurrentScreen = screenNumber;
            Selection = new List<ScreenObject>();
            if (ScreenChanged != null)
                ScreenChanged(null, EventArgs.Empty);
        }

        // An object name must not be empty nor used by another object of its screen.
        public static bool CheckObjectName(uint objectID, string name, IWin32Window owner)
        {
            Screen screen = Current.FindScreen((int)(objectID & 0xFFFF));
            bool used = screen != null && screen.AllObjects().Any(o => o.ID != objectID && string.Compare(o.Name, name, true) == 0);
            if (name.Length == 0 || used)
            {
                MessageBox.Show(owner, name.Length == 0 ? "An object name is required." : "The object name \"" + name + "\" is already used on this screen.", Title);
                return false;
            }
            return true;
        }

        // The parts changed the project: a property of an object, or a part of the project named by
        // the modified-flag type (the tag database reloads for its types).
        public static void SetModified(int type, bool modified, bool tagsChanged)
        {
            Modified = Modified || modified;
            if (tagsChanged)
                Current.Tags.Reload();
            // Changes made in a row (a list editor's OK writes every item of the object) are told
            // once, when the program is idle again.
            if (!_changePending)
            {
                _changePending = true;
                OnMainWindowThread(() => Application.Idle += RaiseProjectChanged);
            }
        }

        private static bool _changePending;

        private static void RaiseProjectChanged(object sender, EventArgs e)
        {
            Application.Idle -= RaiseProjectChanged;
            _changePending = false;
            if (ProjectChanged != null)
                ProjectChanged(null, EventArgs.Empty);
        }

        // An import's worker changes the project from its own thread: the notice reaches the main
        // window on the window's thread, as the editor's window message did.
        private static void OnMainWindowThread(Action action)
        {
            Control window = MainWindow != IntPtr.Zero ? Control.FromHandle(MainWindow) : null;
            if (window != null && window.InvokeRequired)
                window.Invoke(action);
            else
                action();
        }

        // The tags that the objects' tag properties refer to (value type 0x3000, property numbers
        // 101 to 199 in the low 12 bits of the dispID).
        public static IEnumerable<short> UsedTagIDs()
        {
            foreach (ScreenObject obj in Current.Screens.SelectMany(s => s.AllObjects()))
            {
                foreach (KeyValuePair<long, string> p in obj.Props)
                {
                    int dispID = (int)(p.Key >> 32);
                    short tagID;
                    if ((dispID & 0x7000) == 0x3000 && 101 <= (dispID & 0xFFF) && (dispID & 0xFFF) <= 199 && short.TryParse(p.Value, out tagID) && tagID > 0)
                        yield return tagID;
                }
            }
        }

        // The editor's string table (strings.xml). An entry whose text is unknown reads as its
        // section and number.
        public static string LoadString(string section, int id)
        {
            if (_strings == null)
                _strings = XDocument.Load(typeof(EditorApp).Assembly.GetManifestResourceStream("strings.xml")).Root;
            XElement entry = _strings.Elements("S").FirstOrDefault(e => (string)e.Attribute("section") == section && (int)e.Attribute("id") == id);
            return entry != null ? entry.Value : section + " " + id;
        }

        // The folder of the editor program: its Language.inf and system sounds.
        public static string ProgramFolder
        {
            get { return Path.GetDirectoryName(new Uri(typeof(EditorApp).Assembly.CodeBase).LocalPath); }
        }

        public static string LanguageInfPath
        {
            get { return Path.Combine(ProgramFolder, "Language.inf"); }
        }

        // A font file of the editor (PROGRAM/Fonts/*.ttf) whose family has this name, loaded; null
        // when there is none.
        public static FontFamily FindPrivateFont(string name)
        {
            string folder = Path.Combine(ProgramFolder, "Fonts");
            if (_privateFonts == null)
            {
                _privateFonts = new System.Drawing.Text.PrivateFontCollection();
                if (Directory.Exists(folder))
                    foreach (string file in Directory.GetFiles(folder, "*.ttf"))
                        _privateFonts.AddFontFile(file);
            }
            return _privateFonts.Families.FirstOrDefault(f => f.Name == name);
        }

        private static System.Drawing.Text.PrivateFontCollection _privateFonts;

        public static string SystemSoundFolder
        {
            get { return Path.Combine(ProgramFolder, "Sound"); }
        }

        public static string UserSettingFolder
        {
            get { return CreatedFolder(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "ScreenEditor")); }
        }

        public static string TempFolder
        {
            get { return CreatedFolder(Path.Combine(Path.GetTempPath(), "ScreenEditor")); }
        }

        public static string CreatedFolder(string folder)
        {
            Directory.CreateDirectory(folder);
            return folder;
        }

        // The editor's settings (settings.xml in the user setting folder), by section and key.
        public static string ReadSetting(string section, string key)
        {
            string path = Path.Combine(UserSettingFolder, "settings.xml");
            if (!File.Exists(path))
                return "";
            XElement entry = XDocument.Load(path).Root.Elements("Setting")
                .FirstOrDefault(e => (string)e.Attribute("section") == section && (string)e.Attribute("key") == key);
            return entry != null ? entry.Value : "";
        }

        public static void WriteSetting(string section, string key, string value)
        {
            string path = Path.Combine(UserSettingFolder, "settings.xml");
            XDocument document = File.Exists(path) ? XDocument.Load(path) : new XDocument(new XElement("Settings"));
            document.Root.Elements("Setting").Where(e => (string)e.Attribute("section") == section && (string)e.Attribute("key") == key).Remove();
            document.Root.Add(new XElement("Setting", new XAttribute("section", section), new XAttribute("key", key), value));
            document.Save(path);
        }

        // The panel's 128-colour palette: 16 basic colours, 16 greys, then a 96-colour cube.
        public static Color PaletteColor(int index)
        {
            Color[] basic = { Color.Black, Color.Maroon, Color.Green, Color.Olive, Color.Navy, Color.Purple, Color.Teal, Color.Silver,
                Color.Gray, Color.Red, Color.Lime, Color.Yellow, Color.Blue, Color.Fuchsia, Color.Aqua, Color.White };
            if (index < 0 || index > 127)
                return Color.Black;
            if (index < 16)
                return basic[index];
            if (index < 32)
                return Color.FromArgb(17 * (index - 16), 17 * (index - 16), 17 * (index - 16));
            int cube = index - 32;
            return Color.FromArgb(cube / 24 * 85, cube / 6 % 4 * 85, cube % 6 * 51);
        }

        // The screen as the editor draws it: each object's frame and name. -1 is the current screen.
        public static Bitmap GetScreenBitmap(int screenNumber)
        {
            Screen screen = Current.FindScreen(screenNumber < 0 ? CurrentScreen : screenNumber);
            Bitmap bitmap = new Bitmap(Current.PanelSize.Width, Current.PanelSize.Height);
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                g.Clear(Color.White);
                if (screen != null)
                {
                    foreach (ScreenObject obj in screen.AllObjects())
                    {
                        g.DrawRectangle(Pens.Black, obj.Rect);
                        g.DrawString(obj.Name, SystemFonts.DefaultFont, Brushes.Black, obj.Rect.Location);
                    }
                }
            }
            return bitmap;
        }
    }
}
