/*
 * Builds the property-grid rows for a bitmap text object and keeps two parts of the editor in step
 * with other rows. An Advanced switch in the misc group decides whether the Visibility and
 * Description rows are shown, through the IsVisibilityVisible and IsDescriptionVisible overrides.
 * The chosen bitmap font is turned into a System.Drawing.Font and handed to the text row, so the
 * text is edited in a matching face. Both updates run once all selected objects have loaded, and
 * again whenever the Advanced or Font value changes.
 */
using System;
using System.Windows.Forms;

using PPGLIB_Managed;
using PPGLIB_CLI;

namespace Manage_PropertyList
{
    public class ObjDefine_BitmapText : ObjDefine
    {
        #region Member
        protected PropertyElement_Bool advancedElement;

        protected PropertyElement textGroupElement;
        /// <summary>
        /// Text row whose LanguageFont SetTextBoxFont replaces whenever it can build a usable font.
        /// </summary>
        protected PropertyElement_Text textElement;
        /// <summary>
        /// Source of the FONTINFO that SetTextBoxFont converts. Its change event drives the text
        /// row's font.
        /// </summary>
        protected PropertyElement_BitmapTextFontInfo bitmapTextFontInfo;
        protected PropertyElement_Alignment alignElement;
        #endregion Member
        #region Control Name

        /// <summary>
        /// Formatted 컨트롤이름을 반환합니다.
        /// </summary>
        public override string ControlName_Formatted
        {
            get
            {
                return "Bitmap Text";
            }
        }
        #endregion Control Name

        #region Constructor & Destructor
        public ObjDefine_BitmapText(ManagedLibrary library, ObjectInfoCLI objInfo)
            : base(library, objInfo)
        {
            // 보안 설정 특성 : 비밀번호 설정 item 을 사용하지 않음
            this.IsUsePassword = false;
        }

        public override void Dispose()
        {
            base.Dispose();
        }
        #endregion Constructor & Destructor
        #region Define
        /// <summary>
        /// 객체의 속성을 정의 합니다.
        /// </summary>
        protected override void LoadDefine_Object()
        {
            advancedElement = new PropertyElement_Bool() { Text = "Advanced", IsMultiEdit_SingleTypeOnly = true };
            // The Advanced flag is stored under OBJPROPID_ADVANCED_MODE, and
            // IsMultiEdit_SingleTypeOnly is set on it.
            this.AddDefine(miscElement, advancedElement, "Advanced", (int)OBJPROPID.OBJPROPID_ADVANCED_MODE, 0);

            // transparent
            PropertyElement_Bool transparentElement = new PropertyElement_Bool() { Text = "Enable" };
            this.AddDefine(miscElement, transparentElement, "Transparent", (int)OBJPROPID.OBJPROPID_BITMAPTEXT_TRANSPARENT, 0);

            textGroupElement = new PropertyElement();
            // Group row with property id 0. It only parents the text, color, font and alignment
            // rows that follow.
            this.AddDefine(RootElement, textGroupElement, "Object Text", 0, 0);
            {
                // text 
                textElement = new PropertyElement_Text(500, true);
                this.AddDefine(textGroupElement, textElement, "Text", (int)OBJPROPID.OBJPROPID_BITMAPTEXT_TEXT_MESSAGE, 0);

                // back color
                PropertyElement_Color backColorElement = new PropertyElement_Color();
                // Besides the color index it is stored under, the back color carries a separate id
                // for its fill effect.
                backColorElement.DispID_Effect = (int)OBJPROPID.OBJPROPID_INT_COLOR_INDEX_INT_FILL_COLOR_EFFECT;
                this.AddDefine(textGroupElement, backColorElement, "Back Color", (int)OBJPROPID.OBJPROPID_BACK_COLOR_INDEX, 0);

                // font
                bitmapTextFontInfo = new PropertyElement_BitmapTextFontInfo();
                // The font row is stored under OBJPROPID_FONTSIZE.
                this.AddDefine(textGroupElement, bitmapTextFontInfo, "Font", (int)OBJPROPID.OBJPROPID_FONTSIZE, 0);

                // Subscribed right after the row is defined, so every later font change rebuilds
                // the text row's display font.
                bitmapTextFontInfo.OnElementValueChanged += new EventHandler(bitmapTextFontInfo_OnElementValueChanged);

                // Alignment
                alignElement = new PropertyElement_Alignment() { Mode = UIAlignment_Selector.AlignmentMode.Full };
                this.AddDefine(textGroupElement, alignElement, "Alignment", (int)OBJPROPID.OBJPROPID_DESC_RECT, 0);
            }            

            // The base definitions run after this class's own rows have been added.
            base.LoadDefine_Object();

            // Attached after the base call, so the handler is not hooked up while the base rows
            // are still being defined.
            advancedElement.OnElementValueChanged += new EventHandler(advancedElement_OnElementValueChanged);
        }

