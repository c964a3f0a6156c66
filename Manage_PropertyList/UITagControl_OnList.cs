/*
 * Adapts the tag selector for use inside a list. The combo box is drawn by the owner, its item
 * height follows the control's height, and its dropdown list is at least 200 pixels wide. The
 * control counts as focused when either of its child controls has focus. The combo box's
 * DropDownClosed is raised again as OnDropDownClosed, and the tag name database dialog opens with
 * Owner as its parent, or with this control when Owner is null.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using PPGLIB_Managed;

namespace Manage_PropertyList
{
    public class UITagControl_OnList : UITagControl
    {
        private System.ComponentModel.IContainer components;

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
            this.SuspendLayout();
            // 
            // button_CallTagDB
            // 
            this.button_CallTagDB.Location = new System.Drawing.Point(225, 0);
            // 
            // comboBox_TagSelect
            // 
            this.comboBox_TagSelect.ItemHeight = 13;
            this.comboBox_TagSelect.Location = new System.Drawing.Point(0, 0);
            this.comboBox_TagSelect.Margin = new System.Windows.Forms.Padding(0);
            this.comboBox_TagSelect.Size = new System.Drawing.Size(225, 21);
            this.comboBox_TagSelect.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.comboBox_TagSelect_DrawItem);
            this.comboBox_TagSelect.DropDownClosed +=new EventHandler(comboBox_TagSelect_DropDownClosed);
            // 
            // UITagControl_OnList
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.MinimumSize = new System.Drawing.Size(100, 20);
            this.Name = "UITagControl_OnList";
            this.Size = new System.Drawing.Size(250, 21);
            this.Resize += new System.EventHandler(this.UITagControl_OnList_Resize);
            this.ResumeLayout(false);
        }

        public override bool Focused
        {
            get
            {
                return this.comboBox_TagSelect.Focused || this.button_CallTagDB.Focused;
            }
        }

        public UITagControl_OnList()
        {
            this.InitializeComponent();
        }

        public bool IsDropDownVisible
        {
            get
            {
                return this.comboBox_TagSelect.DroppedDown;
            }
        }

        private void UITagControl_OnList_Resize(object sender, EventArgs e)
        {
            // Keeps the item height 7 below the control height. With the default height of 21, the
            // item height is 14.
            this.comboBox_TagSelect.ItemHeight = this.Height - 7;
        }

        private void comboBox_TagSelect_DrawItem(object sender, DrawItemEventArgs e)
        {

            e.DrawBackground();

            // A negative index means no list item is being drawn, so the current edit text is
            // drawn instead.
            string tagname = e.Index >= 0 ? this.comboBox_TagSelect.Items[e.Index].ToString() : this.comboBox_TagSelect.Text;
            using (SolidBrush sb = new SolidBrush(this.comboBox_TagSelect.ForeColor))
            {
                // Centers the text vertically within the item bounds, then moves it down one
                // pixel.
                var yPos = (e.Bounds.Height - e.Graphics.MeasureString(tagname, this.comboBox_TagSelect.Font).Height) / 2 + 1;
                e.Graphics.DrawString(tagname, this.comboBox_TagSelect.Font, sb, e.Bounds.X, e.Bounds.Y + yPos);
            }

            e.DrawFocusRectangle();
        }

        public bool IsValidatingComboBox
        {
            get
            {
                return !this._ValidateComboBox;
            }
        }

        /// <summary>
        /// When _ValidateComboBox is false, returns true without validating. Otherwise the selected
        /// item is copied into the text first, so that base validation checks the chosen item.
        /// </summary>
        public bool ValidateOnClosing()
        {
            if (!this._ValidateComboBox)
            {
                return true;
            }

            if (this.comboBox_TagSelect.SelectedItem != null)
            {
                this.comboBox_TagSelect.Text = this.comboBox_TagSelect.SelectedItem.ToString();
            }

            bool isValidate = base.ValidateComboBox();
            return isValidate;
        }

        public event EventHandler OnDropDownClosed;
        private void comboBox_TagSelect_DropDownClosed(object sender, EventArgs e)
        {
            if (OnDropDownClosed != null)
            {
                // Raises the event with this control as sender and null event args.
                OnDropDownClosed(this, null);
            }
        }

       public IWin32Window Owner
       {
           get;
           set;
       }
        protected override bool CallTagNameDB(bool select, short dataInfo, ref short newTagID)
        {
            if (this._manageLIB != null)
            {
                // Returns false when no manage library is set, so the caller gets no new tag id.
                return this._manageLIB.CallTagNameDB(select, dataInfo, ref newTagID, this.Owner != null ? this.Owner : this);
            }
            else
            {
                return false;
            }
        }

        public void SetFocusCombo()
        {
            this.comboBox_TagSelect.Focus();
        }

        public void SetDropDownWidth()
        {
            // For example, a 150-pixel combo gets a 200-pixel list, while a 260-pixel combo keeps
            // a 260-pixel list.
            this.comboBox_TagSelect.DropDownWidth = this.comboBox_TagSelect.Width > 200 ? this.comboBox_TagSelect.Width : 200;
        }
    }
}
