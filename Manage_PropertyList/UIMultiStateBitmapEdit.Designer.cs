namespace Manage_PropertyList
{
    partial class UIMultiStateBitmapEdit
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.groupBox_BasedOn = new System.Windows.Forms.GroupBox();
            this.radioButton_ImageNo = new System.Windows.Forms.RadioButton();
            this.radioButton_BitNo = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox_DataFormat = new System.Windows.Forms.GroupBox();
            this.radioButton_Octal = new System.Windows.Forms.RadioButton();
            this.radioButton_Decimal = new System.Windows.Forms.RadioButton();
            this.label2 = new System.Windows.Forms.Label();
            this.columnHeader_Preview = new System.Windows.Forms.ColumnHeader();
            this.imageList_Preview = new System.Windows.Forms.ImageList(this.components);
            this.uiSplitButton_Add = new PPGLIB_Managed.UISplitButton();
            this.contextMenuStrip_Add = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.diskToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.symbolFactoryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.clipboardToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.timer_SymbolFactory = new System.Windows.Forms.Timer(this.components);
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.pictureBox_Preview = new System.Windows.Forms.PictureBox();
            this.groupBox_BasedOn.SuspendLayout();
            this.groupBox_DataFormat.SuspendLayout();
            this.contextMenuStrip_Add.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_Preview)).BeginInit();
            this.SuspendLayout();
            // 
            // button_OK
            // 
            this.button_OK.Location = new System.Drawing.Point(356, 473);
            // 
            // button_Cancel
            // 
            this.button_Cancel.Location = new System.Drawing.Point(437, 473);
            // 
            // listView_ItemList
            // 
            this.listView_ItemList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listView_ItemList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader_Preview});
            this.listView_ItemList.Location = new System.Drawing.Point(12, 188);
            this.listView_ItemList.Size = new System.Drawing.Size(235, 279);
            this.listView_ItemList.SmallImageList = this.imageList_Preview;
            // 
            // uiPropertyGrid_Editor
            // 
            this.uiPropertyGrid_Editor.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.uiPropertyGrid_Editor.Location = new System.Drawing.Point(253, 188);
            this.uiPropertyGrid_Editor.ParentDepthOffset = 1;
            this.uiPropertyGrid_Editor.Size = new System.Drawing.Size(254, 200);
            // 
            // button_Add
            // 
            this.button_Add.Location = new System.Drawing.Point(269, 473);
            this.button_Add.Visible = false;
            // 
            // button_Delete
            // 
            this.button_Delete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.button_Delete.Location = new System.Drawing.Point(96, 159);
            this.button_Delete.Size = new System.Drawing.Size(78, 25);
            // 
            // button_Up
            // 
            this.button_Up.Location = new System.Drawing.Point(12, 470);
            // 
            // button_Down
            // 
            this.button_Down.Location = new System.Drawing.Point(44, 470);
            // 
            // columnHeader_No
            // 
            this.columnHeader_No.Width = 65;
            // 
            // columnHeader_Item
            // 
            this.columnHeader_Item.Text = "Note";
            this.columnHeader_Item.Width = 100;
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
            this.groupBox_BasedOn.Size = new System.Drawing.Size(495, 66);
            this.groupBox_BasedOn.TabIndex = 8;
            this.groupBox_BasedOn.TabStop = false;
            this.groupBox_BasedOn.Text = "Image";
            // 
            // radioButton_ImageNo
            // 
            this.radioButton_ImageNo.AutoSize = true;
            this.radioButton_ImageNo.Location = new System.Drawing.Point(208, 40);
            this.radioButton_ImageNo.Name = "radioButton_ImageNo";
            this.radioButton_ImageNo.Size = new System.Drawing.Size(100, 17);
            this.radioButton_ImageNo.TabIndex = 2;
            this.radioButton_ImageNo.TabStop = true;
            this.radioButton_ImageNo.Text = "Image Number";
            this.radioButton_ImageNo.UseVisualStyleBackColor = true;
            this.radioButton_ImageNo.CheckedChanged += new System.EventHandler(this.radioButton_BitNo_CheckedChanged);
            // 
            // radioButton_BitNo
            // 
            this.radioButton_BitNo.AutoSize = true;
            this.radioButton_BitNo.Location = new System.Drawing.Point(208, 17);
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
            this.label1.Size = new System.Drawing.Size(170, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Displayed Images are Based on";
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
            this.groupBox_DataFormat.Size = new System.Drawing.Size(495, 66);
            this.groupBox_DataFormat.TabIndex = 9;
            this.groupBox_DataFormat.TabStop = false;
            this.groupBox_DataFormat.Text = "Data Format";
            // 
            // radioButton_Octal
            // 
            this.radioButton_Octal.AutoSize = true;
            this.radioButton_Octal.Location = new System.Drawing.Point(208, 40);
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
            this.radioButton_Decimal.Location = new System.Drawing.Point(208, 17);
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
            this.label2.Size = new System.Drawing.Size(170, 13);
            this.label2.TabIndex = 0;
            this.label2.Text = "Bits are Represented in";
            this.label2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // columnHeader_Preview
            // 
            this.columnHeader_Preview.Text = "Preview";
            this.columnHeader_Preview.Width = 70;
            // 
            // imageList_Preview
            // 
            this.imageList_Preview.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
            this.imageList_Preview.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList_Preview.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // uiSplitButton_Add
            // 
            this.uiSplitButton_Add.Alignment = System.Drawing.StringAlignment.Center;
            this.uiSplitButton_Add.ButtonText = "Add";
            this.uiSplitButton_Add.DropDown = this.contextMenuStrip_Add;
            this.uiSplitButton_Add.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.uiSplitButton_Add.LineAlignment = System.Drawing.StringAlignment.Center;
            this.uiSplitButton_Add.Location = new System.Drawing.Point(12, 159);
            this.uiSplitButton_Add.Name = "uiSplitButton_Add";
            this.uiSplitButton_Add.Size = new System.Drawing.Size(78, 25);
            this.uiSplitButton_Add.TabIndex = 10;
            this.uiSplitButton_Add.ButtonClick += new System.EventHandler(this.uiSplitButton_Add_ButtonClick);
            // 
            // contextMenuStrip_Add
            // 
            this.contextMenuStrip_Add.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.diskToolStripMenuItem,
            this.symbolFactoryToolStripMenuItem,
            this.clipboardToolStripMenuItem});
            this.contextMenuStrip_Add.Name = "contextMenuStrip1";
            this.contextMenuStrip_Add.Size = new System.Drawing.Size(180, 70);
            // 
            // diskToolStripMenuItem
            // 
            this.diskToolStripMenuItem.Name = "diskToolStripMenuItem";
            this.diskToolStripMenuItem.Size = new System.Drawing.Size(179, 22);
            this.diskToolStripMenuItem.Text = "Disk...";
            this.diskToolStripMenuItem.Click += new System.EventHandler(this.diskToolStripMenuItem_Click);
            // 
            // symbolFactoryToolStripMenuItem
            // 
            this.symbolFactoryToolStripMenuItem.Name = "symbolFactoryToolStripMenuItem";
            this.symbolFactoryToolStripMenuItem.Size = new System.Drawing.Size(179, 22);
            this.symbolFactoryToolStripMenuItem.Text = "Symbol Factory...";
            this.symbolFactoryToolStripMenuItem.Click += new System.EventHandler(this.symbolFactoryToolStripMenuItem_Click);
            // 
            // clipboardToolStripMenuItem
            // 
            this.clipboardToolStripMenuItem.Name = "clipboardToolStripMenuItem";
            this.clipboardToolStripMenuItem.Size = new System.Drawing.Size(179, 22);
            this.clipboardToolStripMenuItem.Text = "Clipboard...";
            this.clipboardToolStripMenuItem.Click += new System.EventHandler(this.clipboardToolStripMenuItem_Click);
            // 
            // timer_SymbolFactory
            // 
            this.timer_SymbolFactory.Interval = 200;
            this.timer_SymbolFactory.Tick += new System.EventHandler(this.timer_SymbolFactory_Tick);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.pictureBox_Preview);
            this.groupBox1.Location = new System.Drawing.Point(253, 389);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(254, 78);
            this.groupBox1.TabIndex = 11;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Preview";
            // 
            // pictureBox_Preview
            // 
            this.pictureBox_Preview.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pictureBox_Preview.Location = new System.Drawing.Point(97, 13);
            this.pictureBox_Preview.Name = "pictureBox_Preview";
            this.pictureBox_Preview.Size = new System.Drawing.Size(60, 60);
            this.pictureBox_Preview.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox_Preview.TabIndex = 0;
            this.pictureBox_Preview.TabStop = false;
            // 
            // UIMultiStateBitmapEdit
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(519, 503);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.uiSplitButton_Add);
            this.Controls.Add(this.groupBox_DataFormat);
            this.Controls.Add(this.groupBox_BasedOn);
            this.Name = "UIMultiStateBitmapEdit";
            this.Text = "Edit Multi-State Bitmap";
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
            this.Controls.SetChildIndex(this.uiSplitButton_Add, 0);
            this.Controls.SetChildIndex(this.groupBox1, 0);
            this.groupBox_BasedOn.ResumeLayout(false);
            this.groupBox_BasedOn.PerformLayout();
            this.groupBox_DataFormat.ResumeLayout(false);
            this.groupBox_DataFormat.PerformLayout();
            this.contextMenuStrip_Add.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_Preview)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.GroupBox groupBox_BasedOn;
        private System.Windows.Forms.RadioButton radioButton_ImageNo;
        private System.Windows.Forms.RadioButton radioButton_BitNo;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox groupBox_DataFormat;
        private System.Windows.Forms.RadioButton radioButton_Octal;
        private System.Windows.Forms.RadioButton radioButton_Decimal;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ImageList imageList_Preview;
        protected System.Windows.Forms.ColumnHeader columnHeader_Preview;
        private PPGLIB_Managed.UISplitButton uiSplitButton_Add;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip_Add;
        private System.Windows.Forms.ToolStripMenuItem diskToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem symbolFactoryToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem clipboardToolStripMenuItem;
        protected System.Windows.Forms.Timer timer_SymbolFactory;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.PictureBox pictureBox_Preview;
    }
}
