/*
 * Runs a modal Windows Forms dialog that exports the tag name database to a CSV or XLS file. The
 * public entry creates and initialises a ManagedLibrary, fills the device checklist from the
 * database, and shows the dialog under the culture font, while Load restores the last saved
 * folder. On Export, the click handler gathers the inputs into an ExportTagArgs and ValidateExport
 * checks them with prompts. The nested Manage_ExportTag then writes the chosen tags into a scratch
 * Jet table, exports it with SELECT INTO to a temp file, and copies that file over the target. On
 * success the folder is written back to settings and the dialog closes with OK.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.OleDb;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using PPGLIB_Managed;

namespace Manage_ImportExport
{
    /// <summary>
    /// Dialog that collects the target folder, file name, file type, devices and tag options,
    /// validates them, and runs the tag export.
    /// </summary>
    public class Form_ExportTag : Form
    {
        private IContainer components;
        private Button button_CreateSample;
        protected Button button_Help;
        protected Button button_Cancel;
        protected Button button_Export;
        private GroupBox groupBox_Export;
        private GroupBox groupBox_DeviceSelect;
        private GroupBox groupBox_Option;
        private Label label_FileType;
        private Label label_FileName;
        private Label label_SaveIn;
        private ComboBox comboBox_FileType;
        private Button button_Browse;
        private TextBox textBox_FileName;
        private TextBox textBox_SaveIn;
        /// <summary>
        /// Its new-folder button is off, so it cannot create folders. A missing folder typed into
        /// the box is offered for creation in ValidateExport.
        /// </summary>
        private FolderBrowserDialog folderBrowserDialog_Export;
        private CheckedListBox checkedListBox_Device;
        private RadioButton radioButton_Device_Select;
        private RadioButton radioButton_Device_All;
        private CheckBox checkBox_WithUnusedTags;
        private CheckBox checkBox_WithInternalTags;

        /// <summary>
        /// This is null unless it is set before the dialog is shown. In that case ValidateExport
        /// refuses without a message, and Load and Help do nothing.
        /// </summary>
        protected ManagedLibrary _manageLIB;
        /// <summary>
        /// Opened and closed inside LoadDeviceList. It is passed by ref to TagManage.GetDeviceList
        /// together with dbTransaction.
        /// </summary>
        private OleDbConnection dbConnection;
        /// <summary>
        /// The form touches this only as the ref argument of GetDeviceList, which may set it.
        /// </summary>
        private OleDbTransaction dbTransaction;
        /// <summary>
        /// Holds every device from the database, internal ones included. The checked list shows
        /// only the non-internal ones.
        /// </summary>
        private List<TagDB_DeviceInfo> deviceList = new List<TagDB_DeviceInfo>();

        /// <summary>
        /// Disposes the designer container only when it is non-null and disposing is true. Form
        /// then disposes the child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds three group boxes for the target file, the device choice and the options, with
        /// the buttons along the bottom. Export is the accept button, and Cancel, which carries
        /// DialogResult.Cancel, is the cancel button. The file type list holds CSV then XLS in that
        /// order, and the index test in button_Export_Click depends on that order. The
        /// sample-template button is created hidden and has no Click handler.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(Form_ExportTag));
            this.button_CreateSample = new System.Windows.Forms.Button();
            this.button_Help = new System.Windows.Forms.Button();
            this.button_Cancel = new System.Windows.Forms.Button();
            this.button_Export = new System.Windows.Forms.Button();
            this.groupBox_Export = new System.Windows.Forms.GroupBox();
            this.label_FileType = new System.Windows.Forms.Label();
            this.label_FileName = new System.Windows.Forms.Label();
            this.label_SaveIn = new System.Windows.Forms.Label();
            this.comboBox_FileType = new System.Windows.Forms.ComboBox();
            this.button_Browse = new System.Windows.Forms.Button();
            this.textBox_FileName = new System.Windows.Forms.TextBox();
            this.textBox_SaveIn = new System.Windows.Forms.TextBox();
            this.groupBox_DeviceSelect = new System.Windows.Forms.GroupBox();
            this.checkedListBox_Device = new System.Windows.Forms.CheckedListBox();
            this.radioButton_Device_Select = new System.Windows.Forms.RadioButton();
            this.radioButton_Device_All = new System.Windows.Forms.RadioButton();
            this.groupBox_Option = new System.Windows.Forms.GroupBox();
            this.checkBox_WithUnusedTags = new System.Windows.Forms.CheckBox();
            this.checkBox_WithInternalTags = new System.Windows.Forms.CheckBox();
            this.folderBrowserDialog_Export = new System.Windows.Forms.FolderBrowserDialog();
            this.groupBox_Export.SuspendLayout();
            this.groupBox_DeviceSelect.SuspendLayout();
            this.groupBox_Option.SuspendLayout();
            this.SuspendLayout();
            // 
            // button_CreateSample
            // 
            this.button_CreateSample.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
            this.button_CreateSample.Location = new System.Drawing.Point(12, 320);
            this.button_CreateSample.Name = "button_CreateSample";
            this.button_CreateSample.Size = new System.Drawing.Size(180, 21);
            this.button_CreateSample.TabIndex = 29;
            this.button_CreateSample.Text = "Create Sample Template";
            this.button_CreateSample.UseVisualStyleBackColor = true;
            this.button_CreateSample.Visible = false;
            // 
            // button_Help
            // 
            this.button_Help.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
            this.button_Help.Location = new System.Drawing.Point(457, 320);
            this.button_Help.Name = "button_Help";
            this.button_Help.Size = new System.Drawing.Size(75, 21);
            this.button_Help.TabIndex = 28;
            this.button_Help.Text = "Help";
            this.button_Help.UseVisualStyleBackColor = true;
            this.button_Help.Click += new System.EventHandler(this.button_Help_Click);
            // 
            // button_Cancel
            // 
            this.button_Cancel.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
            this.button_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button_Cancel.Location = new System.Drawing.Point(376, 320);
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.Size = new System.Drawing.Size(75, 21);
            this.button_Cancel.TabIndex = 27;
            this.button_Cancel.Text = "Cancel";
            this.button_Cancel.UseVisualStyleBackColor = true;
            // 
            // button_Export
            // 
            this.button_Export.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
            this.button_Export.Location = new System.Drawing.Point(295, 320);
            this.button_Export.Name = "button_Export";
            this.button_Export.Size = new System.Drawing.Size(75, 21);
            this.button_Export.TabIndex = 26;
            this.button_Export.Text = "Export";
            this.button_Export.UseVisualStyleBackColor = true;
            this.button_Export.Click += new System.EventHandler(this.button_Export_Click);
            // 
            // groupBox_Export
            // 
            this.groupBox_Export.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            this.groupBox_Export.Controls.Add(this.label_FileType);
            this.groupBox_Export.Controls.Add(this.label_FileName);
            this.groupBox_Export.Controls.Add(this.label_SaveIn);
            this.groupBox_Export.Controls.Add(this.comboBox_FileType);
            this.groupBox_Export.Controls.Add(this.button_Browse);
            this.groupBox_Export.Controls.Add(this.textBox_FileName);
            this.groupBox_Export.Controls.Add(this.textBox_SaveIn);
            this.groupBox_Export.Location = new System.Drawing.Point(12, 11);
            this.groupBox_Export.Name = "groupBox_Export";
            this.groupBox_Export.Size = new System.Drawing.Size(520, 92);
            this.groupBox_Export.TabIndex = 30;
            this.groupBox_Export.TabStop = false;
            this.groupBox_Export.Text = "Export";
            // 
            // label_FileType
            // 
            this.label_FileType.AutoSize = true;
            this.label_FileType.Location = new System.Drawing.Point(38, 66);
            this.label_FileType.Name = "label_FileType";
            this.label_FileType.Size = new System.Drawing.Size(55, 12);
            this.label_FileType.TabIndex = 13;
            this.label_FileType.Text = "File Type:";
            // 
            // label_FileName
            // 
            this.label_FileName.AutoSize = true;
            this.label_FileName.Location = new System.Drawing.Point(34, 42);
            this.label_FileName.Name = "label_FileName";
            this.label_FileName.Size = new System.Drawing.Size(59, 12);
            this.label_FileName.TabIndex = 12;
            this.label_FileName.Text = "File Name:";
            // 
            // label_SaveIn
            // 
            this.label_SaveIn.AutoSize = true;
            this.label_SaveIn.Location = new System.Drawing.Point(48, 19);
            this.label_SaveIn.Name = "label_SaveIn";
            this.label_SaveIn.Size = new System.Drawing.Size(45, 12);
            this.label_SaveIn.TabIndex = 11;
            this.label_SaveIn.Text = "Save in:";
            // 
            // comboBox_FileType
            // 
            this.comboBox_FileType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_FileType.FormattingEnabled = true;
            this.comboBox_FileType.Items.AddRange(new object[] {
            "CSV",
            "XLS"});
            this.comboBox_FileType.Location = new System.Drawing.Point(99, 63);
            this.comboBox_FileType.Name = "comboBox_FileType";
            this.comboBox_FileType.Size = new System.Drawing.Size(121, 20);
            this.comboBox_FileType.TabIndex = 10;
            // 
            // button_Browse
            // 
            this.button_Browse.Location = new System.Drawing.Point(412, 15);
            this.button_Browse.Name = "button_Browse";
            this.button_Browse.Size = new System.Drawing.Size(75, 21);
            this.button_Browse.TabIndex = 9;
            this.button_Browse.Text = "Browse...";
            this.button_Browse.UseVisualStyleBackColor = true;
            this.button_Browse.Click += new System.EventHandler(this.button_Browse_Click);
            // 
            // textBox_FileName
            // 
            this.textBox_FileName.Location = new System.Drawing.Point(99, 40);
            this.textBox_FileName.MaxLength = 256;
            this.textBox_FileName.Name = "textBox_FileName";
            this.textBox_FileName.Size = new System.Drawing.Size(204, 19);
            this.textBox_FileName.TabIndex = 8;
            this.textBox_FileName.Text = "TagDB";
            // 
            // textBox_SaveIn
            // 
            this.textBox_SaveIn.Location = new System.Drawing.Point(99, 17);
            this.textBox_SaveIn.MaxLength = 260;
            this.textBox_SaveIn.Name = "textBox_SaveIn";
            this.textBox_SaveIn.Size = new System.Drawing.Size(307, 19);
            this.textBox_SaveIn.TabIndex = 7;
            // 
            // groupBox_DeviceSelect
            // 
            this.groupBox_DeviceSelect.Anchor = (System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.groupBox_DeviceSelect.Controls.Add(this.checkedListBox_Device);
            this.groupBox_DeviceSelect.Controls.Add(this.radioButton_Device_Select);
            this.groupBox_DeviceSelect.Controls.Add(this.radioButton_Device_All);
            this.groupBox_DeviceSelect.Location = new System.Drawing.Point(12, 109);
            this.groupBox_DeviceSelect.Name = "groupBox_DeviceSelect";
            this.groupBox_DeviceSelect.Size = new System.Drawing.Size(338, 206);
            this.groupBox_DeviceSelect.TabIndex = 31;
            this.groupBox_DeviceSelect.TabStop = false;
            this.groupBox_DeviceSelect.Text = "Connected Device(s) Tag Name Database";
            // 
            // checkedListBox_Device
            // 
            this.checkedListBox_Device.Anchor = (System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.checkedListBox_Device.FormattingEnabled = true;
            this.checkedListBox_Device.Location = new System.Drawing.Point(87, 37);
            this.checkedListBox_Device.Name = "checkedListBox_Device";
            this.checkedListBox_Device.Size = new System.Drawing.Size(237, 144);
            this.checkedListBox_Device.TabIndex = 2;
            // 
            // radioButton_Device_Select
            // 
            this.radioButton_Device_Select.AutoSize = true;
            this.radioButton_Device_Select.Location = new System.Drawing.Point(6, 37);
            this.radioButton_Device_Select.Name = "radioButton_Device_Select";
            this.radioButton_Device_Select.Size = new System.Drawing.Size(55, 16);
            this.radioButton_Device_Select.TabIndex = 1;
            this.radioButton_Device_Select.TabStop = true;
            this.radioButton_Device_Select.Text = "Select";
            this.radioButton_Device_Select.UseVisualStyleBackColor = true;
            // 
            // radioButton_Device_All
            // 
            this.radioButton_Device_All.AutoSize = true;
            this.radioButton_Device_All.Location = new System.Drawing.Point(6, 17);
            this.radioButton_Device_All.Name = "radioButton_Device_All";
            this.radioButton_Device_All.Size = new System.Drawing.Size(37, 16);
            this.radioButton_Device_All.TabIndex = 0;
            this.radioButton_Device_All.TabStop = true;
            this.radioButton_Device_All.Text = "All";
            this.radioButton_Device_All.UseVisualStyleBackColor = true;
            this.radioButton_Device_All.CheckedChanged += new System.EventHandler(this.radioButton_Device_All_CheckedChanged);
            // 
            // groupBox_Option
            // 
            this.groupBox_Option.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
            this.groupBox_Option.Controls.Add(this.checkBox_WithUnusedTags);
            this.groupBox_Option.Controls.Add(this.checkBox_WithInternalTags);
            this.groupBox_Option.Location = new System.Drawing.Point(356, 109);
            this.groupBox_Option.Name = "groupBox_Option";
            this.groupBox_Option.Size = new System.Drawing.Size(176, 82);
            this.groupBox_Option.TabIndex = 32;
            this.groupBox_Option.TabStop = false;
            this.groupBox_Option.Text = "Option";
            // 
            // checkBox_WithUnusedTags
            // 
            this.checkBox_WithUnusedTags.AutoSize = true;
            this.checkBox_WithUnusedTags.Checked = true;
            this.checkBox_WithUnusedTags.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox_WithUnusedTags.Location = new System.Drawing.Point(29, 48);
            this.checkBox_WithUnusedTags.Name = "checkBox_WithUnusedTags";
            this.checkBox_WithUnusedTags.Size = new System.Drawing.Size(117, 16);
            this.checkBox_WithUnusedTags.TabIndex = 1;
            this.checkBox_WithUnusedTags.Text = "With Unused Tags";
            this.checkBox_WithUnusedTags.UseVisualStyleBackColor = true;
            // 
            // checkBox_WithInternalTags
            // 
            this.checkBox_WithInternalTags.AutoSize = true;
            this.checkBox_WithInternalTags.Checked = true;
            this.checkBox_WithInternalTags.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox_WithInternalTags.Location = new System.Drawing.Point(29, 28);
            this.checkBox_WithInternalTags.Name = "checkBox_WithInternalTags";
            this.checkBox_WithInternalTags.Size = new System.Drawing.Size(117, 16);
            this.checkBox_WithInternalTags.TabIndex = 0;
            this.checkBox_WithInternalTags.Text = "With Internal Tags";
            this.checkBox_WithInternalTags.UseVisualStyleBackColor = true;            
            // 
            // folderBrowserDialog_Export
            // 
            this.folderBrowserDialog_Export.Description = "Please Select Folder for File Save";
            this.folderBrowserDialog_Export.ShowNewFolderButton = false;
            // 
            // Form_ExportTag
            // 
            this.AcceptButton = this.button_Export;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button_Cancel;
            this.ClientSize = new System.Drawing.Size(544, 353);
            this.Controls.Add(this.groupBox_Option);
            this.Controls.Add(this.groupBox_DeviceSelect);
            this.Controls.Add(this.groupBox_Export);
            this.Controls.Add(this.button_CreateSample);
            this.Controls.Add(this.button_Help);
            this.Controls.Add(this.button_Cancel);
            this.Controls.Add(this.button_Export);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form_ExportTag";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Export Tag Name Database";
            this.Load += new System.EventHandler(this.Form_ExportTag_Load);
            this.groupBox_Export.ResumeLayout(false);
            this.groupBox_Export.PerformLayout();
            this.groupBox_DeviceSelect.ResumeLayout(false);
            this.groupBox_DeviceSelect.PerformLayout();
            this.groupBox_Option.ResumeLayout(false);
            this.groupBox_Option.PerformLayout();
            this.ResumeLayout(false);

        }

        public Form_ExportTag()
        {
            // The controls must exist before the defaults below are applied to them.
            InitializeComponent();
            // Index 0 maps to CSV and any other index to XLS, so XLS is the default.
            comboBox_FileType.SelectedIndex = 1;
            // Setting this raises CheckedChanged, which disables the device list until "Select" is
            // chosen.
            radioButton_Device_All.Checked = true;
        }

        /// <summary>
        /// Use this entry when the caller holds only a window handle. The library it creates lives
        /// exactly as long as the modal dialog.
        /// </summary>
        public void ShowExportTagDialog(IntPtr hWnd)
        {
            // _manageLIB is disposed when the dialog returns, but the field still refers to it.
            using (_manageLIB = new ManagedLibrary())
            {
                // Init runs before the dialog overload, which reads ConnectionString in
                // LoadDeviceList.
                _manageLIB.Init(hWnd, false);
                ShowExportTagDialog();
            }
        }

        /// <summary>
        /// Devices are loaded before ShowDialog, so the checklist is already filled when Load
        /// fires. _manageLIB must be set first, because LoadDeviceList reads it without a null
        /// check.
        /// </summary>
        protected void ShowExportTagDialog()
        {
            LoadDeviceList();
            // The current font is kept so it can be restored after the modal loop ends.
            Font p = this.Font;
            // The dialog runs with the culture font. The previous font is put back even if
            // ShowDialog throws.
            using (Font font = ManagedLibrary.SetLanguageCulture_Direct())
            {
                this.Font = font;
                try
                {
                    // This blocks until the dialog closes, through Cancel, the close box, or a
                    // DialogResult set by Export.
                    this.ShowDialog();
                }
                finally
                {
                    if (p != null)
                    {
                        this.Font = p;
                    }
                }
            }
        }

        /// <summary>
        /// Runs once when the dialog first shows. If a derived caller leaves _manageLIB null, the
        /// folder box stays empty.
        /// </summary>
        private void Form_ExportTag_Load(object sender, EventArgs e)
        {
            if (_manageLIB != null)
            {
                string path = _manageLIB.GetPathFromSetting("Import/Export", "TagNameDB Path");
                // A saved value of three characters or fewer, such as a bare drive root like
                // "C:\", is not restored.
                if (path.Length > 3)
                {
                    textBox_SaveIn.Text = path;
                }
            }
        }

        /// <summary>
        /// Appends items without clearing the list first, so a second call would list each device
        /// twice.
        /// </summary>
        private void LoadDeviceList()
        {
            // Each call opens a fresh connection from the library's connection string. The using
            // block closes it even if GetDeviceList throws.
            using (dbConnection = new OleDbConnection(_manageLIB.ConnectionString))
            {
                dbConnection.Open();
                // The returned list replaces the field. In All mode it is later handed whole to
                // ExportTagArgs.
                deviceList = TagManage.GetDeviceList(ref dbConnection, ref dbTransaction);
                foreach (TagDB_DeviceInfo info in deviceList)
                {
                    if (!info.IsInternal)
                    {
                        // Only non-internal devices are offered for selection. The items are the
                        // TagDB_DeviceInfo objects themselves, so CheckedItems can be cast back on
                        // export.
                        checkedListBox_Device.Items.Add(info, false);
                    }
                }
                dbConnection.Close();
            }
        }

        private void radioButton_Device_All_CheckedChanged(object sender, EventArgs e)
        {
            // Only the "All" button is wired up. Since the two buttons are a pair, this handler
            // fires on both switches.
            checkedListBox_Device.Enabled = radioButton_Device_Select.Checked;
        }

        /// <summary>
        /// If the user cancels the folder browser, the previous folder text is kept.
        /// </summary>
        private void button_Browse_Click(object sender, EventArgs e)
        {
            if (folderBrowserDialog_Export.ShowDialog() == DialogResult.OK)
            {
                textBox_SaveIn.Text = folderBrowserDialog_Export.SelectedPath;    //保存先フォルダ指定
            }
        }

        /// <summary>
        /// Reads the controls into plain values and an ExportTagArgs and hands them to Export.
        /// Nothing is validated here.
        /// </summary>
        private void button_Export_Click(object sender, EventArgs e)
        {
            // Trimming stops leading or trailing spaces from reaching the path. A box holding only
            // spaces becomes empty and fails validation with error 410 (or 306 for the file name).
            string savePath = textBox_SaveIn.Text.Trim();
            string fileName = textBox_FileName.Text.Trim();
            ExportBase.ExportFileType fileType = (comboBox_FileType.SelectedIndex == 0 ? ExportBase.ExportFileType.CSV : ExportBase.ExportFileType.XLS);
            Manage_ExportTag.ExportTagArgs args = new Manage_ExportTag.ExportTagArgs();
            args.IsAllDevice = radioButton_Device_All.Checked;
            if (!args.IsAllDevice)
            {
                // CheckedItems are the TagDB_DeviceInfo objects added in LoadDeviceList, so the
                // foreach cast succeeds. Only non-internal devices can appear here.
                foreach (TagDB_DeviceInfo info in checkedListBox_Device.CheckedItems)
                {
                    args.SelectedDeviceList.Add(info);
                }
            }
            else
            {
                // In All mode, the full device list goes in, internal devices included.
                // GetDeviceList and GetDeviceNameDictonary then add or drop device 1 according to
                // WithInternal.
                args.SelectedDeviceList = deviceList;
            }
            // Both options are copied in either device mode. ExportTagArgs applies WithInternal to
            // device 1 in both cases.
            args.WithInternal = checkBox_WithInternalTags.Checked;
            args.WithUnused = checkBox_WithUnusedTags.Checked;
            Export(savePath, fileName, fileType, args);
        }

        /// <summary>
        /// Shows a message and focuses the offending box on each failure. The checks run in this
        /// order: device selection, folder, file name, file name validity, folder existence,
        /// overwrite. True means the folder exists and the target is either absent or confirmed for
        /// overwrite and not locked.
        /// </summary>
        private bool ValidateExport(ref string savePath, ref string fileName, ref ExportBase.ExportFileType fileType, ref Manage_ExportTag.ExportTagArgs args)
        {
            if (_manageLIB == null)
            {
                return false;
            }

            // An empty selection is an error only in Select mode. All mode passes even with no
            // devices.
            if (!args.IsAllDevice && args.SelectedDeviceList.Count <= 0)
            {
                // Unlike the later checks, this one moves no focus.
                _manageLIB.ErrorMessageBox_OK((short)308);
                return false;
            }

            if (savePath.Length <= 0)
            {
                _manageLIB.ErrorMessageBox_OK((short)410);
                if (textBox_SaveIn.CanFocus)
                {
                    textBox_SaveIn.Focus();
                }
                return false;
            }

            if (fileName.Length <= 0)
            {
                _manageLIB.ErrorMessageBox_OK((short)306);
                if (textBox_FileName.CanFocus)
                {
                    textBox_FileName.Focus();
                }
                return false;
            }

            short errorCode;
            // IsInvalidFileName returns both the verdict and the message code to show. That code
            // goes straight into the error box.
            if (ManagedLibrary.IsInvalidFileName(fileName, out errorCode))
            {
                _manageLIB.ErrorMessageBox_OK(errorCode);
                if (textBox_FileName.CanFocus)
                {
                    textBox_FileName.Focus();
                }
                return false;
            }

            #region Directory Existance Check
            try
            {
                // The user must confirm before the folder is created. Declining puts focus back on
                // the folder box.
                if (!Directory.Exists(savePath))
                {
                    if (_manageLIB.MessageBox_OKCancel("STRING", (short)10492) == DialogResult.OK)
                    {
                        // CreateDirectory also creates any missing parent folders along the path.
                        Directory.CreateDirectory(savePath);
                    }
                    else
                    {
                        if(textBox_SaveIn.CanFocus)
                        {
                            textBox_SaveIn.Focus();
                        }
                        return false;
                    }
                }
            }
            catch
            {
                // This catch reports any failure from the folder check or creation as error 305,
                // followed by the path.
                string message = _manageLIB.EZH_LoadString("PPG Error", _manageLIB.GetErrorNumber((ushort)305));
                message += " " + savePath;
                _manageLIB.ErrorMessageBox_OK(message);
                if (textBox_SaveIn.CanFocus)
                {
                    textBox_SaveIn.Focus();
                }
                return false;
            }
            #endregion Directory Existance Check

            #region File Existance and Usage Check
            // Built with the same GetSavePath arguments that ExportTag uses, so this check
            // examines the very file the export will replace.
            string filePath = ExportBase.GetSavePath(savePath, fileName, fileType);
            bool isFileExist = File.Exists(filePath);
            if (isFileExist)
            {
                DialogResult ret = _manageLIB.MessageBox_OKCancel(
                                   _manageLIB.EZH_LoadString("STRING", (ushort)10446),
                                   _manageLIB.EZH_LoadString("STRING", (ushort)10447));
                if (ret == DialogResult.OK)
                {
                    try
                    {
                        // This opens the file without sharing as a probe: if another process holds
                        // it, this throws and error 409 is shown. The stream is closed at once and
                        // nothing is written.
                        FileStream fs = File.Open(filePath, FileMode.Open, FileAccess.ReadWrite, FileShare.None);
                        fs.Close();
                    }
                    catch
                    {
                        _manageLIB.ErrorMessageBox_OK((short)409);
                        return false;
                    }
                }
                else
                {
                    // Cancel at the overwrite prompt returns false without any further message,
                    // and the dialog stays open for edits.
                    return false;
                }
            }
            #endregion File Existance and Usage Check

            // Reaching this point with an existing target means the user agreed to overwrite it.
            // ExportTag deletes it before writing.
            return true;
        }

        /// <summary>
        /// ValidateExport may create the folder as a side effect even when a later check fails. The
        /// ref parameters are read but not changed.
        /// </summary>
        private void Export(string savePath, string fileName, ExportBase.ExportFileType fileType, Manage_ExportTag.ExportTagArgs args)
        {
            if (!ValidateExport(ref savePath, ref fileName, ref fileType, ref args))
            {
                return;
            }

            bool result = false;
            // The manager is disposed before the result is acted on, so the settings write below
            // runs after the export objects are released.
            using (Manage_ExportTag manager = new Manage_ExportTag(_manageLIB))
            {
                // Returns false both when the folder vanished after validation and when any export
                // step failed.
                result = manager.Export(savePath, fileName, fileType, args);
            }

            if (result)
            {
                // The folder is saved only after a successful export. Form_ExportTag_Load reads it
                // back next time.
                _manageLIB.EZH_WriteSettingString("Import/Export", "TagNameDB Path", savePath);
                // Setting DialogResult closes the modal dialog on both success and failure. A
                // failed validation returns earlier and leaves it open.
                DialogResult = DialogResult.OK;
            }
            else
            {
                DialogResult = DialogResult.Cancel;
            }
        }

        private void button_Help_Click(object sender, EventArgs e)
        {
            if (_manageLIB != null)
            {
                _manageLIB.EZH_ShowHtmlHelp(1000170000u);
            }
        }

        /// <summary>
        /// Fills a temp table in the tag database and exports it with Jet SELECT INTO to CSV or
        /// XLS. The success message box is shown from here.
        /// </summary>
        private class Manage_ExportTag : ExportBase
        {
            /// <summary>
            /// The library is handed to ExportBase. The _manageLIB, dbConnection and dbTransaction
            /// names used in this nested class resolve to members of that base, not to the form's
            /// fields, since a nested class cannot reach outer instance fields without an instance.
            /// </summary>
            public Manage_ExportTag(ManagedLibrary library)
                : base(library)
            {
            }

            /// <summary>
            /// Returns false without a message if the folder is gone. Steps inside ExportTag that
            /// catch exceptions show their own message. The success box appears only when ExportTag
            /// returns true.
            /// </summary>
            public bool Export(string savePath, string fileName, ExportBase.ExportFileType fileType, ExportTagArgs args)
            {
                // The folder is checked again because the export writes the final file there.
                if (!Directory.Exists(savePath))
                {
                    return false;
                }
                if (!ExportTag(savePath, fileName, fileType, args))
                {
                    return false;
                }
                // The caption is the library's main title. This box shows before the caller stores
                // the folder and closes the dialog.
                System.Windows.Forms.MessageBox.Show(_manageLIB.EZH_LoadString("STRING", (ushort)10502), _manageLIB.MainTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return true;
            }

            /// <summary>
            /// Fixed name of the scratch table built in the tag database by CreateTempTable and
            /// read by ExportTagExecute.
            /// </summary>
            private string TempTableName
            {
                get
                {
                    return "Export_Tag_Temp";
                }
            }

            #region Export Tag Main Execute
            /// <summary>
            /// Order of work: clear the target, build the scratch table, export it to a temp file,
            /// copy that file over the target, then remove the temp file. Any false along the way
            /// skips the later steps except the temp-file cleanup.
            /// </summary>
            private bool ExportTag(string savePath, string fileName, ExportBase.ExportFileType fileType, ExportTagArgs args)
            {
                string filePath = ExportBase.GetSavePath(savePath, fileName, fileType);
                // Any old target file is removed before exporting. If it still exists afterwards,
                // the export is abandoned and the temp table is never built.
                if (File.Exists(filePath))
                {
                    File.Delete(filePath);
                    if (File.Exists(filePath))
                    {
                        return false;
                    }
                }

                // The file is built under the temp folder first and then copied over the target.
                // The temp file is deleted whatever the outcome.
                string tempPath = _manageLIB.GetTempPath();
                string tempFileName = "_tempExport";
                // The temp path goes through GetSavePath with the same file type, so it gets the
                // same naming as the target.
                string tempFilePath = ExportBase.GetSavePath(tempPath, tempFileName, fileType);
                
                // The temp file is copied only if the table was built and the export succeeded.
                bool result = CreateTempTable(args);
                if (result)
                {
                    // Gets the temp folder and the _tempExport name, exactly as tempFilePath was
                    // built, so the copy below finds the file this step writes.
                    result = ExportTagExecute(tempPath, tempFileName, fileType, args);  //Export Temp Table
                    if (result)
                    {
                        try
                        {
                            // Overwrite is allowed. A failed copy becomes false without a message,
                            // and Export then closes the dialog with Cancel.
                            File.Copy(tempFilePath, filePath, true);
                        }
                        catch
                        {
                            result = false;
                        }
                    }
                }

                // This cleanup runs on every path that reaches it, including a failed table build
                // or a failed copy.
                if (File.Exists(tempFilePath))
                {
                    File.Delete(tempFilePath);
                }
                return result;
            }

            /// <summary>
            /// Returns true only after the table is created and every non-system tag is inserted.
            /// Any exception is shown by its message and yields false.
            /// </summary>
            private bool CreateTempTable(ExportTagArgs args)
            {
                bool result = false;
                try
                {
                    // All tag groups except the system group.
                    TagGroup bitMask = TagGroup.TAG_GROUPALL & ~TagGroup.TAG_GROUP_SYSTEM;
                    // GetDataInfo turns the group mask into the short value that the TagManage
                    // constructor takes.
                    short ioMask = TagManage.GetDataInfo(bitMask, 0);
                    using (TagManage manageTag = new TagManage(_manageLIB, false, ioMask, 0))
                    {
                        // Reload fills the manager before the device-filtered tag list is
                        // requested.
                        manageTag.Reload();

                        // The third flag gets the negation of WithUnused, so ticking "With Unused
                        // Tags" passes false.
                        var tagList = manageTag.GetSelectedDeviceTagList(args.GetDeviceList(), false, !args.WithUnused, false);
                        // Built from the same selection and the same device 1 rule as the ID list
                        // passed to GetSelectedDeviceTagList.
                        var deviceNameDictionary = args.GetDeviceNameDictonary();

                        using (OleDbCommand dbCommand = dbConnection.CreateCommand())
                        {
                            // Each command joins whatever transaction GetDeviceList left in
                            // dbTransaction.
                            dbCommand.Transaction = dbTransaction;
                            #region CREATE TABLE
                            // The column order here matches the INSERT list below.
                            dbCommand.CommandText =
                                "CREATE TABLE " + TempTableName + "("
                                + "[ProtocolID]Integer, "
                                + "[DeviceName]String, "
                                + "[TagName]String, "
                                + "[DataType]String, "
                                + "[DataCount]Integer, "
                                + "[Retentive]Bit, "
                                + "[Address]String, "
                                + "[ArrayStart]Integer, "
                                + "[ArrayEnd]Integer)";
                            // Jet raises an error if a table with this name already exists, and
                            // that error lands in the catch below.
                            dbCommand.ExecuteNonQuery();
                            #endregion

                            #region INSERT TABLE
                            // These names serve twice, as the INSERT column list and as parameter
                            // names. OLE DB binds "?" markers by position, not by name, so the
                            // AddWithValue calls below must stay in this exact order.
                            List<string> columns = new List<string>();
                            columns.Add("[ProtocolID]");
                            columns.Add("[DeviceName]");
                            columns.Add("[TagName]");
                            columns.Add("[DataType]");
                            columns.Add("[DataCount]");
                            columns.Add("[Retentive]");
                            columns.Add("[Address]");
                            columns.Add("[ArrayStart]");
                            columns.Add("[ArrayEnd]");

                            // The two loops yield INSERT INTO [Export_Tag_Temp]
                            // ([ProtocolID],[DeviceName],...,[ArrayEnd])
                            // VALUES(?,?,?,?,?,?,?,?,?); with one marker for each of the nine
                            // columns.
                            StringBuilder sbAdd = new StringBuilder();
                            sbAdd.Append("INSERT INTO [");
                            sbAdd.Append(TempTableName);
                            sbAdd.Append("] (");
                            for (int i = 0; i < columns.Count; i++)
                            {
                                if (i > 0)
                                {
                                    sbAdd.Append(",");
                                }
                                sbAdd.Append(columns[i]);
                            }
                            sbAdd.Append(") VALUES(");
                            for (int i = 0; i < columns.Count; i++)
                            {
                                if (i > 0)
                                {
                                    sbAdd.Append(",");
                                }
                                sbAdd.Append("?");
                            }
                            sbAdd.Append(");");
                            // The command text is set once and reused for every row. Only the
                            // parameters change between rows.
                            dbCommand.CommandText = sbAdd.ToString();

                            foreach (TAGINFO tag in tagList)
                            {
                                // System tags are skipped here as well as by the group mask, so
                                // none reach the table.
                                if (tag.IsSystemTag)
                                {
                                    continue;
                                }

                                // Cleared so that each row binds exactly nine values.
                                dbCommand.Parameters.Clear();
                                // i walks the column list, so each AddWithValue takes the next
                                // name, from index 0 for ProtocolID to index 8 for ArrayEnd.
                                int i = 0;
                                dbCommand.Parameters.AddWithValue(columns[i++], tag.Protocol);
                                // A tag whose device is not in the dictionary is written with an
                                // empty device name.
                                string deviceName = deviceNameDictionary.ContainsKey(tag.DeviceID) ? deviceNameDictionary[tag.DeviceID] : "";
                                dbCommand.Parameters.AddWithValue(columns[i++], deviceName);
                                dbCommand.Parameters.AddWithValue(columns[i++], tag.TagName);
                                // Spaces in the data type name become underscores, e.g. "a b" is
                                // written as "a_b".
                                dbCommand.Parameters.AddWithValue(columns[i++], _manageLIB.GetTagDataTypeName(tag.DataType).Replace(' ', '_'));
                                dbCommand.Parameters.AddWithValue(columns[i++], tag.DataCount);
                                // The Bit column holds true for any non-zero Retentive value.
                                dbCommand.Parameters.AddWithValue(columns[i++], (tag.Retentive != 0));
                                dbCommand.Parameters.AddWithValue(columns[i++], tag.PLCAddress);
                                dbCommand.Parameters.AddWithValue(columns[i++], tag.ArrayStart);
                                dbCommand.Parameters.AddWithValue(columns[i++], tag.ArrayEnd);
                                // One INSERT runs per kept tag. With an empty tag list, the table
                                // is created but stays empty, and the export still writes a file.
                                dbCommand.ExecuteNonQuery();
                            }
                            #endregion

                            // Set only after every row is inserted. An exception on any row skips
                            // this line and leaves false.
                            result = true;
                        }
                        manageTag.Close();
                    }
                }
                catch (Exception ex)
                {
                    // Covers failures from the tag manager, CREATE TABLE and each INSERT alike.
                    _manageLIB.ErrorMessageBox_OK(ex.Message);
                }
                return result;
            }

            /// <summary>
            /// Writes the scratch table out with one Jet SELECT INTO after removing any file at the
            /// same path. ExportTag calls it with the temp folder and temp name, not the user's
            /// target.
            /// </summary>
            private bool ExportTagExecute(string savePath, string fileName, ExportBase.ExportFileType fileType, ExportTagArgs args)
            {
                bool result = false;
                #region File Existance Check
                string filePath = ExportBase.GetSavePath(savePath, fileName, fileType);
                // Same delete-then-recheck rule as in ExportTag, so SELECT INTO starts with no
                // file at that path.
                if (File.Exists(filePath))
                {
                    File.Delete(filePath);
                    if (File.Exists(filePath))
                    {
                        return false;
                    }
                }
                #endregion File Existance Check
                try
                {
                    using(OleDbCommand dbCommand = dbConnection.CreateCommand())
                    {
                        dbCommand.Transaction = dbTransaction;
                        #region Export SQL Query
                        // Sheet name used for the XLS target.
                        string targetTableName = "TAG";
                        StringBuilder sbAdd = new StringBuilder();
                        sbAdd.Append("SELECT * INTO [");
                        // For XLS, the rows go into a sheet named TAG in an Excel 8.0 workbook.
                        // For CSV, the file name with its extension is the table and the folder is
                        // the Text database.
                        if (fileType == ExportBase.ExportFileType.XLS)
                        {
                            // Gives SELECT * INTO [Excel 8.0; Database=<full xls path>].[TAG] FROM
                            // [Export_Tag_Temp];
                            sbAdd.Append("Excel 8.0; Database=");
                            sbAdd.Append(ExportBase.GetSavePath(savePath, fileName, ExportBase.ExportFileType.XLS));
                            sbAdd.Append("].[");
                            sbAdd.Append(targetTableName);
                            sbAdd.Append("]");
                            sbAdd.Append(" FROM [");
                            sbAdd.Append(TempTableName);
                            sbAdd.Append("]");
                        }
                        else
                        {
                            sbAdd.Append(ExportBase.GetSaveFileName(fileName, fileType));
                            sbAdd.Append("] IN \"");
                            sbAdd.Append(savePath);
                            sbAdd.Append("\"  \"Text;\" FROM [");
                            sbAdd.Append(TempTableName);
                            sbAdd.Append("]");
                        }
                        sbAdd.Append(";");
                        dbCommand.CommandText = sbAdd.ToString();
                        #endregion
                        // If this throws, result stays false and the catch shows the exception
                        // message.
                        dbCommand.ExecuteNonQuery();

                        // result is already true at this point, so an exception while deleting
                        // schema.ini is shown, yet the method still returns true.
                        result = true;

                        // The Jet text driver writes a schema.ini next to the CSV. It is deleted
                        // here from the temp folder, along with any schema.ini that was already
                        // there.
                        if (fileType == ExportBase.ExportFileType.CSV)
                        {
                            string schemaPath = Path.Combine(savePath, "schema.ini");
                            if (File.Exists(schemaPath))
                            {
                                File.Delete(schemaPath);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    _manageLIB.ErrorMessageBox_OK(ex.Message);
                }
                return result;
            }
            #endregion

            #region ExportTagArgs 

            /// <summary>
            /// Export options. SelectedDeviceList holds the checked devices, or the full list in
            /// All mode.
            /// </summary>
            public class ExportTagArgs
            {
                /// <summary>
                /// These defaults match the dialog's starting state: All mode with both options
                /// ticked.
                /// </summary>
                public bool IsAllDevice = true;
                public bool WithInternal = true;
                public bool WithUnused = true;
                /// <summary>
                /// In All mode this is replaced by the form's deviceList, so the object then refers
                /// to that same list. The two methods below only read it.
                /// </summary>
                public List<TagDB_DeviceInfo> SelectedDeviceList = new List<TagDB_DeviceInfo>();

                /// <summary>
                /// Builds a new ID list and leaves SelectedDeviceList unchanged.
                /// </summary>
                public List<Int16> GetDeviceList()
                {
                    List<Int16> list = new List<Int16>();
                    foreach (TagDB_DeviceInfo info in SelectedDeviceList)
                    {
                        list.Add(info.DeviceID);
                    }
                    // Device ID 1 stands for the internal device. WithInternal makes sure it is in
                    // the list, otherwise it is taken out. For example, selected {3,5} with
                    // internal gives {3,5,1}, and selected {1,3} without internal gives {3}.
                    // IndexOf finds only the first 1, so only one copy is removed.
                    int index = list.IndexOf((short)1);
                    if (WithInternal)
                    {
                        if (index < 0)
                        {
                            list.Add((short)1);
                        }
                    }
                    else
                    {
                        if (index >= 0)
                        {
                            list.RemoveAt(index);
                        }
                    }
                    return list;
                }

                /// <summary>
                /// Maps each DeviceID to its DeviceName for the DeviceName column, applying the
                /// same device 1 rule as GetDeviceList. For example, selected {1:"X", 3:"A"}
                /// without internal gives {3:"A"}.
                /// </summary>
                public Dictionary<Int16, string> GetDeviceNameDictonary()
                {
                    Dictionary<Int16, string> dictionary = new Dictionary<Int16, string>();
                    foreach (TagDB_DeviceInfo info in SelectedDeviceList)
                    {
                        // Add throws if two selected devices share a DeviceID.
                        dictionary.Add(info.DeviceID, info.DeviceName);
                    }
                    if (WithInternal)
                    {
                        if (!dictionary.ContainsKey((short)1))
                        {
                            // "<INTERNAL>" is used only when device 1 was not already selected.
                            // Otherwise its own DeviceName is kept.
                            dictionary.Add((short)1, "<INTERNAL>");
                        }
                    }
                    else
                    {
                        if (dictionary.ContainsKey((short)1))
                        {
                            dictionary.Remove((short)1);
                        }
                    }
                    return dictionary;
                }
            }
            
            #endregion ExportTagArgs 
        }
    }
}
