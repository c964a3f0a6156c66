/*
 * A toggle for the grid's edit mode rather than for an object property: checked means the grid is
 * editable. Reading returns the inverse of Grid.IsReadOnly. Toggling sets IsReadOnly to the
 * inverse of the new state and then refreshes the whole grid.
 */
using System;
using System.Windows.Forms;

using PPGLIB_Managed;
using PPGLIB_CLI;

namespace Manage_PropertyList
{
    public class PropertyElement_ReadOnlyMode : PropertyElement_BoolToggle
    {
        #region Constructor & Destructor
        public PropertyElement_ReadOnlyMode()
        {
            Name = "Edit Mode";
            Text = "Enable";

            // Marked as neither an object property nor a filter target, and it does not raise the
            // point-up value-changed event.
            IsPointUp_ValueChanged = false;

            IsFilterTarget = false;
            IsObjectProperty = false;
        }

        public override void Dispose()
        {
            base.Dispose();
        }
        #endregion Constructor & Destructor

        #region Element & UI Event Handler
        public override void LoadElementValue()
        {
            // Checked is filled before the base load, so the row starts from the grid's current
            // state.
            Checked = GetValue(this.ObjDef);

            base.LoadElementValue();
        }

        protected override void CreateGridRow()
        {
            base.CreateGridRow();

            if (this.Row != null && this.Row.NameCell != null && this.Row.ValueCell != null)
            {
                // The value cell's IsSendStartEndProperty is switched off.
                this.Row.ValueCell.IsSendStartEndProperty = false;
            }  
        }

        /// <summary>
        /// Object ReadOnly Flag의 상태를 얻습니다.
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool GetValue(ObjDefine obj)
        {
            // A missing object or grid counts as editable (true). Only a grid with IsReadOnly set
            // to true gives false.
            if (obj == null || obj.Grid == null || obj.Grid.IsReadOnly != true)
            {
                return true;
            }

            return false;
        }
        #endregion Element & UI Event Handler

        #region Control Event Handler
        /// <summary>
        /// 컨트롤의 값이 변경되었을 때 발생합니다.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void valueCell_OnCheckedChanged(object sender, EventArgs e)
        {
            // The base handler runs first. Checked is then inverted into IsReadOnly; for example,
            // unchecking sets IsReadOnly to true.
            base.valueCell_OnCheckedChanged(sender, e);

            if (this.ObjDef != null && this.ObjDef.Grid != null)
            {
                this.ObjDef.Grid.IsReadOnly = !Checked;
                
                // Refresh Grid
                this.ObjDef.Grid.RefreshGrid();
            }
        }
        #endregion Control Event Handler
    }
}
