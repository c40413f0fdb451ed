/*
 * Lists and deletes the drive log trips of one ward and year, both fixed when the object is made.
 */
using System.Data;
using Raltalin.Data;

namespace Raltalin.Business
{
    /// <summary>The drive log (körjournal) of a ward and year.</summary>
    public class DrivelogsBusiness
    {
        private readonly DataManager mDataManager;
        private readonly int mBeneficiaryId;
        private readonly int mYear;

        internal DrivelogsBusiness(DataManager pDataManager, int pBeneficiaryId, int pYear)
        {
            mDataManager = pDataManager;
            mBeneficiaryId = pBeneficiaryId;
            mYear = pYear;
        }

        public DataRowCollection Drivelogs
        {
            // Rows come by day number, then by id, so trips of one day keep the order they were
            // stored in.
            get { return mDataManager.Query("SELECT * FROM drivelogs WHERE beneficiaryid = @p0 AND year = @p1 ORDER BY dayofyear, id", mBeneficiaryId, mYear).Rows; }
        }

        public void DeleteDrivelog(int drivelogId)
        {
            mDataManager.Execute("DELETE FROM drivelogs WHERE id = @p0", drivelogId);
        }
    }
}
