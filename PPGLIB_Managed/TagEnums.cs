using System;

namespace PPGLIB_Managed
{
    /// <summary>
    /// Tag data type codes (the int that ManagedLibrary.GetTagDataTypeFromID returns). The parts
    /// name the same codes under several names; each name is a member with the code it stands for.
    /// </summary>
    public enum TagDataType
    {
        Discrete = 0,
        BCD16 = 1,
        BCD32 = 2,
        Signed16 = 3,
        Signed32 = 4,
        Unsigned16 = 5,
        Unsigned32 = 6,
        Float32 = 7,
        Ascii = 8,
        /// <summary>Number of tag data types.</summary>
        MaxCount = 9,

        /// <summary>No tag, or a tag whose type is not known.</summary>
        TAG_DATA_TYPE_NOT_SETTING = -1,
        Unknown = TAG_DATA_TYPE_NOT_SETTING,
        INVALID_TAG_DATA_TYPE = TAG_DATA_TYPE_NOT_SETTING,
        DD = TAG_DATA_TYPE_NOT_SETTING,

        /// <summary>Filter values that are no tag's type.</summary>
        ALL = 10,
        Number = 11,
        UNTYPED = 12,
        BYTE = 13,
        SBYTE = 14,
        NONE_WRITE = 15,

        Bool = Discrete,
        BCD = BCD16, TYPE_BCD16 = BCD16, TAG_DATA_TYPE_BCD_WORD = BCD16, BCD4 = BCD16,
        BCD_LONG = BCD32, TYPE_BCD32 = BCD32, DoubleBCD = BCD32, DINT_BCD = BCD32, TAG_DATA_TYPE_BCD_DWORD = BCD32, BCD8 = BCD32,
        INT16 = Signed16, Int16 = Signed16, INT = Signed16, SINT = Signed16, TYPE_INT16 = Signed16, TAG_DATA_TYPE_SIGNED_INT = Signed16, Integer = Signed16,
        DINT = Signed32, Int32 = Signed32, TYPE_INT32 = Signed32, LONG = Signed32, DATATYPE_LONG = Signed32, TAG_DATA_TYPE_SIGNED_LONG = Signed32, DoubleInteger = Signed32,
        UINT16 = Unsigned16, UINT = Unsigned16, TYPE_UINT16 = Unsigned16, Word = Unsigned16, TAG_DATA_TYPE_BYTE = Unsigned16, Libtag = Unsigned16,
        UInt32 = Unsigned32, UDINT = Unsigned32, TYPE_UINT32 = Unsigned32, DWORD = Unsigned32, DoubleWord = Unsigned32, TAG_DATA_TYPE_LONG = Unsigned32,
        Float = Float32, Real = Float32, REAL = Float32, TAG_FLOAT = Float32, TAG_DATA_TYPE_FLOAT = Float32,
        STR = Ascii,
    }

    /// <summary>
    /// int constants of the tag data type codes (the same codes as TagDataType).
    /// </summary>
    public static class TagDataTypes
    {
        public const int Discrete = (int)TagDataType.Discrete;
        public const int Binary16 = (int)TagDataType.BCD16;
        public const int Binary32 = (int)TagDataType.BCD32;
        public const int Signed16 = (int)TagDataType.Signed16;
        public const int Signed32 = (int)TagDataType.Signed32;
        public const int Unsigned16 = (int)TagDataType.Unsigned16;
        public const int Unsigned32 = (int)TagDataType.Unsigned32;
        public const int Float32 = (int)TagDataType.Float32;
        public const int Ascii = (int)TagDataType.Ascii;
    }

    /// <summary>
    /// Tag groups by data type (bit flags): a filter of the tags an entry accepts. A tag belongs to
    /// the group of its data type (TagManage.GetTagGroupFromTagDataType); system tags are offered
    /// only where the filter holds SYSTEM.
    /// </summary>
    [Flags]
    public enum TagGroup
    {
        DIGITAL = 0x01,
        WORD = 0x02,
        DOUBLEWORD = 0x04,
        FLOAT = 0x08,
        STRING = 0x10,
        SYSTEM = 0x20,
        ANALOG = WORD | DOUBLEWORD | FLOAT,
        ALL = DIGITAL | ANALOG | STRING | SYSTEM,

        TAGGROUP_BIT = DIGITAL, DVA_TAGGROUP_BOOL = DIGITAL, ControlTag = DIGITAL, User = DIGITAL, Project = DIGITAL,
        WordState = WORD,
        DoubleWordState = DOUBLEWORD, TAG_GROUP_DOUBLE = DOUBLEWORD, Param_DintData = DOUBLEWORD, DoubleWordConst = WORD | DOUBLEWORD,
        TAG_GROUP_CONSTANT = WORD | DOUBLEWORD,
        Param_RealData = FLOAT,
        TAGGROUP_STRING = STRING, Param_WString = STRING,
        TAG_GROUP_SYSTEM = SYSTEM,
        Numeric = ANALOG, TAG_GROUP_ANALOG = ANALOG, TAGGROUP_NUMERICAL = ANALOG, TAG_GROUP_VALUE = ANALOG, MultiData = ANALOG,
        TAG_GROUP_UNSPECIFIED = ANALOG, Animation = ANALOG, Param_InputData = ANALOG, Param_ProcessData = ANALOG, Param_SignedData = ANALOG,
        All = ALL, All_Tags = ALL, TAG_GROUPALL = ALL, DVA_TAGGROUP_ALL = ALL, ANY_EX = ALL,
        StateSystem = ALL,
        STANDERDTAG = ALL & ~SYSTEM,
    }

    /// <summary>
    /// Tag IO types (bit flags). A tag's own IO type (TagManage.GetTagIOType) says what the panel
    /// may do with it: Input (read), Output (write), NONIO (an internal tag, on no device), System
    /// (a system tag). An entry's filter accepts a tag when they share a bit.
    /// </summary>
    [Flags]
    public enum TagIOType
    {
        Input = 0x01,
        Output = 0x02,
        NONIO = 0x04,
        System = 0x08,
        IN_OUT = Input | Output,
        ALL = Input | Output | NONIO | System,

        INPUT = Input, TAG_IO_INPUT = Input, Read = Input, READ_ONLY = Input, TAG_IO_TYPE_INPUTONLY = Input, bit_input = Input,
        TAGIOTYPE_MONITORING = Input, TAG_IO_TYPE_NUMERIC = Input,
        OUTPUT = Output, OutputOnly = Output, Write = Output, DVA_TAGIOTYPE_OUTPUT = Output, TAGIOTYPE_CONTROL = Output, LINEMAIN_SETTAG = Output,
        InputOutput = IN_OUT, IO = IN_OUT, CompleteIO = IN_OUT, ReadWrite = IN_OUT,
        System_RW = System | Output,
        INT = IN_OUT | NONIO,
        All = ALL,
    }
}
