/*
 * Passes a recipe sheet name and an owner window to a handler that validates it.
 */
using System;
using System.Windows.Forms;

namespace Manage_PropertyList
{
    public class PL_MultiRecipeSheetValidateEventArgs : EventArgs
    {
        #region [ Property Section ]

        public string SheetName { get; set; }
        public IWin32Window Owner { get; set; }
        
        #endregion
    }
}
