/*
 * Runs the Event Manager export from a modal dialog. The Export button reads the folder, file
 * name, layout and action-type boxes, ValidateExport checks them and may create the folder, and
 * only then Manage_ExportEvent writes an Excel workbook. Setting DialogResult after the export
 * closes the dialog, while a failed check returns early and leaves it open. _manageLIB serves both
 * the checks and the export and must be set by the caller before showing; ShowExportEventDialog
 * swaps in the language font while the dialog is open.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using PPGLIB_Managed;
using Manage_EventManager;

namespace Manage_ImportExport
{
    /// <summary>
    /// Dialog that collects the target folder, the file name, the layout (simple: tag events with
    /// their alarm, or full: every event) and, for the full layout, the action types, validates
    /// them and runs the Event Manager export to an .xls file.
    /// </summary>
    public class Form_ExportEvent : Form
    {
        private IContainer components;
        protected Button button_Cancel;
        protected Button button_Export;
        private GroupBox groupBox_Export;
        private GroupBox groupBox_Format;
        private GroupBox groupBox_ActionType;
        private Label label_FileName;
        private Label label_SaveIn;
        private Button button_Browse;
        private TextBox textBox_FileName;
        private TextBox textBox_SaveIn;
        private RadioButton radioButton_Simple;
        private RadioButton radioButton_Full;
        private CheckBox checkBox_Alarm;
        private CheckBox checkBox_Tag;
        private CheckBox checkBox_TagCopy;
        private CheckBox checkBox_Sound;
        private CheckBox checkBox_ScreenCapture;
        private CheckBox checkBox_Mail;
        private CheckBox checkBox_FTP;
        private CheckBox checkBox_Backlight;
        private CheckBox checkBox_ScreenChange;
        private CheckBox checkBox_MessageBox;
        private CheckBox checkBox_Math;
        private FolderBrowserDialog folderBrowserDialog_Export;

        /// <summary>
        /// Must be set before the dialog is shown (Form_ExportEvent_CallEventDB).
        /// </summary>
        protected ManagedLibrary _manageLIB;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The eleven action-type boxes are laid out by one loop, six per column: box i goes to
        /// column i / 6 and row i % 6, so Backlight (i = 7) lands at (186, 46). Cancel carries
        /// DialogResult.Cancel and closes the dialog by itself, while Export has none and closes it
        /// only when Export sets DialogResult.
        /// </summary>
        private void InitializeComponent()
        {
            this.button_Cancel = new System.Windows.Forms.Button();
            this.button_Export = new System.Windows.Forms.Button();
            this.groupBox_Export = new System.Windows.Forms.GroupBox();
            this.label_FileName = new System.Windows.Forms.Label();
            this.label_SaveIn = new System.Windows.Forms.Label();
            this.button_Browse = new System.Windows.Forms.Button();
            this.textBox_FileName = new System.Windows.Forms.TextBox();
            this.textBox_SaveIn = new System.Windows.Forms.TextBox();
            this.groupBox_Format = new System.Windows.Forms.GroupBox();
            this.radioButton_Simple = new System.Windows.Forms.RadioButton();
            this.radioButton_Full = new System.Windows.Forms.RadioButton();
            this.groupBox_ActionType = new System.Windows.Forms.GroupBox();
            this.checkBox_Alarm = new System.Windows.Forms.CheckBox();
            this.checkBox_Tag = new System.Windows.Forms.CheckBox();
            this.checkBox_TagCopy = new System.Windows.Forms.CheckBox();
            this.checkBox_Sound = new System.Windows.Forms.CheckBox();
            this.checkBox_ScreenCapture = new System.Windows.Forms.CheckBox();
            this.checkBox_Mail = new System.Windows.Forms.CheckBox();
            this.checkBox_FTP = new System.Windows.Forms.CheckBox();
            this.checkBox_Backlight = new System.Windows.Forms.CheckBox();
            this.checkBox_ScreenChange = new System.Windows.Forms.CheckBox();
            this.checkBox_MessageBox = new System.Windows.Forms.CheckBox();
            this.checkBox_Math = new System.Windows.Forms.CheckBox();
            this.folderBrowserDialog_Export = new System.Windows.Forms.FolderBrowserDialog();
            this.groupBox_Export.SuspendLayout();
            this.groupBox_Format.SuspendLayout();
            this.groupBox_ActionType.SuspendLayout();
            this.SuspendLayout();
            // 
            // button_Cancel
            // 
            this.button_Cancel.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
            this.button_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button_Cancel.Location = new System.Drawing.Point(457, 272);
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.Size = new System.Drawing.Size(75, 23);
            this.button_Cancel.TabIndex = 4;
            this.button_Cancel.Text = "Cancel";
            this.button_Cancel.UseVisualStyleBackColor = true;
            // 
            // button_Export
            // 
            this.button_Export.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
            this.button_Export.Location = new System.Drawing.Point(376, 272);
            this.button_Export.Name = "button_Export";
            this.button_Export.Size = new System.Drawing.Size(75, 23);
            this.button_Export.TabIndex = 3;
            this.button_Export.Text = "Export";
            this.button_Export.UseVisualStyleBackColor = true;
            this.button_Export.Click += new System.EventHandler(this.button_Export_Click);
            // 
            // groupBox_Export
            // 
            this.groupBox_Export.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            this.groupBox_Export.Controls.Add(this.label_FileName);
            this.groupBox_Export.Controls.Add(this.label_SaveIn);
            this.groupBox_Export.Controls.Add(this.button_Browse);
            this.groupBox_Export.Controls.Add(this.textBox_FileName);
            this.groupBox_Export.Controls.Add(this.textBox_SaveIn);
            this.groupBox_Export.Location = new System.Drawing.Point(12, 11);
            this.groupBox_Export.Name = "groupBox_Export";
            this.groupBox_Export.Size = new System.Drawing.Size(520, 72);
            this.groupBox_Export.TabIndex = 0;
            this.groupBox_Export.TabStop = false;
            this.groupBox_Export.Text = "Export";
            // 
            // label_FileName
            // 
            this.label_FileName.AutoSize = true;
            this.label_FileName.Location = new System.Drawing.Point(16, 46);
            this.label_FileName.Name = "label_FileName";
            this.label_FileName.Size = new System.Drawing.Size(59, 12);
            this.label_FileName.TabIndex = 3;
            this.label_FileName.Text = "File Name:";
            // 
            // label_SaveIn
            // 
            this.label_SaveIn.AutoSize = true;
            this.label_SaveIn.Location = new System.Drawing.Point(16, 21);
            this.label_SaveIn.Name = "label_SaveIn";
            this.label_SaveIn.Size = new System.Drawing.Size(45, 12);
            this.label_SaveIn.TabIndex = 0;
            this.label_SaveIn.Text = "Save in:";
            // 
            // button_Browse
            // 
            this.button_Browse.Location = new System.Drawing.Point(412, 17);
            this.button_Browse.Name = "button_Browse";
            this.button_Browse.Size = new System.Drawing.Size(75, 23);
            this.button_Browse.TabIndex = 2;
            this.button_Browse.Text = "Browse...";
            this.button_Browse.UseVisualStyleBackColor = true;
            this.button_Browse.Click += new System.EventHandler(this.button_Browse_Click);
            // 
            // textBox_FileName
            // 
            this.textBox_FileName.Location = new System.Drawing.Point(99, 43);
            this.textBox_FileName.MaxLength = 256;
            this.textBox_FileName.Name = "textBox_FileName";
            this.textBox_FileName.Size = new System.Drawing.Size(204, 19);
            this.textBox_FileName.TabIndex = 4;
            this.textBox_FileName.Text = "EventManager";
            // 
            // textBox_SaveIn
            // 
            this.textBox_SaveIn.Location = new System.Drawing.Point(99, 18);
            this.textBox_SaveIn.MaxLength = 260;
            this.textBox_SaveIn.Name = "textBox_SaveIn";
            this.textBox_SaveIn.Size = new System.Drawing.Size(307, 19);
            this.textBox_SaveIn.TabIndex = 1;
            // 
            // groupBox_Format
            // 
            this.groupBox_Format.Controls.Add(this.radioButton_Simple);
            this.groupBox_Format.Controls.Add(this.radioButton_Full);
            this.groupBox_Format.Location = new System.Drawing.Point(12, 89);
            this.groupBox_Format.Name = "groupBox_Format";
            this.groupBox_Format.Size = new System.Drawing.Size(160, 175);
            this.groupBox_Format.TabIndex = 1;
            this.groupBox_Format.TabStop = false;
            this.groupBox_Format.Text = "Format";
            // 
            // radioButton_Simple
            // 
            this.radioButton_Simple.AutoSize = true;
            this.radioButton_Simple.Location = new System.Drawing.Point(16, 22);
            this.radioButton_Simple.Name = "radioButton_Simple";
            this.radioButton_Simple.Size = new System.Drawing.Size(58, 16);
            this.radioButton_Simple.TabIndex = 0;
            this.radioButton_Simple.Text = "Simple";
            this.radioButton_Simple.UseVisualStyleBackColor = true;
            // 
            // radioButton_Full
            // 
            this.radioButton_Full.AutoSize = true;
            this.radioButton_Full.Location = new System.Drawing.Point(16, 46);
            this.radioButton_Full.Name = "radioButton_Full";
            this.radioButton_Full.Size = new System.Drawing.Size(42, 16);
            this.radioButton_Full.TabIndex = 1;
            this.radioButton_Full.Text = "Full";
            this.radioButton_Full.UseVisualStyleBackColor = true;
            this.radioButton_Full.CheckedChanged += new System.EventHandler(this.radioButton_Full_CheckedChanged);
            // 
            // groupBox_ActionType
            // 
            this.groupBox_ActionType.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            this.groupBox_ActionType.Controls.Add(this.checkBox_Alarm);
            this.groupBox_ActionType.Controls.Add(this.checkBox_Tag);
            this.groupBox_ActionType.Controls.Add(this.checkBox_TagCopy);
            this.groupBox_ActionType.Controls.Add(this.checkBox_Sound);
            this.groupBox_ActionType.Controls.Add(this.checkBox_ScreenCapture);
            this.groupBox_ActionType.Controls.Add(this.checkBox_Mail);
            this.groupBox_ActionType.Controls.Add(this.checkBox_FTP);
            this.groupBox_ActionType.Controls.Add(this.checkBox_Backlight);
            this.groupBox_ActionType.Controls.Add(this.checkBox_ScreenChange);
            this.groupBox_ActionType.Controls.Add(this.checkBox_MessageBox);
            this.groupBox_ActionType.Controls.Add(this.checkBox_Math);
            this.groupBox_ActionType.Location = new System.Drawing.Point(178, 89);
            this.groupBox_ActionType.Name = "groupBox_ActionType";
            this.groupBox_ActionType.Size = new System.Drawing.Size(354, 175);
            this.groupBox_ActionType.TabIndex = 2;
            this.groupBox_ActionType.TabStop = false;
            this.groupBox_ActionType.Text = "Action Type";
            // 
            // checkBox_Alarm ... checkBox_Math: two columns, all checked
            // 
            CheckBox[] actionTypes = { this.checkBox_Alarm, this.checkBox_Tag, this.checkBox_TagCopy, this.checkBox_Sound
                , this.checkBox_ScreenCapture, this.checkBox_Mail, this.checkBox_FTP, this.checkBox_Backlight
                , this.checkBox_ScreenChange, this.checkBox_MessageBox, this.checkBox_Math };
            string[] actionTypeNames = { "Alarm", "Tag", "TagCopy", "Sound", "ScreenCapture", "Mail", "FTP", "Backlight"
                , "ScreenChange", "MessageBox", "Math" };
            string[] actionTypeTexts = { "Alarm", "Tag", "Tag Copy", "Sound", "Screen Capture", "Mail", "FTP", "Backlight"
                , "Screen Change", "Message Box", "Math" };
            for (int i = 0; i < actionTypes.Length; i++)
            {
                actionTypes[i].AutoSize = true;
                actionTypes[i].Checked = true;
                actionTypes[i].CheckState = System.Windows.Forms.CheckState.Checked;
                actionTypes[i].Location = new System.Drawing.Point(16 + (i / 6) * 170, 22 + (i % 6) * 24);
                actionTypes[i].Name = "checkBox_" + actionTypeNames[i];
                actionTypes[i].Size = new System.Drawing.Size(120, 16);
                actionTypes[i].TabIndex = i;
                actionTypes[i].Text = actionTypeTexts[i];
                actionTypes[i].UseVisualStyleBackColor = true;
            }
            // 
            // folderBrowserDialog_Export
            // 
            this.folderBrowserDialog_Export.Description = "Please Select Folder for File Save";
            this.folderBrowserDialog_Export.ShowNewFolderButton = false;
            // 
            // Form_ExportEvent
            // 
            this.AcceptButton = this.button_Export;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button_Cancel;
            this.ClientSize = new System.Drawing.Size(544, 307);
            this.Controls.Add(this.groupBox_ActionType);
            this.Controls.Add(this.groupBox_Format);
            this.Controls.Add(this.groupBox_Export);
            this.Controls.Add(this.button_Cancel);
            this.Controls.Add(this.button_Export);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form_ExportEvent";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Export Event Manager Database";
            this.groupBox_Export.ResumeLayout(false);
            this.groupBox_Export.PerformLayout();
            this.groupBox_Format.ResumeLayout(false);
            this.groupBox_Format.PerformLayout();
            this.groupBox_ActionType.ResumeLayout(false);
            this.groupBox_ActionType.PerformLayout();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Opens on the full layout with every action type checked, as set in InitializeComponent.
        /// </summary>
        public Form_ExportEvent()
        {
            InitializeComponent();
            // Setting this raises CheckedChanged, which enables the action types (full layout).
            radioButton_Full.Checked = true;
        }

        /// <summary>
        /// The previous font is put back in finally, even if ShowDialog throws, and before the
        /// using block disposes the language font, so the form is not left holding a disposed font.
        /// </summary>
        protected void ShowExportEventDialog()
        {
            Font p = this.Font;
            using (Font font = ManagedLibrary.SetLanguageCulture_Direct())
            {
                this.Font = font;
                try
                {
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
        /// Unchecking Full when Simple is picked raises this too, so the group follows Full both
        /// ways.
        /// </summary>
        private void radioButton_Full_CheckedChanged(object sender, EventArgs e)
        {
            // The simple layout holds only the alarm of each tag event, so the action types
            // apply to the full layout only.
            groupBox_ActionType.Enabled = radioButton_Full.Checked;
        }

        private void button_Browse_Click(object sender, EventArgs e)
        {
            // Cancelling the folder browser keeps whatever path was typed.
            if (folderBrowserDialog_Export.ShowDialog() == DialogResult.OK)
            {
                textBox_SaveIn.Text = folderBrowserDialog_Export.SelectedPath;
            }
        }

        private void button_Export_Click(object sender, EventArgs e)
        {
            // Trimmed, so a box of only spaces counts as empty in ValidateExport.
            string savePath = textBox_SaveIn.Text.Trim();
            string fileName = textBox_FileName.Text.Trim();
            bool isSimple = radioButton_Simple.Checked;
            // The eleven flags are positional and must follow the parameter order of
            // ExportEventActionTypeArgs; they are read even for the simple layout, where the group
            // is disabled.
            ExportEventActionTypeArgs actionTypeArgs = new ExportEventActionTypeArgs(checkBox_Alarm.Checked, checkBox_Tag.Checked
                , checkBox_TagCopy.Checked, checkBox_Sound.Checked, checkBox_ScreenCapture.Checked, checkBox_Mail.Checked
                , checkBox_FTP.Checked, checkBox_Backlight.Checked, checkBox_ScreenChange.Checked, checkBox_MessageBox.Checked
                , checkBox_Math.Checked);
            Export(savePath, fileName, isSimple, actionTypeArgs);
        }

        /// <summary>
        /// The checks of the tag export dialog (Form_ExportTag), in its order: folder, file name,
        /// file name validity, folder existence (created when the user agrees), overwrite of an
        /// existing file that is not locked. A failure shows its message and focuses the box.
        /// </summary>
        private bool ValidateExport(string savePath, string fileName)
        {
            // Without the library no message can be shown, so the check fails silently and the
            // dialog stays open.
            if (_manageLIB == null)
            {
                return false;
            }

            if (savePath.Length <= 0)
            {
                _manageLIB.ErrorMessageBox_OK((short)410);
                // CanFocus is false for a hidden or disabled box, so Focus is tried only where it
                // can work.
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
            // The library returns the message code for the problem it finds, so this one branch
            // covers every rejected name.
            if (ManagedLibrary.IsInvalidFileName(fileName, out errorCode))
            {
                _manageLIB.ErrorMessageBox_OK(errorCode);
                if (textBox_FileName.CanFocus)
                {
                    textBox_FileName.Focus();
                }
                return false;
            }

            // Any exception from checking or creating the folder, such as an invalid path or
            // denied access, is reported with the folder appended.
            try
            {
                if (!Directory.Exists(savePath))
                {
                    if (_manageLIB.MessageBox_OKCancel("STRING", (short)10492) != DialogResult.OK)
                    {
                        if (textBox_SaveIn.CanFocus)
                        {
                            textBox_SaveIn.Focus();
                        }
                        return false;
                    }
                    // Creates any missing parent folders as well.
                    Directory.CreateDirectory(savePath);
                }
            }
            catch
            {
                string message = _manageLIB.EZH_LoadString("PPG Error", _manageLIB.GetErrorNumber((ushort)305));
                message += " " + savePath;
                _manageLIB.ErrorMessageBox_OK(message);
                if (textBox_SaveIn.CanFocus)
                {
                    textBox_SaveIn.Focus();
                }
                return false;
            }

            // Built with XLS to match the type Export passes; folder Out and name EventManager
            // give Out\EventManager.xls.
            string filePath = ExportBase.GetSavePath(savePath, fileName, ExportBase.ExportFileType.XLS);
            if (File.Exists(filePath))
            {
                if (_manageLIB.MessageBox_OKCancel(_manageLIB.EZH_LoadString("STRING", (ushort)10446)
                    , _manageLIB.EZH_LoadString("STRING", (ushort)10447)) != DialogResult.OK)
                {
                    // Declining the overwrite leaves the dialog open without focusing a box.
                    return false;
                }
                try
                {
                    // Opened without sharing as a probe: a file held by another program throws.
                    FileStream fs = File.Open(filePath, FileMode.Open, FileAccess.ReadWrite, FileShare.None);
                    // FileMode.Open leaves the content untouched; the stream is closed at once
                    // because it only probes access.
                    fs.Close();
                }
                catch
                {
                    _manageLIB.ErrorMessageBox_OK((short)409);
                    return false;
                }
            }

            return true;
        }

        private void Export(string savePath, string fileName, bool isSimple, ExportEventActionTypeArgs actionTypeArgs)
        {
            if (!ValidateExport(savePath, fileName))
            {
                return;
            }

            bool result = false;
            // The event sheet is always an Excel workbook.
            using (Manage_ExportEvent manager = new Manage_ExportEvent(_manageLIB))
            {
                // Runs inside using, so the manager is disposed before the dialog closes, and also
                // if Export throws.
                result = manager.Export(savePath, fileName, ExportBase.ExportFileType.XLS, isSimple, actionTypeArgs);
            }

            // Closes the dialog on success and on failure; a failed check above leaves it open.
            DialogResult = result ? DialogResult.OK : DialogResult.Cancel;
        }
    }
}
