using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml.Linq;

namespace Editor
{
    // The open project of the editor stand-in, read from PROJECT/project.xml (screens and their
    // objects with property values by dispID, languages, password groups, fonts) and the project
    // database PROJECT/project.db (tags, devices and the tables the parts read and write).
    public class Project
    {
        public const string FileName = "project.xml";

        public string Folder;
        public string Name;
        public Size PanelSize = new Size(800, 480);
        // How many tags an alarm text may embed (0: the library's default).
        public int AlarmMaxEmbedded;
        public List<Language> Languages = new List<Language>();
        public List<PasswordGroup> Passwords = new List<PasswordGroup>();
        public List<Screen> Screens = new List<Screen>();
        public List<FontEntry> Fonts = new List<FontEntry>();
        // Project-wide property values (the edit language 8696, ...), by dispID.
        public ScreenObject Settings = new ScreenObject { ControlName = "Project" };
        public TagDatabase Tags;
        public NativeTable Table;

        public string DatabasePath { get { return Path.Combine(Folder, "project.db"); } }
        public string BitmapFolder { get { return Path.Combine(Folder, "Bitmap"); } }
        public string SoundFolder { get { return Path.Combine(Folder, "Sound"); } }
        public string RecipeFolder { get { return Path.Combine(Folder, "Recipe"); } }

        public static Project Load(string folder)
        {
            folder = Path.GetFullPath(folder);
            XElement root = XDocument.Load(Path.Combine(folder, FileName)).Root;
            Project project = new Project();
            project.Folder = folder;
            project.Name = (string)root.Attribute("name") ?? Path.GetFileName(folder);
            project.AlarmMaxEmbedded = (int?)root.Attribute("alarmMaxEmbedded") ?? 0;
            if (root.Attribute("width") != null)
                project.PanelSize = new Size((int)root.Attribute("width"), (int)root.Attribute("height"));
            foreach (XElement e in root.Elements("Language"))
                project.Languages.Add(new Language
                {
                    Index = (int)e.Attribute("index"),
                    Name = (string)e.Attribute("name"),
                    SystemLanguage = (int?)e.Attribute("system") ?? 0,
                    Font = (string)e.Attribute("font") ?? "",
                    ErrorTextSize = (int?)e.Attribute("errorTextSize") ?? 0,
                    AlarmTextSize = (int?)e.Attribute("alarmTextSize") ?? 0,
                });
            project.Languages.Sort((a, b) => a.Index.CompareTo(b.Index));
            foreach (XElement e in root.Elements("Password"))
                project.Passwords.Add(new PasswordGroup
                {
                    Name = (string)e.Attribute("name"),
                    Type = (byte)((int?)e.Attribute("type") ?? 0),
                    Value = (uint?)e.Attribute("value") ?? 0,
                    TagID = (short)((int?)e.Attribute("tag") ?? 0),
                });
            foreach (XElement e in root.Elements("Font"))
                project.Fonts.Add(new FontEntry
                {
                    ID = (int)e.Attribute("id"),
                    Name = (string)e.Attribute("name"),
                    Size = (int)e.Attribute("size"),
                    Bold = (int?)e.Attribute("bold") ?? 0,
                    Italic = (int?)e.Attribute("italic") ?? 0,
                    Underline = (int?)e.Attribute("underline") ?? 0,
                    StrikeOut = (int?)e.Attribute("strikeOut") ?? 0,
                    FontType = (int?)e.Attribute("type") ?? 0,
                    CharSet = (byte)((int?)e.Attribute("charSet") ?? 1),
                });
            ReadProps(root, project.Settings);
            foreach (XElement e in root.Elements("Screen"))
            {
                Screen screen = new Screen
                {
                    Number = (int)e.Attribute("number"),
                    Name = (string)e.Attribute("name"),
                    Background = (int?)e.Attribute("background") ?? 0,
                };
                ReadProps(e, screen.Properties);
                foreach (XElement o in e.Elements("Object"))
                    screen.Objects.Add(ReadObject(o));
                project.Screens.Add(screen);
            }
            project.Screens.Sort((a, b) => a.Number.CompareTo(b.Number));

            project.Table = new NativeTable(project);
            foreach (Screen screen in project.Screens)
            {
                screen.Properties.Attach(project.Table, Rectangle.Empty);
                int index = 0;
                foreach (ScreenObject obj in screen.AllObjects())
                {
                    obj.Attach(project.Table, obj.LoadedRect);
                    obj.ID = ((uint)(ushort)index++ << 16) | (ushort)screen.Number;
                }
            }
            project.Tags = TagDatabase.Open(project.DatabasePath, root);
            return project;
        }

