/*
 * Keeps a tag number for an object definition and shows it in the grid by its name from the
 * managed library. The tags offered are limited by SelectableTagGroup and SelectableTagIOType.
 * LoadElementValue reads TagID through GetValue. Edits from the cell or from the tag-name dialog
 * in SetTagFromTagDBDirect go to SaveElementValue, which writes the tag, updates Text, notifies
 * listeners and sets the temporary modified flag. The multi-selection helpers compare tag data
 * types across all selected objects, and VerifyModaless checks the current tag and marks the row's
 * error state.
 */
using PPGLIB_Managed;
using System;
using System.Collections.Generic;

namespace Manage_PropertyList
{
    /// @brief	タグの要素
    public class PropertyElement_Tag : PropertyElement
    {
        /// @brief	TagID
        public short TagID { get; set; }
        /// @brief	空文字のときのエラー時のResourceID
        public ushort BlankErrorID { get; set; }
        /// @brief	TagDataTypeの違いをエラー表示するか
        public bool IsSameCheck_DifferentTagDataType { get; set; }
        /// @brief	取得対象のTagIOType
        public TagIOType SelectableTagIOType { get; set; }
        /// @brief	取得対象のTagGroup
        public TagGroup SelectableTagGroup { get; set; }
        /// @brief	選択しているTag番号のデータタイプ
        /// @retval	TagDataType
        public TagDataType SelectedTagDataType
        {
            // MaxCount is returned when no library is present, since no data type can be looked
            // up.
            get
            {
                if (_manageLIB == null)
                {
                    return TagDataType.MaxCount;
                }
                return (TagDataType)_manageLIB.GetTagDataTypeFromID(TagID);
            }
        }

        // MultiObjects
        /// @brief	マルチオブジェクトのSelectされているものたちのTag番号のタグデータタイプが違うか
        /// @param	objDef    オブジェクト定義
        /// @retval	タグデータタイプが違うか
        protected bool GetIndeterminateTagDataType(ObjDefine objDef)
        {
            // Compares the data type of objDef's own tag with that of each selected object; any
            // difference returns true. _manageLIB is used here without a null check.
            if (objDef.IsMultiObjectSelected)
            {
                short tagID = GetValue(objDef);
                TagDataType tagType = (TagDataType)_manageLIB.GetTagDataTypeFromID(tagID);
                foreach (ObjDefine obj in objDef.MultiSelectObjects)
                {
                    short nextID = GetValue(obj);
                    TagDataType next_tagType = (TagDataType)_manageLIB.GetTagDataTypeFromID(nextID);
                    if (tagType != next_tagType)
                    {
                        //!< 種類が違っていたらダメ
                        return true;
                    }
                }
            }
            return false;
        }

