/*
 * Language-text element whose per-language strings are pulled out by
 * EmbeddedStruct.DecodeEmbeddedText instead of the base tab split. Its row uses a
 * PropertyGridCell_EmbeddedText, while loading, saving and the change handlers all come from
 * PropertyElement_LanguageText.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using PPGLIB_Managed;

namespace Manage_PropertyList
{
    public class PropertyElement_EmbeddedText : PropertyElement_LanguageText
    {
        #region Common
        public override string GetTextFromLanguageText(string languageText, int language)
        {
            return EmbeddedStruct.DecodeEmbeddedText(languageText, language);
        }
        #endregion

        #region Constructor Dispose

        /// <summary>
        /// Defaults are 200 characters and multi-line, where the base defaults to 40 characters and
        /// single line.
        /// </summary>
        public PropertyElement_EmbeddedText(int maxLength = 200, bool multiLine = true)
            : base(maxLength, multiLine)
        {
        }

        public override void Dispose()
        {
            base.Dispose();
        }

        #endregion

        #region Base

        /// <summary>
        /// Same set-up as the base row but with the embedded-text cell. Both handlers are the base
        /// class's, so single-language and all-language edits are saved just as for plain language
        /// text.
        /// </summary>
        protected override void CreateGridRow()
        {
            if (Row == null)
            {
                Row = new PropertyGridRow();
                PropertyGridCell_EmbeddedText cell = new PropertyGridCell_EmbeddedText();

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
        }

        #endregion
        protected override void SetDefineStringList(List<string> result, int defineNum)
        {
            base.SetDefineStringList(result, defineNum);
            result[2] = "Embedded Text";
        }
    }
}
