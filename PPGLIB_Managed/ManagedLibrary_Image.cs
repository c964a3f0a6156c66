/*
 * Moves images and sound files between disk, the clipboard and the project, and opens the editor's
 * symbol, file and recipe dialogs. Bitmaps are addressed by a path string in which "<n>" names
 * project bitmap n and "<Clipboard>" names the clipboard. BitmapShrinkTrim reads such a path, fits
 * the image to a given size, stores it and rewrites the path to the new project number. Sound
 * files are copied into the project's sound folder and referred to as "Lib/name", while names
 * already starting with "Sys/" or "Lib/" pass through unchanged. CheckSymbolFactory reports
 * whether the symbol factory started by CallSymbolFactory has put an image on the clipboard.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Editor;
using PPGLIB_CLI;

namespace PPGLIB_Managed
{
    //ビットマップ・音声・レシピ
    public partial class ManagedLibrary
    {
        //ビットマップ ("<番号>": プロジェクトのビットマップ、"<Clipboard>": クリップボード、それ以外: ファイル)
        //ファイルとクリップボードの画像はプロジェクトに取り込む。number: ビットマップの番号 (2 から、読めなければ 0)
        public Bitmap EZH_LoadBitmap(string path, ref short number)
        {
            return BitmapLibrary.Load(path, ref number);
        }

        //32ビットのビットマップは24ビットにした一時ファイル (それ以外は同じパス)
        public string ConvertBitmap32BitTo24Bit(string filePath)
        {
            // The clipboard marker is compared without case; it and any path that does not exist
            // are returned unchanged, so the caller can still pass them on.
            if (string.Compare(filePath, "<Clipboard>", true) == 0 || !File.Exists(filePath))
                return filePath;
            // Disposing the source before returning releases the lock a file-loaded Bitmap keeps
            // on its file.
            using (Bitmap source = new Bitmap(filePath))
            {
                // GetPixelFormatSize gives bits per pixel, so 24-bit, 8-bit and other depths keep
                // the original path.
                if (Image.GetPixelFormatSize(source.PixelFormat) != 32)
                    return filePath;
                // For example "logo.bmp" becomes "logo_24.bmp" in the temp folder; a later
                // conversion of a file with the same base name overwrites it.
                string tempPath = Path.Combine(GetTempPath(), Path.GetFileNameWithoutExtension(filePath) + "_24.bmp");
                // Cloning into Format24bppRgb converts the pixels and drops the alpha channel.
                using (Bitmap converted = source.Clone(new Rectangle(Point.Empty, source.Size), PixelFormat.Format24bppRgb))
                    converted.Save(tempPath, ImageFormat.Bmp);
                return tempPath;
            }
        }

        //画面より大きいビットマップを縮小 (shrink) または切り取ってプロジェクトに取り込む。filePath は "<番号>" になる
        public void BitmapShrinkTrim(ref string filePath, int width, int height, bool shrink)
        {
            short number = 0;
            using (Bitmap source = BitmapLibrary.Read(filePath))
            {
                // An unreadable path returns early and leaves filePath as it was.
                if (source == null)
                    return;
                // Shrink keeps the aspect ratio, while trim uses exactly width×height and takes
                // the top-left region.
                Size size = shrink ? ShrinkSize(source.Size, width, height) : new Size(width, height);
                using (Bitmap result = new Bitmap(size.Width, size.Height))
                {
                    using (Graphics g = Graphics.FromImage(result))
                    {
                        // Shrink scales the whole source into the result; trim copies the top-left
                        // rectangle pixel for pixel, and if the source is smaller, the rest of the
                        // result is left blank.
                        if (shrink)
                            g.DrawImage(source, new Rectangle(Point.Empty, size));
                        else
                            g.DrawImage(source, new Rectangle(Point.Empty, size), new Rectangle(Point.Empty, size), GraphicsUnit.Pixel);
                    }
                    number = BitmapLibrary.Add(result);
                }
            }
            // For example number 5 gives "<5>", the form EZH_LoadBitmap reads as a project bitmap.
            filePath = "<" + number + ">";
        }

        //縦横比を保って width×height に収まる大きさ
        private static Size ShrinkSize(Size size, int width, int height)
        {
            // For example 1600×1200 into 800×480 gives min(0.5, 0.4) = 0.4, so 640×480; a smaller
            // source gets a scale above 1 and is enlarged.
            double scale = System.Math.Min((double)width / size.Width, (double)height / size.Height);
            // The floor of 1 keeps a very thin image from collapsing to a zero width or height.
            return new Size(System.Math.Max(1, (int)(size.Width * scale)), System.Math.Max(1, (int)(size.Height * scale)));
        }

        //シンボルファクトリ (選んだ画像はクリップボードに入る)
        public void CallSymbolFactory()
        {
            EditorDialogs.StartSymbolFactory();
        }

        //シンボルファクトリが画像をクリップボードに入れたか
        public bool CheckSymbolFactory()
        {
            return EditorDialogs.SymbolFactoryDone();
        }

        //ユーザー画像・音声のファイルダイアログ
        public string ShowPlacebarCustomFileDialog(CPlacebarCustomFileDialog.MODE mode)
        {
            // The dialog is disposed after ShowDialog returns the chosen path.
            using (CPlacebarCustomFileDialog dialog = new CPlacebarCustomFileDialog(mode, EditorApp.ProgramFolder))
            {
                return dialog.ShowDialog();
            }
        }

        //プロジェクトの音声フォルダ ("Lib/")
        public string EZH_GetSoundPath()
        {
            return EditorApp.CreatedFolder(EditorApp.Current.SoundFolder);
        }

        //エディタの音声フォルダ ("Sys/")
        public string EZH_GetSysSoundPath()
        {
            return EditorApp.CreatedFolder(EditorApp.SystemSoundFolder);
        }

        //音声ファイルをプロジェクトに取り込み、保存する形 ("Lib/名前") を返す。"Sys/" "Lib/" の名前はそのまま
        public string EZH_LoadSoundFile(string filePath)
        {
            // The prefixes are matched with OrdinalIgnoreCase, so "lib/x.wav" also passes through
            // unchanged.
            if (filePath.Length == 0 || filePath.StartsWith("Sys/", System.StringComparison.OrdinalIgnoreCase)
                || filePath.StartsWith("Lib/", System.StringComparison.OrdinalIgnoreCase))
                return filePath;
            string name = Path.GetFileName(filePath);
            string target = Path.Combine(EZH_GetSoundPath(), name);
            // The copy is skipped when the source already is the target file, compared without
            // case; otherwise File.Copy overwrites any sound of the same name.
            if (string.Compare(Path.GetFullPath(filePath), target, true) != 0)
                File.Copy(filePath, target, true);
            // For example "C:\snd\beep.wav" is stored as "Lib/beep.wav".
            return "Lib/" + name;
        }

        //プロジェクトのレシピシート
        public List<string> GetRecipeSheetList()
        {
            return EditorDialogs.RecipeSheets();
        }

        //レシピシートのダイアログ (fileName: 選んだシート)
        public bool CallRecipeSheet(ref string fileName, bool reserved)
        {
            // The reserved argument is not passed on.
            return EditorDialogs.ShowRecipeSheetDialog(ref fileName, Win32Window);
        }
    }
}
