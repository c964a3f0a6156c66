/*
 * Shows a caller-supplied PropertyElementGroup in a sub-window property grid, sizes the form to
 * the visible rows when it loads, and closes with OK only after the group's Verify passes.
 * ShowSetAssociatedPropertiesDialog stores the library and group, binds the group to the grid, and
 * points the library's Win32Window at this form for the whole modal loop, restoring the old window
 * afterwards. OnLoad then calls FitToRows, which reads the grid's cell height and the group's
 * rows. On Dispose the rows of the group's whole element tree are released.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using PPGLIB_Managed;

namespace Manage_PropertyList
{
    /// <summary>
    /// Set Associated Properties: edits the rows of a property group (the caller's copy of the
    /// group whose values depend on a tag or a type just chosen) in a property grid of its own.
    /// OK verifies the group (the failing row is selected and its error shown) and closes; the
    /// caller then takes the values over. Cancel closes and the copy is dropped.
    /// </summary>
    public class Form_SetAssociatedProperties : Form
    {
        #region フィールド
        /// <summary>
        /// GridWidth sets the bottom panel and client width and places both buttons; the row limits
        /// clamp FitToRows; ButtonAreaHeight is the bottom panel height.
        /// </summary>
        private const int GridWidth = 360;
        private const int NameWidthPercent = 45;
        private const int MinVisibleRows = 3;
        private const int MaxVisibleRows = 20;
        private const int ButtonAreaHeight = 40;

        private System.ComponentModel.IContainer components = null;
        private UIPropertyGrid uiPropertyGrid_Associated;
        private Panel panel_Bottom;
        private Button button_OK;
        private Button button_Cancel;

        private ManagedLibrary _manageLIB = null;
        /// <summary>
        /// Stays null until ShowSetAssociatedPropertiesDialog sets it, and OnLoad and the OK
        /// handler skip their work while it is null.
        /// </summary>
        private PropertyElementGroup _group = null;
        #endregion

        #region コンストラクタ
        public Form_SetAssociatedProperties()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
                // 行 (セルとそのエディタ) はこのダイアログのもの。グループの値は呼び出し元が読み終えている
                if (_group != null)
                {
                    ReleaseRows(_group.RootElement);
                    _group = null;
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Depth-first: each element's row is released before those of its children, down the whole
        /// tree.
        /// </summary>
        private void ReleaseRows(PropertyElement element)
        {
            element.ReleaseRow();
            foreach (PropertyElement child in element.Children)
            {
                ReleaseRows(child);
            }
        }

        private void InitializeComponent()
        {
            this.uiPropertyGrid_Associated = new UIPropertyGrid();
            this.panel_Bottom = new Panel();
            this.button_OK = new Button();
            this.button_Cancel = new Button();
            this.panel_Bottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // uiPropertyGrid_Associated
            // 
            this.uiPropertyGrid_Associated.BorderStyle = BorderStyle.FixedSingle;
            this.uiPropertyGrid_Associated.Dock = DockStyle.Fill;
            this.uiPropertyGrid_Associated.FilterType = PropertyElement_Filter.FilterTypeEnum.All;
            this.uiPropertyGrid_Associated.GridMode = UIPropertyGrid.GridModeEnum.SubWindowMode;
            this.uiPropertyGrid_Associated.IsReadOnly = false;
            this.uiPropertyGrid_Associated.Name = "uiPropertyGrid_Associated";
            this.uiPropertyGrid_Associated.ParentDepthOffset = 0;
            this.uiPropertyGrid_Associated.RowCount = 0;
            this.uiPropertyGrid_Associated.TabIndex = 0;
            // 
            // panel_Bottom
            // 
            this.panel_Bottom.Controls.Add(this.button_OK);
            this.panel_Bottom.Controls.Add(this.button_Cancel);
            this.panel_Bottom.Dock = DockStyle.Bottom;
            this.panel_Bottom.Name = "panel_Bottom";
            this.panel_Bottom.Size = new Size(GridWidth + 24, ButtonAreaHeight);
            this.panel_Bottom.TabIndex = 1;
            // 
            // button_OK
            // 
            this.button_OK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.button_OK.Location = new Point(GridWidth - 144, 8);
            this.button_OK.Name = "button_OK";
            this.button_OK.Size = new Size(75, 23);
            this.button_OK.TabIndex = 0;
            this.button_OK.Text = "OK";
            this.button_OK.UseVisualStyleBackColor = true;
            this.button_OK.Click += new EventHandler(this.button_OK_Click);
            // 
            // button_Cancel
            // 
            this.button_Cancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.button_Cancel.DialogResult = DialogResult.Cancel;
            this.button_Cancel.Location = new Point(GridWidth - 63, 8);
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.Size = new Size(75, 23);
            this.button_Cancel.TabIndex = 1;
            this.button_Cancel.Text = "Cancel";
            this.button_Cancel.UseVisualStyleBackColor = true;
            // 
            // Form_SetAssociatedProperties
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.CancelButton = this.button_Cancel;
            this.ClientSize = new Size(GridWidth + 24, 200 + ButtonAreaHeight + 12);
            this.Controls.Add(this.uiPropertyGrid_Associated);
            this.Controls.Add(this.panel_Bottom);
            this.Font = ManagedLibrary.SetLanguageCulture_Direct();
            this.FormBorderStyle = FormBorderStyle.Sizable;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new Size(260, 160);
            this.Name = "Form_SetAssociatedProperties";
            this.Padding = new Padding(12, 12, 12, 0);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Set Associated Properties";
            this.panel_Bottom.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        #region 表示
        /// <summary>
        /// Shows the rows of group (which the caller has defined and linked to its source) and
        /// returns OK only after the group's values pass its Verify.
        /// </summary>
        public DialogResult ShowSetAssociatedPropertiesDialog(ManagedLibrary library, PropertyElementGroup group, IWin32Window owner)
        {
            _manageLIB = library;
            _group = group;
            if (_manageLIB == null || _group == null)
            {
                return DialogResult.Cancel;
            }

            // 値はグループが DuplicateFrom から読み込み、行を作る
            uiPropertyGrid_Associated.SetItemsContainer(_group);

            // エラーメッセージをこのダイアログの上に出す
            IWin32Window orgWin32Window = _manageLIB.Win32Window;
            // The finally block restores the previous window even if ShowDialog throws.
            _manageLIB.Win32Window = this;
            try
            {
                return ShowDialog(owner);
            }
            finally
            {
                _manageLIB.Win32Window = orgWin32Window;
            }
        }

        //表示される行が収まる高さにする (行の高さはグリッドのフォントで決まるので、表示の直前に合わせる)
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (_group != null)
            {
                FitToRows();
            }
        }

        private void FitToRows()
        {
            int visibleRows = 0;
            foreach (PropertyGridRow row in _group.GridRows)
            {
                if (row.ExpandParent && row.IsRowVisible)
                {
                    ++visibleRows;
                }
            }
            // Clamped to 3..20 rows: 1 visible row gives 3, and 25 give 20.
            visibleRows = Math.Max(MinVisibleRows, Math.Min(visibleRows, MaxVisibleRows));

            Size border = uiPropertyGrid_Associated.Size - uiPropertyGrid_Associated.ClientSize;
            // Example: 5 rows of ValueCellHeight 20 with a 2-pixel border gives 5*20 + 2 + 2 =
            // 104, and the client height becomes 104 + 12 (padding) + 40 (button panel) = 156.
            int gridHeight = visibleRows * uiPropertyGrid_Associated.ValueCellHeight + border.Height + 2;
            ClientSize = new Size(ClientSize.Width, gridHeight + Padding.Vertical + panel_Bottom.Height);
            // Integer percentage: a grid client width of 358 gives 358*45/100 = 161 pixels for the
            // name column.
            uiPropertyGrid_Associated.NameCellWidth = uiPropertyGrid_Associated.ClientSize.Width * NameWidthPercent / 100;
        }
        #endregion

        #region イベント
        private void button_OK_Click(object sender, EventArgs e)
        {
            if (_group != null && !_group.Verify(true))
            {
                // 失敗した行が選択されている
                return;
            }

            // Setting DialogResult on a modal form closes it; with no group OK closes without
            // verifying.
            DialogResult = DialogResult.OK;
        }
        #endregion
    }
}
