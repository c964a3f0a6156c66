using System.Windows.Forms;
using Manage_ImportExport;

namespace EditorHost
{
    // Tags menu: the tag name database's import and export, as the editor opened them; the main
    // window shows the tags again afterwards.
    public partial class MainWindow
    {
        partial void AddTagCommands(ToolStripMenuItem menu)
        {
            menu.DropDownItems.Add("&Import Tag...", null, (s, e) =>
            {
                new Form_ImportTag().ShowImportTagDialog(Handle);
                FillAll();
            });
            menu.DropDownItems.Add("&Export Tag...", null, (s, e) =>
            {
                new Form_ExportTag().ShowExportTagDialog(Handle);
                FillAll();
            });
        }
    }
}