        private static ScreenObject ReadObject(XElement o)
        {
            ScreenObject obj = new ScreenObject
            {
                ControlName = (string)o.Attribute("control"),
                LoadedRect = new Rectangle((int)o.Attribute("left"), (int)o.Attribute("top"), (int)o.Attribute("width"), (int)o.Attribute("height")),
            };
            ReadProps(o, obj);
            foreach (XElement child in o.Elements("Object"))
                obj.Children.Add(ReadObject(child));
            return obj;
        }

        private static void ReadProps(XElement e, ScreenObject obj)
        {
            foreach (XElement p in e.Elements("P"))
                obj.Props[ScreenObject.Key((ushort)(int)p.Attribute("id"), (int?)p.Attribute("index") ?? 0)] = (string)p.Attribute("value");
        }

        // Writes the screens, objects and their property values back to project.xml.
        public void Save()
        {
            XDocument document = XDocument.Load(Path.Combine(Folder, FileName));
            XElement root = document.Root;
            root.Elements("Screen").Remove();
            root.Elements("P").Remove();
            WriteProps(root, Settings);
            foreach (Screen screen in Screens)
            {
                XElement e = new XElement("Screen", new XAttribute("number", screen.Number), new XAttribute("name", screen.Name));
                if (screen.Background != 0)
                    e.Add(new XAttribute("background", screen.Background));
                WriteProps(e, screen.Properties);
                foreach (ScreenObject obj in screen.Objects)
                    e.Add(WriteObject(obj));
                root.Add(e);
            }
            document.Save(Path.Combine(Folder, FileName));
        }

        private static XElement WriteObject(ScreenObject obj)
        {
            Rectangle rect = obj.Rect;
            XElement e = new XElement("Object", new XAttribute("control", obj.ControlName),
                new XAttribute("left", rect.Left), new XAttribute("top", rect.Top),
                new XAttribute("width", rect.Width), new XAttribute("height", rect.Height));
            WriteProps(e, obj);
            foreach (ScreenObject child in obj.Children)
                e.Add(WriteObject(child));
            return e;
        }

        private static void WriteProps(XElement e, ScreenObject obj)
        {
            foreach (KeyValuePair<long, string> p in obj.Props.OrderBy(p => p.Key))
            {
                XElement prop = new XElement("P", new XAttribute("id", (ushort)(p.Key >> 32)));
                int index = (int)(uint)p.Key;
                if (index != 0)
                    prop.Add(new XAttribute("index", index));
                prop.Add(new XAttribute("value", p.Value ?? ""));
                e.Add(prop);
            }
        }

        public Screen FindScreen(int number)
        {
            return Screens.FirstOrDefault(s => s.Number == number);
        }

        // The object (or screen) whose property block is at this address.
        public ScreenObject FindByProperty(IntPtr objProperty)
        {
            foreach (Screen screen in Screens)
            {
                if (screen.Properties.ObjProperty == objProperty)
                    return screen.Properties;
                foreach (ScreenObject obj in screen.AllObjects())
                    if (obj.ObjProperty == objProperty)
                        return obj;
            }
            return null;
        }

        public ScreenObject FindByID(uint id)
        {
            return Screens.SelectMany(s => s.AllObjects()).FirstOrDefault(o => o.ID == id);
        }

        public FontEntry FindFont(int id)
        {
            return Fonts.FirstOrDefault(f => f.ID == id);
        }

        // The font's ID in the project's font table; a font not in the table yet is added.
        public int AddFont(FontEntry font)
        {
            FontEntry same = Fonts.FirstOrDefault(f => f.Name == font.Name && f.Size == font.Size && f.Bold == font.Bold
                && f.Italic == font.Italic && f.Underline == font.Underline && f.StrikeOut == font.StrikeOut
                && f.FontType == font.FontType && f.CharSet == font.CharSet);
            if (same != null)
                return same.ID;
            font.ID = Fonts.Count == 0 ? 1 : Fonts.Max(f => f.ID) + 1;
            Fonts.Add(font);
            XDocument document = XDocument.Load(Path.Combine(Folder, FileName));
            document.Root.Add(new XElement("Font", new XAttribute("id", font.ID), new XAttribute("name", font.Name),
                new XAttribute("size", font.Size), new XAttribute("bold", font.Bold), new XAttribute("italic", font.Italic),
                new XAttribute("underline", font.Underline), new XAttribute("strikeOut", font.StrikeOut),
                new XAttribute("type", font.FontType), new XAttribute("charSet", font.CharSet)));
            document.Save(Path.Combine(Folder, FileName));
            return font.ID;
        }
    }

