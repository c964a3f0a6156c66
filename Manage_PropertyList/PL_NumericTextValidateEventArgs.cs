/*
 * Extends the text validation arguments with a decimal value; this Owner hides the inherited one,
 * so the two are separate properties.
 */
using System.Windows.Forms;

namespace Manage_PropertyList
{
    public class PL_NumericTextValidateEventArgs : PL_TextValidateEventArgs
    {
        #region [ Property Section ]

        public decimal Value { get; set; }
        public new IWin32Window Owner { get; set; }
        #endregion
    }
}
