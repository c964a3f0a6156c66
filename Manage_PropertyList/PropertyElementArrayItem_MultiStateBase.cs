/*
 * Edits one entry of a multi-state property list. The entry's key is either a single bit picked
 * from a combo or a message number typed into a spin box. IsBitMode decides which of bitNoElement
 * and msgNoElement is live: UpdateElements shows that one and hides the other, and MoveValue
 * copies the number across when the mode flips. Values pass through conversions that depend on the
 * tag type. Signed INT and DINT are shown signed but stored and reported as unsigned bit patterns,
 * and BCD types go through ManagedLibrary on display and save. Subclasses must create both
 * elements in their Define before calling base.Define, which attaches handlers and validators to
 * them.
 */
using System.Windows.Forms;
using PPGLIB_Managed;
using MovingLine;
using System.Drawing.Design;
using System;

namespace Manage_PropertyList
{
    /// <summary> Message_Stateプロパティのマルチステート基礎クラス </summary>
    public class PropertyElementArrayItem_MultiStateBase : PropertyElementArrayItem, IComparable
    {
        /// <summary>
        /// Validation hook shared by every instance through the static field below; while it is
        /// null, both Verify methods accept any value.
        /// </summary>
        public delegate bool VerifyNumberDelegate(PropertyElementArrayItem_MultiStateBase sender, uint value, bool isShowErrorDlg, IWin32Window owner);
        /// <summary>  (sender, value, isShowErrorDlg, owner) </summary>
        public static VerifyNumberDelegate VerifyNumberExec = null;

        /// <summary>
        /// Backing fields for the three mode properties; each setter stores the value first and
        /// then calls its OnChange hook so the rows reflect the new mode.
        /// </summary>
        protected TagDataType _AssociatedTagDataType = TagDataType.UINT;
        protected bool _IsOctalMode = false;
        /// <summary>
        /// Entries start in bit mode.
        /// </summary>
        protected bool _IsBitMode = true;

        /// <summary>
        /// Both number elements are created by subclasses in Define; until then they are null, and
        /// Number, SortNumber and Save dereference them without a check.
        /// </summary>
        protected PropertyElement_IntCombo bitNoElement = null;
        protected PropertyElement_NumericSpin msgNoElement = null;

        //构造函数
        public PropertyElementArrayItem_MultiStateBase()
            : base()
        {

        }

        public override void Dispose()
        {
            base.Dispose();
        }

        //从sort值获得比较大小
        #region     IComparable インターフェイス

        public virtual int CompareTo(object obj)
        {
            if (obj == null)
                throw new ArgumentNullException();

            PropertyElementArrayItem_MultiStateBase item = obj as PropertyElementArrayItem_MultiStateBase;
            if (item == null)
                throw new ArgumentException();

            // Bit entries are ordered by position in the combo's value list and message entries by
            // the shown signed value.
            return decimal.Compare(this.SortNumber, item.SortNumber);
        }

        #endregion  // IComparable Member

        #region     公開プロパティ

        /// <summary>  割り当てる先のTag種類 </summary>
        public TagDataType AssociatedTagDataType
        {
            get { return this._AssociatedTagDataType; }
            set
            {
                this._AssociatedTagDataType = value;
                this.OnChangeAssociatedTagDataType();   //ビューを更新
            }
        }
        /// <summary> 八進数使用 </summary>
        public bool IsOctalMode
        {
            get { return this._IsOctalMode; }
            set
            {
                this._IsOctalMode = value;
                this.OnChangeOctalMode();       //ビューを更新
            }
        }
        /// <summary> Bitモードか </summary>
        public bool IsBitMode
        {
            get { return this._IsBitMode; }
            set
            {
                this._IsBitMode = value;
                this.OnChangeBitMode();     //ビューを更新
            }
        }
        /// <summary> サーチ番号.Bitなら値か.Messageならインデックス番号か </summary>
        public uint Number
        {
            get
            {
                // In bit mode the combo value itself is returned, a power of two or 0 for Default;
                // otherwise the spin value is re-encoded, e.g. an INT showing -1 yields 65535.
                if (IsBitMode)
                {
                    return (uint)this.bitNoElement.Value;
                }
                else
                {
                    return this.GetMessageNumber(msgNoElement.Value);
                }
            }
            set
            {
                if (IsBitMode)
                {
                    this.bitNoElement.Value = (int)value;
                }
                else
                {
                    // Inverse of the getter: the unsigned number is narrowed back to the signed
                    // display form, e.g. 65535 for an INT becomes (short)-1, and 4294967295 for a
                    // DINT becomes -1.
                    if (AssociatedTagDataType == TagDataType.INT)
                        msgNoElement.Value = (short)value;
                    else if (AssociatedTagDataType == TagDataType.DINT)
                        msgNoElement.Value = (int)value;
                    else
                        msgNoElement.Value = value;
                }
            }
        }
        /// <summary> ソート数値。Bitはリストの順，Messageは値 </summary>
        public decimal SortNumber
        {
            get
            {
                if (IsBitMode)
                {
                    // Position in the combo's value list rather than the bit value, so Default and
                    // the bits keep list order.
                    int idx = this.bitNoElement.ValueList.IndexOf(this.bitNoElement.Value);
                    return idx;
                }
                else
                {
                    // Message entries sort by shown value, so a signed -5 sorts before 3.
                    return msgNoElement.Value;
                }
            }
        }

