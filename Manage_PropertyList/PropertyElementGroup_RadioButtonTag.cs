/*
 * Builds and manages the tag settings of a radio button: the button count, whether tags are
 * assigned as up to 8 discrete tags or as one numeric tag, and an Off and On text for each button.
 * Define in All mode creates the full set, and value-change handlers then keep visibility, limits
 * and the text index list consistent. When a change would affect existing tags,
 * VerifyAssociatedTags builds a scratch group in Discrete or Word mode and shows it in a dialog.
 * On OK, MoveElementsValue copies the edited tag IDs back and they are saved. DefMode records
 * which items a given instance created, and the methods that depend on it read it later.
 */
using System;
using System.Windows.Forms;

using PPGLIB_Managed;


namespace Manage_PropertyList
{



    /// <summary>
    /// ラジオボタン操作に関する属性群を扱うクラスのクラスです。
    /// </summary>
    public class PropertyElementGroup_RadioButtonTag : PropertyElementGroup
    {

        /// <summary>
        /// 定義モードの設定を伝達するためのenum型です。
        /// </summary>
        public enum DefineMode
        {
            /// <summary>
            /// すべてセットします
            /// </summary>
            All,
            /// <summary>
            /// 最大8個のディスクリート指定のプロパティのみセットします。
            /// </summary>
            Discrete,
            /// <summary>
            /// 数値指定のプロパティのみセットします。
            /// </summary>
            Word,
        }


        /// <summary>
        /// ボタンのタグの設定方法を表す数値定数です。（ディスクリート)
        /// </summary>
        protected const int TagType_Discrete = 0;

        /// <summary>
        /// ボタンのタグの設定方法を表す数値定数です。（ワード）
        /// </summary>
        protected const int TagType_Word = 1;

        /// <summary>
        /// ディスクリートで最大タグの個数を表す数値定数です。
        /// </summary>
        protected const int DiscreteTagCount = 8;


        /// <summary>
        /// 親項目のプロパティタグを保持します。
        /// </summary>
        private PropertyElement tagSettingElement;

        /// <summary>
        /// ボタン数を保持します。
        /// </summary>
        protected PropertyElement_NumericSpin buttonNumElement;

        /// <summary>
        /// タグの設定方法を保持します。
        /// </summary>
        protected PropertyElement_IntCombo tagTypeOptionElement;

        /// <summary>
        /// 数値指定のタグ項目を保持します
        /// </summary>
        protected PropertyElement_Tag numericTagElement;

        /// <summary>
        /// ディスクリートのタグ項目を保持します。
        /// </summary>
        protected PropertyElement_Tag[] discreteTagElements;

        /// <summary>
        /// 引数指定方法のプロパティを取り扱います。
        /// </summary>
        protected PropertyElement_IntCombo textIndexElement;

        /// <summary>
        /// 引数OFFテキストのプロパティを取り扱います。
        /// </summary>
        public PropertyElement_LanguageText offLanguageTextElement;

        /// <summary>
        /// 引数ONテキストのプロパティを取り扱います。
        /// </summary>
        public PropertyElement_LanguageText onLanguageTextElement;


        /// <summary>
        /// クラスのインスタンスを初期化します。
        /// </summary>
        public PropertyElementGroup_RadioButtonTag()
        {

        }


        /// <summary>
        /// 定義モードの設定を取得・設定を行います。
        /// </summary>
        protected DefineMode DefMode
        {
            // Define stores this value, and MoveElementsValue reads it to decide whether the
            // discrete or the numeric tags are copied.
            get;
            set;
        }


