/*
 * Builds a reusable text section for object properties: a group node holds text, fore and back
 * colour, fore and back blink, font size, font and alignment items. The constructor sets default
 * labels and DispIDs, and a caller may override them before Define reads them. Define also links
 * related items: the two colours as a pattern pair, and the font with its size, the text colour
 * and the text box. After Define, SetObjectTextVisibleExec lets each selected object hide or
 * disable items. SetGroupEnable, SetEnable_VolumeControl and SetBlinkVisible only ever turn items
 * off.
 */
using System;

using PPGLIB_Managed;

namespace Manage_PropertyList
{
    // Text定義(色・点灯・点滅)のPropertyElementGroupを、
    // 複数のオブジェクトに頻出する定義をサポートのために追加する。

    /// <summary>
    /// テキスト関係をまとめて定義したPropertyGroupクラスの実装です。
    /// </summary>
    public class PropertyElementGroup_ObjectText : PropertyElementGroup
    {
        /// <summary>
        /// テキストグループの親項目を保持します。
        /// </summary>
        protected PropertyElement textGroupElement;

        /// <summary>
        /// テキスト文字列の項目を保持します。
        /// </summary>
        protected PropertyElement_LanguageText textElement;

        /// <summary>
        /// テキストの色の項目を保持します。
        /// </summary>
        protected PropertyElement_Color textColorElement;

        /// <summary>
        /// テキストの点滅の項目を保持します。
        /// </summary>
        protected PropertyElement_Bool textBlinkElement;

        /// <summary>
        /// テキスト背景の点滅の項目を保持します。
        /// </summary>
        protected PropertyElement_Bool backBlinkElement;

        /// <summary>
        /// テキストのフォントサイズの項目を保持します。
        /// </summary>
        protected PropertyElement_FontSize fontSizeElement;

        /// <summary>
        /// テキストのフォントの項目を保持します。
        /// </summary>
        protected PropertyElement_FontInfo fontInfoElement;

        /// <summary>
        /// テキストの配置の項目を保持します。
        /// </summary>
        protected PropertyElement_Alignment alignElement;

        /// <summary>
        /// テキスト文字列の最大長の項目を取り扱うための変数です。。
        /// </summary>
        protected int _Text_MaxLength = 40;

        /// <summary>
        /// クラスのインスタンスを初期化します。
        /// </summary>
        public PropertyElementGroup_ObjectText()
        {
            // These are defaults for every label and DispID. Any of them can be overwritten before
            // Define, which reads the values at that point.
            Group_Name = "Object Text";
            Text_Name = "Text";
            ForeColor_Name = "Text Color";
            BackColor_Name = "Back Color";
            ForeBlink_Name = "Text Blink";
            BackBlink_Name = "Back Blink";
            FontSize_Name = "Font Size";
            FontInfo_Name = "Font";
            Alignment_Name = "Alignment";
            Text_DispID = 25227;
            ForeColor_DispID = 12505;
            BackColor_DispID = 12506;
            BackEffect_DispID = 12941;
            ForeBlink_DispID = 4748;
            BackBlink_DispID = 4750;
            Font_DispID = 12589;
            Alignment_DispID = 8847;
        }

        /// <summary>
        /// グループ名を取得・設定します。
        /// </summary>
        public string Group_Name { get; set; }

        /// <summary>
        /// 文字列の名称を取得・設定します。
        /// </summary>
        public string Text_Name { get; set; }

        /// <summary>
        /// 文字列の対応するDispIDを取得・設定します。
        /// </summary>
        public ushort Text_DispID { get; set; }

        /// <summary>
        /// 文字列の最大長を取得・設定します。
        /// </summary>
        public int Text_MaxLength
        {
            // The length is read only when Define constructs the text element, so a change made
            // after Define does not reach the existing element.
            get { return _Text_MaxLength; }
            set { _Text_MaxLength = value; }
        }

        /// <summary>
        /// テキスト前景色の名称を取得・設定します。
        /// </summary>
        public string ForeColor_Name { get; set; }

        /// <summary>
        /// テキスト前景色に対応するDispIDを取得・設定します。
        /// </summary>
        public ushort ForeColor_DispID { get; set; }

