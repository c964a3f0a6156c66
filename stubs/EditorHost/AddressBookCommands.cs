using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Editor;
using Manage_ImportExport;
using PPGLIB_Managed;

namespace EditorHost
{
    // Import > Address Book, Message Database and Entity MAP File: the editor's dialogs of these
    // imports ask for the file and the options that the import takes, then call it.
    public partial class MainWindow
    {
        partial void AddAddressBookCommands(ToolStripMenuItem menu)
        {
            menu.DropDownItems.Add("&Address Book...", null, (s, e) => ImportAddressBook());
            menu.DropDownItems.Add("&Message Database...", null, (s, e) => ImportMessage());
            menu.DropDownItems.Add("&Entity MAP File...", null, (s, e) => ImportEntityMap());
        }

        private void ImportAddressBook()
        {
            string path = AskImportFile("Import Address Book", "Address Book (*.xls;*.csv)|*.xls;*.csv|All Files (*.*)|*.*");
            CheckBox header = new CheckBox { Text = "My file contains a Header Row", Checked = true };
            if (path == null || !AskOptions("Import Address Book", header))
                return;
            using (ManagedLibrary library = NewLibrary())
            using (Manage_ImportAddressBook import = new Manage_ImportAddressBook(library))
                import.Import(path, header.Checked);
            FillAll();
        }

        private void ImportMessage()
        {
            string path = AskImportFile("Import Message Database", "Message Database (*.xls)|*.xls");
            CheckBox header = new CheckBox { Text = "My file contains a Header Row", Checked = true };
            CheckBox overWrite = new CheckBox { Text = "Overwrite Existing Messages" };
            if (path == null || !AskOptions("Import Message Database", header, overWrite))
                return;
            using (ManagedLibrary library = NewLibrary())
            using (Manage_ImportMessage import = new Manage_ImportMessage(library))
                import.Import(path, header.Checked, overWrite.Checked);
            FillAll();
        }

        // The tags of the map go to a controller of the project.
        private void ImportEntityMap()
        {
            string path = AskImportFile("Import Entity MAP File", "MAP File (*.map;*.txt)|*.map;*.txt|All Files (*.*)|*.*");
            if (path == null)
                return;
            ComboBox device = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 260 };
            device.Items.AddRange(EditorApp.Current.Tags.Devices.Where(d => d.DeviceID > 1).Select(d => (object)new DeviceItem(d)).ToArray());
            if (device.Items.Count == 0)
            {
                MessageBox.Show(this, "The project has no controller device.", EditorApp.Title);
                return;
            }
            device.SelectedIndex = 0;
            if (!AskOptions("Import Entity MAP File", new Label { Text = "Device:", AutoSize = true }, device))
                return;
            ImportEntivity.ImportEntivityMap(Handle, ((DeviceItem)device.SelectedItem).Device.DeviceID, path);
            FillAll();
        }

        private ManagedLibrary NewLibrary()
        {
            ManagedLibrary library = new ManagedLibrary();
            library.Init(Handle, false);
            return library;
        }

        // The file to import, or null when the user cancels.
        private string AskImportFile(string title, string filter)
        {
            using (OpenFileDialog dialog = new OpenFileDialog { Title = title, Filter = filter, CheckFileExists = true })
                return dialog.ShowDialog(this) == DialogResult.OK ? dialog.FileName : null;
        }

        // A small dialog with the import's options, one a line, and OK/Cancel; true on OK.
        private bool AskOptions(string title, params Control[] options)
        {
            using (Form dialog = new Form { Text = title, FormBorderStyle = FormBorderStyle.FixedDialog, MaximizeBox = false, MinimizeBox = false,
                ShowInTaskbar = false, StartPosition = FormStartPosition.CenterParent, ClientSize = new Size(300, 60 + 28 * options.Length) })
            {
                int top = 12;
                foreach (Control option in options)
                {
                    option.Location = new Point(12, top);
                    if (option is CheckBox)
                        option.Width = 276;
                    dialog.Controls.Add(option);
                    top += 28;
                }
                Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(132, top + 8), Size = new Size(75, 25) };
                Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(213, top + 8), Size = new Size(75, 25) };
                dialog.Controls.Add(ok);
                dialog.Controls.Add(cancel);
                dialog.AcceptButton = ok;
                dialog.CancelButton = cancel;
                bool accepted = dialog.ShowDialog(this) == DialogResult.OK;
                foreach (Control option in options)
                    dialog.Controls.Remove(option);
                return accepted;
            }
        }

        private class DeviceItem
        {
            public readonly Device Device;

            public DeviceItem(Device device)
            {
                Device = device;
            }

            public override string ToString()
            {
                return Device.DeviceName;
            }
        }
    }
}
