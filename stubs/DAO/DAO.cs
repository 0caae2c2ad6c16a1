/*
 * Stand-in for the DAO engine (Windows COM) that DBManager uses to compact and create database
 * files, handing on to SQLite through Mono.Data.Sqlite. Only the members DBManager calls. Locales
 * and options are not used; SQLite files carry no password, so the password arguments and
 * NewPassword change nothing.
 */
using System;
using System.IO;
using Mono.Data.Sqlite;

namespace DAO
{
    public class DBEngine
    {
        private Workspaces theWorkspaces = new Workspaces();

        public Workspaces Workspaces
        {
            get { return theWorkspaces; }
        }

        /// <summary>Writes a compacted copy of the source database to the target file.</summary>
        public void CompactDatabase(string SrcName, string DstName, object DstLocale, object Options, object SrcLocale)
        {
            if (File.Exists(DstName))
                throw new IOException("Database '" + DstName + "' already exists.");
            using (SqliteConnection source = Database.Connect(SrcName, true))
            using (SqliteCommand vacuum = new SqliteCommand("VACUUM INTO @target;", source))
            {
                vacuum.Parameters.AddWithValue("@target", Path.GetFullPath(DstName));
                vacuum.ExecuteNonQuery();
            }
        }
    }

    public class Workspaces
    {
        private Workspace theDefaultWorkspace = new Workspace();

        public Workspace this[object Item]
        {
            get { return theDefaultWorkspace; }
        }
    }

    public class Workspace
    {
        /// <summary>Creates an empty database file; an existing file is refused.</summary>
        public Database CreateDatabase(string Name, string Connect, object Option)
        {
            if (File.Exists(Name))
                throw new IOException("Database '" + Name + "' already exists.");
            return new Database(Database.Connect(Name, false));
        }
    }

    public class Database
    {
        private SqliteConnection theConnection;

        internal Database(SqliteConnection connection)
        {
            theConnection = connection;
            // Writing the schema version makes SQLite write the file's header.
            using (SqliteCommand header = new SqliteCommand("PRAGMA user_version = 0;", connection))
                header.ExecuteNonQuery();
        }

        internal static SqliteConnection Connect(string path, bool mustExist)
        {
            SqliteConnectionStringBuilder builder = new SqliteConnectionStringBuilder();
            builder.DataSource = path;
            builder.FailIfMissing = mustExist;
            SqliteConnection connection = new SqliteConnection(builder.ToString());
            connection.Open();
            return connection;
        }

        public void NewPassword(string bstrOld, string bstrNew)
        {
        }

        public void Close()
        {
            theConnection.Close();
        }
    }
}