        /// <summary>
        /// テキスト背景色の名称を取得・設定します。
        /// </summary>
        public string BackColor_Name { get; set; }

        /// <summary>
        /// テキスト背景色に対応するDispIDを取得・設定します。
        /// </summary>
        public ushort BackColor_DispID { get; set; }

        /// <summary>
        /// テキスト背景のエフェクト色に対応するDispIDを取得・設定します。
        /// </summary>
        public ushort BackEffect_DispID { get; set; }

        /// <summary>
        /// テキスト前景のブリンク条件に対応する名称を取得・設定します。
        /// </summary>
        public string ForeBlink_Name { get; set; }

        /// <summary>
        /// テキスト前景のブリンク条件のDispIDを取得・設定します。
        /// </summary>
        public ushort ForeBlink_DispID { get; set; }

        /// <summary>
        /// テキスト背景のブリンク条件に対応する名称を取得・設定します。
        /// </summary>
        public string BackBlink_Name { get; set; }

        /// <summary>
        /// テキスト背景のブリンク条件のDispIDを取得・設定します。
        /// </summary>
        public ushort BackBlink_DispID { get; set; }

        /// <summary>
        /// テキストのフォントに対応する名称を取得・設定します。
        /// </summary>
        public string FontInfo_Name { get; set; }

        /// <summary>
        /// テキストのフォントサイズに対応する名称を取得・設定します。
        /// </summary>
        public string FontSize_Name { get; set; }

        /// <summary>
        /// テキストのフォントのDispIDを取得・設定します。
        /// </summary>
        public ushort Font_DispID { get; set; }

        /// <summary>
        /// テキストのアラインメントに対応する名称を取得・設定します。
        /// </summary>
        public string Alignment_Name { get; set; }

        /// <summary>
        /// テキストのアラインメントに対応するDispIDを取得・設定します。
        /// </summary>
        public ushort Alignment_DispID { get; set; }


        /// <summary>
        /// テキスト関係の項目をまとめて定義する処理です。
        /// </summary>
        public void Define()
        {
            textGroupElement = new PropertyElement();
            // The group node is registered with DispID 0 and is the parent of every item below.
            // SetObjectTextVisibleExec and SetGroupEnable act through it.
            AddDefine(RootElement, textGroupElement, Group_Name, 0, 0, true);

            // テキスト文字列の定義
            textElement = new PropertyElement_LanguageText(Text_MaxLength, true);
            // The text item takes the maximum length from Text_MaxLength, which is 40 unless the
            // caller changed it.
            AddDefine(textGroupElement, textElement, Text_Name, Text_DispID, 0, true);

            // テキストの色の定義
            textColorElement = new PropertyElement_Color();
            AddDefine(textGroupElement, textColorElement, ForeColor_Name, ForeColor_DispID, 0, true);

            // The back colour is kept only in a local variable, so later it is reached only
            // through the pair set up below and as a child of textGroupElement.
            PropertyElement_Color backColorElement = new PropertyElement_Color();
            // Unlike the fore colour, the back colour also carries the effect DispID, and it is
            // set before registration.
            backColorElement.DispID_Effect = BackEffect_DispID;
            AddDefine(textGroupElement, backColorElement, BackColor_Name, BackColor_DispID, 0, true);

            // Links the fore and back colour items as a pair with the fore pattern type. Both
            // items must already be created, which is why this step follows them.
            PropertyElement_Color.SetPatternPair(textColorElement, backColorElement, ColorPatternType.DVA_DRAWBACKCOLORPATTERN_FORE);


            // テキストの色の条件点滅定義
            textBlinkElement = new PropertyElement_Bool();
            textBlinkElement.Text = "Blink";
            AddDefine(textGroupElement, textBlinkElement, ForeBlink_Name, ForeBlink_DispID, 0, true);

            backBlinkElement = new PropertyElement_Bool();
            backBlinkElement.Text = "Blink";
            AddDefine(textGroupElement, backBlinkElement, BackBlink_Name, BackBlink_DispID, 0, true);


            // テキストのフォントサイズ定義
            fontSizeElement = new PropertyElement_FontSize();
            // The font size and the font item are both registered with Font_DispID and are then
            // tied together by SetFontSettingPair.
            AddDefine(textGroupElement, fontSizeElement, FontSize_Name, Font_DispID, 0, true);
            
            // テキストのフォント定義
            fontInfoElement = new PropertyElement_FontInfo();
            AddDefine(textGroupElement, fontInfoElement, FontInfo_Name, Font_DispID, 0, true);

            PropertyElement_FontInfo.SetFontSettingPair(fontInfoElement, fontSizeElement);

            // The font item is given the fore colour item and the language text item. These must
            // exist before this call, which is why it comes after their definitions.
            fontInfoElement.TextColorElement = textColorElement;
            PropertyElement_FontInfo.SetFontLanguageTextBox(fontInfoElement, textElement);

            // テキストの配置定義
            alignElement = new PropertyElement_Alignment();
            // The alignment selector mode is set before registration.
            alignElement.Mode = UIAlignment_Selector.AlignmentMode.DVA_SELMODE_ALIGNMENT;
            AddDefine(textGroupElement, alignElement, Alignment_Name, Alignment_DispID, 0, true);
        }