        /// <summary>
        /// Load Complete 시
        /// </summary>
        protected override void OnLoadComplete_AllSelectedObjects()
        {
            // Base
            base.OnLoadComplete_AllSelectedObjects();

            // The font is set first and visibility second. Both read values of the loaded objects,
            // so they run only after the base load has finished.
            SetTextBoxFont();

            SetControlVisible_Advanced();
        }

        private void bitmapTextFontInfo_OnElementValueChanged(object sender, EventArgs e)
        {
            SetTextBoxFont();
        }

        /// <summary>
        /// TextBox Font 을 설정합니다.
        /// </summary>
        protected void SetTextBoxFont()
        {
            // Both elements stay null until LoadDefine_Object has run. In that case nothing
            // changes.
            if (bitmapTextFontInfo != null && textElement != null)
            {
                System.Drawing.Font textboxFont = GetTextboxFont(bitmapTextFontInfo.FontInfo);

                // A null result, from a missing library or a caught exception, leaves the current
                // text-row font in place.
                if (textboxFont != null)
                {
                    textElement.LanguageFont = textboxFont;

                    // Refreshes the text row so the new font shows.
                    textElement.UpdateRow(false);
                }
            }
        }

        /// <summary>
        /// Font 정보로 textBox Font 정보를 초기화 합니다.
        /// </summary>
        private System.Drawing.Font GetTextboxFont(FONTINFO fontInfo)
        {
            // Without a library instance no font is built, and the method returns null.
            if (this._manageLIB != null)
            {
                try
                {
                    // The library resolves classic names itself. IsPrivateFontFound_WithLoad is
                    // asked only when the name is not classic, and a true result also goes to the
                    // library's GetFont.
                    if (ManagedLibrary.IsClassicFont(fontInfo.Name) == true)
                    {
                        return this._manageLIB.GetFont(fontInfo);
                    }
                    else if (ManagedLibrary.IsPrivateFontFound_WithLoad(fontInfo.Name) == true)
                    {
                        return this._manageLIB.GetFont(fontInfo);
                    }
                    else // IsClassicFont(name) == false && IsPrivateFontFound_WithLoad(name) == false
                    {
                        // Any other name is treated as an ordinary installed font. Any nonzero
                        // Bold or Italic value counts as on; for example, Bold 1 or Bold 700 both
                        // give bold = true.
                        string strFontName = fontInfo.Name;
                        int fontSize = fontInfo.Size;
                        int boldFontFlag = (fontInfo.Bold == 0 ? 0 : 1);
                        int italicFontFlag = (fontInfo.Italic == 0 ? 0 : 1);

                        return GetTextboxFont_NormalFont(strFontName, fontSize, boldFontFlag != 0, italicFontFlag != 0);
                    }
                }
                catch(Exception ex)
                {
                    // Any exception in this block, including one thrown while
                    // GetTextboxFont_NormalFont builds a System.Drawing.Font, is shown in a
                    // message box. The method then falls through and returns null.
                    MessageBox.Show(ex.Message);
                }
            }

            return null;
        }

