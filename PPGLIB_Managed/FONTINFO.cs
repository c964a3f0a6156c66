namespace PPGLIB_Managed
{
    /// <summary>
    /// A font of the project's font table (by FontID) or of a property (dispID). FontType 0 is a
    /// named font, 1 the language's font, 2 "Default" (the font of the setup language).
    /// </summary>
    public struct FONTINFO
    {
        public string Name;
        public int Size;
        public int Bold;
        public int Italic;
        public int UnderLine;
        public int StrikeOut;
        public int FontType;
        public int FontID;
        public int dispID;

        public int Color { get; set; }

        static public bool IsEqual_WithoutSize(FONTINFO a, FONTINFO b)
        {
            return string.Compare(a.Name, b.Name) == 0 && a.Bold == b.Bold && a.Italic == b.Italic
                && a.UnderLine == b.UnderLine && a.StrikeOut == b.StrikeOut && a.FontType == b.FontType;
        }

        static public bool IsEqual_All(FONTINFO a, FONTINFO b)
        {
            return IsEqual_WithoutSize(a, b) && a.Size == b.Size;
        }
    }
}