        #endregion

        protected uint GetMessageNumber(decimal value)
        {
            if (this.AssociatedTagDataType == TagDataType.INT)
            {   //signedは符号拡張しないから...
                // Example: -1 becomes (short)-1 and then 65535 as ushort, so only the low 16 bits
                // are set and the upper half of the uint stays zero.
                return (ushort)(short)value;
            }
            else if (this.AssociatedTagDataType == TagDataType.DINT)
            {
                // Example: -1 becomes 4294967295.
                return (uint)(int)value;
            }
            else
            {
                return (uint)value;
            }
        }



        #region     定義

        /// <summary>
        /// Rebuilds the bit combo. Item 0 is Default, followed by one item per bit whose value is
        /// 2^(i-1) and whose label is the bit index. It does nothing before a subclass creates
        /// bitNoElement.
        /// </summary>
        protected void SetBitNoItems()
        {
            if (this.bitNoElement != null)
            {
                this.bitNoElement.ClearItemDefine();

                this.bitNoElement.AddItemDefine(0, "Default", null);

                bool IsLong = false;
                switch (this.AssociatedTagDataType)
                {
                    case TagDataType.DINT:
                    case TagDataType.UDINT:
                    case TagDataType.DINT_BCD:
                        IsLong = true;
                        break;
                }
                // DINT, UDINT and DINT_BCD get 32 bit items and every other tag type 16; labels
                // are octal or decimal, e.g. value 256 is labelled "10" in octal mode and "8" in
                // decimal mode.
                int bitCount = IsLong ? 32 : 16;
                int powerBase = this.IsOctalMode ? 8 : 10;
                for (int i = 1; i <= bitCount; i++)
                {
                    this.bitNoElement.AddItemDefine((int)Math.Pow(2, i - 1), Convert.ToString(i - 1, powerBase), null);

                }
                this.bitNoElement.UpdateItemDefineToRow();
            }
        }

        //入力できる最小と最大
        protected virtual void SetMsgNumberRange()
        {
            // Applied only once _manageLIB is set. Because UpdateElements calls this each time,
            // the spin's min and max follow the current AssociatedTagDataType.
            if (this._manageLIB != null)
            {
                double min = this._manageLIB.TagMinValue(AssociatedTagDataType);
                double max = this._manageLIB.TagMaxValue(AssociatedTagDataType);

                this.msgNoElement.Min = (decimal)min;
                this.msgNoElement.Max = (decimal)max;
            }
        }

