/*
 * Holds schema definitions from the DM_SCHEMAS section in a static dictionary keyed by schema
 * name, each schema with its fields keyed by field name. LoadSchemas walks the raw rows in order:
 * a row that does not start with a space opens a new schema, and the indented rows after it become
 * that schema's fields, up to its declared field count. IsReadOnly and GetBitOffset answer lookups
 * by schema type and field name. DomoreHeapItems calls them after mapping a heap item to its
 * schema type.
 */
using System;
using System.Linq;
using System.Collections.Generic;

namespace Manage_ImportExport
{
    public partial class DomoreImport
    {
        protected class DomoreSchema
        {
            public string Name { get; set; }
            public int FieldsCount { get; set; }
            /// <summary>
            /// This is null on a bare new DomoreSchema() and is set only by GetInstance; AddField
            /// does nothing while it is null.
            /// </summary>
            public Dictionary<string, DomoreSchemaField> FieldDict { get; set; }
            public void AddField(DomoreSchemaField field)
            {
                if (this.FieldDict != null)
                {
                    if (this.FieldDict.ContainsKey(field.Name) == true)
                    {
                        // A repeated field name replaces the earlier field.
                        this.FieldDict[field.Name] = field;
                    }
                    else
                    {
                        this.FieldDict.Add(field.Name, field);
                    }
                }
            }
            /// <summary>
            /// Shared across imports; LoadSchemas creates it once and clears it on each later call.
            /// </summary>
            protected static Dictionary<string, DomoreSchema> SchemaDict { get; set; }

            public class DomoreSchemaField
            {
                public string Name { get; set; }
                public string DataType { get; set; }
                public int OffsetWithinDword { get; set; }
                public bool IsReadOnly { get; set; }

                /// <summary>
                /// Cells are name, skipped, data type, skipped, offset, and an optional READONLY
                /// flag. The row needs at least three cells, and a missing or non-numeric fifth
                /// cell gives offset 0.
                /// </summary>
                public static DomoreSchemaField GetInstance(string line)
                {
                    string[] tokens =  line.Split(new char[]{','});

                    DomoreSchemaField returnVal = new DomoreSchemaField();
                    returnVal.Name = tokens[0];
                    returnVal.DataType = tokens[2];
                    try
                    {
                        returnVal.OffsetWithinDword = Convert.ToInt32(tokens[4]);
                    }
                    catch
                    {
                        returnVal.OffsetWithinDword = 0;
                    }

                    returnVal.IsReadOnly = false;
                    if (tokens.Count() >= 6)
                    {
                        string readonlyToken = tokens[5].Trim();
                        // Compared case-insensitively after trimming, so " readonly " marks the
                        // field read-only; any other sixth cell leaves it false.
                        if (String.Compare(readonlyToken, "READONLY", true) == 0)
                        {
                            returnVal.IsReadOnly = true;
                        }
                    }
                    return returnVal;
                }
            }
            protected static DomoreSchema GetInstance(string line)
            {
                string[] tokens =  line.Split(new char[]{','});
                DomoreSchema returnVal = new DomoreSchema();
                returnVal.FieldDict = new Dictionary<string, DomoreSchemaField>();

                returnVal.Name = tokens[0];

                try 
                {
                    // A missing or non-numeric second cell makes FieldsCount 0, so no fields will
                    // be attached to this schema.
                    returnVal.FieldsCount = Convert.ToInt32(tokens[1]);
                }
                catch
                {
                    returnVal.FieldsCount = 0;
                }

                return returnVal;
            }
            public static void LoadSchemas(List<string> schemaLines)
            {
                if (SchemaDict == null)
                {
                    SchemaDict = new Dictionary<string, DomoreSchema>();
                }
                else
                {
                    SchemaDict.Clear();
                }
                // A placeholder with FieldsCount 0, so indented rows that come before the first
                // header are dropped.
                DomoreSchema lastSchema = new DomoreSchema();

                int fieldCount = 0;
                foreach (string line in schemaLines)
                {
                    if (line.Length > 0)
                    {
                        // Only a space counts as indent, so a row starting with a tab opens a new
                        // schema.
                        if (line[0] != ' ')
                        {
                            lastSchema = GetInstance(line);
                            fieldCount = 0;

                            if (lastSchema != null && lastSchema.Name != null && lastSchema.Name.Length > 0)
                            {
                                if (SchemaDict.ContainsKey(lastSchema.Name))
                                {
                                    // A repeated schema name replaces the earlier schema, and the
                                    // fields that follow attach to the new one.
                                    SchemaDict[lastSchema.Name] = lastSchema;
                                }
                                else
                                {
                                    SchemaDict.Add(lastSchema.Name, lastSchema);
                                }
                            }
                            else
                            {
                                // A header with an empty name sets lastSchema to null, so its
                                // field rows are skipped until the next header.
                                lastSchema = null;
                            }
                        }
                        else
                        {
                            string temp = line.Trim();
                            if (temp.Length >= 2 && temp[0] == '/' && temp[1] == '/')
                            {
                                //This is a comment, ignore it
                                continue;
                            }
                            if (lastSchema != null)
                            {
                                //Only add if line doesnt exceed preallocated element number - this error is found elsewhere
                                if (fieldCount < lastSchema.FieldsCount)
                                {
                                    DomoreSchemaField field = DomoreSchemaField.GetInstance(temp);
                                    lastSchema.AddField(field);
                                    // fieldCount counts rows, not distinct names, so a repeated
                                    // field name still uses up one of the FieldsCount slots.
                                    ++fieldCount;
                                }
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Returns false when the schema or field is unknown, the same answer as for a field
            /// that exists without the flag.
            /// </summary>
            public static bool IsReadOnly(string schemaType, string fieldName)
            {
                if (SchemaDict != null)
                {
                    if (SchemaDict.ContainsKey(schemaType) == true)
                    {
                        if (SchemaDict[schemaType].FieldDict != null)
                        {
                            if (SchemaDict[schemaType].FieldDict.ContainsKey(fieldName) == true)
                            {
                                return SchemaDict[schemaType].FieldDict[fieldName].IsReadOnly; 
                            }
                        }
                    }
                }
                return false;
            }

            public static bool GetBitOffset(string schemaType, string fieldName, ref int offset)
            {
                if (SchemaDict != null)
                {
                    if (SchemaDict.ContainsKey(schemaType) == true)
                    {
                        if (SchemaDict[schemaType].FieldDict != null)
                        {
                            if (SchemaDict[schemaType].FieldDict.ContainsKey(fieldName) == true)
                            {
                                // offset is changed only on success; on false the caller's value
                                // is left as it was.
                                offset = SchemaDict[schemaType].FieldDict[fieldName].OffsetWithinDword; 
                                return true;
                            }
                        }
                    }
                }
                return false;
            }
        }
    }
}
