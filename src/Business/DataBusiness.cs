using System;
using System.IO;
using Raltalin.Data;
using Raltalin.Utilities;

namespace Raltalin.Business
{
    /// <summary>Operations on the data file itself: backup, restore, choosing another file and compacting.</summary>
    public class DataBusiness
    {
        private readonly DataManager mDataManager;

        internal DataBusiness(DataManager pDataManager)
        {
            mDataManager = pDataManager;
        }

        /// <summary>Writes a copy of the data file.</summary>
        public void Backup(string fileName)
        {
            File.Copy(mDataManager.DataFilePath, fileName, true);
        }

        /// <summary>Puts the copy, which must be a data file, in place of the current file and opens it.</summary>
        public void Restore(string fileName)
        {
            DataManager.Open(fileName).Dispose();
            string current = mDataManager.DataFilePath;
            mDataManager.Disconnect();
            File.Copy(fileName, current, true);
            mDataManager.Connect(current);
        }

        /// <summary>Opens another data file; the program opens it at the next start too.</summary>
        public void Select(string fileName)
        {
            mDataManager.Connect(fileName);
            using (var key = RegistryTool.GetApplicationRegistryKey())
            {
                key.SetValue("datafile", mDataManager.DataFilePath);
            }
        }

        /// <summary>Opens the default data file, in the program's folder of the user's application data.</summary>
        public void SelectDefault()
        {
            Select(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "GarteRo", SettingsTool.GetDbName()));
        }

        public void Compact()
        {
            mDataManager.Execute("VACUUM");
        }
    }
}