        /// <summary>
        /// Installed as msgNoElement.OnGetValueFromObj in Define; turns the raw stored number into
        /// the value shown in the spin.
        /// </summary>
        protected decimal MsgNo_OnGetValueFromObj(decimal value)
        {
            decimal retNum = value;
            if (AssociatedTagDataType == TagDataType.INT)
            {
                // Stored INT values arrive as 16-bit unsigned patterns; e.g. 65535 exceeds 32767
                // and becomes (short)-1, while 100 stays 100.
                if (value > (decimal)short.MaxValue)
                {
                    uint decValue = (uint)value;
                    retNum = (decimal)(short)decValue;
                }
                else
                {
                    retNum = (decimal)(short)value;
                }
            }
            else if (AssociatedTagDataType == TagDataType.DINT)
            {
                retNum = (decimal)(int)value;
            }
            else
            {
                if (!this.IsBitMode &&
                    (AssociatedTagDataType == TagDataType.BCD ||
                     AssociatedTagDataType == TagDataType.DINT_BCD))
                {
                    // In message mode BCD tags are shown after ManagedLibrary.UIntToBCD; Save
                    // undoes this with BCDToUInt.
                    uint decValue = (uint)(long)value;
                    retNum = (decimal)ManagedLibrary.UIntToBCD(decValue);
                }
                // 負数の場合は表示とは別の値を設定する
                else if (AssociatedTagDataType == TagDataType.UINT || AssociatedTagDataType == TagDataType.UDINT)
                {
                    // A negative raw value for an unsigned tag is turned into its 32-bit pattern,
                    // e.g. -1 becomes 4294967295.
                    if (value < 0)
                    {
                        retNum = (uint)(long)value;
                    }
                }
            }
            return retNum;
        }



        #endregion

        #region     値と画面の橋渡し

        /// <summary>
        /// Carries the number across on a mode change: from the spin into the combo in bit mode, or
        /// from the combo into the spin otherwise, using per-type conversions. Does nothing until
        /// both elements exist.
        /// </summary>
        public void MoveValue()
        {
            if (this.bitNoElement != null && this.msgNoElement != null)
            {
                if (this.IsBitMode)
                {
                    if (this.AssociatedTagDataType == TagDataType.INT)
                    {
                        // Example: a shown -1 becomes short -1, then 65535 as ushort.
                        short intValue = (short)msgNoElement.Value;
                        bitNoElement.Value = (ushort)intValue;
                    }
                    else if (this.AssociatedTagDataType == TagDataType.DINT)
                    {
                        int intValue = (int)msgNoElement.Value;
                        bitNoElement.Value = intValue;
                    }
                    else if (AssociatedTagDataType == TagDataType.BCD ||
                        AssociatedTagDataType == TagDataType.DINT_BCD)
                    {
                        uint uintValue = (uint)(long)msgNoElement.Value;
                        // In message mode the spin holds the BCD form, so it is decoded before
                        // reaching the bit combo.
                        bitNoElement.Value = (int)ManagedLibrary.BCDToUInt(uintValue);
                    }
                    else
                    {
                        bitNoElement.Value = (int)((long)msgNoElement.Value);
                    }
                }
                else
                {
                    switch (this.AssociatedTagDataType)
                    {
                        case TagDataType.INT:
                            {
                                // Example: a bit value of 32768 reinterpreted as short shows as
                                // -32768 in the spin.
                                msgNoElement.Value = ((short)((uint)this.bitNoElement.Value));
                                break;
                            }
                        case TagDataType.DINT:
                            msgNoElement.Value = (bitNoElement.Value);
                            break;
                        case TagDataType.UINT:
                        case TagDataType.UDINT:
                            {
                                msgNoElement.Value = ((uint)this.bitNoElement.Value);
                                break;
                            }
                        case TagDataType.BCD:
                        case TagDataType.DINT_BCD:
                            {
                                msgNoElement.Value = (ManagedLibrary.UIntToBCD((uint)this.bitNoElement.Value));
                                break;
                            }
                    }
                }
            }
        }


        #endregion

        #region     プロパティの更新関係
        /// <summary>
        /// Switching modes refreshes which number row is visible and reapplies the spin range.
        /// </summary>
        protected virtual void OnChangeBitMode()
        {
            UpdateElements();
        }
        /// <summary>
        /// Empty here, so changing the tag type alone neither rebuilds the bit list nor resets the
        /// range until SetBitNoItems or UpdateElements runs.
        /// </summary>
        protected virtual void OnChangeAssociatedTagDataType()
        {

        }
        /// <summary>
        /// Octal mode changes only the bit labels, so the combo list is rebuilt before the rows are
        /// refreshed.
        /// </summary>
        protected virtual void OnChangeOctalMode()
        {
            this.SetBitNoItems();
            UpdateElements();
        }
        /// <summary>
        /// Shows exactly one of the two number rows according to IsBitMode, and reapplies the spin
        /// range each time.
        /// </summary>
        public virtual void UpdateElements()
        {
            if (this.bitNoElement != null)
                this.bitNoElement.SetElementVisible(this.IsBitMode, false, true);
            if (this.msgNoElement != null)
            {
                SetMsgNumberRange();
                this.msgNoElement.SetElementVisible(!this.IsBitMode, false, true);
            }
        }

