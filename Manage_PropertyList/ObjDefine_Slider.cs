/*
 * Builds the property-list definition for a slider object. LoadDefine_Object creates the element
 * tree (general settings, divisions with tick numbers, digital display, range and scaling), links
 * font, color and pattern pairs, and then runs the base definition. The digits, range and scaling
 * groups are bundled into one complex that is bound to the tag element, and data-type changes in
 * the digits group are forwarded to the range and scaling groups. Tag state is pushed into that
 * complex and into the decimal-places enable flag after all selected objects load, and again on
 * every tag value change. When the tag data type is indeterminate, verification shows an
 * associated-properties dialog; confirming it sets _IsNeedReloadAll, which the next tag value
 * change consumes to refresh the group rows.
 */
using System;

using PPGLIB_Managed;
using PPGLIB_CLI;

namespace Manage_PropertyList
{
    //--------------------------------------------------
    /*! \brief オブジェクト定義 Slider　一致
    */
    public class ObjDefine_Slider : ObjDefine_Label
    {
        #region メンバ変数、プロパティ
        //----------------------------------
        // Elementグループ
        //! Tagエレメント
        protected PropertyElement_Tag tagElement;

        //! Tagエレメントグループ 小数点以下桁数
        protected PropertyElementGroup_TotalFractDigits totalFractGroup;
        //! Tagエレメントグループ スケーリング
        protected PropertyElementGroup_Scaling scalingGroup;
        //! Tagエレメントグループ Range
        protected PropertyElementGroup_Range rangeGroup;
        //! Tagエレメントグループ Tag&Associated Properties
        protected PropertyElementGroup_TagAssociatedComplex tagAssociatedComplex;

        //! 有効 目盛数値
        protected PropertyElement_Bool tickNumberElement;
        //! Numeric Spin 小数点以下桁数
        protected PropertyElement_NumericSpin floatingPTElement;
        //! FontSize 目盛数値
        protected PropertyElement_FontSize tickFontSizeElement;
        //! Font 目盛数値
        protected PropertyElement_FontInfo tickFontInfoElement;
        #endregion

