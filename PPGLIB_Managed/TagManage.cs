/*
 * Keeps a session list of tags filtered by a packed group and IO-type mask, lets callers add or
 * overwrite tags in it, and sends only the written ones to the editor's tag store on Commit.
 * Reload rebuilds _tagList from the editor's tags through IsDataInfoTag and drops pending writes.
 * WriteTag updates both _tagList and _written, and Commit copies _written into editor Tag objects,
 * clears it and marks the tag database modified. The static rules below map data types to groups
 * and tags to IO types, then test a tag against the packed mask.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Linq;
using Editor;

namespace PPGLIB_Managed
{
    /// <summary>
    /// A session on the tag database: Reload takes the tags of the session's groups and IO types
    /// (ioMask, see GetDataInfo), WriteTag adds or overwrites tags in the session, and Commit hands
    /// them to the editor, which writes them to the project database.
    /// </summary>
    public class TagManage : IDisposable
    {
        private ManagedLibrary _manageLIB;
        /// <summary>
        /// Packed mask from GetDataInfo, with the group in the low byte and the IO type in the high
        /// byte. The parameterless constructor leaves it 0, and group 0 matches no tag, so Reload
        /// then yields an empty list.
        /// </summary>
        private short _dataInfo;
        private List<TAGINFO> _tagList = new List<TAGINFO>();
        /// <summary>
        /// Tags written since the last Reload or Commit, keyed by ID so a later write of the same
        /// ID replaces the earlier one. Only these reach the editor on Commit.
        /// </summary>
        private Dictionary<short, TAGINFO> _written = new Dictionary<short, TAGINFO>();

        //タグ番号の最大
        static public short MAX_TAG
        {
            get { return 30000; }
        }

        public TagManage()
        {
        }

        public TagManage(ManagedLibrary manageLIB, bool reserved, short ioMask, int reserved2)
        {
            _manageLIB = manageLIB;
            _dataInfo = ioMask;
        }

        public void Dispose()
        {
            Close();
        }

        public void Close()
        {
            _tagList.Clear();
            _written.Clear();
        }

        public void Reload()
        {
            // Replaces the session list outright, so uncommitted WriteTag changes are lost here
            // along with _written.
            _tagList = EditorApp.Current.Tags.Tags.Select(ManagedLibrary.MakeTagInfo).Where(tag => IsDataInfoTag(tag, _dataInfo)).ToList();
            _written.Clear();
        }

        //セッションにタグを追加する (同じ番号のタグは上書き)
        public bool WriteTag(TAGINFO tagInfo, bool reserved, bool reserved2)
        {
            // IDs outside 1 to MAX_TAG (30000) and empty names are refused with false and leave
            // the session unchanged.
            if (tagInfo.TagID <= 0 || MAX_TAG < tagInfo.TagID || tagInfo.TagName.Length == 0)
                return false;
            // Removing first keeps one entry per ID in _tagList. Names are not checked against
            // other tags here.
            _tagList.RemoveAll(tag => tag.TagID == tagInfo.TagID);
            _tagList.Add(tagInfo);
            _written[tagInfo.TagID] = tagInfo;
            return true;
        }

        public void Commit()
        {
            // Each written TAGINFO is copied field by field into an editor Tag; Protocol is not
            // among the copied fields.
            EditorApp.Current.Tags.Write(_written.Values.Select(tag => new Tag
            {
                TagID = tag.TagID,
                TagName = tag.TagName,
                DeviceID = tag.DeviceID,
                DataType = tag.DataType,
                DataCount = tag.DataCount,
                MemoryType = tag.MemoryType,
                Address = tag.Address,
                Bit = tag.Bit,
                Flag = tag.Flag,
                Retentive = tag.Retentive,
                ArrayStart = tag.ArrayStart,
                ArrayEnd = tag.ArrayEnd,
            }).ToList(), new short[0]);
            // Once cleared, a second Commit with no new writes sends an empty list.
            _written.Clear();
            EditorApp.SetModified((int)ManagedLibrary.ModifiedFlags.TagDB, true, true);
        }

        //セッションに同じ名前のタグがあるか (大文字・小文字を区別しない)
        public bool FindTagName(string tagName, int reserved)
        {
            // Also asks the editor's store, so a name held by a tag that _dataInfo filtered out of
            // the session still counts as taken.
            return _tagList.Any(tag => string.Compare(tag.TagName, tagName, true) == 0)
                || EditorApp.Current.Tags.Find(tagName) != null;
        }

        //セッションのタグ (名前で、大文字・小文字を区別しない。無ければ null)
        public TAGINFO FindTag(string tagName)
        {
            // Unlike FindTagName, only the session list is searched, so tags outside the session's
            // mask give null.
            return _tagList.FirstOrDefault(tag => string.Compare(tag.TagName, tagName, true) == 0);
        }

        //空いているタグ番号 (無ければ -1)
        public short GetNewTagID()
        {
            // IDs from the session and from the editor's store both count as used, covering
            // uncommitted writes and filtered-out tags. With IDs 1, 2 and 4 used, the loop returns
            // 3.
            HashSet<short> used = new HashSet<short>(_tagList.Select(tag => tag.TagID).Concat(EditorApp.Current.Tags.Tags.Select(tag => tag.TagID)));
            for (short id = 1; id <= MAX_TAG; id++)
            {
                if (!used.Contains(id))
                    return id;
            }
            return -1;
        }

        public void FindDeviceInfo(short deviceID, ref TagDB_DeviceInfo deviceInfo)
        {
            // When no device has this ID, deviceInfo keeps whatever the caller passed in.
            Device device = EditorApp.Current.Tags.FindDevice(deviceID);
            if (device != null)
            {
                deviceInfo = new TagDB_DeviceInfo { DeviceID = device.DeviceID, DeviceName = device.DeviceName, Protocol = device.Protocol };
            }
        }

        //デバイスのタグ (withSystemTags: システムタグも, usedOnly: オブジェクトが使うタグだけ, sortByName: 名前順)
        public List<TAGINFO> GetSelectedDeviceTagList(List<short> deviceList, bool withSystemTags, bool usedOnly, bool sortByName)
        {
            // Built only when usedOnly is set; null below means no filter on use.
            HashSet<short> used = usedOnly ? new HashSet<short>(EditorApp.UsedTagIDs()) : null;
            List<TAGINFO> list = _tagList.Where(tag => deviceList.Contains(tag.DeviceID) && (withSystemTags || !tag.IsSystemTag)
                && (used == null || used.Contains(tag.TagID))).ToList();
            return sortByName ? list.OrderBy(tag => tag.TagName).ToList() : list.OrderBy(tag => tag.TagID).ToList();
        }

        //デバイス一覧 (プロジェクトデータベースの Device テーブル)
        static public List<TagDB_DeviceInfo> GetDeviceList(ref OleDbConnection dbConnection, ref OleDbTransaction dbTransaction)
        {
            List<TagDB_DeviceInfo> list = new List<TagDB_DeviceInfo>();
            using (OleDbCommand command = dbConnection.CreateCommand())
            {
                // Lets the read run inside the caller's open transaction on this connection.
                command.Transaction = dbTransaction;
                command.CommandText = "SELECT [DeviceID], [DeviceName], [Protocol] FROM [Device] ORDER BY [DeviceID];";
                using (OleDbDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        list.Add(new TagDB_DeviceInfo { DeviceID = Convert.ToInt16(reader[0]), DeviceName = reader[1].ToString(), Protocol = Convert.ToInt32(reader[2]) });
                    }
                }
            }
            return list;
        }

        #region tag rules

        //グループ・IOタイプの組 (下位バイト: グループ、上位バイト: IOタイプ)
        static public short GetDataInfo(TagGroup group, TagIOType ioType)
        {
            // Example: GetDataInfo(ANALOG 0x0E, Output 0x02) gives 0x020E. Only the low byte of
            // each value is kept.
            return (short)(((int)group & 0xFF) | (((int)ioType & 0xFF) << 8));
        }

        static public short GetDataInfo(TagGroup group, int ioType)
        {
            return GetDataInfo(group, (TagIOType)ioType);
        }

        //データ型のグループ
        static public TagGroup GetTagGroupFromTagDataType(TagDataType dataType)
        {
            switch (dataType)
            {
                case TagDataType.Discrete:
                    return TagGroup.DIGITAL;
                case TagDataType.BCD16:
                case TagDataType.Signed16:
                case TagDataType.Unsigned16:
                    return TagGroup.WORD;
                case TagDataType.BCD32:
                case TagDataType.Signed32:
                case TagDataType.Unsigned32:
                    return TagGroup.DOUBLEWORD;
                case TagDataType.Float32:
                    return TagGroup.FLOAT;
                case TagDataType.Ascii:
                    return TagGroup.STRING;
                // Unknown codes, including -1 and the filter values 10 to 15, map to ALL, so such
                // a tag matches any non-zero group.
                default:
                    return TagGroup.ALL;
            }
        }

        //タグのデータ型がグループに入るか
        static public bool CompareTagDataType(TAGINFO tagInfo, TagGroup group)
        {
            // A null tag gives false; otherwise the tag's group must share at least one bit with
            // the filter.
            return tagInfo != null && (GetTagGroupFromTagDataType((TagDataType)tagInfo.DataType) & group) != 0;
        }

        //タグのIOタイプ: システムタグ System|Input、内部タグ NONIO|Input|Output、
        //コントローラーのタグはメモリが読み出し専用なら Input、それ以外は Input|Output
        static public TagIOType GetTagIOType(TAGINFO tagInfo)
        {
            if (tagInfo.IsSystemTag)
                return TagIOType.System | TagIOType.Input;
            // Device 1 holds the internal tags, which the panel can both read and write.
            if (tagInfo.DeviceID == 1)
                return TagIOType.NONIO | TagIOType.IN_OUT;
            Protocol protocol = Protocols.Find(tagInfo.Protocol);
            Memory memory = protocol != null ? protocol.Memories.FirstOrDefault(m => m.Type == tagInfo.MemoryType) : null;
            // A missing protocol or memory type is treated as read and write.
            return memory != null && memory.ReadOnly ? TagIOType.Input : TagIOType.IN_OUT;
        }

        static public bool CompareTagIOType(TAGINFO tagInfo, TagIOType ioType)
        {
            return tagInfo != null && (GetTagIOType(tagInfo) & ioType) != 0;
        }

        //タグがグループに入るか。システムタグはグループに SYSTEM があるときだけ
        static public bool IsGroupTag(TAGINFO tagInfo, TagGroup group)
        {
            // Example: a Signed16 system tag fails against WORD but passes against WORD | SYSTEM.
            return CompareTagDataType(tagInfo, group) && (!tagInfo.IsSystemTag || (group & TagGroup.SYSTEM) != 0);
        }

        //タグがグループ・IOタイプの組 (GetDataInfo) に合うか。IOタイプ 0 は制限なし
        static public bool IsDataInfoTag(TAGINFO tagInfo, short dataInfo)
        {
            TagIOType ioType = (TagIOType)((dataInfo >> 8) & 0xFF);
            // For 0x020E, the IO type is Output and the group is ANALOG. An IO byte of 0 puts no
            // limit on IO type.
            return IsGroupTag(tagInfo, (TagGroup)(dataInfo & 0xFF)) && (ioType == 0 || CompareTagIOType(tagInfo, ioType));
        }

        #endregion
    }
}
