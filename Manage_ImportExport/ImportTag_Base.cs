using System.Collections.Generic;
using System.IO;
using System.Text;
using PPGLIB_Managed;

namespace Manage_ImportExport
{
    /// <summary>
    /// Base of the tag importers from other controller software (DomoreImport and the other CSV
    /// formats, L5K/L5X, Micro800 XML). ImportExec converts the file into a tag CSV of the default
    /// format (the columns the tag export writes, no header row) for the import's device, and
    /// Manage_ImportTag imports that file. Rows that cannot be converted go to ErrorMessageList.
    /// </summary>
    public abstract class ImportTag_Base
    {
        /// <summary>
        /// The default format's data type names (the editor's names with '_' for ' '), by code.
        /// </summary>
        private static readonly string[] DataTypeNames =
        {
            "Discrete", "BCD_int_16", "BCD_int_32", "Signed_int_16", "Signed_int_32",
            "Unsigned_int_16", "Unsigned_int_32", "Floating_PT_32", "Ascii_String",
        };

        public int ProtocolID { get; private set; }
        public string DeviceName { get; private set; }
        public int ArrayMax { get; private set; }
        public List<string> ErrorMessageList { get; private set; }

        /// <summary>
        /// appendText is not used by the conversion: Manage_ImportTag appends it to the tag names
        /// when it imports the converted file, as for every format.
        /// </summary>
        protected ImportTag_Base(int protocolID, string deviceName, string appendText, int arrayMax)
        {
            ProtocolID = protocolID;
            DeviceName = deviceName;
            ArrayMax = arrayMax;
            ErrorMessageList = new List<string>();
        }

        public abstract bool ImportExec(string inputPath, string exportPath);

        #region input and output

        /// <summary>
        /// The lines of the file, or null after an error message when it cannot be read.
        /// </summary>
        protected string[] ReadLines(string inputPath)
        {
            try
            {
                return File.ReadAllLines(inputPath);
            }
            catch (IOException)
            {
                ErrorMessageList.Add("Error: The file could not be opened.");
                return null;
            }
        }

        protected bool WriteOutput(string exportPath, StringBuilder output)
        {
            try
            {
                File.WriteAllText(exportPath, output.ToString());
                return true;
            }
            catch (IOException)
            {
                ErrorMessageList.Add("Error: A file error occured while trying to write: " + exportPath);
                return false;
            }
        }

        /// <summary>
        /// One row of the default format: ProtocolID, DeviceName, TagName, DataType, DataCount,
        /// Retentive, Address, ArrayStart, ArrayEnd, each in double quotes.
        /// </summary>
        protected string OutputLine(string tagName, TagDataType dataType, int characters, bool retentive, string address)
        {
            string[] cells = { ProtocolID.ToString(), DeviceName, tagName, DataTypeNames[(int)dataType], characters.ToString(), retentive ? "TRUE" : "FALSE", address, "0", "0" };
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < cells.Length; i++)
            {
                sb.Append(i > 0 ? ",\"" : "\"");
                sb.Append(cells[i].Replace("\"", "\"\""));
                sb.Append("\"");
            }
            sb.Append("\r\n");
            return sb.ToString();
        }

        /// <summary>
        /// Same message as DomoreUnsupportInfo: "TagName X -- Unable to add to Tag Database. [tag] message".
        /// </summary>
        protected void AddUnsupported(string name, string tag, string message)
        {
            ErrorMessageList.Add("TagName " + name + " -- Unable to add to Tag Database. [" + tag + "] " + message);
        }

        /// <summary>
        /// The cells of a comma-separated line. A cell in double quotes may hold commas and doubled
        /// quotes; cells are trimmed.
        /// </summary>
        internal static List<string> SplitCsvLine(string line)
        {
            List<string> cells = new List<string>();
            StringBuilder cell = new StringBuilder();
            bool inQuotes = false;
            for (int i = 0; i < line.Length; i++)
            {
                char c = line[i];
                if (inQuotes)
                {
                    if (c != '"')
                    {
                        cell.Append(c);
                    }
                    else if (i + 1 < line.Length && line[i + 1] == '"')
                    {
                        cell.Append('"');
                        i++;
                    }
                    else
                    {
                        inQuotes = false;
                    }
                }
                else if (c == '"')
                {
                    inQuotes = true;
                }
                else if (c == ',')
                {
                    cells.Add(cell.ToString().Trim());
                    cell.Clear();
                }
                else
                {
                    cell.Append(c);
                }
            }
            cells.Add(cell.ToString().Trim());
            return cells;
        }

        #endregion

        /// <summary>
        /// The element suffixes of an array, in order with the last index fastest, for example
        /// "[0,0]", "[0,1]", ... for lower {0,0}; at most ArrayMax of them.
        /// </summary>
        protected List<string> ArrayElements(int[] lower, int[] upper, string open, string close)
        {
            List<string> elements = new List<string>();
            int[] index = (int[])lower.Clone();
            while (elements.Count < ArrayMax)
            {
                elements.Add(open + string.Join(",", index) + close);
                int d = index.Length - 1;
                while (d >= 0 && index[d] == upper[d])
                {
                    index[d] = lower[d];
                    d--;
                }
                if (d < 0)
                {
                    break;
                }
                index[d]++;
            }
            return elements;
        }
    }
}
