using System;
using System.Linq;
using System.Text;

namespace Manage_ImportExport
{
    public partial class DomoreImport
    {
        /// <summary>
        /// One nickname row converted into a tag for the operator panel output file.
        /// </summary>
        protected class DomoreElement
        {
            public enum DataTypeEnum
            {
                ERROR = 0,

                DISCRETE,

                UNSIGNED_INT_8,
                UNSIGNED_INT_16,

                SIGNED_INT_8,
                SIGNED_INT_16,
                SIGNED_INT_32,

                FLOATING_PT_32,

                STRING
            }

            public string Nickname { get; set; }
            public string Element { get; set; }
            public bool IsReadOnly { get; set; }
            public string TextDataType { get; set; }
            /// <summary>
            /// The match is exact and case-sensitive. Any unknown text maps to ERROR, and
            /// GetInstance rejects that.
            /// </summary>
            public DataTypeEnum DataType
            {
                get
                {
                    if (TextDataType == null) return DataTypeEnum.ERROR;

                    if (String.Compare(TextDataType, "DISCRETE") == 0) return DataTypeEnum.DISCRETE;
                    if (String.Compare(TextDataType, "UNSIGNED_INT_8") == 0 )  return DataTypeEnum.UNSIGNED_INT_8;
                    if (String.Compare(TextDataType, "UNSIGNED_INT_16") == 0 )  return DataTypeEnum.UNSIGNED_INT_16;
                    if (String.Compare(TextDataType, "SIGNED_INT_8") == 0 ) return DataTypeEnum.SIGNED_INT_8;
                    if (String.Compare(TextDataType, "SIGNED_INT_16") == 0 ) return DataTypeEnum.SIGNED_INT_16;
                    if (String.Compare(TextDataType, "SIGNED_INT_32") == 0 ) return DataTypeEnum.SIGNED_INT_32;
                    if (String.Compare(TextDataType, "FLOATING_PT_32") == 0 ) return DataTypeEnum.FLOATING_PT_32;
                    if (String.Compare(TextDataType, "STRING") == 0 ) return DataTypeEnum.STRING;

                    return DataTypeEnum.ERROR;
                }
            }

            /// <summary>
            /// 8-bit types are widened to their 16-bit names in the output. An ERROR type gives an
            /// empty string.
            /// </summary>
            public string CmoreDataTypeString
            {
                get
                {
                    switch (DataType)
                    {
                        case DataTypeEnum.DISCRETE: return "Discrete";
                        
                        case DataTypeEnum.UNSIGNED_INT_8: return "Unsigned_int_16";
                        case DataTypeEnum.UNSIGNED_INT_16: return "Unsigned_int_16";
                        
                        case DataTypeEnum.SIGNED_INT_8: return "Signed_int_16";
                        case DataTypeEnum.SIGNED_INT_16: return "Signed_int_16";
                        case DataTypeEnum.SIGNED_INT_32: return "Signed_int_32";
                        
                        case DataTypeEnum.FLOATING_PT_32: return "Floating_PT_32";

                        case DataTypeEnum.STRING: return "Ascii_String";
                    }
                    return "";
                }
            }

            /// <summary>
            /// The short prefix goes in front of Element to form the address. The "_R" suffix marks
            /// a read-only field, for example "UI16_R" for a read-only UNSIGNED_INT_16.
            /// </summary>
            public string DataTypeShort
            {
                get
                {
                    string retVal = "";
                    if (TextDataType == null) retVal = "";

                    if (String.Compare(TextDataType, "DISCRETE") == 0) retVal = "DISC";
                    if (String.Compare(TextDataType, "UNSIGNED_INT_8") == 0) retVal = "UI8";
                    if (String.Compare(TextDataType, "UNSIGNED_INT_16") == 0) retVal = "UI16";
                    if (String.Compare(TextDataType, "SIGNED_INT_8") == 0) retVal = "SI8";
                    if (String.Compare(TextDataType, "SIGNED_INT_16") == 0) retVal = "SI16";
                    if (String.Compare(TextDataType, "SIGNED_INT_32") == 0) retVal = "SI32";
                    if (String.Compare(TextDataType, "FLOATING_PT_32") == 0) retVal = "FLOAT";
                    if (String.Compare(TextDataType, "STRING") == 0) retVal = "ASCII";

                    if (retVal.Length > 0 && IsReadOnly == true) retVal = retVal + "_R";

                    return retVal;
                }
            }

