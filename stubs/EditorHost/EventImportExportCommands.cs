using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Manage_EventManager;
using Manage_ImportExport;
using PPGLIB_Managed;

namespace EditorHost
{
    // Events > Export Events... and Import Events...: the Event Manager database to and from an
    // .xls sheet, called as the editor's Event Manager dialog called them.
    public partial class MainWindow
    {
        // The text of an import file that cannot be read (the import's own message for it).
        private const ushort NOT_SUPPORT_EXCEL_FILE = 514;

        partial void AddEventImportExportCommands(ToolStripMenuItem menu)
        {
            if (menu.DropDownItems.Count > 0)
                menu.DropDownItems.Add(new ToolStripSeparator());
            menu.DropDownItems.Add("E&xport Events...", null, (s, e) => ExportEvents());
            menu.DropDownItems.Add("I&mport Events...", null, (s, e) => ImportEvents());
        }

        private void ExportEvents()
        {
            using (ManagedLibrary library = new ManagedLibrary())
            using (Form_ExportEvent_CallEventDB dialog = new Form_ExportEvent_CallEventDB())
            {
                library.Init(Handle, false);
                dialog.ShowExportEventDialog(library);
            }
        }

        // The file first, then its layout from the header row, then the options; the import
        // shows its progress, its log or its result itself.
        private void ImportEvents()
        {
            string path;
            using (OpenFileDialog dialog = new OpenFileDialog { Title = "Import Event Manager Database", Filter = "Excel Files (*.xls)|*.xls" })
            {
                if (dialog.ShowDialog(this) != DialogResult.OK)
                    return;
                path = dialog.FileName;
            }

            using (ManagedLibrary library = new ManagedLibrary())
            {
                library.Init(Handle, false);
                bool isSimple = false;
                if (!Manage_ImportEvent.GetFileTypeFromHeaderRow(library, path, ref isSimple))
                {
                    library.ErrorMessageBox_OK(library.EZH_LoadString("STRING", library.GetErrorNumber(NOT_SUPPORT_EXCEL_FILE)));
                    return;
                }
                using (EventImportOptions options = new EventImportOptions(path, isSimple))
                {
                    if (options.ShowDialog(this) != DialogResult.OK)
                        return;
                    using (Manage_ImportEvent import = new Manage_ImportEvent(library))
                        import.Import(path, options.OverWrite, isSimple, options.ActionTypes);
                }
            }
            FillAll();
        }
    }

    // The editor's options of an event import: overwrite existing events, and for the full layout
    // the action types to take.
    class EventImportOptions : Form
    {
        private static readonly string[] ActionTypeTexts = { "Alarm", "Tag", "Tag Copy", "Sound", "Screen Capture", "Mail", "FTP",
            "Backlight", "Screen Change", "Message Box", "Math" };

        private readonly CheckBox _overWrite = new CheckBox { Text = "Overwrite Existing Events", AutoSize = true, Location = new Point(12, 60) };
        private readonly CheckBox[] _actionTypes = new CheckBox[ActionTypeTexts.Length];

        public EventImportOptions(string path, bool isSimple)
        {
            Text = "Import Event Manager Database";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(420, 300);

            Controls.Add(new Label { Text = "File: " + path, AutoEllipsis = true, Location = new Point(12, 12), Size = new Size(396, 18) });
            Controls.Add(new Label { Text = "Format: " + (isSimple ? "Simple (tag events and their alarm)" : "Full"), Location = new Point(12, 34), Size = new Size(396, 18) });
            Controls.Add(_overWrite);

            GroupBox group = new GroupBox { Text = "Action Type", Location = new Point(12, 88), Size = new Size(396, 170), Enabled = !isSimple };
            for (int i = 0; i < _actionTypes.Length; i++)
            {
                _actionTypes[i] = new CheckBox { Text = ActionTypeTexts[i], Checked = true, AutoSize = true, Location = new Point(16 + (i / 6) * 190, 22 + (i % 6) * 24) };
                group.Controls.Add(_actionTypes[i]);
            }
            Controls.Add(group);

            Button import = new Button { Text = "Import", DialogResult = DialogResult.OK, Location = new Point(252, 266), Size = new Size(75, 23) };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(333, 266), Size = new Size(75, 23) };
            Controls.Add(import);
            Controls.Add(cancel);
            AcceptButton = import;
            CancelButton = cancel;
        }

        public bool OverWrite
        {
            get { return _overWrite.Checked; }
        }

        // The action types in the order of ExportEventActionTypeArgs; the simple layout holds
        // alarms only.
        public ExportEventActionTypeArgs ActionTypes
        {
            get
            {
                bool[] c = _actionTypes.Select(box => box.Checked).ToArray();
                return new ExportEventActionTypeArgs(c[0], c[1], c[2], c[3], c[4], c[5], c[6], c[7], c[8], c[9], c[10]);
            }
        }
    }
}
