/*
 * Tests the data file itself. The updater must build the tables and settings and keep stored
 * values when run again. Connecting must create missing folders and refuse files that are not data
 * files. A command run in a transaction must be undone when any part of it fails.
 */
using System;
using System.IO;
using Raltalin.Data;
using Raltalin.Utilities;
using Xunit;

namespace RaltalinRedovisning.Tests
{
    public class DataFileTests
    {
        [Fact]
        public void UpdateCreatesTablesAndSettingsAndIsHarmlessTheSecondTime()
        {
            DataManager data = TestData.NewDataFile();
            // The value is changed before the updater runs, so the assertions below can show that
            // a second run keeps a stored setting and adds no duplicate rows.
            data.Execute("UPDATE settings SET value = 'False' WHERE name = 'confirmonedit'");

            ApplicationUpdater.DoUpdateThings();

            foreach (string table in new[] { "accounts", "transactions", "accounttransactions", "years", "settings", "trustee" })
            {
                Assert.Contains(table, CommandoTool.GetTableNames().Split(new[] { Environment.NewLine }, StringSplitOptions.None));
            }
            Assert.Equal(6L, data.Scalar("SELECT count(*) FROM settings"));
            Assert.Equal("False", data.Scalar("SELECT value FROM settings WHERE name = 'confirmonedit'"));
        }

        [Fact]
        public void ConnectCreatesTheFolderAndRefusesAFileThatIsNotADataFile()
        {
            string folder = TestData.NewFolder();
            var data = new DataManager();
            data.Connect(Path.Combine(folder, "ny", "data.sqlite"));
            Assert.True(File.Exists(Path.Combine(folder, "ny", "data.sqlite")));

            string text = Path.Combine(folder, "text.sqlite");
            File.WriteAllText(text, "Det här är ingen datafil, bara text som är tillräckligt lång för att läsas.");
            Assert.Throws<InvalidDataException>(() => data.Connect(text));
        }

        [Fact]
        public void CommandInATransactionIsRolledBackWhenItFails()
        {
            DataManager data = TestData.NewDataFile();

            Assert.Equal(1, CommandoTool.RunCommand("INSERT INTO events (name) VALUES ('Läkarbesök')", true));
            // The first insert in this batch succeeds before the second fails on a missing table.
            // Because it runs in a transaction, the first insert is rolled back and the count
            // stays 1.
            Assert.ThrowsAny<Exception>(() => CommandoTool.RunCommand("INSERT INTO events (name) VALUES ('Tandläkare'); INSERT INTO saknas VALUES (1)", true));
            Assert.Equal(1L, data.Scalar("SELECT count(*) FROM events"));
        }
    }
}
