using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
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

        /// <summary>The path of the data file last connected, or tried.</summary>
        public string DataFilePath { get; private set; }

        /// <summary>
        /// Opens the data file, creating its folder and an empty file when they are missing. A file that is not
        /// a data file is refused with a readable message.
        /// </summary>
        public void Connect(string dataFilePath)
        {
            Disconnect();
            DataFilePath = Path.GetFullPath(dataFilePath);
            Directory.CreateDirectory(Path.GetDirectoryName(DataFilePath));
            mConnection = Open(DataFilePath);
        }

        /// <summary>An open connection to the file, which must be a data file (or new).</summary>
        public static SqliteConnection Open(string path)
        {
            var connection = new SqliteConnection("Data Source=" + path);
            try
            {
                connection.Open();
                using (var command = new SqliteCommand("SELECT count(*) FROM sqlite_master", connection))
                {
                    command.ExecuteScalar();
                }
                return connection;
            }
            catch (SqliteException e)
            {
                connection.Dispose();
                throw new InvalidDataException("Filen " + path + " är inte en datafil för programmet (" + e.Message.Trim() + ").", e);
            }
        }

        /// <summary>Closes the file. DataFilePath keeps naming it, also after a failed connect.</summary>
        public void Disconnect()
        {
            if (mConnection != null)
            {
                mConnection.Dispose();
                mConnection = null;
            }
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

        /// <summary>The first row of the table that matches, or a fresh row (without id) when none does.</summary>
        public DataRow FirstOrNew(string table, string where, params object[] values)
        {
            DataTable rows = Query("SELECT * FROM " + table + " WHERE " + where + " ORDER BY id LIMIT 1", values);
            if (rows.Rows.Count == 0) rows.Rows.Add(rows.NewRow());
            return rows.Rows[0];
        }

        public DataRow NewRow(string table)
        {
            return FirstOrNew(table, "0");
        }

        /// <summary>
        /// Stores the row's values of the table's columns: a row without an id is inserted and gets the new id,
        /// any other row is updated. Returns the id.
        /// </summary>
        public int Save(string table, DataRow row)
        {
            var columns = new List<string>();
            var values = new List<object>();
            foreach (DataRow column in Query("PRAGMA table_info(" + table + ")").Rows)
            {
                var name = (string)column["name"];
                if (name == "id" || !row.Table.Columns.Contains(name)) continue;
                columns.Add(name);
                values.Add(row[name]);
            }
            object id = row["id"];
            if (id is DBNull || Convert.ToInt64(id) == 0)
            {
                Execute("INSERT INTO " + table + " (" + string.Join(", ", columns) + ") VALUES (" +
                        string.Join(", ", columns.Select((c, i) => "@p" + i)) + ")", values.ToArray());
                row["id"] = Scalar("SELECT last_insert_rowid()");
            }
            else
            {
                values.Add(id);
                Execute("UPDATE " + table + " SET " + string.Join(", ", columns.Select((c, i) => c + " = @p" + i)) +
                        " WHERE id = @p" + columns.Count, values.ToArray());
            }
            return Convert.ToInt32(row["id"]);
        }

        /// <summary>Runs the work in one transaction, rolled back when it throws.</summary>
        public void InTransaction(Action work)
        {
            using (var transaction = Connection.BeginTransaction())
            {
                work();
                transaction.Commit();
            }
        }
    }
}
