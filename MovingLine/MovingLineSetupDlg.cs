/*
 * Edits an ordered list of path points drawn over a bitmap, which is shown at pixel scale in a
 * scrolling picture box. ShowMovingLineSetup copies the caller's list into _points, sizes the form
 * to the bitmap and runs the form modally. The mouse handlers, the Delete and Clear buttons and
 * the Delete key all change _points. Each change then goes through UpdatePointList or
 * UpdatePointText and an Invalidate, so the list box and the painted path stay in step.
 * _selectedIndex is the shared selection. _isUpdatingList stops list-box events caused by the
 * code's own updates from feeding back into SelectPoint.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using PPGLIB_Managed;

namespace MovingLine
{
    /// <summary>
    /// Moving Line Setup: the points of an object's movement path, placed on the picture of the
    /// screen (screen coordinates, one bitmap pixel per screen pixel).
    /// A click on the picture adds a point at the end of the path, a point is dragged to move it,
    /// Delete removes the selected point and Clear all points. With isFirstPointFixed the first point (the object's centre) stays where it
    /// is and cannot be removed. On OK the points are handed back to the caller.
    /// </summary>
    public class MovingLineSetupDlg : Form
    {
        #region フィールド
        /// <summary>
        /// Radius in pixels of each drawn marker; the marker's bounding square is 2 * PointRadius =
        /// 8 pixels wide.
        /// </summary>
        private const int PointRadius = 4;
        /// <summary>
        /// Grab radius, larger than the drawn radius: a press within 6 pixels of a point (squared
        /// distance up to 36) hits it.
        /// </summary>
        private const int HitRadius = 6;

        private System.ComponentModel.IContainer components = null;
        private Panel panel_Screen;
        private PictureBox pictureBox_Screen;
        private ListBox listBox_Points;
        private Label label_Points;
        private Label label_Position;
        private Button button_Delete;
        private Button button_Clear;
        private Button button_OK;
        private Button button_Cancel;

        /// <summary>
        /// Working copy of the path in bitmap pixel coordinates, with index 0 as the start; the
        /// caller's list is only replaced on OK.
        /// </summary>
        private List<Point> _points = new List<Point>();
        private Bitmap _screenBitmap = null;
        private bool _isFirstPointFixed = false;
        /// <summary>
        /// Selected point, or -1 for none; UpdatePointList pulls it back into range after removals.
        /// </summary>
        private int _selectedIndex = -1;
        /// <summary>
        /// Point being dragged, or -1; set on a left press and cleared on mouse up.
        /// </summary>
        private int _dragIndex = -1;
        /// <summary>
        /// True while the code itself changes the list box, so listBox_Points_SelectedIndexChanged
        /// ignores the events this raises.
        /// </summary>
        private bool _isUpdatingList = false;
        #endregion

        #region コンストラクタ
        public MovingLineSetupDlg()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.panel_Screen = new Panel();
            this.pictureBox_Screen = new PictureBox();
            this.listBox_Points = new ListBox();
            this.label_Points = new Label();
            this.label_Position = new Label();
            this.button_Delete = new Button();
            this.button_Clear = new Button();
            this.button_OK = new Button();
            this.button_Cancel = new Button();
            this.panel_Screen.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_Screen)).BeginInit();
            this.SuspendLayout();
            // 
            // panel_Screen
            // 
            this.panel_Screen.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.panel_Screen.AutoScroll = true;
            this.panel_Screen.BackColor = SystemColors.AppWorkspace;
            this.panel_Screen.BorderStyle = BorderStyle.Fixed3D;
            this.panel_Screen.Controls.Add(this.pictureBox_Screen);
            this.panel_Screen.Location = new Point(12, 12);
            this.panel_Screen.Name = "panel_Screen";
            this.panel_Screen.Size = new Size(480, 360);
            this.panel_Screen.TabIndex = 0;
            // 
            // pictureBox_Screen
            // 
            this.pictureBox_Screen.Cursor = Cursors.Cross;
            this.pictureBox_Screen.Location = new Point(0, 0);
            this.pictureBox_Screen.Name = "pictureBox_Screen";
            this.pictureBox_Screen.Size = new Size(320, 240);
            this.pictureBox_Screen.SizeMode = PictureBoxSizeMode.AutoSize;
            this.pictureBox_Screen.TabIndex = 0;
            this.pictureBox_Screen.TabStop = false;
            this.pictureBox_Screen.Paint += new PaintEventHandler(this.pictureBox_Screen_Paint);
            this.pictureBox_Screen.MouseDown += new MouseEventHandler(this.pictureBox_Screen_MouseDown);
            this.pictureBox_Screen.MouseMove += new MouseEventHandler(this.pictureBox_Screen_MouseMove);
            this.pictureBox_Screen.MouseUp += new MouseEventHandler(this.pictureBox_Screen_MouseUp);
            this.pictureBox_Screen.MouseLeave += new EventHandler(this.pictureBox_Screen_MouseLeave);
            // 
            // label_Points
            // 
            this.label_Points.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.label_Points.AutoSize = true;
            this.label_Points.Location = new Point(500, 12);
            this.label_Points.Name = "label_Points";
            this.label_Points.TabIndex = 1;
            this.label_Points.Text = "Points:";
            // 
            // listBox_Points
            // 
            this.listBox_Points.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right;
            this.listBox_Points.IntegralHeight = false;
            this.listBox_Points.Location = new Point(500, 30);
            this.listBox_Points.Name = "listBox_Points";
            this.listBox_Points.Size = new Size(130, 282);
            this.listBox_Points.TabIndex = 2;
            this.listBox_Points.SelectedIndexChanged += new EventHandler(this.listBox_Points_SelectedIndexChanged);
            // 
            // button_Delete
            // 
            this.button_Delete.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.button_Delete.Location = new Point(500, 320);
            this.button_Delete.Name = "button_Delete";
            this.button_Delete.Size = new Size(62, 23);
            this.button_Delete.TabIndex = 3;
            this.button_Delete.Text = "Delete";
            this.button_Delete.UseVisualStyleBackColor = true;
            this.button_Delete.Click += new EventHandler(this.button_Delete_Click);
            // 
            // button_Clear
            // 
            this.button_Clear.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.button_Clear.Location = new Point(568, 320);
            this.button_Clear.Name = "button_Clear";
            this.button_Clear.Size = new Size(62, 23);
            this.button_Clear.TabIndex = 4;
            this.button_Clear.Text = "Clear";
            this.button_Clear.UseVisualStyleBackColor = true;
            this.button_Clear.Click += new EventHandler(this.button_Clear_Click);
            // 
            // label_Position
            // 
            this.label_Position.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.label_Position.AutoSize = true;
            this.label_Position.Location = new Point(12, 384);
            this.label_Position.Name = "label_Position";
            this.label_Position.TabIndex = 5;
            this.label_Position.Text = "";
            // 
            // button_OK
            // 
            this.button_OK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.button_OK.DialogResult = DialogResult.OK;
            this.button_OK.Location = new Point(474, 379);
            this.button_OK.Name = "button_OK";
            this.button_OK.Size = new Size(75, 23);
            this.button_OK.TabIndex = 6;
            this.button_OK.Text = "OK";
            this.button_OK.UseVisualStyleBackColor = true;
            // 
            // button_Cancel
            // 
            this.button_Cancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.button_Cancel.DialogResult = DialogResult.Cancel;
            this.button_Cancel.Location = new Point(555, 379);
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.Size = new Size(75, 23);
            this.button_Cancel.TabIndex = 7;
            this.button_Cancel.Text = "Cancel";
            this.button_Cancel.UseVisualStyleBackColor = true;
            // 
            // MovingLineSetupDlg
            // 
            this.AcceptButton = this.button_OK;
            this.CancelButton = this.button_Cancel;
            this.ClientSize = new Size(642, 414);
            this.Controls.Add(this.panel_Screen);
            this.Controls.Add(this.label_Points);
            this.Controls.Add(this.listBox_Points);
            this.Controls.Add(this.button_Delete);
            this.Controls.Add(this.button_Clear);
            this.Controls.Add(this.label_Position);
            this.Controls.Add(this.button_OK);
            this.Controls.Add(this.button_Cancel);
            this.Font = ManagedLibrary.SetLanguageCulture_Direct();
            this.MaximizeBox = true;
            this.MinimizeBox = false;
            this.MinimumSize = new Size(420, 300);
            this.Name = "MovingLineSetupDlg";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Moving Line Setup";
            this.panel_Screen.ResumeLayout(false);
            this.panel_Screen.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_Screen)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        #region 表示
        /// <summary>
        /// Shows the dialog over screenBitmap with the points of movingPoint. On OK movingPoint
        /// receives the edited points (possibly none); on Cancel it is left as it was.
        /// </summary>
        public DialogResult ShowMovingLineSetup(ref List<Point> movingPoint, Bitmap screenBitmap, bool isFirstPointFixed)
        {
            // Copying means edits followed by Cancel never reach the caller; a null list is
            // treated as an empty path.
            _points = movingPoint != null ? new List<Point>(movingPoint) : new List<Point>();
            _screenBitmap = screenBitmap;
            _isFirstPointFixed = isFirstPointFixed;
            // Opens with the last point selected, or -1 when the path is empty.
            _selectedIndex = _points.Count - 1;

            pictureBox_Screen.Image = _screenBitmap;
            // Done before ShowDialog so the form opens already sized to the bitmap.
            FitToScreenBitmap();
            UpdatePointList();

            // Blocks until OK or Cancel; both buttons set DialogResult, and Enter and Escape reach
            // them through AcceptButton and CancelButton.
            DialogResult result = ShowDialog();
            if (result == DialogResult.OK)
            {
                // Hands back a new list, so the returned list and the dialog's working list are
                // separate objects.
                movingPoint = new List<Point>(_points);
            }

            // Drops the dialog's references to the bitmap after closing; the bitmap is not
            // disposed here.
            pictureBox_Screen.Image = null;
            _screenBitmap = null;
            return result;
        }

        //画面の絵が収まる大きさにする (作業領域の9割まで)
        private void FitToScreenBitmap()
        {
            // Without a bitmap the form keeps its designed size.
            if (_screenBitmap == null)
            {
                return;
            }

            // The size limits come from the working area of the monitor under the mouse cursor.
            Rectangle area = Screen.FromPoint(Cursor.Position).WorkingArea;
            // border is the panel's frame thickness, extra is all client space outside the panel's
            // client area, and outer is the form's frame and title bar, so bitmap size plus extra
            // gives the panel exactly room for the image.
            Size border = panel_Screen.Size - panel_Screen.ClientSize;
            Size extra = new Size(ClientSize.Width - panel_Screen.Width + border.Width, ClientSize.Height - panel_Screen.Height + border.Height);
            Size outer = Size - ClientSize;

            // For example, with extra.Width 166 an 800-pixel-wide bitmap asks for 966, unless 90%
            // of the working width minus outer is smaller; then the panel scrolls.
            int width = Math.Min(_screenBitmap.Width + extra.Width, area.Width * 9 / 10 - outer.Width);
            int height = Math.Min(_screenBitmap.Height + extra.Height, area.Height * 9 / 10 - outer.Height);
            // MinimumSize counts the outer frame, so subtracting outer keeps the client size from
            // falling below the form's minimum.
            ClientSize = new Size(Math.Max(width, MinimumSize.Width - outer.Width), Math.Max(height, MinimumSize.Height - outer.Height));
        }
        #endregion

        #region 点の一覧
        private void UpdatePointList()
        {
            _isUpdatingList = true;
            try
            {
                listBox_Points.BeginUpdate();
                listBox_Points.Items.Clear();
                for (int i = 0; i < _points.Count; i++)
                {
                    listBox_Points.Items.Add(GetPointText(i));
                }
                listBox_Points.EndUpdate();

                // Pulls back a selection left past the end by a removal; with an empty path this
                // gives -1, which clears the list box selection.
                if (_selectedIndex >= _points.Count)
                {
                    _selectedIndex = _points.Count - 1;
                }
                listBox_Points.SelectedIndex = _selectedIndex;
            }
            finally
            {
                _isUpdatingList = false;
            }
            // Each rebuild also refreshes the button states and repaints the path.
            UpdateButtons();
            pictureBox_Screen.Invalidate();
        }

        //一覧の1行だけを書き換える (ドラッグ中)
        private void UpdatePointText(int index)
        {
            // Rewrites one item instead of rebuilding the list, which runs on every mouse move
            // during a drag; an index outside the list does nothing.
            if (0 <= index && index < listBox_Points.Items.Count)
            {
                _isUpdatingList = true;
                try
                {
                    // Done under the guard so any selection event raised by replacing the item
                    // does not reach SelectPoint.
                    listBox_Points.Items[index] = GetPointText(index);
                }
                finally
                {
                    _isUpdatingList = false;
                }
            }
        }

        private string GetPointText(int index)
        {
            // Numbers shown are 1-based: index 0 at (10, 20) reads "1: (10, 20)".
            return (index + 1).ToString() + ": (" + _points[index].X.ToString() + ", " + _points[index].Y.ToString() + ")";
        }

        private void UpdateButtons()
        {
            // Delete needs a selection that is not the fixed start point.
            button_Delete.Enabled = _selectedIndex >= 0 && !IsFixedPoint(_selectedIndex);
            // Clear is enabled only when it would remove something: more than one point if the
            // first is fixed, at least one otherwise.
            button_Clear.Enabled = _points.Count > (_isFirstPointFixed ? 1 : 0);
        }

        private bool IsFixedPoint(int index)
        {
            // Only index 0 can be fixed, and only when the dialog was opened with
            // isFirstPointFixed.
            return _isFirstPointFixed && index == 0;
        }

        /// <summary>
        /// Shared by picture clicks and list clicks; -1 clears the selection in both the list box
        /// and the drawing.
        /// </summary>
        private void SelectPoint(int index)
        {
            _selectedIndex = index;
            _isUpdatingList = true;
            try
            {
                listBox_Points.SelectedIndex = index;
            }
            finally
            {
                _isUpdatingList = false;
            }
            UpdateButtons();
            pictureBox_Screen.Invalidate();
        }

        private void listBox_Points_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Passes on only the user's own list selections.
            if (!_isUpdatingList)
            {
                SelectPoint(listBox_Points.SelectedIndex);
            }
        }
        #endregion

        #region 点の編集
        private Point ClampToScreen(Point point)
        {
            // Without a bitmap there is no range, so the point passes through unchanged.
            if (_screenBitmap == null)
            {
                return point;
            }
            // Keeps X in 0..Width-1 and Y in 0..Height-1; on a 640x480 bitmap, (-3, 500) becomes
            // (0, 479).
            return new Point(
                Math.Max(0, Math.Min(point.X, _screenBitmap.Width - 1)),
                Math.Max(0, Math.Min(point.Y, _screenBitmap.Height - 1)));
        }

        //位置にある点 (後に置いた点を優先)。なければ -1
        private int HitTestPoint(Point location)
        {
            // Searches from the end, so where markers overlap the later point, which is painted on
            // top, is the one hit.
            for (int i = _points.Count - 1; i >= 0; i--)
            {
                int dx = _points[i].X - location.X;
                int dy = _points[i].Y - location.Y;
                // Squared distance avoids a square root: dx 4, dy 4 gives 32 <= 36, a hit; dx 5,
                // dy 4 gives 41, a miss.
                if (dx * dx + dy * dy <= HitRadius * HitRadius)
                {
                    return i;
                }
            }
            return -1;
        }

        private void DeleteSelectedPoint()
        {
            if (_selectedIndex >= 0 && !IsFixedPoint(_selectedIndex))
            {
                // Later points shift down one index, so the same _selectedIndex now selects the
                // point that followed.
                _points.RemoveAt(_selectedIndex);
                // Removing the last point moves the selection to the new last point, or to -1 when
                // none remain.
                if (_selectedIndex >= _points.Count)
                {
                    _selectedIndex = _points.Count - 1;
                }
                UpdatePointList();
            }
        }

        private void button_Delete_Click(object sender, EventArgs e)
        {
            DeleteSelectedPoint();
        }

        private void button_Clear_Click(object sender, EventArgs e)
        {
            // 固定の始点だけは残す
            int keep = _isFirstPointFixed ? Math.Min(1, _points.Count) : 0;
            // keep is 1 only when the first point is fixed and exists; for example, fixed with 5
            // points removes 4, and not fixed removes all.
            _points.RemoveRange(keep, _points.Count - keep);
            // Selects the kept start point, or -1 when the path is now empty.
            _selectedIndex = _points.Count - 1;
            UpdatePointList();
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Handled at form level, so Delete removes the selected point whichever control has
            // focus; the key is consumed and not passed on.
            if (keyData == Keys.Delete)
            {
                DeleteSelectedPoint();
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
        #endregion

        #region マウス
        private void pictureBox_Screen_MouseDown(object sender, MouseEventArgs e)
        {
            // Only left presses edit, and nothing is editable without a bitmap.
            if (e.Button != MouseButtons.Left || _screenBitmap == null)
            {
                return;
            }

            int index = HitTestPoint(e.Location);
            if (index >= 0)
            {
                // 点をつかむ
                SelectPoint(index);
                // Pressing on the fixed start selects it but does not start a drag.
                _dragIndex = IsFixedPoint(index) ? -1 : index;
            }
            else
            {
                // 終点として追加する
                _points.Add(ClampToScreen(e.Location));
                // The new point is selected and at once draggable, so press-and-drag places it
                // where the button is released.
                _selectedIndex = _points.Count - 1;
                _dragIndex = _selectedIndex;
                UpdatePointList();
            }
        }

        private void pictureBox_Screen_MouseMove(object sender, MouseEventArgs e)
        {
            // Clamped so both the coordinate readout and a dragged point stay inside the bitmap
            // when the mouse passes its edge.
            Point location = ClampToScreen(e.Location);
            label_Position.Text = "X: " + location.X.ToString() + "  Y: " + location.Y.ToString();

            // Requires the left button as well, so moves with the button up never shift a point
            // even if _dragIndex is still set.
            if (_dragIndex >= 0 && e.Button == MouseButtons.Left)
            {
                // Skips list and repaint work when the clamped position has not changed, for
                // example while moving along a clamped edge.
                if (_points[_dragIndex] != location)
                {
                    _points[_dragIndex] = location;
                    UpdatePointText(_dragIndex);
                    pictureBox_Screen.Invalidate();
                }
            }
            else
            {
                // When not dragging, the cursor shows whether a movable point is under the mouse;
                // the fixed start keeps the cross cursor.
                int index = HitTestPoint(e.Location);
                pictureBox_Screen.Cursor = (index >= 0 && !IsFixedPoint(index)) ? Cursors.SizeAll : Cursors.Cross;
            }
        }

        private void pictureBox_Screen_MouseUp(object sender, MouseEventArgs e)
        {
            _dragIndex = -1;
        }

        private void pictureBox_Screen_MouseLeave(object sender, EventArgs e)
        {
            label_Position.Text = "";
        }
        #endregion

        #region 描画
        private void pictureBox_Screen_Paint(object sender, PaintEventArgs e)
        {
            // The picture box draws the bitmap itself; this only overlays the path, so an empty
            // path needs nothing.
            if (_points.Count == 0)
            {
                return;
            }

            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;

            // Consecutive points are joined in order, each segment ending in an arrow that shows
            // the direction of travel.
            if (_points.Count >= 2)
            {
                using (Pen linePen = new Pen(Color.Red, 2f))
                {
                    linePen.EndCap = LineCap.ArrowAnchor;
                    for (int i = 1; i < _points.Count; i++)
                    {
                        g.DrawLine(linePen, _points[i - 1], _points[i]);
                    }
                }
            }

            using (Font numberFont = new Font(Font.FontFamily, 8f, FontStyle.Bold))
            {
                for (int i = 0; i < _points.Count; i++)
                {
                    Point point = _points[i];
                    Rectangle rect = new Rectangle(point.X - PointRadius, point.Y - PointRadius, PointRadius * 2, PointRadius * 2);

                    // Grey marks a fixed start, green a movable start, and blue every later point.
                    Color fillColor = IsFixedPoint(i) ? Color.Gray : (i == 0 ? Color.Green : Color.Blue);
                    using (SolidBrush brush = new SolidBrush(fillColor))
                    {
                        g.FillEllipse(brush, rect);
                    }
                    // The selected point gets a yellow outline and a black square 2 pixels larger
                    // on each side.
                    g.DrawEllipse(i == _selectedIndex ? Pens.Yellow : Pens.White, rect);
                    if (i == _selectedIndex)
                    {
                        Rectangle selRect = rect;
                        selRect.Inflate(2, 2);
                        g.DrawRectangle(Pens.Black, selRect);
                    }

                    // 点の番号
                    string number = (i + 1).ToString();
                    // The number sits above and to the right of the marker; it is drawn in white
                    // one pixel offset, then in black, so it reads on light and dark pictures.
                    Point textPoint = new Point(point.X + PointRadius + 1, point.Y - PointRadius - 12);
                    g.DrawString(number, numberFont, Brushes.White, textPoint.X + 1, textPoint.Y + 1);
                    g.DrawString(number, numberFont, Brushes.Black, textPoint);
                }
            }
        }
        #endregion
    }
}