        /// @brief	マルチオブジェクトのSelectされているものたちのTag番号のタグデータタイプが違うか
        ///         もしくは、対象のデータタイプを含んでいるとき
        /// @param	objDef    オブジェクト定義
        /// @param	TargetDataType    対象のデータタイプ
        /// @retval	対象データタイプを含んでいるか
        public bool GetIndeterminateAndContainTagDataType(ObjDefine objDef, TagDataType TargetDataType)
        {
            // Returns true only when the types are mixed and the target type appears among them.
            // For example, with target X, own type Y and selected types [Y, X], the second object
            // sets is_contain and differs from Y, so the result is true; with all types equal to X
            // it is false.
            if (objDef.IsMultiObjectSelected)
            {
                short tagID = GetValue(objDef);
                TagDataType tagType = (TagDataType)_manageLIB.GetTagDataTypeFromID(tagID);

                bool is_contain = (tagType == TargetDataType);

                foreach (ObjDefine obj in objDef.MultiSelectObjects)
                {
                    short nextID = GetValue(obj);
                    TagDataType next_tagType = (TagDataType)_manageLIB.GetTagDataTypeFromID(nextID);

                    if(!is_contain && next_tagType == TargetDataType)
                    {
                        is_contain = true;
                    }
                    if (tagType != next_tagType)
                    {
                        //!< 種類が違って、含んでいるときOKにする
                        if (is_contain)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// @brief	マルチ選択中のタグの型が中途半端であるか
        /// @retval	タグの型が中途半端であるか
        public bool IndeterminateTagDataType
        {
            get
            {
                if (_manageLIB != null && ObjDef != null)
                {
                    // The multi-select parent is used when present, so the check covers the whole
                    // selection.
                    return GetIndeterminateTagDataType(ObjDef.MultiSelectParent != null ? ObjDef.MultiSelectParent : ObjDef);
                }

                return false;
            }
        }

        /// @brief	マルチ選択中のタグが未設定を含むか
        public bool IsContainNotSetTag
        {
            get
            {
                //!< 自体がない設定は含んでいる
                if (TagID == 0)
                {
                    return true;
                }
                if (_manageLIB != null
                && ObjDef != null && ObjDef.IsMultiObjectSelected)
                {
                    foreach (ObjDefine obj in ObjDef.MultiSelectObjects)
                    {
                        short nextID = GetValue(obj);
                        //!< 含んでいるとき
                        if (nextID == 0)
                        {
                            return true;
                        }
                    }
                }
                return false;
            }
        }

        // Constructor
        /// @brief	コンストラクタ
        /// @param	tagGroup    タグデータのタイプ(全部可)
        /// @param	ioType    入出力情報(邪魔しないもの)
        public PropertyElement_Tag(int tagGroup, int ioType)
            : this((TagGroup)tagGroup, (TagIOType)ioType)
        {
        }
        /// <summary>
        /// IsSameCheck_DifferentTagDataType starts as true, so IsSameDefine compares data types
        /// unless a caller turns it off.
        /// </summary>
        public PropertyElement_Tag(TagGroup tagGroup = TagGroup.ALL, TagIOType ioType = TagIOType.ALL)
        {
            TagID = 0;
            BlankErrorID = 0;
            SelectableTagGroup = tagGroup;
            SelectableTagIOType = ioType;
            IsSameCheck_DifferentTagDataType = true;
        }
        /// @brief	デストラクタ
        public override void Dispose()
        {
            base.Dispose();
        }

        /// @brief	Elementの値をロードする
        public override void LoadElementValue()
        {
            TagID = GetValue(ObjDef);
            base.LoadElementValue();
        }
        /// @brief	オブジェクトからTag番号を取得する
        /// @param	obj    オブジェクト定義
        /// @retval	Tag番号
        public short GetValue(ObjDefine obj)
        {
            // The stored long is narrowed to short; without a DispID or object, the current TagID
            // is returned.
            if (DispID != 0 && obj != null)
            {
                return (short)obj.GetProperty_Long(DispID, Index);
            }
            return TagID;
        }
        /// @brief	オブジェクトからTag番号を取得する(マルチオブジェクト対応)
        /// @param	obj    オブジェクト定義
        /// @retval	Tag番号のリスト
        public List<short> GetValueAll(ObjDefine obj)
        {
            List<short> list = new List<short>();
            // In search mode, objects with no matching element are skipped, so the list can be
            // shorter than the object list.
            List<ObjDefine> defList = obj.GetObjDefineList();
            foreach (ObjDefine def in defList)
            {
                if (IsUseSearchDispID)
                {
                    //!< DIspIDを探す
                    PropertyElement_Tag element = def.SearchPropertyElement(this) as PropertyElement_Tag;
                    if (element != null)
                    {
                        list.Add(element.GetValue(def));
                    }
                }
                else
                {
                    list.Add(GetValue(def));
                }
            }

            return list;
        }

        /// @brief	値が等しいか
        /// @param	objA    オブジェクト定義A
        /// @param	objB    オブジェクト定義B
        /// @retval	値が等しいか
        public override bool IsEqualValue(ObjDefine objA, ObjDefine objB)
        {
            if (IsUseSearchDispID)
            {
                //!< DispIDを用いた検索
                PropertyElement_Tag eA = objA.SearchPropertyElement(this) as PropertyElement_Tag;
                PropertyElement_Tag eB = objB.SearchPropertyElement(this) as PropertyElement_Tag;
                if (eA != null && eB != null)
                {
                    short valA = eA.GetValue(objA);
                    short valB = eB.GetValue(objB);

                    return (valA == valB);
                }
                return false;
            }

            short val1 = GetValue(objA);
            short val2 = GetValue(objB);
            return (val1 == val2);
        }

        // TreeGrid
        protected override void CreateGridRow()
        {
            if (Row == null)
            {
                Row = new PropertyGridRow();
                // The cell shows the tag's name from the library, so _manageLIB must be set before
                // the row is created.
                PropertyGridCell_Tag cell = new PropertyGridCell_Tag();
                cell.TagID = TagID;
                cell.Text = _manageLIB.GetTagNameFromID(TagID);
                cell.SelectableTagIOType = SelectableTagIOType;
                cell.SelectableTagGroup = SelectableTagGroup;
                cell.BlankErrorID = (BlankErrorID != 0) ? BlankErrorID : DispID;    //!< 代替をDispIDにする
                Row.ValueCell = cell;
                cell.OnGridValueChanged += new System.EventHandler(this.valueCell_OnValueChanged);
            }
        }
        protected override void SetGridRowProperty()
        {
            // The base refresh runs first, then the cell gets the same fields that CreateGridRow
            // sets.
            base.SetGridRowProperty();
            PropertyGridCell_Tag cell = ValueCell as PropertyGridCell_Tag;
            if (cell != null)
            {
                cell.TagID = TagID;
                cell.Text = _manageLIB.GetTagNameFromID(TagID);
                cell.SelectableTagIOType = SelectableTagIOType;
                cell.SelectableTagGroup = SelectableTagGroup;
                cell.BlankErrorID = (BlankErrorID != 0) ? BlankErrorID : DispID;    //!< 代替をDispIDにする
            }
        }

        protected void valueCell_OnValueChanged(object sender, EventArgs e)
        {
            PropertyGridCell_Tag cell = sender as PropertyGridCell_Tag;
            if (cell != null)
            {
                // There is no change check: every notification from the cell saves.
                TagID = cell.TagID;
                SaveElementValue();
            }
        }

        /// @brief	Tag名前DBを呼び出して、Tag番号を変更する
        /// @retval	実行したか
        public bool SetTagFromTagDBDirect()
        {
            if (_manageLIB != null)
            {
                short newTag = 0;
                // The dialog's tag filter is built from the group and IO type. The owner is the
                // grid when the row is shown, and null otherwise.
                short tagType = UITagControl.MakeTagDataInfo(SelectableTagGroup, SelectableTagIOType);
                System.Windows.Forms.IWin32Window owner = null;
                if (Row != null && Row.Grid != null)
                {
                    owner = Row.Grid;
                }
                _manageLIB.CallTagNameDB(true, tagType, ref newTag, owner);
                // newTag stays 0 when nothing is picked; only a positive number is saved.
                if (newTag > 0)
                {
                    TagID = newTag;
                    SaveElementValue();
                    return true;
                }
            }
            return false;
        }

        /// @brief	オブジェクトに値を保存する
        public override void SaveElementValue()
        {
            // With DispID zero, only the base save runs. Otherwise Text, notification, row refresh
            // and the TmpModified flag are handled even without an object, and _manageLIB must be
            // present.
            if (DispID != 0)
            {
                if (ObjDef != null)
                {
                    if (IsUseSearchDispID)
                    {
                        ObjDef.SetProperty_Long(this, TagID, Index);
                    }
                    else
                    {
                        ObjDef.SetProperty_Long(DispID, TagID, Index);
                    }
                }

                Text = _manageLIB.GetTagNameFromID(TagID);
                NotifyElementValueChanged();
                UpdateRow(false);

                _manageLIB.SetModifiedFlag(ManagedLibrary.ModifiedFlags.TmpModified, true);
            }

            base.SaveElementValue();
        }

        /// @brief	オブジェクトからText用のValueを取得する
        /// @param	obj    オブジェクト定義
        /// @retval	Text用のValue
        protected override string GetValueTextFromObj(ObjDefine obj)
        {
            short tagID = GetValue(obj);

            if (_manageLIB == null)
            {
                return "";
            }
            return _manageLIB.GetTagNameFromID(tagID);
        }

        /// @brief	TagIDの名前を出力する(モードレス用)
        /// @param	isShowMessage    よくないものがあったらダメ
        /// @retval	成功したか
        public bool VerifyModaless(bool isShowMessage = true)
        {
            return VerifyModaless(TagID, isShowMessage);
        }
        /// @brief	TagIDの名前を出力する(モードレス用)
        /// @param	isShowMessage    よくないものがあったらダメ
        /// @param	isSetError    エラーコントロールを行うか
        /// @retval	成功したか
        public bool VerifyModaless(short tagID, bool isShowMessage = true, bool isSetError = true)
        {
            // No library gives false. A nonzero tag is checked by the library, either with
            // messages or silently, where a return of 0 means valid. Tag 0 is invalid while the
            // element is enabled, with the message keyed on DispID, and valid while it is
            // disabled.
            bool result = false;
            if (_manageLIB != null)
            {
                if (tagID != 0)
                {
                    if (isShowMessage)
                    {
                        result = _manageLIB.TagCheck(tagID, this.SelectableTagGroup, this.SelectableTagIOType);
                    }
                    else
                    {
                        result = (_manageLIB.TagCheck_WithoutErrorMsg(tagID, this.SelectableTagGroup, this.SelectableTagIOType) == 0);
                        //!< 0が正解なら0とは違う数値が間違っている
                    }
                }
                else
                {
                    if (IsEnable)
                    {
                        //!< Disableなら、0は正解
                        if (isShowMessage)
                        {
                            _manageLIB.TagCheck(DispID);
                        }
                        result = false;
                    }
                    else
                    {
                        result = true;
                    }
                }
            }

            // When isSetError is true, the row's error marker shows the opposite of the result.
            if (Row != null)
            {
                if(isSetError)
                {
                    Row.IsShowError = !result;
                }
            }
            return result;
        }

        /// @brief	定義が同一か判別する
        /// @param	target    比べる対象
        /// @retval	定義が同一か
        public override bool IsSameDefine(PropertyElement target)
        {
            PropertyElement_Tag element = target as PropertyElement_Tag;
            if (element != null)
            {
                // Definitions differ only when both the selected data type and the IO type differ;
                // a difference in just one of them is left to the base check.
                if (IsSameCheck_DifferentTagDataType && this.SelectedTagDataType != element.SelectedTagDataType
                    && this.SelectableTagIOType != element.SelectableTagIOType)
                {
                    //!< TagDataTypeと入出力情報が違ったらダメ
                    return false;
                }
            }
            return base.IsSameDefine(target);
        }

        /// @brief	値の比較を行う
        /// @param	element    比べる相手
        /// @retval	値が同じかどうか
        public override bool IsEqualValue(PropertyElement element)
        {
            PropertyElement_Tag checkParam = element as PropertyElement_Tag;
            return (checkParam != null && TagID == checkParam.TagID);
        }
        /// @brief	要素からプロパティを設定する
        /// @param	element    プロパティ要素
        /// @param	isSave    保存を行うのか
        public override void SetValueFromElement(PropertyElement element, bool isSave)
        {
            PropertyElement_Tag copyParam = element as PropertyElement_Tag;
            if (copyParam != null)
            {
                TagID = copyParam.TagID;
                if (isSave)
                {
                    SaveElementValue();
                }
            }
            base.SetValueFromElement(element, isSave);
        }

        /// @brief	比較文字列要素を設定する
        /// @param	result    入れる配列
        /// @param	defineNum    何番目に入れるか
        protected override void SetDefineStringList(List<string> result, int defineNum)
        {
            base.SetDefineStringList(result, defineNum);
            result[2] = "Tag";
            // Entries 4 and 5 always describe the selectable group and IO type, overwriting what
            // the base class put there.
            result[4] = "DataType:" + ManagedLibrary.MakeTagGroupString(SelectableTagGroup);
            result[5] = "IOType:" + ManagedLibrary.MakeTagIOTypeString(SelectableTagIOType);
        }
    }
}
