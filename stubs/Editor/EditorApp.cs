using System;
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

        private static XElement _strings;

        public static Project Current { get; private set; }

        // The editor's main window (stubs/EditorHost), zero when none is shown.
        public static IntPtr MainWindow { get; set; }

        public static int CurrentScreen { get; set; }

        public static Project Open(string folder)
        {
            Current = Project.Load(folder);
            CurrentScreen = Current.Screens.Count > 0 ? Current.Screens[0].Number : 0;
            return Current;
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
                    foreach (ScreenObject obj in screen.Objects)
                    {
                        g.DrawRectangle(Pens.Black, obj.Rect);
                        g.DrawString(obj.Name, SystemFonts.DefaultFont, Brushes.Black, obj.Rect.Location);
                    }
                }
            }
            return bitmap;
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
    }
}