        /// <summary>
        /// テキストグループの表示・有効をリセットします。
        /// </summary>
        protected void ResetVisibleAndEnable()
        {
            // Does nothing before Define has run. Only the direct children of the group node are
            // reset, not deeper descendants.
            if (textGroupElement != null)
            {
                textGroupElement.IsElementVisible = true;
                textGroupElement.IsEnable_Element = true;

                foreach (PropertyElement item in textGroupElement.Children)
                {
                    item.IsElementVisible = true;
                    item.IsEnable_Element = true;
                }
            }
        }


        /// <summary>
        /// 文字定義のプロパティ項目の表示を設定します。
        /// </summary>
        /// <param name="obj"></param>
        public void SetObjectTextVisibleExec(ObjDefine obj)
        {
            if (textGroupElement != null)
            {
                // The reset comes first so that each object's callback starts from all items
                // visible and enabled. Otherwise items hidden for an earlier selection would stay
                // hidden.
                ResetVisibleAndEnable();
                // The primary object and then each object in MultiSelectObjects call back with
                // this group to apply their own visibility rules, all on the same shared items.
                obj.SetObjectTextVisible_OnObject(this);
                if (obj.IsMultiObjectSelected)
                {
                    foreach (ObjDefine item in obj.MultiSelectObjects)
                        item.SetObjectTextVisible_OnObject(this);
                }
                // The rows are refreshed once, after every object has applied its settings.
                textGroupElement.UpdateRow(true);
            }
        }




        /// <summary>
        /// グループ全体の有効設定を行います。
        /// </summary>
        /// <param name="isEnable"></param>
        public void SetGroupEnable(bool isEnable)
        {
            // Only false has an effect and disables the group through SetEnableElement. Passing
            // true leaves the current state unchanged.
            if (!isEnable)
                textGroupElement.SetEnableElement(isEnable, true, false);
        }


        /// <summary>
        /// 音量制御時の各PropertyElementの設定です。
        /// </summary>
        /// <param name="isEnable"></param>
        public void SetEnable_VolumeControl(bool isEnable)
        {
            // Only disabling is applied here. It covers the text, fore colour, text blink, font
            // size, font and alignment; back colour and back blink keep their current state.
            if (!isEnable)
            {
                textElement.IsEnable_Element = isEnable;
                textColorElement.IsEnable_Element = isEnable;
                textBlinkElement.IsEnable_Element = isEnable;
                fontSizeElement.IsEnable_Element = isEnable;
                fontInfoElement.IsEnable_Element = isEnable;
                alignElement.IsEnable_Element = isEnable;
            }
        }


        /// <summary>
        /// 点滅機能の有効・無効
        /// </summary>
        /// <param name="isVisible"></param>
        public void SetBlinkVisible(bool isVisible)
        {
            // Only hiding is applied here, and it covers both blink switches; true leaves them as
            // they are.
            if (!isVisible)
            {
                textBlinkElement.IsElementVisible = isVisible;
                backBlinkElement.IsElementVisible = isVisible;
            }
        }


    }
}
