/*
 * Passes a 16-bit tag ID and an owner window to a handler that validates the tag.
 */
using System;
using System.Windows.Forms;

namespace Manage_PropertyList
{
    public class PL_TagValidateEventArgs : EventArgs
    {
        #region [ Property Section ]

        public short TagID { get; set; }
        public IWin32Window Owner { get; set; }

        #endregion
    }
}
