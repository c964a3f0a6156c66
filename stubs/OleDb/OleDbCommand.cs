// Stand-in for System.Data.OleDb with the Jet 4.0 provider (Windows-only; Mono has no OleDb):
// it hands the SQL to SQLite. The Jet-only forms that the import/export code builds are turned
// into SQLite or into file work here: "?" parameters, TOP n, the String and Memo column types,
// and SELECT ... INTO an Excel sheet, a text file, or a table IN another database.
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace System.Data.OleDb
{
    /// <summary>
    /// Matches the three SELECT ... INTO forms and runs their SELECT through SQLite, then hands the
    /// reader to JetFiles or CopyInto; Prepare rewrites any other SQL and runs it on the
    /// connection's SQLite database. Unlike the public OleDbCommand, it can be made only through
    /// CreateCommand, and Dispose does nothing. Transaction is stored but never checked, while the
    /// public class rejects a command that lacks it when its connection has a pending transaction.
    /// </summary>
    public sealed class OleDbCommand : IDisposable
    {
        private const RegexOptions Options = RegexOptions.IgnoreCase | RegexOptions.Singleline;

        // SELECT ... INTO [Excel 8.0; Database=<file.xls>].[Sheet] FROM ...
        private static readonly Regex intoExcel = new Regex(
            @"^\s*SELECT\s+(?<columns>.+?)\s+INTO\s+\[\s*Excel 8\.0;[^\]]*?Database=(?<file>[^;\]]+)[^\]]*\]\s*\.\s*\[(?<table>[^\]]+)\]\s*(?<from>FROM\s.*)$", Options);
        // SELECT ... INTO [name.csv] IN "<folder>" "Text;" FROM ...
        private static readonly Regex intoText = new Regex(
            @"^\s*SELECT\s+(?<columns>.+?)\s+INTO\s+\[(?<table>[^\]]+)\]\s+IN\s+""(?<folder>[^""]*)""\s*""Text;[^""]*""\s*(?<from>FROM\s.*)$", Options);
        // SELECT ... INTO <table> IN '<project database>' FROM [Sheet$] or [name.csv] ...
        private static readonly Regex intoDatabase = new Regex(
            @"^\s*SELECT\s+(?<columns>.+?)\s+INTO\s+(?:\[(?<table>[^\]]+)\]|(?<table>[^\s\[]+))\s+IN\s+'(?<file>(?:[^']|'')*)'\s*(?<from>FROM\s.*)$", Options);
        private static readonly Regex top = new Regex(@"^\s*SELECT\s+TOP\s+(?<count>\d+)\s+(?<rest>.*?)\s*;?\s*$", Options);
        private static readonly Regex definition = new Regex(@"^\s*(CREATE|ALTER)\s+TABLE\b", Options);
        // Bracketed names and literals pass unchanged.
        private static readonly Regex tokens = new Regex(@"\[[^\]]*\]|'(?:[^']|'')*'|""[^""]*""|\?|\b(?:String|Memo)\b", Options);

        private readonly OleDbConnection connection;
        private readonly OleDbParameterCollection parameters = new OleDbParameterCollection();

        internal OleDbCommand(OleDbConnection connection)
        {
            this.connection = connection;
        }

        public string CommandText { get; set; }

        // The statements run in the connection's savepoint, whichever transaction is set here.
        public OleDbTransaction Transaction { get; set; }

        public OleDbParameterCollection Parameters
        {
            get { return parameters; }
        }

        public int ExecuteNonQuery()
        {
            connection.CheckOpen();
            Match match = intoExcel.Match(CommandText);
            if (match.Success)
            {
                using (OleDbDataReader reader = Select(match))
                {
                    return JetFiles.WriteSheet(match.Groups["file"].Value.Trim(), match.Groups["table"].Value, reader);
                }
            }
            match = intoText.Match(CommandText);
            if (match.Success)
            {
                using (OleDbDataReader reader = Select(match))
                {
                    return JetFiles.WriteCsv(Path.Combine(match.Groups["folder"].Value, match.Groups["table"].Value), reader);
                }
            }
            match = intoDatabase.Match(CommandText);
            if (match.Success)
            {
                using (OleDbDataReader reader = Select(match))
                {
                    return CopyInto(match.Groups["file"].Value.Replace("''", "'"), match.Groups["table"].Value, reader);
                }
            }
            SqliteCommand command = Prepare(CommandText);
            try
            {
                return command.ExecuteNonQuery();
            }
            finally
            {
                JetDatabase.Release(command);
            }
        }

        public OleDbDataReader ExecuteReader()
        {
            connection.CheckOpen();
            SqliteCommand command = Prepare(CommandText);
            return new OleDbDataReader(command, command.ExecuteReader());
        }

        public object ExecuteScalar()
        {
            using (OleDbDataReader reader = ExecuteReader())
            {
                return reader.Read() ? reader[0] : null;
            }
        }

        public void Dispose()
        {
        }

        private OleDbDataReader Select(Match match)
        {
            SqliteCommand command = Prepare("SELECT " + match.Groups["columns"].Value + " " + match.Groups["from"].Value);
            return new OleDbDataReader(command, command.ExecuteReader());
        }

        // Jet creates the table in the named database with the selected rows.
        private static int CopyInto(string file, string table, OleDbDataReader reader)
        {
            var names = new string[reader.FieldCount];
            for (int i = 0; i < names.Length; i++)
            {
                names[i] = reader.GetName(i);
            }
            var rows = new List<object[]>();
            while (reader.Read())
            {
                var row = new object[names.Length];
                for (int i = 0; i < row.Length; i++)
                {
                    row[i] = reader[i];
                }
                rows.Add(row);
            }
            JetDatabase database = JetDatabase.Acquire(file);
            try
            {
                JetFiles.CreateTable(database.Sqlite, table, names, rows);
            }
            finally
            {
                database.Release();
            }
            return rows.Count;
        }

        private SqliteCommand Prepare(string sql)
        {
            connection.LoadTables(sql);
            Match match = top.Match(sql);
            if (match.Success)
            {
                sql = "SELECT " + match.Groups["rest"].Value + " LIMIT " + match.Groups["count"].Value + ";";
            }
            bool isDefinition = definition.IsMatch(sql);
            SqliteCommand command = JetDatabase.NewCommand(connection.Sqlite);
            int index = 0;
            command.CommandText = tokens.Replace(sql, token =>
            {
                if (token.Value == "?")
                {
                    // Jet binds "?" by position; the names given to AddWithValue do not matter.
                    if (index >= parameters.Count)
                    {
                        throw new InvalidOperationException("No value given for one or more required parameters.");
                    }
                    string name = "@p" + index;
                    object value = parameters[index++].Value ?? DBNull.Value;
                    command.Parameters.AddWithValue(name, value is Enum ? Convert.ChangeType(value, Enum.GetUnderlyingType(value.GetType())) : value);
                    return name;
                }
                if (isDefinition && char.IsLetter(token.Value[0]))
                {
                    return "TEXT";
                }
                return token.Value;
            });
            return command;
        }
    }

    /// <summary>
    /// Only adding, clearing, counting and indexing by position; the public collection also has
    /// Add, Remove and lookup by name, and its Count and indexer are public.
    /// </summary>
    public sealed class OleDbParameterCollection
    {
        private readonly List<OleDbParameter> list = new List<OleDbParameter>();

        public OleDbParameter AddWithValue(string parameterName, object value)
        {
            var parameter = new OleDbParameter(parameterName, value);
            list.Add(parameter);
            return parameter;
        }

        public void Clear()
        {
            list.Clear();
        }

        internal int Count
        {
            get { return list.Count; }
        }

        internal OleDbParameter this[int index]
        {
            get { return list[index]; }
        }
    }

    /// <summary>
    /// Name and value are fixed at creation, while the public OleDbParameter has settable
    /// properties such as Value, OleDbType and Direction.
    /// </summary>
    public sealed class OleDbParameter
    {
        internal readonly string ParameterName;
        internal readonly object Value;

        internal OleDbParameter(string parameterName, object value)
        {
            ParameterName = parameterName;
            Value = value;
        }
    }
}
