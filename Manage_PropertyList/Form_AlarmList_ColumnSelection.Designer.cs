namespace Manage_PropertyList
{
    partial class Form_AlarmList_ColumnSelection
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.groupBox_ColumnSelection_Count = new System.Windows.Forms.GroupBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.checkBox_CountColumn_AlarmNo = new System.Windows.Forms.CheckBox();
            this.checkBox_CountColumn_Cursol = new System.Windows.Forms.CheckBox();
            this.groupBox_ColumnSelection = new System.Windows.Forms.GroupBox();
            this.label_Border = new System.Windows.Forms.Label();
            this.listView_Column = new System.Windows.Forms.ListView();
            this.columnHeader_Main = new System.Windows.Forms.ColumnHeader();
            this.button_Column_Down = new System.Windows.Forms.Button();
            this.button_Column_Up = new System.Windows.Forms.Button();
            this.button_OK = new System.Windows.Forms.Button();
            this.button_Cancel = new System.Windows.Forms.Button();
            this.groupBox_ColumnSelection_Count.SuspendLayout();
            this.groupBox_ColumnSelection.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox_ColumnSelection_Count
            // 
            this.groupBox_ColumnSelection_Count.Controls.Add(this.label4);
            this.groupBox_ColumnSelection_Count.Controls.Add(this.label3);
            this.groupBox_ColumnSelection_Count.Controls.Add(this.checkBox_CountColumn_AlarmNo);
            this.groupBox_ColumnSelection_Count.Controls.Add(this.checkBox_CountColumn_Cursol);
            this.groupBox_ColumnSelection_Count.ForeColor = System.Drawing.Color.Blue;
            this.groupBox_ColumnSelection_Count.Location = new System.Drawing.Point(194, 156);
            this.groupBox_ColumnSelection_Count.Name = "groupBox_ColumnSelection_Count";
            this.groupBox_ColumnSelection_Count.Size = new System.Drawing.Size(235, 206);
            this.groupBox_ColumnSelection_Count.TabIndex = 6;
            this.groupBox_ColumnSelection_Count.TabStop = false;
            this.groupBox_ColumnSelection_Count.Text = "Column Selection";
            this.groupBox_ColumnSelection_Count.Visible = false;
            // 
            // label4
            // 
            this.label4.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label4.Location = new System.Drawing.Point(17, 108);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(198, 44);
            this.label4.TabIndex = 5;
            this.label4.Text = "Alarm Count and Message Column are always shown in Alarm Count Mode.";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label3.Location = new System.Drawing.Point(17, 90);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(33, 13);
            this.label3.TabIndex = 4;
            this.label3.Text = "Note:";
            // 
            // checkBox_CountColumn_AlarmNo
            // 
            this.checkBox_CountColumn_AlarmNo.AutoSize = true;
            this.checkBox_CountColumn_AlarmNo.Checked = true;
            this.checkBox_CountColumn_AlarmNo.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox_CountColumn_AlarmNo.ForeColor = System.Drawing.SystemColors.ControlText;
            this.checkBox_CountColumn_AlarmNo.Location = new System.Drawing.Point(15, 47);
            this.checkBox_CountColumn_AlarmNo.Name = "checkBox_CountColumn_AlarmNo";
            this.checkBox_CountColumn_AlarmNo.Size = new System.Drawing.Size(69, 17);
            this.checkBox_CountColumn_AlarmNo.TabIndex = 1;
            this.checkBox_CountColumn_AlarmNo.Text = "Alarm No";
            this.checkBox_CountColumn_AlarmNo.UseVisualStyleBackColor = true;
            // 
            // checkBox_CountColumn_Cursol
            // 
            this.checkBox_CountColumn_Cursol.AutoSize = true;
            this.checkBox_CountColumn_Cursol.Checked = true;
            this.checkBox_CountColumn_Cursol.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox_CountColumn_Cursol.ForeColor = System.Drawing.SystemColors.ControlText;
            this.checkBox_CountColumn_Cursol.Location = new System.Drawing.Point(15, 22);
            this.checkBox_CountColumn_Cursol.Name = "checkBox_CountColumn_Cursol";
            this.checkBox_CountColumn_Cursol.Size = new System.Drawing.Size(80, 17);
            this.checkBox_CountColumn_Cursol.TabIndex = 0;
            this.checkBox_CountColumn_Cursol.Text = "Cursor Icon";
            this.checkBox_CountColumn_Cursol.UseVisualStyleBackColor = true;
            // 
            // groupBox_ColumnSelection
            // 
            this.groupBox_ColumnSelection.Controls.Add(this.label_Border);
            this.groupBox_ColumnSelection.Controls.Add(this.listView_Column);
            this.groupBox_ColumnSelection.Controls.Add(this.button_Column_Down);
            this.groupBox_ColumnSelection.Controls.Add(this.button_Column_Up);
            this.groupBox_ColumnSelection.ForeColor = System.Drawing.Color.Blue;
            this.groupBox_ColumnSelection.Location = new System.Drawing.Point(3, 3);
            this.groupBox_ColumnSelection.Name = "groupBox_ColumnSelection";
            this.groupBox_ColumnSelection.Size = new System.Drawing.Size(235, 206);
            this.groupBox_ColumnSelection.TabIndex = 5;
            this.groupBox_ColumnSelection.TabStop = false;
            this.groupBox_ColumnSelection.Text = "Column Selection && Order";
            // 
            // label_Border
            // 
            this.label_Border.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label_Border.Location = new System.Drawing.Point(9, 82);
            this.label_Border.Name = "label_Border";
            this.label_Border.Size = new System.Drawing.Size(199, 13);
            this.label_Border.TabIndex = 2;
            this.label_Border.Visible = false;
            // 
            // listView_Column
            // 
            this.listView_Column.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listView_Column.CheckBoxes = true;
            this.listView_Column.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader_Main});
            this.listView_Column.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.listView_Column.HideSelection = false;
            this.listView_Column.Location = new System.Drawing.Point(6, 25);
            this.listView_Column.MultiSelect = false;
            this.listView_Column.Name = "listView_Column";
            this.listView_Column.Size = new System.Drawing.Size(188, 175);
            this.listView_Column.TabIndex = 3;
            this.listView_Column.UseCompatibleStateImageBehavior = false;
            this.listView_Column.View = System.Windows.Forms.View.Details;
            this.listView_Column.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.listView_Column_ItemCheck);
            this.listView_Column.SelectedIndexChanged += new System.EventHandler(this.listView_Column_SelectedIndexChanged);
            // 
            // columnHeader_Main
            // 
            this.columnHeader_Main.Width = 148;
            // 
            // button_Column_Down
            // 
            this.button_Column_Down.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.button_Column_Down.Enabled = false;
            this.button_Column_Down.ForeColor = System.Drawing.SystemColors.ControlText;
            this.button_Column_Down.Image = global::Manage_PropertyList.Properties.Resources.ActionList_Down;
            this.button_Column_Down.Location = new System.Drawing.Point(200, 100);
            this.button_Column_Down.Name = "button_Column_Down";
            this.button_Column_Down.Size = new System.Drawing.Size(28, 30);
            this.button_Column_Down.TabIndex = 2;
            this.button_Column_Down.UseVisualStyleBackColor = true;
            this.button_Column_Down.Click += new System.EventHandler(this.button_Column_Down_Click);
            // 
            // button_Column_Up
            // 
            this.button_Column_Up.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.button_Column_Up.Enabled = false;
            this.button_Column_Up.ForeColor = System.Drawing.SystemColors.ControlText;
            this.button_Column_Up.Image = global::Manage_PropertyList.Properties.Resources.ActionList_Up;
            this.button_Column_Up.Location = new System.Drawing.Point(200, 46);
            this.button_Column_Up.Name = "button_Column_Up";
            this.button_Column_Up.Size = new System.Drawing.Size(28, 30);
            this.button_Column_Up.TabIndex = 1;
            this.button_Column_Up.UseVisualStyleBackColor = true;
            this.button_Column_Up.Click += new System.EventHandler(this.button_Column_Up_Click);
            // 
            // button_OK
            // 
            this.button_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.button_OK.Location = new System.Drawing.Point(82, 216);
            this.button_OK.Name = "button_OK";
            this.button_OK.Size = new System.Drawing.Size(75, 25);
            this.button_OK.TabIndex = 7;
            this.button_OK.Text = "OK";
            this.button_OK.UseVisualStyleBackColor = true;
            this.button_OK.Click += new System.EventHandler(this.button_OK_Click);
            // 
            // button_Cancel
            // 
            this.button_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button_Cancel.Location = new System.Drawing.Point(163, 216);
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.Size = new System.Drawing.Size(75, 25);
            this.button_Cancel.TabIndex = 8;
            this.button_Cancel.Text = "Cancel";
            this.button_Cancel.UseVisualStyleBackColor = true;
            // 
            // Form_AlarmList_ColumnSelection
            // 
            this.AcceptButton = this.button_OK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button_Cancel;
            this.ClientSize = new System.Drawing.Size(245, 247);
            this.Controls.Add(this.button_Cancel);
            this.Controls.Add(this.button_OK);
            this.Controls.Add(this.groupBox_ColumnSelection_Count);
            this.Controls.Add(this.groupBox_ColumnSelection);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form_AlarmList_ColumnSelection";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Alarm List Column Selection";
            this.groupBox_ColumnSelection_Count.ResumeLayout(false);
            this.groupBox_ColumnSelection_Count.PerformLayout();
            this.groupBox_ColumnSelection.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox_ColumnSelection_Count;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.CheckBox checkBox_CountColumn_AlarmNo;
        private System.Windows.Forms.CheckBox checkBox_CountColumn_Cursol;
        private System.Windows.Forms.GroupBox groupBox_ColumnSelection;
        private System.Windows.Forms.Label label_Border;
        private System.Windows.Forms.ListView listView_Column;
        private System.Windows.Forms.ColumnHeader columnHeader_Main;
        private System.Windows.Forms.Button button_Column_Down;
        private System.Windows.Forms.Button button_Column_Up;
        private System.Windows.Forms.Button button_OK;
        private System.Windows.Forms.Button button_Cancel;
    }
}