        /// <summary>
        /// Normal (True Type Font, Open Type Font) Font 정보로 textBox Font 정보를 초기화 합니다.
        /// </summary>
        /// <param name="fontName"></param>
        /// <param name="fontSize"></param>
        /// <param name="bold"></param>
        /// <param name="italic"></param>
        private System.Drawing.Font GetTextboxFont_NormalFont(string fontName, int fontSize, bool bold, bool italic)
        {
            // Classic names get null here. GetTextboxFont only calls this method for names that
            // are not classic.
            if (ManagedLibrary.IsClassicFont(fontName) == false)
            {
                // Bold and Italic are ORed onto Regular; for example, both true gives Bold |
                // Italic.
                System.Drawing.FontStyle fontStyle = System.Drawing.FontStyle.Regular;

                if (bold == true)
                {
                    fontStyle |= System.Drawing.FontStyle.Bold;
                }

                if (italic == true)
                {
                    fontStyle |= System.Drawing.FontStyle.Italic;
                }

                System.Drawing.Font textboxFont = null;

                // The row font is first built at 9 points, independent of the object's font size.
                // fontSize is used only if that constructor throws.
                try
                {
                    // normal font
                    textboxFont = new System.Drawing.Font(fontName, 9, fontStyle);
                }
                catch (System.Exception)
                {
                    // symbol font
                    textboxFont = new System.Drawing.Font(fontName, (float)fontSize, fontStyle);
                }
                
                // System.Drawing.Font silently substitutes another family when the requested one
                // is unavailable, so the name is compared here. The compare ignores case, so
                // "arial" and "Arial" count as the same name.
                if (string.Compare(fontName, textboxFont.Name, true) != 0)
                {
                    // Only when the substitute is exactly "Microsoft Sans Serif" (case-sensitive
                    // compare) is the font disposed and rebuilt at the object's own size. Other
                    // substitutes are kept as they are.
                    if (string.Compare(textboxFont.Name, "Microsoft Sans Serif") == 0)
                    {
                        textboxFont.Dispose();
                        textboxFont = null;

                        textboxFont = new System.Drawing.Font(fontName, (float)fontSize, fontStyle);
                    }
                }
                
                if (textboxFont != null)
                {
                    return textboxFont;
                }
            }

            return null;
        }

        private void advancedElement_OnElementValueChanged(object sender, EventArgs e)
        {
            // Recomputes which rows show for the new Advanced value, then updates the root
            // element's row so the change reaches the whole tree.
            SetControlVisible_Advanced();

            this.RootElement.UpdateRow(true);
        }

        /// <summary>
        /// Shared by load completion and the Advanced handler. In this class the Is...Visible
        /// overrides below tie both the Visibility and the Description rows to the Advanced flag.
        /// </summary>
        protected void SetControlVisible_Advanced()
        {
            SetVisibilityVisible();

            SetDescriptionVisible();
        }
        #endregion Define

        #region Define - Show State
        /// <summary>
        /// Description의 Visible 여부를 얻어 옵니다.
        /// </summary>
        /// <returns></returns>
        protected override bool IsDescriptionVisible()
        {
            // Falls back to the base rule only when the Advanced element does not exist yet, for
            // example before the definitions are loaded.
            if (advancedElement != null)
            {
                return advancedElement.GetValue(this);
            }

            return base.IsDescriptionVisible();
        }

        /// <summary>
        /// Visibility의 Visible 여부를 얻어 옵니다.
        /// </summary>
        /// <returns></returns>
        protected override bool IsVisibilityVisible()
        {
            // Unlike IsDescriptionVisible, this has no fallback, so it must not be reached before
            // LoadDefine_Object has created advancedElement.
            bool advanced = advancedElement.GetValue(this);

            return advanced;
        }
        #endregion Define - Show State
    }
}
