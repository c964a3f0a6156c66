/*
 * Keeps a transparent color for an object definition, stored in ObjDef as a Win32 color integer
 * and shown as a button row with a solid color icon and "R, G, B" text. Clicking the button opens
 * UIMaskColorDlg on TargetImage, and choosing OK sets Value. The cell's value-changed event then
 * calls SaveElementValue, which converts the color back, writes it, notifies listeners and
 * refreshes the row.
 */
using PPGLIB_Managed;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Manage_PropertyList
{
    /// @brief	色選択(透明色を探すダイアログ起動ボタン)
    public class PropertyElement_TransparentColor : PropertyElement
    {
        /// @brief	値
        public Color Value
        {
            get
            {
                return _Value;
            }
            set
            {
                _Value = value;
                // For example, Color.White gives "255, 255, 255"; alpha is not shown.
                Text = Value.R.ToString() + ", " + Value.G.ToString() + ", " + Value.B.ToString();
                UpdateIcon();
            }
        }
        /// @brief	透明色を持つイメージ(Bitmapのみを受け付ける)
        public Bitmap TargetImage { get; set; }
        /// <summary>
        /// The initializer sets the field directly, so Text and Icon stay unset until Value is
        /// first assigned.
        /// </summary>
        protected Color _Value = Color.White;

        // Constructor
        /// @brief	コンストラクタ
        public PropertyElement_TransparentColor()
        {
            TargetImage = null;
        }
        /// @brief	デストラクタ
        public override void Dispose()
        {
            base.Dispose();
        }

        protected void UpdateIcon()
        {
            int height = UIPropertyGrid.IconHeight_Static ;
            Size size = new Size(height, height);
            // The icon is a solid square of the current color, as high as the grid icon.
            Bitmap bitmap = new Bitmap(size.Width, size.Height);
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                using (SolidBrush brush = new SolidBrush(Value))
                {
                    g.FillRectangle(brush, new Rectangle(new Point(0, 0), size));
                }
            }
            Icon = bitmap;
        }

        /// @brief	Elementの値をロードする
        public override void LoadElementValue()
        {
            Value = GetValue(ObjDef);
            base.LoadElementValue();
        }
        /// @brief	オブジェクトから色を取得する
        /// @param	obj    オブジェクト定義
        /// @retval	色
        protected Color GetValue(ObjDefine obj)
        {

            if (obj != null && DispID != 0)
            {
                // The stored integer is converted with ColorTranslator.FromWin32; without an
                // object or DispID, the current Value is returned.
                int colorIndex = obj.GetProperty_Long(DispID, Index);
                return ColorTranslator.FromWin32(colorIndex);
            }
            return Value;
        }

        protected override void CreateGridRow()
        {
            if (Row == null)
            {
                Row = new PropertyGridRow();
                PropertyGridCell_Button cell = new PropertyGridCell_Button();
                cell.IsIconTransparent = false;
                cell.IsIconBorder = true;
                Row.ValueCell = cell;
                // The button runs the mask-color dialog, whose return value reports whether the
                // color was changed.
                cell.OnButtonClickExec = this.CallMaskColorDlg;
                cell.OnGridValueChanged += new System.EventHandler(this.valueCell_OnGridValueChanged);
            }
        }
        protected bool CallMaskColorDlg()
        {
            using (UIMaskColorDlg dlg = new UIMaskColorDlg())
            {
                // Value changes only when the dialog ends with OK; it is saved later through the
                // value-changed handler.
                if (dlg.ShowMaskDialog(_manageLIB, TargetImage, Value) == DialogResult.OK)
                {
                    Value = dlg.TransColor;
                    return true;
                }
            }
            return false;
        }
        void valueCell_OnGridValueChanged(object sender, EventArgs e)
        {
            SaveElementValue();
        }

        /// @brief	オブジェクトに値を保存する
        public override void SaveElementValue()
        {
            if (ObjDef != null && DispID != 0)
            {
                // ColorTranslator.ToWin32 keeps only the red, green and blue parts, so alpha is
                // not stored.
                int colorIndex = ColorTranslator.ToWin32(Value);
                ObjDef.SetProperty_Long(DispID, colorIndex, Index);
            }
            NotifyElementValueChanged();
            UpdateRow(false);
            base.SaveElementValue();
        }

        /// @brief	値が等しいか
        /// @param	objA    オブジェクト定義A
        /// @param	objB    オブジェクト定義B
        /// @retval	値が等しいか
        public override bool IsEqualValue(ObjDefine objA, ObjDefine objB)
        {
            Color val1 = GetValue(objA);
            Color val2 = GetValue(objB);
            return (val1 == val2);
        }

        /// @brief	要素からプロパティを設定する
        /// @param	element    プロパティ要素
        /// @param	isSave    保存を行うのか
        public override void SetValueFromElement(PropertyElement element, bool isSave)
        {
            PropertyElement_TransparentColor copyParam = element as PropertyElement_TransparentColor;
            if (copyParam != null)
            {
                Value = copyParam.Value;
                if (isSave)
                {
                    SaveElementValue();
                }
            }
            base.SetValueFromElement(element, isSave);
        }

        /// @brief	比較文字列要素を設定する
        /// @param	result    入れる配列
        /// @param	defineNum    何番目に入れるか
        protected override void SetDefineStringList(List<string> result, int defineNum)
        {
            base.SetDefineStringList(result, defineNum);
            // Only entry 2 is overwritten; the other entries keep what the base class wrote.
            result[2] = "Color Picker";
        }
    }
}
