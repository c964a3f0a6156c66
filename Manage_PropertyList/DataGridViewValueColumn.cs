/*
 * Defines a read-only grid column whose cells are painted by DataGridViewValueCell.
 */
using System.Windows.Forms;

namespace Manage_PropertyList
{
	public class DataGridViewValueColumn : DataGridViewColumn
	{
		public DataGridViewValueColumn()
		{
			this.CellTemplate = new DataGridViewValueCell();
			this.ReadOnly = true;
		}
	}
}