            public string StringSize { get; set; }

            /// <summary>
            /// Non-string types always report 1. String sizes are limited to the range 0 to 128,
            /// and text that is not a number gives 0, which GetInstance treats as invalid.
            /// </summary>
            public int Characters
            {
                get
                {
                    if (DataType != DataTypeEnum.STRING) return 1;
                    if (StringSize == null) return 0;

                    try
                    {
                        int retVal = Convert.ToInt32(StringSize);
                        if (retVal > 128) retVal = 128;
                        if (retVal <= 0) retVal = 0;
                        return retVal;
                    }
                    catch
                    {
                        return 0;
                    }
                }
            }

            /// <summary>
            /// Writes nine quoted fields with a trailing comma and a "\n" line end. Commas or
            /// quotes inside the nickname are not escaped. The x and y arguments are not used.
            /// </summary>
            protected string OutputLine(int protocolID, string deviceName, int x, int y)
            {
                // Generate the CSV-Output line
                StringBuilder sb = new StringBuilder();

                sb.Append("\"");
                sb.Append(protocolID.ToString());
                sb.Append("\",\"");

                sb.Append(deviceName);
                sb.Append("\",\"");

                sb.Append(Nickname);
                sb.Append("\",\"");

                sb.Append(CmoreDataTypeString);
                sb.Append("\",\"");

                sb.Append(Characters.ToString());
                sb.Append("\",\"");

                sb.Append("FALSE"); //Don't Mark as Header
                sb.Append("\",\"");

                string addressWithId = "";
                addressWithId = DataTypeShort + Element;
                sb.Append(addressWithId);
                sb.Append("\",\"");

                sb.Append("0");
                sb.Append("\",\"");

                sb.Append("0");
                sb.Append("\",\n");

                return sb.ToString();
            }

