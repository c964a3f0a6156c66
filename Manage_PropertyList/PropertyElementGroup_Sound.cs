/*
 * Defines a sound setting under a "Sound" node: a type combo with Beep (0) or Sound Library (1),
 * and a sound file item. The file item is enabled only for type 1. This is applied both when the
 * type finishes loading and whenever it changes. When type 1 is chosen while no file is set,
 * validation opens a browse dialog, and that dialog's result decides the validation.
 */
using System;

using PPGLIB_Managed;

namespace Manage_PropertyList
{
    /// <summary>
    /// サウンドの属性群を取り扱うクラスのクラスです。
    /// </summary>
    public class PropertyElementGroup_Sound : PropertyElementGroup
    {


        /// <summary>
        /// サウンドタイプの項目を保持します。
        /// </summary>
        protected PropertyElement_IntCombo soundTypeElement;

        /// <summary>
        /// サウンドファイルの項目を保持します。
        /// </summary>
        protected PropertyElement_SoundFile soundFileElement;


        /// <summary>
        /// クラスのインスタンスを初期化します。
        /// </summary>
        public PropertyElementGroup_Sound()
        {

        }


        /// <summary>
        /// データ設定を行います。
        /// </summary>
        public void Define()
        {
            // The parent node is kept only in a local variable; both items below are registered
            // under it.
            PropertyElement soundGroup = new PropertyElement();
            AddDefine(RootElement, soundGroup, "Sound", 0, 0, true);

            soundTypeElement = new PropertyElement_IntCombo();
            soundTypeElement.AddItemDefine(0, "Beep", null);
            soundTypeElement.AddItemDefine(1, "Sound(Sound Library)", null);
            AddDefine(soundGroup, soundTypeElement, "Sound Type", 9149, 0, true);
            soundTypeElement.VerifyExec = VerifySoundType;
            soundTypeElement.OnElementValueChanged += new EventHandler(soundTypeElement_OnElementValueChanged);
            // The enable state is applied after loading and after every change, so the file row
            // matches the stored type in both cases.
            soundTypeElement.OnLoadComplete += new EventHandler(soundTypeElement_OnLoadComplete);

            soundFileElement = new PropertyElement_SoundFile();
            AddDefine(soundGroup, soundFileElement, "Sound File", 25534, 0, true);
        }



        /// <summary>
        /// サウンド定義ファイルをロードが完了した時の処理です。
        /// </summary>
        /// <param name="sender">イベントを通知したオブジェクトへの参照。</param>
        /// <param name="e">イベントデータを格納しているEventArgs。</param>
        protected void soundTypeElement_OnLoadComplete(object sender, EventArgs e)
        {
            SetSoundEnable();
        }

        /// <summary>
        /// サウンド定義ファイルの値が変更された時の処理です。
        /// </summary>
        /// <param name="sender">イベントを通知したオブジェクトへの参照。</param>
        /// <param name="e">イベントデータを格納しているEventArgs。</param>
        protected void soundTypeElement_OnElementValueChanged(object sender, EventArgs e)
        {
            SetSoundEnable();
        }


        /// <summary>
        /// サウンド具合を元に有効／無効を切り替えます。
        /// </summary>
        protected void SetSoundEnable()
        {
            // Only type 1 enables the file item; Beep (0) and any other value disable it.
            soundFileElement.IsEnable_Element = soundTypeElement.Value == 1;
            soundFileElement.UpdateRow(false);
        }


        /// <summary>
        /// サウンド種類変更時の警告を行う処理です。
        /// </summary>
        /// <param name="sender">イベントを通知したオブジェクトへの参照。</param>
        /// <param name="args">イベントデータを格納している PL_ComboValidateEventArgs。</param>
        /// <param name="isShowErrorDlg">エラーダイアログを表示するかどうか指示するラジオボタン</param>
        /// <returns>エラーが無ければtrueを返します。</returns>
        protected bool VerifySoundType(PropertyElement sender, EventArgs args, bool isShowErrorDlg = true)
        {
            PL_ComboValidateEventArgs e = args as PL_ComboValidateEventArgs;
            if (e != null)
            {
                // Choosing type 1 while the file is not set returns the result of the browse
                // dialog. Every other case returns true.
                if ((int)e.Value == 1)
                {
                    // サウンドライブラリ
                    if (soundFileElement.IsContain_NotSet)
                    {
                        return soundFileElement.ShowSoundBrowseDialog();
                    }
                }
            }
            return true;
        }



    }
}
