/*
 * A language text box for list rows: a borderless text box with a small button anchored at its
 * lower right that opens an all-language edit dialog. SetFont keeps the raw font info so the
 * dialog can show the same font. OnAllLanguageChanged is raised only when that dialog returns OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Manage_PropertyList
{
    public class UILanguageTextBox_OnList : PPGLIB_Managed.UILanguageTextBox
    {
        public BorderStyle TextBoxBorder
        {
            get { return textBox_Main.BorderStyle; }
            set { textBox_Main.BorderStyle = value; }
        }

        System.Windows.Forms.Button button_AllLanguageEdit;

        /// <summary>
        /// Last font info passed to SetFont, handed to the all-language dialog.
        /// </summary>
        protected PPGLIB_Managed.FONTINFO _FontInfo = new PPGLIB_Managed.FONTINFO();

        public UILanguageTextBox_OnList()
            : base()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.button_AllLanguageEdit = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // textBox_Main
            // 
            this.textBox_Main.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox_Main.Margin = new System.Windows.Forms.Padding(0);
            this.textBox_Main.Size = new System.Drawing.Size(150, 72);
            // 
            // button_AllLanguageEdit
            // 
            this.button_AllLanguageEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button_AllLanguageEdit.BackColor = System.Drawing.SystemColors.Control;
            this.button_AllLanguageEdit.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button_AllLanguageEdit.Image = global::Manage_PropertyList.Properties.Resources.TextEdit;
            this.button_AllLanguageEdit.Location = new System.Drawing.Point(119, 74);
            this.button_AllLanguageEdit.Margin = new System.Windows.Forms.Padding(0);
            this.button_AllLanguageEdit.Name = "button_AllLanguageEdit";
            this.button_AllLanguageEdit.Size = new System.Drawing.Size(31, 24);
            this.button_AllLanguageEdit.TabIndex = 1;
            this.button_AllLanguageEdit.UseVisualStyleBackColor = true;
            this.button_AllLanguageEdit.Click += new System.EventHandler(this.button_AllLanguageEdit_Click);
            // 
            // UILanguageTextBox_OnList
            // 
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.button_AllLanguageEdit);
            this.Name = "UILanguageTextBox_OnList";
            this.Size = new System.Drawing.Size(150, 100);
            this.Controls.SetChildIndex(this.textBox_Main, 0);
            this.Controls.SetChildIndex(this.button_AllLanguageEdit, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// The text box gets a font converted through GetLanguageTextBoxFont, while the unconverted
        /// info is stored for the dialog.
        /// </summary>
        public override void SetFont(PPGLIB_Managed.FONTINFO fontInfo)
        {
            textBox_Main.Font = PropertyElement_LanguageText.GetLanguageTextBoxFont(_manageLIB, fontInfo);
            _FontInfo = fontInfo;
        }

        public void FitButtonSize()
        {
        }
        public event EventHandler OnAllLanguageChanged;

        public IWin32Window Owner
        {
            get;
            set;
        }

        /// <summary>
        /// The dialog receives the base's string array, length limit and multiline flag, and uses
        /// Owner as its parent window; the event carries null arguments.
        /// </summary>
        private void button_AllLanguageEdit_Click(object sender, EventArgs e)
        {
            using (Form_AllLanguageEdit all = new Form_AllLanguageEdit())
            {
                all.MaxLength = MaxLength;
                all.MultiLine = IsMultiline;
                all.FontInfo = _FontInfo;

                if (all.ShowAllLanguageEditDialog(_manageLIB, _arrayString, Owner) == System.Windows.Forms.DialogResult.OK)
                {
                    if (OnAllLanguageChanged != null)
                    {
                        OnAllLanguageChanged(this, null);
                    }
                }
            }
        }

        /// <summary>
        /// Collapses any selection to a caret after the last character.
        /// </summary>
        public void SetSelectionToEnd()
        {
            textBox_Main.SelectionLength = 0;
            textBox_Main.SelectionStart = textBox_Main.Text.Length;
        }
    }
}
