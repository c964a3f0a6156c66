/*
 * Passes a combo selection's list index and value, with an owner window, to a validation handler.
 */
using System;

using System.Windows.Forms;

namespace Manage_PropertyList
{
    public class PL_ComboValidateEventArgs : EventArgs
    {
        #region [ Property Section ]

        public int ListIndex { get; set; }
        public object Value { get; set; }
        public IWin32Window Owner { get; set; }

        #endregion
    }
}
