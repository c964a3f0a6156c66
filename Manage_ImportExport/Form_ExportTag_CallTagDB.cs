/*
 * Stores the library in the inherited _manageLIB first, then opens the base export dialog.
 */
using System.Windows.Forms;
using PPGLIB_Managed;
using Manage_ImportExport;

namespace Manage_ImportExport
{
    public class Form_ExportTag_CallTagDB : Form_ExportTag
    {
        public void ShowExportTagDialog(ManagedLibrary library)
        {
            this._manageLIB = library;
            this.ShowExportTagDialog();
        }
    }
}
