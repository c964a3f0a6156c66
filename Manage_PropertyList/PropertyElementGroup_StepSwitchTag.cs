/*
 * Manages the tags of a step switch: an optional step count from 1 to 4, and four discrete tags of
 * which only the first count are shown. The count's load and change handlers raise
 * OnButtonNumChanged and then update which tags are visible. When the count grows and any of the
 * affected tags reports IsContainNotSetTag, a scratch group built without a count item is shown in
 * an association dialog. On OK, its tag IDs are copied back and saved. ButtonNum and
 * IndeterminateButtonNum let other code read the count even when the count item was never defined.
 */
using System;
using System.Windows.Forms;

using PPGLIB_Managed;


namespace Manage_PropertyList
{



    /// <summary>
    /// ステップボタン操作に関する属性群を扱うクラスのクラスです。
    /// </summary>
    public class PropertyElementGroup_StepSwitchTag : PropertyElementGroup
    {


        /// <summary>
        /// 親項目のプロパティタグを保持します。
        /// </summary>
        private PropertyElement tagSettingElement;

        /// <summary>
        /// ボタン数を保持します。
        /// </summary>
        protected PropertyElement_NumericSpin buttonNumElement;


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
        /// 現在のボタン数を取得します。
        /// </summary>
        public int ButtonNum
        {
            get
            {
                // Returns the count item's IndeterminateMin as an int. When the group was defined
                // without a count item, as with Define(false), it returns 2.
                if (buttonNumElement != null)
                    return (int)buttonNumElement.IndeterminateMin;
                else
                    return 2;
            }
        }

        /// <summary>
        /// ボタン数が非決定であるかどうか取得します。
        /// </summary>
        /// <returns>ボタン数が非決定であればtrueを返します。</returns>
        public bool IndeterminateButtonNum
        {
            get
            {
                // Also true when the count item was never defined.
                return (buttonNumElement == null || buttonNumElement.Indeterminate);
            }
        }


        /// <summary>
        /// クラスのインスタンスを初期化します。
        /// </summary>
        public PropertyElementGroup_StepSwitchTag()
        {

        }


        /// <summary>
        /// ステップボタン関係をまとめて定義する処理です。
        /// </summary>
        /// <param name="isAllMode">すべて宣言する場合はtrue</param>
        public void Define(bool isAllMode = true, bool isReadonly = false)
        {
            tagSettingElement = new PropertyElement();
            AddDefine(RootElement, tagSettingElement, "Tag Setting", 0, 0, true);

            if (isAllMode)
            {
                // ボタン数定義
                buttonNumElement = new PropertyElement_NumericSpin();
                // The count runs from 1 to 4, matching the four tag items created below.
                buttonNumElement.Min = 1;
                buttonNumElement.Max = 4;
                buttonNumElement.IsRealTimeEdit = false;
                AddDefine(tagSettingElement, buttonNumElement, "Number of Steps", 13943, 0, true);
                buttonNumElement.OnLoadComplete += new EventHandler(buttonNumElement_OnLoadComplete);
                buttonNumElement.OnElementValueChanged += new EventHandler(buttonNumElement_OnElementValueChanged);
                buttonNumElement.VerifyExec = VerifyButtonNumChange;
                // isReadonly disables only the count item; the tags stay editable.
                buttonNumElement.IsEnable_Element = !isReadonly;
            }

            // ディスクリートタグ定義
            discreteTagElements = new PropertyElement_Tag[4];
            // Four tags are always created, labelled SW#1 Tag to SW#4 Tag. They share DispID
            // 45197, differ only in i, and each validates through VerifyDiscreteTag.
            for (int i = 0; i < 4; i++)
            {
                discreteTagElements[i] = new PropertyElement_Tag(
                    TagGroup.DVA_TAGGROUP_BOOL, TagIOType.DVA_TAGIOTYPE_OUTPUT);
                discreteTagElements[i].IsPointup_Name = true;
                AddDefine(tagSettingElement, discreteTagElements[i],
                    "SW#" + (i + 1).ToString() + " Tag", 45197, i, true);

                discreteTagElements[i].VerifyExec = VerifyDiscreteTag;
            }
        }


