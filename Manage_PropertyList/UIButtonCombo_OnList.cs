using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using PPGLIB_Managed;

namespace Manage_PropertyList
{
    /// <summary>
    /// Combo box with a button on its right, shown in a grid cell's drop-down. The derived
    /// editors fill the combo in Init and give the button its work (OnRightButtonClick); the
    /// combo's validation reaches them through OnValidatingCombo.
    /// </summary>
    public class UIButtonCombo_OnList : UserControl
    {
        #region フィールド
        private const int ButtonWidth = 24;

        protected ManagedLibrary _manageLIB = null;
        protected ComboBox comboBox_Left;
        protected Button button_Right;
        #endregion

        #region コンストラクタ
        public UIButtonCombo_OnList()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.comboBox_Left = new ComboBox();
            this.button_Right = new Button();
            this.SuspendLayout();
            // 
            // comboBox_Left
            // 
            this.comboBox_Left.Dock = DockStyle.Fill;
            this.comboBox_Left.FormattingEnabled = true;
            this.comboBox_Left.Margin = new Padding(0);
            this.comboBox_Left.MaxDropDownItems = 16;
            this.comboBox_Left.Name = "comboBox_Left";
            this.comboBox_Left.TabIndex = 0;
            this.comboBox_Left.Validating += new CancelEventHandler(this.comboBox_Left_Validating);
            // 
            // button_Right
            // 
            this.button_Right.Dock = DockStyle.Right;
            this.button_Right.Image = CreateDotsImage();
            this.button_Right.Margin = new Padding(0);
            this.button_Right.Name = "button_Right";
            this.button_Right.Size = new Size(ButtonWidth, 21);
            this.button_Right.TabIndex = 1;
            this.button_Right.Text = "";
            this.button_Right.UseVisualStyleBackColor = true;
            this.button_Right.Click += new EventHandler(this.button_Right_Click);
            // 
            // UIButtonCombo_OnList
            // 
            this.Controls.Add(this.comboBox_Left);
            this.Controls.Add(this.button_Right);
            this.Margin = new Padding(0);
            this.Name = "UIButtonCombo_OnList";
            this.Size = new Size(200, 21);
            this.ResumeLayout(false);
        }
        #endregion

        #region プロパティ
        /// <summary>
        /// True while the combo's list is open.
        /// </summary>
        public bool IsDropDownVisible
        {
            get { return comboBox_Left.DroppedDown; }
        }
        #endregion

        #region メソッド
        /// <summary>
        /// Keeps the library for the derived editors; they fill the combo after calling this.
        /// </summary>
        public virtual void Init(ManagedLibrary library)
        {
            _manageLIB = library;
        }

        /// <summary>
        /// Width of the combo's list.
        /// </summary>
        public void SetDropDownWidth(int width)
        {
            comboBox_Left.DropDownWidth = Math.Max(width, 1);
        }

        //「...」の絵 (文字ではボタンの高さが足りないことがあるので)
        private static Bitmap CreateDotsImage()
        {
            Bitmap bitmap = new Bitmap(12, 4);
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                g.Clear(Color.Transparent);
                for (int i = 0; i < 3; i++)
                {
                    g.FillRectangle(Brushes.Black, 1 + i * 4, 1, 2, 2);
                }
            }
            return bitmap;
        }
        #endregion

        #region 仮想関数
        /// <summary>
        /// The right button was clicked.
        /// </summary>
        protected virtual void OnRightButtonClick()
        {
        }

        /// <summary>
        /// The combo is being validated (focus leaves it).
        /// </summary>
        protected virtual void OnValidatingCombo(CancelEventArgs e)
        {
        }
        #endregion

        #region イベント
        private void button_Right_Click(object sender, EventArgs e)
        {
            OnRightButtonClick();
        }

        private void comboBox_Left_Validating(object sender, CancelEventArgs e)
        {
            OnValidatingCombo(e);
        }
        #endregion
    }
}
