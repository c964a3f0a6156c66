/*
 * Keeps a text font setting of an ObjDefine object (a font ID, the FONTINFO it resolves to, a
 * character set and a colour index) in step with a property-grid row. LoadElementValue reads the
 * font ID and colour from the object and resolves the ID into font details and a character set
 * through _manageLIB. CreateGridRow copies these fields into a PropertyGridCell_BitmapTextFontInfo
 * and listens for its changes. An edit copies the cell's values back and calls SaveElementValue,
 * which registers the font through _manageLIB to obtain an ID and writes that ID and the colour to
 * the object.
 */
using System;
using System.Collections.Generic;

using PPGLIB_CLI;
using PPGLIB_Managed;

namespace Manage_PropertyList
{
    /// <summary>
    ///  Property_BitmapTextFont 代替え
    /// </summary>
    public class PropertyElement_BitmapTextFontInfo : PropertyElement
    {
        /// <summary>
        /// Font ID as stored on the object; SaveElementValue passes it by ref to
        /// EZH_SetBitmapTextFont and keeps whatever ID that call hands back on success.
        /// </summary>
        public int FontID { get; set; }
        public FONTINFO FontInfo { get; set; }
        public Byte CharSet { get; set; }
        /// <summary>
        /// フォントの色 -1は未定義
        /// </summary>
        public int ColorIndex { get; set; }

        public PropertyElement_BitmapTextFontInfo()
        {
            FontID = 0;
            FontInfo = new FONTINFO();
            CharSet = 0;
            // -1 is also what GetColor returns when there is no object to read from.
            ColorIndex = -1;
        }

        /// <summary>
        /// 解放
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
        }

        public override void LoadElementValue()
        {
            // The character set comes back only through a ref parameter, and a property cannot be
            // passed by ref, so it is staged in a local and copied into CharSet afterwards.
            FontID = GetFontID(ObjDef);
            Byte charSet = 0;
            FontInfo = GetFontInfo(ObjDef, ref charSet);
            CharSet = charSet;
            ColorIndex = GetColor(ObjDef);

            base.LoadElementValue();
        }

        public override bool IsEqualValue(ObjDefine objA, ObjDefine objB)
        {
            return base.IsEqualValue(objA, objB);
        }

        public int GetFontID(ObjDefine obj)
        {
            // Returns -1 when either the object or _manageLIB is missing; otherwise the stored
            // value at index 0.
            if (obj != null && null != _manageLIB)
            {
                int fontID = obj.GetProperty_Long(12589, 0); // DISPID_TXT_FONTINFO
                return fontID;
            }
            return -1;
        }
        /// <summary>
        /// Overload for callers that need the font details but not the character set.
        /// </summary>
        public FONTINFO GetFontInfo(ObjDefine obj)
        {
            Byte charSet = 0;
            return GetFontInfo(obj, ref charSet);
        }
        /// <summary>
        /// Reads the font ID from the object and lets _manageLIB fill each FONTINFO field and
        /// charSet through ref parameters; without an object or _manageLIB it returns a default
        /// FONTINFO and leaves charSet as passed in.
        /// </summary>
        public FONTINFO GetFontInfo(ObjDefine obj, ref Byte charSet)
        {
            if (obj != null && null != _manageLIB)
            {
                int fontID = obj.GetProperty_Long(12589, 0); // DISPID_TXT_FONTINFO
                FONTINFO fontInfo = new FONTINFO();
                _manageLIB.EZH_GetLogInfoEx(fontID, ref fontInfo.Name, ref fontInfo.Size, ref fontInfo.Bold, ref fontInfo.Italic, ref fontInfo.UnderLine, ref fontInfo.StrikeOut, ref fontInfo.FontType, ref charSet);

                return fontInfo;
            }
            return new FONTINFO();
        }
        /// <summary>
        /// Unlike GetFontID, this needs only the object and not _manageLIB.
        /// </summary>
        public int GetColor(ObjDefine obj)
        {
            if (null != obj)
            {
                return obj.GetProperty_Long(18239, 0); // DISPID_BARC_COLOR
            }
            return -1;
        }