        /// <summary>
        /// ラジオボタン関係をまとめて定義する処理です。
        /// </summary>
        /// <param name="defMode">定義モードの設定です。</param>
        public void Define(DefineMode defMode = DefineMode.All)
        {
            DefMode = defMode;
            tagSettingElement = new PropertyElement();
            // The "Tag Setting" node, with DispID 0, is the parent of the count, the assignment
            // option and every tag item.
            AddDefine(RootElement, tagSettingElement, "Tag Setting", 0, 0, true);

            // All mode adds the count and assignment controls and the text settings. Discrete and
            // Word modes, used for the scratch group in VerifyAssociatedTags, build only their own
            // tag items.
            if (defMode == DefineMode.All)
            {
                // ボタン数定義
                buttonNumElement = new PropertyElement_NumericSpin();
                // The count ranges from 2 to 16. SetTagSettingsVisible later lowers Max to 8 when
                // discrete assignment is selected.
                buttonNumElement.Min = 2;
                buttonNumElement.Max = 16;
                buttonNumElement.IsRealTimeEdit = false;
                AddDefine(tagSettingElement, buttonNumElement, "Number of Buttons", 9845, 0, true);
                buttonNumElement.OnElementValueChanged += new EventHandler(buttonNumElement_OnElementValueChanged);
                buttonNumElement.VerifyExec = VerifyButtonNumChange;


                // タグ設定オプション定義
                tagTypeOptionElement = new PropertyElement_IntCombo();
                // The combo values are the TagType constants, and the rest of the class compares
                // Value against them.
                tagTypeOptionElement.AddItemDefine(TagType_Discrete, "Set by Discrete Tag", null);
                tagTypeOptionElement.AddItemDefine(TagType_Word, "Set by Word Tag", null);
                AddDefine(tagSettingElement, tagTypeOptionElement,
                    "Tag Assignment", 9846, 0, true);
                tagTypeOptionElement.OnElementValueChanged += new EventHandler(tagTypeOptionElement_OnElementValueChanged);
                tagTypeOptionElement.VerifyExec = VerifyTagTypeChange;


            }

            // The numeric tag exists in All and Word modes, and the discrete tags exist in All and
            // Discrete modes. In All mode both sets exist, and SetTagSettingsVisible shows one set
            // or the other.
            if (defMode != DefineMode.Discrete)
            {
                // 数値指定タグ定義
                numericTagElement = new PropertyElement_Tag(
                    TagGroup.DVA_TAGGROUP_ALL, TagIOType.DVA_TAGIOTYPE_OUTPUT);
                numericTagElement.IsPointup_Name = true;
                AddDefine(tagSettingElement, numericTagElement, 
                    "Button Tag", 45197, 0, true);


                // Only the Word-mode instance attaches VerifyNumericTag, so in All mode this item
                // has no VerifyExec set here.
                if (defMode == DefineMode.Word)
                {
                    // 数値指定
                    numericTagElement.VerifyExec = VerifyNumericTag;
                }
            }

            if (defMode != DefineMode.Word)
            {
                // ディスクリートタグ定義
                discreteTagElements = new PropertyElement_Tag[DiscreteTagCount];
                // All eight tags share DispID 45197 and differ only in the i passed to AddDefine.
                // Their labels run from Button Tag1 to Button Tag8.
                for (int i = 0; i < DiscreteTagCount; i++)
                {
                    discreteTagElements[i] = new PropertyElement_Tag(
                        TagGroup.DVA_TAGGROUP_BOOL, TagIOType.DVA_TAGIOTYPE_OUTPUT);
                    discreteTagElements[i].IsPointup_Name = true;
                    AddDefine(tagSettingElement, discreteTagElements[i],
                        "Button Tag" + (i + 1).ToString(), 45197, i, true);


                    // Only the Discrete-mode instance attaches VerifyDiscreteTag to each tag.
                    if (defMode == DefineMode.Discrete)
                    {
                        discreteTagElements[i].VerifyExec = VerifyDiscreteTag;
                    }
                }
            }

            if (defMode == DefineMode.All)
            {
                // テキスト
                textIndexElement = new PropertyElement_IntCombo();
                // The text index combo sits under RootElement, outside the tag section. Its items
                // are filled later by SetTextIndexDefine, once a button count is known.
                textIndexElement.IsPointUp_ValueChanged = false;
                AddDefine(RootElement, textIndexElement, "Text Setting", 0, 0, true);

                // Each text item is limited to 40 characters and allows multiple lines. The Off
                // and On items are both children of the index combo, and
                // SetTextIndexToLanguageText points them at the selected button.
                offLanguageTextElement = new PropertyElement_LanguageText(40, false);
                offLanguageTextElement.MaxLength = 40;
                offLanguageTextElement.MultiLine = true;
                AddDefine(textIndexElement, offLanguageTextElement, "Off Text", 58024, 0, true);
                
                onLanguageTextElement = new PropertyElement_LanguageText(40, false);
                onLanguageTextElement.MaxLength = 40;
                onLanguageTextElement.MultiLine = true;
                AddDefine(textIndexElement, onLanguageTextElement, "On Text", 58019, 0, true);

                // Selecting a different button in the index combo reloads the Off and On texts for
                // that button.
                textIndexElement.OnElementValueChanged += new EventHandler(textIndexElement_OnElementValueChanged);
            }
        }


