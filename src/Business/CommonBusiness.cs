using Raltalin.Data;

namespace Raltalin.Business
{
    public class CommonBusiness
    {
        private readonly DataManager mDataManager;

        internal CommonBusiness(DataManager pDataManager)
        {
            mDataManager = pDataManager;
        }

        /// <summary>Replaces oldValue by newValue in the column of every row of the table (the caller's own names).</summary>
        public void UpdateDbValue(string table, string column, string oldValue, string newValue)
        {
            mDataManager.Execute("UPDATE " + table + " SET " + column + " = @p0 WHERE " + column + " = @p1", newValue, oldValue);
        }
    }
}
