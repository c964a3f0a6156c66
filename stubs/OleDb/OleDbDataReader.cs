// Stand-in for System.Data.OleDb with the Jet 4.0 provider (Windows-only; Mono has no OleDb):
// it hands the SQL to SQLite. Values come back as Jet gives them: Integer (and COUNT) as int, Byte
// as byte, Bit as bool, numbers from a sheet as double, text as string, empty as DBNull.
using Microsoft.Data.Sqlite;

namespace System.Data.OleDb
{
    public sealed class OleDbDataReader : IDisposable
    {
        private readonly SqliteCommand command;
        private readonly SqliteDataReader reader;

        internal OleDbDataReader(SqliteCommand command, SqliteDataReader reader)
        {
            this.command = command;
            this.reader = reader;
        }

        public object this[int index]
        {
            get { return GetValue(index); }
        }

        public object this[string name]
        {
            get
            {
                for (int i = 0; i < reader.FieldCount; i++)
                {
                    if (string.Compare(reader.GetName(i), name, true) == 0)
                    {
                        return GetValue(i);
                    }
                }
                throw new IndexOutOfRangeException(name);
            }
        }

        public bool Read()
        {
            return reader.Read();
        }

        public void Dispose()
        {
            JetDatabase.Release(command, reader);
        }

        internal int FieldCount
        {
            get { return reader.FieldCount; }
        }

        internal string GetName(int index)
        {
            return reader.GetName(index);
        }

        private object GetValue(int index)
        {
            object value = reader.GetValue(index);
            if (!(value is long) && !(value is string))
            {
                return value;
            }
            string type = reader.GetDataTypeName(index).ToUpperInvariant();
            bool isBit = type == "BIT" || type == "YESNO" || type == "LOGICAL" || type == "BOOLEAN";
            if (value is long)
            {
                long number = (long)value;
                if (isBit)
                {
                    return number != 0;
                }
                if (type == "BYTE")
                {
                    return (byte)number;
                }
                if (type == "SHORT" || type == "SMALLINT")
                {
                    return (short)number;
                }
                return number >= int.MinValue && number <= int.MaxValue ? (object)(int)number : number;
            }
            bool flag;
            if (isBit && value is string && bool.TryParse((string)value, out flag))
            {
                return flag;
            }
            return value;
        }
    }

    public sealed class OleDbDataAdapter : IDisposable
    {
        private readonly OleDbCommand selectCommand;

        public OleDbDataAdapter(OleDbCommand selectCommand)
        {
            this.selectCommand = selectCommand;
        }

        public int Fill(DataTable dataTable)
        {
            int count = 0;
            using (OleDbDataReader reader = selectCommand.ExecuteReader())
            {
                for (int i = 0; i < reader.FieldCount; i++)
                {
                    // Each column is typed object, so a cell keeps whatever runtime type GetValue
                    // returned. The public OleDbDataAdapter.Fill instead types new columns after
                    // the provider's field types, and it reuses a column the table already has
                    // where this Columns.Add throws on the duplicate name.
                    dataTable.Columns.Add(reader.GetName(i), typeof(object));
                }
                while (reader.Read())
                {
                    var values = new object[reader.FieldCount];
                    for (int i = 0; i < values.Length; i++)
                    {
                        values[i] = reader[i];
                    }
                    dataTable.Rows.Add(values);
                    count++;
                }
            }
            return count;
        }

        public void Dispose()
        {
        }
    }
}
