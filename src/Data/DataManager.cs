using System;
using System.Data;
using System.IO;
using Mono.Data.Sqlite;

namespace Raltalin.Data
{
    /// <summary>
    /// The connection to one data file (an SQLite database). The static tools reach the file through the
    /// data manager that was created last, which is the one the program works with.
    /// </summary>
    public class DataManager
    {
        private SqliteConnection mConnection;

        public DataManager()
        {
            Current = this;
        }

        public static DataManager Current { get; private set; }

        /// <summary>The path of the connected file, null while none is connected.</summary>
        public string DataFilePath { get; private set; }

        /// <summary>
        /// Opens the data file, creating its folder and an empty file when they are missing. A file that is not
        /// a data file is refused with a readable message.
        /// </summary>
        public void Connect(string dataFilePath)
        {
            Disconnect();
            string fullPath = Path.GetFullPath(dataFilePath);
            Directory.CreateDirectory(Path.GetDirectoryName(fullPath));
            var connection = new SqliteConnection("Data Source=" + fullPath);
            try
            {
                connection.Open();
                using (var command = new SqliteCommand("SELECT count(*) FROM sqlite_master", connection))
                {
                    command.ExecuteScalar();
                }
            }
            catch (SqliteException e)
            {
                connection.Dispose();
                throw new InvalidDataException("Filen " + fullPath + " är inte en datafil för programmet (" + e.Message.Trim() + ").", e);
            }
            mConnection = connection;
            DataFilePath = fullPath;
        }

        public void Disconnect()
        {
            if (mConnection != null)
            {
                mConnection.Dispose();
                mConnection = null;
            }
            DataFilePath = null;
        }

        public SqliteConnection Connection
        {
            get
            {
                if (mConnection == null) throw new InvalidOperationException("Ingen datafil är öppen.");
                return mConnection;
            }
        }

        /// <summary>A command on the connected file with the values bound to @p0, @p1, ...</summary>
        public SqliteCommand CreateCommand(string sql, params object[] values)
        {
            var command = new SqliteCommand(sql, Connection);
            for (int i = 0; i < values.Length; i++)
            {
                command.Parameters.AddWithValue("@p" + i, values[i] ?? DBNull.Value);
            }
            return command;
        }

        /// <summary>The rows of a query, in a table whose columns keep the file's types even when no row is found.</summary>
        public DataTable Query(string sql, params object[] values)
        {
            using (var command = CreateCommand(sql, values))
            using (var adapter = new SqliteDataAdapter(command))
            {
                var table = new DataTable();
                adapter.Fill(table);
                return table;
            }
        }

        public object Scalar(string sql, params object[] values)
        {
            using (var command = CreateCommand(sql, values))
            {
                return command.ExecuteScalar();
            }
        }

        public int Execute(string sql, params object[] values)
        {
            using (var command = CreateCommand(sql, values))
            {
                return command.ExecuteNonQuery();
            }
        }
    }
}
