using System;
using System.Windows.Forms;

namespace PPGLIB_Managed
{
    /// <summary>
    /// Text box of a number; GetFormattedString writes a value in one of its number formats.
    /// </summary>
    public class UINumericTextBox : TextBox
    {
        /// <summary>
        /// Number format: NONE decimal, OCT octal, HEX hexadecimal, REAL floating point.
        /// </summary>
        public enum FormatStyle
        {
            NONE,
            OCT,
            HEX,
            REAL,
        }

        //値を表示形式の文字列にする (8進・16進は負の値を16ビットの補数で書く)
        static public string GetFormattedString(double value, FormatStyle format)
        {
            switch (format)
            {
                case FormatStyle.OCT:
                    return (value >= 0) ? Convert.ToString(Convert.ToUInt32(value), 8) : Convert.ToString((ushort)Convert.ToInt32(value), 8);
                case FormatStyle.HEX:
                    return (value >= 0) ? Convert.ToString(Convert.ToUInt32(value), 16).ToUpper() : Convert.ToString((ushort)Convert.ToInt32(value), 16).ToUpper();
                case FormatStyle.REAL:
                    return value.ToString("#0.000000");
                default:
                    return value.ToString();
            }
        }
    }
}