        //! 必要に応じてすべてリストを更新する
        protected bool _IsNeedReloadAll = false;
        //------------------------------
        // 基本
        //------------------------------
        #region 基本
        //! コンストラクタ
        public ObjDefine_Slider(ManagedLibrary library, ObjectInfoCLI objInfo)
            : base(library, objInfo)
        {
            // This runs after the base constructor, so the slider switches off the password
            // setting whatever the label base chose.
            IsUsePassword = false;
        }
        //! 破棄
        public override void Dispose()
        {
            // Only the base cleanup runs; none of the slider's element or group fields is cleared
            // here.
            base.Dispose();
        }
        #endregion
        //------------------------------
        // プロパティ定義
        //------------------------------
        #region プロパティ定義
        //! プロパティ定義
        protected override void LoadDefine_Object()
        {
            //----------
            // [全般]

            // Tagエレメント
            tagElement = new PropertyElement_Tag(TagGroup.TAG_GROUP_UNSPECIFIED, TagIOType.TAG_IO_INPUT);
            // The tag element is kept in a field because the verify delegate, the value-changed
            // handler and SetTickNumberFloatEnable all read it after definition.
            tagElement.IsMultiEdit_SingleTypeOnly = true;
            tagElement.IsPointup_Name = true;

            // 「動作タイプ」コンボボックス
            PropertyElement_IntCombo ioTypeElement = new PropertyElement_IntCombo();
            // The integer given first is the value tied to each item: 0 for On Demand, 1 for
            // Direct.
            ioTypeElement.AddItemDefine(0, "On Demand", null);
            ioTypeElement.AddItemDefine(1, "Direct", null);

            //　「オブジェクトスタイル」Enumコンボボックス
            PropertyElement_ObjectStyle objectStyleElement = new PropertyElement_ObjectStyle();
            objectStyleElement.ObjectStyleType = PropertyElement_ObjectStyle.ObjectStyleTypeEnum.Slider;
            objectStyleElement.InitObjectStyle(4);

            // 「スライダーColor」ColorCombo
            PropertyElement_Color sliderColorElement = new PropertyElement_Color();

            // 「Back Color」
            PropertyElement_Color backColorElement = new PropertyElement_Color();
            backColorElement.DispID_Effect = 13958; // Back Color 塗りつぶしなし
            backColorElement.UseNoFill = true;       // 塗りつぶしなし　使用

            // 「スライダー点滅」bool
            PropertyElement_Bool sliderBlinkElement = new PropertyElement_Bool();
            sliderBlinkElement.Text = "Blink";

            // 「Back Color 点滅」bool
            PropertyElement_Bool backBlinkElement = new PropertyElement_Bool();
            backBlinkElement.Text = "Blink";

            //----------
            // ルートエレメント

            // 「区分線を表示」bool
            PropertyElement_Bool showDevisionsElement = new PropertyElement_Bool();
            showDevisionsElement.Text = "Enable";
            // The search ID is the same 5775 passed to AddDefine for this element below, as with
            // the other SearchDispID values in this method.
            showDevisionsElement.SearchDispID = 5775;
            // 表示項目の追加
            AddDefine(generalElement, tagElement, "Tag Name", 12389);
            AddDefine(generalElement, ioTypeElement, "Operation Type", 9927);
            AddDefine(generalElement, objectStyleElement, "Object Style", 9844);
            AddDefine(generalElement, sliderColorElement, "Slider Track Color", 12537);
            AddDefine(generalElement, backColorElement, "Back Color", 12489);
            AddDefine(generalElement, sliderBlinkElement, "Slider Track Blink", 5830);
            AddDefine(generalElement, backBlinkElement, "Back Blink", 5767);

            // Show Divisions sits directly under RootElement and becomes the parent of the
            // division settings defined next.
            AddDefine(RootElement, showDevisionsElement, "Show Divisions", 5775);

            //----------
            // 「区分線を表示」サブエレメント

            // 「位置」
            PropertyElement_IntCombo divElement = new PropertyElement_IntCombo();
            divElement.SearchDispID = 13968;
            divElement.AddItemDefine(0, "Left/Top", null);
            divElement.AddItemDefine(1, "Right/Bottom", null);

            // 「Major区分」数字スピンボタン　1～20
            PropertyElement_NumericSpin majorElement = new PropertyElement_NumericSpin();
            // Major divisions must be at least 1, while minor divisions may be 0; both stop at 20.
            majorElement.Min = 1;
            majorElement.Max = 20;
            majorElement.SearchDispID = 13969;

            // 「Minor区分」数字スピンボタン　0～20
            PropertyElement_NumericSpin minorElement = new PropertyElement_NumericSpin();
            minorElement.Min = 0;
            minorElement.Max = 20;
            minorElement.SearchDispID = 13970;

            // 「区分線Color」ColorCombo
            PropertyElement_Color divColorElement = new PropertyElement_Color();

            // 表示項目の追加
            AddDefine(showDevisionsElement, divElement, "Position", 13968);
            AddDefine(showDevisionsElement, majorElement, "No. of Major", 13969);
            AddDefine(showDevisionsElement, minorElement, "No. of Minor", 13970);
            AddDefine(showDevisionsElement, divColorElement, "Division Color", 12493);


            // 「目盛数値」チェックボックス
            tickNumberElement = new PropertyElement_Bool();
            tickNumberElement.Text = "Enable";
            // 「小数点以下桁数」数字スピンボタン　0～7
            floatingPTElement = new PropertyElement_NumericSpin();
            floatingPTElement.Min = 0;
            floatingPTElement.Max = 7;
            // 「目盛数値フォントサイズ」コンボボックス
            tickFontSizeElement = new PropertyElement_FontSize();
            // 「目盛数値フォント」
            tickFontInfoElement = new PropertyElement_FontInfo();

            // 表示項目の追加
            AddDefine(showDevisionsElement, tickNumberElement, "Tick Number", 5779);
            // Tick Number is nested under Show Divisions, and its three settings are nested under
            // Tick Number; the font size and font rows share display ID 12596.
            AddDefine(tickNumberElement, floatingPTElement, "Floating Point", 13972);
            AddDefine(tickNumberElement, tickFontSizeElement, "Tick Number Font Size", 12596);
            AddDefine(tickNumberElement, tickFontInfoElement, "Tick Number Font", 12596);

            // フォントの関連付け
            PropertyElement_FontInfo.SetFontSettingPair(tickFontInfoElement, tickFontSizeElement);
            // Paired with its size element by the line above, the tick number font takes its text
            // color from the division color element.
            tickFontInfoElement.TextColorElement = divColorElement;

            //----------
            // 「測定値を表示」Tagエレメントグループ
            totalFractGroup = new PropertyElementGroup_TotalFractDigits();
            totalFractGroup.DispID_GroupRoot = 5781; // 「測定値を表示」

            // The root display ID and the root search ID are both 5781.
            totalFractGroup.SearchDispID_Root = 5781;
            totalFractGroup.DispID_TotalDigits = 9860; // 「整数した桁数」
            totalFractGroup.DispID_FractDigits = 9861; // 「小数下桁数」
            totalFractGroup.DispID_DataType = 0; // DataType
            totalFractGroup.GroupRootName = "Show Digital Display";
            // Each group follows the same sequence: set its display IDs, InitElementGroup with the
            // library, Define, then AddDefineGroup under RootElement.
            totalFractGroup.InitElementGroup(_manageLIB);
            totalFractGroup.Define();
            this.AddDefineGroup(this.RootElement, totalFractGroup);

            // 「Justify」コンボボックス
            PropertyElement_IntCombo justifyElement = new PropertyElement_IntCombo();
            justifyElement.SearchDispID = 9979;
            justifyElement.AddItemDefine(0, "Leading Zeros", null);
            justifyElement.AddItemDefine(1, "Leading Spaces", null);
            justifyElement.AddItemDefine(2, "Trailing Spaces", null);

            // 「Color」ColorCombo
            PropertyElement_Color colorElement = new PropertyElement_Color();
            colorElement.SearchDispID = 12571; // 「数値色」

            // 「Back Color」ColorCombo
            PropertyElement_Color backElement = new PropertyElement_Color();
            backElement.SearchDispID = 12572; // 「バック色」

            // 「フォントサイズ」コンボボックス
            PropertyElement_FontSize fontSizeElement = new PropertyElement_FontSize();

            // 「フォント」
            PropertyElement_FontInfo fontElement = new PropertyElement_FontInfo();

            // These rows go under the group's GroupRootElement, read after Define has run, so they
            // appear with the digit settings under Show Digital Display.
            AddDefine(totalFractGroup.GroupRootElement, justifyElement, "Justify", 9859);
            AddDefine(totalFractGroup.GroupRootElement, colorElement, "Digit Color", 12505);
            AddDefine(totalFractGroup.GroupRootElement, backElement, "Back Color", 12506);
            AddDefine(totalFractGroup.GroupRootElement, fontSizeElement, "Font Size", 12597);
            AddDefine(totalFractGroup.GroupRootElement, fontElement, "Font", 12597);

            // プロパティフォント関連付け
            PropertyElement_FontInfo.SetFontSettingPair(fontElement, fontSizeElement);
            // The digit font takes its text color from the digit color element, and the next line
            // links digit color and back color as a PATTERN_COLOR1 pair.
            fontElement.TextColorElement = colorElement;

            // Pattern関連付け
            PropertyElement_Color.SetPatternPair(colorElement, backElement, ColorPatternType.PATTERN_COLOR1);

            //----------
            // Rangeエレメントグループ
            rangeGroup = new PropertyElementGroup_Range();
            rangeGroup.DispID_Root = 0;
            rangeGroup.DispID_Min = 21332;
            rangeGroup.DispID_Max = 21333;
            rangeGroup.InitElementGroup(_manageLIB);
            rangeGroup.Define();
            this.AddDefineGroup(this.RootElement, rangeGroup);

            //----------
            // Scalingエレメントグループ
            scalingGroup = new PropertyElementGroup_Scaling();
            scalingGroup.DispID_ScaleRoot = 4997;
            scalingGroup.DispID_ScalePLC1 = 21382;
            scalingGroup.DispID_ScalePLC2 = 21383;
            scalingGroup.DispID_ScaleDisplay1 = 21384;
            scalingGroup.DispID_ScaleDisplay2 = 21385;
            scalingGroup.InitElementGroup(_manageLIB);
            scalingGroup.Define();
            this.AddDefineGroup(this.RootElement, scalingGroup);

            //----------
            // Tag&Associated Propertyエレメントグループ
            tagAssociatedComplex = new PropertyElementGroup_TagAssociatedComplex();
            // Grouping the three lets a single AssociatedTagElement assignment and a single
            // UpdateRows_InGroupList call reach all of them; InitElementGroup runs after the
            // groups are added.
            tagAssociatedComplex.AddGroup(totalFractGroup);
            tagAssociatedComplex.AddGroup(rangeGroup);
            tagAssociatedComplex.AddGroup(scalingGroup);
            tagAssociatedComplex.InitElementGroup(_manageLIB);

            // 数値タイプ_変更イベントデリゲート関連付け
            totalFractGroup.OnDataTypeSelectedChanged += rangeGroup.OnDataTypeSelectedChanged;
            // With the line above, a data-type change in the digital display group is passed to
            // the handlers of both the range and the scaling groups.
            totalFractGroup.OnDataTypeSelectedChanged += scalingGroup.OnDataTypeSelectedChanged;


            //----------
            // 親以下を定義
            base.LoadDefine_Object();

            //----------
            // Tagエレメントに、VerifyExec デリゲート割り当て
            tagElement.VerifyExec = this.VerifyTagChanged;
            // Tag変更時のイベント割り当て
            tagElement.OnElementValueChanged += tagElement_OnElementValueChanged;
        }
        protected override void OnLoadComplete_AllSelectedObjects()
        {
            base.OnLoadComplete_AllSelectedObjects();

            // Runs after the base has loaded every selected object, so the groups and the
            // decimal-places row start from the loaded tag.
            TagChanged();
        }
        void tagElement_OnElementValueChanged(object sender, EventArgs e)
        {
            // Tag state is applied first; the row refresh below depends on a flag that
            // VerifyTagChanged may have set during this same change.
            TagChanged();

            if (_IsNeedReloadAll)
            {
                // The flag is cleared before refreshing, so later tag changes skip the full
                // refresh unless the dialog is confirmed again.
                _IsNeedReloadAll = false;
                
                tagAssociatedComplex.UpdateRows_InGroupList();
            }
        }
        //! タグの変更による状態の変化を、各グループに反映する
        protected void TagChanged()
        {
            // The complex is updated before the decimal-places row is re-enabled.
            UpdateDigitsDataType();
            SetTickNumberFloatEnable();
        }
        //! 数値タイプの情報を各グループに伝達する
        protected void UpdateDigitsDataType()
        {
            // The complex is null until LoadDefine_Object has created it, so calls made before
            // definition do nothing here.
            if (tagAssociatedComplex != null)
            {
                tagAssociatedComplex.AssociatedTagElement = tagElement;
            }
        }