        /// <summary>
        /// 親クラスの全プロパティ項目をロード完了時の処理です。
        /// </summary>
        public override void OnLoadComplete_AllSelectedObjects()
        {
            // After all selected objects have loaded, the text index list is rebuilt from the
            // loaded count, and visibility is computed after that.
            base.OnLoadComplete_AllSelectedObjects();
            SetTextIndexDefine();
            SetTagSettingsVisible();
        }


        /// <summary>
        /// 有効状態にないプロパティ項目のタグDispIDを0にします。
        /// </summary>
        public void ResetUnuseModeTagID()
        {
            // Applies only in All mode, where the option exists. In discrete mode the numeric tag
            // is cleared; otherwise all eight discrete tags get TagID 0, so only the items of the
            // mode in use keep a TagID.
            if (tagTypeOptionElement != null)
            {
                if (tagTypeOptionElement.Value == TagType_Discrete)
                    // ディスクリートタグモード
                    numericTagElement.TagID = 0;
                else
                {
                    // 数値指定タグモード
                    for (int tagIndex = 0; tagIndex < discreteTagElements.Length; tagIndex++)
                    {
                        PropertyElement_Tag tagElement = discreteTagElements[tagIndex];
                        tagElement.TagID = 0;
                    }
                }
            }
        }


        /// <summary>
        /// ビット指定の変更時の警告を行う処理です。
        /// </summary>
        /// <param name="sender">イベントを通知したオブジェクトへの参照。</param>
        /// <param name="args">イベントデータを格納している PL_ComboValidateEventArgs。</param>
        /// <param name="isShowErrorDlg">エラーダイアログを表示するかどうか指示するラジオボタン</param>
        /// <returns>エラーが無ければtrueを返します。</returns>
        protected bool VerifyTagTypeChange(PropertyElement sender, EventArgs args, bool isShowErrorDlg = true)
        {
            // Only a validation of this group's own assignment combo that carries
            // PL_ComboValidateEventArgs is checked. Other senders or argument types return true.
            if (tagTypeOptionElement != null && sender == tagTypeOptionElement)
            {
                PL_ComboValidateEventArgs e = args as PL_ComboValidateEventArgs;
                if (e != null)
                {
                    // The proposed combo value picks the mode to check: TagType_Word gives Word,
                    // and any other value gives Discrete.
                    DefineMode defMode =
                        (int)e.Value == TagType_Word ? DefineMode.Word : DefineMode.Discrete;
                    IWin32Window owner = e.Owner;
                    // The current button count is used, because only the assignment type is
                    // changing.
                    int buttonNum = (int)buttonNumElement.Value;
                    return VerifyAssociatedTags(buttonNum, defMode, owner);
                }
            }
            return true;


        }



        /// <summary>
        /// ボタン数変更時の警告を行う処理です。
        /// </summary>
        /// <param name="sender">イベントを通知したオブジェクトへの参照。</param>
        /// <param name="args">イベントデータを格納している PL_NumericSpinValidateEventArgs。</param>
        /// <param name="isShowErrorDlg">エラーダイアログを表示するかどうか指示するラジオボタン</param>
        /// <returns>エラーが無ければtrueを返します。</returns>
        protected bool VerifyButtonNumChange(PropertyElement sender, EventArgs args, bool isShowErrorDlg = true)
        {
            // The check runs only while discrete assignment is selected. In Word mode, or before
            // the option exists, any count returns true.
            if (tagTypeOptionElement != null && tagTypeOptionElement.Value == TagType_Discrete)
            {
                // ディスクリートの場合のみ
                PL_NumericSpinValidateEventArgs e = args as PL_NumericSpinValidateEventArgs;
                if (sender == buttonNumElement && e != null)
                {
                    int newButtonNum = (int)e.Value;
                    // Only increases are checked. For example, going from 3 to 5 inspects tags 0
                    // to 4, and a decrease never prompts.
                    if (buttonNumElement.Value < newButtonNum)
                    {
                        // ボタン数が増えていて
                        bool isTagHaving = false;
                        // newButtonNum indexes the 8-entry discreteTagElements array. Discrete
                        // mode caps Max at 8, which keeps the index in range.
                        for (int i = 0; i < newButtonNum; i++)
                        {
                            // ボタンに何かタグを設定しているかチェック
                            if (discreteTagElements[i].IsContainNotSetTag)
                            {
                                isTagHaving = true;
                                break;
                            }
                        }
                        // When none of the inspected tags matches, the increase returns true
                        // without showing a dialog.
                        if (isTagHaving)
                        {
                            // 該当するタグがあれば確認ダイアログ
                            IWin32Window owner = e.Owner;
                            return VerifyAssociatedTags(newButtonNum, DefineMode.Discrete, owner);
                        }
                    }
                }
            }
            return true;
        }


