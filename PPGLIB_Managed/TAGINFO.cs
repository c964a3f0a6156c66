namespace PPGLIB_Managed
{
    /// <summary>
    /// A tag of the tag database. Device 0 holds the system tags and device 1 the internal tags;
    /// a controller tag's address is its memory type and address (PLCAddress).
    /// </summary>
    public class TAGINFO
    {
        public short TagID { get; set; }
        public string TagName { get; set; }
        public short DeviceID { get; set; }
        public int Protocol { get; set; }
        public int DataType { get; set; }
        public int DataCount { get; set; }
        public string MemoryType { get; set; }
        public string Address { get; set; }
        public int Bit { get; set; }
        public int Flag { get; set; }
        public int Retentive { get; set; }
        public int ArrayStart { get; set; }
        public int ArrayEnd { get; set; }

        public TAGINFO()
        {
            TagName = MemoryType = Address = "";
        }

        public bool IsSystemTag
        {
            get { return DeviceID == 0; }
        }

        public string PLCAddress
        {
            get { return MemoryType + Address; }
        }
    }

    /// <summary>
    /// A device of the tag database (0: system, 1: internal, 2 on: controllers).
    /// </summary>
    public class TagDB_DeviceInfo
    {
        public short DeviceID { get; set; }
        public string DeviceName { get; set; }
        public int Protocol { get; set; }

        public TagDB_DeviceInfo()
        {
            DeviceName = "";
        }

        //コントローラーでない (システム・内部タグの) デバイス
        public bool IsInternal
        {
            get { return DeviceID <= 1; }
        }

        public override string ToString()
        {
            return DeviceName;
        }
    }
}
