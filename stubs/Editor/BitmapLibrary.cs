using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Editor
{
    // The project's bitmaps (PROJECT/Bitmap/<number>.png, numbers from 2), which objects refer to
    // as "<number>".
    public static class BitmapLibrary
    {
        // "<number>": a project bitmap; "<Clipboard>" or a file: read, then added to the project.
        // number is the project bitmap's number, 0 when nothing could be read.
        public static Bitmap Load(string path, ref short number)
        {
            number = 0;
            if (path.StartsWith("<") && path.EndsWith(">") && short.TryParse(path.Substring(1, path.Length - 2), out number))
            {
                string file = FilePath(number);
                if (File.Exists(file))
                    return ReadFile(file);
                number = 0;
                return null;
            }
            Bitmap bitmap = Read(path);
            if (bitmap != null)
                number = Add(bitmap);
            return bitmap;
        }

        // The image of a file or of the clipboard, null when it can't be read.
        public static Bitmap Read(string path)
        {
            try
            {
                if (string.Compare(path, "<Clipboard>", true) == 0)
                {
                    Image image = Clipboard.GetImage();
                    return image != null ? new Bitmap(image) : null;
                }
                return File.Exists(path) ? ReadFile(path) : null;
            }
            catch (ArgumentException)
            {
                return null;
            }
        }

        private static Bitmap ReadFile(string path)
        {
            using (Bitmap file = new Bitmap(path))
                return new Bitmap(file);
        }

        public static short Add(Image image)
        {
            string folder = EditorApp.CreatedFolder(EditorApp.Current.BitmapFolder);
            short last = Directory.GetFiles(folder, "*.png").Select(f => { short n; return short.TryParse(Path.GetFileNameWithoutExtension(f), out n) ? n : (short)1; })
                .DefaultIfEmpty((short)1).Max();
            short number = (short)(last + 1);
            image.Save(FilePath(number), ImageFormat.Png);
            return number;
        }

        private static string FilePath(short number)
        {
            return Path.Combine(EditorApp.Current.BitmapFolder, number + ".png");
        }
    }
}
