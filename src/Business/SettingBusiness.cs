using System;
using System.Data;
using Raltalin.Data;
using Raltalin.Dto;

namespace Raltalin.Business
{
    /// <summary>The program settings kept in the data file.</summary>
    public class SettingBusiness
    {
        private readonly DataManager mDataManager;

        internal SettingBusiness(DataManager pDataManager)
        {
            mDataManager = pDataManager;
        }

        public ApplicationSettingsDto GetSettingByName(string name)
        {
            object value = mDataManager.Scalar("SELECT value FROM settings WHERE name = @p0", name);
            return new ApplicationSettingsDto { SettingName = name, SettingValue = value == null || value is DBNull ? null : value.ToString() };
        }

        public void UpdateSetting(ApplicationSettingsDto setting)
        {
            mDataManager.Execute("INSERT OR REPLACE INTO settings (id, name, value) VALUES ((SELECT id FROM settings WHERE name = @p0), @p0, @p1)",
                                 setting.SettingName, setting.SettingValue);
        }

        /// <summary>True when the setting holds "True" (any letter case).</summary>
        internal bool IsOn(string name)
        {
            return string.Equals(GetSettingByName(name).SettingValue, "True", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// When the setting is on, a new row of the table without a number in the column gets the next number of
        /// its ward's year.
        /// </summary>
        internal void NumberNewRow(DataRow row, string table, string column, string setting)
        {
            if (row["id"] is DBNull && row[column].ToString().Length == 0 && IsOn(setting))
            {
                row[column] = mDataManager.Scalar("SELECT COALESCE(MAX(CAST(" + column + " AS INTEGER)), 0) + 1 FROM " + table +
                                                  " WHERE beneficiaryid = @p0 AND year = @p1", row["beneficiaryid"], row["year"]).ToString();
            }
        }
    }
}
