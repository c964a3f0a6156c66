/*
 * Edits a multi-language string stored on an ObjDefine as one tab-separated text with up to nine
 * language slots. LoadElementValue reads the whole string. GetValueTextFromObj picks one slot for
 * display and comparison: the object's EALanguage, or Language_Direct when there is no object. A
 * cell edit writes only the current language's slot through SetProperty_LanguageText, while an
 * all-language change saves the full string through SetProperty_String. A linked
 * PropertyElement_FontInfo supplies the face used to show the text in the cell.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using PPGLIB_Managed;

namespace Manage_PropertyList
{
    public class PropertyElement_LanguageText : PropertyElement
    {
        #region Common

        /// <summary>
        /// 言語文字列を取出し
        /// </summary>
        /// <param name="languageText"></param>
        /// <param name="language"></param>
        /// <returns></returns>
        public virtual string GetTextFromLanguageText(string languageText, int language)
        {
            // ManagedLibrary.DivineString fills listTexts using tab as the separator and at most 9
            // parts. The slot is used only when language is at least 0 and below the count that
            // call returns; otherwise, and for empty input, "" is returned.
            List<string> listTexts = new List<string>();

            const int MAX_LANGUAGE_TEXTS = 9;
            if (languageText.Length > 0)
            {
                int distTextsNum = ManagedLibrary.DivineString(languageText, ref listTexts, MAX_LANGUAGE_TEXTS, '\t');
                if (0 <= language && language < distTextsNum)
                {
                    return listTexts[language];
                }
            }

            return "";
        }

        #endregion

        #region Attributes

        public int MaxLength { get; set; }

        public bool MultiLine { get; set; }

        public string LanguageText { get; set; }

        public PropertyElement_FontInfo FontElement { get; set; }

        /// <summary>
        /// -1 means no fixed display language; see GetValueTextFromObj.
        /// </summary>
        protected int _Language_Direct = -1;
        #endregion

        #region Constructor Dispose

        public PropertyElement_LanguageText(int maxLength = 40, bool multiLine = false)
        {
            MaxLength = maxLength;
            MultiLine = multiLine;
            // Eight tabs, giving nine empty language slots to match the nine-part split.
            LanguageText = "\t\t\t\t\t\t\t\t";
            FontElement = null;
        }

        public override void Dispose()
        {
            if (ValueCell != null)
            {
                ValueCell.OnGridValueChanged -= valueCell_OnValueChanged;
            }
            base.Dispose();
        }

        #endregion

        #region Base

        /// <summary>
        /// Elements that differ in MaxLength or MultiLine are never the same definition; other
        /// element kinds go to the base check.
        /// </summary>
        public override bool IsSameDefine(PropertyElement target)
        {
            PropertyElement_LanguageText targetPropertyText = target as PropertyElement_LanguageText;
            if (targetPropertyText != null)
            {
                if (MaxLength != targetPropertyText.MaxLength ||
                    MultiLine != targetPropertyText.MultiLine)
                {
                    return false;
                }
            }
            return base.IsSameDefine(target);
        }
        public override void LoadElementValue()
        {
            LanguageText = GetValue(ObjDef);
            base.LoadElementValue();
        }

        /// <summary>
        /// Falls back to the held LanguageText when there is no DispID or object.
        /// </summary>
        protected virtual string GetValue(ObjDefine obj)
        {
            if (DispID != 0 && obj != null)
            {
                return obj.GetProperty_String(DispID, Index);
            }

            return LanguageText;
        }

        /// <summary>
        /// Compares only the displayed slot, so two objects match when the text for each one's
        /// EALanguage is equal, even if other languages differ.
        /// </summary>
        public override bool IsEqualValue(ObjDefine objA, ObjDefine objB)
        {
            string valA = GetValueTextFromObj(objA);
            string valB = GetValueTextFromObj(objB);
            return (string.Compare(valA, valB) == 0);
        }

        /// <summary>
        /// SetLanguageFont is called again from SetGridRowProperty on each row update, so the font
        /// follows later changes to the linked font element.
        /// </summary>
        protected override void CreateGridRow()
        {
            if (Row == null)
            {
                Row = new PropertyGridRow();
                PropertyGridCell_LanguageText cell = new PropertyGridCell_LanguageText();

                cell.MaxLength = MaxLength;
                cell.MultiLine = MultiLine;
                cell.LanguageText = LanguageText;
                cell.Language_Direct = Language_Direct;

                SetLanguageFont();
                Row.ValueCell = cell;

                cell.OnGridValueChanged += valueCell_OnValueChanged;
                cell.OnAllLanguageChanged += valueCell_OnAllLanguageChanged;
            }
        }

        protected override void SetGridRowProperty()
        {
            base.SetGridRowProperty();

            PropertyGridCell_LanguageText cell = ValueCell as PropertyGridCell_LanguageText;
            if (cell != null)
            {
                cell.LanguageText = LanguageText;
                cell.Language_Direct = Language_Direct;
                SetLanguageFont();
            }
        }

        /// <summary>
        /// Returns a clone of the library font for fontInfo, with size set to 0 for classic faces
        /// and 8 otherwise and all style flags cleared. Returns null when no library is given.
        /// </summary>
        public static Font GetLanguageTextBoxFont(ManagedLibrary _manageLIB, FONTINFO fontInfo)
        {
            if (_manageLIB != null)
            {
                if (ManagedLibrary.IsClassicFont(fontInfo.Name))
                {
                    fontInfo.Size = 0;
                }
                else
                {
                    fontInfo.Size = 8;
                }
                fontInfo.Bold = 0;
                fontInfo.Italic = 0;
                fontInfo.UnderLine = 0;
                fontInfo.StrikeOut = 0;

                Font font = _manageLIB.GetFont(fontInfo);
                return (Font)font.Clone();
            }
            return null;
        }

        /// <summary>
        /// Does nothing until both a value cell and a linked font element exist.
        /// </summary>
        public void SetLanguageFont()
        {
            PropertyGridCell_LanguageText cell = ValueCell as PropertyGridCell_LanguageText;
            if (cell != null && FontElement != null)
            {
                cell.FontInfo = FontElement.FontInfo;

                if(_manageLIB != null)
                {
                    Font font = GetLanguageTextBoxFont(_manageLIB, FontElement.FontInfo);
                    if (font != null)
                    {
                        cell.LanguageFont = font;
                    }
                }
            }
        }

        /// <summary>
        /// Writes only the slot for ObjDef.EALanguage. Unlike SaveElementValue, it refreshes the
        /// row before notifying and does not call base.SaveElementValue.
        /// </summary>
        protected virtual void valueCell_OnValueChanged(object sender, EventArgs e)
        {
            PropertyGridCell_LanguageText cell = sender as PropertyGridCell_LanguageText;
            if (cell != null)
            {
                LanguageText = cell.LanguageText;

                List<string> distStrings = new List<string>();
                ManagedLibrary.DivineString(LanguageText, ref distStrings, 9, '\t');

                if (ObjDef != null && DispID != 0)
                {
                    ObjDef.SetProperty_LanguageText(DispID, distStrings[ObjDef.EALanguage], Index);
                }

                UpdateRow();
                NotifyElementValueChanged(null);
            }
        }

        /// <summary>
        /// Writes the whole tab-separated string, covering all languages at once.
        /// </summary>
        public override void SaveElementValue()
        {
            if (ObjDef != null && DispID != 0)
            {
                ObjDef.SetProperty_String(DispID, LanguageText, Index);
            }

            NotifyElementValueChanged(null);
            UpdateRow();
            base.SaveElementValue();
        }

        /// <summary>
        /// An all-language edit replaces and saves the full string rather than a single slot.
        /// </summary>
        protected void valueCell_OnAllLanguageChanged(object sender, EventArgs e)
        {
            PropertyGridCell_LanguageText cell = sender as PropertyGridCell_LanguageText;
            if (cell != null)
            {
                LanguageText = cell.LanguageText;
                SaveElementValue();
            }
        }

        /// <summary>
        /// Also forwards the value to an existing cell, so its direct language follows without
        /// rebuilding the row.
        /// </summary>
        public int Language_Direct
        {
            get { return _Language_Direct; }
            set
            {
                _Language_Direct = value;
                PropertyGridCell_LanguageText cell = ValueCell as PropertyGridCell_LanguageText;
                if (cell != null)
                {
                    cell.Language_Direct = value;
                }
            }
        }

        /// <summary>
        /// With an object, shows the slot for its EALanguage. Without one, shows the
        /// Language_Direct slot of the held text, or "" when Language_Direct is negative or the
        /// text is empty.
        /// </summary>
        protected override string GetValueTextFromObj(ObjDefine obj)
        {
            if (obj != null)
            {
                return GetTextFromLanguageText(GetValue(obj), obj.EALanguage);
            }
            else
            {
                if(LanguageText.Length > 0 && Language_Direct >= 0)
                {
                    return GetTextFromLanguageText(LanguageText, Language_Direct);
                }
            }
            return "";      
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
            // Compares the full string across all languages, where the object comparison looks at
            // one slot.
            PropertyElement_LanguageText target = element as PropertyElement_LanguageText;
            return (target != null && string.Compare(this.LanguageText, target.LanguageText) == 0);
        }

        /// <summary>
        /// 値をコピーを受けて設定する
        /// </summary>
        /// <param name="elementBase"></param>
        /// <param name="isSave"></param>
        public override void SetValueFromElement(PropertyElement element, bool isSave)
        {
            PropertyElement_LanguageText valueElement = element as PropertyElement_LanguageText;
            if (valueElement != null)
            {
                LanguageText = valueElement.LanguageText;

                if (isSave)
                {
                    SaveElementValue();
                }
            }

            base.SetValueFromElement(element, isSave);
        }


        /// <summary>
        /// After the base fills the list, slot 2 gets the kind name, and slots 4 and 5 get
        /// MaxLength and MultiLine, e.g. "MaxLength:40" with the default length.
        /// </summary>
        protected override void SetDefineStringList(List<string> result, int defineNum)
        {
            base.SetDefineStringList(result, defineNum);
            result[2] = "Language Text";
            result[4] = "MaxLength:" + MaxLength.ToString();
            result[5] = "MultiLine:" + PrintFormat.Format_Boolean_TrueFalse(MultiLine);
        }

        #endregion
    }
}
