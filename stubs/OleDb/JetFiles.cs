// Stand-in for System.Data.OleDb with the Jet 4.0 provider (Windows-only; Mono has no OleDb):
// it hands the SQL to SQLite. This is the file work of Jet's "Excel 8.0" source (.xls through
// NPOI) and "Text" source (.csv), and the copy of rows into a new SQLite table.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Microsoft.Data.Sqlite;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;

namespace System.Data.OleDb
{
    /// <summary>
    /// Reads .xls sheets and .csv files into rows of objects, copies such rows into a new SQLite
    /// table inside a savepoint, and writes query results out as a sheet or a CSV file; the OleDb
    /// connection and command classes call it for Excel, Text and IN-database sources. Jet's Excel
    /// driver guesses a column's type from its first rows (eight by default) and reads values of
    /// any other type as null. CreateTable here instead looks at every value, and a mixed column
    /// gets no type, so each value stays as it is.
    /// </summary>
    internal static class JetFiles
    {
        // The used range of the sheet (first to last filled row and column), one object[] per
        // row: a number as double, text as string, TRUE/FALSE as bool, an empty cell as null.
        internal static List<object[]> ReadSheet(ISheet sheet)
        {
            int top = int.MaxValue, bottom = -1, left = int.MaxValue, right = -1;
            for (int r = sheet.FirstRowNum; r <= sheet.LastRowNum; r++)
            {
                IRow row = sheet.GetRow(r);
                if (row == null)
                {
                    continue;
                }
                for (int c = Math.Max(0, (int)row.FirstCellNum); c < row.LastCellNum; c++)
                {
                    if (CellValue(row.GetCell(c)) != null)
                    {
                        top = Math.Min(top, r);
                        bottom = r;
                        left = Math.Min(left, c);
                        right = Math.Max(right, c);
                    }
                }
            }
            var rows = new List<object[]>();
            for (int r = top; r <= bottom; r++)
            {
                IRow row = sheet.GetRow(r);
                var values = new object[right - left + 1];
                for (int c = left; c <= right; c++)
                {
                    values[c - left] = row == null ? null : CellValue(row.GetCell(c));
                }
                rows.Add(values);
            }
            return rows;
        }

        private static object CellValue(ICell cell)
        {
            if (cell == null)
            {
                return null;
            }
            CellType type = cell.CellType == CellType.Formula ? cell.CachedFormulaResultType : cell.CellType;
            switch (type)
            {
                case CellType.Numeric:
                    return cell.NumericCellValue;
                case CellType.Boolean:
                    return cell.BooleanCellValue;
                case CellType.String:
                    string text = cell.StringCellValue;
                    return text.Length > 0 ? text : null;
                default:
                    return null;
            }
        }

