/*
 * Edits a bitmap-text font through a modal dialog instead of an inline editor. The cell shows a
 * button, and clicking it passes the current font fields, character set and color index to the
 * library's dialog. The values are committed and the grid notified only when the dialog reports
 * acceptance.
 */
using System.Diagnostics;
using PPGLIB_CLI;
using PPGLIB_Managed;
using System.Windows.Forms;
using System.Drawing;

namespace Manage_PropertyList
{
    public class PropertyGridCell_BitmapTextFontInfo : PropertyGridCell
    {
        public FONTINFO FontInfo { get; set; }
        public byte CharSet { get; set; }
        /// <summary>
        /// Starts at -1 until the dialog supplies a color; the dialog receives the current value
        /// and may replace it.
        /// </summary>
        public int ColorIndex { get; set; }

        public PropertyGridCell_BitmapTextFontInfo()
            : base()
        {
            EditType = GridEditType.Button;
            FontInfo = new FONTINFO();
            CharSet = 0;
            ColorIndex = -1;
        }

        public override void Dispose()
        {
            base.Dispose();
        }

        public override void ButtonClicked()
        {
            if (_manageLIB != null)
            {
                // Properties cannot be passed by ref, so the values go through locals. They are
                // copied back only when the dialog returns true, so a cancel leaves the cell
                // unchanged.
                FONTINFO tmpFontInfo = FontInfo;
                byte tmpCharSet = CharSet;
                int tmpColorIndex = ColorIndex;
                Process tmpProcess = Process.GetCurrentProcess();
                if (((CLILibrary)_manageLIB).ShowBitmapTextFontDialog(ref tmpFontInfo.Name,
                                                        ref tmpFontInfo.Size,
                                                        ref tmpFontInfo.Bold,
                                                        ref tmpFontInfo.Italic,
                                                        ref tmpFontInfo.UnderLine,
                                                        ref tmpFontInfo.StrikeOut,
                                                        ref tmpCharSet,
                                                        ref tmpColorIndex,
                                                        tmpProcess.MainWindowHandle))
                {
                    FontInfo = tmpFontInfo;
                    CharSet = tmpCharSet;
                    ColorIndex = tmpColorIndex;
                    NotifyGridValueChanged(null);
                }
            }
        }
    }
}