        /// <summary>
        /// 影響するプロパティ項目が多いため、ダイアログで通知を行います。
        /// </summary>
        /// <param name="newButtonNum">ボタン数</param>
        /// <param name="defMode">定義モードの設定です。</param>
        /// <param name="owner">ダイアログのオーナーになるウィンドウです。</param>
        /// <returns>OKならtrueを返します。</returns>
        protected bool VerifyAssociatedTags(int newButtonNum, DefineMode defMode, IWin32Window owner)
        {
            // The dialog edits a scratch group of the same type, defined in the requested mode and
            // linked to this group through DuplicateFrom. This group's tags change only if the
            // dialog returns OK.
            PropertyElementGroup_RadioButtonTag tempGroup = new PropertyElementGroup_RadioButtonTag();
            tempGroup.InitElementGroup(_manageLIB);
            tempGroup.Define(defMode);
            tempGroup.DuplicateFrom = this;


            if (defMode == DefineMode.Discrete)
            {
                // In Discrete mode only the first newButtonNum tags are shown. For example, 5
                // shows Button Tag1 to Button Tag5 and hides Button Tag6 to Button Tag8.
                tempGroup.SetAssociateModeDiscreteTagVisible(newButtonNum);
            }

            using (Form_SetAssociatedProperties dlg = new Form_SetAssociatedProperties())
            {
                if (dlg.ShowSetAssociatedPropertiesDialog(_manageLIB, tempGroup, owner) == DialogResult.OK)
                {
                    // On OK the tag IDs are copied from the scratch group and then saved. In
                    // Discrete mode all eight discrete tags are saved; in Word mode the numeric
                    // tag is saved.
                    MoveElementsValue(tempGroup);
                    if (defMode == DefineMode.Discrete)
                    {
                        for (int i = 0; i < DiscreteTagCount; i++)
                        {
                            PropertyElement_Tag tagElement = discreteTagElements[i];
                            tagElement.SaveElementValue();
                        }
                    }
                    else
                        numericTagElement.SaveElementValue();
                    return true;
                }
            }
            // Any dialog result other than OK returns false, and the scratch group's edits are
            // discarded.
            return false;
        }


        /// <summary>
        /// 項目の値を移動します。
        /// </summary>
        /// <param name="fromGroup">数値移動元</param>
        public override void MoveElementsValue(PropertyElementGroup fromGroup)
        {
            // A source of any other group type leaves every value unchanged.
            PropertyElementGroup_RadioButtonTag typedGroup = fromGroup as PropertyElementGroup_RadioButtonTag;
            if (typedGroup != null)
            {
                // Discrete tags are copied when either group was defined in Discrete mode, and
                // otherwise the numeric tag is copied. For example, with this group in All mode
                // and the source in Discrete mode, all eight TagIDs are copied.
                bool isHandleDiscrete = this.DefMode == DefineMode.Discrete 
                    || typedGroup.DefMode == DefineMode.Discrete;
                if (isHandleDiscrete)
                {
                    // ディスクリートモード
                    for (int i = 0; i < DiscreteTagCount; i++)
                    {
                        discreteTagElements[i].TagID = typedGroup.discreteTagElements[i].TagID;
                    }
                }
                else
                {
                    // 数値指定モード
                    numericTagElement.TagID = typedGroup.numericTagElement.TagID;
                }
            }
        }


