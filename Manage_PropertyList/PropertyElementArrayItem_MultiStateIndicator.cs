/*
 * Edits one message state of an indicator entry. On top of the inherited bit or message number, it
 * defines text, text and back colors with blink flags, font size, font and a log flag. An IsSet
 * flag is read from ObjDef in LoadValues and written back in Save under one fixed ID for this
 * entry's Index; it marks whether the entry is in use and puts unset entries after set ones when
 * sorting. Define creates the number elements and its own elements, links the paired color and
 * font elements, then calls base.Define. Every child value change is routed to
 * Call_OnListValueChanged. The public properties read and write the child elements and fall back
 * to defaults while those are null.
 */
using System;
using System.Windows.Forms;
using PPGLIB_Managed;

namespace Manage_PropertyList
{
    /// <summary> Message_BitMap・Message_StateプロパティのIndicator部分 </summary>
    public class PropertyElementArrayItem_MultiStateIndicator : PropertyElementArrayItem_MultiStateBase
    {
        public static int MAX_ARRAY { get { return 255; } }

        //子プロパティ
        protected PropertyElement_EmbeddedText textElement = null;
        protected PropertyElement_Color textColorElement = null;
        protected PropertyElement_Color backColorElement = null;
        protected PropertyElement_Bool textBlinkElement = null;
        protected PropertyElement_Bool backBlinkElement = null;
        protected PropertyElement_FontSize fontSizeElement = null;
        protected PropertyElement_FontInfo fontInfoElement = null;
        protected PropertyElement_Bool logMessageElement = null;

        /// <summary> stateの配列数（有効無効・message_。配列数）で全部決まるのではなく、各配列がセットされているかどうかで決まる </summary>
        public bool IsSet { get; set; }

        public PropertyElementArrayItem_MultiStateIndicator()
            : base()
        {
            // New entries start unset, so they sort after set ones until IsSet is loaded or
            // changed.
            this.IsSet = false;
        }
        public override void Dispose()
        {
            base.Dispose();
        }
        public override int CompareTo(object obj)
        {
            if (obj == null) throw new ArgumentNullException();
            PropertyElementArrayItem_MultiStateIndicator item
                    = obj as PropertyElementArrayItem_MultiStateIndicator;
            // Unlike the base CompareTo, a base-class entry that is not an Indicator is rejected
            // here.
            if (item == null) throw new ArgumentException();
            // Unset entries always sort last and compare as equal among themselves.
            if (!this.IsSet) return item.IsSet ? 1 : 0;
            if (!item.IsSet) return -1;
            // Both set, so order falls back to SortNumber; e.g. message values 3 and 7 put 3
            // first.
            return base.CompareTo(obj);
        }

        #region     公開プロパティ

        /// <summary> MsgText  </summary>
        public string Text
        {
            get
            {
                if (this.textElement != null)
                {
                    // The text is taken for the language held in Language_Direct, which
                    // SetLanguage changes.
                    return this.textElement.GetTextFromLanguageText(this.textElement.LanguageText, this.textElement.Language_Direct);
                }
                return "";
            }
        }

        /// <summary> 文字色 </summary>
        public int TextColor
        {
            get
            {
                // Gives 0 until Define has created the element, and the setter is ignored until
                // then.
                if (this.textColorElement != null)
                {
                    return this.textColorElement.ColorValue;
                }
                return 0;
            }
            set
            {
                if (this.textColorElement != null)
                {
                    this.textColorElement.ColorValue = value;
                }
            }
        }

        /// <summary> 背景色 </summary>
        public int BackColor
        {
            get
            {
                if (this.backColorElement != null)
                {
                    return this.backColorElement.ColorValue;
                }
                return 0;
            }
            set
            {
                if (this.backColorElement != null)
                {
                    this.backColorElement.ColorValue = value;
                }
            }
        }

        /// <summary> 文字が点滅するか </summary>
        public bool TextBlink
        {
            get
            {
                // False both when unchecked and when Define has not yet created the element.
                return (this.textBlinkElement != null && this.textBlinkElement.Checked);
            }
            set
            {
                if (this.textBlinkElement != null)
                {
                    this.textBlinkElement.Checked = value;
                }
            }
        }

