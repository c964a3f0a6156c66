namespace Manage_PropertyList
{
    partial class UIArrayItemEditForm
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
            this.button_OK = new System.Windows.Forms.Button();
            this.button_Cancel = new System.Windows.Forms.Button();
            this.listView_ItemList = new System.Windows.Forms.ListView();
            this.columnHeader_No = new System.Windows.Forms.ColumnHeader();
            this.columnHeader_Item = new System.Windows.Forms.ColumnHeader();
            this.uiPropertyGrid_Editor = new Manage_PropertyList.UIPropertyGrid();
            this.button_Add = new System.Windows.Forms.Button();
            this.button_Delete = new System.Windows.Forms.Button();
            this.button_Up = new System.Windows.Forms.Button();
            this.button_Down = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // button_OK
            // 
            this.button_OK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button_OK.Location = new System.Drawing.Point(303, 335);
            this.button_OK.Name = "button_OK";
            this.button_OK.Size = new System.Drawing.Size(75, 23);
            this.button_OK.TabIndex = 0;
            this.button_OK.Text = "OK";
            this.button_OK.UseVisualStyleBackColor = true;
            this.button_OK.Click += new System.EventHandler(this.button_OK_Click);
            // 
            // button_Cancel
            // 
            this.button_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button_Cancel.Location = new System.Drawing.Point(384, 335);
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.Size = new System.Drawing.Size(75, 23);
            this.button_Cancel.TabIndex = 1;
            this.button_Cancel.Text = "Cancel";
            this.button_Cancel.UseVisualStyleBackColor = true;
            // 
            // listView_ItemList
            // 
            this.listView_ItemList.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)));
            this.listView_ItemList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader_No,
            this.columnHeader_Item});
            this.listView_ItemList.FullRowSelect = true;
            this.listView_ItemList.GridLines = true;
            this.listView_ItemList.HideSelection = false;
            this.listView_ItemList.Location = new System.Drawing.Point(12, 23);
            this.listView_ItemList.Name = "listView_ItemList";
            this.listView_ItemList.Size = new System.Drawing.Size(182, 299);
            this.listView_ItemList.TabIndex = 2;
            this.listView_ItemList.UseCompatibleStateImageBehavior = false;
            this.listView_ItemList.View = System.Windows.Forms.View.Details;
            this.listView_ItemList.VirtualMode = true;
            this.listView_ItemList.RetrieveVirtualItem += new System.Windows.Forms.RetrieveVirtualItemEventHandler(this.listView_ItemList_RetrieveVirtualItem);
            this.listView_ItemList.SelectedIndexChanged += new System.EventHandler(this.listView_ItemList_SelectedIndexChanged);
            this.listView_ItemList.VirtualItemsSelectionRangeChanged += new System.Windows.Forms.ListViewVirtualItemsSelectionRangeChangedEventHandler(this.listView_ItemList_VirtualItemsSelectionRangeChanged);
            // 
            // columnHeader_No
            // 
            this.columnHeader_No.Text = "No.";
            this.columnHeader_No.Width = 45;
            // 
            // columnHeader_Item
            // 
            this.columnHeader_Item.Text = "Item";
            this.columnHeader_Item.Width = 130;
            // 
            // uiPropertyGrid_Editor
            // 
            this.uiPropertyGrid_Editor.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.uiPropertyGrid_Editor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.uiPropertyGrid_Editor.FilterType = Manage_PropertyList.PropertyElement_Filter.FilterTypeEnum.All;
            this.uiPropertyGrid_Editor.GridMode = Manage_PropertyList.UIPropertyGrid.GridModeEnum.SubWindowMode;
            this.uiPropertyGrid_Editor.IsReadOnly = false;
            this.uiPropertyGrid_Editor.Location = new System.Drawing.Point(200, 23);
            this.uiPropertyGrid_Editor.Name = "uiPropertyGrid_Editor";
            this.uiPropertyGrid_Editor.NameCellWidth = 100;
            this.uiPropertyGrid_Editor.ParentDepthOffset = 0;
            this.uiPropertyGrid_Editor.RowCount = 0;
            this.uiPropertyGrid_Editor.Size = new System.Drawing.Size(254, 299);
            this.uiPropertyGrid_Editor.TabIndex = 3;
            // 
            // button_Add
            // 
            this.button_Add.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.button_Add.Location = new System.Drawing.Point(11, 325);
            this.button_Add.Name = "button_Add";
            this.button_Add.Size = new System.Drawing.Size(55, 23);
            this.button_Add.TabIndex = 4;
            this.button_Add.Text = "Add";
            this.button_Add.UseVisualStyleBackColor = true;
            this.button_Add.Click += new System.EventHandler(this.button_Add_Click);
            // 
            // button_Delete
            // 
            this.button_Delete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.button_Delete.Location = new System.Drawing.Point(70, 325);
            this.button_Delete.Name = "button_Delete";
            this.button_Delete.Size = new System.Drawing.Size(55, 23);
            this.button_Delete.TabIndex = 5;
            this.button_Delete.Text = "Delete";
            this.button_Delete.UseVisualStyleBackColor = true;
            this.button_Delete.Click += new System.EventHandler(this.button_Delete_Click);
            // 
            // button_Up
            // 
            this.button_Up.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.button_Up.Image = global::Manage_PropertyList.Properties.Resources.ActionList_Up;
            this.button_Up.Location = new System.Drawing.Point(133, 325);
            this.button_Up.Name = "button_Up";
            this.button_Up.Size = new System.Drawing.Size(30, 23);
            this.button_Up.TabIndex = 6;
            this.button_Up.UseVisualStyleBackColor = true;
            this.button_Up.Click += new System.EventHandler(this.button_Up_Click);
            // 
            // button_Down
            // 
            this.button_Down.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.button_Down.Image = global::Manage_PropertyList.Properties.Resources.ActionList_Down;
            this.button_Down.Location = new System.Drawing.Point(165, 325);
            this.button_Down.Name = "button_Down";
            this.button_Down.Size = new System.Drawing.Size(30, 23);
            this.button_Down.TabIndex = 7;
            this.button_Down.UseVisualStyleBackColor = true;
            this.button_Down.Click += new System.EventHandler(this.button_Down_Click);
            // 
            // UIArrayItemEditForm
            // 
            this.AcceptButton = this.button_Add;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button_Cancel;
            this.ClientSize = new System.Drawing.Size(466, 365);
            this.Controls.Add(this.button_Down);
            this.Controls.Add(this.button_Up);
            this.Controls.Add(this.button_Delete);
            this.Controls.Add(this.button_Add);
            this.Controls.Add(this.uiPropertyGrid_Editor);
            this.Controls.Add(this.listView_ItemList);
            this.Controls.Add(this.button_Cancel);
            this.Controls.Add(this.button_OK);
            this.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UIArrayItemEditForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "UIArrayItemEditForm";
            this.Load += new System.EventHandler(this.UIArrayItemEditForm_Load);
            this.ResumeLayout(false);

        }

        #endregion

        protected System.Windows.Forms.Button button_OK;
        protected System.Windows.Forms.Button button_Cancel;
        protected System.Windows.Forms.ListView listView_ItemList;
        protected UIPropertyGrid uiPropertyGrid_Editor;
        protected System.Windows.Forms.Button button_Add;
        protected System.Windows.Forms.Button button_Delete;
        protected System.Windows.Forms.Button button_Up;
        protected System.Windows.Forms.Button button_Down;
        protected System.Windows.Forms.ColumnHeader columnHeader_No;
        protected System.Windows.Forms.ColumnHeader columnHeader_Item;
    }
}
