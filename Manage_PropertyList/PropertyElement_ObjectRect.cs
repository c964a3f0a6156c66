/*
 * Edits one of an object's Left, Top, Width or Height as a numeric grid row, selected by ParamType
 * when the element is built. The value is read from the definition's matching property. When the
 * numeric text cell changes, the value is written back through SetRect, followed by a change
 * notification and a row refresh.
 */
using System;
using System.Windows.Forms;

using PPGLIB_CLI;

namespace Manage_PropertyList
{
    /// <summary>
    /// Left, Top, Width, Height
    /// </summary>
    public class PropertyElement_ObjectRect : PropertyElement_Numeric
    {
        #region Inner Class
        public enum ParamTypeEnum
        {
            Left   = 0,
            Top    = 1,
            Width  = 2,
            Height = 3
        }
        #endregion Inner Class

        #region Property
        /// <summary>
        /// Fixed after construction, because the setter is protected. It defaults to Left when no
        /// argument is given.
        /// </summary>
        public ParamTypeEnum ParamType { get; protected set; }
        #endregion Property

        #region Constructor & Destructor
        /// <summary>
        /// 생성자 입니다.
        /// </summary>
        /// <param name="paramType"></param>
        public PropertyElement_ObjectRect(ParamTypeEnum paramType = ParamTypeEnum.Left)
            : base()
        {
            // The numeric range uses the long tag data type.
            RangeDataType = PPGLIB_Managed.TagDataType.DATATYPE_LONG;

            ParamType = paramType;
        }

        /// <summary>
        /// Dispose 합니다.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
        }
        #endregion Constructor & Destructor
        
        #region Value
        /// <summary>
        /// Get Left, Top, Width, Height value
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        protected override decimal GetValue(ObjDefine obj)
        {
            switch(ParamType)
	        {
                case ParamTypeEnum.Left:
                    return obj.Left;
                case ParamTypeEnum.Top:
                    return obj.Top;
                case ParamTypeEnum.Width:
                    return obj.Width;
                case ParamTypeEnum.Height:
                    return obj.Height;
	        }

            // Reached only for a ParamType value outside the four named members.
            return 0;
        }
        #endregion Value

        #region Control 
        /// <summary>
        /// Control OnValueChanged Event Handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void valueCell_OnValueChanged(object sender, EventArgs e)
        {
            // Only numeric text cells are handled. Any other sender is ignored, and the base
            // handler is never called.
            if(sender is PropertyGridCell_NumText == true)
            {
                PropertyGridCell_NumText cell = sender as PropertyGridCell_NumText;

                // The cell value is stored first, and SetRect receives it through Convert.ToInt32.
                // That call rounds to the nearest integer with ties to even (10.5 becomes 10, 11.5
                // becomes 12), and a value outside the Int32 range throws OverflowException.
                this.Value = cell.Value;

                // Set Object Rect
                this.ObjDef.SetRect(Convert.ToInt32(this.Value), ParamType);

                // Send : Object Rect Changed
                this.NotifyElementValueChanged(null);

                // Refreshes the row after listeners have been notified.
                this.UpdateRow(false);
            }
        }
        #endregion Control
    }
}
