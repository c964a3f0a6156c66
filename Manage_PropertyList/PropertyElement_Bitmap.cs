/*
 * Edits a string property of an ObjDefine object that holds a bitmap path, shown in a
 * property-grid row with a small icon of the image. Setting Value also sets Text to the path and
 * calls UpdateIcon, which loads the image through _manageLIB, hands it to each linked
 * PropertyElement_TransparentColor and scales it to the grid icon size. LoadElementValue fills
 * Value from the object; a grid edit sets Value and calls SaveElementValue, which writes the
 * string back, notifies listeners and refreshes the row.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Manage_PropertyList
{
    /// <summary>
    /// ビットマップ
    /// </summary>
    public class PropertyElement_Bitmap : PropertyElement
    {
        /// <summary>
        /// Starts as an empty string before the first load.
        /// </summary>
        protected string _Value = "";
        /// <summary>
        /// 値
        /// </summary>
        public string Value
        {
            get
            {
                return _Value;
            }
            set
            {
                // Each assignment has side effects: the path becomes the row text and UpdateIcon
                // reloads the bitmap and retargets every transparent-colour element.
                _Value = value;

                // テキストにパス表示
                Text = value;
                // アイコンイメージを反映
                UpdateIcon();
            }
        }

        /// <summary>
        /// Elements whose TargetImage is replaced with the loaded bitmap each time UpdateIcon finds
        /// one.
        /// </summary>
        public List<PropertyElement_TransparentColor> TransparentColorElementList { get; set; }

        public PropertyElement_Bitmap()
        {
            TransparentColorElementList = new List<PropertyElement_TransparentColor>();
        }
        /// <summary>
        /// 解放
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
        }

        /// <summary>
        /// Loads the bitmap anew on every get; it counts as found only when the length reported
        /// through strLength is above 1, otherwise null is returned.
        /// </summary>
        public Bitmap Image
        {
            get
            {
                if( null != _manageLIB )
                {
                    Int16 strLength = 0;
                    Bitmap image = _manageLIB.EZH_LoadBitmap(Value, ref strLength);
                    if (1 < strLength)
                    {
                        return image;
                    }
                }
                return null;
            }
        }
        protected void UpdateIcon()
        {
            // The icon is cleared first, so a path that fails to load leaves the row with no icon
            // rather than the previous image.
            Icon = null;
            if (null != _manageLIB)
            {
                Int16 strLength = 0;
                Bitmap image = _manageLIB.EZH_LoadBitmap(Value, ref strLength);
                if (1 < strLength)
                {
                    foreach (PropertyElement_TransparentColor element in TransparentColorElementList)
                    {
                        element.TargetImage = image;
                    }

                    // Example: with an icon height of 16 the image is scaled into a new 16x16
                    // Bitmap whatever its aspect ratio.
                    int iconSize = UIPropertyGrid.IconHeight_Static;
                    Size resizeImageSize = new Size(iconSize, iconSize);
                    Bitmap resizeIcon = new Bitmap(image, resizeImageSize);
                    Icon = resizeIcon;
                }
            }
        }

        public override void LoadElementValue()
        {
            Value = GetValue(ObjDef);

            base.LoadElementValue();
        }
        protected string GetValue(ObjDefine obj)
        {
            // With no object or a zero DispID the current Value is returned, so two missing
            // objects compare as equal.
            if (null != obj && 0 != DispID)
            {
                return obj.GetProperty_String(DispID, Index);
            }
            else
            {
                return Value;
            }
        }

        /// <summary>
        /// 値に差異があるか比較
        /// </summary>
        /// <param name="objA"></param>
        /// <param name="objB"></param>
        /// <returns></returns>
        public override bool IsEqualValue(ObjDefine objA, ObjDefine objB)
        {
            string valueA = GetValue(objA);
            string valueB = GetValue(objB);

            // Case-sensitive comparison; two null strings also compare as equal.
            return (0 == string.Compare(valueA, valueB));
        }

        /// <summary>
        /// 値に差異があるか比較
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        public override bool IsEqualValue(PropertyElement element)
        {
            PropertyElement_Bitmap src = element as PropertyElement_Bitmap;
            return (null != src && 0 == string.Compare(Value, src.Value));
        }

        protected override void CreateGridRow()
        {
            if (null == Row)
            {
                Row = new PropertyGridRow();
                PropertyGridCell_Bitmap valueCell = new PropertyGridCell_Bitmap();
                valueCell.Value = Value;
                Row.ValueCell = valueCell;

                // グリッド用イベント登録
                valueCell.OnGridValueChanged += new EventHandler(valueCell_OnGridValueChanged);
            }
        }

        /// <summary>
        /// グリッドセルの値が変更した時に実行する処理
        /// </summary>
        private void valueCell_OnGridValueChanged(object sender, EventArgs e)
        {
            // Here the cell comes from sender, and anything other than a PropertyGridCell_Bitmap
            // is ignored.
            PropertyGridCell_Bitmap cell = sender as PropertyGridCell_Bitmap;
            if (null != cell)
            {
                Value = cell.Value;
                SaveElementValue();
            }
        }


        /// <summary>
        /// 値の変更のプロパティ設定
        /// </summary>
        public override void SaveElementValue()
        {
            // Notification and row refresh happen even when there is no object or DispID to write
            // to.
            if (null != ObjDef && 0 != DispID)
            {
                ObjDef.SetProperty_String(DispID, Value, Index, true);
            }

            NotifyElementValueChanged(null);
            UpdateRow();
            base.SaveElementValue();
        }

        /// <summary>
        /// 指定エレメントから内容を設定する
        /// </summary>
        /// <param name="element"></param>
        public override void SetValueFromElement(PropertyElement element, bool isSave)
        {
            PropertyElement_Bitmap src = element as PropertyElement_Bitmap;
            if (null != src)
            {
                Value = src.Value;
                // Text is copied after Value, so it overrides the path text the Value setter just
                // wrote.
                Text = src.Text;

                if (isSave)
                {
                    SaveElementValue();
                }
            }
            base.SetValueFromElement(element, isSave);
        }

        protected override string GetValueTextFromObj(ObjDefine obj)
        {
            // No per-object text is produced for bitmaps.
            return "";
        }

        protected override void SetDefineStringList(List<string> result, int defineNum)
        {
            base.SetDefineStringList(result, defineNum);
            // Position 2 of the define string list is replaced with this element's type label.
            result[2] = "Bitmap";
        }
    }
}
