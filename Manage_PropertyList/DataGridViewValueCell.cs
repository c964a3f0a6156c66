/*
 * Paints a property-grid value cell. When the cell value is a PropertyGridCell, PaintCell draws
 * the background, adjusted borders, the filter-cell underline, the left offset fill, icons, an
 * on/off toggle pair, a checkbox, in-cell buttons and text. It places each of these in the
 * rectangles that a PaintGridCellStruct computes from the cell, its bounds and its selection
 * state. Any other value falls back to the standard text box painting. All text goes through
 * DrawStringExec, which briefly applies the static RenderingHint and PixelOffset shared by every
 * cell. PaintCell also writes the measured text rectangle back into the cell's LinkRect.
 */
using System;
using System.Drawing;
using System.Drawing.Text;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace Manage_PropertyList
{
    /// <summary>
    /// ValueCell用操作クラス
    /// </summary>
    public class DataGridViewValueCell : DataGridViewTextBoxCell
    {
        /// <summary>
        /// 文字描画モード
        /// </summary>
        protected static TextRenderingHint _RenderingHint;
        /// <summary>
        /// PixelOffsetMode
        /// </summary>
        protected static System.Drawing.Drawing2D.PixelOffsetMode _PixelOffset;

        /// <summary>
        /// CellのPaintメソッド
        /// </summary>
        /// <param name="graphics"></param>
        /// <param name="clipBounds"></param>
        /// <param name="cellBounds"></param>
        /// <param name="rowIndex"></param>
        /// <param name="cellState"></param>
        /// <param name="value"></param>
        /// <param name="formattedValue"></param>
        /// <param name="errorText"></param>
        /// <param name="cellStyle"></param>
        /// <param name="advancedBorderStyle"></param>
        /// <param name="paintParts"></param>
        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates cellState, object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
			// Any exception raised while painting is caught and ignored, so a failure ends this
			// cell's painting without propagating out of Paint.
			try
			{
				this.PaintCell(graphics, clipBounds, cellBounds, rowIndex, cellState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts);
			}
			catch(Exception ex)
			{
			}
		}

        /// <summary>
        /// CellのPaintメソッド
        /// </summary>
        /// <param name="graphics"></param>
        /// <param name="clipBounds"></param>
        /// <param name="cellBounds"></param>
        /// <param name="rowIndex"></param>
        /// <param name="cellState"></param>
        /// <param name="value"></param>
        /// <param name="formattedValue"></param>
        /// <param name="errorText"></param>
        /// <param name="cellStyle"></param>
        /// <param name="advancedBorderStyle"></param>
        /// <param name="paintParts"></param>
        protected void PaintCell(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates cellState, object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            // Only PropertyGridCell values get custom painting; any other value, including null,
            // is painted by the base text box cell.
            PropertyGridCell gridCell = value as PropertyGridCell;
            if (gridCell == null)
            {
                base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts);
                return;
            }
			// The cast expects the owning column to be a DataGridViewValueColumn; any other column
			// type throws here, and Paint's catch then ends the painting.
			DataGridViewValueColumn valueColumn = (DataGridViewValueColumn)this.OwningColumn;
			// 選択
			bool isSelected = ((cellState & DataGridViewElementStates.Selected) == DataGridViewElementStates.Selected);
			// フォント
			Font propFont = (gridCell.LanguageFont == null ? (valueColumn.InheritedStyle.Font ?? valueColumn.DataGridView.Font) : gridCell.LanguageFont);

			// Layout rectangles, colors and flags for the rest of this method all come from this
			// struct, initialised once per paint from the cell, the bounds and the selection.
			PaintGridCellStruct gcs = new PaintGridCellStruct(); gcs.Init(gridCell, cellBounds, isSelected);
			// 背景描画
			if (gcs.IsSelectedNormalName && gcs.IsSelectedGradient)
			{
				// This color becomes the base fill under the gradient, not the text color: a dark
				// back color (brightness 0.5) gets a white base and a light one (0.8) a black
				// base.
				Color foreColor = (gcs.BackColor.GetBrightness() < 0.75) ? Color.White : Color.Black;
				DrawGradient(graphics, cellBounds, gcs.BackColor, foreColor, 160);
			}
			else
			{
				// Non-gradient cells get a plain fill of the struct's back color over the whole
				// cell.
				using (var gridBackColorBrush = new SolidBrush(gcs.BackColor))
					graphics.FillRectangle(gridBackColorBrush, cellBounds);
			}
			//-------------------
			// 枠、アイコン表示
			//-------------------
			// RowIsParentの場合のみ処理
			if (gridCell.Row != null && gcs.HasChildren)
			{
				// 名前セルはRightを消す
				if (gridCell.IsNameCell)
				{
					// For parent rows the name cell and the value cell drop their shared inner
					// edge so the pair reads as one band.
					advancedBorderStyle.Right = DataGridViewAdvancedCellBorderStyle.None;
				}
				// 名前セルでないはLeftを消す
				else
				{
					advancedBorderStyle.Left = DataGridViewAdvancedCellBorderStyle.None;
				}
				// 子持ちのときはLeft,Right,Bottomを表示しない
				if (gcs.HasChildren && gcs.IsGroupParentBorder == false)
				{
					// Without the group-parent border flag, a parent row keeps only its top
					// border.
					advancedBorderStyle.Left = DataGridViewAdvancedCellBorderStyle.None;
					advancedBorderStyle.Right = DataGridViewAdvancedCellBorderStyle.None;
					advancedBorderStyle.Bottom = DataGridViewAdvancedCellBorderStyle.None;
				}
			}
			// 枠描画
			PaintBorder(graphics, clipBounds, cellBounds, cellStyle, advancedBorderStyle);
			// ワイドグリッドフィルターセルの場合、下線を追加描画する
			if (gridCell.IsFilterCell == true)
			{
				using (Pen linePen = new Pen(SystemColors.ControlDark, 1.0F))
				{
					// Draws three one-pixel lines up from the bottom edge: dark, white, dark. For
					// bounds (10,20,100,24) they fall at y=43, 42 and 41, spanning x=10 to 110.
					int sx = cellBounds.X;
					int ex = cellBounds.X + cellBounds.Width;
					int y = cellBounds.Y + cellBounds.Height - 1;
					graphics.DrawLine(linePen, new Point(sx, y), new Point(ex, y));
					y--;
					using (Pen whitePen = new Pen(Color.White, 1.0F))
					{
						// The white line is inset by one pixel on the name cell's left or the
						// value cell's right, so it does not touch the outer edge of the pair.
						Point pt1 = (gridCell.IsNameCell) ? new Point(sx + 1, y) : new Point(sx, y);
						Point pt2 = (gridCell.IsNameCell) ? new Point(ex, y) : new Point(ex - 1, y);
						graphics.DrawLine(whitePen, pt1, pt2);
					}
					y--;
					graphics.DrawLine(linePen, new Point(sx, y), new Point(ex, y));
				}
			}
			//-------------------
			// 左オフセット塗りつぶし
			//-------------------
			if(gcs.IsLeftOffsetFill)
			{	using (var leftoffsetBrush = new SolidBrush(gcs.LeftOffsetColor))
					graphics.FillRectangle(leftoffsetBrush, gcs.LeftOffsetRect);
			}
			//-------------------
			// アイコン表示
			//-------------------
			if (cellBounds.Width > 5)
			{
				// アイコンを描画する
				if (gridCell.Icons != null)
				{
					// Icons and IconRectList are read with the same index, so each icon is drawn
					// in the rectangle at its own position.
					for (int i = 0; i < gridCell.Icons.Count(); i++)
					{
						var gridIcon = gridCell.Icons[i];
						// アイコンあり
						if (gridIcon.Icon != null)
						{
							// Name cells always show icons at full color; value cells show them
							// greyed when the cell is disabled.
							if (gridCell.IsEnable == true || gridCell.IsNameCell == true)
							{
								graphics.DrawImage(gridIcon.Icon, gcs.IconRectList[i]);
							}
							else
							{
								ControlPaint.DrawImageDisabled(graphics, gridIcon.Icon, gcs.IconRectList[i].X, gcs.IconRectList[i].Y, gcs.BackColor);
							}
							if (gridCell.IsIconBorder)
							{
								// The outline is one pixel smaller than the icon because
								// DrawRectangle draws width+1 by height+1 pixels, so a 16x16 icon
								// gets a 16x16 frame.
								using (var opeIconPen = new Pen(Color.LightGray, 1))
								graphics.DrawRectangle(opeIconPen, new Rectangle(gcs.IconRectList[i].X, gcs.IconRectList[i].Y, gridIcon.Icon.Width - 1, gridIcon.Icon.Height - 1));
							}
						}
					}
				}
				//-------------------
				// トグル表示
				//-------------------
				var boolToggle = gridCell.Row.Element as PropertyElement_BoolToggle;
				// Toggles need both the Toggle edit type and a row element that is a
				// PropertyElement_BoolToggle.
				if (gridCell.EditType == PropertyGridCell.GridEditType.Toggle && boolToggle != null)
				{
					var r1 = gcs.OnToggleRect;
					if (r1.Width > 5)
					{
						var r2 = gcs.OffToggleRect;
						if (r2.Width > 5)
						{
							string onText = "";
							string offText = "";
							PropertyElement_BoolToggle.GetBoolString(boolToggle.BoolFormat, ref onText, ref offText);
							// An indeterminate value leaves both halves unpushed; otherwise
							// exactly one half shows as pushed.
							bool isOnPushed = ((!gridCell.Indeterminate) && (gridCell.Checked == true));
							bool isOffPushed = ((!gridCell.Indeterminate) && (gridCell.Checked == false));
							Color onColor = (isOnPushed ? gcs.EditModePushedOnColor : gcs.EditModeNoPushedColor);
							Color offColor = (isOffPushed ? gcs.EditModePushedOffColor : gcs.EditModeNoPushedColor);
							DrawToggle(graphics, gcs.OnToggleRect, propFont, gcs.ForeColor, onColor, onText, isOnPushed);
							DrawToggle(graphics, gcs.OffToggleRect, propFont, gcs.ForeColor, offColor, offText, isOffPushed);
							// Once both toggle halves are drawn the method ends, so no checkbox,
							// button or text is painted over them. If either half is 5 pixels wide
							// or less, painting continues below instead.
							return;
						}
					}
				}
				// CheckBoxの描画
				if (gridCell.EditType == PropertyGridCell.GridEditType.Checkbox)
				{
					// The struct's lock flag is passed separately so a locked but enabled cell
					// still gets a disabled checkbox.
					DrawCheckBoxExec(gridCell, graphics, gcs.CheckRect, propFont, gcs.IsLocked);
				}
				//-------------------
				// 選択時のみの表示について
				//
				// ワイドグリッドのリスト部分のみ
				// 選択時のみ表示する設定は
				// その Cellがアクティブになっていていない場合のみ 非表示にする
				//-------------------
				bool isDrawButton = true;
				// Buttons are drawn only when the cell is selected or the selected-only setting is
				// off, the cell is enabled, and it is editable or a filter cell.
				if ((isSelected == true) || (gcs.IsButtonDraw_SelectedOnly == false))
				{
					if (gridCell.IsEnable == true)
					{
						if ((gcs.IsReadOnly == false) || (gridCell.IsFilterCell == true))
						{
							switch (gridCell.EditType)
							{
								case PropertyGridCell.GridEditType.Button:
									// セル内ボタン表示
									DrawButton(graphics, gcs.ButtonRect, (valueColumn.InheritedStyle.Font ?? valueColumn.DataGridView.Font), valueColumn.InheritedStyle.ForeColor, "...", StringAlignment.Center);
									break;
								case PropertyGridCell.GridEditType.WideButton:
									// 指定テキスト幅に合わせたボタンを描く
									int buttonTextWidth = DataGridViewCell.MeasureTextWidth(graphics, gridCell.Text, propFont, gcs.ButtonRect.Height, TextFormatFlags.Left | TextFormatFlags.EndEllipsis | TextFormatFlags.NoClipping | TextFormatFlags.NoPrefix);
									// The text width is padded by 5 pixels. For 60 pixels of text
									// the width becomes 65, so a 100-pixel button rectangle
									// shrinks to 65, while a 50-pixel one is kept.
									buttonTextWidth += 5;
									var ButtonRectNow = gcs.ButtonRect;
									if (ButtonRectNow.Width > buttonTextWidth)
									{
										gcs.ButtonRect = new Rectangle(gcs.ButtonRect.X, gcs.ButtonRect.Y, buttonTextWidth, gcs.ButtonRect.Height);
									}
									DrawButton(graphics, gcs.ButtonRect, propFont, gcs.ForeColor, gridCell.Text, StringAlignment.Near);
									// The wide button already carries the cell text, so this flag
									// stops the text block below from drawing it a second time.
									isDrawButton = false;
									break;
								case PropertyGridCell.GridEditType.PullDown:
									// セル内プルダウン表示
									ControlPaint.DrawComboButton(graphics, gcs.ButtonRect, ButtonState.Normal);
									break;
							}
						}
					}
				}
				if (gridCell.Text.Length > 0)
				{
					//-------------
					// テキスト描画
					//-------------
					if (isDrawButton)
					{
						// The returned width is the measured text width plus padding, used to size
						// the link rectangle.
						int textWidth = DrawTextExec(gridCell, graphics, propFont, gcs.IsBoldFont, gcs.IsUnderlineFont, gcs.ForeColor, gcs.TextRect);
						// Linkテキストの選択枠は長さに合わせる
						var rc = gcs.TextRect;
						// The link rectangle is the text rectangle minus 3 pixels, clipped to the
						// text width: a 200-pixel text area with 85-pixel text gives width 85.
						var linkRect = new Rectangle((int)rc.X, (int)gcs.TextRect.Y, (int)gcs.TextRect.Width - 3, (int)gcs.TextRect.Height);
						if (linkRect.Width > textWidth)
							linkRect.Width = textWidth;
						// Storing the rectangle on the cell keeps the link bounds from the most
						// recent paint.
						gridCell.LinkRect = linkRect;
						// 選択枠を表示
						if (gcs.IsSelected && gridCell.IsNameCell && gcs.HasChildren)
						{
							// The focus rectangle marks only a selected name cell of a parent row,
							// sized to the text rather than the cell.
							ControlPaint.DrawFocusRectangle(graphics, linkRect);
						}
					}
				}
			}
        }

        /// <summary>
        /// 色の中間色を返す
        /// </summary>
        /// <param name="colorA"></param>
        /// <param name="colorB"></param>
        /// <returns></returns>
        protected static Color GetHalfColor(Color colorA, Color colorB)
        {
            // Channels are averaged with integer division, and the result is fully opaque:
            // (255,0,0) and (0,0,255) give (127,0,127).
            return Color.FromArgb((colorA.R + colorB.R) / 2, (colorA.G + colorB.G) / 2, (colorA.B + colorB.B) / 2);
        }

        /// <summary>
        /// 色のグレースケール色を返す
        /// </summary>
        /// <param name="color"></param>
        /// <returns></returns>
        protected static Color GetGrayScaleColor(Color color)
        {
            // GetBrightness is the HSL lightness from 0 to 1; 0.5 gives 127.5, which
            // Convert.ToInt32 rounds to even, 128.
            float brightness = color.GetBrightness();
            int gray = Convert.ToInt32(brightness * 255f);
            // The clamp keeps the value inside the 0 to 255 range that Color.FromArgb accepts.
            if (gray < 0)
            {
                gray = 0;
            }
            if (gray > 255)
            {
                gray = 255;
            }
            return Color.FromArgb(gray, gray, gray);
        }

        /// <summary>
        /// Maps the cell's enabled, locked, indeterminate and checked states to a visual-style
        /// checkbox state; indeterminate takes priority over checked.
        /// </summary>
        protected void DrawCheckBoxExec(PropertyGridCell gridCell, Graphics graphics, Rectangle checkRect, Font font, bool isLocked)
        {
            // Windowsのチェックボックスを描く
            CheckBoxState ret = CheckBoxState.UncheckedNormal;
            // A disabled or locked cell always uses one of the disabled states.
            if ((gridCell.IsEnable == false) || (isLocked == true))
            {
				if (gridCell.Indeterminate)
				{
					ret = CheckBoxState.MixedDisabled;
				}
				else if (gridCell.Checked)
				{
					ret = CheckBoxState.CheckedDisabled;
				}
				else
				{
					ret = CheckBoxState.UncheckedDisabled;
				}
            }
			else
			{
				// An enabled cell that is neither indeterminate nor checked keeps the initial
				// UncheckedNormal.
				if (gridCell.Indeterminate)
				{
					ret = CheckBoxState.MixedNormal;
				}
				else if (gridCell.Checked)
				{
					ret = CheckBoxState.CheckedNormal;
				}
			}
			// Centres a 12-pixel glyph vertically: a 20-pixel high rectangle puts it 4 pixels
			// below the top.
			Point point = new Point(checkRect.Location.X, checkRect.Y + (checkRect.Height - 12) / 2);
			// No caption text and no focus cue are drawn; only the box itself appears.
			CheckBoxRenderer.DrawCheckBox(graphics, point, checkRect, "", font, false, ret);
        }

        /// <summary>
        /// 文字描画モードの設定
        /// </summary>
        public static TextRenderingHint RenderingHint
        {
            // Static, so one value applies to every value cell; DrawStringExec reads it on each
            // text draw.
            get { return _RenderingHint; }
            set { _RenderingHint = value; }
        }

        /// <summary>
        /// PixelOffsetModeの設定
        /// </summary>
        public static System.Drawing.Drawing2D.PixelOffsetMode PixelOffset
        {
            // Shared by all value cells in the same way as RenderingHint.
            get { return _PixelOffset; }
            set { _PixelOffset = value; }
        }

        /// <summary>
        /// 文字描画
        /// </summary>
        /// <param name="graphics"></param>
        /// <param name="text"></param>
        /// <param name="font"></param>
        /// <param name="foreColor"></param>
        /// <param name="textRect"></param>
        /// <param name="alignment"></param>
        /// <param name="trim"></param>
        /// <param name="isNoWrap"></param>
        protected void DrawStringExec(Graphics graphics, string text, Font font, Color foreColor, RectangleF textRect, StringAlignment alignment, StringTrimming trim, bool isNoWrap)
        {
            // Text is vertically centred, trimmed as requested and, with isNoWrap, kept on one
            // line.
            using (StringFormat sf = new StringFormat())
            {
                sf.Alignment = alignment;
                sf.LineAlignment = StringAlignment.Center;
                sf.Trimming = trim;
                if (isNoWrap)
                {
                    sf.FormatFlags = StringFormatFlags.NoWrap;
                }
                using (SolidBrush fontBrush = new SolidBrush(foreColor))
                {
					// The graphics object's current modes are saved so the shared settings apply
					// only to this one DrawString call.
					var mode = graphics.TextRenderingHint;
					var offset = graphics.PixelOffsetMode;
					graphics.TextRenderingHint = RenderingHint;
					graphics.PixelOffsetMode = PixelOffset;
					try
					{
						// An exception from DrawString is discarded, leaving that text unpainted.
						graphics.DrawString(text, font, fontBrush, textRect, sf);
					}
					catch (Exception)
					{
					}
					finally
					{
						// Restoring in finally returns the graphics object to its earlier modes
						// even if drawing failed.
						graphics.TextRenderingHint = mode;
						graphics.PixelOffsetMode = offset;
					}
                }
            }
        }

        /// <summary>
        /// テキストの描画
        /// </summary>
        /// <param name="gridCell"></param>
        /// <param name="graphics"></param>
        /// <param name="font"></param>
        /// <param name="isBoldFont"></param>
        /// <param name="isUnderlineFont"></param>
        /// <param name="foreColor"></param>
        /// <param name="textRect"></param>
        protected int DrawTextExec(PropertyGridCell gridCell, Graphics graphics, Font font, bool isBoldFont, bool isUnderlineFont, Color foreColor, RectangleF textRect)
        {
            // フォント指定
            Font propString = null;
            //（boldUnderLine）
            if (isBoldFont || isUnderlineFont)
            {
                // Bold and underline are combined as flags, so both can apply at once.
                FontStyle fontStyle = FontStyle.Regular;
                if (isBoldFont)
                {
                    fontStyle = fontStyle | FontStyle.Bold;
                }
                if (isUnderlineFont)
                {
                    fontStyle = fontStyle | FontStyle.Underline;
                }
                // The styled font keeps the name and size of the given font and is disposed after
                // use below.
                propString = new Font(font.Name, font.Size, fontStyle);
                font = propString;
            }
            string modText;
            int textWidth;
            try
            {
                // 文字表示
                modText = gridCell.Text.Replace("\r\n", "").Replace("\n", "");
                DrawStringExec(graphics, modText, font, foreColor, textRect, StringAlignment.Near, StringTrimming.EllipsisCharacter, true);
                // The measurement uses the original text, with line breaks, and runs before the styled
                // font is disposed. The width is padded by 5 pixels, matching the wide button.
                textWidth = DataGridViewCell.MeasureTextWidth(graphics, gridCell.Text, font, (int)textRect.Height, TextFormatFlags.Left | TextFormatFlags.EndEllipsis | TextFormatFlags.NoClipping | TextFormatFlags.NoPrefix);
            }
            finally
            {
                // Only the font created here is disposed; a font passed in by the caller is left
                // alone.
                if (propString != null)
                {
                    propString.Dispose();
                    propString = null;
                }
            }
            textWidth += 5;
            return textWidth;
        }

        /// <summary>
        /// トグルの描画
        /// </summary>
        /// <param name="g"></param>
        /// <param name="rect"></param>
        /// <param name="font"></param>
        /// <param name="foreColor"></param>
        /// <param name="backColor"></param>
        /// <param name="text"></param>
        /// <param name="isPushed"></param>
        protected void DrawToggle(Graphics g, Rectangle rect, Font font, Color foreColor, Color backColor, string text, bool isPushed)
        {
            // The background is always filled, even when the rectangle is too narrow for a border
            // and text.
            using (var backBrush = new SolidBrush(backColor))
                g.FillRectangle(backBrush, rect);
            if (rect.Width > 5)
            {
                // Border3D
                ControlPaint.DrawBorder3D(g, rect, (isPushed ? Border3DStyle.Sunken : Border3DStyle.Raised));
                DrawStringExec(g, text, font, foreColor, rect, StringAlignment.Center, StringTrimming.Character, true);
            }
        }

        /// <summary>
        /// ボタンの描画
        /// </summary>
        /// <param name="g"></param>
        /// <param name="rect"></param>
        /// <param name="font"></param>
        /// <param name="foreColor"></param>
        /// <param name="text"></param>
        protected void DrawButton(Graphics g, Rectangle rect, Font font, Color foreColor, string text, StringAlignment align = StringAlignment.Center, bool isPushed = false)
        {
            // The button face is always drawn in the normal state, then the text is drawn over it
            // with the requested alignment.
            ControlPaint.DrawButton(g, rect, ButtonState.Normal);
            DrawStringExec(g, text, font, foreColor, rect, align, System.Drawing.StringTrimming.Character, true);
        }

        /// <summary>
        /// 選択枠描画の描画
        /// </summary>
        /// <param name="g"></param>
        /// <param name="rect"></param>
        /// <param name="hoverColor"></param>
        /// <param name="backColor"></param>
        /// <param name="fillOpacity"></param>
        private static void DrawGradient(Graphics g, Rectangle rect, Color hoverColor, Color backColor, int fillOpacity = 160)
        {
			// The solid base fill shows through the semi-transparent gradient drawn on top.
			using (var backBrush = new SolidBrush(backColor))
				g.FillRectangle(backBrush, rect);
			// With the default opacity of 160 the gradient runs from alpha 160 to alpha 80, at a
			// 270-degree angle.
			var startColor = Color.FromArgb(fillOpacity, hoverColor);
            var endColor = Color.FromArgb(fillOpacity / 2, hoverColor);
            using (var gp = CreateFramePath(rect))
            using (var lgb = new System.Drawing.Drawing2D.LinearGradientBrush(
                  rect, startColor, endColor, 270f))
                g.FillPath(lgb, gp);
        }
        /// <summary>
        /// Builds a closed outline with small corner arcs, going clockwise from the top right
        /// corner; arcHeight sets both the width and the height of each arc.
        /// </summary>
        private static System.Drawing.Drawing2D.GraphicsPath CreateFramePath(Rectangle rect, int arcWidth = 3, int arcHeight = 3)
        {
            var gp = new System.Drawing.Drawing2D.GraphicsPath();
            gp.StartFigure();
            gp.AddArc(rect.Right - arcHeight, rect.Top, arcHeight, arcHeight, 270, 90);
            gp.AddArc(rect.Right - arcHeight, rect.Bottom - arcHeight, arcHeight, arcHeight, 0, 90);
            gp.AddArc(rect.Left, rect.Bottom - arcHeight, arcHeight, arcHeight, 90, 90);
            gp.AddArc(rect.Left, rect.Top, arcHeight, arcHeight, 180, 90);
            gp.CloseFigure();
            return gp;
        }
    }
}
