namespace Manage_PropertyList
{
    partial class Form_ScreenSelectorScreen
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox_ScreenList = new System.Windows.Forms.GroupBox();
            this.listBox_Available = new System.Windows.Forms.ListBox();
            this.button_Down = new System.Windows.Forms.Button();
            this.button_Up = new System.Windows.Forms.Button();
            this.listBox_Current = new System.Windows.Forms.ListBox();
            this.label_Current = new System.Windows.Forms.Label();
            this.label_Avaible = new System.Windows.Forms.Label();
            this.button_DeleteAll = new System.Windows.Forms.Button();
            this.button_AddAll = new System.Windows.Forms.Button();
            this.button_Delete = new System.Windows.Forms.Button();
            this.button_Add = new System.Windows.Forms.Button();
            this.checkBox_SelectAll = new System.Windows.Forms.CheckBox();
            this.button_OK = new System.Windows.Forms.Button();
            this.button_Cancel = new System.Windows.Forms.Button();
            this.groupBox_ScreenList.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox_ScreenList
            // 
            this.groupBox_ScreenList.Controls.Add(this.listBox_Available);
            this.groupBox_ScreenList.Controls.Add(this.button_Down);
            this.groupBox_ScreenList.Controls.Add(this.button_Up);
            this.groupBox_ScreenList.Controls.Add(this.listBox_Current);
            this.groupBox_ScreenList.Controls.Add(this.label_Current);
            this.groupBox_ScreenList.Controls.Add(this.label_Avaible);
            this.groupBox_ScreenList.Controls.Add(this.button_DeleteAll);
            this.groupBox_ScreenList.Controls.Add(this.button_AddAll);
            this.groupBox_ScreenList.Controls.Add(this.button_Delete);
            this.groupBox_ScreenList.Controls.Add(this.button_Add);
            this.groupBox_ScreenList.Controls.Add(this.checkBox_SelectAll);
            this.groupBox_ScreenList.ForeColor = System.Drawing.Color.Blue;
            this.groupBox_ScreenList.Location = new System.Drawing.Point(12, 12);
            this.groupBox_ScreenList.Name = "groupBox_ScreenList";
            this.groupBox_ScreenList.Size = new System.Drawing.Size(496, 370);
            this.groupBox_ScreenList.TabIndex = 1;
            this.groupBox_ScreenList.TabStop = false;
            this.groupBox_ScreenList.Text = "Screen List";
            // 
            // listBox_Available
            // 
            this.listBox_Available.FormattingEnabled = true;
            this.listBox_Available.Location = new System.Drawing.Point(6, 48);
            this.listBox_Available.Name = "listBox_Available";
            this.listBox_Available.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.listBox_Available.Size = new System.Drawing.Size(190, 290);
            this.listBox_Available.TabIndex = 11;
            // 
            // button_Down
            // 
            this.button_Down.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.button_Down.ForeColor = System.Drawing.Color.Black;
            this.button_Down.Image = global::Manage_PropertyList.Properties.Resources.ActionList_Down;
            this.button_Down.Location = new System.Drawing.Point(441, 342);
            this.button_Down.Name = "button_Down";
            this.button_Down.Size = new System.Drawing.Size(40, 25);
            this.button_Down.TabIndex = 10;
            this.button_Down.UseVisualStyleBackColor = true;
            this.button_Down.Click += new System.EventHandler(this.button_Down_Click);
            // 
            // button_Up
            // 
            this.button_Up.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.button_Up.ForeColor = System.Drawing.Color.Black;
            this.button_Up.Image = global::Manage_PropertyList.Properties.Resources.ActionList_Up;
            this.button_Up.Location = new System.Drawing.Point(398, 342);
            this.button_Up.Name = "button_Up";
            this.button_Up.Size = new System.Drawing.Size(40, 25);
            this.button_Up.TabIndex = 9;
            this.button_Up.UseVisualStyleBackColor = true;
            this.button_Up.Click += new System.EventHandler(this.button_Up_Click);
            // 
            // listBox_Current
            // 
            this.listBox_Current.FormattingEnabled = true;
            this.listBox_Current.Location = new System.Drawing.Point(303, 48);
            this.listBox_Current.Name = "listBox_Current";
            this.listBox_Current.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.listBox_Current.Size = new System.Drawing.Size(190, 290);
            this.listBox_Current.TabIndex = 8;
            // 
            // label_Current
            // 
            this.label_Current.AutoSize = true;
            this.label_Current.ForeColor = System.Drawing.Color.Black;
            this.label_Current.Location = new System.Drawing.Point(338, 32);
            this.label_Current.Name = "label_Current";
            this.label_Current.Size = new System.Drawing.Size(120, 13);
            this.label_Current.TabIndex = 6;
            this.label_Current.Text = "Current Screen Buttons:";
            // 
            // label_Avaible
            // 
            this.label_Avaible.AutoSize = true;
            this.label_Avaible.ForeColor = System.Drawing.Color.Black;
            this.label_Avaible.Location = new System.Drawing.Point(36, 32);
            this.label_Avaible.Name = "label_Avaible";
            this.label_Avaible.Size = new System.Drawing.Size(129, 13);
            this.label_Avaible.TabIndex = 5;
            this.label_Avaible.Text = "Available Screen Buttons:";
            // 
            // button_DeleteAll
            // 
            this.button_DeleteAll.ForeColor = System.Drawing.Color.Black;
            this.button_DeleteAll.Location = new System.Drawing.Point(204, 256);
            this.button_DeleteAll.Name = "button_DeleteAll";
            this.button_DeleteAll.Size = new System.Drawing.Size(88, 23);
            this.button_DeleteAll.TabIndex = 4;
            this.button_DeleteAll.Text = "<- Delete All";
            this.button_DeleteAll.UseVisualStyleBackColor = true;
            this.button_DeleteAll.Click += new System.EventHandler(this.button_DeleteAll_Click);
            // 
            // button_AddAll
            // 
            this.button_AddAll.ForeColor = System.Drawing.Color.Black;
            this.button_AddAll.Location = new System.Drawing.Point(204, 224);
            this.button_AddAll.Name = "button_AddAll";
            this.button_AddAll.Size = new System.Drawing.Size(88, 23);
            this.button_AddAll.TabIndex = 3;
            this.button_AddAll.Text = "Add All ->";
            this.button_AddAll.UseVisualStyleBackColor = true;
            this.button_AddAll.Click += new System.EventHandler(this.button_AddAll_Click);
            // 
            // button_Delete
            // 
            this.button_Delete.ForeColor = System.Drawing.Color.Black;
            this.button_Delete.Location = new System.Drawing.Point(204, 128);
            this.button_Delete.Name = "button_Delete";
            this.button_Delete.Size = new System.Drawing.Size(88, 23);
            this.button_Delete.TabIndex = 2;
            this.button_Delete.Text = "<- Delete";
            this.button_Delete.UseVisualStyleBackColor = true;
            this.button_Delete.Click += new System.EventHandler(this.button_Delete_Click);
            // 
            // button_Add
            // 
            this.button_Add.ForeColor = System.Drawing.Color.Black;
            this.button_Add.Location = new System.Drawing.Point(204, 96);
            this.button_Add.Name = "button_Add";
            this.button_Add.Size = new System.Drawing.Size(88, 23);
            this.button_Add.TabIndex = 1;
            this.button_Add.Text = "Add ->";
            this.button_Add.UseVisualStyleBackColor = true;
            this.button_Add.Click += new System.EventHandler(this.button_Add_Click);
            // 
            // checkBox_SelectAll
            // 
            this.checkBox_SelectAll.AutoSize = true;
            this.checkBox_SelectAll.ForeColor = System.Drawing.Color.Black;
            this.checkBox_SelectAll.Location = new System.Drawing.Point(194, 13);
            this.checkBox_SelectAll.Name = "checkBox_SelectAll";
            this.checkBox_SelectAll.Size = new System.Drawing.Size(107, 17);
            this.checkBox_SelectAll.TabIndex = 0;
            this.checkBox_SelectAll.Text = "Select All Screen";
            this.checkBox_SelectAll.UseVisualStyleBackColor = true;
            this.checkBox_SelectAll.CheckedChanged += new System.EventHandler(this.checkBox_SelectAll_CheckedChanged);
            // 
            // button_OK
            // 
            this.button_OK.Location = new System.Drawing.Point(354, 386);
            this.button_OK.Name = "button_OK";
            this.button_OK.Size = new System.Drawing.Size(75, 23);
            this.button_OK.TabIndex = 2;
            this.button_OK.Text = "OK";
            this.button_OK.UseVisualStyleBackColor = true;
            this.button_OK.Click += new System.EventHandler(this.button_OK_Click);
            // 
            // button_Cancel
            // 
            this.button_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button_Cancel.Location = new System.Drawing.Point(434, 386);
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.Size = new System.Drawing.Size(75, 23);
            this.button_Cancel.TabIndex = 3;
            this.button_Cancel.Text = "Cancel";
            this.button_Cancel.UseVisualStyleBackColor = true;
            // 
            // Form_ScreenSelectorScreen
            // 
            this.AcceptButton = this.button_OK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button_Cancel;
            this.ClientSize = new System.Drawing.Size(515, 413);
            this.Controls.Add(this.button_Cancel);
            this.Controls.Add(this.button_OK);
            this.Controls.Add(this.groupBox_ScreenList);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form_ScreenSelectorScreen";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Select Screens";
            this.Load += new System.EventHandler(this.Form_ScreenSelectorScreen_Load);
            this.groupBox_ScreenList.ResumeLayout(false);
            this.groupBox_ScreenList.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.GroupBox groupBox_ScreenList;
        private System.Windows.Forms.ListBox listBox_Available;
        private System.Windows.Forms.Button button_Down;
        private System.Windows.Forms.Button button_Up;
        private System.Windows.Forms.ListBox listBox_Current;
        private System.Windows.Forms.Label label_Current;
        private System.Windows.Forms.Label label_Avaible;
        private System.Windows.Forms.Button button_DeleteAll;
        private System.Windows.Forms.Button button_AddAll;
        private System.Windows.Forms.Button button_Delete;
        private System.Windows.Forms.Button button_Add;
        private System.Windows.Forms.CheckBox checkBox_SelectAll;
        private System.Windows.Forms.Button button_OK;
        private System.Windows.Forms.Button button_Cancel;
    }
}
