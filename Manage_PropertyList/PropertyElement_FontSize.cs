/*
 * A font element shown as a size selector: it reuses PropertyElement_FontInfo's loading and
 * pairing, but its saves change only the size. OnFontChanged applies FontInfo.Size to the primary
 * object and to each selected object. For each one it reads that object's own font and re-creates
 * it with the new size. It then notifies the font partner, which updates itself without writing.
 * Equality and definition checks look at size and classic state rather than the face name.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using PPGLIB_Managed;

namespace Manage_PropertyList
{
    public class PropertyElement_FontSize : PropertyElement_FontInfo
    {
        #region Constructor Dispose

        public PropertyElement_FontSize()
        {
        }

        public override void Dispose()
        {
            base.Dispose();
        }

        #endregion

        #region Base

        protected override void CreateGridRow()
        {
            if (Row == null)
            {
                Row = new PropertyGridRow();
                PropertyGridCell_FontSize cell = new PropertyGridCell_FontSize();

                cell.FontInfo = FontInfo;
                cell.Text = Text;
                Row.ValueCell = cell;

                cell.OnGridValueChanged += valueCell_OnValueChanged;
            }
        }

        /// <summary>
        /// Unlike the base handler, no direct flag is read; the cell's font is taken and saved as
        /// it is.
        /// </summary>
        protected void valueCell_OnValueChanged(object sender, EventArgs e)
        {
            PropertyGridCell_FontSize cell = ValueCell as PropertyGridCell_FontSize;
            if (cell != null)
            {
                FontInfo = cell.FontInfo;
                SaveElementValue();
            }
        }

        protected override void SetFontInfo(FONTINFO fontInfo)
        {
            FontInfo = fontInfo;

            PropertyGridCell_FontSize cell = ValueCell as PropertyGridCell_FontSize;
            if (cell != null)
            {
                cell.FontInfo = FontInfo;
            }
        }

        protected override string GetValueTextFromObj(ObjDefine obj)
        {
            FONTINFO fontInfo = GetValue(obj);
            string sizeText = ManagedLibrary.GetFontSizeString(fontInfo);
            return sizeText;
        }

        /// <summary>
        /// isDirectEdit does not change what is written, because every object keeps its own face
        /// and style and takes only the new size. The flag is just passed to the pair, and
        /// IsSaveOnDirect is not updated here.
        /// </summary>
        protected override void OnFontChanged(bool isDirectEdit = false)
        {

            if (ObjDef != null && DispID != 0)
            {
                /* Sizeは共通 */
                ChangeFontSizeExec(ObjDef, FontInfo.Size);
                foreach (ObjDefine objDef in ObjDef.MultiSelectObjects)
                {
                    ChangeFontSizeExec(objDef, FontInfo.Size);
                }
            }

            NofityFontChangedToFontPair(isDirectEdit);
            NotifyElementValueChanged(null);
            UpdateRow();
        }

        /// <summary>
        /// Round-trips the object's current font: read its details from the stored id, replace only
        /// Size, and store the id returned by EZH_PPG_SetFont. If the call returns false, the
        /// property is left unchanged.
        /// </summary>
        protected void ChangeFontSizeExec(ObjDefine objDef, int size)
        {
            int baseFontID = objDef.GetProperty_Long(DispID, Index);
            FONTINFO fontInfo = new FONTINFO();
            _manageLIB.EZH_PPG_GetLogInfo(baseFontID,
                                    ref fontInfo.Name,
                                    ref fontInfo.Size,
                                    ref fontInfo.Bold,
                                    ref fontInfo.Italic,
                                    ref fontInfo.UnderLine,
                                    ref fontInfo.StrikeOut,
                                    ref fontInfo.FontType);
            fontInfo.Size = size;

            bool ret = _manageLIB.EZH_PPG_SetFont(
                ref baseFontID,
                fontInfo.Name,
                fontInfo.Size,
                fontInfo.Bold,
                fontInfo.Italic,
                fontInfo.UnderLine,
                fontInfo.StrikeOut,
                fontInfo.FontType);

            if (ret)
            {
                objDef.SetProperty_Long(DispID, baseFontID, Index);
            }
        }

        /// <summary>
        /// Behaves as the base: updates FontInfo and, through the SetFontInfo override, the size
        /// cell, without writing to objects.
        /// </summary>
        protected override void OnChangedFontPair(FONTINFO fontInfo, bool isDirectEdit)
        {
            // Direct対応
            base.OnChangedFontPair(fontInfo, isDirectEdit);
        }

        /// <summary>
        /// Non-size elements are rejected outright, and so are size elements whose current font
        /// differs in classic state, before the base check runs.
        /// </summary>
        public override bool IsSameDefine(PropertyElement target)
        {
            PropertyElement_FontSize targetPropertyText = target as PropertyElement_FontSize;
            if (targetPropertyText == null)
            {
                return false;
            }
            if (ManagedLibrary.IsClassicFont(FontInfo.Name) != ManagedLibrary.IsClassicFont(targetPropertyText.FontInfo.Name))
            {
                return false;
            }
            return base.IsSameDefine(target);
        }

        /// <summary>
        /// Two objects match when both fonts are classic or both are not, with equal Size and
        /// dispID; the face name is not compared.
        /// </summary>
        public override bool IsEqualValue(ObjDefine objA, ObjDefine objB)
        {

            FONTINFO fontA = GetValue(objA);
            FONTINFO fontB = GetValue(objB);

            return (
                ManagedLibrary.IsClassicFont(fontA.Name) == ManagedLibrary.IsClassicFont(fontB.Name)
                && fontA.Size == fontB.Size
                && fontA.dispID == fontB.dispID);
        }
        #endregion

        #region Copy Paste Cut

        /// <summary>
        /// Uses FONTINFO.IsEqual_All, where the font element uses IsEqual_WithoutSize.
        /// </summary>
        public override bool IsEqualValue(PropertyElement element)
        {
            PropertyElement_FontSize target = element as PropertyElement_FontSize;
            return (target != null && FONTINFO.IsEqual_All(FontInfo, target.FontInfo));
        }
        protected override void SetDefineStringList(List<string> result, int defineNum)
        {
            base.SetDefineStringList(result, defineNum);
            result[2] = "Font Size";
        }

        #endregion
    }
}
