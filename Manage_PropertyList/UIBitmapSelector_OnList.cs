/*
 * A WinForms control that lets the user pick a bitmap from disk, from the clipboard or from the
 * library's symbol tool, and shows a zoomed preview of the choice. Disk and clipboard picks both
 * go through GetBitmapSizeAndCompare_Static, which may convert the image, offer shrink or trim
 * against the library's screen bitmap, and rewrite the path before it is stored in FileName. Init
 * must supply the library first; until then the disk and symbol buttons do nothing and
 * ImagePreview leaves the preview unchanged. The symbol button launches the tool, then a 200 ms
 * timer polls until the tool reports done and imports the clipboard image.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Manage_PropertyList
{
    public class UIBitmapSelector_OnList : UserControl
    {
        #region declaration of control

        private IContainer components;
        protected Button button_Clipboard;
        protected Button button_Symbol;
        protected Button button_Disk;
        protected Label label_ReadFrom;
        protected PictureBox pictureBox_Preview;
        protected Timer timer_SymbolFactory;

        /// <summary>
        /// Set only by Init and null until then; every library-backed path checks it or receives
        /// it.
        /// </summary>
        protected PPGLIB_Managed.ManagedLibrary _manageLIB = null;
        protected ushort _dispID_BitmapName = 0;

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
            this.components = new System.ComponentModel.Container();
            this.button_Clipboard = new System.Windows.Forms.Button();
            this.button_Symbol = new System.Windows.Forms.Button();
            this.button_Disk = new System.Windows.Forms.Button();
            this.label_ReadFrom = new System.Windows.Forms.Label();
            this.pictureBox_Preview = new System.Windows.Forms.PictureBox();
            this.timer_SymbolFactory = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_Preview)).BeginInit();
            this.SuspendLayout();
            // 
            // button_Clipboard
            // 
            this.button_Clipboard.Location = new System.Drawing.Point(85, 53);
            this.button_Clipboard.Name = "button_Clipboard";
            this.button_Clipboard.Size = new System.Drawing.Size(61, 19);
            this.button_Clipboard.TabIndex = 9;
            this.button_Clipboard.Text = "Clipboard";
            this.button_Clipboard.UseVisualStyleBackColor = true;
            this.button_Clipboard.Click += new System.EventHandler(this.button_Clipboard_Click);
            // 
            // button_Symbol
            // 
            this.button_Symbol.Location = new System.Drawing.Point(85, 34);
            this.button_Symbol.Name = "button_Symbol";
            this.button_Symbol.Size = new System.Drawing.Size(61, 19);
            this.button_Symbol.TabIndex = 8;
            this.button_Symbol.Text = "Symbol";
            this.button_Symbol.UseVisualStyleBackColor = true;
            this.button_Symbol.Click += new System.EventHandler(this.button_Symbol_Click);
            // 
            // button_Disk
            // 
            this.button_Disk.Location = new System.Drawing.Point(85, 15);
            this.button_Disk.Name = "button_Disk";
            this.button_Disk.Size = new System.Drawing.Size(61, 19);
            this.button_Disk.TabIndex = 7;
            this.button_Disk.Text = "Disk";
            this.button_Disk.UseVisualStyleBackColor = true;
            this.button_Disk.Click += new System.EventHandler(this.button_Disk_Click);
            // 
            // label_ReadFrom
            // 
            this.label_ReadFrom.AutoSize = true;
            this.label_ReadFrom.Location = new System.Drawing.Point(84, 1);
            this.label_ReadFrom.Name = "label_ReadFrom";
            this.label_ReadFrom.Size = new System.Drawing.Size(64, 12);
            this.label_ReadFrom.TabIndex = 6;
            this.label_ReadFrom.Text = "Read from...";
            // 
            // pictureBox_Preview
            // 
            this.pictureBox_Preview.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pictureBox_Preview.Location = new System.Drawing.Point(2, 1);
            this.pictureBox_Preview.Name = "pictureBox_Preview";
            this.pictureBox_Preview.Size = new System.Drawing.Size(75, 75);
            this.pictureBox_Preview.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox_Preview.TabIndex = 5;
            this.pictureBox_Preview.TabStop = false;
            // 
            // timer_SymbolFactory
            // 
            this.timer_SymbolFactory.Interval = 200;
            this.timer_SymbolFactory.Tick += new System.EventHandler(this.timer_SymbolFactory_Tick);
            // 
            // UIBitmapSelector_OnList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.button_Clipboard);
            this.Controls.Add(this.button_Symbol);
            this.Controls.Add(this.button_Disk);
            this.Controls.Add(this.label_ReadFrom);
            this.Controls.Add(this.pictureBox_Preview);
            this.Name = "UIBitmapSelector_OnList";
            this.Size = new System.Drawing.Size(150, 76);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_Preview)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        #region property
        public event EventHandler OnFileNameChanged;
        protected string _FileName = "";
        /// <summary>
        /// Each set, even with the same value, reloads the preview and raises OnFileNameChanged
        /// with null event args.
        /// </summary>
        public string FileName
        {
            get
            {
                return _FileName;
            }
            set
            {
                _FileName = value;
                ImagePreview();
                if (OnFileNameChanged != null) OnFileNameChanged(this, null);
            }
        }
        #endregion

        #region public
        public UIBitmapSelector_OnList()
        {
            InitializeComponent();
            this.Disposed += new EventHandler(UIBitmapSelector_OnList_Disposed);
        }
        void UIBitmapSelector_OnList_Disposed(object sender, EventArgs e)
        {
            // Stopping the timer here keeps a pending tick from importing into a control that is
            // already disposed.
            this.Disposed -= UIBitmapSelector_OnList_Disposed;
            if (timer_SymbolFactory.Enabled == true) timer_SymbolFactory.Stop();
        }
        public void Init( PPGLIB_Managed.ManagedLibrary library )
        {
            _manageLIB = library;
        }
        /// <summary>
        /// Returns the library's error code, or 0 when there is no library or the name is empty.
        /// </summary>
        public short ImagePreview()
        {
            short sErrorCode = 0;
            if (_manageLIB != null)
            {
                if (FileName.Length > 0)
                {
                    Bitmap _bitmap = _manageLIB.EZH_LoadBitmap(FileName, ref sErrorCode);
                    // The preview is replaced only when the code is above 1; otherwise the
                    // previous image stays shown.
                    if (sErrorCode > 1) pictureBox_Preview.Image = _bitmap;
                }
                else
                {
                    pictureBox_Preview.Image = null;
                }
            }
            return sErrorCode;
        }
        #endregion

        #region event of control
        private void button_Disk_Click(object sender, EventArgs e)
        {
            AddFromDisk();
        }

        private void button_Symbol_Click(object sender, EventArgs e)
        {
            CallSymbolFactory();
        }
        private void button_Clipboard_Click(object sender, EventArgs e)
        {
            ReadImageFromClipboard();
        }
        #endregion

        #region protected

        public static bool ReadImageFromDisc_Static(ref string fileName,PPGLIB_Managed.ManagedLibrary _manageLIB, IWin32Window owner)
        {
            if (_manageLIB != null)
            {
                fileName = _manageLIB.ShowPlacebarCustomFileDialog(PPGLIB_CLI.CPlacebarCustomFileDialog.MODE.READ);
                // Short-circuit skips the size check when the dialog returns an empty path; on
                // success fileName may have been rewritten by the check.
                return (fileName.Length > 0) && GetBitmapSizeAndCompare_Static(ref fileName, _manageLIB, owner);
            }
            return false;
        }
        public bool ReadImageFromDisk(ref string fileName)
        {
            return ReadImageFromDisc_Static(ref fileName, _manageLIB, this);
        }
        
        protected void AddFromDisk()
        {
            string strFileName = "";
            // FileName is assigned only on success, so a cancelled dialog keeps the current name
            // and raises no event.
            if (ReadImageFromDisk(ref strFileName) == true) FileName = strFileName;
        }

        protected void CallSymbolFactory()
        {
            if (_manageLIB != null)
            {
                _manageLIB.CallSymbolFactory();
                // The timer keeps running until a tick sees CheckSymbolFactory return true.
                timer_SymbolFactory.Enabled = true;
            }
        }

        public static bool ReadImageFromClipboard_Static(ref string fileName, PPGLIB_Managed.ManagedLibrary _manageLIB, IWin32Window owner)
        {
            // This marker is matched case-insensitively by the size helpers to read from the
            // clipboard instead of a file.
            fileName = "<Clipboard>";
            return GetBitmapSizeAndCompare_Static(ref fileName, _manageLIB, owner);
        }
        protected void ReadImageFromClipboard()
        {
            string strFileName = "";
            if (ReadImageFromClipboard_Static(ref strFileName, _manageLIB, this) == false) return;
            FileName = strFileName;
        }
        # endregion
        #region private

        /// <summary>
        /// Any exception, or an empty clipboard, yields a 0x0 size; the loaded image is disposed
        /// once its size is read.
        /// </summary>
        static private Size GetBitmapSize_Static(string filePath)
        {
            Size sizeBitmap = new Size();
            if ( string.Compare(filePath,"<Clipboard>",true) == 0 )
            {
                try
                {
                    using (Image _image = Clipboard.GetImage())
                    {
                        if (_image != null)
                        {
                            sizeBitmap = _image.Size; 
                        }
                    }
                }
                catch (Exception)
                {
                    return sizeBitmap;
                }

            }
            else
            {
                try
                {
                    using (Bitmap _bitmap = new Bitmap(filePath))
                    {
                        if (_bitmap != null) sizeBitmap = _bitmap.Size;
                    }
                }
                catch (Exception)
                {
                    return sizeBitmap;
                }
            }
            return sizeBitmap;
        }

        static private bool GetBitmapSizeAndCompare_Static(ref string filePath, PPGLIB_Managed.ManagedLibrary _manageLIB, IWin32Window owner)
        {
            if (filePath.Length <= 0) return false;

            // The screen bitmap is the reference size for the shrink-or-trim decision and is
            // disposed when the check ends.
            using (Bitmap _EZ_bitmap = _manageLIB.EZH_GetScreenBitmap())
            {
                Size sizeBitmap = GetBitmapSize_Static(filePath);
                // Only the clipboard case is rejected for a zero size; an unreadable file keeps
                // 0x0 and falls through to the library load below.
                if (string.Compare(filePath, "<Clipboard>", true) == 0 && sizeBitmap.Width <= 0 && sizeBitmap.Height <= 0)
                {
                    return false;
                }

                string tempPath = _manageLIB.ConvertBitmap32BitTo24Bit(filePath);
                // A different path means the conversion made a temporary copy, which the finally
                // block deletes whichever way this method exits.
                bool bTemp = (string.Compare(filePath, tempPath, true) != 0 );
                if (bTemp == true)
                {
                    filePath = tempPath;
                }

                try
                {
                    // Both dimensions must be strictly larger: with an 800x600 screen bitmap, a
                    // 1000x500 image takes the plain load branch.
                    if (_EZ_bitmap.Size.Width < sizeBitmap.Width && _EZ_bitmap.Size.Height < sizeBitmap.Height)
                    {
                        PPGLIB_Managed.UIBitmapShrinkTrimDlg _shrinkTrimDLG = new PPGLIB_Managed.UIBitmapShrinkTrimDlg();
                        if (_shrinkTrimDLG.ShowShrinkTrimDlg(owner) == DialogResult.OK)
                        {
                            // The flag is true for Shrink and false for trim; filePath is passed
                            // by ref so the library can replace it.
                            _manageLIB.BitmapShrinkTrim(ref filePath, _EZ_bitmap.Size.Width, _EZ_bitmap.Size.Height, (bool)(_shrinkTrimDLG.Result == PPGLIB_Managed.UIBitmapShrinkTrimDlg.ShrinkORTrim.Shrink));
                        }
                        else
                        {
                            // A cancelled dialog rejects the pick; the temporary file is still
                            // removed by finally.
                            return false;
                        }
                    }
                    else
                    {
                        short sErrorCode = 0;
                        using (Bitmap tempBitmap = _manageLIB.EZH_LoadBitmap(filePath, ref sErrorCode))
                        {
                            if (tempBitmap != null)
                            {
                                // On success the path becomes the error code in angle brackets,
                                // for example "<3>", and that token is what later reaches FileName
                                // and ImagePreview.
                                filePath = "<" + sErrorCode + ">";
                            }
                            else
                            {
                                return false;
                            }
                        }
                    }
                }
                finally
                {
                    // clean up temporary bitmap file
                    if( bTemp == true && System.IO.File.Exists(tempPath) == true ) System.IO.File.Delete(tempPath);
                }
            }
            return true;
        }
        private bool GetBitmapSizeAndCompare(ref string filePath)
        {
            return GetBitmapSizeAndCompare_Static(ref filePath, _manageLIB, this);
        }
        private void timer_SymbolFactory_Tick(object sender, EventArgs e)
        {
            if (_manageLIB != null && _manageLIB.CheckSymbolFactory() == true)
            {
                // The timer is disabled before the import so a later tick cannot read the
                // clipboard a second time.
                timer_SymbolFactory.Enabled = false;
                ReadImageFromClipboard();
            }
        }
        #endregion
    }
}
