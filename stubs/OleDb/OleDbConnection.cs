// Stand-in for System.Data.OleDb with the Jet 4.0 provider (Windows-only; Mono has no OleDb):
// it hands the SQL to SQLite (Microsoft.Data.Sqlite). The project database is a SQLite file; an
// "Excel 8.0" source (.xls, read with NPOI) or a "Text" source (a folder of .csv files) is copied
// into an in-memory SQLite database, one table per sheet ("[Sheet$]") or file ("[name.csv]").
using System.Collections.Generic;
using System.Data.Common;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;
using NPOI.HSSF.UserModel;

namespace System.Data.OleDb
{
    public sealed class OleDbConnection : IDisposable
    {
        private readonly string dataSource;
        private readonly string extendedProperties;
        private readonly List<OleDbTransaction> transactions = new List<OleDbTransaction>();
        private readonly HashSet<string> loadedTables = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        private HSSFWorkbook workbook;

        // The project database (shared by every connection to the same file), or null for an
        // Excel or Text source.
        internal JetDatabase Database;
        // The project database's connection, or this connection's in-memory copy of the sheets/files.
        internal SqliteConnection Sqlite;

        public OleDbConnection(string connectionString)
        {
            var builder = new DbConnectionStringBuilder();
            builder.ConnectionString = connectionString;
            object value;
            dataSource = builder.TryGetValue("Data Source", out value) ? value.ToString() : "";
            extendedProperties = builder.TryGetValue("Extended Properties", out value) ? value.ToString() : "";
        }

        private bool IsExcel { get { return extendedProperties.StartsWith("Excel", StringComparison.OrdinalIgnoreCase); } }

        private bool IsText { get { return extendedProperties.StartsWith("Text", StringComparison.OrdinalIgnoreCase); } }

        // HDR=No: the columns are F1, F2, ...; otherwise the first row names them.
        private bool HasHeader
        {
            get { return !extendedProperties.Replace(" ", "").ToUpperInvariant().Contains("HDR=NO"); }
        }

        public ConnectionState State
        {
            get { return Sqlite != null ? ConnectionState.Open : ConnectionState.Closed; }
        }

        public void Open()
        {
            if (Sqlite != null)
            {
                throw new InvalidOperationException("The connection is already open.");
            }
            if (IsExcel)
            {
                using (var stream = new FileStream(dataSource, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    workbook = new HSSFWorkbook(stream);
                }
                Sqlite = JetDatabase.OpenSqlite(":memory:");
            }
            else if (IsText)
            {
                if (!Directory.Exists(dataSource))
                {
                    throw new DirectoryNotFoundException("'" + dataSource + "' is not a valid path.");
                }
                Sqlite = JetDatabase.OpenSqlite(":memory:");
            }
            else
            {
                Database = JetDatabase.Acquire(dataSource);
                Sqlite = Database.Sqlite;
            }
        }

        // Jet rolls back what the connection left uncommitted.
        public void Close()
        {
            if (Sqlite == null)
            {
                return;
            }
            for (int i = transactions.Count - 1; i >= 0; i--)
            {
                if (transactions[i].Connection != null)
                {
                    transactions[i].Rollback();
                }
            }
            transactions.Clear();
            if (Database != null)
            {
                Database.Release();
                Database = null;
            }
            else
            {
                Sqlite.Dispose();
            }
            Sqlite = null;
            workbook = null;
            loadedTables.Clear();
        }

        public void Dispose()
        {
            Close();
        }

        public OleDbCommand CreateCommand()
        {
            return new OleDbCommand(this);
        }

        public OleDbTransaction BeginTransaction()
        {
            CheckOpen();
            var transaction = new OleDbTransaction(this);
            transactions.Add(transaction);
            return transaction;
        }

        // Only OleDbSchemaGuid.Tables: one row per table (a sheet as "Name$", a text file as
        // "name#csv"), sorted by name as Jet lists them; restrictions[2] is the name, [3] the type.
        public DataTable GetOleDbSchemaTable(Guid schema, object[] restrictions)
        {
            CheckOpen();
            if (schema != OleDbSchemaGuid.Tables)
            {
                throw new NotSupportedException("Only OleDbSchemaGuid.Tables is supported.");
            }
            IEnumerable<string> names;
            if (IsExcel)
            {
                names = Enumerable.Range(0, workbook.NumberOfSheets).Select(i => workbook.GetSheetName(i) + "$");
            }
            else if (IsText)
            {
                string[] extensions = { ".csv", ".txt", ".tab", ".asc" };
                names = Directory.GetFiles(dataSource).Select(Path.GetFileName)
                    .Where(f => extensions.Contains(Path.GetExtension(f).ToLowerInvariant()))
                    .Select(f => f.Replace('.', '#'));
            }
            else
            {
                var list = new List<string>();
                SqliteCommand command = JetDatabase.NewCommand(Sqlite);
                command.CommandText = "SELECT name FROM sqlite_master WHERE type = 'table' AND name NOT LIKE 'sqlite%';";
                SqliteDataReader reader = command.ExecuteReader();
                try
                {
                    while (reader.Read())
                    {
                        list.Add(reader.GetString(0));
                    }
                }
                finally
                {
                    JetDatabase.Release(command, reader);
                }
                names = list;
            }

            var table = new DataTable("Tables");
            table.Columns.Add("TABLE_CATALOG");
            table.Columns.Add("TABLE_SCHEMA");
            table.Columns.Add("TABLE_NAME");
            table.Columns.Add("TABLE_TYPE");
            foreach (string name in names.OrderBy(n => n, StringComparer.OrdinalIgnoreCase))
            {
                if (Restricts(restrictions, 2, name) || Restricts(restrictions, 3, "TABLE"))
                {
                    continue;
                }
                table.Rows.Add(DBNull.Value, DBNull.Value, name, "TABLE");
            }
            return table;
        }

        private static bool Restricts(object[] restrictions, int index, string value)
        {
            return restrictions != null && restrictions.Length > index && restrictions[index] != null
                && string.Compare(restrictions[index].ToString(), value, true) != 0;
        }

        internal void CheckOpen()
        {
            if (Sqlite == null)
            {
                throw new InvalidOperationException("The connection is not open.");
            }
        }

        internal void Forget(OleDbTransaction transaction)
        {
            transactions.Remove(transaction);
        }

        // On an Excel or Text source, copies each sheet or file that the SQL names in brackets
        // into the in-memory database the first time it is named.
        internal void LoadTables(string sql)
        {
            if (Database != null)
            {
                return;
            }
            foreach (Match match in Regex.Matches(sql, @"\[([^\]]+)\]"))
            {
                string name = match.Groups[1].Value;
                if (loadedTables.Contains(name))
                {
                    continue;
                }
                List<object[]> rows = null;
                if (IsExcel && name.EndsWith("$"))
                {
                    string sheetName = name.Substring(0, name.Length - 1);
                    for (int i = 0; i < workbook.NumberOfSheets; i++)
                    {
                        if (string.Compare(workbook.GetSheetName(i), sheetName, true) == 0)
                        {
                            rows = JetFiles.ReadSheet(workbook.GetSheetAt(i));
                        }
                    }
                }
                else if (IsText)
                {
                    string path = Path.Combine(dataSource, name);
                    if (!File.Exists(path))
                    {
                        path = Path.Combine(dataSource, name.Replace('#', '.'));
                    }
                    if (File.Exists(path))
                    {
                        rows = JetFiles.ReadCsv(path);
                    }
                }
                if (rows != null)
                {
                    JetFiles.CreateTable(Sqlite, name, rows, HasHeader, IsText);
                    loadedTables.Add(name);
                }
            }
        }
    }

