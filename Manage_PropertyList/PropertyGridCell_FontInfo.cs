/*
 * Edits a complete font through a font-setting control hosted in the pull-down. The control is
 * created on first request. Each time the pull-down opens, it is loaded with the stored FontInfo
 * and, when one is set, the color index. Its selected-font event writes the font back, notifies
 * the grid with the event's arguments, and closes the pull-down when those arguments ask for it.
 */
using System;
using PPGLIB_Managed;
using System.Windows.Forms;
using System.Drawing;

namespace Manage_PropertyList
{
    public class PropertyGridCell_FontInfo : PropertyGridCell
    {
        protected UIFontSetting_OnList _FontSetting;
        public FONTINFO FontInfo { get; set; }
        /// <summary>
        /// -1 means no color is pushed into the control when it opens.
        /// </summary>
        public int ColorIndex { get; set; }

        public PropertyGridCell_FontInfo()
            : base()
        {
            EditType = GridEditType.FlowRayout;
            FontInfo = new FONTINFO();
            ColorIndex = -1;
        }

        public override void Dispose()
        {
            base.Dispose();
        }

        protected override Control GetEditControl()
        {
            InitFontSetting();
            return _FontSetting;
        }

        protected void InitFontSetting()
        {
            if (_FontSetting == null)
            {
                _FontSetting = new UIFontSetting_OnList();
                _FontSetting.Font = Grid.Font;
                _FontSetting.BorderStyle = BorderStyle.None;
                _FontSetting.Init(_manageLIB);
                DropDownMinimumSize = _FontSetting.Size;
                _FontSetting.OnSelectedFontChanged += new EventHandler(_FontSetting_OnSelectedFontChanged);
            }
        }

        protected override void OnShowEditControlBefore()
        {
            if (_FontSetting != null)
            {
                _FontSetting.SelectedFont = FontInfo;
                _FontSetting.LoadExec();
                if (ColorIndex >= 0)
                {
                    _FontSetting.SetColor(ColorIndex);
                }
                _FontSetting.Owner = Grid;
            }
            base.OnShowEditControlBefore();
        }
        

        void _FontSetting_OnSelectedFontChanged(object sender, EventArgs e)
        {
            // Events carrying other argument types are ignored, so only FontSettingEventArgs
            // update the value.
            UIFontSetting_OnList.FontSettingEventArgs tmpArgs = e as UIFontSetting_OnList.FontSettingEventArgs;
            if (_FontSetting != null &&
                tmpArgs != null)
            {
                FontInfo = _FontSetting.SelectedFont;
                NotifyGridValueChanged(tmpArgs);
                if (tmpArgs.IsNeedClose)
                {
                    ClosePullDown();
                }
            }
        }

        /// <summary>
        /// Keeps the pull-down open while the control's own drop-down list is showing.
        /// </summary>
        protected override void ValidateDropDownClosing(ToolStripDropDownClosingEventArgs e)
        {
            if (_FontSetting != null &&
                _FontSetting.IsDrowDownVisible)
            {
                e.Cancel = true;
            }
            base.ValidateDropDownClosing(e);
        }
    }
}
