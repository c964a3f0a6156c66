namespace Manage_PropertyList
{
	partial class UIPropertyGrid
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

		#region Component Designer generated code

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.dataGridView_Grid = new System.Windows.Forms.DataGridView();
			this.Column_Name = new Manage_PropertyList.DataGridViewValueColumn();
			this.Column_Value = new Manage_PropertyList.DataGridViewValueColumn();
			this.timer_PullDown = new System.Windows.Forms.Timer(this.components);
			this.dataGridViewValueColumn1 = new Manage_PropertyList.DataGridViewValueColumn();
			this.dataGridViewValueColumn2 = new Manage_PropertyList.DataGridViewValueColumn();
			this.dataGridViewValueColumn3 = new Manage_PropertyList.DataGridViewValueColumn();
			this.dataGridViewValueColumn4 = new Manage_PropertyList.DataGridViewValueColumn();
			((System.ComponentModel.ISupportInitialize)(this.dataGridView_Grid)).BeginInit();
			this.SuspendLayout();
			// 
			// dataGridView_Grid
			// 
			this.dataGridView_Grid.AllowUserToAddRows = false;
			this.dataGridView_Grid.AllowUserToDeleteRows = false;
			this.dataGridView_Grid.AllowUserToResizeRows = false;
			this.dataGridView_Grid.BackgroundColor = System.Drawing.SystemColors.Window;
			this.dataGridView_Grid.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.dataGridView_Grid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dataGridView_Grid.ColumnHeadersVisible = false;
			this.dataGridView_Grid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
			this.Column_Name,
			this.Column_Value});
			this.dataGridView_Grid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dataGridView_Grid.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))));
			this.dataGridView_Grid.Location = new System.Drawing.Point(0, 0);
			this.dataGridView_Grid.MultiSelect = false;
			this.dataGridView_Grid.Name = "dataGridView_Grid";
			this.dataGridView_Grid.RowHeadersVisible = false;
			this.dataGridView_Grid.RowTemplate.Height = 19;
			this.dataGridView_Grid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.dataGridView_Grid.Size = new System.Drawing.Size(198, 398);
			this.dataGridView_Grid.TabIndex = 0;
			this.dataGridView_Grid.VirtualMode = true;
			this.dataGridView_Grid.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView_Grid_CellClick);
			this.dataGridView_Grid.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView_Grid_CellContentClick);
			this.dataGridView_Grid.CellContentDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView_Grid_CellContentDoubleClick);
			this.dataGridView_Grid.CellMouseMove += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridView_Grid_CellMouseMove);
			this.dataGridView_Grid.CellMouseUp += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridView_Grid_CellMouseUp);
			this.dataGridView_Grid.CellToolTipTextNeeded += new System.Windows.Forms.DataGridViewCellToolTipTextNeededEventHandler(this.dataGridView_Grid_CellToolTipTextNeeded);
			this.dataGridView_Grid.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dataGridView_Grid_CellValidating);
			this.dataGridView_Grid.CellValueNeeded += new System.Windows.Forms.DataGridViewCellValueEventHandler(this.dataGridView_Grid_CellValueNeeded);
			this.dataGridView_Grid.ColumnWidthChanged += new System.Windows.Forms.DataGridViewColumnEventHandler(this.dataGridView_Grid_ColumnWidthChanged);
			this.dataGridView_Grid.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dataGridView_Grid_DataError);
			this.dataGridView_Grid.RowEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView_Grid_RowEnter);
			this.dataGridView_Grid.Scroll += new System.Windows.Forms.ScrollEventHandler(this.dataGridView_Grid_Scroll);
			this.dataGridView_Grid.SelectionChanged += new System.EventHandler(this.dataGridView_Grid_SelectionChanged);
			this.dataGridView_Grid.Paint += new System.Windows.Forms.PaintEventHandler(this.dataGridView_Grid_Paint);
			this.dataGridView_Grid.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dataGridView_Grid_KeyDown);
			this.dataGridView_Grid.MouseHover += new System.EventHandler(this.dataGridView_Grid_MouseHover);
			this.dataGridView_Grid.Validating += new System.ComponentModel.CancelEventHandler(this.dataGridView_Grid_Validating);
			// 
			// Column_Name
			// 
			this.Column_Name.HeaderText = "Name";
			this.Column_Name.Name = "Column_Name";
			this.Column_Name.ReadOnly = true;
			// 
			// Column_Value
			// 
			this.Column_Value.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.Column_Value.HeaderText = "Value";
			this.Column_Value.Name = "Column_Value";
			this.Column_Value.ReadOnly = true;
			this.Column_Value.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			// 
			// timer_PullDown
			// 
			this.timer_PullDown.Interval = 500;
			this.timer_PullDown.Tick += new System.EventHandler(this.timer_PullDown_Tick);
			// 
			// dataGridViewValueColumn1
			// 
			this.dataGridViewValueColumn1.HeaderText = "Name";
			this.dataGridViewValueColumn1.Name = "dataGridViewValueColumn1";
			this.dataGridViewValueColumn1.ReadOnly = true;
			// 
			// dataGridViewValueColumn2
			// 
			this.dataGridViewValueColumn2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.dataGridViewValueColumn2.HeaderText = "Value";
			this.dataGridViewValueColumn2.Name = "dataGridViewValueColumn2";
			this.dataGridViewValueColumn2.ReadOnly = true;
			// 
			// dataGridViewValueColumn3
			// 
			this.dataGridViewValueColumn3.HeaderText = "Name";
			this.dataGridViewValueColumn3.Name = "dataGridViewValueColumn3";
			this.dataGridViewValueColumn3.ReadOnly = true;
			// 
			// dataGridViewValueColumn4
			// 
			this.dataGridViewValueColumn4.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.dataGridViewValueColumn4.HeaderText = "Value";
			this.dataGridViewValueColumn4.Name = "dataGridViewValueColumn4";
			this.dataGridViewValueColumn4.ReadOnly = true;
			// 
			// UIPropertyGrid
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.Controls.Add(this.dataGridView_Grid);
			this.Name = "UIPropertyGrid";
			this.Size = new System.Drawing.Size(198, 398);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.UIPropertyGrid_MouseDown);
			((System.ComponentModel.ISupportInitialize)(this.dataGridView_Grid)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.DataGridView dataGridView_Grid;
		private DataGridViewValueColumn dataGridViewValueColumn1;
		private DataGridViewValueColumn dataGridViewValueColumn2;
		private DataGridViewValueColumn dataGridViewValueColumn3;
		private DataGridViewValueColumn dataGridViewValueColumn4;
		private System.Windows.Forms.Timer timer_PullDown;
		private DataGridViewValueColumn Column_Name;
		private DataGridViewValueColumn Column_Value;
	}
}
