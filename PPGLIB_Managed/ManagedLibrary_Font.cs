/*
 * Reads and writes entries of the current project's font table through EditorApp, builds GDI+
 * fonts for display, and converts classic font sizes between pixels and points at 96 dpi.
 * EZH_PPG_GetLogInfo forwards to EZH_GetLogInfoEx and drops the character set. Both getters leave
 * the ref arguments unchanged when the id is not found. The two setters add a new FontEntry and
 * hand back the number AddFont assigns. Classic fonts are recognised by their name prefix and are
 * sized in pixels in GetFont and GetFontSizeString.
 */
using System;
using System.Drawing;
using System.Globalization;
using Editor;

namespace PPGLIB_Managed
{
    //フォント・色
    public partial class ManagedLibrary
    {
        //プロジェクトのフォント表から (fontId)
        public void EZH_PPG_GetLogInfo(int fontId, ref string name, ref int size, ref int bold, ref int italic, ref int underLine, ref int strikeOut, ref int fontType)
        {
            // A throwaway value, so the shorter entry point can reuse EZH_GetLogInfoEx; whatever
            // it reads is discarded.
            byte charSet = 0;
            EZH_GetLogInfoEx(fontId, ref name, ref size, ref bold, ref italic, ref underLine, ref strikeOut, ref fontType, ref charSet);
        }

        public void EZH_GetLogInfoEx(int fontID, ref string name, ref int size, ref int bold, ref int italic, ref int underLine, ref int strikeOut, ref int fontType, ref byte charSet)
        {
            FontEntry font = EditorApp.Current.FindFont(fontID);
            // On an unknown id every ref argument keeps the value the caller passed in, so callers
            // must preset their own defaults.
            if (font == null)
                return;
            name = font.Name;
            size = font.Size;
            bold = font.Bold;
            italic = font.Italic;
            underLine = font.Underline;
            strikeOut = font.StrikeOut;
            fontType = font.FontType;
            charSet = font.CharSet;
        }

        //フォント表に登録して番号を返す (baseFontID)
        public bool EZH_PPG_SetFont(ref int baseFontID, string name, int size, int bold, int italic, int underLine, int strikeOut, int fontType)
        {
            //名前のないフォント (フォント表にない番号から読んだもの) は 0 のまま
            if (name == null)
            {
                baseFontID = 0;
                return true;
            }
            // CharSet is not set here, so the entry keeps FontEntry's default for it; the method
            // returns true whatever AddFont does.
            baseFontID = EditorApp.Current.AddFont(new FontEntry { Name = name, Size = size, Bold = bold, Italic = italic, Underline = underLine, StrikeOut = strikeOut, FontType = fontType });
            return true;
        }

        public bool EZH_SetBitmapTextFont(ref int fontID, string name, int size, int bold, int italic, int underLine, int strikeOut, byte charSet)
        {
            // Unlike EZH_PPG_SetFont there is no null-name check, and FontType stays at its
            // default while CharSet is stored.
            fontID = EditorApp.Current.AddFont(new FontEntry { Name = name, Size = size, Bold = bold, Italic = italic, Underline = underLine, StrikeOut = strikeOut, CharSet = charSet });
            return true;
        }

        //表示用のフォント (クラシックフォントの大きさはピクセル)
        public Font GetFont(FONTINFO fontInfo)
        {
            // Each nonzero flag adds its style bit; for example Bold=1 and UnderLine=1 give
            // Bold|Underline, and all zeros give Regular.
            FontStyle style = (fontInfo.Bold != 0 ? FontStyle.Bold : 0) | (fontInfo.Italic != 0 ? FontStyle.Italic : 0)
                | (fontInfo.UnderLine != 0 ? FontStyle.Underline : 0) | (fontInfo.StrikeOut != 0 ? FontStyle.Strikeout : 0);
            // The size is clamped to at least 1 because the Font constructor throws on a size of
            // zero or less.
            float size = Math.Max(fontInfo.Size, 1);
            // A classic size is a pixel count, so it is drawn with the generic monospace family in
            // pixel units.
            if (IsClassicFont(fontInfo.Name))
                return new Font(FontFamily.GenericMonospace, size, style, GraphicsUnit.Pixel);
            // A null or empty name falls back to the system default font's family, and the size is
            // taken in points.
            return new Font(string.IsNullOrEmpty(fontInfo.Name) ? SystemFonts.DefaultFont.Name : fontInfo.Name, size, style, GraphicsUnit.Point);
        }

        //クラシックフォント (パネルのビットマップフォント、名前が "Classic" で始まる)
        static public bool IsClassicFont(string name)
        {
            // This is a case-sensitive prefix test, and a null name is never classic.
            return name != null && name.StartsWith(EditorApp.ClassicFontName);
        }

        //エディタのフォルダにある (読み込んだ) 専用フォントか
        static public bool IsPrivateFontFound_WithLoad(string name)
        {
            return EditorApp.FindPrivateFont(name) != null;
        }

        //クラシックフォントの大きさ (ピクセル) とポイントの変換 (96 dpi)
        public int EZH_FontClassic2Point(int size)
        {
            // For example 16 px becomes 12 pt, and 13 px becomes 9.75, which rounds to 10.
            return (int)Math.Round(size * 72.0 / 96.0);
        }

        public int EZH_FontPoint2Classic(int size)
        {
            // For example 12 pt becomes 16 px, and 10 pt becomes 13.33, which rounds to 13, so 13
            // px survives a round trip.
            return (int)Math.Round(size * 96.0 / 72.0);
        }

        static public string GetFontSizeString(FONTINFO fontInfo)
        {
            // For example a classic size of 16 gives "16 px", and another font of size 12 gives
            // "12".
            return IsClassicFont(fontInfo.Name) ? fontInfo.Size + " px" : fontInfo.Size.ToString();
        }

        //フォント名の表示言語の名前
        public string EZH_GetLocaleFontName(string name)
        {
            try
            {
                // The FontFamily constructor throws ArgumentException for a family that is not
                // installed; the name is given in the current UI culture.
                return new FontFamily(name).GetName(CultureInfo.CurrentUICulture.LCID);
            }
            catch (ArgumentException)
            {
                // An unknown family returns the name exactly as given.
                return name;
            }
        }

        //パネルの色 (色番号 0～127)
        static public Color GetColor(int colorIndex)
        {
            return EditorApp.PaletteColor(colorIndex);
        }
    }
}
