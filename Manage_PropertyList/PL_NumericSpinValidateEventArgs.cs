/*
 * Passes a decimal spin value and an owner window to a handler that validates it.
 */
using System;

using System.Windows.Forms;

namespace Manage_PropertyList
{
    public class PL_NumericSpinValidateEventArgs : EventArgs
    {
        #region [ Property Section ]

        public decimal Value { get; set; }
        public IWin32Window Owner { get; set; }

        #endregion
    }
}
