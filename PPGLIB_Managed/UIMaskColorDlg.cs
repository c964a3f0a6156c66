/*
 * Lets the user pick one RGB colour of a bitmap as the transparent colour and previews the result.
 * ShowMaskDialog sizes the image view with an integer zoom, sets the starting colour and shows the
 * form modally. A left click on the image maps the point back to a source pixel and passes its
 * colour to SetTransColor. SetTransColor updates the swatch and rebuilds _previewImage through
 * MakeMaskedImage, and the preview paint handler draws that bitmap over a checkerboard.
 * _previewImage belongs to the dialog and is disposed on each rebuild and in Dispose, while
 * _targetImage is only read.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace PPGLIB_Managed
{
    /// <summary>
    /// Picks the transparent (mask) colour of a bitmap: a click on the image takes the colour of
    /// that pixel; the preview shows the image with that colour left out.
    /// </summary>
    public class UIMaskColorDlg : Form
    {
        #region 定数
        /// <summary>
        /// Visible size of the zoomed image; the panel is 4 pixels larger in each direction for its
        /// 3D border.
        /// </summary>
        private static readonly Size ImageAreaSize = new Size(260, 260);
        private const int MaxZoom = 8;
        #endregion

        #region フィールド
        private Label label_Image;
        private Panel panel_Image;
        private PictureBox pictureBox_Image;
        private Label label_Pointer;
        private Label label_TransColor;
        private Panel panel_TransColor;
        private Label label_TransColorValue;
        private Label label_Preview;
        private PictureBox pictureBox_Preview;
        private Button button_OK;
        private Button button_Cancel;

        private Bitmap _targetImage;
        private Bitmap _previewImage;
        private int _zoom = 1;
        private Color _transColor = Color.White;
        #endregion

        #region コンストラクタ
        public UIMaskColorDlg()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.label_Image = new Label();
            this.panel_Image = new Panel();
            this.pictureBox_Image = new PictureBox();
            this.label_Pointer = new Label();
            this.label_TransColor = new Label();
            this.panel_TransColor = new Panel();
            this.label_TransColorValue = new Label();
            this.label_Preview = new Label();
            this.pictureBox_Preview = new PictureBox();
            this.button_OK = new Button();
            this.button_Cancel = new Button();
            this.panel_Image.SuspendLayout();
            this.SuspendLayout();
            //
            // label_Image
            //
            this.label_Image.AutoSize = true;
            this.label_Image.Location = new Point(12, 12);
            this.label_Image.Name = "label_Image";
            this.label_Image.Text = "Click the color to make transparent:";
            //
            // panel_Image
            //
            this.panel_Image.AutoScroll = true;
            this.panel_Image.BackColor = SystemColors.AppWorkspace;
            this.panel_Image.BorderStyle = BorderStyle.Fixed3D;
            this.panel_Image.Controls.Add(this.pictureBox_Image);
            this.panel_Image.Location = new Point(12, 30);
            this.panel_Image.Name = "panel_Image";
            this.panel_Image.Size = new Size(ImageAreaSize.Width + 4, ImageAreaSize.Height + 4);
            //
            // pictureBox_Image
            //
            this.pictureBox_Image.Cursor = Cursors.Cross;
            this.pictureBox_Image.Location = new Point(0, 0);
            this.pictureBox_Image.Name = "pictureBox_Image";
            this.pictureBox_Image.Size = new Size(0, 0);
            this.pictureBox_Image.Paint += new PaintEventHandler(this.pictureBox_Image_Paint);
            this.pictureBox_Image.MouseMove += new MouseEventHandler(this.pictureBox_Image_MouseMove);
            this.pictureBox_Image.MouseLeave += new EventHandler(this.pictureBox_Image_MouseLeave);
            this.pictureBox_Image.MouseClick += new MouseEventHandler(this.pictureBox_Image_MouseClick);
            //
            // label_Pointer
            //
            this.label_Pointer.AutoSize = true;
            this.label_Pointer.Location = new Point(12, this.panel_Image.Bottom + 6);
            this.label_Pointer.Name = "label_Pointer";
            this.label_Pointer.Text = "";
            //
            // label_TransColor
            //
            int rightLeft = this.panel_Image.Right + 16;
            this.label_TransColor.AutoSize = true;
            this.label_TransColor.Location = new Point(rightLeft, 12);
            this.label_TransColor.Name = "label_TransColor";
            this.label_TransColor.Text = "Transparent Color:";
            //
            // panel_TransColor
            //
            this.panel_TransColor.BorderStyle = BorderStyle.FixedSingle;
            this.panel_TransColor.Location = new Point(rightLeft, 30);
            this.panel_TransColor.Name = "panel_TransColor";
            this.panel_TransColor.Size = new Size(40, 24);
            //
            // label_TransColorValue
            //
            this.label_TransColorValue.AutoSize = true;
            this.label_TransColorValue.Location = new Point(rightLeft + 48, 35);
            this.label_TransColorValue.Name = "label_TransColorValue";
            this.label_TransColorValue.Text = "";
            //
            // label_Preview
            //
            this.label_Preview.AutoSize = true;
            this.label_Preview.Location = new Point(rightLeft, 66);
            this.label_Preview.Name = "label_Preview";
            this.label_Preview.Text = "Preview:";
            //
            // pictureBox_Preview
            //
            this.pictureBox_Preview.BorderStyle = BorderStyle.Fixed3D;
            this.pictureBox_Preview.Location = new Point(rightLeft, 84);
            this.pictureBox_Preview.Name = "pictureBox_Preview";
            this.pictureBox_Preview.Size = new Size(132, 132);
            this.pictureBox_Preview.Paint += new PaintEventHandler(this.pictureBox_Preview_Paint);
            //
            // button_OK
            //
            this.button_OK.DialogResult = DialogResult.OK;
            this.button_OK.Location = new Point(rightLeft + 132 - 75, this.panel_Image.Bottom - 52);
            this.button_OK.Name = "button_OK";
            this.button_OK.Size = new Size(75, 23);
            this.button_OK.Text = "OK";
            this.button_OK.UseVisualStyleBackColor = true;
            //
            // button_Cancel
            //
            this.button_Cancel.DialogResult = DialogResult.Cancel;
            this.button_Cancel.Location = new Point(rightLeft + 132 - 75, this.panel_Image.Bottom - 23);
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.Size = new Size(75, 23);
            this.button_Cancel.Text = "Cancel";
            this.button_Cancel.UseVisualStyleBackColor = true;
            //
            // UIMaskColorDlg
            //
            this.AcceptButton = this.button_OK;
            this.CancelButton = this.button_Cancel;
            this.ClientSize = new Size(rightLeft + 132 + 12, this.label_Pointer.Bottom + 12);
            this.Controls.Add(this.label_Image);
            this.Controls.Add(this.panel_Image);
            this.Controls.Add(this.label_Pointer);
            this.Controls.Add(this.label_TransColor);
            this.Controls.Add(this.panel_TransColor);
            this.Controls.Add(this.label_TransColorValue);
            this.Controls.Add(this.label_Preview);
            this.Controls.Add(this.pictureBox_Preview);
            this.Controls.Add(this.button_OK);
            this.Controls.Add(this.button_Cancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UIMaskColorDlg";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Transparent Color";
            this.panel_Image.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && _previewImage != null)
            {
                _previewImage.Dispose();
                _previewImage = null;
            }
            base.Dispose(disposing);
        }
        #endregion

        #region プロパティ
        /// <summary>
        /// The chosen transparent colour (opaque RGB).
        /// </summary>
        public Color TransColor
        {
            get { return _transColor; }
        }
        #endregion

        #region メソッド
        /// <summary>
        /// Shows the dialog over targetImage (may be null), starting from transColor.
        /// </summary>
        public DialogResult ShowMaskDialog(ManagedLibrary manageLIB, Bitmap targetImage, Color transColor)
        {
            _targetImage = targetImage;
            if (_targetImage != null)
            {
                // Small images are enlarged to fill the area; large ones are shown 1:1 with scroll bars.
                int largest = Math.Max(_targetImage.Width, _targetImage.Height);
                // Integer zoom from the longer side: 32×20 gives 260 / 32 = 8, 100×50 gives 2, and
                // 300×300 gives 0, which is raised to 1. Max(largest, 1) avoids division by zero
                // for an empty image.
                _zoom = Math.Max(1, Math.Min(MaxZoom, ImageAreaSize.Width / Math.Max(largest, 1)));
                // The picture box takes the zoomed size; the panel's AutoScroll adds scroll bars
                // when that exceeds the panel.
                pictureBox_Image.Size = new Size(_targetImage.Width * _zoom, _targetImage.Height * _zoom);
            }
            else
            {
                label_Image.Text = "No image.";
            }
            SetTransColor(transColor);

            IWin32Window owner = (manageLIB != null) ? manageLIB.Win32Window : null;
            return ShowDialog(owner);
        }

        private void SetTransColor(Color color)
        {
            // Alpha is dropped, so the stored colour is always opaque.
            _transColor = Color.FromArgb(color.R, color.G, color.B);
            panel_TransColor.BackColor = _transColor;
            label_TransColorValue.Text = _transColor.R + ", " + _transColor.G + ", " + _transColor.B;

            // The old preview is disposed before it is replaced, so its GDI+ resources are not
            // left to the finalizer.
            if (_previewImage != null)
            {
                _previewImage.Dispose();
                _previewImage = null;
            }
            if (_targetImage != null)
            {
                _previewImage = MakeMaskedImage(_targetImage, _transColor);
            }
            pictureBox_Preview.Invalidate();
        }

        private static Bitmap MakeMaskedImage(Bitmap image, Color transColor)
        {
            // Drawing into a new 32bpp ARGB bitmap gives every source format the same pixel layout
            // for the loop below and leaves the source untouched.
            Bitmap result = new Bitmap(image.Width, image.Height, PixelFormat.Format32bppArgb);
            using (Graphics g = Graphics.FromImage(result))
            {
                g.DrawImage(image, new Rectangle(0, 0, image.Width, image.Height));
            }

            Rectangle rect = new Rectangle(0, 0, result.Width, result.Height);
            BitmapData data = result.LockBits(rect, ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);
            try
            {
                // Stride / 4 ints per row; each int is one pixel in the layout that Color.ToArgb
                // uses.
                int[] pixels = new int[data.Stride / 4 * data.Height];
                Marshal.Copy(data.Scan0, pixels, 0, pixels.Length);
                // Only RGB is compared, so mask 0x00FF00FF matches both 0xFFFF00FF and 0x80FF00FF.
                // Matching pixels become 0, which is fully transparent.
                int mask = transColor.ToArgb() & 0x00FFFFFF;
                for (int i = 0; i < pixels.Length; i++)
                {
                    if ((pixels[i] & 0x00FFFFFF) == mask)
                        pixels[i] = 0;
                }
                Marshal.Copy(pixels, 0, data.Scan0, pixels.Length);
            }
            finally
            {
                // Unlocking writes the changed pixels back into result and must happen even if
                // copying fails.
                result.UnlockBits(data);
            }
            return result;
        }

        private bool GetImagePoint(Point location, out Point imagePoint)
        {
            // Maps control pixels to source pixels by integer division: at zoom 4, (13, 7) becomes
            // (3, 1). imagePoint is set even when false is returned.
            imagePoint = new Point(location.X / _zoom, location.Y / _zoom);
            return (_targetImage != null && imagePoint.X >= 0 && imagePoint.Y >= 0 && imagePoint.X < _targetImage.Width && imagePoint.Y < _targetImage.Height);
        }

        private static void DrawChecker(Graphics g, Rectangle rect)
        {
            using (HatchBrush brush = new HatchBrush(HatchStyle.LargeCheckerBoard, Color.LightGray, Color.White))
            {
                g.FillRectangle(brush, rect);
            }
        }

        private static void DrawZoomed(Graphics g, Image image, Rectangle rect)
        {
            // Nearest neighbour keeps enlarged pixels as sharp blocks, and the half-pixel offset
            // aligns those blocks with the destination rectangle.
            g.InterpolationMode = InterpolationMode.NearestNeighbor;
            g.PixelOffsetMode = PixelOffsetMode.Half;
            g.DrawImage(image, rect);
        }
        #endregion

        #region イベントハンドラ
        private void pictureBox_Image_Paint(object sender, PaintEventArgs e)
        {
            if (_targetImage != null)
                DrawZoomed(e.Graphics, _targetImage, new Rectangle(Point.Empty, pictureBox_Image.Size));
        }

        private void pictureBox_Image_MouseMove(object sender, MouseEventArgs e)
        {
            Point imagePoint;
            if (GetImagePoint(e.Location, out imagePoint))
            {
                Color pixel = _targetImage.GetPixel(imagePoint.X, imagePoint.Y);
                label_Pointer.Text = "(" + imagePoint.X + ", " + imagePoint.Y + ")  " + pixel.R + ", " + pixel.G + ", " + pixel.B;
            }
            else
            {
                label_Pointer.Text = "";
            }
        }

        private void pictureBox_Image_MouseLeave(object sender, EventArgs e)
        {
            label_Pointer.Text = "";
        }

        private void pictureBox_Image_MouseClick(object sender, MouseEventArgs e)
        {
            Point imagePoint;
            // Only the left button picks a colour, and only inside the image.
            if (e.Button == MouseButtons.Left && GetImagePoint(e.Location, out imagePoint))
                SetTransColor(_targetImage.GetPixel(imagePoint.X, imagePoint.Y));
        }

        private void pictureBox_Preview_Paint(object sender, PaintEventArgs e)
        {
            Rectangle client = pictureBox_Preview.ClientRectangle;
            DrawChecker(e.Graphics, client);
            if (_previewImage == null)
                return;

            // The whole image, enlarged or reduced to fit, keeping its proportions.
            float scale = Math.Min((float)client.Width / _previewImage.Width, (float)client.Height / _previewImage.Height);
            // Enlargement is rounded down to a whole factor so every source pixel becomes an equal
            // block; reduction keeps the exact factor. Example: a 128×128 client and a 40×40 image
            // give 3.2, floored to 3.
            if (scale > 1.0f)
                scale = (float)Math.Floor(scale);
            // Max(1, …) keeps at least one pixel for very thin images. Continuing the example, the
            // image is drawn at 120×120 from (4, 4).
            Size size = new Size(Math.Max(1, (int)(_previewImage.Width * scale)), Math.Max(1, (int)(_previewImage.Height * scale)));
            Rectangle rect = new Rectangle((client.Width - size.Width) / 2, (client.Height - size.Height) / 2, size.Width, size.Height);
            DrawZoomed(e.Graphics, _previewImage, rect);
        }
        #endregion
    }
}
