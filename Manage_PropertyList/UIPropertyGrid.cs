/*
 * Shows a list of property rows in a two-column, virtual-mode DataGridView whose rows come from a
 * PropertyGridItemsContainer. SetItemsContainer or ReloadGrid has the container load its values
 * and build its rows. SetPropertyGridRows then copies them into _Rows, numbers them, finds the
 * frozen filter row and, in MainMode, collapses the children of unexpanded parents. RefreshGrid
 * then sizes the grid and sets each row's visibility. The grid asks for each cell through
 * CellValueNeeded, which returns the row's cell objects, so _Rows[i] must always match grid row i.
 * Clicks and the Enter key check the row's edit type and its permissions, then run ShowEditorExec,
 * which toggles a value, fires a button or opens an edit control. PaintGrid draws grid lines in
 * the empty space below the last row.
 */
#pragma warning disable 0108
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using System.Drawing;
using PPGLIB_Managed;

namespace Manage_PropertyList
{
	#region public class UIPropertyGrid

	public partial class UIPropertyGrid : UserControl
	{
		/// <summary>
		/// Owned by this control: it is disposed when a new container replaces it or when Clear
		/// runs.
		/// </summary>
		protected PropertyGridItemsContainer _ItemsContainer;
		/// <summary>
		/// Position i holds the row shown at grid row i; SetPropertyGridRows also writes i into
		/// each row's RowIndex, and every handler indexes this list with the grid's row index.
		/// </summary>
		protected List<PropertyGridRow> _Rows = new List<PropertyGridRow>();

		#region public UIPropertyGrid()

		public UIPropertyGrid()
		{
			InitializeComponent();

			// DoubleBuffered is not public on DataGridView, so it is set through reflection; the
			// grid then paints through an off-screen buffer.
			dataGridView_Grid.GetType().InvokeMember(
				"DoubleBuffered",
				BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.SetProperty,
				null,
				dataGridView_Grid,
				new object[] { true }
			);

			// Static and taken from the row height, so the last grid created sets it for all; with
			// the 19-pixel row template it is 18.
			PropertyGridCell.ButtonWidth = dataGridView_Grid.RowTemplate.Height - 1;


			this.FrozenRow = -1;
			this.FilterType = PropertyElement_Filter.FilterTypeEnum.All;
			this.IsReadOnly = false;
			// Static copy of IconHeight (19 - 4 = 15 with the designer's row height); each new
			// instance overwrites it.
			IconHeight_Static = this.IconHeight;
			ParentDepthOffset = 0;
			IsEditVisible = false;
			// The designer does not wire MouseWheel, so it is subscribed here.
			dataGridView_Grid.MouseWheel += dataGridView_Grid_MouseWheel;
		}
		#endregion // public UIPropertyGrid()

        #region EditType property
        protected bool _IsEditVisible;
        public bool IsEditVisible
        {
            get { return _IsEditVisible; }
            set { _IsEditVisible = value; }
        }
        #endregion // EditType property

        #region event dataGridView_Grid_MouseWheel()
        /// <summary>
        /// While an editor is shown (IsEditVisible), the wheel event is marked handled so the grid
        /// does not scroll beneath the editor.
        /// </summary>
        private void dataGridView_Grid_MouseWheel(object sender, MouseEventArgs e)
		{
			HandledMouseEventArgs hme 
				= (e as HandledMouseEventArgs);
			if ((hme != null) && (IsEditVisible == true))
			{
				hme.Handled = true;
			}
		}
		#endregion // event dataGridView_Grid_MouseWheel()
		
		#region ParentDepthOffset property
		public int ParentDepthOffset { get; set; }
		#endregion // ParentDepthOffset property
		
		#region EALanguage property
		/// <summary>
		/// Returns 0 when no container is set; otherwise it reads the container's value.
		/// </summary>
		public int EALanguage
		{
			get
			{
				if (_ItemsContainer == null)
				{
					return 0;
				}
				return _ItemsContainer.EALanguage;
			}
		}
		#endregion // EALanguage property
		
		#region FilterType property
		public PropertyElement_Filter.FilterTypeEnum FilterType { get; set; }
		#endregion // FilterType property

		#region GridMode property

		/// <summary>
		/// Only MainMode collapses rows whose Expand is false when rows are loaded; SubWindowMode
		/// shows them as the container set them.
		/// </summary>
		public enum GridModeEnum
		{
			MainMode,
			SubWindowMode,		// sub window
		}

		protected GridModeEnum _GridMode = GridModeEnum.MainMode;
		public GridModeEnum GridMode
		{
			get { return _GridMode; }
			set { _GridMode = value; }
		}
		#endregion // GridMode property

