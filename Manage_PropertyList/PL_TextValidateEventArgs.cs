/*
 * Passes a text box's text and an owner window to a handler that validates the text.
 */
using System;

using System.Windows.Forms;

namespace Manage_PropertyList
{
    public class PL_TextValidateEventArgs : EventArgs
    {
        #region [ Property Section ]
        public string TextBoxText { get; set; }
        public IWin32Window Owner { get; set; }
        #endregion
    }
}