        /// <summary>
        /// ボタン数が決定している場合にtrueを返します。
        /// </summary>
        /// <param name="target">ターゲット項目</param>
        /// <returns>ボタン数が非決定であればfalseを返します。</returns>
        protected bool IsSameDefine_TagType(PropertyElement target)
        {
            // Returns false only when the count item exists and is Indeterminate. A group without
            // a count item returns true.
            if (buttonNumElement != null && buttonNumElement.Indeterminate)
            {
                return false;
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
            PL_NumericSpinValidateEventArgs e = args as PL_NumericSpinValidateEventArgs;
            if (sender == buttonNumElement && e != null)
            {
                int newButtonNum = (int)e.Value;
                // Only increases are checked. For example, going from 2 to 4 inspects tags 0 to 3.
                // With Max at 4, newButtonNum stays within the four tags.
                if (buttonNumElement.Value < newButtonNum)
                {
                    // ボタン数が増えていて
                    bool isTagHaving = false;
                    for (int i = 0; i < newButtonNum; i++)
                    {
                        // ボタンに何かタグを設定しているかチェック
                        if (discreteTagElements[i].IsContainNotSetTag)
                        {
                            isTagHaving = true;
                            break;
                        }
                    }
                    // When none of the inspected tags matches, the increase returns true without
                    // showing a dialog.
                    if (isTagHaving)
                    {
                        // 該当するタグがあれば確認ダイアログ
                        IWin32Window owner = e.Owner;
                        return VerifyAssociatedTags(newButtonNum, owner);
                    }
                }
            }
            return true;
        }


        /// <summary>
        /// 影響するプロパティ項目が多いため、ダイアログで通知を行います。
        /// </summary>
        /// <param name="newButtonNum">ボタン数</param>
        /// <param name="owner">ダイアログのオーナーになるウィンドウです。</param>
        /// <returns>OKならtrueを返します。</returns>
        protected bool VerifyAssociatedTags(int newButtonNum, IWin32Window owner)
        {
            // The scratch group is defined without a count item and linked through DuplicateFrom.
            // Only its first newButtonNum tags are shown in the dialog.
            PropertyElementGroup_StepSwitchTag tempGroup = new PropertyElementGroup_StepSwitchTag();
            tempGroup.InitElementGroup(_manageLIB);
            tempGroup.Define(false);
            tempGroup.DuplicateFrom = this;


            tempGroup.SetAssociateModeDiscreteTagVisible(newButtonNum);

            using (Form_SetAssociatedProperties dlg = new Form_SetAssociatedProperties())
            {
                if (dlg.ShowSetAssociatedPropertiesDialog(_manageLIB, tempGroup, owner) == DialogResult.OK)
                {
                    // On OK all four TagIDs are copied back and saved, including hidden ones.
                    MoveElementsValue(tempGroup);
                    for (int i = 0; i < 4; i++)
                    {
                        PropertyElement_Tag tagElement = discreteTagElements[i];
                        tagElement.SaveElementValue();
                    }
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
            PropertyElementGroup_StepSwitchTag typedGroup
                = fromGroup as PropertyElementGroup_StepSwitchTag;
            // A source of any other group type leaves every value unchanged.
            if (typedGroup != null)
            {
                // ディスクリートモード
                for (int i = 0; i < 4; i++)
                {
                    discreteTagElements[i].TagID = typedGroup.discreteTagElements[i].TagID;
                }
            }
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
            
            for (int i = 0; i < 4; i++)
            {
                if (discreteTagElements[i] == sender)
                {
                    // A tag hidden because it is beyond the count returns true without any check.
                    // With tag arguments the proposed TagID is checked; otherwise the element's
                    // current value is checked.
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
            // A sender that is none of the four tags returns false.
            return false;
        }


        /// <summary>
        /// 関連付けモードの際のボタン数によるディスクリート項目の表示を行います。
        /// </summary>
        /// <param name="buttonNum">ボタン数</param>
        protected void SetAssociateModeDiscreteTagVisible(int buttonNum)
        {
            for (int i = 0; i < 4; i++)
            {
                PropertyElement_Tag element = discreteTagElements[i];
                // Tags at index buttonNum and above are hidden. For example, 3 shows SW#1 to SW#3
                // and hides SW#4. The parent row is then refreshed.
                element.IsElementVisible = i < buttonNum;
            }
            tagSettingElement.UpdateRow(true);
        }



        /// <summary>
        /// ボタン数変更時のイベントです。
        /// </summary>
        public event EventHandler OnButtonNumChanged;

        /// <summary>
        /// ボタン数変更のイベントを通知します。
        /// </summary>
        protected void NotifyButtonNumChanged()
        {
            // Handlers receive this group as sender and null as EventArgs.
            if (OnButtonNumChanged != null)
                OnButtonNumChanged(this, null);
        }

        /// <summary>
        /// ボタン数の変更時の処理を行います。
        /// </summary>
        /// <param name="sender">イベントを通知したオブジェクトへの参照。</param>
        /// <param name="e">イベントデータを格納しているEventArgs。</param>
        protected void buttonNumElement_OnElementValueChanged(object sender, EventArgs e)
        {
            // Subscribers are notified first, and the tag rows are updated to ButtonNum after
            // that.
            NotifyButtonNumChanged();
            SetAssociateModeDiscreteTagVisible(ButtonNum);
        }

        /// <summary>
        /// ボタン数のロードが完了した時の処理を行います。
        /// </summary>
        /// <param name="sender">イベントを通知したオブジェクトへの参照。</param>
        /// <param name="e">イベントデータを格納しているEventArgs。</param>
        protected void buttonNumElement_OnLoadComplete(object sender, EventArgs e)
        {
            // The same steps run when loading finishes, so the visible tags match the loaded
            // count.
            NotifyButtonNumChanged();
            SetAssociateModeDiscreteTagVisible(ButtonNum);
        }

    }
}