		#region IsReadOnly property
		public bool IsReadOnly { get; set; }
		#endregion // IsReadOnly property

		#region ClearRowExec()

		/// <summary>
		/// Empties only the list; the grid keeps its old RowCount until RefreshGrid runs.
		/// </summary>
		protected void ClearRowExec()
		{
			_Rows.Clear();
		}
		#endregion // ClearRowExec()

		#region ReleaseItemContainer()
		/// <summary>
		/// A second call does nothing because the field has been set to null.
		/// </summary>
		protected void ReleaseItemContainer()
		{
			if (_ItemsContainer != null)
			{
				_ItemsContainer.Dispose();
				_ItemsContainer = null;
			}
		}
		#endregion // ReleaseItemContainer()

		#region Clear()

		/// <summary>
		/// Rows go first, then the container; FrozenRow is reset so RefreshGrid freezes nothing,
		/// and RefreshGrid then shrinks the grid to zero rows.
		/// </summary>
		public void Clear()
		{
			ClearRowExec();

			ReleaseItemContainer();

			FrozenRow = -1;
			RefreshGrid();
		}
		#endregion // Clear()

		#region RefreshGrid()

		/// <summary>
		/// Layout is suspended through BeginUpdate, and the finally block always calls EndUpdate,
		/// even when a step throws. A selected row beyond the new count is deselected before
		/// RowCount shrinks.
		/// </summary>
		public void RefreshGrid()
		{
			ManagedLibrary.BeginUpdate(dataGridView_Grid);
			try
			{
				if ((dataGridView_Grid.SelectedRows != null)
					&& (dataGridView_Grid.SelectedRows.Count > 0)
					&& (dataGridView_Grid.SelectedRows[0].Index >= _Rows.Count))
				{
					dataGridView_Grid.SelectedRows[0].Selected = false;
				}
				// So is the current cell (Mono moves it while the rows go, and throws below hidden rows).
				if ((dataGridView_Grid.CurrentCell != null)
					&& (dataGridView_Grid.CurrentCell.RowIndex >= _Rows.Count))
				{
					dataGridView_Grid.CurrentCell = null;
				}

				// In virtual mode, changing RowCount makes the grid request cell values again
				// through CellValueNeeded.
				RowCount = _Rows.Count;

				// -1 means no frozen row; an index outside the new row count is also ignored.
				if ((0 <= FrozenRow) && (FrozenRow < RowCount))
				{
					dataGridView_Grid.Rows[FrozenRow].Frozen = true;
				}

				// A row is shown only when every ancestor is expanded (ExpandParent) and the row
				// itself is visible.
				for (int rowIndex = 0; rowIndex < RowCount; ++rowIndex)
				{
					SetRowVisible(rowIndex);
				}
			}
			finally
			{
				ManagedLibrary.EndUpdate(dataGridView_Grid);
			}
		}
		#endregion // RefreshGrid()

		#region StartSetProperty(), EndSetProperty(), EditClose()

		/// <summary>
		/// These three hooks pass wParam and lParam through unchanged; when a hook is null its
		/// wrapper does nothing.
		/// </summary>
		public delegate void StartSetPropertyDelegate(int wParam, int lParam);
		public StartSetPropertyDelegate StartSetPropertyExec;

		public delegate void EndSetPropertyDelegate(int wParam, int lParam);
		public EndSetPropertyDelegate EndSetPropertyExec;

		public delegate void EditCloseDelegate(int wParam, int lParam);
		public EditCloseDelegate EditCloseExec;

		public void StartSetProperty(int wParam = 0, int lParam = 0)
		{
			if (StartSetPropertyExec != null)
			{
				StartSetPropertyExec(wParam, lParam);
			}
		}

		public void EndSetProperty(int wParam = 0, int lParam = 0)
		{
			if (EndSetPropertyExec != null)
			{
				EndSetPropertyExec(wParam, lParam);
			}
		}

		public void EditClose(int wParam = 0, int lParam = 0)
		{
			if (EditCloseExec != null)
			{
				EditCloseExec(wParam, lParam);
			}
		}
		#endregion // StartSetProperty(), EndSetProperty(), EditClose()

		#region ChangeLanguage()

		public void ChangeLanguage()
		{
			// Passing false reloads the values and rebuilds the rows, so every cell text is built
			// again.
			ReloadGrid(false);		//change language for translate	
		}

		#endregion // ChangeLanguage()

		
		#region GetItemsContainer(), SetItemsContainer(), VerifyContainer()
		public PropertyGridItemsContainer GetItemsContainer()
		{
			return _ItemsContainer;
		}