    // One SQLite connection per project database file, shared by every OleDbConnection to it, so
    // that a second connection opened while the first holds a transaction works as with Jet
    // instead of waiting for SQLite's file lock. Transactions are savepoints on it.
    internal sealed class JetDatabase
    {
        private static readonly Dictionary<string, JetDatabase> open = new Dictionary<string, JetDatabase>();
        private static bool initialized;

        private readonly string path;
        private int users;
        internal readonly SqliteConnection Sqlite;
        // Savepoints not yet released, innermost last.
        internal readonly List<OleDbTransaction> Transactions = new List<OleDbTransaction>();

        private JetDatabase(string path)
        {
            this.path = path;
            Sqlite = OpenSqlite(path);
        }

        internal static JetDatabase Acquire(string dataSource)
        {
            string path = Path.GetFullPath(dataSource);
            lock (open)
            {
                JetDatabase database;
                if (!open.TryGetValue(path, out database))
                {
                    database = new JetDatabase(path);
                    open.Add(path, database);
                }
                database.users++;
                return database;
            }
        }

        internal void Release()
        {
            lock (open)
            {
                if (--users == 0)
                {
                    open.Remove(path);
                    Sqlite.Dispose();
                }
            }
        }

        internal void Execute(string sql)
        {
            SqliteCommand command = NewCommand(Sqlite);
            try
            {
                command.CommandText = sql;
                command.ExecuteNonQuery();
            }
            finally
            {
                Release(command);
            }
        }

        // An import's worker thread and the window's thread use the same connection (Jet's are
        // free-threaded): SQLite's connection keeps a list of its commands, which is changed only
        // under its lock.
        internal static SqliteCommand NewCommand(SqliteConnection sqlite)
        {
            lock (sqlite)
            {
                return sqlite.CreateCommand();
            }
        }

        internal static void Release(SqliteCommand command, SqliteDataReader reader = null)
        {
            lock (command.Connection)
            {
                if (reader != null)
                {
                    reader.Dispose();
                }
                command.Dispose();
            }
        }

        // An existing file only (Jet does not create the database); ":memory:" for a sheet copy.
        // LEN is Jet's: the length of the value as text, so LEN(12) is 2 for a number from a sheet.
        internal static SqliteConnection OpenSqlite(string dataSource)
        {
            lock (open)
            {
                if (!initialized)
                {
                    SQLitePCL.Batteries.Init();
                    initialized = true;
                }
            }
            var builder = new SqliteConnectionStringBuilder();
            builder.DataSource = dataSource;
            builder.Mode = dataSource == ":memory:" ? SqliteOpenMode.Memory : SqliteOpenMode.ReadWrite;
            builder.Pooling = false;
            var connection = new SqliteConnection(builder.ToString());
            connection.Open();
            connection.CreateFunction("LEN", (object value) => value == null || value is DBNull
                ? (long?)null : Convert.ToString(value, CultureInfo.CurrentCulture).Length);
            return connection;
        }
    }
}