        /// <summary>
        /// 数値指定のタグプロパティ項目のバリデーションが要求された時の警告を行う処理
        /// です。
        /// </summary>
        /// <param name="sender">イベントを通知したオブジェクトへの参照。</param>
        /// <param name="args">イベントデータを格納しているPL_TagValidateEventArgs。</param>
        /// <param name="isShowErrorDlg">エラーダイアログを表示するかどうか指示するラジオボタン</param>
        /// <returns>エラーが無ければtrueを返します。</returns>
        protected bool VerifyNumericTag(PropertyElement sender, EventArgs args, bool isShowErrorDlg = true)
        {
            PL_TagValidateEventArgs e = args as PL_TagValidateEventArgs;
            // Returns false for any sender other than numericTagElement. With tag arguments the
            // proposed TagID is checked; otherwise the element's current value is checked.
            if (numericTagElement == sender)
            {
                if (e != null)
                    return numericTagElement.VerifyModaless(e.TagID, true, true);
                else
                    return numericTagElement.VerifyModaless(true);
            }
            return false;
        }


        /// <summary>
        /// ディスクリートタグプロパティ項目のバリデーションが要求された時の警告を行う
        /// 処理です。
        /// </summary>
        /// <param name="sender">イベントを通知したオブジェクトへの参照。</param>
        /// <param name="args">イベントデータを格納しているPL_TagValidateEventArgs。</param>
        /// <param name="isShowErrorDlg">エラーダイアログを表示するかどうか指示するラジオボタン</param>
        /// <returns>エラーが無ければtrueを返します。</returns>
        protected bool VerifyDiscreteTag(PropertyElement sender, EventArgs args, bool isShowErrorDlg = true)
        {
            PL_TagValidateEventArgs e = args as PL_TagValidateEventArgs;
            for (int i = 0; i < DiscreteTagCount; i++)
            {
                if (discreteTagElements[i] == sender)
                {
                    // A tag hidden because it is beyond the button count returns true without any
                    // check.
                    if (!discreteTagElements[i].IsElementVisible)
                    {
                        // 表示されていなければ何もしない
                        return true;
                    }
                    if (e != null)
                        return discreteTagElements[i].VerifyModaless(e.TagID, true, true);
                    else
                        return discreteTagElements[i].VerifyModaless(true);
                }
            }
            // A sender that is none of the eight tags returns false.
            return false;
        }


        /// <summary>
        /// ビット指定の変更時の処理です。
        /// </summary>
        /// <param name="sender">イベントを通知したオブジェクトへの参照。</param>
        /// <param name="e">イベントデータを格納しているEventArgs。</param>
        protected void tagTypeOptionElement_OnElementValueChanged(object sender, EventArgs e)
        {
            // Switching to discrete assignment clamps a count above 8 down to 8, the discrete Max.
            // The clamped value is saved before visibility is recomputed.
            if (tagTypeOptionElement.Value == TagType_Discrete)
            {
                if (buttonNumElement.Value > 8)
                {
                    buttonNumElement.Value = 8;
                    buttonNumElement.SaveElementValue();
                    buttonNumElement.UpdateRow(false);
                }
            }
            SetTagSettingsVisible();
        }


        /// <summary>
        /// 各タグの表示を設定します。
        /// </summary>
        protected void SetTagSettingsVisible()
        {
            if (tagTypeOptionElement != null)
            {
                // Each of the two controls is hidden while the other is Indeterminate. The text
                // settings follow the button count in the same way.
                buttonNumElement.IsElementVisible = !tagTypeOptionElement.Indeterminate;
                tagTypeOptionElement.IsElementVisible = !buttonNumElement.Indeterminate;
                textIndexElement.SetElementVisible(!buttonNumElement.Indeterminate, true, true);

                // While the assignment type is Indeterminate, the count and every tag row are
                // hidden.
                if (tagTypeOptionElement.Indeterminate)
                {
                    buttonNumElement.IsElementVisible = false;
                    numericTagElement.IsElementVisible = false;
                    for (int i = 0; i < DiscreteTagCount; i++)
                    {
                        discreteTagElements[i].IsElementVisible = false;
                    }
                }
                else
                {
                    bool isNumericTag = tagTypeOptionElement.Value == TagType_Word;
                    // Numeric assignment allows up to 16 buttons, and discrete assignment allows
                    // up to 8.
                    buttonNumElement.Max = isNumericTag ? 16 : 8;
                    buttonNumElement.UpdateRow(false);
                    // The matching count item of every other selected object gets the same Max, so
                    // the limit holds across a multi-selection.
                    if (buttonNumElement.ObjDef != null && buttonNumElement.ObjDef.IsMultiObjectSelected)
                    {
                        // 複数選択の場合
                        PropertyElement_NumericSpin numericElem;
                        foreach (ObjDefine item in buttonNumElement.ObjDef.MultiSelectObjects)
                        {
                            numericElem = (PropertyElement_NumericSpin)item.SearchPropertyElement(buttonNumElement);
                            if (numericElem != null)
                            {
                                numericElem.Max = buttonNumElement.Max;
                            }
                        }
                    }


                    decimal buttonNum = buttonNumElement.Value;
                    numericTagElement.IsElementVisible = isNumericTag;
                    for (int i = 0; i < DiscreteTagCount; i++)
                    {
                        PropertyElement_Tag element = discreteTagElements[i];
                        element.IsElementVisible = !isNumericTag;
                        // In discrete mode the tags stay visible, but only the first buttonNum of
                        // them are enabled. For example, with 3 buttons, tags 0 to 2 are enabled
                        // and tags 3 to 7 are disabled.
                        element.IsEnable_Element = (decimal)i < buttonNum;
                    }
                }
                // The section row is hidden when none of its children ended up visible.
                tagSettingElement.IsElementVisible
                    = tagSettingElement.VisibleChildrenCount > 0;
                tagSettingElement.UpdateRow(true);
            }
        }