		/// <summary>
		/// The container must not be null because it is dereferenced. The old container is disposed
		/// first, and the back-reference is set before the reload so the rows can reach this grid.
		/// </summary>
		public void SetItemsContainer(PropertyGridItemsContainer container)
		{
			ReleaseItemContainer();
			_ItemsContainer = container;
			_ItemsContainer.Grid = this;
			ReloadGrid(false);
		}

		public bool VerifyContainer()
		{
			// False when no container is set; otherwise the result of the container's own
			// Verify(true).
			return ((_ItemsContainer != null) && (_ItemsContainer.Verify(true)));
		}
		#endregion // GetItemsContainer(), SetItemsContainer(), VerifyContainer()

		
		#region ReloadGrid()

		/// <summary>
		/// Serializes ReloadGrid, so two reloads never rebuild _Rows at the same time.
		/// </summary>
		protected object lockReload = new Object();

		/// <summary>
		/// With isOmitLoadValue true, the container's values and GridRows are not rebuilt; the grid
		/// still rebuilds _Rows from the existing list and hides the editor flag.
		/// </summary>
		public void ReloadGrid(bool isOmitLoadValue = false /* default value*/)
		{
			lock (lockReload)
			{
				if (_ItemsContainer != null)
				{
					if (!isOmitLoadValue)
					{
						if (_ItemsContainer.IsLoadWhenSetGrid)
						{
							_ItemsContainer.LoadValues();
						}
						_ItemsContainer.UpdateGridRows();
					}
					SetPropertyGridRows(_ItemsContainer.GridRows);
					IsEditVisible = false;
				}
			}
		}
		#endregion // ReloadGrid()

		#region SetPropertyGridRows()

		/// <summary>
		/// Index of the frozen filter row, or -1 when no row is frozen.
		/// </summary>
		protected int FrozenRow { get; set; }

		/// <summary>
		/// Copies the row references into _Rows, so later changes to the container's list show only
		/// after another reload. Each row gets its index, the update handler, a grid back-reference
		/// and an OnLoadToGrid call.
		/// </summary>
		protected void SetPropertyGridRows(List<PropertyGridRow> rows)
		{
			ClearRowExec();

			_Rows.AddRange(rows);
			FrozenRow = -1;
			for (int i = 0; i < _Rows.Count; i++)
			{
				_Rows[i].RowIndex = i;
				_Rows[i].OnGridUpdated += UIPropertyGrid_OnGridUpdated;
				_Rows[i].Grid = this;
				if (_Rows[i].ValueCell != null)
				{
					_Rows[i].ValueCell.OnLoadToGrid();
				}
				// If several filter cells exist, the last one wins. For example, a filter cell at
				// row 2 gives FrozenRow = 2 and marks rows 0, 1 and 2 as frozen cells.
				if ((_Rows[i].NameCell != null) && (_Rows[i].NameCell.IsFilterCell == true))
				{
					FrozenRow = i;
					for (int j = 0; j <= i; j++)
					{
						_Rows[j].NameCell.IsFrozenCell = true;
					}
				}
			}

			// ExpandExec returns how many descendant rows it passed over, so i skips them.
			// Example: row 3 is collapsed, with child A (row 4) and child B (row 5), and B has
			// child C (row 6). The delta is 3, i becomes 6, and the loop goes on at 7.
			if (GridMode == GridModeEnum.MainMode)
			{
				for (int i = 0; i < _Rows.Count; i++)
				{
					if (_Rows[i].Expand == false)
					{
						int delta = ExpandExec(false, i, true);
						i = i + delta;
					}
				}
			}

			RefreshGrid();
		}

		/// <summary>
		/// Repaints only the row that raised the event, and does it at once through Update; a row
		/// whose index is outside the grid is ignored.
		/// </summary>
		void UIPropertyGrid_OnGridUpdated(object sender, EventArgs e)
		{
			PropertyGridRow row = (sender as PropertyGridRow);
			if (row != null)
			{
				if ((0 <= row.RowIndex) && (row.RowIndex < RowCount))
				{
					dataGridView_Grid.InvalidateRow(row.RowIndex);
					dataGridView_Grid.Update();
				}

			}
		}
		#endregion // SetPropertyGridRows()
		
		#region RowCount, NamewWidth, ValueWidth, ValueHeight, IconHeight properties

