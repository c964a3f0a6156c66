namespace PPGLIB_Managed
{
    /// <summary>
    /// A screen or keypad of the project. The number tells the kind: user screens 1 to 999, user
    /// keypads 1001 to 1999, and the editor's system keypads from 2001 (decimal 2001 to 2099, text
    /// 2101 to 2199, password 2201 to 2299).
    /// </summary>
    public class SCREENINFO
    {
        public int ScreenNumber;
        public string ScreenName { get; set; }

        //表示形式 (true: 名前だけ、false: 番号と名前)
        static public bool ToStringMode_Keypad { get; set; }

        static public int USERSCREEN_COUNT
        {
            get { return 999; }
        }

        public SCREENINFO()
        {
            ScreenName = "";
        }

        public SCREENINFO(int screenNumber, string screenName)
        {
            ScreenNumber = screenNumber;
            ScreenName = screenName;
        }

        public bool IsUserScreen
        {
            get { return 1 <= ScreenNumber && ScreenNumber <= USERSCREEN_COUNT; }
        }

        public bool IsUserKeypad
        {
            get { return 1001 <= ScreenNumber && ScreenNumber <= 1999; }
        }

        public bool IsSystemKeypad_Decimal
        {
            get { return 2001 <= ScreenNumber && ScreenNumber <= 2099; }
        }

        public bool IsSystemKeypad_Text
        {
            get { return 2101 <= ScreenNumber && ScreenNumber <= 2199; }
        }

        public bool IsSystemKeypad_Password
        {
            get { return 2201 <= ScreenNumber && ScreenNumber <= 2299; }
        }

        public override string ToString()
        {
            return ToStringMode_Keypad ? ScreenName : ScreenNumber + ": " + ScreenName;
        }
    }
}
