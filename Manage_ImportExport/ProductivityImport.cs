/*
 * Converts a CSV whose first line names the columns; every later line gives zero or more rows of
 * the default format. Column positions are looked up once in the header. An optional column that
 * is absent has index -1, which Cell turns into "", so the defaults of the later steps apply.
 * Lines with an empty name are passed over silently, and lines with an unknown type or bad array
 * size are reported and skipped. The converted rows are written only after all lines are read.
 */
using System;
using System.Collections.Generic;
using System.Text;
using PPGLIB_Managed;

namespace Manage_ImportExport
{
    /// <summary>
    /// The Productivity Series tag export (CSV with a header row). The columns are found by their
    /// header: "Tag Name", "Data Type", and where present "Retentive", the array's rows and columns
    /// (headers holding "Rows" and "Columns") and a string's characters (a header holding "Char").
    /// The tag's address is its name in the controller. An array becomes one tag per element,
    /// "Name(r)" or "Name(r,c)" counted from 1, at most ArrayMax of them.
    /// </summary>
    internal class ProductivityImport : ImportTag_Base
    {
        public ProductivityImport(int protocolID, string deviceName, string appendText, int arrayMax)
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
            List<string> header = lines.Length > 0 ? SplitCsvLine(lines[0]) : new List<string>();
            // Name, type and Retentive must equal the header text, ignoring case. Rows, Columns
            // and Char only need to appear in it, and the first header that contains them wins.
            int nameColumn = header.FindIndex(h => string.Compare(h, "Tag Name", true) == 0);
            int typeColumn = header.FindIndex(h => string.Compare(h, "Data Type", true) == 0);
            int retentiveColumn = header.FindIndex(h => string.Compare(h, "Retentive", true) == 0);
            int rowsColumn = header.FindIndex(h => h.IndexOf("Rows", StringComparison.OrdinalIgnoreCase) >= 0);
            int columnsColumn = header.FindIndex(h => h.IndexOf("Columns", StringComparison.OrdinalIgnoreCase) >= 0);
            int charsColumn = header.FindIndex(h => h.IndexOf("Char", StringComparison.OrdinalIgnoreCase) >= 0);
            if (nameColumn < 0 || typeColumn < 0)
            {
                ErrorMessageList.Add("Error: The header row has no \"Tag Name\" and \"Data Type\" columns.");
                return false;
            }

            StringBuilder output = new StringBuilder();
            for (int i = 1; i < lines.Length; i++)
            {
                List<string> cells = SplitCsvLine(lines[i]);
                string name = Cell(cells, nameColumn);
                if (name.Length == 0)
                {
                    continue;
                }
                string type = Cell(cells, typeColumn);
                TagDataType dataType;
                if (!ParseDataType(type, out dataType))
                {
                    AddUnsupported(name, "DataType", type + " is not supported.");
                    continue;
                }
                int characters = 1;
                if (dataType == TagDataType.Ascii)
                {
                    // An empty cell or a missing column gives 128, text that is not a number gives
                    // 0, and larger values are cut to 128. For example, "200" gives 128.
                    characters = Math.Min(Number(Cell(cells, charsColumn), 128), 128);
                }
                // Only "Yes" or "True" in any case is retentive; an empty cell or a missing column
                // is not.
                bool retentive = string.Compare(Cell(cells, retentiveColumn), "Yes", true) == 0 || string.Compare(Cell(cells, retentiveColumn), "True", true) == 0;

                List<string> elements = new List<string> { "" };
                // Whether a tag is an array comes from the type text, not from the size columns.
                if (type.IndexOf("Array", StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    // An empty or missing Rows cell gives 0 and is rejected. An empty Columns cell
                    // gives 1, so the array has one dimension: rows 3 give (1), (2), (3). Rows 2
                    // and columns 2 give (1,1), (1,2), (2,1), (2,2).
                    int rows = Number(Cell(cells, rowsColumn), 0);
                    int columns = Number(Cell(cells, columnsColumn), 1);
                    if (rows <= 0 || columns <= 0)
                    {
                        AddUnsupported(name, "Array", "The array size is invalid.");
                        continue;
                    }
                    elements = columns > 1
                        ? ArrayElements(new[] { 1, 1 }, new[] { rows, columns }, "(", ")")
                        : ArrayElements(new[] { 1 }, new[] { rows }, "(", ")");
                }
                foreach (string element in elements)
                {
                    output.Append(OutputLine(name + element, dataType, characters, retentive, name + element));
                }
            }
            return WriteOutput(exportPath, output);
        }

        private static string Cell(List<string> cells, int column)
        {
            // A short line or an absent column reads as an empty cell.
            return (0 <= column && column < cells.Count) ? cells[column] : "";
        }

        /// <summary>
        /// An empty cell gives the default; text that is not a number gives 0.
        /// </summary>
        private static int Number(string text, int empty)
        {
            int value;
            if (text.Length == 0)
            {
                return empty;
            }
            return int.TryParse(text, out value) ? value : 0;
        }

        /// <summary>
        /// Productivity Series type names such as "Boolean", "Integer, 16-Bit Unsigned",
        /// "Integer, 32-Bit BCD", "Float, 32-Bit", "String", "Discrete Input" and their arrays.
        /// </summary>
        private static bool ParseDataType(string type, out TagDataType dataType)
        {
            // The checks run in this order, so the first match decides. "Integer, 32-Bit BCD"
            // reaches the BCD branch before the 32-BIT one, and a "String" array reaches STRING
            // before any width test.
            string text = type.ToUpperInvariant();
            bool unsigned = text.Contains("UNSIGNED");
            if (text.Contains("BOOLEAN") || text.StartsWith("DISCRETE"))
            {
                dataType = TagDataType.Discrete;
            }
            else if (text.Contains("STRING"))
            {
                dataType = TagDataType.Ascii;
            }
            else if (text.Contains("FLOAT"))
            {
                dataType = TagDataType.Float32;
            }
            else if (text.Contains("BCD"))
            {
                // Any "32" in the text gives BCD32; every other BCD type gives BCD16.
                dataType = text.Contains("32") ? TagDataType.BCD32 : TagDataType.BCD16;
            }
            else if (text.Contains("8-BIT") || (text.Contains("16-BIT") && unsigned))
            {
                // 8-bit types, signed or not, are written as 16-bit unsigned tags.
                dataType = TagDataType.Unsigned16;
            }
            else if (text.Contains("16-BIT"))
            {
                dataType = TagDataType.Signed16;
            }
            else if (text.Contains("32-BIT"))
            {
                dataType = unsigned ? TagDataType.Unsigned32 : TagDataType.Signed32;
            }
            else
            {
                // Discrete only fills the out parameter; the caller reports the type as
                // unsupported.
                dataType = TagDataType.Discrete;
                return false;
            }
            return true;
        }
    }
}