		/// <summary>
		/// Reads and writes the grid's own count, not _Rows.Count; the two match once RefreshGrid
		/// has run.
		/// </summary>
		public int RowCount
		{
			get
			{
				return dataGridView_Grid.RowCount;
			}
			set
			{
				dataGridView_Grid.RowCount = value;
			}
		}

		public int NameCellWidth
		{
			get
			{
				return Column_Name.Width;
			}
			set
			{
				Column_Name.Width = value;
			}
		}

		public int ValueCellWidth
		{
			get
			{
				return Column_Value.Width;
			}
		}

		public int ValueCellHeight
		{
			get
			{
				return dataGridView_Grid.RowTemplate.Height;
			}
		}

		public int IconHeight
		{
			get
			{
				return (ValueCellHeight - 4);
			}
		}
		public static int IconHeight_Static { get; set; }

		/// <summary>
		/// Only shrinks: the target height is the row height minus 2, and the aspect ratio is kept.
		/// With 19-pixel rows, a 32x32 icon gives a factor of 17/32 and a new 17x17 bitmap. Smaller
		/// icons, and null, are returned as they are.
		/// </summary>
		public Bitmap OffsetIconHeight(Bitmap icon)
		{
			int height = ValueCellHeight - 2;
			if ((icon != null) && (icon.Height > height))
			{
				double factor = (double)height / icon.Height;
				Bitmap newIcon = new Bitmap(icon, (int)(icon.Width * factor), height);
				return newIcon;
			}
			return icon;
		}
		#endregion // RowCount, NamewWidth, ValueWidth, ValueHeight, IconHeight properties

		
		#region event dataGridView_Grid_CellValueNeeded()

		/// <summary>
		/// The value passed to the grid is the cell object itself, not its text. Rows out of range
		/// and other columns get an empty string.
		/// </summary>
		private void dataGridView_Grid_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
		{
			if (e.ColumnIndex == Column_Name.Index)
			{
				if ((0 <= e.RowIndex) && (e.RowIndex < _Rows.Count))
				{
					e.Value = _Rows[e.RowIndex].NameCell;
				}
				else
				{
					e.Value = "";
				}
			}
			else if (e.ColumnIndex == Column_Value.Index)
			{
				if ((0 <= e.RowIndex) && (e.RowIndex < _Rows.Count))
				{
					e.Value = _Rows[e.RowIndex].ValueCell;
				}
				else
				{
					e.Value = "";
				}
			}
			else
			{
				e.Value = "";
			}
		}
		#endregion // event dataGridView_Grid_CellValueNeeded()
		
		#region event dataGridView_Grid_CellToolTipTextNeeded()

		/// <summary>
		/// In the value column an empty value text falls back to the name text; out-of-range rows
		/// and other columns get a single space.
		/// </summary>
		private void dataGridView_Grid_CellToolTipTextNeeded(object sender, DataGridViewCellToolTipTextNeededEventArgs e)
		{
			if (e.ColumnIndex == Column_Name.Index)
			{
				if ((0 <= e.RowIndex) && (e.RowIndex < _Rows.Count))
				{
					e.ToolTipText = _Rows[e.RowIndex].NameCell != null ? _Rows[e.RowIndex].NameCell.Text : "";
				}
				else
				{
					e.ToolTipText = " ";
				}
			}
			else if (e.ColumnIndex == Column_Value.Index)
			{
				if ((0 <= e.RowIndex) && (e.RowIndex < _Rows.Count))
				{
					e.ToolTipText = _Rows[e.RowIndex].ValueCell.Text;
					if (e.ToolTipText.Length <= 0)
					{
						e.ToolTipText = _Rows[e.RowIndex].NameCell.Text;
					}
				}
				else
				{
					e.ToolTipText = " ";
				}
			}
			else
			{
				e.ToolTipText = " ";
			}
		}
		#endregion // dataGridView_Grid_CellToolTipTextNeeded()

		#region RollbackRowSelection()

		/// <summary>
		/// False only while RollbackRowSelection changes the selection, so OnCellClick ignores
		/// clicks raised during that change.
		/// </summary>
		protected bool _RowSelectionValidate = true;

		/// <summary>
		/// Selects the given row and scrolls so that its parent, or the row itself when it has no
		/// parent, is the first row shown. Exceptions from these steps are swallowed, and the
		/// finally block always restores the flag.
		/// </summary>
		public void RollbackRowSelection(int rowIndex)
		{
			if ((0 <= rowIndex) && (rowIndex < RowCount))
			{
				_RowSelectionValidate = false;
				try
				{
					try
					{
						dataGridView_Grid.ClearSelection();
						dataGridView_Grid.Rows[rowIndex].Selected = true;

						int firstDisplayedRowIndex = rowIndex;
						if (_Rows[rowIndex].Parent != null)
						{
							firstDisplayedRowIndex = _Rows[rowIndex].Parent.RowIndex;
						}
						dataGridView_Grid.FirstDisplayedScrollingRowIndex = firstDisplayedRowIndex;
					}
					catch (Exception)
					{
					}
				}
				finally
				{
					_RowSelectionValidate = true;
				}
			}
		}
		#endregion // RollbackRowSelection()

