using System.Collections.Generic;
using System.Text;
using PPGLIB_Managed;

namespace Manage_ImportExport
{
    /// <summary>
    /// CLICK's nickname export (CSV with a header row): Address, Data Type, Nickname, Initial
    /// Value, Retentive ("Yes"/"No"), Address Comment. The data types BIT, INT, INT2, FLOAT, HEX and
    /// TXT (one character) are imported. A row without a nickname is named after its address.
    /// </summary>
    internal class ClickImport : ImportTag_Base
    {
        public ClickImport(int protocolID, string deviceName, string appendText, int arrayMax)
            : base(protocolID, deviceName, appendText, arrayMax)
        {
        }

        public override bool ImportExec(string inputPath, string exportPath)
        {
            string[] lines = ReadLines(inputPath);
            if (lines == null)
            {
                return false;
            }
            StringBuilder output = new StringBuilder();
            // The first line is the header row.
            for (int i = 1; i < lines.Length; i++)
            {
                List<string> cells = SplitCsvLine(lines[i]);
                if (cells[0].Length == 0)
                {
                    continue;
                }
                string address = cells[0].ToUpperInvariant();
                string type = cells.Count > 1 ? cells[1].ToUpperInvariant() : "";
                string nickname = cells.Count > 2 && cells[2].Length > 0 ? cells[2] : address;
                bool retentive = cells.Count > 4 && string.Compare(cells[4], "Yes", true) == 0;
                TagDataType dataType;
                switch (type)
                {
                    case "BIT":
                        dataType = TagDataType.Discrete;
                        break;
                    case "INT":
                        dataType = TagDataType.Signed16;
                        break;
                    case "INT2":
                        dataType = TagDataType.Signed32;
                        break;
                    case "FLOAT":
                        dataType = TagDataType.Float32;
                        break;
                    case "HEX":
                        dataType = TagDataType.Unsigned16;
                        break;
                    case "TXT":
                        dataType = TagDataType.Ascii;
                        break;
                    default:
                        AddUnsupported(nickname, "DataType", type + " is not supported.");
                        continue;
                }
                output.Append(OutputLine(nickname, dataType, 1, retentive, address));
            }
            return WriteOutput(exportPath, output);
        }
    }
}
