using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using PPGLIB_Managed;

namespace Manage_ImportExport
{
    /// <summary>
    /// DirectSOFT's element documentation export (CSV without a header row): element, nickname,
    /// then wiring information and description, which are not imported. Bit elements (X, Y, C, SP,
    /// T, CT, S) become Discrete tags; V memory and the timer and counter current values (TA, CTA)
    /// become BCD int 16 tags. A row without a nickname is named after its element.
    /// </summary>
    internal class DirectSOFTImport : ImportTag_Base
    {
        // DirectLOGIC element: memory type and octal address, for example "V2000" or "CT17".
        private static readonly Regex Element = new Regex(@"^(?<memory>X|Y|C|SP|T|CT|S|V|TA|CTA)[0-7]+$", RegexOptions.IgnoreCase);

        public DirectSOFTImport(int protocolID, string deviceName, string appendText, int arrayMax)
            : base(protocolID, deviceName, appendText, arrayMax)
        {
        }

        internal static bool IsElement(string text)
        {
            return Element.IsMatch(text);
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
                string element = cells[0].ToUpperInvariant();
                if (element.Length == 0)
                {
                    continue;
                }
                string nickname = cells.Count > 1 && cells[1].Length > 0 ? cells[1] : element;
                Match match = Element.Match(element);
                if (!match.Success)
                {
                    AddUnsupported(nickname, "Address", element + " is not supported.");
                    continue;
                }
                switch (match.Groups["memory"].Value)
                {
                    case "V":
                    case "TA":
                    case "CTA":
                        output.Append(OutputLine(nickname, TagDataType.BCD16, 1, false, element));
                        break;
                    default:
                        output.Append(OutputLine(nickname, TagDataType.Discrete, 1, false, element));
                        break;
                }
            }
            return WriteOutput(exportPath, output);
        }
    }
}