        /// <summary>
        /// The row is built only once; the cell starts from the values LoadElementValue left in the
        /// fields, and its change event feeds edits back through valueCell_OnGridValueChanged.
        /// </summary>
        protected override void CreateGridRow()
        {
            if (null == Row)
            {
                Row = new PropertyGridRow();
                PropertyGridCell_BitmapTextFontInfo valueCell = new PropertyGridCell_BitmapTextFontInfo();
                valueCell.FontInfo = FontInfo;
                valueCell.CharSet = CharSet;
                valueCell.ColorIndex = ColorIndex;
                valueCell.Text = Text;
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
            // The cell is taken from ValueCell rather than sender; if it is not a
            // PropertyGridCell_BitmapTextFontInfo nothing is copied or saved.
            PropertyGridCell_BitmapTextFontInfo cell = ValueCell as PropertyGridCell_BitmapTextFontInfo;
            if (null != cell)
            {
                FontInfo = cell.FontInfo;
                CharSet = cell.CharSet;
                ColorIndex = cell.ColorIndex;
                SaveElementValue();
            }
        }
        /// <summary>
        /// Refreshes an existing cell from the fields after the base work, so the grid shows the
        /// current font, character set, colour and text.
        /// </summary>
        protected override void SetGridRowProperty()
        {
            base.SetGridRowProperty();
            PropertyGridCell_BitmapTextFontInfo cell = ValueCell as PropertyGridCell_BitmapTextFontInfo;
            if (null != cell)
            {
                cell.FontInfo = FontInfo;
                cell.CharSet = CharSet;
                cell.ColorIndex = ColorIndex;
                cell.Text = Text;
            }
        }

        /// <summary>
        /// 値の変更のプロパティ設定
        /// </summary>
        public override void SaveElementValue()
        {
            // Nothing is written unless both _manageLIB and the object exist and
            // EZH_SetBitmapTextFont reports success; base.SaveElementValue runs in every case.
            if (null != _manageLIB && null != ObjDef)
            {
                // The current ID goes in by ref and may come back replaced for the given font
                // details; only after success is that ID kept and written.
                int fontID = FontID;
                if (true == _manageLIB.EZH_SetBitmapTextFont(ref fontID, FontInfo.Name, FontInfo.Size, FontInfo.Bold, FontInfo.Italic, FontInfo.UnderLine, FontInfo.StrikeOut, CharSet))
                {
                    FontID = fontID;
                    // Both properties are written at index 0, the same index the getters read.
                    ObjDef.SetProperty_Long((UInt16)12589, FontID, 0, true); // DISPID_TXT_FONTINFO
                    ObjDef.SetProperty_Long((UInt16)18239, ColorIndex, 0, true); // DISPID_BARC_COLOR

                    NotifyElementValueChanged(null);
                    UpdateRow();
                }
            }
            base.SaveElementValue();
        }

        /// <summary>
        /// The grid text for an object is the font name resolved from that object's font ID.
        /// </summary>
        protected override string GetValueTextFromObj(ObjDefine obj)
        {
            int fontID = GetFontID(obj);
            FONTINFO fontInfo = GetFontInfo(obj);
            return fontInfo.Name;
        }

        /// <summary>
        /// 指定エレメントから内容を設定する
        /// </summary>
        /// <param name="element"></param>
        public override void SetValueFromElement(PropertyElement element, bool isSave)
        {
            // Only an element of the same type is copied; with isSave false the fields change but
            // the object keeps its stored font and colour.
            PropertyElement_BitmapTextFontInfo src = element as PropertyElement_BitmapTextFontInfo;
            if (null != src)
            {
                FontID = src.FontID;
                FontInfo = src.FontInfo;
                CharSet = src.CharSet;
                ColorIndex = src.ColorIndex;

                if (isSave)
                {
                    SaveElementValue();
                }
            }
            base.SetValueFromElement(element, isSave);
        }

        protected override void SetDefineStringList(List<string> result, int defineNum)
        {
            base.SetDefineStringList(result, defineNum);
            // Position 2 of the define string list is replaced with this element's type label.
            result[2] = "Windows Font";
        }
    }
}
