/*
 * Loads and saves the one annual-note row kept for a ward and year.
 */
using System.Data;
using Raltalin.Data;

namespace Raltalin.Business
{
    /// <summary>The annual note (övriga upplysningar) of a ward and year.</summary>
    public class AnnualNoteBusiness
    {
        private readonly DataManager mDataManager;
        private readonly int mBeneficiaryId;
        private readonly int mYear;

        internal AnnualNoteBusiness(DataManager pDataManager, int pBeneficiaryId, int pYear)
        {
            mDataManager = pDataManager;
            mBeneficiaryId = pBeneficiaryId;
            mYear = pYear;
        }

        public DataRow Data
        {
            get
            {
                // The ward and year are written on every read. A fresh row is then keyed before it
                // is saved, and an existing row receives the same values again.
                DataRow row = mDataManager.FirstOrNew("annualnotes", "beneficiaryid = @p0 AND year = @p1", mBeneficiaryId, mYear);
                row["beneficiaryid"] = mBeneficiaryId;
                row["year"] = mYear;
                return row;
            }
        }

        public void UpdateAnnualNote(DataRow row)
        {
            mDataManager.Save("annualnotes", row);
        }
    }
}
