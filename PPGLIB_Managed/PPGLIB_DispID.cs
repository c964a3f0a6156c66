namespace PPGLIB_Managed
{
    // The numbers are this project's own property ids for the editor stand-in (stubs/Editor).
    /// <summary>
    /// Property ids of the step switch, tri-state switch and key button (layout as in ConstValue).
    /// The array ids (bit 15) hold one value per step or button.
    /// </summary>
    public static class PPGLIB_DispID
    {
        public const ushort ObjectStyle = 0x2674;           // 9844, "Object Style" of the other objects
        public const ushort DelayType = 0x13B9;             // 5049, "Press Delay" of the switch and buttons
        public const ushort PressWhileTimeOut = 0x23BA;     // 9146, its value

        // Step switch
        public const ushort SW_FaceColor = 0x310B;
        public const ushort SW_CenterColor = 0x310C;
        public const ushort SW_OffText = 0xE2A8;            // 58024, per-button "Off Text" of the radio button
        public const ushort SW_OffTextColor = 0xB10D;
        public const ushort SW_OffBackColor = 0xB110;
        public const ushort SW_OffTextBlink = 0x99F7;
        public const ushort SW_OffBackBlink = 0x99F8;
        public const ushort SW_OffFontSize = 0xB142;
        public const ushort SW_OffAlignment = 0xA9F9;
        public const ushort SW_OnText = 0xE2A3;             // 58019, per-button "On Text" of the radio button
        public const ushort SW_OnTextColor = 0xB111;
        public const ushort SW_OnBackColor = 0xB112;
        public const ushort SW_OnTextBlink = 0x99FA;
        public const ushort SW_OnBackBlink = 0x99FB;
        public const ushort SW_OnFontSize = 0xB143;
        public const ushort SW_OnAlignment = 0xA9FC;

        // Tri-state switch
        public const ushort Tag = 0xB08D;                   // 45197, per-button tag of the radio button and step switch
        public const ushort TextNumber = 0xE9FD;
        public const ushort FontSize = 0x3144;
        public const ushort Alignment = 0x29FE;
        public const ushort OffTextColor = 0x30DD;          // 12509, off/on colors and blinks of the buttons and switch
        public const ushort OffBackColor = 0x30DE;          // 12510
        public const ushort OffTextBlink = 0x1296;          // 4758
        public const ushort OffBackBlink = 0x1298;          // 4760
        public const ushort OnTextColor = 0x30DB;           // 12507
        public const ushort OnBackColor = 0x30DC;           // 12508
        public const ushort OnTextBlink = 0x1291;           // 4753
        public const ushort OnBackBlink = 0x1293;           // 4755

        // Key button
        public const ushort TorcRecvKeyCode = 0x29FF;
        public const ushort KbdReceivingTextNumberFormula = 0x6A00;
        public const ushort KeySwSystemKeySelector = 0x2A01;
        public const ushort KeySwAlarmListControl = 0x2A02;
        public const ushort KeySwControlKeySelector = 0x2A03;
        public const ushort KbdText = 0x6A04;
        public const ushort KbdTextColor = 0x3113;
        public const ushort KbdBackColor = 0x3114;
        public const ushort KBDTextBlink = 0x1A05;
        public const ushort KBDBackBlink = 0x1A06;
        public const ushort KBDUseNotifyTag = 0x1A07;
        public const ushort KBDNotifyTag = 0x3098;
    }
}
