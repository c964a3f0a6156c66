/*
 * Edits a string property of an ObjDefine object holding a sound file reference, shown in a
 * property-grid row. A grid edit passes the cell's value through _manageLIB.EZH_LoadSoundFile,
 * stores the returned string as Value and saves it to the object. VerifyElement checks a candidate
 * path from PL_SoundFileValidateEventArgs: it maps the LIB/ and SYS/ prefixes to folders from
 * _manageLIB, accepts an unchanged value, and otherwise requires an existing file whose path
 * contains .wav. Stored values may carry a trailing part after '<', which is cut off for display
 * and for the unchanged-value check.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace Manage_PropertyList
{
    public class PropertyElement_SoundFile:PropertyElement
    {
        /// <summary>
        /// 値
        /// </summary>
        public string Value { get; set; }

        /// <summary>
        /// 未定義の値が含まれているか
        /// （値が無い項目がある時はtrue）
        /// </summary>
        public bool IsContain_NotSet
        {
            // True when Value is empty, or when any of the object's multi-selected objects has an
            // empty value; Value must not be null because its Length is read.
            get
            {
                // 空の時はtrueを返す
                if (0 >= Value.Length)
                {
                    return true;
                }

                if (null != ObjDef && (null != ObjDef.MultiSelectObjects && 0 < ObjDef.MultiSelectObjects.Count))
                {
                    foreach (ObjDefine obj in ObjDef.MultiSelectObjects)
                    {
                        string val = GetValue(obj);
                        if (0 >= val.Length)
                        {
                            return true;
                        }
                    }
                }

                return false;
            }
        }

        public PropertyElement_SoundFile()
        {
            // Starts empty so IsContain_NotSet and VerifyElement can read Length before the first
            // load.
            Value = "";
        }

        /// <summary>
        /// 解放
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
        }

        public override void LoadElementValue()
        {
            Value = GetValue(ObjDef);

            base.LoadElementValue();
        }
        protected string GetValue(ObjDefine obj)
        {
            // Without an object or DispID, the current Value is returned.
            if (null != obj && 0 != DispID)
            {
                return obj.GetProperty_String(DispID, Index);
            }
            else
            {
                return Value;
            }
        }

        protected override void CreateGridRow()
        {
            if (null == Row)
            {
                Row = new PropertyGridRow();
                PropertyGridCell_SoundFile valueCell = new PropertyGridCell_SoundFile();
                valueCell.Value = Value;
                // The cell shows the raw value, including any part after '<' that
                // GetValueTextFromObj would cut.
                valueCell.Text = Value; 
                Row.ValueCell = valueCell;

                // グリッド用イベント登録
                valueCell.OnGridValueChanged += new EventHandler(valueCell_OnGridValueChanged);
            }
        }

        /// <summary>
        /// グリッドセルの値が変更した時に実行する処理
        /// </summary>
        private void valueCell_OnGridValueChanged(object sender, EventArgs e)
        {
            PropertyGridCell_SoundFile valueCell = sender as PropertyGridCell_SoundFile;
            if (null != valueCell)
            {
                // The cell's value is replaced with what EZH_LoadSoundFile returns before saving,
                // so the grid holds the stored form.
                Value = _manageLIB.EZH_LoadSoundFile(valueCell.Value);
                valueCell.Value = Value;
                SaveElementValue();
            }
        }

        /// <summary>
        /// 値の変更のプロパティ設定
        /// </summary>
        public override void SaveElementValue()
        {
            if( null != ObjDef && 0 != DispID )
            {
                ObjDef.SetProperty_String(DispID, Value, Index, true);
            }

            NotifyElementValueChanged(null);
            UpdateRow();
            base.SaveElementValue();
        }

        public override bool VerifyElement(EventArgs args = null, bool isShowErrorDlg = true)
        {
            // Validation runs only with a PL_SoundFileValidateEventArgs and _manageLIB; otherwise
            // it defers to base. Each failure below shows the same error message id when
            // isShowErrorDlg is set.
            PL_SoundFileValidateEventArgs soundArgs = args as PL_SoundFileValidateEventArgs;
            if (null != _manageLIB && null != soundArgs)
            {
                // システム音声
                string filePath = soundArgs.FilePath;
                // An empty path passes only when the args allow a blank sound.
                if (filePath.Length <= 0)
                {
                    if (soundArgs.IsAcceptBlankSound)
                    {
                        // 有効
                        return true;
                    }
                    if (isShowErrorDlg)
                    {
                        _manageLIB.ErrorMessageBox_OK_Owner(soundArgs.Owner, 131);
                    }
                    return false;
                }
                // Example: "lib/a.wav" matches case-insensitively and becomes the sound folder
                // combined with "a.wav"; "SYS/x.wav" uses the system sound folder instead.
                if (4 <= filePath.Length)
                {
                    if (0 == string.Compare(filePath.Substring(0, 4), "LIB/", true))
                    {
                        // 音声パスで置換
                        filePath = Path.Combine(_manageLIB.EZH_GetSoundPath(), filePath.Substring(4, filePath.Length - 4));
                    }
                    else if (0 == string.Compare(filePath.Substring(0, 4), "SYS/", true))
                    {
                        // 音声パスで置換
                        filePath = Path.Combine(_manageLIB.EZH_GetSysSoundPath(), filePath.Substring(4, filePath.Length - 4));
                    }
                }

                // 以前の値と比較
                string oldValue = Value;
                // Example: a stored "a.wav<x>" compares as "a.wav", case-insensitively; a '<' at
                // position 0 is not cut because the offset must be above 0.
                int offset = oldValue.IndexOf('<');
                if (0 < offset)
                {
                    oldValue = oldValue.Substring(0, offset);
                }
                if (0 == string.Compare(oldValue, filePath, true))
                {
                    // 同じならOK
                    return true;
                }

                // 変わっているならファイルチェック
                if (((0 > filePath.IndexOf(".wav") && 0 > filePath.IndexOf(".WAV")) || !File.Exists(filePath)))
                {
                    if (isShowErrorDlg)
                    {
                        _manageLIB.ErrorMessageBox_OK_Owner(soundArgs.Owner, 131);
                    }
                    return false;
                }
            }
            return base.VerifyElement(args, isShowErrorDlg);
        }
        public bool ShowSoundBrowseDialog()
        {
            // With no sound cell there is nothing to browse and true is returned; otherwise the
            // cell's dialog result is passed on.
            PropertyGridCell_SoundFile valueCell = ValueCell as PropertyGridCell_SoundFile;
            if (null == valueCell)
            {
                return true;
            }
            return valueCell.ShowSoundBrowseDialog();
        }

        protected override string GetValueTextFromObj(ObjDefine obj)
        {
            string result = GetValue(obj);
            // Cuts at the first '<' after position 0, the same rule VerifyElement uses.
            int index = result.IndexOf('<');
            if (0 < index)
            {
                result = result.Substring(0, index);
            }
            return result;
        }

        /// <summary>
        /// 値に差異があるか比較
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        public override bool IsEqualValue(PropertyElement element)
        {
            PropertyElement_SoundFile src = element as PropertyElement_SoundFile;
            // Compares the raw values, including any part after '<', case-sensitively.
            return (null != src && 0 == string.Compare(Value, src.Value));
        }

        /// <summary>
        /// 指定エレメントから内容を設定する
        /// </summary>
        /// <param name="element"></param>
        public override void SetValueFromElement(PropertyElement element, bool isSave)
        {
            PropertyElement_SoundFile src = element as PropertyElement_SoundFile;
            if (null != src)
            {
                Value = src.Value;

                if (isSave)
                {
                    SaveElementValue();
                }
            }
            base.SetValueFromElement(element, isSave);
        }

        protected override void SetDefineStringList(List<string> result, int defineNum)
        {
            base.SetDefineStringList(result, defineNum);
            // Position 2 of the define string list is replaced with this element's type label.
            result[2] = "Sound";
        }

    }
}