        /// <summary> 背景が点滅するか </summary>
        public bool BackBlink
        {
            get
            {
                return (this.backBlinkElement != null && this.backBlinkElement.Checked);
            }
            set
            {
                if (this.backBlinkElement != null)
                {
                    this.backBlinkElement.Checked = value;
                }
            }
        }
        /// <summary> Log出するか </summary>
        public bool IsLog
        {
            get
            {
                return (this.logMessageElement != null && this.logMessageElement.Checked);
            }
            set
            {
                if (this.logMessageElement != null)
                {
                    this.logMessageElement.Checked = value;
                }
            }
        }
        /// <summary> Font </summary>
        public PPGLIB_Managed.FONTINFO FontInfo
        {
            get
            {
                // A default FONTINFO is returned until Define has run.
                if (this.fontInfoElement != null)
                {
                    return this.fontInfoElement.FontInfo;
                }
                return new PPGLIB_Managed.FONTINFO();
            }
            set
            {
                // Both font elements are set so the separate size row stays in step with the font
                // info.
                if (this.fontInfoElement != null)
                {
                    this.fontInfoElement.FontInfo = value;
                }
                if (this.fontSizeElement != null)
                {
                    this.fontSizeElement.FontInfo = value;
                }
            }
        }
        #endregion

        protected override void Define()
        {
            this.bitNoElement = new PropertyElement_IntCombo();
            this.bitNoElement.IsCalcDictKey_ContainIndex = false;
            this.SetBitNoItems();
            // Bit and message number rows share one ID; the base Save writes only the one matching
            // IsBitMode.
            this.AddDefine(this.RootElement, this.bitNoElement, "Bit No.", 50504, this.Index, false);

            this.msgNoElement = new PropertyElement_NumericSpin();
            this.msgNoElement.IsCalcDictKey_ContainIndex = false;//Message_StateあるからOFF
            this.msgNoElement.IsRealTimeEdit = false;
            this.SetMsgNumberRange();
            this.AddDefine(this.RootElement, this.msgNoElement, "Message No.", 50504, this.Index, false);

            this.textElement = new PropertyElement_EmbeddedText(200, true);
            this.textElement.IsCalcDictKey_ContainIndex = false;
            this.AddDefine(this.RootElement, this.textElement, "Text", 59146, this.Index);

            this.textColorElement = new PropertyElement_Color();
            this.textColorElement.IsCalcDictKey_ContainIndex = false;
            this.AddDefine(this.RootElement, this.textColorElement, "Text Color", 45326, this.Index);

            this.backColorElement = new PropertyElement_Color();
            this.backColorElement.IsCalcDictKey_ContainIndex = false;
            this.backColorElement.DispID_Effect = 45728;
            this.AddDefine(this.RootElement, this.backColorElement, "Back Color", 45327, this.Index);
            // Text and back color are linked as a pair under one pattern type.
            PropertyElement_Color.SetPatternPair(this.textColorElement, this.backColorElement, ColorPatternType.type1);

            this.textBlinkElement = new PropertyElement_Bool();
            this.textBlinkElement.IsCalcDictKey_ContainIndex = false;
            this.textBlinkElement.Text = "Blink";
            this.AddDefine(this.RootElement, this.textBlinkElement, "Text Blink", 37535, this.Index);


            this.backBlinkElement = new PropertyElement_Bool();
            this.backBlinkElement.IsCalcDictKey_ContainIndex = false;
            this.backBlinkElement.Text = "Blink";
            this.AddDefine(this.RootElement, this.backBlinkElement, "Back Blink", 37537, this.Index);

            this.fontSizeElement = new PropertyElement_FontSize();
            this.fontSizeElement.IsCalcDictKey_ContainIndex = false;
            this.AddDefine(this.RootElement, this.fontSizeElement, "Font Size", 45376, this.Index);

            this.fontInfoElement = new PropertyElement_FontInfo();
            this.fontInfoElement.IsCalcDictKey_ContainIndex = false;
            this.AddDefine(this.RootElement, this.fontInfoElement, "Font", 45376, this.Index);

            // These links are made only after all four elements exist, since each call takes
            // already created elements.
            PropertyElement_FontInfo.SetFontSettingPair(this.fontInfoElement, this.fontSizeElement);    //似て非なる情報
            this.fontInfoElement.TextColorElement = this.textColorElement;
            PropertyElement_FontInfo.SetFontLanguageTextBox(this.fontInfoElement, this.textElement);

            this.logMessageElement = new PropertyElement_Bool();
            this.logMessageElement.IsCalcDictKey_ContainIndex = false;
            this.logMessageElement.Text = "Enable";
            this.AddDefine(this.RootElement, this.logMessageElement, "Log Message", 38217, this.Index);

            // Must follow creation of bitNoElement and msgNoElement, which base.Define
            // dereferences.
            base.Define();

            // Together with the number handlers wired in base.Define, every child edit marks the
            // list as changed.
            this.textElement.OnElementValueChanged += this.textElement_OnElementValueChanged;
            this.textColorElement.OnElementValueChanged += this.textColorElement_OnElementValueChanged;
            this.textBlinkElement.OnElementValueChanged += this.textBlinkElement_OnElementValueChanged;
            this.backColorElement.OnElementValueChanged += this.backColorElement_OnElementValueChanged;
            this.backBlinkElement.OnElementValueChanged += this.backBlinkElement_OnElementValueChanged;
            this.fontInfoElement.OnElementValueChanged += this.fontInfoElement_OnElementValueChanged;
            this.fontSizeElement.OnElementValueChanged += this.fontSizeElement_OnElementValueChanged;
            this.logMessageElement.OnElementValueChanged += this.logMessageElement_OnElementValueChanged;
        }

