/*
 * Reads and writes the diary entries of one ward and one year through the shared DataManager. The
 * ward and year are fixed at construction, so every list and every fresh row belongs to them. A
 * fresh entry is prefilled here before the form fills its controls. Saving returns the value the
 * form keeps as the entry's id.
 */
using System;
using System.Data;
using Raltalin.Data;

namespace Raltalin.Business
{
    /// <summary>The diary (dagbok) of a ward and year.</summary>
    public class DiariumsBusiness
    {
        private readonly DataManager mDataManager;
        private readonly int mBeneficiaryId;
        private readonly int mYear;

        internal DiariumsBusiness(DataManager pDataManager, int pBeneficiaryId, int pYear)
        {
            mDataManager = pDataManager;
            mBeneficiaryId = pBeneficiaryId;
            mYear = pYear;
        }

        public DataRowCollection Diariums
        {
            // Ordering by id after dayofyear keeps entries of the same day in the order they were
            // stored.
            get { return mDataManager.Query("SELECT * FROM diariums WHERE beneficiaryid = @p0 AND year = @p1 ORDER BY dayofyear, id", mBeneficiaryId, mYear).Rows; }
        }

        /// <summary>The entry's row; id 0 gives a fresh row of the ward and year, dated today within the year, else 1 January.</summary>
        public DataRow GetDiarium(int diariumId)
        {
            DataRow row = mDataManager.FirstOrNew("diariums", "id = @p0", diariumId);
            if (row["id"] is DBNull)
            {
                row["beneficiaryid"] = mBeneficiaryId;
                row["year"] = mYear;
                row["dayofyear"] = DateTime.Today.Year == mYear ? DateTime.Today.DayOfYear : 1;
            }
            return row;
        }

        public int UpdateDiarium(DataRow row)
        {
            return mDataManager.Save("diariums", row);
        }

        public void DeleteDiarium(int diariumId)
        {
            mDataManager.Execute("DELETE FROM diariums WHERE id = @p0", diariumId);
        }
    }
}
