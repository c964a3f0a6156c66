using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using PPGLIB_Managed;

namespace Manage_ImportExport
{
    /// <summary>
    /// The symbol export of the A-B SLC 500 and MicroLogix programming software (CSV without a
    /// header row): the first cell that is a data table address ("N7:0", "B3:0/5", "T4:0.ACC",
    /// "I:0.1/2") and the symbol in the cell after it; the other cells (record code, descriptions)
    /// are not imported. A bit is Discrete, an N word Signed int 16, L Signed int 32, F Floating PT
    /// 32, ST an 82-character string, B, I, O and S words Unsigned int 16; timer, counter and
    /// control elements need a member (ACC, PRE, LEN, POS as words, the status bits as Discrete).
    /// A row without a symbol is named after its address.
    /// </summary>
    internal class ABSLCImport : ImportTag_Base
    {
        private static readonly Regex Address = new Regex(
            @"^(?<file>[A-Z]{1,2})(?<number>\d*):(?<element>\d+)(\.(?<word>\d+))?(/(?<bit>\d+))?(\.(?<member>[A-Z]+))?$", RegexOptions.IgnoreCase);

        //ST ファイルの文字数
        private const int STRING_CHARACTERS = 82;

        public ABSLCImport(int protocolID, string deviceName, string appendText, int arrayMax)
            : base(protocolID, deviceName, appendText, arrayMax)
        {
        }

        internal static bool IsAddress(string text)
        {
            return Address.IsMatch(text);
        }

        public override bool ImportExec(string inputPath, string exportPath)
        {
            string[] lines = ReadLines(inputPath);
            if (lines == null)
            {
                return false;
            }
            StringBuilder output = new StringBuilder();
            foreach (string line in lines)
            {
                List<string> cells = SplitCsvLine(line);
                int column = cells.FindIndex(IsAddress);
                if (column < 0)
                {
                    if (line.Trim().Length > 0)
                    {
                        AddUnsupported(cells.Count > 1 ? cells[1] : cells[0], "Address", "No SLC/MicroLogix address in: " + line);
                    }
                    continue;
                }
                string address = cells[column].ToUpperInvariant();
                string symbol = column + 1 < cells.Count && cells[column + 1].Length > 0 ? cells[column + 1] : address;
                TagDataType dataType;
                if (!ParseDataType(Address.Match(address), out dataType))
                {
                    AddUnsupported(symbol, "Address", address + " is not supported.");
                    continue;
                }
                output.Append(OutputLine(symbol, dataType, dataType == TagDataType.Ascii ? STRING_CHARACTERS : 1, false, address));
            }
            return WriteOutput(exportPath, output);
        }

        private static bool ParseDataType(Match address, out TagDataType dataType)
        {
            string file = address.Groups["file"].Value;
            string member = address.Groups["member"].Value;
            dataType = TagDataType.Discrete;
            if (address.Groups["bit"].Success)
            {
                return member.Length == 0;
            }
            if (member.Length > 0)
            {
                if (file != "T" && file != "C" && file != "R")
                {
                    return false;
                }
                switch (member)
                {
                    case "ACC":
                    case "PRE":
                    case "LEN":
                    case "POS":
                        dataType = TagDataType.Signed16;
                        return true;
                    case "EN":
                    case "TT":
                    case "DN":
                    case "CU":
                    case "CD":
                    case "OV":
                    case "UN":
                    case "UA":
                    case "EU":
                    case "EM":
                    case "ER":
                    case "UL":
                    case "IN":
                    case "FD":
                        return true;
                }
                return false;
            }
            switch (file)
            {
                case "N":
                    dataType = TagDataType.Signed16;
                    return true;
                case "L":
                    dataType = TagDataType.Signed32;
                    return true;
                case "F":
                    dataType = TagDataType.Float32;
                    return true;
                case "ST":
                    dataType = TagDataType.Ascii;
                    return true;
                case "B":
                case "I":
                case "O":
                case "S":
                    dataType = TagDataType.Unsigned16;
                    return true;
            }
            return false;
        }
    }
}
