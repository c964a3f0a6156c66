namespace Manage_EventManager
{
    partial class UIEventAction_ScreenCapture
    {
        /// <summary>
        /// 必要なデザイナー変数です。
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

        #region コンポーネント デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.label_SaveFileName = new System.Windows.Forms.Label();
            this.textBox_SaveFileName = new System.Windows.Forms.TextBox();
            this.groupBox_SaveScreen = new System.Windows.Forms.GroupBox();
            this.label_ScreenName = new System.Windows.Forms.Label();
            this.label_ScreenNo = new System.Windows.Forms.Label();
            this.comboBox_ScreenName = new System.Windows.Forms.ComboBox();
            this.numericUpDown_ScreenNumber = new System.Windows.Forms.NumericUpDown();
            this.radioButton_OtherScreen = new System.Windows.Forms.RadioButton();
            this.radioButton_CurrentScreen = new System.Windows.Forms.RadioButton();
            this.checkBox_TimeStamp = new System.Windows.Forms.CheckBox();
            this.groupBox_SaveScreen.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_ScreenNumber)).BeginInit();
            this.SuspendLayout();
            // 
            // label_SaveFileName
            // 
            this.label_SaveFileName.Location = new System.Drawing.Point(71, 142);
            this.label_SaveFileName.Name = "label_SaveFileName";
            this.label_SaveFileName.Size = new System.Drawing.Size(90, 13);
            this.label_SaveFileName.TabIndex = 6;
            this.label_SaveFileName.Text = "Save File Name:";
            this.label_SaveFileName.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // textBox_SaveFileName
            // 
            this.textBox_SaveFileName.Location = new System.Drawing.Point(172, 139);
            this.textBox_SaveFileName.MaxLength = 128;
            this.textBox_SaveFileName.Name = "textBox_SaveFileName";
            this.textBox_SaveFileName.Size = new System.Drawing.Size(286, 19);
            this.textBox_SaveFileName.TabIndex = 1;
            this.textBox_SaveFileName.TextChanged += new System.EventHandler(this.textBox_SaveFileName_TextChanged);
            // 
            // groupBox_SaveScreen
            // 
            this.groupBox_SaveScreen.Controls.Add(this.label_ScreenName);
            this.groupBox_SaveScreen.Controls.Add(this.label_ScreenNo);
            this.groupBox_SaveScreen.Controls.Add(this.comboBox_ScreenName);
            this.groupBox_SaveScreen.Controls.Add(this.numericUpDown_ScreenNumber);
            this.groupBox_SaveScreen.Controls.Add(this.radioButton_OtherScreen);
            this.groupBox_SaveScreen.Controls.Add(this.radioButton_CurrentScreen);
            this.groupBox_SaveScreen.Location = new System.Drawing.Point(6, 6);
            this.groupBox_SaveScreen.Name = "groupBox_SaveScreen";
            this.groupBox_SaveScreen.Size = new System.Drawing.Size(487, 117);
            this.groupBox_SaveScreen.TabIndex = 0;
            this.groupBox_SaveScreen.TabStop = false;
            this.groupBox_SaveScreen.Text = "Save Screen";
            // 
            // label_ScreenName
            // 
            this.label_ScreenName.Location = new System.Drawing.Point(66, 91);
            this.label_ScreenName.Name = "label_ScreenName";
            this.label_ScreenName.Size = new System.Drawing.Size(90, 13);
            this.label_ScreenName.TabIndex = 5;
            this.label_ScreenName.Text = "Screen Name:";
            this.label_ScreenName.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label_ScreenNo
            // 
            this.label_ScreenNo.Location = new System.Drawing.Point(66, 65);
            this.label_ScreenNo.Name = "label_ScreenNo";
            this.label_ScreenNo.Size = new System.Drawing.Size(90, 13);
            this.label_ScreenNo.TabIndex = 4;
            this.label_ScreenNo.Text = "Screen No:";
            this.label_ScreenNo.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // comboBox_ScreenName
            // 
            this.comboBox_ScreenName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_ScreenName.Enabled = false;
            this.comboBox_ScreenName.FormattingEnabled = true;
            this.comboBox_ScreenName.Location = new System.Drawing.Point(166, 88);
            this.comboBox_ScreenName.Name = "comboBox_ScreenName";
            this.comboBox_ScreenName.Size = new System.Drawing.Size(315, 20);
            this.comboBox_ScreenName.TabIndex = 3;
            this.comboBox_ScreenName.SelectedValueChanged += new System.EventHandler(this.comboBox_ScreenName_SelectedValueChanged);
            // 
            // numericUpDown_ScreenNumber
            // 
            this.numericUpDown_ScreenNumber.Enabled = false;
            this.numericUpDown_ScreenNumber.Location = new System.Drawing.Point(166, 63);
            this.numericUpDown_ScreenNumber.Maximum = new decimal(new int[] {
            999,
            0,
            0,
            0});
            this.numericUpDown_ScreenNumber.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDown_ScreenNumber.Name = "numericUpDown_ScreenNumber";
            this.numericUpDown_ScreenNumber.Size = new System.Drawing.Size(120, 19);
            this.numericUpDown_ScreenNumber.TabIndex = 2;
            this.numericUpDown_ScreenNumber.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDown_ScreenNumber.ValueChanged += new System.EventHandler(this.numericUpDown_ScreenNumber_ValueChanged);
            // 
            // radioButton_OtherScreen
            // 
            this.radioButton_OtherScreen.AutoSize = true;
            this.radioButton_OtherScreen.Location = new System.Drawing.Point(16, 40);
            this.radioButton_OtherScreen.Name = "radioButton_OtherScreen";
            this.radioButton_OtherScreen.Size = new System.Drawing.Size(90, 16);
            this.radioButton_OtherScreen.TabIndex = 1;
            this.radioButton_OtherScreen.TabStop = true;
            this.radioButton_OtherScreen.Text = "Other Screen";
            this.radioButton_OtherScreen.UseVisualStyleBackColor = true;
            this.radioButton_OtherScreen.CheckedChanged += new System.EventHandler(this.radioButton_OtherScreen_CheckedChanged);
            // 
            // radioButton_CurrentScreen
            // 
            this.radioButton_CurrentScreen.AutoSize = true;
            this.radioButton_CurrentScreen.Location = new System.Drawing.Point(16, 18);
            this.radioButton_CurrentScreen.Name = "radioButton_CurrentScreen";
            this.radioButton_CurrentScreen.Size = new System.Drawing.Size(100, 16);
            this.radioButton_CurrentScreen.TabIndex = 0;
            this.radioButton_CurrentScreen.TabStop = true;
            this.radioButton_CurrentScreen.Text = "Current Screen";
            this.radioButton_CurrentScreen.UseVisualStyleBackColor = true;
            this.radioButton_CurrentScreen.CheckedChanged += new System.EventHandler(this.radioButton_OtherScreen_CheckedChanged);
            // 
            // checkBox_TimeStamp
            // 
            this.checkBox_TimeStamp.AutoSize = true;
            this.checkBox_TimeStamp.Location = new System.Drawing.Point(172, 165);
            this.checkBox_TimeStamp.Name = "checkBox_TimeStamp";
            this.checkBox_TimeStamp.Size = new System.Drawing.Size(113, 16);
            this.checkBox_TimeStamp.TabIndex = 7;
            this.checkBox_TimeStamp.Text = "Add Time Stamp ";
            this.checkBox_TimeStamp.UseVisualStyleBackColor = true;
            this.checkBox_TimeStamp.CheckedChanged += new System.EventHandler(this.checkBox_TimeStamp_CheckedChanged);
            // 
            // UIEventAction_ScreenCapture
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.checkBox_TimeStamp);
            this.Controls.Add(this.label_SaveFileName);
            this.Controls.Add(this.textBox_SaveFileName);
            this.Controls.Add(this.groupBox_SaveScreen);
            this.Name = "UIEventAction_ScreenCapture";
            this.Size = new System.Drawing.Size(499, 210);
            this.groupBox_SaveScreen.ResumeLayout(false);
            this.groupBox_SaveScreen.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_ScreenNumber)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label_SaveFileName;
        private System.Windows.Forms.TextBox textBox_SaveFileName;
        private System.Windows.Forms.GroupBox groupBox_SaveScreen;
        private System.Windows.Forms.Label label_ScreenName;
        private System.Windows.Forms.Label label_ScreenNo;
        private System.Windows.Forms.ComboBox comboBox_ScreenName;
        private System.Windows.Forms.NumericUpDown numericUpDown_ScreenNumber;
        private System.Windows.Forms.RadioButton radioButton_OtherScreen;
        private System.Windows.Forms.RadioButton radioButton_CurrentScreen;
        private System.Windows.Forms.CheckBox checkBox_TimeStamp;
    }
}