            public string Output(int protocolID, string deviceName, int arrayMax)
            {
                StringBuilder sb = new StringBuilder();

                sb.Append(OutputLine(protocolID, deviceName, -1, -1));
                
                return sb.ToString();
            }
            /// <summary>
            /// Parses a row of the form nickname, type, element, description, offset. It returns
            /// null and sets unsupportInfo when the type is unknown or the string size cannot be
            /// found.
            /// </summary>
            public static DomoreElement GetInstance(string line, out DomoreUnsupportInfo unsupportInfo)
            {
                unsupportInfo = null;
                //This csv has changed format toward the end
                //We are now able to use 3 fields for all existing lines
                // nickname, "Text Datatype", element

                //HOWEVER, we need a special case for Strings
                // nickname, "String[4-128]", element
                /*
                Parse Line Format
                Nickname,<data type>,<element(machine address)>,Description,Offset

                Details of Fields in the cvs format for Field_1 (actually this is column header name for a row).
                Nickname This field holds a label that will be assigned to tag.
                If Nicknames are not used in the Schemas Definition, this field will be empty.
                If blank and it will be replaced with the name in the field for the element.

                Data Type Each tag will have a data type with defines access to the memory and
                the usage of the tag. Some of the data types only need one line of data, and some use up to three lines.
                */

                //break the line into tokens
                string[] tokens =  line.Split(new char[]{','});

                string nickname = tokens[0];
                string textDataType = tokens[1];
                string element = tokens[2];
                string description = tokens[3];
                string offset = tokens[4];
                
                //Use the constructors to set the datatype
                DomoreElement domoreElement = new DomoreElement();
                domoreElement.Nickname = nickname;
                domoreElement.Element = element;

                //Take theis opportunity to name it if it doesnt have a nickname
                //These are the ones we are able to translate directly
                if (domoreElement.Nickname == "") domoreElement.Nickname = domoreElement.Element;

                domoreElement.IsReadOnly = false;

                {
                    //Test for Readonly value
                    //We always expect a HeapName.FieldName which is a stupid Do-more convention
                    int nameDivider = element.IndexOf(".");
                    // A dot at index 0 is skipped. The upper bound is always true, so a trailing
                    // dot still gives an empty field name, and that empty name simply finds no
                    // match.
                    if (0 < nameDivider && nameDivider < element.Length) //This excludes not found, and divider at the ends
                    {
                        string fieldName = element.Substring(nameDivider + 1, element.Length - (nameDivider + 1));
                        // The offset column holds the heap name that is used as the lookup key.
                        bool isReadOnly = DomoreHeapItems.IsReadOnly(offset, fieldName);

                        domoreElement.IsReadOnly = isReadOnly; //By default there is no readonly flag
                    }
                }


                // Test for ASCII, this in its own case, we do not have a general handling because the datatype is not just one word
                if (textDataType.StartsWith("STRING") == true)
                {
                    domoreElement.TextDataType = DomoreElement.DataTypeEnum.STRING.ToString();


                    //Check if if format is not, STRING in tokenString, but STRING[4][128], string formatting
                    //Find the Ics
                    int startIx = textDataType.IndexOf("[");
                    int endIx = textDataType.IndexOf("]");

                    // Handles an inline size. For example, "STRING[64]" gives a StringSize of "64"
                    // and changes Element to "[64]" followed by the original element.
                    if (startIx > 0 && endIx > 0 && startIx + 1 < endIx && textDataType.EndsWith("]"))
                    {
                        domoreElement.StringSize = textDataType.Substring(textDataType.IndexOf("[") + 1, textDataType.IndexOf("]") - textDataType.IndexOf("[") - 1);

                        //Replace the string element with the defined array size
                        domoreElement.Element = textDataType.Substring(textDataType.IndexOf("["), (textDataType.IndexOf("]") - textDataType.IndexOf("[")) + 1) + domoreElement.Element;
                    }
                    else
                    {
                        int strLen = 0;
                        // Without an inline size, the length comes from the heap item's schema
                        // type, for example "STRING32" gives 32.
                        bool gotStringSize = DomoreHeapItems.GetStringSize(offset, ref strLen);
                        if (gotStringSize == true)
                        {
                            domoreElement.StringSize = strLen.ToString();

                            //Replace the string element with the defined array size
                            domoreElement.Element = "[" + strLen.ToString() + "]" + domoreElement.Element;
                        }
                        else
                        {
                            // At this point StringSize is still null, so the message starts with
                            // empty text.
                            unsupportInfo = new DomoreUnsupportInfo(domoreElement.Nickname, "Format", domoreElement.StringSize + " Range: [4] to [896] (Multiples of 4)");
                            return null;
                        }
                    }
                }
                else
                {
                    domoreElement.TextDataType = textDataType;
                }

                // A string element whose size came out as 0 is rejected here as well.
                if (domoreElement.DataType == DataTypeEnum.ERROR)
                {
                    unsupportInfo = new DomoreUnsupportInfo(domoreElement.Nickname, "DataType", domoreElement.TextDataType + " is not supported.");
                    return null;
                }
                else if (domoreElement.DataType == DataTypeEnum.STRING && domoreElement.Characters == 0)
                {
                    unsupportInfo = new DomoreUnsupportInfo(domoreElement.Nickname, "StringSize", domoreElement.StringSize + " is invalid value.");
                    return null;
                }

                return domoreElement;
            }
        }
    }
}