        #endregion

        //入力値の検証
        protected bool VerifyBitNumber(PropertyElement sender, EventArgs args, bool isShowErrorDlg = true)
        {
            // Arguments of another type, or a missing VerifyNumberExec hook, pass validation.
            PL_ComboValidateEventArgs ev = args as PL_ComboValidateEventArgs;
            if (ev != null && VerifyNumberExec != null)
            {
                // The combo value reaches the hook as unsigned, the same encoding Number returns
                // in bit mode.
                uint value = (uint)(int)ev.Value;
                bool ret = VerifyNumberExec(this, value, isShowErrorDlg, ev.Owner);
                return ret;
            }
            return true;
        }

        protected bool VerifyMessageNumber(PropertyElement sender, EventArgs args, bool isShowErrorDlg = true)
        {
            PL_NumericSpinValidateEventArgs ev = args as PL_NumericSpinValidateEventArgs;
            if (ev != null && VerifyNumberExec != null)
            {
                // Converted as Number does, so an INT entry of -1 is checked as 65535.
                uint value = this.GetMessageNumber(ev.Value);
                bool ret = VerifyNumberExec(this, value, isShowErrorDlg, ev.Owner);
                return ret;
            }
            return true;
        }

        private void msgNoElement_OnElementValueChanged(object sender, EventArgs e)
        {
            // Any number edit is reported to the owning list.
            this.Call_OnListValueChanged();
        }

        private void bitNoElement_OnElementValueChanged(object sender, EventArgs e)
        {
            this.Call_OnListValueChanged();
        }

        public override void LoadValues()
        {
            base.LoadValues();

            // Runs after the base load so row visibility and spin range match the current modes.
            this.UpdateElements();
        }

        protected override void Define()
        {
            // Must run after the subclass has created bitNoElement and msgNoElement, since the
            // lines below dereference both.
            base.Define();

            this.msgNoElement.OnGetValueFromObj = MsgNo_OnGetValueFromObj;

            this.bitNoElement.OnElementValueChanged += bitNoElement_OnElementValueChanged;
            this.msgNoElement.OnElementValueChanged += msgNoElement_OnElementValueChanged;

            this.bitNoElement.VerifyExec = VerifyBitNumber;
            this.msgNoElement.VerifyExec = VerifyMessageNumber;
        }

        public override void Save()
        {
            // In bit mode the combo saves itself. In message mode the shown value is converted
            // back to its unsigned pattern and written as a Long under msgNoElement.DispID at this
            // entry's Index.
            if (IsBitMode)
            {
                this.bitNoElement.SaveElementValue(this.ObjDef);
            }
            else
            {
                uint value = 0;

                if (AssociatedTagDataType == TagDataType.INT)
                {
                    // Example: shown -1 gives Int16 -1, then 65535 as ushort, stored as int 65535.
                    value = (ushort)Convert.ToInt16(this.msgNoElement.Value);
                }
                else if (AssociatedTagDataType == TagDataType.DINT)
                {
                    // Example: shown -1 gives 4294967295, which the int cast at the write stores
                    // as -1.
                    value = (uint)Convert.ToInt32(this.msgNoElement.Value);
                }
                else
                {
                    if (!this.IsBitMode)
                    {
                        if (AssociatedTagDataType == TagDataType.BCD ||
                            AssociatedTagDataType == TagDataType.DINT_BCD)
                        {
                            // Reverses the UIntToBCD conversion applied for display in
                            // MsgNo_OnGetValueFromObj.
                            value = ManagedLibrary.BCDToUInt((uint)this.msgNoElement.Value);
                        }
                        else
                        {
                            value = (uint)this.msgNoElement.Value;  //オーバーフロー注意
                        }
                    }
                }
                this.ObjDef.SetProperty_Long(this.msgNoElement.DispID, (int)value, this.Index, true);
            }
        }
        /// <summary> 设定值取得 </summary>
        public uint GetNumberDirect()
        {
            if (IsBitMode)
            {
                return (uint)this.bitNoElement.GetValue(this.ObjDef);
            }
            else
            {
                // The stored int is reinterpreted as uint, e.g. -1 reads as 4294967295.
                return (uint)this.ObjDef.GetProperty_Long(this.msgNoElement.DispID, this.msgNoElement.Index);
            }

        }
    }
}
