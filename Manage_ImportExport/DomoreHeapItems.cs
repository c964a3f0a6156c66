/*
 * Keeps a static table of heap items, keyed by item name, each with its schema type, built from
 * the export's data block and heap item rows. LoadHeapItems rebuilds the table from raw rows and
 * has to run before any lookup; until then every lookup returns false. IsReadOnly and GetBitOffset
 * pass the item's schema type on to DomoreSchema, so the schemas must be loaded too for them to
 * find anything. GetStringSize reads a length straight out of the schema type text instead.
 */
using System;
using System.Collections.Generic;

namespace Manage_ImportExport
{
    public partial class DomoreImport
    {
        protected class DomoreHeapItems
        {
            /// <summary>
            /// Shared by every import. It is null until the first LoadHeapItems call, and each
            /// later call empties it rather than replacing it.
            /// </summary>
            protected static Dictionary<string, DomoreHeapItems> HeapItemsDict;

            public string Name {get; set; }
            public string SchemaType { get; set; }

            protected DomoreHeapItems()
			{
            }

            /// <summary>
            /// The row needs at least 3 cells. A shorter row gives null.
            /// </summary>
            protected static DomoreHeapItems GetInstance(string line)
            {
                string[] tokens = line.Split(new char[] { ',' });
                if (tokens.Length < 3)
                {
                    return null;
                }
                string name = tokens[0];
                // The second cell is skipped and the schema type comes from the third, so
                // "H1,x,S1" gives Name H1 and SchemaType S1.
                string schemaType = tokens[2];
                DomoreHeapItems newInstance = new DomoreHeapItems() { Name = name, SchemaType = schemaType };
                return newInstance;
            }
            public static void LoadHeapItems(List<string> heapLines)
            {
                if (DomoreImport.DomoreHeapItems.HeapItemsDict == null)
                {
                    DomoreImport.DomoreHeapItems.HeapItemsDict = new Dictionary<string, DomoreHeapItems>();
                }
                else
                {
                    DomoreImport.DomoreHeapItems.HeapItemsDict.Clear();
                }

                foreach (string line in heapLines)
                {
                    // Trimmed only for the comment test; GetInstance still gets the row as it was
                    // read.
                    string temp = line.Trim();
                    if (temp.Length >= 2 && temp[0] == '/' && temp[1] == '/')
                    {
                        //This is a comment, ignore it
                        continue;
                    }

                    {
                        DomoreHeapItems domoreHeapItems = GetInstance(line);
                        if (domoreHeapItems != null)
                        {
                            // Rows with an empty first cell are parsed but never stored, so
                            // nothing can look them up.
                            if (domoreHeapItems.Name != null && domoreHeapItems.Name.Length > 0)
                            {
                                // A repeated name replaces the earlier entry, so the last row with
                                // that name wins.
                                if (DomoreImport.DomoreHeapItems.HeapItemsDict.ContainsKey(domoreHeapItems.Name))
                                {
                                    DomoreImport.DomoreHeapItems.HeapItemsDict[domoreHeapItems.Name] = domoreHeapItems;
                                }
                                else
                                {
                                    DomoreImport.DomoreHeapItems.HeapItemsDict.Add(domoreHeapItems.Name, domoreHeapItems);
                                }
                            }
                        }
                    }
                }
            }
            public static bool IsReadOnly(string blockHeapName, string fieldName)
            {
                if (HeapItemsDict != null && HeapItemsDict.ContainsKey(blockHeapName) == true)
                {
                    return DomoreImport.DomoreSchema.IsReadOnly(HeapItemsDict[blockHeapName].SchemaType, fieldName); 
                }
                return false;
            }
            /// <summary>
            /// offset is written only when DomoreSchema finds the field; otherwise the caller's
            /// value stays as it was.
            /// </summary>
            public static bool GetBitOffset(string blockHeapName, string fieldName, ref int offset)
            {
                if (HeapItemsDict != null && HeapItemsDict.ContainsKey(blockHeapName) == true)
                {
                    return DomoreImport.DomoreSchema.GetBitOffset(HeapItemsDict[blockHeapName].SchemaType, fieldName, ref offset); 
                }
                return false;
            }
            public static bool GetStringSize(string blockHeapName, ref int StringLen)
            {
                if (HeapItemsDict != null && HeapItemsDict.ContainsKey(blockHeapName) == true)
                {
                    string schemaType = HeapItemsDict[blockHeapName].SchemaType;
                    // For a type such as STRING32 the six letters are cut off and the rest is
                    // parsed, giving 32. A bare STRING or non-digits after it fail to parse, and
                    // the catch turns that into false with StringLen unchanged.
                    if (schemaType.StartsWith("STRING"))
                    {
                        try
                        {
                            schemaType = schemaType.Substring(6, schemaType.Length - 6);
                            StringLen = Convert.ToInt32(schemaType);
                            return true;
                        }
                        catch(Exception)
                        {
                        }
                    }
                }
                return false;
            }
        }
    }
}
