/*
 * Loads one ward's own row by its id and saves it back.
 */
using System.Data;
using Raltalin.Data;

namespace Raltalin.Business
{
    /// <summary>One ward's contact information.</summary>
    public class BeneficiaryBusiness
    {
        private readonly DataManager mDataManager;
        private readonly int mBeneficiaryId;

        internal BeneficiaryBusiness(DataManager pDataManager, int pBeneficiaryId)
        {
            mDataManager = pDataManager;
            mBeneficiaryId = pBeneficiaryId;
        }

        public DataRow Data
        {
            // The row is returned as read. Unlike the authority and annual-note rows, no key
            // column is filled in here.
            get { return mDataManager.FirstOrNew("beneficiaries", "id = @p0", mBeneficiaryId); }
        }

        public void UpdateBeneficiary(DataRow row)
        {
            mDataManager.Save("beneficiaries", row);
        }
    }
}