        /// <summary>
        /// 関連付けモードの際のボタン数によるディスクリート項目の表示を行います。
        /// </summary>
        /// <param name="buttonNum">ボタン数</param>
        protected void SetAssociateModeDiscreteTagVisible(int buttonNum)
        {
            for (int i = 0; i < DiscreteTagCount; i++)
            {
                PropertyElement_Tag element = discreteTagElements[i];
                // Unlike SetTagSettingsVisible, this hides the tags beyond the count instead of
                // disabling them. It is applied to the scratch group shown in the association
                // dialog.
                element.IsElementVisible = i < buttonNum;
            }
        }


        /// <summary>
        /// ボタン数の変更時の処理を行います。
        /// </summary>
        /// <param name="sender">イベントを通知したオブジェクトへの参照。</param>
        /// <param name="e">イベントデータを格納しているEventArgs。</param>
        protected void buttonNumElement_OnElementValueChanged(object sender, EventArgs e)
        {
            // The text index list is rebuilt first so that it matches the new count, and the tag
            // rows are updated after that.
            SetTextIndexDefine();
            SetTagSettingsVisible();
        }


        /// <summary>
        /// テキストインデックスの列挙値を設定します。
        /// </summary>
        protected void SetTextIndexDefine()
        {
            if (textIndexElement != null)
            {
                // The selection survives the rebuild while it is still in range. For example,
                // index 5 survives a change to 8 buttons but falls back to 0 when the count drops
                // to 4.
                int buttonIndex = textIndexElement.Value;

                textIndexElement.ClearItemDefine();
                // The labels are one-based, so value 0 is shown as "No.1".
                for (int item = 0; item < buttonNumElement.Value; item++)
                {
                    textIndexElement.AddItemDefine(item, "No." + (item + 1).ToString(), null);
                }
                textIndexElement.Value = buttonIndex < buttonNumElement.Value ? buttonIndex : 0;
                textIndexElement.UpdateItemDefineToRow();
                textIndexElement.UpdateRow(false);

                // Pointing the text items at the possibly reset index makes them show the right
                // button's strings.
                SetTextIndexToLanguageText();
            }
        }


        /// <summary>
        /// テキストインデックスが変更された際のハンドルです。
        /// </summary>
        /// <param name="sender">イベント通知の送信元</param>
        /// <param name="e">イベント引数</param>
        protected void textIndexElement_OnElementValueChanged(object sender, EventArgs e)
        {
            SetTextIndexToLanguageText();
        }

        /// <summary>
        /// テキストインデックスの値を言語テキストの項目へ設定し直します。
        /// </summary>
        protected void SetTextIndexToLanguageText()
        {
            // Does nothing unless the index combo and both text items exist, which is the case
            // only in All mode. The two text items take the selected index and reload their stored
            // values, so the Off and On texts shown belong to that button.
            if (textIndexElement != null &&
                offLanguageTextElement != null &&
                onLanguageTextElement != null)
            {
                offLanguageTextElement.Index = textIndexElement.Value;
                offLanguageTextElement.LoadElementValue();
                offLanguageTextElement.UpdateRow(false);

                onLanguageTextElement.Index = textIndexElement.Value;
                onLanguageTextElement.LoadElementValue();
                onLanguageTextElement.UpdateRow(false);
            }
        }

    }
}
