using System;
using System.Collections.Generic;
using System.Linq;
using Editor;
using PPGLIB_CLI;

namespace PPGLIB_Managed
{
    //言語インポート (画面のオブジェクトの言語文字列)
    public partial class ManagedLibrary
    {
        /// <summary>
        /// Writes the imported texts into the objects of one screen: each object whose name is a
        /// Key2 of langScreen (any case) takes the rows whose Key3 names one of its language texts.
        /// Each row handled leaves its state (Found, OverLength, FailEncodeEmbedded,
        /// FailSetProperty) and advances the progress by one; a row that matches nothing stays
        /// NotFound. An array text takes the rows in order, one per element, unless a row targets
        /// its element (Key4).
        /// </summary>
        public void SetObjectLanguage(int screenNumber, ref ImportLang_Screen langScreen, ImportLanguage_ReportProgressDelegate reportProgress,
            EncodeEmbeddedTextDelegate encodeEmbeddedText, CheckEmbeddedTextLengthDelegate checkEmbeddedTextLength)
        {
            Screen screen = EditorApp.Current.FindScreen(screenNumber);
            if (screen == null)
                return;

            bool isChanged = false;
            foreach (ScreenObject obj in screen.AllObjects())
            {
                foreach (ImportLang_Object langObject in langScreen.ObjectDict.Values.Where(o => string.Compare(o.Name, obj.Name, true) == 0))
                {
                    langObject.Found();
                    foreach (KeyValuePair<string, ushort> text in LanguageTexts.Of(obj.ControlName))
                    {
                        List<ImportLang_Value> valueList = langObject.FindArray(text.Key);
                        if (!IsPropertyArray(text.Value))
                        {
                            foreach (ImportLang_Value langValue in valueList)
                                isChanged |= SetLanguageText(obj, text.Value, 0, langValue, reportProgress, encodeEmbeddedText, checkEmbeddedTextLength);
                            continue;
                        }

                        List<int> elements = LanguageTexts.Elements(obj, text.Value);
                        int next = 0;
                        foreach (ImportLang_Value langValue in valueList)
                        {
                            int element = langValue.IsArrayTargetEnable ? langValue.ArrayTarget : (next < elements.Count ? elements[next++] : -1);
                            if (elements.Contains(element))
                                isChanged |= SetLanguageText(obj, text.Value, element, langValue, reportProgress, encodeEmbeddedText, checkEmbeddedTextLength);
                        }
                    }
                }
            }

            if (isChanged)
                EditorApp.SetModified(0, true, false);
        }

        //1行の言語文字列をオブジェクトに書く (書いたら真)
        private bool SetLanguageText(ScreenObject obj, ushort dispID, int index, ImportLang_Value langValue, ImportLanguage_ReportProgressDelegate reportProgress,
            EncodeEmbeddedTextDelegate encodeEmbeddedText, CheckEmbeddedTextLengthDelegate checkEmbeddedTextLength)
        {
            short id = unchecked((short)dispID);
            ImportLang_Value writeValue = langValue;
            if (ImportLang_Object.IsEmbeddedProperty(obj.ControlName, id))
            {
                // Embedded tags are stored encoded; the length check decodes them again.
                string[] encoded = (string[])langValue.values.Clone();
                for (int language = 1; language <= MAX_LANGUAGE; language++)
                {
                    if (!encodeEmbeddedText(ref encoded[language], language, ref langValue.ErrorMessage))
                    {
                        langValue.FailEncodeEmbedded();
                        reportProgress(1);
                        return false;
                    }
                }
                writeValue = new ImportLang_Value(encoded);
            }

            int errorLanguage = 0;
            if (!CheckObjectLanguageNum(obj.ControlName, id, ref writeValue, ref errorLanguage, checkEmbeddedTextLength))
            {
                langValue.ErrorMessage = "Language" + errorLanguage.ToString();
                langValue.OverLength();
                reportProgress(1);
                return false;
            }

            // The editor keeps these texts in single-byte characters only.
            if (ImportLang_Object.IsSingleByteProperty(obj.ControlName, id)
                && writeValue.values.Skip(1).Any(value => IsDoubleByteString(value)))
            {
                langValue.Error = ImportLanguage_Error.FailSetProperty;
                reportProgress(1);
                return false;
            }

            obj.SetValue(dispID, index, writeValue.GetWriteValue());
            langValue.Found();
            reportProgress(1);
            return true;
        }
    }
}
