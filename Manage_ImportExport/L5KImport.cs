/*
 * Reads the project file into one flat list of LogixTag records: XML when the extension is ".l5x"
 * in any case, TAG blocks of text otherwise. ImportExec then works in two passes. The first pass
 * collects the full names that aliases point to. The second pass filters each record by the alias
 * option, resolves its type and size through Resolve and FindTarget, and maps the type. It writes
 * one default-format row per scalar or array element. A file that cannot be read or parsed stops
 * the import with one message; a tag that cannot be converted only adds a message and is skipped.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using PPGLIB_Managed;

namespace Manage_ImportExport
{
    /// <summary>
    /// The tags of an RSLogix 5000 / Studio 5000 project export: the L5K text file (the TAG ...
    /// END_TAG blocks of the controller and of each PROGRAM) or the L5X XML file (the Tag elements
    /// of Controller/Tags and Programs/Program/Tags). A program's tag is named
    /// "Program:&lt;program&gt;.&lt;tag&gt;"; the address is the name in the controller. BOOL, SINT,
    /// INT, DINT, REAL and STRING (82 characters) are imported; an array becomes one tag per
    /// element, "Name[i,j]" from 0, at most ArrayMax of them. Aliases take the type of the tag,
    /// element or bit they stand for, and are imported as the alias option says.
    /// </summary>
    internal class L5KImport : ImportTag_Base
    {
        /// <summary>
        /// Cast from the short given to the constructor. A value outside 0 to 3 matches none of the
        /// skip conditions in ImportExec, so every alias and every tag is written, the same as
        /// AliasAndTag.
        /// </summary>
        private enum AliasOption
        {
            NoAlias = 0,
            AliasAndTag = 1,
            AliasOnly = 2,
            AliasAndTagWithoutAlias = 3,
        }

        //STRING の文字数
        private const int STRING_CHARACTERS = 82;

        /// <summary>
        /// Not anchored at the end, so attributes and an initial value after the type are ignored.
        /// For example, "Speed : DINT[10] (RADIX := Decimal) := [...]" gives name Speed, type DINT
        /// and dims "10". The type may hold ':' for module-defined types.
        /// </summary>
        private static readonly Regex BaseTag = new Regex(@"^(?<name>[A-Za-z_]\w*)\s*:\s*(?<type>[A-Za-z_][\w:]*)\s*(\[(?<dims>[\d\s,]+)\])?", RegexOptions.Singleline);
        /// <summary>
        /// The target ends at whitespace or '('. For example, "Motor OF Data[3].5 (RADIX :=
        /// Decimal)" gives the target "Data[3].5".
        /// </summary>
        private static readonly Regex AliasTag = new Regex(@"^(?<name>[A-Za-z_]\w*)\s+OF\s+(?<target>[^\s(]+)", RegexOptions.Singleline);
        // The part of an alias target: base tag name, element and bit, for example "Data[3].5".
        private static readonly Regex Target = new Regex(@"^(?<name>[A-Za-z_][\w:]*)(\[(?<element>[\d\s,]+)\])?(\.(?<bit>\d+))?$");

        /// <summary>
        /// One declared tag. AliasFor is null for a base tag and set, possibly to "", for an alias.
        /// An alias read from L5K has no DataType. An empty Program means controller scope.
        /// </summary>
        private class LogixTag
        {
            public string Program = "";
            public string Name;
            public string DataType;
            /// <summary>
            /// An empty array means a scalar; otherwise it holds the size of each dimension.
            /// </summary>
            public int[] Dimensions = new int[0];
            public string AliasFor;

            /// <summary>
            /// Program "Main" and Name "Count" give "Program:Main.Count". This text is both the tag
            /// name and the address of the output row, and it is the key of the aliased set.
            /// </summary>
            public string FullName
            {
                get { return Program.Length > 0 ? "Program:" + Program + "." + Name : Name; }
            }
        }

        private AliasOption _aliasOption;

        public L5KImport(int protocolID, string deviceName, string appendText, int arrayMax, short aliasOption)
            : base(protocolID, deviceName, appendText, arrayMax)
        {
            _aliasOption = (AliasOption)aliasOption;
        }

        public override bool ImportExec(string inputPath, string exportPath)
        {
            List<LogixTag> tags;
            try
            {
                // Any extension other than ".l5x", ".L5K" included, is read as L5K text.
                tags = string.Compare(Path.GetExtension(inputPath), ".l5x", true) == 0
                    ? ReadL5X(XDocument.Load(inputPath))
                    : ReadL5K(File.ReadAllText(inputPath));
            }
            catch (IOException)
            {
                ErrorMessageList.Add("Error: The file could not be opened.");
                return false;
            }
            catch (Exception e)
            {
                // This also catches a Dimensions value that int.Parse rejects in ParseDimensions,
                // so one bad size fails the whole file.
                ErrorMessageList.Add("Error: The file could not be read as L5K or L5X. " + e.Message);
                return false;
            }
            // Declarations that neither regex matches were dropped silently, so a file of only
            // such lines ends up here too.
            if (tags.Count == 0)
            {
                ErrorMessageList.Add("Error: The file has no tags.");
                return false;
            }

            // Names of the tags that an alias stands for (option 3 leaves them out).
            HashSet<string> aliased = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            // Only the base tag named by the target is recorded. An alias of "Data[3].5" therefore
            // marks all of Data for option 3.
            foreach (LogixTag tag in tags.Where(t => t.AliasFor != null))
            {
                LogixTag target = FindTarget(tags, tag);
                if (target != null)
                {
                    aliased.Add(target.FullName);
                }
            }

            StringBuilder output = new StringBuilder();
            foreach (LogixTag tag in tags)
            {
                bool isAlias = tag.AliasFor != null;
                // Option 0 skips aliases, option 2 skips base tags, and option 3 skips base tags
                // that any alias points to.
                if ((isAlias && _aliasOption == AliasOption.NoAlias) || (!isAlias && _aliasOption == AliasOption.AliasOnly)
                    || (!isAlias && _aliasOption == AliasOption.AliasAndTagWithoutAlias && aliased.Contains(tag.FullName)))
                {
                    continue;
                }
                string type;
                int[] dimensions;
                // Resolve fails for an alias with no target, an element of a non-array, a bit of
                // anything but a scalar SINT, INT or DINT, or a chain deeper than the limit.
                if (!Resolve(tags, tag, out type, out dimensions, 0))
                {
                    AddUnsupported(tag.FullName, "DataType", "Alias of " + tag.AliasFor + " is not supported.");
                    continue;
                }
                TagDataType dataType;
                // The comparison ignores case. SINT is written as a 16-bit signed tag; any other
                // type, such as a structure or timer, is reported and skipped.
                switch (type.ToUpperInvariant())
                {
                    case "BOOL":
                        dataType = TagDataType.Discrete;
                        break;
                    case "SINT":
                    case "INT":
                        dataType = TagDataType.Signed16;
                        break;
                    case "DINT":
                        dataType = TagDataType.Signed32;
                        break;
                    case "REAL":
                        dataType = TagDataType.Float32;
                        break;
                    case "STRING":
                        dataType = TagDataType.Ascii;
                        break;
                    default:
                        AddUnsupported(tag.FullName, "DataType", type + " is not supported.");
                        continue;
                }
                // Sizes become upper bounds counted from 0. DINT[2,3] gives [0,0], [0,1], [0,2],
                // [1,0], [1,1], [1,2], cut off after ArrayMax elements.
                List<string> elements = dimensions.Length == 0
                    ? new List<string> { "" }
                    : ArrayElements(new int[dimensions.Length], dimensions.Select(d => d - 1).ToArray(), "[", "]");
                foreach (string element in elements)
                {
                    // Only STRING takes 82 characters; every row is non-retentive, and the address
                    // equals the tag name.
                    output.Append(OutputLine(tag.FullName + element, dataType, dataType == TagDataType.Ascii ? STRING_CHARACTERS : 1, false, tag.FullName + element));
                }
            }
            // The file is written even when every tag was skipped; false comes only from a failed
            // read, an empty tag list or a failed write.
            return WriteOutput(exportPath, output);
        }

        /// <summary>
        /// The data type and array size of a tag; an alias takes them from its target: a tag, one
        /// element of it (no array), or a bit of an integer (BOOL).
        /// </summary>
        private bool Resolve(List<LogixTag> tags, LogixTag tag, out string type, out int[] dimensions, int depth)
        {
            // The out values start as the tag's own. For an alias, the recursive call overwrites
            // them with the target's resolved type and size.
            type = tag.DataType;
            dimensions = tag.Dimensions;
            if (tag.AliasFor == null)
            {
                return true;
            }
            LogixTag target = FindTarget(tags, tag);
            // The depth limit also ends alias cycles: with A OF B and B OF A, the calls alternate
            // until depth passes 8 and return false.
            if (target == null || depth > 8 || !Resolve(tags, target, out type, out dimensions, depth + 1))
            {
                return false;
            }
            // FindTarget has already matched this text, so the groups are available. The element
            // index and the bit number are not checked against the target's size or width.
            Match match = Target.Match(tag.AliasFor);
            // An element alias needs an array target and itself becomes a scalar.
            if (match.Groups["element"].Success)
            {
                if (dimensions.Length == 0)
                {
                    return false;
                }
                dimensions = new int[0];
            }
            // For example, "Data[3].5" of DINT[10] first loses the dimensions at the element step
            // and then becomes BOOL here.
            if (match.Groups["bit"].Success)
            {
                string upper = type.ToUpperInvariant();
                if (dimensions.Length > 0 || (upper != "SINT" && upper != "INT" && upper != "DINT"))
                {
                    return false;
                }
                type = "BOOL";
            }
            return true;
        }

        /// <summary>
        /// The tag an alias stands for: in the alias's program first, then in the controller.
        /// </summary>
        private static LogixTag FindTarget(List<LogixTag> tags, LogixTag alias)
        {
            // The regex is anchored at both ends, so a member path such as "Motor.Speed" and an
            // empty L5X AliasFor find no target.
            Match match = Target.Match(alias.AliasFor);
            if (!match.Success)
            {
                return null;
            }
            string name = match.Groups["name"].Value;
            // Names compare without case, and the alias itself is excluded, so "A OF A" finds
            // nothing. A program tag hides a controller tag of the same name.
            return tags.FirstOrDefault(t => t != alias && t.Program == alias.Program && string.Compare(t.Name, name, true) == 0)
                ?? tags.FirstOrDefault(t => t != alias && t.Program.Length == 0 && string.Compare(t.Name, name, true) == 0);
        }

        #region L5K

        /// <summary>
        /// The declarations of the TAG blocks, split at the semicolons outside quoted text:
        /// "Name : TYPE[dims] (attributes) := value;" or "Name OF Target (attributes);".
        /// </summary>
        private static List<LogixTag> ReadL5K(string text)
        {
            // Line-based state: block is non-null between TAG and END_TAG, and program holds the
            // PROGRAM currently open. Lines are trimmed, which also removes the '\r' left by
            // splitting on '\n'.
            List<LogixTag> tags = new List<LogixTag>();
            string program = "";
            StringBuilder block = null;
            foreach (string rawLine in text.Split('\n'))
            {
                string line = rawLine.Trim();
                if (block != null)
                {
                    if (line == "END_TAG")
                    {
                        foreach (string declaration in SplitDeclarations(block.ToString()))
                        {
                            LogixTag tag = ParseDeclaration(declaration.Trim());
                            if (tag != null)
                            {
                                tag.Program = program;
                                tags.Add(tag);
                            }
                        }
                        block = null;
                    }
                    else
                    {
                        // Raw lines are joined so that a declaration spanning several lines stays
                        // whole until the semicolon split. A TAG block with no END_TAG before the
                        // end of the text is dropped.
                        block.Append(rawLine).Append('\n');
                    }
                }
                else if (line == "TAG")
                {
                    block = new StringBuilder();
                }
                else if (line.StartsWith("PROGRAM ") || line.StartsWith("PROGRAM\t"))
                {
                    // "PROGRAM Main (Description := ...)" gives "Main"; the tags of later TAG
                    // blocks get this program until END_PROGRAM.
                    program = Regex.Match(line, @"^PROGRAM\s+(?<name>\w+)").Groups["name"].Value;
                }
                else if (line == "END_PROGRAM")
                {
                    program = "";
                }
            }
            return tags;
        }

        /// <summary>
        /// A '$' inside double quotes skips the next character, so an escaped quote in a string
        /// value does not end the quoted text. Text after the last semicolon is not returned.
        /// </summary>
        private static List<string> SplitDeclarations(string text)
        {
            List<string> declarations = new List<string>();
            bool inQuotes = false;
            int start = 0;
            for (int i = 0; i < text.Length; i++)
            {
                if (inQuotes && text[i] == '$')
                {
                    i++;
                }
                else if (text[i] == '"')
                {
                    inQuotes = !inQuotes;
                }
                else if (text[i] == ';' && !inQuotes)
                {
                    declarations.Add(text.Substring(start, i - start));
                    start = i + 1;
                }
            }
            return declarations;
        }

        /// <summary>
        /// The alias form is tried first. A declaration that matches neither regex gives null and
        /// is ignored by ReadL5K.
        /// </summary>
        private static LogixTag ParseDeclaration(string declaration)
        {
            Match alias = AliasTag.Match(declaration);
            if (alias.Success)
            {
                return new LogixTag { Name = alias.Groups["name"].Value, AliasFor = alias.Groups["target"].Value };
            }
            Match tag = BaseTag.Match(declaration);
            if (tag.Success)
            {
                // When no dims group matched, its value is "", and ParseDimensions turns that into
                // a scalar.
                return new LogixTag { Name = tag.Groups["name"].Value, DataType = tag.Groups["type"].Value, Dimensions = ParseDimensions(tag.Groups["dims"].Value) };
            }
            return null;
        }

        #endregion L5K

        #region L5X

        private static List<LogixTag> ReadL5X(XDocument document)
        {
            List<LogixTag> tags = new List<LogixTag>();
            // Element names are compared by local name, so any XML namespace is ignored. The
            // Controller's own Tags and each Program's Tags are read separately.
            foreach (XElement owner in document.Descendants().Where(e => e.Name.LocalName == "Controller" || e.Name.LocalName == "Program"))
            {
                string program = owner.Name.LocalName == "Program" ? (string)owner.Attribute("Name") ?? "" : "";
                // Only direct children are taken, so a Program's tags are not counted again under
                // the Controller.
                XElement tagList = owner.Elements().FirstOrDefault(e => e.Name.LocalName == "Tags");
                if (tagList == null)
                {
                    continue;
                }
                foreach (XElement element in tagList.Elements().Where(e => e.Name.LocalName == "Tag"))
                {
                    LogixTag tag = new LogixTag { Program = program, Name = (string)element.Attribute("Name") ?? "" };
                    // TagType must be exactly "Alias"; any other value or a missing attribute
                    // reads the tag as a base tag.
                    if ((string)element.Attribute("TagType") == "Alias")
                    {
                        tag.AliasFor = (string)element.Attribute("AliasFor") ?? "";
                    }
                    else
                    {
                        tag.DataType = (string)element.Attribute("DataType") ?? "";
                        tag.Dimensions = ParseDimensions((string)element.Attribute("Dimensions") ?? "");
                    }
                    tags.Add(tag);
                }
            }
            return tags;
        }

        #endregion L5X

        /// <summary>
        /// "10" or "2,3" (L5K) or "2 3" (L5X); sizes of 0 leave no array.
        /// </summary>
        private static int[] ParseDimensions(string text)
        {
            // Splits on commas and spaces, so "2,3" and "2 3" both give {2, 3} and "" gives an
            // empty array.
            int[] dimensions = text.Split(new[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToArray();
            // If any size is 0 or less, the whole tag is treated as a scalar.
            return dimensions.All(d => d > 0) ? dimensions : new int[0];
        }
    }
}
