/*
 * Converts a Do-more CSV export into a tag CSV in one pass through ImportExec. The reader first
 * checks the version header, then walks the file as a small state machine: each #BEGIN line picks
 * a section, #END closes it, and the rows in between are sorted into schema, heap and nickname
 * lists by the current state. After reading, the nickname rows are checked for column count, the
 * schema and heap tables are loaded into their static dictionaries, and each nickname row becomes
 * a DomoreElement whose output lines are joined and written to the export path. Problems are
 * gathered in ErrorMessageList, and false is returned only for file-level failures.
 */
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using System.Text;

namespace Manage_ImportExport
{
    public partial class DomoreImport : ImportTag_Base
    {
        /// <summary>
        /// States of the section reader: each Read state collects rows until #END turns it into the
        /// matching End state, where rows are dropped until the next #BEGIN.
        /// </summary>
        protected enum DomoreImportProgressEnum
        {
            eReadStart = 0,
            eReadHeader = 1,
            eReadSchemas = 2,
            eEndSchemas = 3,
            eReadBuildinDataBlocks = 4,
            eEndBuildinDataBlocks = 5,
            eReadUserDataBlocks = 6,
            eEndUserDataBlocks = 7,
            eReadBuildinHeapItems = 8,
            eEndBuildinHeapItems = 9,
            eReadUserHeapItems = 10,
            eEndUserHeapItems = 11,
            eReadNickNames = 12,
            eEndNickNames = 13,
        }

        /// <summary>
        /// Raw rows from the nickname section, filled while reading and pruned by the column check.
        /// ImportExec does not clear this list or ElementList, so on a reused instance the rows
        /// from an earlier call are still there.
        /// </summary>
        private List<string> NicknameList = new List<string>();
        /// <summary>
        /// Elements that parsed without error; each one adds one line to the output.
        /// </summary>
        protected List<DomoreElement> ElementList = new List<DomoreElement>();

        public DomoreImport(int protocolID, string deviceName, string appendText, int arrayMax)
            : base(protocolID, deviceName, appendText, arrayMax)
        {
            
        }
       
