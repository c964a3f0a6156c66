/*
 * Looks up the current project's tags by name or id, turns them into TAGINFO records, checks them
 * against tag groups and IO types, and gives the numeric range and BCD conversion for tag data
 * types. A missing tag gives -1, an empty string or null depending on the lookup. TagCheck, and
 * GetTagInfoFromID with showError, show errors 110 to 113 through ErrorMessageBox_OK.
 * TagCheck_WithoutErrorMsg tests existence, then group, then IO type, and reports only the first
 * failure. TagMinValue and TagMaxValue feed IsRangeNumeric, and their static forms can be called
 * without an instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Editor;
using PPGLIB_CLI;

namespace PPGLIB_Managed
{
    //タグ
    public partial class ManagedLibrary
    {
        //エラー番号 (PPG Error)
        private const short ERROR_TAG_NOT_SET = 110;
        private const short ERROR_TAG_NOT_FOUND = 111;
        private const short ERROR_TAG_DATATYPE = 112;
        private const short ERROR_TAG_IOTYPE = 113;

        //浮動小数点の入力範囲 (decimal で扱える大きさ)
        private const double FLOAT_LIMIT = 1E+28;

        /// <summary>
        /// The index is the data type number read by GetTagDataTypeName, so 7 gives "Floating PT
        /// 32".
        /// </summary>
        private static readonly string[] TagDataTypeNames =
        {
            "Discrete", "BCD int 16", "BCD int 32", "Signed int 16", "Signed int 32",
            "Unsigned int 16", "Unsigned int 32", "Floating PT 32", "Ascii String",
        };

        //タグ情報を更新する
        public void GetTagInfo()
        {
            EditorApp.Current.Tags.Reload();
        }

        //タグ番号 (無ければ -1)
        public short GetTagIDFromName(string tagName)
        {
            Tag tag = EditorApp.Current.Tags.Find(tagName);
            // A missing tag gives -1 rather than a valid id.
            return tag != null ? tag.TagID : (short)-1;
        }

        //タグ名 (無ければ空)
        public string GetTagNameFromID(short tagID)
        {
            Tag tag = EditorApp.Current.Tags.Find(tagID);
            return tag != null ? tag.TagName : "";
        }

        //タグ情報 (無ければ null)
        public TAGINFO GetTagInfoFromID(short tagID)
        {
            return GetTagInfoFromID(tagID, false);
        }

        //タグ情報 (無ければ null、showError ならエラーを表示する)
        public TAGINFO GetTagInfoFromID(short tagID, bool showError)
        {
            Tag tag = EditorApp.Current.Tags.Find(tagID);
            if (tag == null)
            {
                if (showError)
                    ErrorMessageBox_OK(ERROR_TAG_NOT_FOUND);
                return null;
            }
            // A new TAGINFO is built on each call, so changing it does not change the tag.
            return MakeTagInfo(tag);
        }

        static internal TAGINFO MakeTagInfo(Tag tag)
        {
            // When the tag's device is not found, Protocol is 0.
            Device device = EditorApp.Current.Tags.FindDevice(tag.DeviceID);
            return new TAGINFO
            {
                TagID = tag.TagID,
                TagName = tag.TagName,
                DeviceID = tag.DeviceID,
                Protocol = device != null ? device.Protocol : 0,
                DataType = tag.DataType,
                DataCount = tag.DataCount,
                MemoryType = tag.MemoryType,
                Address = tag.Address,
                Bit = tag.Bit,
                Flag = tag.Flag,
                Retentive = tag.Retentive,
                ArrayStart = tag.ArrayStart,
                ArrayEnd = tag.ArrayEnd,
            };
        }

        //タグのデータ型 (無ければ TAG_DATA_TYPE_NOT_SETTING)
        public int GetTagDataTypeFromID(short tagID)
        {
            Tag tag = EditorApp.Current.Tags.Find(tagID);
            return tag != null ? tag.DataType : (int)TagDataType.TAG_DATA_TYPE_NOT_SETTING;
        }

        //データ型の名称
        public string GetTagDataTypeName(int dataType)
        {
            // A negative number or one at or past the table's length gives an empty string.
            return 0 <= dataType && dataType < TagDataTypeNames.Length ? TagDataTypeNames[dataType] : "";
        }

        #region range

        static public double TagMinValue_Static(TagDataType dataType)
        {
            switch (dataType)
            {
                // These cases fall through and share the minimum 0.
                case TagDataType.Discrete:
                case TagDataType.BCD16:
                case TagDataType.BCD32:
                case TagDataType.Unsigned16:
                case TagDataType.Unsigned32:
                    return 0;
                case TagDataType.Signed16:
                    return short.MinValue;
                case TagDataType.Float32:
                    return -FLOAT_LIMIT;
                // The default covers Signed32 and any other value, giving the int range.
                default:
                    return int.MinValue;
            }
        }

        static public double TagMaxValue_Static(TagDataType dataType)
        {
            switch (dataType)
            {
                case TagDataType.Discrete:
                    return 1;
                case TagDataType.BCD16:
                    // BCD limits are all-nines digits: four for 16 bits, eight for 32 bits.
                    return 9999;
                case TagDataType.BCD32:
                    return 99999999;
                case TagDataType.Signed16:
                    return short.MaxValue;
                case TagDataType.Unsigned16:
                    return ushort.MaxValue;
                case TagDataType.Unsigned32:
                    return uint.MaxValue;
                case TagDataType.Float32:
                    return FLOAT_LIMIT;
                default:
                    return int.MaxValue;
            }
        }

        public double TagMinValue(TagDataType dataType)
        {
            return TagMinValue_Static(dataType);
        }

        public double TagMaxValue(TagDataType dataType)
        {
            return TagMaxValue_Static(dataType);
        }

        //値がデータ型の範囲内か
        public bool IsRangeNumeric(TagDataType dataType, double value)
        {
            // Both ends are inclusive; for example Signed16 accepts -32768 to 32767 and rejects
            // 32768, and NaN fails both tests.
            return TagMinValue(dataType) <= value && value <= TagMaxValue(dataType);
        }

        //BCDを数値に (例: 0x1234 → 1234)
        static public uint BCDToUInt(uint bcd)
        {
            uint result = 0;
            // Each nibble is read as one decimal digit: 0x1234 gives 4 + 3×10 + 2×100 + 1×1000 =
            // 1234. Nibbles above 9 are not rejected, so 0xA gives 10.
            for (uint scale = 1; bcd != 0; bcd >>= 4, scale *= 10)
                result += (bcd & 0xF) * scale;
            return result;
        }

        //数値をBCDに (例: 1234 → 0x1234)
        static public uint UIntToBCD(uint number)
        {
            uint result = 0;
            // Each decimal digit goes into the next nibble: 1234 gives 4, 3<<4, 2<<8 and 1<<12,
            // which is 0x1234; 0 gives 0.
            for (int shift = 0; number != 0; number /= 10, shift += 4)
                result |= (number % 10) << shift;
            return result;
        }

        #endregion

        #region check

        public bool CompareTagDataType(TAGINFO tagInfo, TagGroup group)
        {
            return TagManage.CompareTagDataType(tagInfo, group);
        }

        public bool CompareTagIOType(TAGINFO tagInfo, TagIOType ioType)
        {
            return TagManage.CompareTagIOType(tagInfo, ioType);
        }

        //タグが未設定のエラーを表示する (dispID のプロパティ)
        public void TagCheck(ushort dispID)
        {
            // dispID is not used; the same error 110 is shown every time.
            ErrorMessageBox_OK(ERROR_TAG_NOT_SET);
        }

        //タグがグループ・IOタイプに合うか (合わなければエラーを表示する)
        public bool TagCheck(short tagID, TagGroup selectableTagGroup, TagIOType selectableTagIOType)
        {
            int error = TagCheck_WithoutErrorMsg(tagID, selectableTagGroup, selectableTagIOType);
            if (error != 0)
            {
                // The error number returned as int is narrowed to short for the message box.
                ErrorMessageBox_OK((short)error);
                return false;
            }
            return true;
        }

        //タグがグループ・IOタイプに合うか (0: 合う、それ以外: エラー番号)
        public int TagCheck_WithoutErrorMsg(short tagID, TagGroup selectableTagGroup, TagIOType selectableTagIOType)
        {
            TAGINFO tagInfo = GetTagInfoFromID(tagID);
            if (tagInfo == null)
                return ERROR_TAG_NOT_FOUND;
            // Group membership is tested with IsGroupTag, not with CompareTagDataType.
            if (!TagManage.IsGroupTag(tagInfo, selectableTagGroup))
                return ERROR_TAG_DATATYPE;
            if (!TagManage.CompareTagIOType(tagInfo, selectableTagIOType))
                return ERROR_TAG_IOTYPE;
            return 0;
        }

        #endregion

        #region tag database dialogs

        //タグ名DBを呼び出す (dataInfo のタグだけを選べる)
        public bool CallTagNameDB(bool select, short dataInfo, ref short newTag, IWin32Window owner)
        {
            // A TAGINFO is built for every tag just to filter by dataInfo. newTag goes in as the
            // starting choice and comes back as the chosen id.
            List<Tag> tags = EditorApp.Current.Tags.Tags.Where(tag => TagManage.IsDataInfoTag(MakeTagInfo(tag), dataInfo)).ToList();
            newTag = EditorDialogs.ShowTagBrowser(tags, newTag, owner);
            // Only a positive id counts as a choice.
            return newTag > 0;
        }

        //パネルマネージャー (デバイスの追加)
        public void CallPanelManager()
        {
            EditorDialogs.ShowPanelManager(Win32Window);
        }

        //プロトコル情報
        public bool EZH_GetProtocolInfo(int protocol, ref PLCProtocol_CLI cliInfo)
        {
            Protocol found = Protocols.Find(protocol);
            if (found == null)
                return false;
            // The protocol ID is narrowed to short for the CLI record.
            cliInfo.nProtocolID = (short)found.ID;
            cliInfo.strName = found.Name;
            cliInfo.nNodeMin = found.NodeMin;
            cliInfo.nNodeMax = found.NodeMax;
            cliInfo.bEthernet = found.Ethernet ? 1 : 0;
            // The memory list is cleared first, so it holds only this protocol's memories; a
            // read-only memory gets access type 0, any other gets 1.
            cliInfo.PLCMemList.Clear();
            foreach (Memory memory in found.Memories)
            {
                cliInfo.PLCMemList.Add(new PLCMem_CLI
                {
                    strMemoryType = memory.Type,
                    nAccessType = (byte)(memory.ReadOnly ? 0 : 1),
                    nBase = (byte)memory.Base,
                    nAddrMin = memory.Min,
                    nAddrMax = memory.Max,
                    bNickname = memory.Named ? 1 : 0,
                });
            }
            return true;
        }

        #endregion

        #region define string

        static public string MakeTagGroupString(TagGroup group)
        {
            // Two-digit uppercase hex: for example 10 gives "0A" and 255 gives "FF"; larger values
            // give more digits.
            return ((int)group).ToString("X2");
        }

        static public string MakeTagIOTypeString(TagIOType ioType)
        {
            return ((int)ioType).ToString("X2");
        }

        #endregion
    }
}