		#region event dataGridView_Grid_DataError()

		/// <summary>
		/// Handling this event, even with an empty body, keeps DataGridView from showing its
		/// default error dialog.
		/// </summary>
		private void dataGridView_Grid_DataError(object sender, DataGridViewDataErrorEventArgs e)
		{
		}
		#endregion // dataGridView_Grid_DataError()

		#region event dataGridView_Grid_CellClick(), dataGridView_Grid_CellContentClick(), dataGridView_Grid_CellMouseUp()

		private void dataGridView_Grid_CellClick(object sender, DataGridViewCellEventArgs e)
		{
			OnCellClick(sender, e.RowIndex, e.ColumnIndex);
		}

		
		private void dataGridView_Grid_CellContentClick(object sender, DataGridViewCellEventArgs e)
		{
		}
		#endregion // dataGridView_Grid_CellClick(), dataGridView_Grid_CellContentClick(), dataGridView_Grid_CellMouseUp()

		private void dataGridView_Grid_CellMouseUp(object sender, DataGridViewCellMouseEventArgs e)
		{
		}
		
		#region OnCellClick()

		/// <summary>
		/// The cell bounds are converted to screen coordinates so they can be compared with
		/// Cursor.Position; PaintGridCellStruct.Init gets those screen bounds, so its hit
		/// rectangles are in screen space too.
		/// </summary>
		private void OnCellClick(object sender, int rowIndex, int columnIndex)
		{
			if (    (0 <= rowIndex) 
				 && (rowIndex < _Rows.Count) 
				 && (_RowSelectionValidate == true)
			   )
			{
				PropertyGridRow row = _Rows[rowIndex];
				Rectangle cellBounds = dataGridView_Grid.RectangleToScreen(
					dataGridView_Grid.GetCellDisplayRectangle(
					columnIndex, rowIndex, true));
				Point mousePosition = Cursor.Position;

				if (columnIndex == Column_Name.Index)
				{
					PaintGridCellStruct paintStruct = new PaintGridCellStruct();
					paintStruct.Init(row.NameCell, cellBounds, true);

					// In the name column, a parent row switches its expanded state; otherwise an
					// enabled link fires only when the pointer is inside its link rectangle.
					if (row != null && row.HasChildren)
					{
						row.Expand = !row.Expand;
						ExpandExec(row.Expand, rowIndex);
					}
					else if ((row.IsLinkRow == true)
						&& (row.IsEnable == true) && (row.IsLinkEnable == true)
						&& (paintStruct.LinkRect.Contains(mousePosition))
						)
					{
						row.LinkClicked();
					}
				}
				else if (columnIndex == Column_Value.Index)
				{
					bool isNameCell_IsFilterCell = ((row.NameCell != null) && (row.NameCell.IsFilterCell == true));
					if ((row != null) && (row.IsEnable == true))
					{
						// Editing is allowed when the grid is not read-only, when the row is
						// allowed in read-only mode, or when the row is the filter row.
						if ((IsReadOnly == false) || (row.IsReadOnlyModeRow == true) || (isNameCell_IsFilterCell == true))
						{
							bool isCellValueChanged = false;

							PaintGridCellStruct paintStruct = new PaintGridCellStruct();
							paintStruct.Init(row.ValueCell, cellBounds, true);

							Screen currentScreen = Screen.FromControl(this);

							bool isShowEditor = false;
							// Checkbox reacts only to a click in its check or link area. Toggle
							// sets Checked here without going through ShowEditorExec. PullDown,
							// Button and WideButton open only when the row was already selected,
							// so the first click selects the row and the second one opens the
							// editor. FlowRayout opens on any click.
							switch (row.EditType)
							{
								case PropertyGridCell.GridEditType.Checkbox:
									if (    paintStruct.CheckRect.Contains(mousePosition)
										 || paintStruct.LinkRect.Contains(mousePosition)
									   )
									{
										isShowEditor = true;
										isCellValueChanged = true;
									}
									break;
								case PropertyGridCell.GridEditType.Toggle:
									{
										if (paintStruct.OnToggleRect.Contains(mousePosition))
										{
											row.Checked = true;
											isCellValueChanged = true;
										}
										else if (paintStruct.OffToggleRect.Contains(mousePosition))
										{
											row.Checked = false;
											isCellValueChanged = true;
										}
									}
									break;
								case PropertyGridCell.GridEditType.PullDown:
									if (dataGridView_Grid.Rows[rowIndex].Selected == true)
									{
										isShowEditor = true;
									}

									break;
								case PropertyGridCell.GridEditType.Button:
									if (dataGridView_Grid.Rows[rowIndex].Selected == true)
									{
										if (paintStruct.ButtonRect.Contains(mousePosition))
										{
											isShowEditor = true;
										}
									}
									break;
								case PropertyGridCell.GridEditType.WideButton:
									if (dataGridView_Grid.Rows[rowIndex].Selected == true)
									{
										if (paintStruct.LinkRect.Contains(mousePosition))
										{
											isShowEditor = true;
										}
									}
									break;
								case PropertyGridCell.GridEditType.FlowRayout:
									isShowEditor = true;
									break;
							}
							if (isShowEditor == true)
							{
								ShowEditorExec(row, cellBounds, currentScreen);
							}
							// Only Checkbox and Toggle set this flag, so only their rows are
							// repainted here.
							if (isCellValueChanged == true)
							{
								dataGridView_Grid.InvalidateRow(rowIndex);
								dataGridView_Grid.Update();
							}
						}
					}
				}
			}
		}
		

