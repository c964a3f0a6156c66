using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using PPGLIB_Managed;

namespace Manage_ImportExport
{
    /// <summary>
    /// The global variables of a Micro800 project exported as PLCopen XML (IEC 61131-3 TC6): each
    /// "variable" of a "globalVars" list, with its "type" (an elementary type element, "string"
    /// with its length, or "array" with "dimension" lower/upper bounds and a "baseType"). The address
    /// is the variable's name. BOOL, SINT, INT, USINT, UINT, BYTE, WORD, DINT, UDINT, DWORD, REAL
    /// and STRING (at most 128 characters) are imported; an array becomes one tag per element,
    /// "Name[i,j]" from its lower bounds, at most ArrayMax of them.
    /// </summary>
    internal class Micro800XMLImport : ImportTag_Base
    {
        //STRING の文字数 (長さが無いとき)
        private const int STRING_CHARACTERS = 80;

        public Micro800XMLImport(int protocolID, string deviceName, string appendText, int arrayMax)
            : base(protocolID, deviceName, appendText, arrayMax)
        {
        }

        public override bool ImportExec(string inputPath, string exportPath)
        {
            XDocument document;
            try
            {
                document = XDocument.Load(inputPath);
            }
            catch (IOException)
            {
                ErrorMessageList.Add("Error: The file could not be opened.");
                return false;
            }
            catch (Exception e)
            {
                ErrorMessageList.Add("Error: The file is not an XML file. " + e.Message);
                return false;
            }
            List<XElement> variables = document.Descendants().Where(e => e.Name.LocalName == "variable" && e.Parent.Name.LocalName == "globalVars").ToList();
            if (variables.Count == 0)
            {
                ErrorMessageList.Add("Error: The file has no global variables.");
                return false;
            }

            StringBuilder output = new StringBuilder();
            foreach (XElement variable in variables)
            {
                string name = (string)variable.Attribute("name") ?? "";
                XElement type = Child(Child(variable, "type"));
                List<string> elements = new List<string> { "" };
                if (type != null && type.Name.LocalName == "array")
                {
                    List<XElement> dimensions = type.Elements().Where(e => e.Name.LocalName == "dimension").ToList();
                    int[] lower = dimensions.Select(d => Bound(d, "lower")).ToArray();
                    int[] upper = dimensions.Select(d => Bound(d, "upper")).ToArray();
                    if (dimensions.Count == 0 || lower.Where((l, i) => l > upper[i]).Any())
                    {
                        AddUnsupported(name, "Array", "The array bounds are invalid.");
                        continue;
                    }
                    elements = ArrayElements(lower, upper, "[", "]");
                    type = Child(Child(type, "baseType"));
                }
                string typeName = type != null ? type.Name.LocalName : "";
                TagDataType dataType;
                int characters = 1;
                switch (typeName.ToUpperInvariant())
                {
                    case "BOOL":
                        dataType = TagDataType.Discrete;
                        break;
                    case "SINT":
                    case "INT":
                        dataType = TagDataType.Signed16;
                        break;
                    case "USINT":
                    case "UINT":
                    case "BYTE":
                    case "WORD":
                        dataType = TagDataType.Unsigned16;
                        break;
                    case "DINT":
                        dataType = TagDataType.Signed32;
                        break;
                    case "UDINT":
                    case "DWORD":
                        dataType = TagDataType.Unsigned32;
                        break;
                    case "REAL":
                        dataType = TagDataType.Float32;
                        break;
                    case "STRING":
                        dataType = TagDataType.Ascii;
                        int length;
                        characters = int.TryParse((string)type.Attribute("length"), out length) ? Math.Min(length, 128) : STRING_CHARACTERS;
                        break;
                    default:
                        AddUnsupported(name, "DataType", typeName + " is not supported.");
                        continue;
                }
                foreach (string element in elements)
                {
                    output.Append(OutputLine(name + element, dataType, characters, false, name + element));
                }
            }
            return WriteOutput(exportPath, output);
        }

        /// <summary>
        /// The first child element, or the first one of that name; null when there is none.
        /// </summary>
        private static XElement Child(XElement parent, string name = null)
        {
            if (parent == null)
            {
                return null;
            }
            return parent.Elements().FirstOrDefault(e => name == null || e.Name.LocalName == name);
        }

        private static int Bound(XElement dimension, string name)
        {
            int value;
            return int.TryParse((string)dimension.Attribute(name), out value) ? value : 0;
        }
    }
}
