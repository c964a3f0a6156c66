using System.Windows.Forms;
using Manage_ImportExport;

namespace EditorHost
{
    // Import > Import Language...: the editor's language import (texts of the screens' objects, of
    // the alarm, mail and message-box actions and of the messages); the window then shows the
    // project again.
    public partial class MainWindow
    {
        partial void AddLanguageCommands(ToolStripMenuItem menu)
        {
            menu.DropDownItems.Add("Import &Language...", null, (s, e) =>
            {
                using (Form_ImportLanguage form = new Form_ImportLanguage())
                {
                    if (form.ShowImportLanguageDialog(Handle) == 1)
                        FillAll();
                }
            });
        }
    }
}
