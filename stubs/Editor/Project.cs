using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Editor
{
    // The open project of the editor stand-in, read from PROJECT/project.xml.
    public class Project
    {
        public string Folder;
        public string Name;
        public Size PanelSize = new Size(800, 480);
        public List<Language> Languages = new List<Language>();
        public List<PasswordGroup> Passwords = new List<PasswordGroup>();
        public List<Screen> Screens = new List<Screen>();
        public NativeTable Table;

        public static Project Load(string folder)
        {
            folder = Path.GetFullPath(folder);
            XElement root = XDocument.Load(Path.Combine(folder, "project.xml")).Root;
            Project project = new Project();
            project.Folder = folder;
            project.Name = (string)root.Attribute("name") ?? Path.GetFileName(folder);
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
            foreach (XElement e in root.Elements("Password"))
                project.Passwords.Add(new PasswordGroup
                {
                    Name = (string)e.Attribute("name"),
                    Type = (byte)((int?)e.Attribute("type") ?? 0),
                    Value = (uint?)e.Attribute("value") ?? 0,
                    TagID = (short)((int?)e.Attribute("tag") ?? 0),
                });
            foreach (XElement e in root.Elements("Screen"))
            {
                Screen screen = new Screen { Number = (int)e.Attribute("number"), Name = (string)e.Attribute("name") };
                foreach (XElement o in e.Elements("Object"))
                    screen.Objects.Add(ReadObject(o));
                project.Screens.Add(screen);
            }
            project.Table = new NativeTable(project);
            return project;
        }

        private static ScreenObject ReadObject(XElement o)
        {
            ScreenObject obj = new ScreenObject
            {
                ControlName = (string)o.Attribute("control"),
                Rect = new Rectangle((int)o.Attribute("left"), (int)o.Attribute("top"), (int)o.Attribute("width"), (int)o.Attribute("height")),
            };
            foreach (XElement p in o.Elements("P"))
                obj.Props[ScreenObject.Key((ushort)(int)p.Attribute("id"), (int?)p.Attribute("index") ?? 0)] = (string)p.Attribute("value");
            return obj;
        }

        public Screen FindScreen(int number)
        {
            return Screens.FirstOrDefault(s => s.Number == number);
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

    public class Screen
    {
        public int Number;
        public string Name;
        public List<ScreenObject> Objects = new List<ScreenObject>();
    }

    // An object on a screen: its control name, rectangle and property values by dispID (and array
    // index), kept as invariant text and read back as the type the caller asks for.
    public class ScreenObject
    {
        public const ushort DISPID_NAME = 25078;

        public string ControlName;
        public Rectangle Rect;
        public Dictionary<long, string> Props = new Dictionary<long, string>();

        public static long Key(ushort dispID, int index)
        {
            return ((long)dispID << 32) | (uint)index;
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

        public void SetString(ushort dispID, int index, string value)
        {
            Props[Key(dispID, index)] = value;
        }

        public int GetLong(ushort dispID, int index)
        {
            int value;
            return int.TryParse(GetString(dispID, index), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : 0;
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
            SetString(dispID, index, value is bool ? ((bool)value ? "1" : "0") : value.ToString(CultureInfo.InvariantCulture));
        }
    }
}
