using System;

namespace PPGLIB_Managed
{
    /// <summary>
    /// Texts of property values, as the Property List shows them and the define list prints them.
    /// </summary>
    public static class PrintFormat
    {
        private static readonly string[] HorzNames = { "Left", "Center", "Right" };
        private static readonly string[] VertNames = { "Top", "Middle", "Bottom" };

        /// <summary>
        /// Name of an alignment value: "Left"/"Center"/"Right" in a mode that offers the middle row
        /// only, otherwise "Top Left" ... "Bottom Right". A value that is no position is shown as
        /// its number.
        /// </summary>
        static public string Format_Alignment(int value, UIAlignment_Selector.AlignmentMode mode)
        {
            int column, row;
            UIAlignment_Selector.AlignmentType alignment = (UIAlignment_Selector.AlignmentType)value;
            if (!UIAlignment_Selector.GetCell(alignment, out column, out row))
            {
                return value.ToString();
            }

            // 中段だけのモードでは横位置の名前
            bool isMiddleOnly = Array.TrueForAll(UIAlignment_Selector.GetAlignmentList(mode), a =>
            {
                int c, r;
                return UIAlignment_Selector.GetCell(a, out c, out r) && r == 1;
            });
            if (isMiddleOnly && row == 1)
            {
                return HorzNames[column];
            }

            return VertNames[row] + " " + HorzNames[column];
        }

        static public string Format_Boolean_TrueFalse(bool value)
        {
            return value ? "True" : "False";
        }

        static public string Format_Boolean_YesNo(bool value)
        {
            return value ? "Yes" : "No";
        }
    }
}