        public override bool ImportExec(string inputPath, string exportPath)
        {
            inputPath = inputPath.Trim();
            exportPath = exportPath.Trim();

            // The test runs after trimming and is case-sensitive, so "tags.CSV" is rejected.
            if (!inputPath.EndsWith(".csv")) 
            {
                this.ErrorMessageList.Add("Error: The file extension is not a CSV.");
                return false;
            }


            List<string> schemaLines = new List<string>();
            List<string> heapLines = new List<string>();

            //Parse the entire CSV and put together segments for later processing
            DomoreImportProgressEnum progress = DomoreImportProgressEnum.eReadStart;
            // Only IOException is caught here, which covers a missing file or folder.
            try
            {
                string path = inputPath;
                using (StreamReader sr = new StreamReader(path))
                {
                    // Read and display lines from the file until the end of
                    // the file is reached.

                    string line;

                    //
                    // Read the header field and see we have the supported version table
                    //
                    if ((line = sr.ReadLine()) != null)
                    {
                        // Only the first line is checked. An empty first line or any other header
                        // is refused, and an empty file skips this block entirely and later fails
                        // the nickname section check.
                        line = line.Trim();
                        if (line.StartsWith("#DM_EXPORT_VERSION"))
                        {
                            // The match is exact after trimming: "#DM_EXPORT_VERSION 2" and
                            // "#DM_EXPORT_VERSION 3" pass, while "#DM_EXPORT_VERSION 4" or any
                            // trailing text fails.
                            if (line.Equals("#DM_EXPORT_VERSION 2") || line.Equals("#DM_EXPORT_VERSION 3"))
                                progress = DomoreImportProgressEnum.eReadHeader;
                            else
                            {
                                ErrorMessageList.Add("Error: Expected, #DM_EXPORT_VERSION 2 or 3, but found: " + line);
                                return false;
                            }
                        }
                        else
                        {
                            ErrorMessageList.Add("Error: The file is not a Do-more Export File.");
                            return false;
                        }
                    }
                    // Rows that come before the first #BEGIN fall into the eReadHeader state and
                    // are dropped.
                    while ((line = sr.ReadLine()) != null)
                    {
                        // Schema rows keep their indent, which marks a field row in LoadSchemas.
                        string untrimmedLine = line;
                        // The trimmed copy is used for the marker tests and is the form stored for
                        // heap and nickname rows.
                        line = line.Trim();
                        // each line will have a mode setting until we stop reading chatacters

                        if (line.StartsWith("#BEGIN DM_SCHEMAS"))
                        {
                            //Just ignore this line
                            sr.ReadLine();
                            // Every #BEGIN marker also consumes the next row without looking at
                            // it, so a section's rows are collected starting two lines below the
                            // marker.
                            progress = DomoreImportProgressEnum.eReadSchemas;
                        }
                        else if (line.StartsWith("#BEGIN DM_BUILTIN_DATA_BLOCKS"))
                        {
                            //Just ignore this line
                            sr.ReadLine();
                            progress = DomoreImportProgressEnum.eReadBuildinDataBlocks;
                        }
                        else if (line.StartsWith("#BEGIN DM_USER_DATA_BLOCKS"))
                        {
                            //Just ignore this line
                            sr.ReadLine();
                            progress = DomoreImportProgressEnum.eReadUserDataBlocks;
                        }
                        else if (line.StartsWith("#BEGIN DM_BUILTIN_HEAP_ITEMS"))
                        {
                            //Just ignore this line
                            sr.ReadLine();
                            progress = DomoreImportProgressEnum.eReadBuildinHeapItems;
                        }
                        else if (line.StartsWith("#BEGIN DM_USER_HEAP_ITEMS"))
                        {
                            //Just ignore this line
                            sr.ReadLine();
                            // Built-in heap items have their own #BEGIN case above.
                            progress = DomoreImportProgressEnum.eReadUserHeapItems;
                        }
                        else if (line.StartsWith("#BEGIN DM_NICKNAMES"))
                        {
                            //Just ignore this line
                            sr.ReadLine();
                            progress = DomoreImportProgressEnum.eReadNickNames;
                        }
                        else if (line.StartsWith("#END"))
                        {
                            // An #END with no open section falls to default and leaves the state
                            // as it was.
                            switch (progress)
                            {
                                default: break;
                                case DomoreImportProgressEnum.eReadSchemas: progress = DomoreImportProgressEnum.eEndSchemas; break;
                                case DomoreImportProgressEnum.eReadBuildinDataBlocks: progress = DomoreImportProgressEnum.eEndBuildinDataBlocks; break;
                                case DomoreImportProgressEnum.eReadUserDataBlocks: progress = DomoreImportProgressEnum.eEndUserDataBlocks; break;
                                case DomoreImportProgressEnum.eReadBuildinHeapItems: progress = DomoreImportProgressEnum.eEndBuildinHeapItems; break;
                                case DomoreImportProgressEnum.eReadUserHeapItems: progress = DomoreImportProgressEnum.eEndUserHeapItems; break;
                                case DomoreImportProgressEnum.eReadNickNames: progress = DomoreImportProgressEnum.eEndNickNames; break;
                            }
                        }
                        else
                        {

                            // Rows in an End state, or before any section has opened, are dropped.
                            switch (progress)
                            {
                                default: break;
                                case DomoreImportProgressEnum.eEndSchemas: break;
                                case DomoreImportProgressEnum.eEndBuildinDataBlocks: break;
                                case DomoreImportProgressEnum.eEndUserHeapItems: break;

                                case DomoreImportProgressEnum.eReadSchemas:
                                    schemaLines.Add(untrimmedLine);
                                    break;
                                case DomoreImportProgressEnum.eReadBuildinDataBlocks:
                                case DomoreImportProgressEnum.eReadUserDataBlocks:
                                case DomoreImportProgressEnum.eReadBuildinHeapItems:
                                case DomoreImportProgressEnum.eReadUserHeapItems:
                                    // Data block and heap item rows, built-in and user alike, all
                                    // go into the one list that LoadHeapItems reads.
                                    heapLines.Add(line);
                                    break;
                                case DomoreImportProgressEnum.eReadNickNames:
                                    NicknameList.Add(line);
                                    break;
                            }
                        }
                    }
                    // The nickname section must come last and be closed. An empty file, a missing
                    // #END, or another #BEGIN after it each leave the state at something other
                    // than eEndNickNames.
                    if (progress != DomoreImportProgressEnum.eEndNickNames)
                    {
                        this.ErrorMessageList.Add("Error: The Nickname section was improperly formatted.");
                        return false;
                    }
                }
            }
            catch (IOException)
            {
                // A read error ends the import before any table is loaded or output is written.
                this.ErrorMessageList.Add("Error: The CSV file could not be opened.");
                return false;
            }


            //
            // Parse the NicknameList for invalid lines
            //
            int i = 0;
            // A row with the wrong number of columns is reported here. GetInstance later reads
            // tokens 0 to 4, so a row with fewer than 5 cells is also removed from NicknameList.
            while (i < NicknameList.Count)
            {
                string line = "";
                line = NicknameList[i];
                line = line.Trim();
                i++;

                string[] cells = line.Split(new char[] { ',' });
                int cellcount = cells.Count();

                // A trailing comma, as in "a,b,c,d,e,", gives six cells with an empty last one and
                // is accepted; exactly five cells pass by failing both tests.
                if (cellcount == 6 && cells[5].Trim() == "") 
                {
                    // This is ok, there can be an extra comma at the end of a line
                }
                else if (cellcount != 5)
                {
                    string msg = "Error: Expected 5 Columns but found " + cellcount + " [" + line + "]";
                    this.ErrorMessageList.Add(msg);
                    // --i steps back so the row that slides into this index is checked next. Rows
                    // with more than five cells are reported but kept, and they are still parsed
                    // below.
                    if (cellcount < 5) NicknameList.RemoveAt(--i);
                    continue;
                }
            }

            //
            //Load the schemas and some other elements 
            //
            DomoreImport.DomoreSchema.LoadSchemas(schemaLines);
            // Both tables must be loaded before the element loop, because
            // DomoreElement.GetInstance looks up read-only flags and string sizes through them.
            // Each load first clears whatever an earlier import left.
            DomoreImport.DomoreHeapItems.LoadHeapItems(heapLines);
            

            //
            //Go through the nickname lines and try to add the line to the elementList
            // Any error will result in adding an error string to the ErrorListing
            //
            i = 0;
            while (i < NicknameList.Count)
            {
                string line = "";
                line = NicknameList[i];
                line = line.Trim();
                i++;

                DomoreUnsupportInfo unsupportInfo = null;
                // A rejected row adds one message and the loop goes on, so one bad tag does not
                // stop the others.
                DomoreElement domoreElement = DomoreElement.GetInstance(line, out unsupportInfo);
                if (domoreElement != null) this.ElementList.Add(domoreElement);
                else if (unsupportInfo != null) this.ErrorMessageList.Add(unsupportInfo.GetErrorMessage());
            }

            //
            // At this point the entire csv has been parsed. Try to write the elements into an output CSV.
            //
            {
                StringBuilder sb = new StringBuilder();

                // Lines follow the order of the nickname rows; with no elements an empty file is
                // still written.
                foreach (DomoreElement element in this.ElementList)
                {
                    sb.Append(element.Output(this.ProtocolID, this.DeviceName, this.ArrayMax));
                }

                try
                {
                    // StreamWriter(path) creates the file or overwrites an existing one.
                    using (StreamWriter sw = new StreamWriter(exportPath))
                    {
                        sw.Write(sb.ToString());
                        sw.Close(); //Can't hurt to be safe
                    }
                }
                catch (IOException)
                {
                    this.ErrorMessageList.Add("Error: A file error occured while trying to write: " + exportPath);
                    return false;
                }
            }

            // true means the output was written; ErrorMessageList may still hold row-level
            // messages from the column check or from rejected tags.
            return true;
        }
       
    }
}
