using PPGLIB_Managed;

namespace Manage_ImportExport
{
    partial class Form_ImportLanguage
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form_ImportLanguage));
            this.button_Help = new System.Windows.Forms.Button();
            this.button_Cancel = new System.Windows.Forms.Button();
            this.button_Import = new System.Windows.Forms.Button();
            this.label_FilePath = new System.Windows.Forms.Label();
            this.button_Browse = new System.Windows.Forms.Button();
            this.groupBox_ImportOption = new System.Windows.Forms.GroupBox();
            this.label_ContainHeaderRow = new System.Windows.Forms.Label();
            this.pictureBox_ContainHeaderRow = new System.Windows.Forms.PictureBox();
            this.label_Note = new System.Windows.Forms.Label();
            this.checkBox_ContainHeaderRow = new System.Windows.Forms.CheckBox();
            this.textBox_FilePath = new System.Windows.Forms.TextBox();
            this.openFileDialog_Import = new System.Windows.Forms.OpenFileDialog();
            this.groupBox_ImportOption.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_ContainHeaderRow)).BeginInit();
            this.SuspendLayout();
            // 
            // button_Help
            // 
            this.button_Help.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button_Help.Location = new System.Drawing.Point(366, 205);
            this.button_Help.Name = "button_Help";
            this.button_Help.Size = new System.Drawing.Size(75, 21);
            this.button_Help.TabIndex = 21;
            this.button_Help.Text = "Help";
            this.button_Help.UseVisualStyleBackColor = true;
            this.button_Help.Click += new System.EventHandler(this.button_Help_Click);
            // 
            // button_Cancel
            // 
            this.button_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button_Cancel.Location = new System.Drawing.Point(285, 205);
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.Size = new System.Drawing.Size(75, 21);
            this.button_Cancel.TabIndex = 20;
            this.button_Cancel.Text = "Cancel";
            this.button_Cancel.UseVisualStyleBackColor = true;
            // 
            // button_Import
            // 
            this.button_Import.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button_Import.Location = new System.Drawing.Point(204, 205);
            this.button_Import.Name = "button_Import";
            this.button_Import.Size = new System.Drawing.Size(75, 21);
            this.button_Import.TabIndex = 19;
            this.button_Import.Text = "Import";
            this.button_Import.UseVisualStyleBackColor = true;
            this.button_Import.Click += new System.EventHandler(this.button_Import_Click);
            // 
            // label_FilePath
            // 
            this.label_FilePath.Location = new System.Drawing.Point(12, 17);
            this.label_FilePath.Name = "label_FilePath";
            this.label_FilePath.Size = new System.Drawing.Size(68, 12);
            this.label_FilePath.TabIndex = 24;
            this.label_FilePath.Text = "File Path:";
            this.label_FilePath.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // button_Browse
            // 
            this.button_Browse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.button_Browse.Location = new System.Drawing.Point(416, 12);
            this.button_Browse.Name = "button_Browse";
            this.button_Browse.Size = new System.Drawing.Size(25, 21);
            this.button_Browse.TabIndex = 23;
            this.button_Browse.Text = "...";
            this.button_Browse.UseVisualStyleBackColor = true;
            this.button_Browse.Click += new System.EventHandler(this.button_Browse_Click);
            // 
            // groupBox_ImportOption
            // 
            this.groupBox_ImportOption.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | (System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right))));
            this.groupBox_ImportOption.Controls.Add(this.label_ContainHeaderRow);
            this.groupBox_ImportOption.Controls.Add(this.pictureBox_ContainHeaderRow);
            this.groupBox_ImportOption.Controls.Add(this.label_Note);
            this.groupBox_ImportOption.Controls.Add(this.checkBox_ContainHeaderRow);
            this.groupBox_ImportOption.Location = new System.Drawing.Point(12, 38);
            this.groupBox_ImportOption.Name = "groupBox_ImportOption";
            this.groupBox_ImportOption.Size = new System.Drawing.Size(429, 162);
            this.groupBox_ImportOption.TabIndex = 22;
            this.groupBox_ImportOption.TabStop = false;
            this.groupBox_ImportOption.Text = "Import Option";
            // 
            // label_ContainHeaderRow
            // 
            this.label_ContainHeaderRow.AutoSize = true;
            this.label_ContainHeaderRow.Location = new System.Drawing.Point(47, 36);
            this.label_ContainHeaderRow.Name = "label_ContainHeaderRow";
            this.label_ContainHeaderRow.Size = new System.Drawing.Size(130, 12);
            this.label_ContainHeaderRow.TabIndex = 3;
            this.label_ContainHeaderRow.Text = "1st Row is not imported.";
            // 
            // pictureBox_ContainHeaderRow
            // 
            this.pictureBox_ContainHeaderRow.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBox_ContainHeaderRow.Image = global::Manage_ImportExport.Properties.Resources.Import_ContainHeader_TRUE;
            this.pictureBox_ContainHeaderRow.Location = new System.Drawing.Point(212, 18);
            this.pictureBox_ContainHeaderRow.Name = "pictureBox_ContainHeaderRow";
            this.pictureBox_ContainHeaderRow.Size = new System.Drawing.Size(211, 101);
            this.pictureBox_ContainHeaderRow.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBox_ContainHeaderRow.TabIndex = 4;
            this.pictureBox_ContainHeaderRow.TabStop = false;
            // 
            // label_Note
            // 
            this.label_Note.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label_Note.AutoSize = true;
            this.label_Note.Location = new System.Drawing.Point(31, 130);
            this.label_Note.Name = "label_Note";
            this.label_Note.Size = new System.Drawing.Size(291, 12);
            this.label_Note.TabIndex = 2;
            this.label_Note.Text = "The imported file will overwrite the existing information.";
            // 
            // checkBox_ContainHeaderRow
            // 
            this.checkBox_ContainHeaderRow.AutoSize = true;
            this.checkBox_ContainHeaderRow.Checked = true;
            this.checkBox_ContainHeaderRow.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox_ContainHeaderRow.Location = new System.Drawing.Point(15, 18);
            this.checkBox_ContainHeaderRow.Name = "checkBox_ContainHeaderRow";
            this.checkBox_ContainHeaderRow.Size = new System.Drawing.Size(182, 16);
            this.checkBox_ContainHeaderRow.TabIndex = 2;
            this.checkBox_ContainHeaderRow.Text = "My file contains a Header Row";
            this.checkBox_ContainHeaderRow.UseVisualStyleBackColor = true;
            this.checkBox_ContainHeaderRow.CheckedChanged += new System.EventHandler(this.checkBox_ContainHeaderRow_CheckedChanged);
            // 
            // textBox_FilePath
            // 
            this.textBox_FilePath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBox_FilePath.Location = new System.Drawing.Point(86, 14);
            this.textBox_FilePath.Name = "textBox_FilePath";
            this.textBox_FilePath.Size = new System.Drawing.Size(324, 19);
            this.textBox_FilePath.TabIndex = 25;
            // 
            // openFileDialog_Import
            // 
            this.openFileDialog_Import.Filter = "Excel File Format(*.xls)|*.xls";
            // 
            // Form_ImportLanguage
            // 
            this.AcceptButton = this.button_Import;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button_Cancel;
            this.ClientSize = new System.Drawing.Size(453, 237);
            this.Controls.Add(this.textBox_FilePath);
            this.Controls.Add(this.label_FilePath);
            this.Controls.Add(this.button_Browse);
            this.Controls.Add(this.groupBox_ImportOption);
            this.Controls.Add(this.button_Help);
            this.Controls.Add(this.button_Cancel);
            this.Controls.Add(this.button_Import);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form_ImportLanguage";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Import Language Edit";
            this.Load += new System.EventHandler(this.Form_ImportLanguage_Load);
            this.groupBox_ImportOption.ResumeLayout(false);
            this.groupBox_ImportOption.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_ContainHeaderRow)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        protected System.Windows.Forms.Button button_Help;
        protected System.Windows.Forms.Button button_Cancel;
        protected System.Windows.Forms.Button button_Import;
        private System.Windows.Forms.Label label_FilePath;
        private System.Windows.Forms.Button button_Browse;
        private System.Windows.Forms.GroupBox groupBox_ImportOption;
        private System.Windows.Forms.PictureBox pictureBox_ContainHeaderRow;
        private System.Windows.Forms.Label label_ContainHeaderRow;
        private System.Windows.Forms.CheckBox checkBox_ContainHeaderRow;
        private System.Windows.Forms.TextBox textBox_FilePath;
        private System.Windows.Forms.OpenFileDialog openFileDialog_Import;
        private System.Windows.Forms.Label label_Note;
        private ManagedLibrary _manageLIB;
    }
}
