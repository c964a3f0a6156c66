namespace Manage_PropertyList
{
    partial class UIMultiStateIndicatorEdit
    {
        /// <summary>
        /// 必要なデザイナ変数です。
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

        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox_BasedOn = new System.Windows.Forms.GroupBox();
            this.radioButton_ImageNo = new System.Windows.Forms.RadioButton();
            this.radioButton_BitNo = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox_DataFormat = new System.Windows.Forms.GroupBox();
            this.radioButton_Octal = new System.Windows.Forms.RadioButton();
            this.radioButton_Decimal = new System.Windows.Forms.RadioButton();
            this.label2 = new System.Windows.Forms.Label();
            this.columnHeader_TextColor = new System.Windows.Forms.ColumnHeader();
            this.columnHeader_TextBlink = new System.Windows.Forms.ColumnHeader();
            this.columnHeader_BackColor = new System.Windows.Forms.ColumnHeader();
            this.columnHeader_BackBlink = new System.Windows.Forms.ColumnHeader();
            this.columnHeader_Log = new System.Windows.Forms.ColumnHeader();
            this.columnHeader_TextSize = new System.Windows.Forms.ColumnHeader();
            this.comboBox_Language = new System.Windows.Forms.ComboBox();
            this.label_Language = new System.Windows.Forms.Label();
            this.groupBox_BasedOn.SuspendLayout();
            this.groupBox_DataFormat.SuspendLayout();
            this.SuspendLayout();
            // 
            // button_OK
            // 
            this.button_OK.Location = new System.Drawing.Point(403, 441);
            // 
            // button_Cancel
            // 
            this.button_Cancel.Location = new System.Drawing.Point(484, 441);
            // 
            // listView_ItemList
            // 
            this.listView_ItemList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listView_ItemList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader_TextColor,
            this.columnHeader_TextBlink,
            this.columnHeader_BackColor,
            this.columnHeader_BackBlink,
            this.columnHeader_Log,
            this.columnHeader_TextSize});
            this.listView_ItemList.Location = new System.Drawing.Point(12, 188);
            this.listView_ItemList.Size = new System.Drawing.Size(282, 240);
            // 
            // uiPropertyGrid_Editor
            // 
            this.uiPropertyGrid_Editor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.uiPropertyGrid_Editor.Location = new System.Drawing.Point(300, 188);
            this.uiPropertyGrid_Editor.ParentDepthOffset = 1;
            this.uiPropertyGrid_Editor.Size = new System.Drawing.Size(254, 240);
            // 
            // button_Add
            // 
            this.button_Add.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.button_Add.Location = new System.Drawing.Point(12, 159);
            this.button_Add.Size = new System.Drawing.Size(78, 23);
            // 
            // button_Delete
            // 
            this.button_Delete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.button_Delete.Location = new System.Drawing.Point(96, 159);
            this.button_Delete.Size = new System.Drawing.Size(78, 23);
            // 
            // button_Up
            // 
            this.button_Up.Location = new System.Drawing.Point(12, 434);
            // 
            // button_Down
            // 
            this.button_Down.Location = new System.Drawing.Point(44, 434);
            // 
            // columnHeader_No
            // 
            this.columnHeader_No.Width = 65;
            // 
            // columnHeader_Item
            // 
            this.columnHeader_Item.Text = "Message";
            this.columnHeader_Item.Width = 120;
            // 
            // groupBox_BasedOn
            // 
            this.groupBox_BasedOn.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox_BasedOn.Controls.Add(this.radioButton_ImageNo);
            this.groupBox_BasedOn.Controls.Add(this.radioButton_BitNo);
            this.groupBox_BasedOn.Controls.Add(this.label1);
            this.groupBox_BasedOn.Location = new System.Drawing.Point(12, 12);
            this.groupBox_BasedOn.Name = "groupBox_BasedOn";
            this.groupBox_BasedOn.Size = new System.Drawing.Size(542, 66);
            this.groupBox_BasedOn.TabIndex = 8;
            this.groupBox_BasedOn.TabStop = false;
            this.groupBox_BasedOn.Text = "Messages";
            // 
            // radioButton_ImageNo
            // 
            this.radioButton_ImageNo.AutoSize = true;
            this.radioButton_ImageNo.Location = new System.Drawing.Point(213, 40);
            this.radioButton_ImageNo.Name = "radioButton_ImageNo";
            this.radioButton_ImageNo.Size = new System.Drawing.Size(114, 17);
            this.radioButton_ImageNo.TabIndex = 2;
            this.radioButton_ImageNo.TabStop = true;
            this.radioButton_ImageNo.Text = "Message Number";
            this.radioButton_ImageNo.UseVisualStyleBackColor = true;
            this.radioButton_ImageNo.CheckedChanged += new System.EventHandler(this.radioButton_BitNo_CheckedChanged);
            // 
            // radioButton_BitNo
            // 
            this.radioButton_BitNo.AutoSize = true;
            this.radioButton_BitNo.Location = new System.Drawing.Point(213, 17);
            this.radioButton_BitNo.Name = "radioButton_BitNo";
            this.radioButton_BitNo.Size = new System.Drawing.Size(83, 17);
            this.radioButton_BitNo.TabIndex = 1;
            this.radioButton_BitNo.TabStop = true;
            this.radioButton_BitNo.Text = "Bit Number";
            this.radioButton_BitNo.UseVisualStyleBackColor = true;
            this.radioButton_BitNo.CheckedChanged += new System.EventHandler(this.radioButton_BitNo_CheckedChanged);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(19, 19);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(185, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Displayed Messages are Based on";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // groupBox_DataFormat
            // 
            this.groupBox_DataFormat.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox_DataFormat.Controls.Add(this.radioButton_Octal);
            this.groupBox_DataFormat.Controls.Add(this.radioButton_Decimal);
            this.groupBox_DataFormat.Controls.Add(this.label2);
            this.groupBox_DataFormat.Location = new System.Drawing.Point(12, 84);
            this.groupBox_DataFormat.Name = "groupBox_DataFormat";
            this.groupBox_DataFormat.Size = new System.Drawing.Size(542, 66);
            this.groupBox_DataFormat.TabIndex = 9;
            this.groupBox_DataFormat.TabStop = false;
            this.groupBox_DataFormat.Text = "Data Format";
            // 
            // radioButton_Octal
            // 
            this.radioButton_Octal.AutoSize = true;
            this.radioButton_Octal.Location = new System.Drawing.Point(213, 40);
            this.radioButton_Octal.Name = "radioButton_Octal";
            this.radioButton_Octal.Size = new System.Drawing.Size(113, 17);
            this.radioButton_Octal.TabIndex = 2;
            this.radioButton_Octal.TabStop = true;
            this.radioButton_Octal.Text = "Octal Numbering";
            this.radioButton_Octal.UseVisualStyleBackColor = true;
            this.radioButton_Octal.CheckedChanged += new System.EventHandler(this.radioButton_Decimal_CheckedChanged);
            // 
            // radioButton_Decimal
            // 
            this.radioButton_Decimal.AutoSize = true;
            this.radioButton_Decimal.Location = new System.Drawing.Point(213, 17);
            this.radioButton_Decimal.Name = "radioButton_Decimal";
            this.radioButton_Decimal.Size = new System.Drawing.Size(126, 17);
            this.radioButton_Decimal.TabIndex = 1;
            this.radioButton_Decimal.TabStop = true;
            this.radioButton_Decimal.Text = "Decimal Numbering";
            this.radioButton_Decimal.UseVisualStyleBackColor = true;
            this.radioButton_Decimal.CheckedChanged += new System.EventHandler(this.radioButton_Decimal_CheckedChanged);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(19, 19);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(185, 13);
            this.label2.TabIndex = 0;
            this.label2.Text = "Bits are Represented in";
            this.label2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // columnHeader_TextColor
            // 
            this.columnHeader_TextColor.Text = "Text Color";
            // 
            // columnHeader_TextBlink
            // 
            this.columnHeader_TextBlink.Text = "Text Blink";
            // 
            // columnHeader_BackColor
            // 
            this.columnHeader_BackColor.Text = "BG Color";
            // 
            // columnHeader_BackBlink
            // 
            this.columnHeader_BackBlink.Text = "BG Blink";
            // 
            // columnHeader_Log
            // 
            this.columnHeader_Log.Text = "Log";
            this.columnHeader_Log.Width = 40;
            // 
            // columnHeader_TextSize
            // 
            this.columnHeader_TextSize.Text = "Text Size";
            // 
            // comboBox_Language
            // 
            this.comboBox_Language.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBox_Language.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_Language.FormattingEnabled = true;
            this.comboBox_Language.Location = new System.Drawing.Point(433, 161);
            this.comboBox_Language.Name = "comboBox_Language";
            this.comboBox_Language.Size = new System.Drawing.Size(121, 21);
            this.comboBox_Language.TabIndex = 10;
            this.comboBox_Language.SelectedIndexChanged += new System.EventHandler(this.comboBox_Language_SelectedIndexChanged);
            // 
            // label_Language
            // 
            this.label_Language.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label_Language.AutoSize = true;
            this.label_Language.Location = new System.Drawing.Point(369, 164);
            this.label_Language.Name = "label_Language";
            this.label_Language.Size = new System.Drawing.Size(61, 13);
            this.label_Language.TabIndex = 11;
            this.label_Language.Text = "Language:";
            // 
            // UIMultiStateIndicatorEdit
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(566, 471);
            this.Controls.Add(this.label_Language);
            this.Controls.Add(this.comboBox_Language);
            this.Controls.Add(this.groupBox_DataFormat);
            this.Controls.Add(this.groupBox_BasedOn);
            this.Name = "UIMultiStateIndicatorEdit";
            this.Text = "Edit Multi-State Indicator";
            this.Controls.SetChildIndex(this.button_OK, 0);
            this.Controls.SetChildIndex(this.button_Cancel, 0);
            this.Controls.SetChildIndex(this.listView_ItemList, 0);
            this.Controls.SetChildIndex(this.uiPropertyGrid_Editor, 0);
            this.Controls.SetChildIndex(this.button_Add, 0);
            this.Controls.SetChildIndex(this.button_Delete, 0);
            this.Controls.SetChildIndex(this.button_Up, 0);
            this.Controls.SetChildIndex(this.button_Down, 0);
            this.Controls.SetChildIndex(this.groupBox_BasedOn, 0);
            this.Controls.SetChildIndex(this.groupBox_DataFormat, 0);
            this.Controls.SetChildIndex(this.comboBox_Language, 0);
            this.Controls.SetChildIndex(this.label_Language, 0);
            this.groupBox_BasedOn.ResumeLayout(false);
            this.groupBox_BasedOn.PerformLayout();
            this.groupBox_DataFormat.ResumeLayout(false);
            this.groupBox_DataFormat.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox_BasedOn;
        private System.Windows.Forms.RadioButton radioButton_ImageNo;
        private System.Windows.Forms.RadioButton radioButton_BitNo;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox groupBox_DataFormat;
        private System.Windows.Forms.RadioButton radioButton_Octal;
        private System.Windows.Forms.RadioButton radioButton_Decimal;
        private System.Windows.Forms.Label label2;
        protected System.Windows.Forms.ColumnHeader columnHeader_TextColor;
        private System.Windows.Forms.ColumnHeader columnHeader_TextBlink;
        private System.Windows.Forms.ColumnHeader columnHeader_BackColor;
        private System.Windows.Forms.ColumnHeader columnHeader_BackBlink;
        private System.Windows.Forms.ColumnHeader columnHeader_Log;
        private System.Windows.Forms.ColumnHeader columnHeader_TextSize;
        private System.Windows.Forms.ComboBox comboBox_Language;
        private System.Windows.Forms.Label label_Language;
    }
}
