/*
 * Carries a checkbox's checked state to a validation handler.
 */
using System;

namespace Manage_PropertyList
{
    public class PL_CheckValidateEventArgs : EventArgs
    {
        #region [ Property Section ]

        public bool Checked { get; set; }
        #endregion
    }
}
