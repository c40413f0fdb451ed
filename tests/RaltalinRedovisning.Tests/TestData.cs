/*
 * Gives each caller its own data file in a new, uniquely named temporary folder. It connects a
 * DataManager to that file and runs the application updater, so the file gets the current schema
 * before the manager is returned.
 */
using System;
using System.IO;
using Raltalin.Data;
using Raltalin.Utilities;

namespace RaltalinRedovisning.Tests
{
    /// <summary>A fresh data file in a temporary folder, brought to the current schema.</summary>
    public static class TestData
    {
        public static string NewFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "gartero-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        public static DataManager NewDataFile()
        {
            var data = new DataManager();
            data.Connect(Path.Combine(NewFolder(), "test.sqlite"));
            ApplicationUpdater.DoUpdateThings();
            return data;
        }
    }
}
