/*
 * Edits only the font size through a size combo hosted in the pull-down, keeping the whole
 * FONTINFO so its other fields are carried along. The combo is built on first request and loaded
 * with the stored font each time the pull-down opens. Its change event writes the font back and
 * notifies the grid. Enter closes the pull-down, and closing is refused while the combo's own list
 * is dropped down.
 */
using System;
using PPGLIB_Managed;
using System.Windows.Forms;
using System.Drawing;

namespace Manage_PropertyList
{
    public class PropertyGridCell_FontSize : PropertyGridCell
    {
        protected UIFontSizeComboBox_OnList _FontSizeCombobox;
        public FONTINFO FontInfo { get; set; }

        public PropertyGridCell_FontSize()
            : base()
        {
            EditType = GridEditType.FlowRayout;
            FontInfo = new FONTINFO();
            Offset = new Point(0, 1);
        }

        public override void Dispose()
        {
            if (_FontSizeCombobox != null)
            {
                _FontSizeCombobox.SelectedFontChanged -= new EventHandler(_FontSizeCombobox_SelectedFontChanged);
                // Unhooks the handler before disposing and clears the field, so a later
                // GetEditControl builds a new combo.
                _FontSizeCombobox.Dispose();
                _FontSizeCombobox = null;
            }
            base.Dispose();
        }


        protected override Control GetEditControl()
        {
            InitFontSizeCombobox();
            return _FontSizeCombobox;
        }

        protected void InitFontSizeCombobox()
        {
            if (_FontSizeCombobox == null)
            {
                _FontSizeCombobox = new UIFontSizeComboBox_OnList();
                _FontSizeCombobox.Font = Grid.Font;
                _FontSizeCombobox.Width = Grid.ValueCellWidth;
                DropDownMinimumSize = _FontSizeCombobox.Size;
                _FontSizeCombobox.BackColor = SystemColors.Window;
                _FontSizeCombobox.BorderStyle = BorderStyle.None;
                _FontSizeCombobox.SelectedFontChanged += new EventHandler(_FontSizeCombobox_SelectedFontChanged);
                _FontSizeCombobox.OnEnterKey += new EventHandler(_FontSizeCombobox_OnEnterKey);
            }
        }

        void _FontSizeCombobox_OnEnterKey(object sender, EventArgs e)
        {
            ClosePullDown();
        }

        protected void _FontSizeCombobox_SelectedFontChanged(object sender, EventArgs e)
        {
            if (_FontSizeCombobox != null)
            {
                // Notifies only when the selected font differs from the stored one by Equals, or
                // when Indeterminate is set, in which case even an equal choice is committed.
                if (Indeterminate ||
                   (!FontInfo.Equals(_FontSizeCombobox.SelectedFont)))
                {
                    FontInfo = _FontSizeCombobox.SelectedFont;
                    NotifyGridValueChanged(null);
                }
            }
        }

        protected override void OnShowEditControlBefore()
        {
            if (_FontSizeCombobox != null)
            {
                _FontSizeCombobox.LoadProperty(FontInfo, _manageLIB);
            }
        }

        protected override void ValidateDropDownClosing(ToolStripDropDownClosingEventArgs e)
        {
            if (_FontSizeCombobox != null &&
                _FontSizeCombobox.IsDroppedDown)
            {
                e.Cancel = true;
            }
            base.ValidateDropDownClosing(e);
        }
    }
}
