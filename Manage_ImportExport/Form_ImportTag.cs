/*
 * Runs a modal dialog that picks a tag-database import file (Excel, CSV, L5K or L5X, Micro800
 * XML), gathers the import settings, checks them and passes them to Manage_ImportTag.
 * ShowImportTagDialog(IntPtr) creates and initialises the shared ManagedLibrary in _manageLIB,
 * which the device, protocol and import steps use, so it must be set before the dialog is shown.
 * The file type is recomputed from the path text each time it is needed, and SetControlEnable
 * re-derives which controls are usable whenever the path or CSV format changes. Pressing Import
 * builds an ImportTagArgs from the controls, validates, runs the import, and on success closes the
 * dialog with OK.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Resources;
using System.Windows.Forms;
using System.Data.OleDb;

using PPGLIB_Managed;
using PPGLIB_CLI;

using Manage_ImportExport.Properties;

namespace Manage_ImportExport
{
    public partial class Form_ImportTag : Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox groupBox_ImportOption;
        protected System.Windows.Forms.Button button_Help;
        protected System.Windows.Forms.Button button_Cancel;
        protected System.Windows.Forms.Button button_Import;
        private System.Windows.Forms.PictureBox pictureBox_ContainHeaderRow;
        private System.Windows.Forms.Label label_ContainHeaderRow;
        private System.Windows.Forms.CheckBox checkBox_ContainHeaderRow;
        private System.Windows.Forms.CheckBox checkBox_Overwrite;
        private System.Windows.Forms.ComboBox comboBox_FilePath;
        private System.Windows.Forms.Button button_Browse;
        private System.Windows.Forms.Label label_FilePath;
        private System.Windows.Forms.OpenFileDialog openFileDialog_Import;
        private System.Windows.Forms.ComboBox comboBox_L5K_AliasOption;
        private System.Windows.Forms.Label label_L5K_AliasOption;
        private System.Windows.Forms.ComboBox comboBox_Format;
        private System.Windows.Forms.Label label_Format;
        private System.Windows.Forms.Label label_ImportArrayCount;
        private System.Windows.Forms.Label label_AppendText;
        private System.Windows.Forms.Label label_Protocol;
        private System.Windows.Forms.Label label_DeviceNote;
        private System.Windows.Forms.Label label_Device;
        private System.Windows.Forms.NumericUpDown numericUpDown_ImportArrayCount;
        private System.Windows.Forms.TextBox textBox_AppendText;
        private System.Windows.Forms.TextBox textBox_Protocol;
        private System.Windows.Forms.Button button_AddDevice;
        private System.Windows.Forms.ComboBox comboBox_Device;
        private System.Windows.Forms.GroupBox groupBox_ImportSetting;

        /// <summary>
        /// Set by ShowImportTagDialog(IntPtr) and disposed when that call returns; the field still
        /// holds the disposed object afterwards, and handlers that check for null do nothing while
        /// it is unset.
        /// </summary>
        protected ManagedLibrary _manageLIB;

        #region Form

        /// <summary>
        /// Disposes the designer component container along with the form when disposing is true.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The Format items are cast by index to ImportTagArgs.CSVFormat and the
        /// alias items are passed on by index, so item order must follow those values. The array
        /// count starts disabled with range 1 to 30000 and default 3000, and the file filter set
        /// here is replaced in the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(Form_ImportTag));
            this.groupBox_ImportOption = new System.Windows.Forms.GroupBox();
            this.checkBox_Overwrite = new System.Windows.Forms.CheckBox();
            this.comboBox_L5K_AliasOption = new System.Windows.Forms.ComboBox();
            this.label_L5K_AliasOption = new System.Windows.Forms.Label();
            this.comboBox_Format = new System.Windows.Forms.ComboBox();
            this.label_Format = new System.Windows.Forms.Label();
            this.label_ImportArrayCount = new System.Windows.Forms.Label();
            this.label_AppendText = new System.Windows.Forms.Label();
            this.label_Protocol = new System.Windows.Forms.Label();
            this.label_DeviceNote = new System.Windows.Forms.Label();
            this.label_Device = new System.Windows.Forms.Label();
            this.numericUpDown_ImportArrayCount = new System.Windows.Forms.NumericUpDown();
            this.textBox_AppendText = new System.Windows.Forms.TextBox();
            this.textBox_Protocol = new System.Windows.Forms.TextBox();
            this.button_AddDevice = new System.Windows.Forms.Button();
            this.comboBox_Device = new System.Windows.Forms.ComboBox();
            this.pictureBox_ContainHeaderRow = new System.Windows.Forms.PictureBox();
            this.label_ContainHeaderRow = new System.Windows.Forms.Label();
            this.checkBox_ContainHeaderRow = new System.Windows.Forms.CheckBox();
            this.button_Help = new System.Windows.Forms.Button();
            this.button_Cancel = new System.Windows.Forms.Button();
            this.button_Import = new System.Windows.Forms.Button();
            this.comboBox_FilePath = new System.Windows.Forms.ComboBox();
            this.button_Browse = new System.Windows.Forms.Button();
            this.label_FilePath = new System.Windows.Forms.Label();
            this.openFileDialog_Import = new System.Windows.Forms.OpenFileDialog();
            this.groupBox_ImportSetting = new System.Windows.Forms.GroupBox();
            this.groupBox_ImportOption.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_ImportArrayCount)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_ContainHeaderRow)).BeginInit();
            this.groupBox_ImportSetting.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox_ImportOption
            // 
            this.groupBox_ImportOption.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox_ImportOption.Controls.Add(this.checkBox_Overwrite);
            this.groupBox_ImportOption.Location = new System.Drawing.Point(15, 339);
            this.groupBox_ImportOption.Name = "groupBox_ImportOption";
            this.groupBox_ImportOption.Size = new System.Drawing.Size(545, 41);
            this.groupBox_ImportOption.TabIndex = 0;
            this.groupBox_ImportOption.TabStop = false;
            this.groupBox_ImportOption.Text = "Import Option";
            // 
            // checkBox_Overwrite
            // 
            this.checkBox_Overwrite.AutoSize = true;
            this.checkBox_Overwrite.Location = new System.Drawing.Point(37, 18);
            this.checkBox_Overwrite.Name = "checkBox_Overwrite";
            this.checkBox_Overwrite.Size = new System.Drawing.Size(147, 16);
            this.checkBox_Overwrite.TabIndex = 0;
            this.checkBox_Overwrite.Text = "Overwrite Existing Tags";
            this.checkBox_Overwrite.UseVisualStyleBackColor = true;
            // 
            // comboBox_L5K_AliasOption
            // 
            this.comboBox_L5K_AliasOption.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_L5K_AliasOption.FormattingEnabled = true;
            this.comboBox_L5K_AliasOption.Items.AddRange(new object[] {
            "Do not import Aliases",
            "Import all Aliases & Tag",
            "Import only Aliases",
            "Import Aliases & Tags that do not have Aliases"});
            this.comboBox_L5K_AliasOption.Location = new System.Drawing.Point(139, 260);
            this.comboBox_L5K_AliasOption.Name = "comboBox_L5K_AliasOption";
            this.comboBox_L5K_AliasOption.Size = new System.Drawing.Size(328, 20);
            this.comboBox_L5K_AliasOption.TabIndex = 29;
            // 
            // label_L5K_AliasOption
            // 
            this.label_L5K_AliasOption.Location = new System.Drawing.Point(10, 263);
            this.label_L5K_AliasOption.Name = "label_L5K_AliasOption";
            this.label_L5K_AliasOption.Size = new System.Drawing.Size(120, 12);
            this.label_L5K_AliasOption.TabIndex = 28;
            this.label_L5K_AliasOption.Text = "Alias Option:";
            this.label_L5K_AliasOption.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // comboBox_Format
            // 
            this.comboBox_Format.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_Format.FormattingEnabled = true;
            this.comboBox_Format.Items.AddRange(new object[] {
            "C-more (Default)",
            "DirectSOFT",
            "CLICK",
            "Productivity Series",
            "Do-more",
            "A-B SLC and MicroLogix"});
            this.comboBox_Format.Location = new System.Drawing.Point(139, 20);
            this.comboBox_Format.Name = "comboBox_Format";
            this.comboBox_Format.Size = new System.Drawing.Size(158, 20);
            this.comboBox_Format.TabIndex = 27;
            this.comboBox_Format.SelectedIndexChanged += new System.EventHandler(this.comboBox_Format_SelectedIndexChanged);
            // 
            // label_Format
            // 
            this.label_Format.Location = new System.Drawing.Point(10, 23);
            this.label_Format.Name = "label_Format";
            this.label_Format.Size = new System.Drawing.Size(120, 12);
            this.label_Format.TabIndex = 26;
            this.label_Format.Text = "CSV Format:";
            this.label_Format.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label_ImportArrayCount
            // 
            this.label_ImportArrayCount.Enabled = false;
            this.label_ImportArrayCount.Location = new System.Drawing.Point(10, 238);
            this.label_ImportArrayCount.Name = "label_ImportArrayCount";
            this.label_ImportArrayCount.Size = new System.Drawing.Size(120, 12);
            this.label_ImportArrayCount.TabIndex = 25;
            this.label_ImportArrayCount.Text = "Import Array Element:";
            this.label_ImportArrayCount.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label_AppendText
            // 
            this.label_AppendText.Location = new System.Drawing.Point(10, 215);
            this.label_AppendText.Name = "label_AppendText";
            this.label_AppendText.Size = new System.Drawing.Size(120, 12);
            this.label_AppendText.TabIndex = 24;
            this.label_AppendText.Text = "Append Text:";
            this.label_AppendText.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label_Protocol
            // 
            this.label_Protocol.Location = new System.Drawing.Point(10, 191);
            this.label_Protocol.Name = "label_Protocol";
            this.label_Protocol.Size = new System.Drawing.Size(120, 12);
            this.label_Protocol.TabIndex = 23;
            this.label_Protocol.Text = "Protocol:";
            this.label_Protocol.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label_DeviceNote
            // 
            this.label_DeviceNote.Location = new System.Drawing.Point(136, 154);
            this.label_DeviceNote.Name = "label_DeviceNote";
            this.label_DeviceNote.Size = new System.Drawing.Size(352, 31);
            this.label_DeviceNote.TabIndex = 22;
            this.label_DeviceNote.Text = "Default : Tags will be imported to the Device specified in the Import File \'Device" +
                "Name\' Column.";
            // 
            // label_Device
            // 
            this.label_Device.Location = new System.Drawing.Point(10, 133);
            this.label_Device.Name = "label_Device";
            this.label_Device.Size = new System.Drawing.Size(120, 12);
            this.label_Device.TabIndex = 21;
            this.label_Device.Text = "Device:";
            this.label_Device.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // numericUpDown_ImportArrayCount
            // 
            this.numericUpDown_ImportArrayCount.Enabled = false;
            this.numericUpDown_ImportArrayCount.Location = new System.Drawing.Point(139, 236);
            this.numericUpDown_ImportArrayCount.Maximum = new decimal(new int[] {
            30000,
            0,
            0,
            0});
            this.numericUpDown_ImportArrayCount.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDown_ImportArrayCount.Name = "numericUpDown_ImportArrayCount";
            this.numericUpDown_ImportArrayCount.Size = new System.Drawing.Size(133, 19);
            this.numericUpDown_ImportArrayCount.TabIndex = 20;
            this.numericUpDown_ImportArrayCount.Value = new decimal(new int[] {
            3000,
            0,
            0,
            0});
            // 
            // textBox_AppendText
            // 
            this.textBox_AppendText.Location = new System.Drawing.Point(139, 212);
            this.textBox_AppendText.MaxLength = 10;
            this.textBox_AppendText.Name = "textBox_AppendText";
            this.textBox_AppendText.Size = new System.Drawing.Size(133, 19);
            this.textBox_AppendText.TabIndex = 19;
            // 
            // textBox_Protocol
            // 
            this.textBox_Protocol.Location = new System.Drawing.Point(139, 188);
            this.textBox_Protocol.Name = "textBox_Protocol";
            this.textBox_Protocol.ReadOnly = true;
            this.textBox_Protocol.Size = new System.Drawing.Size(352, 19);
            this.textBox_Protocol.TabIndex = 18;
            // 
            // button_AddDevice
            // 
            this.button_AddDevice.Location = new System.Drawing.Point(292, 128);
            this.button_AddDevice.Name = "button_AddDevice";
            this.button_AddDevice.Size = new System.Drawing.Size(75, 21);
            this.button_AddDevice.TabIndex = 17;
            this.button_AddDevice.Text = "Add...";
            this.button_AddDevice.UseVisualStyleBackColor = true;
            this.button_AddDevice.Click += new System.EventHandler(this.button_AddDevice_Click);
            // 
            // comboBox_Device
            // 
            this.comboBox_Device.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_Device.FormattingEnabled = true;
            this.comboBox_Device.Location = new System.Drawing.Point(139, 130);
            this.comboBox_Device.Name = "comboBox_Device";
            this.comboBox_Device.Size = new System.Drawing.Size(147, 20);
            this.comboBox_Device.TabIndex = 16;
            this.comboBox_Device.SelectedIndexChanged += new System.EventHandler(this.comboBox_Device_SelectedIndexChanged);
            // 
            // pictureBox_ContainHeaderRow
            // 
            this.pictureBox_ContainHeaderRow.Image = Resources.Import_ContainHeader_TRUE;
            this.pictureBox_ContainHeaderRow.Location = new System.Drawing.Point(325, 45);
            this.pictureBox_ContainHeaderRow.Name = "pictureBox_ContainHeaderRow";
            this.pictureBox_ContainHeaderRow.Size = new System.Drawing.Size(211, 82);
            this.pictureBox_ContainHeaderRow.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBox_ContainHeaderRow.TabIndex = 4;
            this.pictureBox_ContainHeaderRow.TabStop = false;
            // 
            // label_ContainHeaderRow
            // 
            this.label_ContainHeaderRow.AutoSize = true;
            this.label_ContainHeaderRow.Location = new System.Drawing.Point(152, 64);
            this.label_ContainHeaderRow.Name = "label_ContainHeaderRow";
            this.label_ContainHeaderRow.Size = new System.Drawing.Size(130, 12);
            this.label_ContainHeaderRow.TabIndex = 3;
            this.label_ContainHeaderRow.Text = "1st Row is not imported.";
            // 
            // checkBox_ContainHeaderRow
            // 
            this.checkBox_ContainHeaderRow.AutoSize = true;
            this.checkBox_ContainHeaderRow.Checked = true;
            this.checkBox_ContainHeaderRow.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox_ContainHeaderRow.Location = new System.Drawing.Point(139, 45);
            this.checkBox_ContainHeaderRow.Name = "checkBox_ContainHeaderRow";
            this.checkBox_ContainHeaderRow.Size = new System.Drawing.Size(182, 16);
            this.checkBox_ContainHeaderRow.TabIndex = 2;
            this.checkBox_ContainHeaderRow.Text = "My file contains a Header Row";
            this.checkBox_ContainHeaderRow.UseVisualStyleBackColor = true;
            this.checkBox_ContainHeaderRow.CheckedChanged += new System.EventHandler(this.checkBox_ContainHeaderRow_CheckedChanged);
            // 
            // button_Help
            // 
            this.button_Help.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button_Help.Location = new System.Drawing.Point(478, 385);
            this.button_Help.Name = "button_Help";
            this.button_Help.Size = new System.Drawing.Size(75, 21);
            this.button_Help.TabIndex = 18;
            this.button_Help.Text = "Help";
            this.button_Help.UseVisualStyleBackColor = true;
            this.button_Help.Click += new System.EventHandler(this.button_Help_Click);
            // 
            // button_Cancel
            // 
            this.button_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button_Cancel.Location = new System.Drawing.Point(397, 385);
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.Size = new System.Drawing.Size(75, 21);
            this.button_Cancel.TabIndex = 17;
            this.button_Cancel.Text = "Cancel";
            this.button_Cancel.UseVisualStyleBackColor = true;
            // 
            // button_Import
            // 
            this.button_Import.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button_Import.Location = new System.Drawing.Point(316, 385);
            this.button_Import.Name = "button_Import";
            this.button_Import.Size = new System.Drawing.Size(75, 21);
            this.button_Import.TabIndex = 16;
            this.button_Import.Text = "Import";
            this.button_Import.UseVisualStyleBackColor = true;
            this.button_Import.Click += new System.EventHandler(this.button_Import_Click);
            // 
            // comboBox_FilePath
            // 
            this.comboBox_FilePath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBox_FilePath.FormattingEnabled = true;
            this.comboBox_FilePath.Location = new System.Drawing.Point(86, 14);
            this.comboBox_FilePath.Name = "comboBox_FilePath";
            this.comboBox_FilePath.Size = new System.Drawing.Size(443, 20);
            this.comboBox_FilePath.TabIndex = 19;
            this.comboBox_FilePath.TextUpdate += new System.EventHandler(this.comboBox_FilePath_TextUpdate);
            this.comboBox_FilePath.TextChanged += new System.EventHandler(this.comboBox_FilePath_TextChanged);
            // 
            // button_Browse
            // 
            this.button_Browse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.button_Browse.Location = new System.Drawing.Point(535, 12);
            this.button_Browse.Name = "button_Browse";
            this.button_Browse.Size = new System.Drawing.Size(25, 21);
            this.button_Browse.TabIndex = 20;
            this.button_Browse.Text = "...";
            this.button_Browse.UseVisualStyleBackColor = true;
            this.button_Browse.Click += new System.EventHandler(this.button_Browse_Click);
            // 
            // label_FilePath
            // 
            this.label_FilePath.Location = new System.Drawing.Point(12, 17);
            this.label_FilePath.Name = "label_FilePath";
            this.label_FilePath.Size = new System.Drawing.Size(68, 12);
            this.label_FilePath.TabIndex = 21;
            this.label_FilePath.Text = "File Path:";
            this.label_FilePath.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // openFileDialog_Import
            // 
            this.openFileDialog_Import.Filter = "All Files(*.*)|*.*|Support File Format(*.xls;*.csv;*.l5k)|*.xls;*.csv;*.l5k|Excel" +
                " File Format(*.xls)|*.xls|L5K File Format(*.l5k)|*.l5k";
            this.openFileDialog_Import.FilterIndex = 2;
            // 
            // groupBox_ImportSetting
            // 
            this.groupBox_ImportSetting.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox_ImportSetting.Controls.Add(this.label_ContainHeaderRow);
            this.groupBox_ImportSetting.Controls.Add(this.pictureBox_ContainHeaderRow);
            this.groupBox_ImportSetting.Controls.Add(this.checkBox_ContainHeaderRow);
            this.groupBox_ImportSetting.Controls.Add(this.comboBox_L5K_AliasOption);
            this.groupBox_ImportSetting.Controls.Add(this.label_Format);
            this.groupBox_ImportSetting.Controls.Add(this.label_L5K_AliasOption);
            this.groupBox_ImportSetting.Controls.Add(this.comboBox_Device);
            this.groupBox_ImportSetting.Controls.Add(this.comboBox_Format);
            this.groupBox_ImportSetting.Controls.Add(this.button_AddDevice);
            this.groupBox_ImportSetting.Controls.Add(this.textBox_Protocol);
            this.groupBox_ImportSetting.Controls.Add(this.label_ImportArrayCount);
            this.groupBox_ImportSetting.Controls.Add(this.textBox_AppendText);
            this.groupBox_ImportSetting.Controls.Add(this.label_AppendText);
            this.groupBox_ImportSetting.Controls.Add(this.numericUpDown_ImportArrayCount);
            this.groupBox_ImportSetting.Controls.Add(this.label_Protocol);
            this.groupBox_ImportSetting.Controls.Add(this.label_Device);
            this.groupBox_ImportSetting.Controls.Add(this.label_DeviceNote);
            this.groupBox_ImportSetting.Location = new System.Drawing.Point(15, 39);
            this.groupBox_ImportSetting.Name = "groupBox_ImportSetting";
            this.groupBox_ImportSetting.Size = new System.Drawing.Size(545, 294);
            this.groupBox_ImportSetting.TabIndex = 22;
            this.groupBox_ImportSetting.TabStop = false;
            this.groupBox_ImportSetting.Text = "Import Setting";
            // 
            // Form_ImportTag
            // 
            this.AcceptButton = this.button_Import;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button_Cancel;
            this.ClientSize = new System.Drawing.Size(565, 417);
            this.Controls.Add(this.groupBox_ImportSetting);
            this.Controls.Add(this.label_FilePath);
            this.Controls.Add(this.button_Browse);
            this.Controls.Add(this.comboBox_FilePath);
            this.Controls.Add(this.button_Help);
            this.Controls.Add(this.button_Cancel);
            this.Controls.Add(this.button_Import);
            this.Controls.Add(this.groupBox_ImportOption);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form_ImportTag";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Import Tag Name Database from Excel/CSV File";
            this.Load += new System.EventHandler(this.Form_ImportTag_Load);
            this.groupBox_ImportOption.ResumeLayout(false);
            this.groupBox_ImportOption.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_ImportArrayCount)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_ContainHeaderRow)).EndInit();
            this.groupBox_ImportSetting.ResumeLayout(false);
            this.groupBox_ImportSetting.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion Form

        /// <summary>
        /// When true, cancelling the first file browse cancels the whole dialog before it is shown;
        /// when false the dialog opens with whatever path is present.
        /// </summary>
        public bool IfCancelThenClose { get; set; }

        /// <summary>
        /// Compares the last four characters of the trimmed path with ".xls", ignoring case, so
        /// "D:\Tags\List.XLS" matches.
        /// </summary>
        private bool IsXLS { get {
            return (string.Compare(ManagedLibrary.StringRight(this.comboBox_FilePath.Text.Trim(), 4), ".xls", true) == 0);
        } }

        /// <summary>
        /// Accepts ".l5x" as well as ".l5k" only when Manage_ImportTag.SUPPORT_L5X is set.
        /// </summary>
        private bool IsL5K { get {
            if (Manage_ImportTag.SUPPORT_L5X)
            {
                // L5K or L5X
                return (string.Compare(ManagedLibrary.StringRight(this.comboBox_FilePath.Text.Trim(), 4), ".l5k", true) == 0) || (string.Compare(ManagedLibrary.StringRight(this.comboBox_FilePath.Text.Trim(), 4), ".l5x", true) == 0);
            }
            else
            {
                // L5K only
                return (string.Compare(ManagedLibrary.StringRight(this.comboBox_FilePath.Text.Trim(), 4), ".l5k", true) == 0);
            }
        } }

        /// <summary>
        /// Any path not recognised as XLS, L5K/L5X or XML counts as CSV, including a path with no
        /// extension or an empty path.
        /// </summary>
        private bool IsCSV { get {
            return !this.IsXLS && !this.IsL5K && !this.IsMicro800XML;
        } }

        /// <summary>
        /// True only for a CSV path with the Productivity Series format selected; this is one of
        /// the cases that enables the array element limit.
        /// </summary>
        private bool IsBorg { get {
            return this.IsCSV && ((ImportTagArgs.CSVFormat)this.comboBox_Format.SelectedIndex == ImportTagArgs.CSVFormat.CSV_FPSeries);
        } }

        /// <summary>
        /// A ".xml" ending, in any letter case, is taken as a Micro800 XML file.
        /// </summary>
        private bool IsMicro800XML { get {
            return (string.Compare(ManagedLibrary.StringRight(this.comboBox_FilePath.Text.Trim(), 4), ".xml", true) == 0);
        } }

        /// <summary>
        /// Selects C-more and "Do not import Aliases" as defaults, then replaces the designer
        /// filter with one that adds XML and, when SUPPORT_L5X is set, L5X.
        /// </summary>
        public Form_ImportTag()
        {
            InitializeComponent();
            // 初期化
            this.comboBox_Format.SelectedIndex = 0;  // CSV-C-more
            this.comboBox_L5K_AliasOption.SelectedIndex = 0;
            openFileDialog_Import.Filter = "All Files(*.*)|*.*|Support File Format(*.xls;*.csv;*.l5k;*.xml)|*.xls;*.csv;*.l5k;*.xml|Excel" +
                " File Format(*.xls)|*.xls|L5K File Format(*.l5k)|*.l5k|Micro800 XML Format(*.xml)|*.xml";
            if (Manage_ImportTag.SUPPORT_L5X)
            {
                openFileDialog_Import.Filter = "All Files(*.*)|*.*|Support File Format(*.xls;*.csv;*.l5k;*.l5x*.xml)|*.xls;*.csv;*.l5k;*.l5x;*.xml|Excel" +
                " File Format(*.xls)|*.xls|L5K/L5X File Format(*.l5k;*.l5x)|*.l5k;*.l5x|Micro800 XML Format(*.xml)|*.xml";
            }
        }

        /// <summary>
        /// The append-text tooltip is installed only when the library is already set, which
        /// ShowImportTagDialog(IntPtr) does before ShowDialog triggers Load.
        /// </summary>
        private void Form_ImportTag_Load(object sender, EventArgs e)
        {
            if (_manageLIB != null)
            {
                _manageLIB.SetTextBoxToolTip(ref this.textBox_AppendText);
            }
        }

        /// <summary>
        /// Returns false without the library. Otherwise it starts the browser in the directory
        /// saved by a previous successful import and returns true even if the user cancels, unless
        /// IfCancelThenClose is set.
        /// </summary>
        protected bool InitPathBrowse()
        {
            if (_manageLIB != null)
            {
                // 初期パス
                string initStr = _manageLIB.GetPathFromSetting("Import/Export", "TagNameDB Path");
                // Saved paths of three characters or fewer are ignored, so a bare root such as
                // "C:\" leaves the dialog's default directory.
                if (initStr.Length > 3)
                {
                    openFileDialog_Import.InitialDirectory = initStr;
                }
                // Excel指定画面表示
                DialogResult ret = this.BrowseFileExec();
                if (IfCancelThenClose && ret != DialogResult.OK)
                {
                    DialogResult = DialogResult.Cancel;
                    return false;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Owns the library lifetime: it is initialised with the owner window handle, used for the
        /// whole modal session, and disposed on return.
        /// </summary>
        public void ShowImportTagDialog(IntPtr hWnd)
        {
            using (_manageLIB = new ManagedLibrary())
            {
                _manageLIB.Init(hWnd, false);
                this.ShowImportTagDialog();
            }
        }
        /// <summary>
        /// The file is chosen before the form appears so that SetControlEnable sees its path.
        /// LoadDeviceList runs afterwards and selects "-Default-", so that is the device shown at
        /// first.
        /// </summary>
        protected void ShowImportTagDialog()
        {
            // 読込ファイル選択
            if (!this.InitPathBrowse())
            {
                return;
            }
            this.SetControlEnable();
            this.LoadDeviceList();
            Font ownerFont = this.Font;
            // The language-culture font is used only while the dialog is open; the finally block
            // restores the previous font before the using block disposes the temporary one.
            using (Font f = ManagedLibrary.SetLanguageCulture_Direct())
            {
                this.Font = f;
                try
                {
                    if (ShowDialog() == DialogResult.OK)
                    {
                        // An OK result, set only by a successful import, marks the tag browser
                        // data as modified.
                        _manageLIB.SetModifiedFlag(ManagedLibrary.ModifiedFlags.TagBrowser, true);
                    }
                }
                finally
                {
                    if (ownerFont != null)
                    {
                        this.Font = ownerFont;
                    }
                }
            }
        }

        #region Events

        /// <summary>
        /// Raised by typing in the path box, so a hand-edited path updates control states as a
        /// browsed path does.
        /// </summary>
        private void comboBox_FilePath_TextUpdate(object sender, EventArgs e)
        {
            this.SetControlEnable();
        }
        /// <summary>
        /// Derives control states from the path type and CSV format. Only CSV paths may choose a
        /// format, and XLS forces the C-more index so later format checks treat it as default.
        /// </summary>
        private void SetControlEnable()
        {
            this.label_Format.Enabled = this.IsCSV;
            this.comboBox_Format.Enabled = this.IsCSV;
            if (this.IsXLS)
            {
                this.comboBox_Format.SelectedIndex = 0;  // CSV-C-more
            }
            // The array element limit applies only to Productivity Series CSV, L5K/L5X and
            // Micro800 XML.
            this.label_ImportArrayCount.Enabled = (this.IsBorg || this.IsL5K || this.IsMicro800XML);
            this.numericUpDown_ImportArrayCount.Enabled = (this.IsBorg || this.IsL5K || this.IsMicro800XML);
            this.label_L5K_AliasOption.Enabled = (this.IsL5K);
            this.comboBox_L5K_AliasOption.Enabled = (this.IsL5K);

            // Formats other than C-more need a specific device in ValidateImport, so the first
            // real device is picked when "-Default-" is selected and a device exists.
            if ((this.comboBox_Format.SelectedIndex > 0) && (this.comboBox_Device.SelectedIndex == 0) && (this.comboBox_Device.Items.Count > 1))
            {
                this.comboBox_Device.SelectedIndex = 1;
            }
            // Only C-more and XLS leave the header checkbox editable. The other formats force its
            // value, and setting Checked refreshes the label and picture through CheckedChanged.
            switch ((ImportTagArgs.CSVFormat)this.comboBox_Format.SelectedIndex)
            {
                case ImportTagArgs.CSVFormat.CSV_Click :          // CSV-CLICK
                case ImportTagArgs.CSVFormat.CSV_FPSeries :       // CSV-Productivity Series
                    this.checkBox_ContainHeaderRow.Checked = true;
                    this.IsHeaderRowEnable = false;
                    break;
                case ImportTagArgs.CSVFormat.CSV_DirectSOFT :     // CSV-DirectSOFT
                case ImportTagArgs.CSVFormat.CSV_Domore :         // CSV-Do-more
                case ImportTagArgs.CSVFormat.CSV_ABSLC :          // CSV-A-B SLC and MicroLogix
                    this.checkBox_ContainHeaderRow.Checked = false;
                    this.IsHeaderRowEnable = false;
                    break;
                default:                                          // CSV-C-more，xls
                    this.checkBox_ContainHeaderRow.Checked = true;
                    this.IsHeaderRowEnable = true;
                    break;
            }
            // XML, and L5K when L5X is supported, lock the checkbox but keep the value the switch
            // set; button_Import_Click overrides that value for these types anyway.
            if (this.IsMicro800XML)
            {
                this.IsHeaderRowEnable = false;
            }
            if (Manage_ImportTag.SUPPORT_L5X && this.IsL5K)
            {
                this.IsHeaderRowEnable = false;
            }
        }
        /// <summary>
        /// The getter reads only the checkbox's Enabled state; the setter enables or disables the
        /// checkbox, its label and its picture together.
        /// </summary>
        private bool IsHeaderRowEnable {
            get {
                return this.checkBox_ContainHeaderRow.Enabled;
            }
            set {
                this.checkBox_ContainHeaderRow.Enabled = value;
                this.label_ContainHeaderRow.Enabled = value;
                this.pictureBox_ContainHeaderRow.Enabled = value;
            }
        }

        /// <summary>
        /// Keeps the hint text and picture in step with the header choice.
        /// </summary>
        private void checkBox_ContainHeaderRow_CheckedChanged(object sender, EventArgs e)
        {
            if (this.checkBox_ContainHeaderRow.Checked)
            {
                this.label_ContainHeaderRow.Text = "1st Row is not imported.";
                this.pictureBox_ContainHeaderRow.Image = Resources.Import_ContainHeader_TRUE;
            }
            else
            {
                this.label_ContainHeaderRow.Text = "All rows are imported.";
                this.pictureBox_ContainHeaderRow.Image = Resources.Import_ContainHeader_FALSE;
            }
        }
        private void button_Browse_Click(object sender, EventArgs e)
        {
            this.BrowseFileExec();
        }

        /// <summary>
        /// Setting the path text raises TextChanged, which can reselect the CSV format and so run
        /// SetControlEnable through its event, before the explicit call here. The result is
        /// returned so InitPathBrowse can detect a cancel.
        /// </summary>
        private DialogResult BrowseFileExec()
        {
            DialogResult ret = this.openFileDialog_Import.ShowDialog();
            if (ret == DialogResult.OK)
            {
                this.comboBox_FilePath.Text = this.openFileDialog_Import.FileName;
                this.SetControlEnable();
            }
            return ret;
        }

        /// <summary>
        /// After the panel manager closes, the list is rebuilt, which resets the selection to
        /// "-Default-".
        /// </summary>
        private void button_AddDevice_Click(object sender, EventArgs e)
        {
            _manageLIB.CallPanelManager();
            this.LoadDeviceList();
        }

        /// <summary>
        /// Fills the device list: index 0 is the string "-Default-" and each later entry is a
        /// non-internal TagDB_DeviceInfo. Other code relies on this by treating index 0 as meaning
        /// no device.
        /// </summary>
        private void LoadDeviceList()
        {
            OleDbConnection cn = new OleDbConnection(_manageLIB.ConnectionString);
            using (cn)
            {
                cn.Open();
                try
                {
                    OleDbTransaction tran = cn.BeginTransaction();
                    using (tran)
                    {
                        try
                        {
                            this.comboBox_Device.Items.Clear();
                            this.comboBox_Device.Items.Add("-Default-");
                            List<TagDB_DeviceInfo> devices = TagManage.GetDeviceList(ref cn, ref tran);
                            foreach (TagDB_DeviceInfo info in devices)
                            {
                                if (!info.IsInternal)
                                {
                                    this.comboBox_Device.Items.Add(info);
                                }
                            }
                            // Selecting index 0 raises SelectedIndexChanged, which clears the
                            // protocol text because the entry is not a TagDB_DeviceInfo.
                            this.comboBox_Device.SelectedIndex = 0;
                        }
                        finally
                        {
                            // The transaction is used only for reading, so it is rolled back in
                            // every case and nothing is committed.
                            tran.Rollback();
                        }
                    }
                }
                finally
                {
                    cn.Close();
                }
            }
        }

        private void comboBox_FilePath_TextChanged(object sender, EventArgs e)
        {
            // Returns early while the format list is empty, so the format and device updates below
            // only run once the list is filled.
            if (this.comboBox_Format.Items.Count <= 0)
            {
                return;
            }
            // An L5K/L5X path picks the first real device when one exists, since validation
            // rejects "-Default-" for that type.
            if (this.IsL5K && this.comboBox_Device.Items.Count > 1)
            {
                this.comboBox_Device.SelectedIndex = 1;
            }
            if (this.IsCSV)
            {
                // For CSV, Manage_ImportTag.GetCSVFileType chooses the format index from the path.
                // A changed index raises SelectedIndexChanged, which reruns SetControlEnable.
                this.comboBox_Format.SelectedIndex = Manage_ImportTag.GetCSVFileType(this.comboBox_FilePath.Text.Trim());
            }
        }

        private void comboBox_Format_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetControlEnable();
        }

        private void comboBox_Device_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateProtocolText();
        }
        /// <summary>
        /// Only a TagDB_DeviceInfo entry has a protocol. Its protocol id is looked up through the
        /// library, and the text is blank when the lookup fails or "-Default-" is selected.
        /// </summary>
        private void UpdateProtocolText()
        {
            if (this.comboBox_Device.SelectedItem is TagDB_DeviceInfo)
            {
                TagDB_DeviceInfo info = (TagDB_DeviceInfo)this.comboBox_Device.SelectedItem;
                PLCProtocol_CLI cliInfo = new PLCProtocol_CLI();
                if (this._manageLIB.EZH_GetProtocolInfo(info.Protocol, ref cliInfo))
                {
                    this.textBox_Protocol.Text = cliInfo.strName;
                }
                else
                {
                    this.textBox_Protocol.Text = "";
                }
                return;
            }
            this.textBox_Protocol.Text = "";
        }


        /// <summary>
        /// Also triggered by Enter, as the form's AcceptButton. A null SelectedDeviceInfo stands
        /// for the "-Default-" choice. File type is tested in the order XLS, L5K, XML, CSV,
        /// matching the way IsCSV is derived.
        /// </summary>
        private void button_Import_Click(object sender, EventArgs e)
        {
            ImportTagArgs args = new ImportTagArgs();
            args.SelectedFormat = (ImportTagArgs.CSVFormat)this.comboBox_Format.SelectedIndex;
            if (this.comboBox_Device.SelectedIndex > 0)
            {
                args.SelectedDeviceInfo = (TagDB_DeviceInfo)this.comboBox_Device.SelectedItem;
            }
            else
            {
                args.SelectedDeviceInfo = null;
            }
            args.AppendText = this.textBox_AppendText.Text;
            args.ArrayElementLimit = Convert.ToInt32(this.numericUpDown_ImportArrayCount.Value);

            if (this.IsXLS)
            {
                args.FileType = ImportTagArgs.ImportFileType.XLS;
            }
            else if (this.IsL5K)
            {
                args.FileType = ImportTagArgs.ImportFileType.L5K;
            }
            else if (this.IsMicro800XML)
            {
                args.FileType = ImportTagArgs.ImportFileType.Micro800XML;
            }
            else
            {
                args.FileType = ImportTagArgs.ImportFileType.CSV;
            }
            args.L5K_AliasOption = Convert.ToInt16(this.comboBox_L5K_AliasOption.SelectedIndex);

            string path = this.comboBox_FilePath.Text;
            bool ow = this.checkBox_Overwrite.Checked;
            bool ch = this.checkBox_ContainHeaderRow.Checked;
            // These formats never have a header row, whatever the checkbox shows. For example, A-B
            // SLC with the box left checked still sends false.
            if (args.SelectedFormat == ImportTagArgs.CSVFormat.CSV_ABSLC || args.SelectedFormat == ImportTagArgs.CSVFormat.CSV_Domore)
            {
                ch = false;
            }
            // L5K input is sent with the header flag true when L5X support is off and false when
            // it is on, without reading the checkbox.
            if (this.IsL5K)
            {
                // L5K
                if (Manage_ImportTag.SUPPORT_L5X)
                {
                    ch = false;
                }
                else
                {
                    ch = true;
                }
            }
            if (this.IsMicro800XML)
            {
                ch = false;
            }
            this.Import(path, ow, ch, args);
        }

        /// <summary>
        /// Checks run in a fixed order and stop at the first failure: library present, file exists
        /// (error 303), file opens for reading (error 514), then device rules by file type. Each
        /// failure shows a message and focuses the control to fix where it can take focus.
        /// </summary>
        private bool ValidateImport(string filePath)
        {
            if (_manageLIB == null)
            {
                return false;
            }
            if (!File.Exists(filePath))
            {
                this._manageLIB.ErrorMessageBox_OK(303); // ファイル無し
                if (this.comboBox_FilePath.CanFocus)
                {
                    this.comboBox_FilePath.Focus();
                }
                return false;
            }
            try
            {
                // The file is opened for reading and closed at once, only to confirm access; any
                // exception is reported as error 514.
                using (FileStream fs = File.Open(filePath, FileMode.Open, FileAccess.Read))
                {
                    fs.Close();
                }
            }
            catch
            {
                this._manageLIB.ErrorMessageBox_OK(514); // アクセス不可
                return false;
            }
            // L5K/L5X files and CSV formats other than C-more need a specific device, so index 0
            // or no selection is rejected with error 308.
            if ((this.IsL5K) ||
                (this.IsCSV && this.comboBox_Format.SelectedIndex > 0))
            {
                if ((this.comboBox_Device.SelectedIndex <= 0))
                {
                    this._manageLIB.ErrorMessageBox_OK(308); // Deviceを指定せよ
                    if (this.comboBox_Device.CanFocus)
                    {
                        this.comboBox_Device.Focus();
                    }
                    return false;
                }
            }
            // Micro800 XML is accepted only for a selected device whose protocol id is 413 or 415;
            // "-Default-" or any other protocol fails.
            if (this.IsMicro800XML)
            {
                bool isMicro800Device;
                isMicro800Device = false;
                if (this.comboBox_Device.SelectedIndex > 0)
                {
                    TagDB_DeviceInfo deviceInfo = this.comboBox_Device.SelectedItem as TagDB_DeviceInfo;
                    if (deviceInfo != null)
                    {
                        switch (deviceInfo.Protocol)
                        {
                            case 413:
                            case 415:
                                isMicro800Device = true;
                                break;
                        }
                    }
                }
                if (!isMicro800Device)
                {
                    this._manageLIB.ErrorMessageBox_OK("Select a valid device.");
                    if (this.comboBox_Device.CanFocus)
                    {
                        this.comboBox_Device.Focus();
                    }
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Does nothing if validation fails, leaving the dialog open for correction. On success it
        /// saves the file's directory as the next starting browse path for InitPathBrowse, and sets
        /// DialogResult OK, which closes the modal dialog.
        /// </summary>
        private void Import(string filePath, bool overWrite, bool containHeader, ImportTagArgs args)
        {
            if (!ValidateImport(filePath))
            {
                return;
            }

            bool isSuccessImport = false;
            // The importer is disposed as soon as its Import call returns, before the result is
            // acted on.
            using (Manage_ImportTag importTag = new Manage_ImportTag(_manageLIB))
            {
                isSuccessImport = importTag.Import(filePath, overWrite, containHeader, args);
            }
            if (isSuccessImport)
            {
                _manageLIB.EZH_WriteSettingString("Import/Export", "TagNameDB Path", Path.GetDirectoryName(filePath));
                // ログフォーム動作用にOK
                this.DialogResult = DialogResult.OK;
            }
        }
        #endregion Events

        /// <summary>
        /// Opens the fixed help topic id through the library; nothing happens when the library is
        /// unset.
        /// </summary>
        private void button_Help_Click(object sender, EventArgs e)
        {
            if (_manageLIB != null)
            {
                this._manageLIB.EZH_ShowHtmlHelp(1000080000u);
            }
        }
    }
}