		/// <summary>
		/// Shared by mouse clicks and the Enter key. An indeterminate check becomes true; otherwise
		/// Checked is flipped. Buttons call ButtonClicked, and PullDown and FlowRayout open their
		/// edit control at the cell's screen bounds. Other edit types do nothing.
		/// </summary>
		protected void ShowEditorExec(PropertyGridRow row, Rectangle cellBounds, Screen currentScreen)
		{
			switch (row.EditType)
			{
				case PropertyGridCell.GridEditType.Checkbox:
				case PropertyGridCell.GridEditType.Toggle:
					if ((row.ValueCell != null) && (row.ValueCell.Indeterminate == true))
					{
						row.Checked = true; // true, for indeterminate
					}
					else
					{
						row.Checked = !row.Checked;
					}
					break;
				case PropertyGridCell.GridEditType.Button:
				case PropertyGridCell.GridEditType.WideButton:
					row.ValueCell.ButtonClicked();
					break;
				case PropertyGridCell.GridEditType.PullDown:
				case PropertyGridCell.GridEditType.FlowRayout:
					row.ValueCell.ShowEditControl(cellBounds, currentScreen);
					break;
			}
		}

		/// <summary>
		/// Walks the descendant rows placed right after index, matching each entry of Children
		/// against the next row, and stops at the first mismatch. When expanding, a nested parent
		/// follows its own Expand flag; when collapsing, every level is hidden. The return value
		/// counts all rows passed over.
		/// </summary>
		private int ExpandExec(bool expand, int index, bool isInitMode = false)
		{
			int delta = 0;
			int idx = index + 1;			
			foreach (PropertyGridRow child in _Rows[index].Children)
			{
				if ((idx >= _Rows.Count) || (_Rows[idx] != child))
				{
					break;
				}

				_Rows[idx].ExpandParent = expand;

				// In init mode the grid rows may not exist yet, so only ExpandParent is set, and
				// RefreshGrid applies visibility later.
				if (isInitMode == false)
				{
					dataGridView_Grid.Rows[idx].Visible = expand && _Rows[idx].IsRowVisible;
				}

				if (_Rows[idx].HasChildren)
				{
					bool isSubExpand = true;
					if (expand == true)
					{
						isSubExpand = _Rows[idx].Expand;
					}
					else
					{
						isSubExpand = false;
					}
					int subDelta = ExpandExec(isSubExpand, idx, isInitMode);

					idx = idx + subDelta;
					delta = delta + subDelta;
				}
				++idx;
				++delta;
			}
			return delta;
		}
		#endregion // OnCellClick()

		#region event dataGridView_Grid_CellContentDoubleClick()

		private void dataGridView_Grid_CellContentDoubleClick(object sender, DataGridViewCellEventArgs e)
		{
		}
		#endregion // event dataGridView_Grid_CellContentDoubleClick()

		#region event UIPropertyGrid_MouseDown()

		private void UIPropertyGrid_MouseDown(object sender, MouseEventArgs e)
		{
		}
		#endregion // event UIPropertyGrid_MouseDown()

		private void dataGridView_Grid_RowEnter(object sender, DataGridViewCellEventArgs e)
		{
			
		}

