/*
 * Defines the notification and handshake option group. Its root is an Enable checkbox in full mode
 * or a plain header in reduced mode, with notification and handshake tags beneath it; full mode
 * also adds a handshake timeout. VerifyTag checks both tags, and VerifyHandshakeValue checks the
 * timeout. Checking the root box while either tag is unset opens a dialog on a reduced copy of the
 * group. On OK, MoveElementsValue copies the two tag IDs back and both tags are saved.
 */
using System;
using System.Windows.Forms;

using PPGLIB_Managed;

namespace Manage_PropertyList
{
    public class PropertyElementGroup_NotificationAndHandshake : PropertyElementGroup
    {
        #region Property

        /// <summary>
        /// プロパティリストに定義されたElement情報
        /// </summary>
        protected PropertyElement           notifyAndHandShakeElement;
        protected PropertyElement_Tag       notifyTagElement;
        protected PropertyElement_Tag       handshakeTagElement;
        /// <summary>
        /// Created only in full mode and null in the reduced copy, which is why
        /// VerifyHandshakeValue tests it.
        /// </summary>
        protected PropertyElement_Numeric   handshakeTimeoutElement;

        #endregion

        #region Constructor

        public PropertyElementGroup_NotificationAndHandshake()
        {
        }

        #endregion

        #region Define

        /// <summary>
        /// 初期定義
        /// </summary>
        public void Define(bool isAllMode = true)
        {
            // In full mode the root is a checkbox guarded by VerifyNotifyRoot. The field holds it
            // through its base type PropertyElement.
            if(isAllMode)
            {
                //Notification Checke
                PropertyElement_Bool notifyAndHandShake_Bool = new PropertyElement_Bool();
                notifyAndHandShake_Bool.Text = "Enable";
                notifyAndHandShakeElement = notifyAndHandShake_Bool;
                
                AddDefine(RootElement,          notifyAndHandShakeElement,          "Notification & Handshake Option",  5397,                    0, true);
                notifyAndHandShake_Bool.VerifyExec = VerifyNotifyRoot;
            }
            else
            {
                //Manage Only
                notifyAndHandShakeElement = new PropertyElement();
    
                // Reduced mode, used for the copy built in VerifyNotifyRoot, gets a plain header
                // with id 0 and no verifier.
                AddDefine(RootElement,          notifyAndHandShakeElement,          "Notification & Handshake Option",  0,                         0, true);
            }
    
            //Notification
            notifyTagElement = new PropertyElement_Tag(TagGroup.Project, TagIOType.bit_input);
            // Both tags are project bit input tags and sit under the root, whichever kind of root
            // it is.
            AddDefine(notifyAndHandShakeElement,    notifyTagElement,                   "Notification Tag",                 12419,      0, true);
            
            //Handshake
            handshakeTagElement = new PropertyElement_Tag(TagGroup.Project, TagIOType.bit_input);
            AddDefine(notifyAndHandShakeElement,    handshakeTagElement,                "Handshake Tag",                    12420,          0, true);

            if(isAllMode)
            {
                handshakeTimeoutElement = new PropertyElement_Numeric();
                // The timeout is bounded by the DWORD range, which VerifyHandshakeValue checks
                // through IsRangeNumeric.
                handshakeTimeoutElement.RangeDataType = TagDataType.DWORD;
                AddDefine(notifyAndHandShakeElement,    handshakeTimeoutElement,            "Handshake Time out",               17686,     0, true);

                handshakeTimeoutElement.VerifyExec = VerifyHandshakeValue;
            }
    
            // TAGの検証イベント登録
            notifyTagElement.VerifyExec = VerifyTag;
            // In either mode, both tag elements share VerifyTag.
            handshakeTagElement.VerifyExec = VerifyTag;
    
        }
        
        #endregion
    
        #region Verify
        
        /// <summary>
        /// タグに対する入力確認後の処理を行います.検証時にはタグIDの存在確認とIO属性のチェックを行います.
        /// </summary>
        /// <param name="sender">イベントの発生元</param>
        /// <param name="args">PL_TagValidateEventArgs:パラメータなし</param>
        /// <param name="isShowErrorDlg">エラーメッセージボックスを出力するか</param>
        /// <returns>(true:正常終了,false:異常終了)</returns>
        protected bool VerifyTag(PropertyElement sender, EventArgs args, bool isShowErrorDlg = true)
        {
            // With tag validation args the entered TagID is verified; without them the element's
            // current tag is verified. A sender that is not a tag element fails.
            PL_TagValidateEventArgs e = args as PL_TagValidateEventArgs;
    
            PropertyElement_Tag element = sender as PropertyElement_Tag;
            if (element != null)
            {
                if (e != null)
                {
                    return element.VerifyModaless(e.TagID, true, true);
                }
                else
                {
                    return element.VerifyModaless(true);
                }
            }
            return false;
        }

