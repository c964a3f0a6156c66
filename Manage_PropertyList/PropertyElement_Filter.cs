using System;
using System.Windows.Forms;

using PPGLIB_Managed;
using PPGLIB_CLI;

namespace Manage_PropertyList
{
    /// <summary>
    /// Grid-level filter selector. It is not an object property and reads nothing from the selected
    /// object.
    /// </summary>
    public class PropertyElement_Filter : PropertyElement_IntCombo
    {
        #region Inner Class
        /// <summary>
        /// Filter 의 종류 입니다.
        /// (0 : Filter All Object, 1: Color, 2: Text, 3: Tag)
        /// </summary>
        public enum FilterTypeEnum {
            /// <summary>
            /// These values must equal the combo item values added in the constructor, because the
            /// handler casts the combo's CurrentValue straight to this enum.
            /// </summary>
            All = 0,
            Color,
            Text,
            Tag
        }
        #endregion Inner Class

        #region Property
        /// <summary>
        /// FilterType 을 설정 합니다.
        /// </summary>
        public FilterTypeEnum FilterType { get; set; }
        #endregion Property

        #region Constructor & Destructor
        /// <summary>
        /// 생성자 입니다.
        /// </summary>
        public PropertyElement_Filter()
        {
            // Element Name
            Name = "Filter";

            // Starts unfiltered so that every row shows when the grid first opens.
            FilterType = FilterTypeEnum.All;

            // Attribute 
            IsPointUp_ValueChanged = false; // Property Cell의 value 값이 변경되었을 때, Grid의 PointUp_ValueChanged Event 를 발생시키는지 유무 설정
            
            // Excluded from filtering so that this row stays visible whatever filter is active.
            IsFilterTarget = false; // Filter Name Property가 대상이 아님
            IsObjectProperty = false;

            // Item define
            // 0 : Filter All, 1 : Color, 2 : Text, 3 : Tag
            AddItemDefine(0, "All", null);
            // The item values 0 to 3 line up with FilterTypeEnum. Reordering either one would
            // change the filter that gets applied.
            AddItemDefine(1, "Color", null);
            AddItemDefine(2, "Text", null);
            AddItemDefine(3, "Tag", null);
        }

        /// <summary>
        /// Dispose 합니다.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
        }
        #endregion Constructor & Destructor

        #region Element & UI Event Handler
        /// <summary>
        /// LoadElementValue 합니다.
        /// </summary>
        public override void LoadElementValue()
        {
            base.LoadElementValue();
        }

        /// <summary>
        /// CreateGridRow 합니다.
        /// </summary>
        protected override void CreateGridRow()
        {
            base.CreateGridRow();

            // Both cells are marked, so the grid can style or exclude the filter row as a unit.
            if (this.Row != null && this.Row.NameCell != null && this.Row.ValueCell != null)
            {
                // 항목
                this.Row.NameCell.IsFilterCell = true;

                // 항목 조건
                this.Row.ValueCell.IsFilterCell = true;
            }                        
        }

        /// <summary>
        /// SetGridRowProperty 합니다.
        /// </summary>
        protected override void SetGridRowProperty()
        {
            // Must be set before the base call, which applies CurrentIndex to the combo cell.
            CurrentIndex = (int)FilterType;

            base.SetGridRowProperty();
        }

        /// <summary>
        /// FilterType을 얻어 옵니다.
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override int GetValue(ObjDefine obj)
        {
            // The value comes from the element's own state, not from obj, so it is the same for
            // every selected object.
            return (int)FilterType;
        }
        #endregion Element & UI Event Handler

        #region Control Event Handler
        /// <summary>
        /// 컨트롤의 값이 변경되었을 때 발생합니다.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void valueCell_OnValueChanged(object sender, EventArgs e)
        {

            // Only a combo cell carries a CurrentValue. For any other cell type, only the base
            // handler runs.
            if (this.Row.ValueCell as PropertyGridCell_Combo != null)
            {
                // *** Cell's CurrentValue is FilterTypeEnum value ***
                FilterType = (FilterTypeEnum)(((PropertyGridCell_Combo)Row.ValueCell).CurrentValue);

                // The grid applies the filter itself; without a grid the choice is only kept
                // locally.
                if(this.Row != null && this.Row.Grid != null)
                {
                    this.Row.Grid.FilterType = FilterType;
                }
            }

            // base method
            base.valueCell_OnValueChanged(sender, e);
        }
        #endregion Control Event Handler
    }
}
