/*
 * Wraps the library's font-size combo for use inside the property list. Typing in the box is
 * ignored because the text-change handlers are left empty. Pressing Enter applies the typed size
 * through the base class and then raises OnEnterKey. IsDroppedDown exposes whether the list is
 * open.
 */
using System;
using System.Windows.Forms;

namespace Manage_PropertyList
{
    public class UIFontSizeComboBox_OnList : PPGLIB_Managed.UIFontSizeComboBox
    {
        private System.ComponentModel.IContainer components;

        #region events
        /// <summary>
        /// Raised with null EventArgs, so handlers must not read e.
        /// </summary>
        public event EventHandler OnEnterKey;
        #endregion
        public UIFontSizeComboBox_OnList()
        {
            InitializeComponent();

        }

        
        public bool IsDroppedDown
        {
            get { return comboBox_FontSize.DroppedDown; }
        }

        protected override void comboBox_FontSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            base.comboBox_FontSize_SelectedIndexChanged(sender, e);
        }

        protected override void comboBox_FontSize_TextChanged(object sender, EventArgs e)
        {
            //텍스트 변경 시에는 아무일도 하지 말것.
        }

        protected override void comboBox_FontSize_TextUpdate(object sender, EventArgs e)
        {
            //텍스트 변경 시에는 아무일도 하지 말것.
        }

        protected override void comboBox_FontSize_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            base.comboBox_FontSize_Validating(sender, e);
        }

        private void comboBox_FontSize_DropDownClosed(object sender, EventArgs e)
        {
        }
        void comboBox_FontSize_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                // Enter does nothing until the base reports _loadComplete. The text is applied
                // with SetFontSizeText before OnFontSizeComboTextUpdate runs, and only then are
                // listeners told.
                if (_loadComplete)
                {
                    base.SetFontSizeText();
                    base.OnFontSizeComboTextUpdate();

                    if (OnEnterKey != null)
                        OnEnterKey(this, null);
                }
            }
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// Wires the inner combo's DropDownClosed and PreviewKeyDown handlers and sets its size;
        /// the PreviewKeyDown hookup is what makes the Enter key work.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // comboBox_FontSize
            // 
            this.comboBox_FontSize.Size = new System.Drawing.Size(55, 21);
            this.comboBox_FontSize.DropDownClosed += new System.EventHandler(this.comboBox_FontSize_DropDownClosed);
            this.comboBox_FontSize.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.comboBox_FontSize_PreviewKeyDown);
            // 
            // UIFontSizeComboBox_OnList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "UIFontSizeComboBox_OnList";
            this.ResumeLayout(false);

        }
    }
}