    public class Language
    {
        public int Index;
        public string Name;
        public int SystemLanguage;
        public string Font;
        public int ErrorTextSize;
        public int AlarmTextSize;
    }

    public class PasswordGroup
    {
        public string Name;
        public byte Type;
        public uint Value;
        public short TagID;
    }

    public class FontEntry
    {
        public int ID;
        public string Name;
        public int Size;
        public int Bold;
        public int Italic;
        public int Underline;
        public int StrikeOut;
        public int FontType;
        public byte CharSet = 1;
    }

    // User screens are numbered 1 to 999 and user keypads from 1001; the editor's own system
    // keypads (EditorApp.SystemKeypads) have their numbers from 2001.
    public class Screen
    {
        public int Number;
        public string Name;
        public int Background;
        // The screen's own property values (its sheet in the Property List).
        public ScreenObject Properties = new ScreenObject { ControlName = "Screen" };
        public List<ScreenObject> Objects = new List<ScreenObject>();

        public override string ToString()
        {
            return Number + ": " + Name;
        }

        // The objects in drawing order, each group followed by its members.
        public IEnumerable<ScreenObject> AllObjects()
        {
            foreach (ScreenObject obj in Objects)
            {
                yield return obj;
                foreach (ScreenObject child in obj.Children)
                    yield return child;
            }
        }
    }

    // An object on a screen: its control name, its native blocks (OBJINFO with the rectangle at
    // +8..+20 as left, top, right, bottom; the property block that identifies it to the parts) and
    // its property values by dispID and array index, kept as invariant text and read back as the
    // type the caller asks for.
    public class ScreenObject
    {
        public const ushort DISPID_NAME = 25078;

        public string ControlName;
        public Dictionary<long, string> Props = new Dictionary<long, string>();
        public List<ScreenObject> Children = new List<ScreenObject>();
        public IntPtr ObjInfo;
        public IntPtr ObjProperty;
        // (index on the screen << 16) | screen number, as CLILibrary.GetObjectID builds it.
        public uint ID;
        internal Rectangle LoadedRect;

        public static long Key(ushort dispID, int index)
        {
            return ((long)dispID << 32) | (uint)index;
        }

        internal void Attach(NativeTable table, Rectangle rect)
        {
            ObjInfo = new IntPtr(table.Alloc(24));
            ObjProperty = new IntPtr(table.Alloc(8));
            Rect = rect;
        }

        public Rectangle Rect
        {
            get
            {
                int left = Marshal.ReadInt32(ObjInfo, 8), top = Marshal.ReadInt32(ObjInfo, 12);
                return Rectangle.FromLTRB(left, top, Marshal.ReadInt32(ObjInfo, 16), Marshal.ReadInt32(ObjInfo, 20));
            }
            set
            {
                Marshal.WriteInt32(ObjInfo, 8, value.Left);
                Marshal.WriteInt32(ObjInfo, 12, value.Top);
                Marshal.WriteInt32(ObjInfo, 16, value.Right);
                Marshal.WriteInt32(ObjInfo, 20, value.Bottom);
            }
        }

        public string Name
        {
            get { return GetString(DISPID_NAME, 0); }
        }

        public string GetString(ushort dispID, int index)
        {
            string value;
            return Props.TryGetValue(Key(dispID, index), out value) ? value : "";
        }

        public int GetLong(ushort dispID, int index)
        {
            double value;
            return double.TryParse(GetString(dispID, index), NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? (int)value : 0;
        }

        public double GetDouble(ushort dispID, int index)
        {
            double value;
            return double.TryParse(GetString(dispID, index), NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : 0;
        }

        public bool GetBool(ushort dispID, int index)
        {
            string value = GetString(dispID, index);
            return value == "1" || string.Equals(value, "true", StringComparison.OrdinalIgnoreCase);
        }

        public void SetValue(ushort dispID, int index, IConvertible value)
        {
            Props[Key(dispID, index)] = value is bool ? ((bool)value ? "1" : "0") : value.ToString(CultureInfo.InvariantCulture);
        }
    }
}
