/*
 * Holds a FONTINFO for one font-id property of an ObjDefine and keeps related elements in step
 * with it. GetValue turns the stored font id into a FONTINFO through EZH_PPG_GetLogInfo. Saving
 * goes the other way: EZH_PPG_SetFont returns a font id, which is written back to the property. A
 * save then passes the font to the paired element (FontSettingPair), the color to TextColorElement
 * and the font to each registered language-text element. It also updates the matching elements of
 * the other selected objects. A direct edit, flagged by the cell's event args, changes face and
 * style and keeps each object's existing size.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using PPGLIB_Managed;

namespace Manage_PropertyList
{
    public class PropertyElement_FontInfo : PropertyElement
    {
        #region Attributes

        public FONTINFO FontInfo { get; set; }

        /// <summary>
        /// Set by SetFontSettingPair, which makes a font element and a size element point at each
        /// other, so a save on one calls OnChangedFontPair on the other.
        /// </summary>
        public PropertyElement_FontInfo FontSettingPair { get; set; }

        protected PropertyElement_Color _TextColorElement;
        public PropertyElement_Color TextColorElement
        {
            get { return _TextColorElement; }
            // Subscribing here makes color edits update TextColorIndex and refresh this row;
            // Dispose removes the handler from whichever element is current when it runs.
            set
            {
                _TextColorElement = value;
                if (_TextColorElement != null)
                {
                    _TextColorElement.OnElementValueChanged += _TextColorElement_OnElementValueChanged;
                }
            }
        }

        /// <summary>
        /// Stays -1 until the linked color element raises a change.
        /// </summary>
        protected int TextColorIndex { get; set; }

        protected void _TextColorElement_OnElementValueChanged(object sender, EventArgs e)
        {
            PropertyElement_Color colorElement = sender as PropertyElement_Color;
            if (colorElement != null)
            {
                TextColorIndex = colorElement.ColorValue;
                UpdateRow();
            }
        }

        /// <summary>
        /// Filled by SetFontLanguageTextBox; these rows are refreshed on load and re-fonted on
        /// save.
        /// </summary>
        public List<PropertyElement_LanguageText> LanguageTextElementList { get; set; }

        #endregion

        #region Constructor Dispose

        public PropertyElement_FontInfo()
        {
            FontInfo = new FONTINFO();
            FontSettingPair = null;
            TextColorElement = null;
            LanguageTextElementList = new List<PropertyElement_LanguageText>();
            TextColorIndex = -1;
        }

        public override void Dispose()
        {
            if (_TextColorElement != null)
            {
                _TextColorElement.OnElementValueChanged -= _TextColorElement_OnElementValueChanged;
            }
            base.Dispose();
        }

        #endregion

        #region Base

        /// <summary>
        /// Refreshes each linked language-text row after loading, since their display depends on
        /// this FontInfo.
        /// </summary>
        public override void LoadElementValue()
        {
            FontInfo = GetValue(ObjDef);

            if (LanguageTextElementList != null && LanguageTextElementList.Count > 0)
            {
                foreach (PropertyElement_LanguageText element in LanguageTextElementList)
                {
                    element.UpdateRow();
                }
            }
            base.LoadElementValue();
        }

        /// <summary>
        /// With no DispID or object, returns the held FontInfo. Otherwise it fills a new FONTINFO
        /// from the stored font id; Color, dispID and FontID are not passed to the library call and
        /// keep the values a new FONTINFO has.
        /// </summary>
        protected virtual FONTINFO GetValue(ObjDefine obj)
        {
            if (DispID != 0 && obj != null)
            {
                FONTINFO fontInfo = new FONTINFO();

                int fontId = obj.GetProperty_Long(DispID, Index);
                _manageLIB.EZH_PPG_GetLogInfo(fontId,
                                        ref fontInfo.Name,
                                        ref fontInfo.Size,
                                        ref fontInfo.Bold,
                                        ref fontInfo.Italic,
                                        ref fontInfo.UnderLine,
                                        ref fontInfo.StrikeOut,
                                        ref fontInfo.FontType);

                return fontInfo;
            }

            return FontInfo;
        }

        /// <summary>
        /// Compares name, font type, dispID and FontID only; size and style flags are not part of
        /// this check.
        /// </summary>
        public override bool IsEqualValue(ObjDefine objA, ObjDefine objB)
        {
            FONTINFO fontA = GetValue(objA);
            FONTINFO fontB = GetValue(objB);
            return (string.Compare(fontA.Name, fontB.Name) == 0
                && fontA.FontType == fontB.FontType
                && fontA.dispID == fontB.dispID
                && fontA.FontID == fontB.FontID);
        }

        /// <summary>
        /// Builds the row once; the color index is not set here but in SetGridRowProperty on each
        /// row update.
        /// </summary>
        protected override void CreateGridRow()
        {
            if (Row == null)
            {
                Row = new PropertyGridRow();
                PropertyGridCell_FontInfo cell = new PropertyGridCell_FontInfo();

                cell.FontInfo = FontInfo;
                cell.Text = Text;
                Row.ValueCell = cell;

                cell.OnGridValueChanged += valueCell_OnValueChanged;
            }
        }

        /// <summary>
        /// On each row update, pushes the current font into the cell, plus the linked color
        /// element's value when there is one.
        /// </summary>
        protected override void SetGridRowProperty()
        {
            base.SetGridRowProperty();

            PropertyGridCell_FontInfo cell = ValueCell as PropertyGridCell_FontInfo;
            if (cell != null)
            {
                cell.FontInfo = FontInfo;
                if (TextColorElement != null)
                {
                    cell.ColorIndex = TextColorElement.ColorValue;
                }
            }
        }

        /// <summary>
        /// The save is marked direct only when the args are FontSettingEventArgs with IsDirect set.
        /// The finally block clears the flag even if saving throws, so later saves from other paths
        /// are not treated as direct.
        /// </summary>
        protected void valueCell_OnValueChanged(object sender, EventArgs e)
        {
            PropertyGridCell_FontInfo cell = ValueCell as PropertyGridCell_FontInfo;
            if (cell != null)
            {
                FontInfo = cell.FontInfo;
                IsDirectEdit = false;

                UIFontSetting_OnList.FontSettingEventArgs argsInfo = e as UIFontSetting_OnList.FontSettingEventArgs;
                if (argsInfo != null)
                {
                    if (argsInfo.IsDirect)
                    {
                        IsDirectEdit = true;
                    }
                }

                try { SaveElementValue(); }
                finally { IsDirectEdit = false; }
            }
        }

        /// <summary>
        /// Read by SaveElementValue to choose the direct path in OnFontChanged.
        /// </summary>
        protected bool IsDirectEdit { get; set; }

        /// <summary>
        /// Order: write the font and notify the pair first, then copy FontInfo.Color to the color
        /// element, then re-font and refresh linked language-text rows, then run the base save.
        /// </summary>
        public override void SaveElementValue()
        {

            OnFontChanged(IsDirectEdit);

            if (TextColorElement != null)
            {
                TextColorElement.SetColor(FontInfo.Color);
            }

            if (LanguageTextElementList != null && LanguageTextElementList.Count > 0)
            {
                foreach (PropertyElement_LanguageText element in LanguageTextElementList)
                {
                    element.SetLanguageFont();
                    element.UpdateRow();
                }
            }
            base.SaveElementValue();
        }

        protected void NofityFontChangedToFontPair(bool isDirectEdit)
        {
            if (FontSettingPair != null)
            {
                FontSettingPair.OnChangedFontPair(FontInfo, isDirectEdit);
            }
        }

        /// <summary>
        /// Records whether the latest change was direct. SetValueFromElement on another element
        /// reads it from the source to decide whether the size is copied too.
        /// </summary>
        public bool IsSaveOnDirect { get; set; }
        /// <summary>
        /// Direct edits write name and style but keep the size of each object's font. Normal edits
        /// create one font from the full FontInfo and store its id on the primary object only. The
        /// other selected objects then get this FontInfo in their matching elements, with no
        /// property write to them.
        /// </summary>
        protected virtual void OnFontChanged(bool isDirectEdit = false)
        {
            IsSaveOnDirect = isDirectEdit;

            if (ObjDef != null && DispID != 0)
            {
                if (isDirectEdit)
                {
                    /* Sizeは既存のSizeを維持 */
                    SaveFont_withoutSize(ObjDef, FontInfo);

                    // Each other selected object's matching element merges the new face into its
                    // own size, converting between classic and point sizes if needed, and the
                    // result is written to that object.
                    if (ObjDef.IsMultiObjectSelected)
                    {
                        foreach (ObjDefine objDef in ObjDef.MultiSelectObjects)
                        {
                            PropertyElement_FontInfo fontInfo = (PropertyElement_FontInfo)objDef.SearchPropertyElement(this);
                            if (fontInfo != null)
                            {
                                /* Sizeは既存のSizeを維持 */
                                fontInfo.SetFontWithoutSize(FontInfo);
                                SaveFont_withoutSize(objDef, fontInfo.FontInfo);
                            }
                        }
                    }
                }
                else
                {
                    int baseFontID = ObjDef.GetProperty_Long(DispID, Index);
                    // baseFontID goes in as the current id and comes back as the id to store;
                    // nothing is written when the call returns false.
                    bool ret = _manageLIB.EZH_PPG_SetFont(
                        ref baseFontID,
                        FontInfo.Name,
                        FontInfo.Size,
                        FontInfo.Bold,
                        FontInfo.Italic,
                        FontInfo.UnderLine,
                        FontInfo.StrikeOut,
                        FontInfo.FontType);

                    if (ret)
                    {
                        ObjDef.SetProperty_Long(DispID, baseFontID, Index);

                        if (ObjDef.IsMultiObjectSelected)
                        {
                            foreach (ObjDefine objDef in ObjDef.MultiSelectObjects)
                            {
                                PropertyElement_FontInfo fontInfo = (PropertyElement_FontInfo)objDef.SearchPropertyElement(this);
                                if (fontInfo != null)
                                {
                                    fontInfo.FontInfo = FontInfo;
                                }
                            }
                        }
                    }
                }
            }

            // Runs even when nothing was written (no object or DispID), passing the direct flag on
            // to the pair.
            NofityFontChangedToFontPair(IsSaveOnDirect);
            NotifyElementValueChanged(null);
            UpdateRow();
        }

        /// <summary>
        /// Takes face, type, color and style from value but keeps this element's size and dispID;
        /// FontID is not copied. The size is converted only if the classic state changes: classic
        /// to non-classic uses EZH_FontClassic2Point, non-classic to classic uses
        /// EZH_FontPoint2Classic. If both fonts are classic, or both are not, the size is kept
        /// unchanged.
        /// </summary>
        public void SetFontWithoutSize(FONTINFO value)
        {
            FONTINFO resFont = new FONTINFO();

            resFont.dispID = FontInfo.dispID;
            resFont.Size = FontInfo.Size;

            bool isCBefore = ManagedLibrary.IsClassicFont(FontInfo.Name);
            bool isCAfter = ManagedLibrary.IsClassicFont(value.Name);

            if (isCBefore && !isCAfter)
            {
                resFont.Size = _manageLIB.EZH_FontClassic2Point(resFont.Size);
            }
            else if (!isCBefore)
            {
                if (isCAfter)
                {
                    resFont.Size = _manageLIB.EZH_FontPoint2Classic(resFont.Size);
                }
            }

            resFont.Name = value.Name;
            resFont.FontType = value.FontType;
            resFont.Color = value.Color;
            resFont.Bold = value.Bold;
            resFont.Italic = value.Italic;
            resFont.StrikeOut = value.StrikeOut;
            resFont.UnderLine = value.UnderLine;

            FontInfo = resFont;
        }

        /// <summary>
        /// Uses fontInfo.Size as given and, unlike the other writes, passes false as the fourth
        /// SetProperty_Long argument. Nothing is written when EZH_PPG_SetFont returns false.
        /// </summary>
        protected void SaveFont_withoutSize(ObjDefine obj, FONTINFO fontInfo)
        {
            int _id = obj.GetProperty_Long(DispID, Index);
            bool ret = _manageLIB.EZH_PPG_SetFont(
                ref _id,
                fontInfo.Name,
                fontInfo.Size,
                fontInfo.Bold,
                fontInfo.Italic,
                fontInfo.UnderLine,
                fontInfo.StrikeOut,
                fontInfo.FontType);

            if (ret)
            {
                obj.SetProperty_Long(DispID, _id, Index, false);
            }
        }

        /// <summary>
        /// Called by the pair partner after it has saved. It updates this element, its cell and the
        /// matching elements of other selected objects without writing to any object.
        /// IsSaveOnDirect carries the partner's direct flag during the notifications and is reset
        /// in finally.
        /// </summary>
        protected virtual void OnChangedFontPair(FONTINFO fontInfo, bool isDirectEdit)
        {
            IsSaveOnDirect = isDirectEdit;

            try
            {
                SetFontInfo(fontInfo);

                if (ObjDef != null && ObjDef.IsMultiObjectSelected)
                {
                    foreach (ObjDefine objDef in ObjDef.MultiSelectObjects)
                    {
                        PropertyElement_FontInfo fontInfoTemp = (PropertyElement_FontInfo)objDef.SearchPropertyElement(this);
                        if (fontInfoTemp != null)
                        {
                            fontInfoTemp.FontInfo = fontInfo;
                        }
                    }
                }

                NotifyElementValueChanged(null);
                UpdateRow();

                if (Row != null)
                {
                    Row.NotifyGridUpdated(null);
                }
            }
            finally
            {
                IsSaveOnDirect = false;
            }
        }

        /// <summary>
        /// Overridden by the size element so the font lands in its own cell type.
        /// </summary>
        protected virtual void SetFontInfo(FONTINFO fontInfo)
        {
            FontInfo = fontInfo;

            PropertyGridCell_FontInfo cell = ValueCell as PropertyGridCell_FontInfo;
            if (cell != null)
            {
                cell.FontInfo = FontInfo;
            }
        }

        /// <summary>
        /// Font type 0 shows the font name; any other type shows "Default".
        /// </summary>
        protected override string GetValueTextFromObj(ObjDefine obj)
        {
            FONTINFO fontInfo = GetValue(obj);
            string fontName = "";

            const int TYPE_DEFAULT = 0;
            if (fontInfo.FontType != TYPE_DEFAULT)
            {
                // default type.
                fontName = "Default";
            }
            else
            {
                fontName = fontInfo.Name;
            }

            return fontName;
        }

        /// <summary>
        /// フォントボタンとサイズコンボをペアにする
        /// 連動して動く
        /// </summary>
        /// <param name="fontButton"></param>
        /// <param name="fontCombo"></param>
        public static void SetFontSettingPair(PropertyElement_FontInfo fontButton, PropertyElement_FontSize fontCombo)
        {
            // Links both ways so either side's save reaches the other through OnChangedFontPair.
            fontButton.FontSettingPair = fontCombo;
            fontCombo.FontSettingPair = fontButton;
        }

        /// <summary>
        /// フォントボタンの変更でLANGUAGE_EDITのフォントを設定する
        /// </summary>
        /// <param name="fontButton"></param>
        /// <param name="langText"></param>
        public static void SetFontLanguageTextBox(PropertyElement_FontInfo fontButton, PropertyElement_LanguageText langText)
        {
            // From now on, the language-text element takes its display font from fontButton, and
            // fontButton refreshes it on load and save.
            fontButton.LanguageTextElementList.Add(langText);
            langText.FontElement = fontButton;
        }

        #endregion

        #region Copy Paste Cut

        /// <summary>
        /// 値だけ同じかどうか
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        public override bool IsEqualValue(PropertyElement element)
        {
            // Null or non-font elements give false; otherwise the result is
            // FONTINFO.IsEqual_WithoutSize on the two fonts.
            PropertyElement_FontInfo target = element as PropertyElement_FontInfo;
            return (target != null && FONTINFO.IsEqual_WithoutSize(FontInfo, target.FontInfo));
        }

        /// <summary>
        /// 値をコピーを受けて設定する
        /// </summary>
        /// <param name="elementBase"></param>
        /// <param name="isSave"></param>
        public override void SetValueFromElement(PropertyElement element, bool isSave)
        {
            PropertyElement_FontInfo valueElement = element as PropertyElement_FontInfo;
            if (valueElement != null)
            {
                // If the source's last save was direct, only face and style are taken and this
                // element keeps its own size, converted on a classic change. Otherwise the whole
                // FontInfo, size included, is copied.
                if (valueElement.IsSaveOnDirect)
                {
                    SetFontWithoutSize(valueElement.FontInfo);
                }
                else
                {
                    /* Direct は サイズも更新 直接Dllから取得した場合と違い、PropertyElement_FontInfo ⇒ PropertyElement_FontInfoコピーする場合はまるごとコピーする */
                    FontInfo = valueElement.FontInfo;
                }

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
            result[2] = "Font";
        }
        #endregion
    }
}
