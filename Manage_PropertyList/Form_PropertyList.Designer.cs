namespace Manage_PropertyList
{
    partial class Form_PropertyList
    {
        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form_PropertyList));
            this.comboBox_ObjectList = new System.Windows.Forms.ComboBox();
            this.imageList_ObjectList = new System.Windows.Forms.ImageList(this.components);
            this.button_Font = new System.Windows.Forms.Button();
            this.comboBox_RenderingHint = new System.Windows.Forms.ComboBox();
            this.comboBox_PixelOffset = new System.Windows.Forms.ComboBox();
            this.panel_FontOption = new System.Windows.Forms.Panel();
            this.uiPropertyGrid = new UIPropertyGrid();
            this.panel_FontOption.SuspendLayout();
            this.SuspendLayout();
            // 
            // comboBox_ObjectList
            // 
            this.comboBox_ObjectList.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBox_ObjectList.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboBox_ObjectList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_ObjectList.FormattingEnabled = true;
            this.comboBox_ObjectList.Location = new System.Drawing.Point(0, 1);
            this.comboBox_ObjectList.Margin = new System.Windows.Forms.Padding(1);
            this.comboBox_ObjectList.Name = "comboBox_ObjectList";
            this.comboBox_ObjectList.Size = new System.Drawing.Size(250, 23);
            this.comboBox_ObjectList.TabIndex = 1;
            this.comboBox_ObjectList.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.comboBox_ObjectList_DrawItem);
            this.comboBox_ObjectList.SelectedIndexChanged += new System.EventHandler(this.comboBox_ObjectList_SelectedIndexChanged);
            // 
            // imageList_ObjectList
            // 
            this.imageList_ObjectList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList_ObjectList.ImageStream")));
            this.imageList_ObjectList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList_ObjectList.Images.SetKeyName(0, "ActiveScreenSaver.png");
            this.imageList_ObjectList.Images.SetKeyName(1, "AdjustBacklight.png");
            this.imageList_ObjectList.Images.SetKeyName(2, "AdjustContrast.png");
            this.imageList_ObjectList.Images.SetKeyName(3, "AlarmHistory.png");
            this.imageList_ObjectList.Images.SetKeyName(4, "AlarmMessage2.png");
            this.imageList_ObjectList.Images.SetKeyName(5, "AnalogClock.png");
            this.imageList_ObjectList.Images.SetKeyName(6, "AnalogMeter.png");
            this.imageList_ObjectList.Images.SetKeyName(7, "AnimationBitmap.png");
            this.imageList_ObjectList.Images.SetKeyName(8, "BarMeter.png");
            this.imageList_ObjectList.Images.SetKeyName(9, "BitmapButton.png");
            this.imageList_ObjectList.Images.SetKeyName(10, "BlockArrowICON.png");
            this.imageList_ObjectList.Images.SetKeyName(11, "ChangeScreen.png");
            this.imageList_ObjectList.Images.SetKeyName(12, "Circle.png");
            this.imageList_ObjectList.Images.SetKeyName(13, "CubeIcon.png");
            this.imageList_ObjectList.Images.SetKeyName(14, "DigitalClock.png");
            this.imageList_ObjectList.Images.SetKeyName(15, "DynamicBitmap.png");
            this.imageList_ObjectList.Images.SetKeyName(16, "DynamicText.png");
            this.imageList_ObjectList.Images.SetKeyName(17, "Frame.png");
            this.imageList_ObjectList.Images.SetKeyName(18, "ImageText.png");
            this.imageList_ObjectList.Images.SetKeyName(19, "IncDecHour.png");
            this.imageList_ObjectList.Images.SetKeyName(20, "IncDecValue.png");
            this.imageList_ObjectList.Images.SetKeyName(21, "IndicatorButton.png");
            this.imageList_ObjectList.Images.SetKeyName(22, "IndicatorLight.png");
            this.imageList_ObjectList.Images.SetKeyName(23, "KeyButton.png");
            this.imageList_ObjectList.Images.SetKeyName(24, "Line.png");
            this.imageList_ObjectList.Images.SetKeyName(25, "LineGraph.png");
            this.imageList_ObjectList.Images.SetKeyName(26, "LineTrendGraph.png");
            this.imageList_ObjectList.Images.SetKeyName(27, "LookupText.png");
            this.imageList_ObjectList.Images.SetKeyName(28, "MultistateIndicator.png");
            this.imageList_ObjectList.Images.SetKeyName(29, "MultistateBitmap.png");
            this.imageList_ObjectList.Images.SetKeyName(30, "NumericDisplay.png");
            this.imageList_ObjectList.Images.SetKeyName(31, "NumericEntry.png");
            this.imageList_ObjectList.Images.SetKeyName(32, "PIDBarMeter.png");
            this.imageList_ObjectList.Images.SetKeyName(33, "PIDTrendGraph.png");
            this.imageList_ObjectList.Images.SetKeyName(34, "ShowPopupWindow.png");
            this.imageList_ObjectList.Images.SetKeyName(35, "PushButton.png");
            this.imageList_ObjectList.Images.SetKeyName(36, "RadioButton.png");
            this.imageList_ObjectList.Images.SetKeyName(37, "Recipe.png");
            this.imageList_ObjectList.Images.SetKeyName(38, "CallRecipe.png");
            this.imageList_ObjectList.Images.SetKeyName(39, "Rectangle.png");
            this.imageList_ObjectList.Images.SetKeyName(40, "ScreenSelector.png");
            this.imageList_ObjectList.Images.SetKeyName(41, "SetLanguage.png");
            this.imageList_ObjectList.Images.SetKeyName(42, "Slider.png");
            this.imageList_ObjectList.Images.SetKeyName(43, "StaticBitmap.png");
            this.imageList_ObjectList.Images.SetKeyName(44, "StaticText.png");
            this.imageList_ObjectList.Images.SetKeyName(45, "StepSwitch.png");
            this.imageList_ObjectList.Images.SetKeyName(46, "Switch.png");
            this.imageList_ObjectList.Images.SetKeyName(47, "TextEntry.png");
            this.imageList_ObjectList.Images.SetKeyName(48, "Thumbwheel.png");
            this.imageList_ObjectList.Images.SetKeyName(49, "Triangle.png");
            this.imageList_ObjectList.Images.SetKeyName(50, "TriggeredText.png");
            this.imageList_ObjectList.Images.SetKeyName(51, "TristateSwitch.png");
            this.imageList_ObjectList.Images.SetKeyName(52, "ValveIndicator.png");
            this.imageList_ObjectList.Images.SetKeyName(53, "VolumeControl.png");
            this.imageList_ObjectList.Images.SetKeyName(54, "Child_End.png");
            this.imageList_ObjectList.Images.SetKeyName(55, "Child_Middle.png");
            this.imageList_ObjectList.Images.SetKeyName(56, "Group.png");
            this.imageList_ObjectList.Images.SetKeyName(57, "Screen.png");
            // 
            // button_Font
            // 
            this.button_Font.Location = new System.Drawing.Point(3, 2);
            this.button_Font.Name = "button_Font";
            this.button_Font.Size = new System.Drawing.Size(54, 20);
            this.button_Font.TabIndex = 2;
            this.button_Font.Text = "Font";
            this.button_Font.UseVisualStyleBackColor = true;
            this.button_Font.Click += new System.EventHandler(this.button_Font_Click);
            // 
            // comboBox_RenderingHint
            // 
            this.comboBox_RenderingHint.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBox_RenderingHint.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_RenderingHint.FormattingEnabled = true;
            this.comboBox_RenderingHint.Location = new System.Drawing.Point(62, 2);
            this.comboBox_RenderingHint.Name = "comboBox_RenderingHint";
            this.comboBox_RenderingHint.Size = new System.Drawing.Size(91, 21);
            this.comboBox_RenderingHint.TabIndex = 3;
            this.comboBox_RenderingHint.SelectedIndexChanged += new System.EventHandler(this.comboBox_RenderingHint_SelectedIndexChanged);
            // 
            // comboBox_PixelOffset
            // 
            this.comboBox_PixelOffset.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBox_PixelOffset.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_PixelOffset.FormattingEnabled = true;
            this.comboBox_PixelOffset.Location = new System.Drawing.Point(157, 2);
            this.comboBox_PixelOffset.Name = "comboBox_PixelOffset";
            this.comboBox_PixelOffset.Size = new System.Drawing.Size(90, 21);
            this.comboBox_PixelOffset.TabIndex = 4;
            this.comboBox_PixelOffset.SelectedIndexChanged += new System.EventHandler(this.comboBox_PixelOffset_SelectedIndexChanged);
            // 
            // panel_FontOption
            // 
            this.panel_FontOption.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.panel_FontOption.Controls.Add(this.button_Font);
            this.panel_FontOption.Controls.Add(this.comboBox_PixelOffset);
            this.panel_FontOption.Controls.Add(this.comboBox_RenderingHint);
            this.panel_FontOption.Location = new System.Drawing.Point(1, 427);
            this.panel_FontOption.Name = "panel_FontOption";
            this.panel_FontOption.Size = new System.Drawing.Size(249, 26);
            this.panel_FontOption.TabIndex = 5;
            //
            // uiPropertyGrid
            // 
            this.uiPropertyGrid.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.uiPropertyGrid.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.uiPropertyGrid.FilterType = PropertyElement_Filter.FilterTypeEnum.All;
            this.uiPropertyGrid.GridMode = UIPropertyGrid.GridModeEnum.MainMode;
            this.uiPropertyGrid.IsEditVisible = false;
            this.uiPropertyGrid.IsReadOnly = false;
            this.uiPropertyGrid.Location = new System.Drawing.Point(0, 23);
            this.uiPropertyGrid.Margin = new System.Windows.Forms.Padding(2);
            this.uiPropertyGrid.Name = "uiPropertyGrid";
            this.uiPropertyGrid.NameCellWidth = 100;
            this.uiPropertyGrid.ParentDepthOffset = 0;
            this.uiPropertyGrid.RowCount = 0;
            this.uiPropertyGrid.Size = new System.Drawing.Size(250, 401);
            this.uiPropertyGrid.TabIndex = 0;
            this.uiPropertyGrid.NameColumnWidthChanged += new System.EventHandler(this.uiPropertyGrid_NameColumnWidthChanged);
            // 
            // Form_PropertyList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(250, 455);
            this.ControlBox = false;
            this.Controls.Add(this.panel_FontOption);
            this.Controls.Add(this.comboBox_ObjectList);
            this.Controls.Add(this.uiPropertyGrid);
            this.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.KeyPreview = true;
            this.Margin = new System.Windows.Forms.Padding(2);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form_PropertyList";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Activated += new System.EventHandler(this.Form_PropertyList_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form_PropertyList_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Form_PropertyList_FormClosed);
            this.Load += new System.EventHandler(this.Form_PropertyList_Load);
            this.SizeChanged += new System.EventHandler(this.Form_PropertyList_SizeChanged);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Form_PropertyList_KeyDown);
            this.panel_FontOption.ResumeLayout(false);
            this.ResumeLayout(false);

        }



        #endregion

        private UIPropertyGrid uiPropertyGrid;
        private System.Windows.Forms.ComboBox comboBox_ObjectList;
        private System.Windows.Forms.ImageList imageList_ObjectList;
        private System.Windows.Forms.Button button_Font;
        private System.Windows.Forms.ComboBox comboBox_RenderingHint;
        private System.Windows.Forms.ComboBox comboBox_PixelOffset;
        private System.Windows.Forms.Panel panel_FontOption;
    }
}
