using System;
using System.Data;
using System.Linq;
using Raltalin.Data;

namespace Raltalin.Utilities
{
    /// <summary>The command tool of the service windows: SQL typed by support, run on the connected data file.</summary>
    public static class CommandoTool
    {
        /// <summary>
        /// Runs the command and returns the number of rows it changed. With useTransaction the command runs in
        /// a transaction that is rolled back when it fails.
        /// </summary>
        public static int RunCommand(string command, bool useTransaction)
        {
            DataManager data = DataManager.Current;
            if (!useTransaction)
            {
                return data.Execute(command);
            }
            int result = 0;
            data.InTransaction(() => result = data.Execute(command));
            return result;
        }

        public static string GetTableNames()
        {
            DataTable tables = DataManager.Current.Query("SELECT name FROM sqlite_master WHERE type = 'table' ORDER BY name");
            return string.Join(Environment.NewLine, tables.Rows.Cast<DataRow>().Select(row => row["name"].ToString()));
        }
    }
}
