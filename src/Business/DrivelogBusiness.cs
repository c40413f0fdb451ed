/*
 * Loads and saves one trip row of a ward's drive log. A log id with no stored row yields a fresh
 * row that carries only the ward's id.
 */
using System;
using System.Data;
using Raltalin.Data;

namespace Raltalin.Business
{
    /// <summary>One trip of the ward's drive log; id 0 is a new trip, whose year the form sets.</summary>
    public class DrivelogBusiness
    {
        private readonly DataManager mDataManager;
        private readonly int mBeneficiaryId;
        private readonly int mLogId;

        internal DrivelogBusiness(DataManager pDataManager, int pBeneficiaryId, int pLogId)
        {
            mDataManager = pDataManager;
            mBeneficiaryId = pBeneficiaryId;
            mLogId = pLogId;
        }

        public DataRow Data
        {
            get
            {
                DataRow row = mDataManager.FirstOrNew("drivelogs", "id = @p0", mLogId);
                // A DBNull id marks a fresh row. Only the ward is set here, and nothing else of
                // that row is filled.
                if (row["id"] is DBNull) row["beneficiaryid"] = mBeneficiaryId;
                return row;
            }
        }

        public void UpdateDrivelog(DataRow row)
        {
            mDataManager.Save("drivelogs", row);
        }
    }
}