        //! タグデータの型が変わったときに、小数点以下桁数の文字が変わる
        protected void SetTickNumberFloatEnable()
        {
            if (floatingPTElement != null &&
                tagElement != null)
            {
                // Enabled only when the selection shares one tag data type and that type is
                // TAG_FLOAT: one float tag enables it, while an integer tag or a mix of types
                // disables it.
                floatingPTElement.IsEnable_Element =
                    !tagElement.IndeterminateTagDataType &&
                    tagElement.SelectedTagDataType == TagDataType.TAG_FLOAT;

                // The row is redrawn so the new enable state shows at once.
                floatingPTElement.UpdateRow(false);
            }
        }
        /// <summary>
        /// Returning false cancels the tag change; returning true accepts it.
        /// </summary>
        protected bool VerifyTagChanged(PropertyElement sender, EventArgs args,bool isShowErrorDlg = true)
        {
            // The as cast yields null for any other argument type, and then no dialog is shown and
            // the change is accepted.
            PL_TagValidateEventArgs validateEventArgs = args as PL_TagValidateEventArgs;

            // The dialog appears only for the tag element itself, with an indeterminate data type
            // and tag-validate arguments that carry a tag ID and an owner.
            if (sender == tagElement &&
                tagElement.IndeterminateTagDataType &&
                validateEventArgs != null)
            {
                // ダイアログを表示し、タグ情報の仕様するグループを表示する。
                if (tagAssociatedComplex.ShowAssociatedPropertiesDialog(validateEventArgs.TagID, validateEventArgs.Owner) == false)
                {
                    // Cancelで抜ける
                    return false;
                }
                // 全体リストの更新必要
                _IsNeedReloadAll = true;
            }

            // Any case that did not cancel in the dialog accepts the change.
            return true;
        }

        #endregion
    }
}
