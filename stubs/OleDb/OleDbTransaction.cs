// Stand-in for System.Data.OleDb with the Jet 4.0 provider (Windows-only; Mono has no OleDb):
// it hands the SQL to SQLite. A transaction on the project database is a SQLite savepoint; on an
// Excel or Text source (which Jet does not write to) it does nothing.
namespace System.Data.OleDb
{
    public sealed class OleDbTransaction : IDisposable
    {
        private static int count;

        private OleDbConnection connection;
        private readonly JetDatabase database;
        private readonly string savepoint;

        internal OleDbTransaction(OleDbConnection connection)
        {
            this.connection = connection;
            database = connection.Database;
            if (database != null)
            {
                savepoint = "jet" + System.Threading.Interlocked.Increment(ref count);
                database.Execute("SAVEPOINT " + savepoint + ";");
                database.Transactions.Add(this);
            }
        }

        // Null once the transaction is committed or rolled back.
        public OleDbConnection Connection
        {
            get { return connection; }
        }

        public void Commit()
        {
            End(false);
        }

        public void Rollback()
        {
            End(true);
        }

        public void Dispose()
        {
            if (connection != null)
            {
                Rollback();
            }
        }

        private void End(bool rollback)
        {
            if (connection == null)
            {
                throw new InvalidOperationException("This OleDbTransaction has completed; it is no longer usable.");
            }
            connection.Forget(this);
            connection = null;
            if (database == null)
            {
                return;
            }
            // A savepoint already ended with an outer one is gone.
            int index = database.Transactions.IndexOf(this);
            if (index < 0)
            {
                return;
            }
            database.Transactions.RemoveRange(index, database.Transactions.Count - index);
            database.Execute(rollback
                ? "ROLLBACK TO " + savepoint + "; RELEASE " + savepoint + ";"
                : "RELEASE " + savepoint + ";");
        }
    }

    public sealed class OleDbSchemaGuid
    {
        public static readonly Guid Tables = new Guid("c8b52229-5cf3-11ce-ade5-00aa0044773d");
    }
}