        /// <summary>
        /// ハンドシェークValue検証
        /// </summary>
        protected bool VerifyHandshakeValue(PropertyElement sender, EventArgs args, bool isShowErrorDlg = true)
        {
            // Only the timeout element itself is checked. Any other sender, a missing library or a
            // missing timeout element returns false.
            if ((_manageLIB != null) && (handshakeTimeoutElement != null) && (handshakeTimeoutElement == sender))    // エラーチェック
            {
                // The pending value and owner from numeric text args are used when present.
                // Otherwise the stored value is checked and no owner is given.
                decimal value = handshakeTimeoutElement.Value;
                IWin32Window owner = null;
                PL_NumericTextValidateEventArgs e = args as PL_NumericTextValidateEventArgs;
                if(e != null)
                {
                    value = e.Value;
                    owner = e.Owner;
                }
                if (!handshakeTimeoutElement.IsRangeNumeric(value))
                {
                    // An out-of-range value shows message 258 and is rejected.
                    _manageLIB.ErrorMessageBox_OK_Owner(owner, 258);
                    return false;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// 報知設定／Notification Check変更時のイベント
        /// </summary>
        protected bool VerifyNotifyRoot(PropertyElement sender, EventArgs args, bool isShowErrorDlg = true)
        {
            if(_manageLIB != null)
            {
                PL_CheckValidateEventArgs e = args as PL_CheckValidateEventArgs;
                // Requires check args and an existing root. Other args, a missing root or a
                // missing library return false.
                if ((notifyAndHandShakeElement != null) && (e != null))
                {
                    bool isChecked = e.Checked;
                    bool notifyIsNot = notifyTagElement.IsContainNotSetTag;
                    bool handshakeIsNot = handshakeTagElement.IsContainNotSetTag;
            
                    // Unchecking, or checking while both tags are set, is accepted without a
                    // dialog.
                    if(isChecked == true)
                    {
                        // チェックボックスがチェックされた場合の対応
                        if((notifyIsNot == true) || (handshakeIsNot == true))
                        {
                            //ダイアログには値を設定したバージョンのインスタンスを渡すこと
                            using (Form_SetAssociatedProperties form = new Form_SetAssociatedProperties())
                            {
                                // The copy is built in reduced mode, so it holds only the two
                                // tags. DuplicateFrom links it to this group, and the grid is
                                // passed as the dialog's owner.
                                PropertyElementGroup_NotificationAndHandshake pre = new PropertyElementGroup_NotificationAndHandshake();
                                pre.InitElementGroup(_manageLIB);
                                pre.Define(false);
                                pre.DuplicateFrom = this;

                                // OK copies the tag IDs back, saves both tags and accepts the
                                // check. Any other result refuses the check.
                                if (form.ShowSetAssociatedPropertiesDialog(_manageLIB, pre, Grid) == DialogResult.OK)
                                {
                                    // ●Nativeから返却された値を自身に保持する
                                    MoveElementsValue(pre);
                                    
                                    // ●自身に持っているエレメントに値をセットする
                                    notifyTagElement.SaveElementValue();
                                    handshakeTagElement.SaveElementValue();
                                    
                                    return true;
                                }
                                else
                                {
                                    return false;
                                }
                            }
                        }
                    }
                    return true;
                }
            }
            return false;
        }
        
        #endregion
    
        #region Function

        /// <summary>
        /// 画面上で編集した値を他のプロパティリスト定義クラスにも反映させる
        /// </summary>
        /// <param name="fromGroup"></param>
        public override void MoveElementsValue(PropertyElementGroup fromGroup)
        {
            // Only the two TagIDs are copied; the timeout value is not. Groups of any other type
            // are ignored.
            PropertyElementGroup_NotificationAndHandshake from_notifyAndHandShake = fromGroup as PropertyElementGroup_NotificationAndHandshake;
            if (from_notifyAndHandShake != null)
            {
                this.notifyTagElement.TagID = from_notifyAndHandShake.notifyTagElement.TagID;
                this.handshakeTagElement.TagID = from_notifyAndHandShake.handshakeTagElement.TagID;
            }
        }

        #endregion
    }
}
