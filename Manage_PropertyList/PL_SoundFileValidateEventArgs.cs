/*
 * Passes a sound file path, whether a blank sound is accepted, and an owner window to a validation
 * handler.
 */
using System;

using System.Windows.Forms;

namespace Manage_PropertyList
{
    public class PL_SoundFileValidateEventArgs : EventArgs
    {
        #region [ Property Section ]

        public string FilePath { get; set; }
        public bool IsAcceptBlankSound { get; set; }
        public IWin32Window Owner { get; set; }

        #endregion
    }
}
