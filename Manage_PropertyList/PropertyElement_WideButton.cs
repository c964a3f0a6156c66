/*
 * Turns the base button row into a wide button with an icon border, changing only the cell after
 * the base class has built the row.
 */
using System.Windows.Forms;
using PPGLIB_Managed;
using PPGLIB_CLI;

namespace Manage_PropertyList
{
    public class PropertyElement_WideButton : PropertyElement_Button
    {
        public PropertyElement_WideButton()
        {
        }

        public override void Dispose()
        {
            base.Dispose();
        }

        protected override void CreateGridRow()
        {
            base.CreateGridRow();
            
            // Both Row and its ValueCell are dereferenced, so the base call must have created
            // them.
            Row.ValueCell.EditType = PropertyGridCell.GridEditType.WideButton;
            Row.ValueCell.IsIconBorder = true;
        }
    }
}