        // Comma-separated, fields in double quotes may hold commas, line breaks and doubled
        // quotes; an empty field is null; blank lines are skipped.
        internal static List<object[]> ReadCsv(string path)
        {
            string text = File.ReadAllText(path);
            var rows = new List<object[]>();
            var fields = new List<object>();
            var field = new StringBuilder();
            bool inQuotes = false;
            for (int i = 0; i <= text.Length; i++)
            {
                char c = i < text.Length ? text[i] : '\n';
                if (inQuotes && i < text.Length)
                {
                    if (c != '"')
                    {
                        field.Append(c);
                    }
                    else if (i + 1 < text.Length && text[i + 1] == '"')
                    {
                        field.Append('"');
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
                    fields.Add(field.Length > 0 ? field.ToString() : null);
                    field.Clear();
                }
                else if (c == '\r' || c == '\n')
                {
                    if (c == '\r' && i + 1 < text.Length && text[i + 1] == '\n')
                    {
                        i++;
                    }
                    if (fields.Count > 0 || field.Length > 0)
                    {
                        fields.Add(field.Length > 0 ? field.ToString() : null);
                        rows.Add(fields.ToArray());
                    }
                    fields.Clear();
                    field.Clear();
                }
                else
                {
                    field.Append(c);
                }
            }
            return rows;
        }

        // A sheet or text file as a table: with a header row the first row names the columns
        // (Jet turns '.' into '#'), otherwise they are F1, F2, ... A text column whose values
        // are all whole numbers reads as int, all numbers as double, otherwise as string.
        internal static void CreateTable(SqliteConnection sqlite, string table, List<object[]> rows, bool header, bool isText)
        {
            int width = rows.Count == 0 ? 1 : rows.Max(r => r.Length);
            var names = new string[width];
            for (int i = 0; i < width; i++)
            {
                object name = header && rows.Count > 0 && i < rows[0].Length ? rows[0][i] : null;
                names[i] = name == null ? "F" + (i + 1) : Convert.ToString(name, CultureInfo.CurrentCulture).Replace('.', '#');
                if (names.Take(i).Contains(names[i], StringComparer.OrdinalIgnoreCase))
                {
                    names[i] = "F" + (i + 1);
                }
            }
            var data = rows.Skip(header ? 1 : 0).Select(r =>
            {
                var values = new object[width];
                Array.Copy(r, values, r.Length);
                return values;
            }).ToList();
            if (isText)
            {
                for (int c = 0; c < width; c++)
                {
                    var texts = data.Where(r => r[c] != null).ToList();
                    int whole;
                    double number;
                    if (texts.All(r => int.TryParse((string)r[c], NumberStyles.Integer, CultureInfo.InvariantCulture, out whole)))
                    {
                        texts.ForEach(r => r[c] = int.Parse((string)r[c], NumberStyles.Integer, CultureInfo.InvariantCulture));
                    }
                    else if (texts.All(r => double.TryParse((string)r[c], NumberStyles.Float, CultureInfo.InvariantCulture, out number)))
                    {
                        texts.ForEach(r => r[c] = double.Parse((string)r[c], NumberStyles.Float, CultureInfo.InvariantCulture));
                    }
                }
            }
            CreateTable(sqlite, table, names, data);
        }

        // CREATE TABLE and INSERT of the rows; a column's type follows its values (mixed or
        // empty: no type, so each value keeps its own).
        internal static void CreateTable(SqliteConnection sqlite, string table, string[] names, List<object[]> rows)
        {
            var columns = new string[names.Length];
            for (int c = 0; c < names.Length; c++)
            {
                List<Type> types = rows.Select(r => r[c]).Where(v => v != null && !(v is DBNull)).Select(v => v.GetType()).Distinct().ToList();
                Type type = types.Count == 1 ? types[0] : null;
                if (type == null)
                {
                    // TRUE/FALSE among text or numbers reads as the text "True"/"False".
                    rows.ForEach(r => r[c] = r[c] is bool ? r[c].ToString() : r[c]);
                }
                columns[c] = Quote(names[c]) + (type == typeof(bool) ? " BIT" : type == typeof(string) ? " TEXT"
                    : type == typeof(double) ? " DOUBLE" : type == typeof(byte) ? " BYTE" : type == typeof(short) ? " SHORT"
                    : type == typeof(int) || type == typeof(long) ? " INTEGER" : "");
            }
            Execute(sqlite, "SAVEPOINT jetcopy;");
            try
            {
                Execute(sqlite, "CREATE TABLE " + Quote(table) + " (" + string.Join(", ", columns) + ");");
                SqliteCommand command = JetDatabase.NewCommand(sqlite);
                try
                {
                    command.CommandText = "INSERT INTO " + Quote(table) + " VALUES (" + string.Join(", ", names.Select((n, i) => "@p" + i)) + ");";
                    foreach (object[] row in rows)
                    {
                        command.Parameters.Clear();
                        for (int i = 0; i < row.Length; i++)
                        {
                            command.Parameters.AddWithValue("@p" + i, row[i] ?? DBNull.Value);
                        }
                        command.ExecuteNonQuery();
                    }
                }
                finally
                {
                    JetDatabase.Release(command);
                }
                Execute(sqlite, "RELEASE jetcopy;");
            }
            catch
            {
                Execute(sqlite, "ROLLBACK TO jetcopy; RELEASE jetcopy;");
                throw;
            }
        }

        // Jet writes the column names in the first row, then the rows; the sheet is added to the
        // workbook, which is created when it does not exist.
        internal static int WriteSheet(string file, string sheetName, OleDbDataReader reader)
        {
            HSSFWorkbook workbook;
            if (File.Exists(file))
            {
                using (var stream = new FileStream(file, FileMode.Open, FileAccess.Read))
                {
                    workbook = new HSSFWorkbook(stream);
                }
            }
            else
            {
                workbook = new HSSFWorkbook();
            }
            if (workbook.GetSheet(sheetName) != null)
            {
                throw new InvalidOperationException("Table '" + sheetName + "' already exists.");
            }
            ISheet sheet = workbook.CreateSheet(sheetName);
            IRow header = sheet.CreateRow(0);
            for (int i = 0; i < reader.FieldCount; i++)
            {
                header.CreateCell(i).SetCellValue(reader.GetName(i));
            }
            int count = 0;
            while (reader.Read())
            {
                IRow row = sheet.CreateRow(++count);
                for (int i = 0; i < reader.FieldCount; i++)
                {
                    object value = reader[i];
                    if (value is bool)
                    {
                        row.CreateCell(i).SetCellValue((bool)value);
                    }
                    else if (value is string)
                    {
                        if (((string)value).Length > 0)
                        {
                            row.CreateCell(i).SetCellValue((string)value);
                        }
                    }
                    else if (!(value is DBNull))
                    {
                        row.CreateCell(i).SetCellValue(Convert.ToDouble(value));
                    }
                }
            }
            using (var stream = new FileStream(file, FileMode.Create, FileAccess.Write))
            {
                workbook.Write(stream);
            }
            return count;
        }

        // Jet's text export: a header row of the column names, text in double quotes, numbers
        // and True/False bare, empty for null, CR LF line ends.
        internal static int WriteCsv(string path, OleDbDataReader reader)
        {
            if (File.Exists(path))
            {
                throw new InvalidOperationException("Table '" + Path.GetFileName(path) + "' already exists.");
            }
            var text = new StringBuilder();
            var names = new string[reader.FieldCount];
            for (int i = 0; i < names.Length; i++)
            {
                names[i] = Quote(reader.GetName(i));
            }
            text.Append(string.Join(",", names)).Append("\r\n");
            int count = 0;
            while (reader.Read())
            {
                var values = new string[names.Length];
                for (int i = 0; i < values.Length; i++)
                {
                    object value = reader[i];
                    values[i] = value is string ? Quote((string)value) : Convert.ToString(value, CultureInfo.InvariantCulture);
                }
                text.Append(string.Join(",", values)).Append("\r\n");
                count++;
            }
            File.WriteAllText(path, text.ToString(), new UTF8Encoding(false));
            return count;
        }

        private static string Quote(string name)
        {
            return "\"" + name.Replace("\"", "\"\"") + "\"";
        }

        private static void Execute(SqliteConnection sqlite, string sql)
        {
            SqliteCommand command = JetDatabase.NewCommand(sqlite);
            try
            {
                command.CommandText = sql;
                command.ExecuteNonQuery();
            }
            finally
            {
                JetDatabase.Release(command);
            }
        }
    }
}
