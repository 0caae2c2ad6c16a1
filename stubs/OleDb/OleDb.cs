/*
 * Stand-in for the Jet OLE DB provider (System.Data.OleDb), which Mono lacks: compiled into
 * RETScreen.exe so it replaces Mono's types, and handing on to SQLite through Mono.Data.Sqlite.
 * Only the members DBManager.DBConnection calls. The connection string is the one DBManager
 * builds: its Data Source names the database file, which must exist and be a database; Provider and
 * the Jet database password are not used (SQLite files carry no password).
 */
using System.Data;
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public sealed class OleDbConnection : IDisposable
    {
        internal SqliteConnection theConnection;

        public OleDbConnection(string connectionString)
        {
            string dataSource = "";
            foreach (string part in connectionString.Split(';'))
            {
                string[] keyValue = part.Split(new char[] { '=' }, 2);
                if (keyValue.Length == 2 && keyValue[0].Trim().Equals("Data Source", StringComparison.OrdinalIgnoreCase))
                    dataSource = keyValue[1].Trim();
            }
            SqliteConnectionStringBuilder builder = new SqliteConnectionStringBuilder();
            builder.DataSource = dataSource;
            builder.FailIfMissing = true;
            theConnection = new SqliteConnection(builder.ToString());
        }

        public ConnectionState State
        {
            get { return theConnection.State; }
        }

        /// <summary>Fails, as Jet does, for a missing file or one that is not a database.</summary>
        public void Open()
        {
            theConnection.Open();
            try
            {
                using (SqliteCommand check = new SqliteCommand("SELECT count(*) FROM sqlite_master;", theConnection))
                    check.ExecuteScalar();
            }
            catch (Exception)
            {
                theConnection.Close();
                throw;
            }
        }

        public void Close()
        {
            theConnection.Close();
        }

        public void Dispose()
        {
            theConnection.Dispose();
        }
    }

    public sealed class OleDbCommand
    {
        internal SqliteCommand theCommand;

        public OleDbCommand()
        {
            theCommand = new SqliteCommand();
        }

        public OleDbCommand(string cmdText, OleDbConnection connection)
        {
            theCommand = new SqliteCommand(cmdText, connection.theConnection);
        }
    }

    public sealed class OleDbDataAdapter
    {
        private SqliteDataAdapter theAdapter;

        public OleDbDataAdapter()
        {
            theAdapter = new SqliteDataAdapter();
        }

        public OleDbDataAdapter(OleDbCommand selectCommand)
        {
            theAdapter = new SqliteDataAdapter(selectCommand.theCommand);
        }

        /// <summary>Runs the command (a SELECT, or a DELETE or UPDATE) and adds its rows to the table.</summary>
        public int Fill(DataSet dataSet, string srcTable)
        {
            return theAdapter.Fill(dataSet, srcTable);
        }

        public int Update(DataSet dataSet, string srcTable)
        {
            return theAdapter.Update(dataSet, srcTable);
        }
    }
}
