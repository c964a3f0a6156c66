/*
 * Takes a ManagedLibrary from the caller, stores it in the inherited _manageLIB field, then opens
 * the base export dialog with it.
 */
using System.Windows.Forms;
using PPGLIB_CLI;
using PPGLIB_Managed;

namespace Manage_ImportExport
{
    /// <summary>
    /// エクスポートタグ選択ダイアログ
    /// </summary>
    public class Form_ExportEvent_CallEventDB : Form_ExportEvent
    {
        public void ShowExportEventDialog(ManagedLibrary library)
        {
            this._manageLIB = library;
            this.ShowExportEventDialog();
        }
    }
}
