// Stand-in for SQL Server Compact (System.Data.SqlServerCe), which no package registry serves.
// It holds only the members that db.cs (class Databaze) calls and hands the work on to SQLite
// through Mono's own Mono.Data.Sqlite.
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public class SqlCeConnection
    {
        internal readonly SqliteConnection connection;

        public SqlCeConnection(string connectionString)
        {
            this.connection = new SqliteConnection(connectionString);
        }

        public void Open()
        {
            this.connection.Open();
        }

        public void Close()
        {
            this.connection.Close();
        }
    }

    public class SqlCeCommand : IDisposable
    {
        private readonly SqliteCommand command;

        public SqlCeCommand(string commandText, SqlCeConnection connection)
        {
            this.command = new SqliteCommand(commandText, connection.connection);
        }

        public SqlCeDataReader ExecuteReader()
        {
            return new SqlCeDataReader(this.command.ExecuteReader());
        }

        public int ExecuteNonQuery()
        {
            return this.command.ExecuteNonQuery();
        }

        public void Dispose()
        {
            this.command.Dispose();
        }
    }

    /// <summary>
    /// Unlike the real SqlCeDataReader, this stub is not IDisposable, so nothing here closes the
    /// SQLite reader.
    /// </summary>
    public class SqlCeDataReader
    {
        private readonly SqliteDataReader reader;

        internal SqlCeDataReader(SqliteDataReader reader)
        {
            this.reader = reader;
        }

        public bool Read()
        {
            return this.reader.Read();
        }

        public string GetString(int i)
        {
            return this.reader.GetString(i);
        }
    }
}