		#region event dataGridView_Grid_Validating(), dataGridView_Grid_CellValidating()

		private void dataGridView_Grid_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
		}

		
		private void dataGridView_Grid_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
		{
		}
		#endregion // event dataGridView_Grid_Validating(), dataGridView_Grid_CellValidating()
		
		#region RefreshRow(), SetRowVisible()

		/// <summary>
		/// Update runs even when the index is out of range, which flushes any pending repaint.
		/// </summary>
		public void RefreshRow(int rowIndex)
		{
			if (0 <= rowIndex && rowIndex < RowCount)
			{
				SetRowVisible(rowIndex);
				dataGridView_Grid.InvalidateRow(rowIndex);
			}

			dataGridView_Grid.Update();
		}

		/// <summary>
		/// Keeps the grid row's Visible in step with the row's ExpandParent and IsRowVisible;
		/// indexes outside the grid are ignored.
		/// </summary>
		protected void SetRowVisible(int rowIndex)
		{
			if (0 <= rowIndex && rowIndex < RowCount)
			{
				dataGridView_Grid.Rows[rowIndex].Visible = _Rows[rowIndex].ExpandParent && _Rows[rowIndex].IsRowVisible;
			}
		}
		#endregion // RefreshRow(), SetRowVisible()

		#region dataGridView_Grid_SelectionChanged()

		/// <summary>
		/// Only the first selected row is passed on, because MultiSelect is off; rows without an
		/// Element are skipped.
		/// </summary>
		private void dataGridView_Grid_SelectionChanged(object sender, EventArgs e)
		{
			if (dataGridView_Grid.SelectedRows.Count >= 1)
			{
				int rowIndex = dataGridView_Grid.SelectedRows[0].Index;
				if (0 <= rowIndex && rowIndex < _Rows.Count)
				{
					PropertyGridRow row = _Rows[rowIndex];
					if (row != null && row.Element != null)
					{
						row.Element.NotifyRowSelected(null);
					}
				}
			}
		}
		#endregion // dataGridView_Grid_SelectionChanged()

		#region NameColumnWidthChanged event

		public event EventHandler NameColumnWidthChanged;
		/// <summary>
		/// Raised only for the name column, and with null event arguments.
		/// </summary>
		private void dataGridView_Grid_ColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
		{
			if ((e.Column == Column_Name) && (NameColumnWidthChanged != null))
			{
				NameColumnWidthChanged(this, null);
			}
		}
		#endregion // NameColumnWidthChanged event

        #region  dataGridView_Grid_KeyDown()

        /// <summary>
        /// Enter acts only when exactly one row is selected. A NonEdit parent toggles its expanded
        /// state. Any other row goes through the same permission check as a click and then runs
        /// ShowEditorExec directly with no hit test, so checkboxes and toggles flip and buttons
        /// fire.
        /// </summary>
        private void dataGridView_Grid_KeyDown(object sender, KeyEventArgs e)
		{
			switch (e.KeyCode)
			{
				case Keys.Return:
					if (dataGridView_Grid.SelectedRows.Count == 1)
					{
						DataGridViewRow dataGridViewRow = dataGridView_Grid.SelectedRows[0];
						PropertyGridRow row = _Rows[dataGridViewRow.Index];
						if (row.EditType == PropertyGridCell.GridEditType.NonEdit && row.HasChildren)
						{
							row.Expand = !row.Expand;
							ExpandExec(row.Expand, row.RowIndex);
						}
						else
						{
							bool isNameCell_IsFilterCell = ((row.NameCell != null) && (row.NameCell.IsFilterCell == true));
							if ((row != null) && (row.IsEnable == true))
							{
								if ((IsReadOnly == false) || (row.IsReadOnlyModeRow == true) || (isNameCell_IsFilterCell == true))
								{
									Rectangle cellBounds = dataGridView_Grid.RectangleToScreen(
										dataGridView_Grid.GetCellDisplayRectangle(
										Column_Value.Index, dataGridViewRow.Index, true));

									Screen currentScreen = Screen.FromControl(this);

									ShowEditorExec(row, cellBounds, currentScreen);
								}
							}
						}
						e.Handled = true;
					}
					break;
			}
		}
		#endregion // dataGridView_Grid_KeyDown()

		#region PullDownTimer stuffs
		/// <summary>
		/// StartPullDownTimer records a cell, and the first tick (after 500 ms with the designer's
		/// interval) clears it and stops the timer. IsPullDownTimer and PullDownTimerCell therefore
		/// report that cell only during that one interval.
		/// </summary>
		public bool IsPullDownTimer
		{
			get { return timer_PullDown.Enabled; }
		}