        private void logMessageElement_OnElementValueChanged(object sender, EventArgs e)
        {
            this.Call_OnListValueChanged();
        }

        private void fontSizeElement_OnElementValueChanged(object sender, EventArgs e)
        {
            this.Call_OnListValueChanged();
        }

        private void fontInfoElement_OnElementValueChanged(object sender, EventArgs e)
        {
            this.Call_OnListValueChanged();
        }

        private void backBlinkElement_OnElementValueChanged(object sender, EventArgs e)
        {
            this.Call_OnListValueChanged();
        }

        private void backColorElement_OnElementValueChanged(object sender, EventArgs e)
        {
            this.Call_OnListValueChanged();
        }

        private void textBlinkElement_OnElementValueChanged(object sender, EventArgs e)
        {
            this.Call_OnListValueChanged();
        }

        private void textColorElement_OnElementValueChanged(object sender, System.EventArgs e)
        {
            this.Call_OnListValueChanged();

        }

        private void textElement_OnElementValueChanged(object sender, System.EventArgs e)
        {
            this.Call_OnListValueChanged();

        }

        public override void UpdateGridRows()
        {
            base.UpdateGridRows();
        }

        /// <summary> 初期値をセット </summary>
        public void InitValue()
        {
            if (this.textElement != null)
            {
                // Resetting IsSet makes the entry count as unused, so it sorts last.
                IsSet = false;
                this.textElement.Text = "\t\t\t\t\t\t\t\t";
                this.textColorElement.ColorValue = 0;
                this.backColorElement.ColorValue = 12;
                this.backColorElement.EffectValue = 0;
                this.textBlinkElement.Checked = false;
                this.backBlinkElement.Checked = false;
                this.logMessageElement.Checked = false;
                // The same font info is applied to both font elements so size and font start
                // consistent.
                PPGLIB_Managed.FONTINFO fontInfo = this._manageLIB.GetLanguageFontInfo(0, 9);
                fontInfo.FontType = 1;
                this.fontInfoElement.FontInfo = fontInfo;
                this.fontSizeElement.FontInfo = fontInfo;
            }
        }

        public override void LoadValues()
        {
            // IsSet is read before the base load, whose UpdateElements then refreshes the number
            // rows.
            IsSet = this.ObjDef.GetProperty_Bool(38664, Index);
            base.LoadValues();
        }

        public override void Save()
        {
            base.Save();

            // Written after the base has saved the number, under the same ID and Index that
            // LoadValues reads.
            this.ObjDef.SetProperty_Bool((ushort)38664, IsSet, Index, true);

            this.textElement.SaveElementValue(this.ObjDef);
            this.textColorElement.SaveElementValue(this.ObjDef);
            this.backColorElement.SaveElementValue(this.ObjDef);
            this.textBlinkElement.SaveElementValue(this.ObjDef);
            this.backBlinkElement.SaveElementValue(this.ObjDef);
            this.logMessageElement.SaveElementValue(this.ObjDef);
            // Font size is not written separately; it is paired with fontInfoElement in Define.
            this.fontInfoElement.SaveElementValue(this.ObjDef);
        }

        /// <summary> 表示状態を更新する </summary>
        public override void UpdateElements()
        {
            base.UpdateElements();
        }

        public override string ToString()
        {
            // Example: a set message entry with number 5 prints "True : False, 5".
            return IsSet.ToString() + " : " + IsBitMode.ToString() + ", " + Number.ToString();
        }
        public void SetLanguage(int value)
        {
            // Changes the language that the Text property reads and redraws the text row; ignored
            // before Define.
            if (this.textElement != null)
            {
                this.textElement.Language_Direct = value;
                this.textElement.UpdateRow(false);
            }
        }
    }
}