		protected PropertyGridCell _PullDownTimerCell;
		public PropertyGridCell PullDownTimerCell
		{
			get { return _PullDownTimerCell; }
		}

		public void StartPullDownTimer(PropertyGridCell cell)
		{
			_PullDownTimerCell = cell;
			timer_PullDown.Start();
		}

		private void timer_PullDown_Tick(object sender, EventArgs e)
		{
			_PullDownTimerCell = null;
			timer_PullDown.Stop();
		}
		#endregion // PullDownTimer stuffs


		#region dataGridView_Grid_MouseHover()

		private void dataGridView_Grid_MouseHover(object sender, EventArgs e)
		{
		}
		#endregion // dataGridView_Grid_MouseHover()

		#region dataGridView_Grid_CellMouseMove()

		/// <summary>
		/// The link rectangle is kept in grid client coordinates, so it is converted to screen
		/// coordinates before it is compared with the cursor. Every other case resets the cursor to
		/// the default.
		/// </summary>
		private void dataGridView_Grid_CellMouseMove(object sender, DataGridViewCellMouseEventArgs e)
		{
			if (0 <= e.RowIndex && e.RowIndex < _Rows.Count)
			{
				PropertyGridRow row = _Rows[e.RowIndex];

				if (e.ColumnIndex == Column_Name.Index)
				{
					if ((row.IsLinkRow == true)
					  && (row.IsEnable == true) && (row.IsLinkEnable == true)
					   )
					{
						Rectangle linkRect = row.NameCell.LinkRect;
						linkRect = dataGridView_Grid.RectangleToScreen(linkRect);

						Point mousePosition = Cursor.Position;

						if (linkRect.Contains(mousePosition))
						{
							Cursor.Current = Cursors.Hand;
							return;
						}
					}
				}
			}
			Cursor.Current = Cursors.Default;
		}
		#endregion //dataGridView_Grid_CellMouseMove()

		#region dataGridView_Grid_Paint()

		/// <summary>
		/// Runs only when the visible rows do not fill the control. r0 estimates how many rows fit,
		/// using a row pitch of rowH + 2. A vertical line is drawn at the right edge of each
		/// visible column, from below the last row down to Height - 2. Horizontal lines follow
		/// every rowH pixels: with 5 visible rows and rowH 19, the first is drawn at y = 114, and
		/// each is clipped to the paint rectangle.
		/// </summary>
		protected void PaintGrid(DataGridView target, PaintEventArgs e)
		{
			int rowH = target.RowTemplate.Height;
			int itm = rowH + 2;

			int r0 = (target.Height - target.ColumnHeadersHeight) / itm;
			int rows = 0;
			foreach (DataGridViewRow row in target.Rows)
			{
				if (row.Visible == true)
				{
					++rows;
				}
			}

			if (r0 > rows)
			{
				using (Pen gridPen = new Pen(target.GridColor))
				{
					int currW = 1 - target.FirstDisplayedScrollingColumnHiddenWidth;

					int H = 1 + rowH * rows;
					int VEND = target.Height - 2;
					//** vertical lines
					for (int colIndex = target.FirstDisplayedScrollingColumnIndex; colIndex < target.Columns.Count; colIndex++)
					{
						if (target.Columns[colIndex].Visible == true)
						{
							currW += target.Columns[colIndex].Width;
							e.Graphics.DrawLine(gridPen, currW, H, currW, VEND);
						}
					}

					//*** horizontal lines, emulated on empty space
					int currH = rowH * rows;
					int HBEG = 1;
					int HEND = (currW) - 1;

					if (HBEG < e.ClipRectangle.Left)
					{
						HBEG = e.ClipRectangle.Left;
					}
					if (HEND > e.ClipRectangle.Right - 2)
					{
						HEND = e.ClipRectangle.Right - 2;
					}

					for (int i = rows - 2; i <= r0 + 1; i++)
					{
						currH += rowH;
						e.Graphics.DrawLine(gridPen, HBEG, currH, HEND, currH);
					}
				}
			}
		}

		
		private void dataGridView_Grid_Paint(object sender, PaintEventArgs e)
		{
			// Uses the grid itself as the target, so the extra lines use its GridColor and column
			// widths.
			PaintGrid(dataGridView_Grid, e);
		}
		#endregion // dataGridView_Grid_Paint()

		private void dataGridView_Grid_Scroll(object sender, ScrollEventArgs e)
		{
		}
	}
	#endregion // public class UIPropertyGrid
}
