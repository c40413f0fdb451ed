/*
 * Loads the ward's one authority row, or a fresh one, and saves it back.
 */
using System.Data;
using Raltalin.Data;

namespace Raltalin.Business
{
    /// <summary>The ward's överförmyndare (the supervising authority).</summary>
    public class AuthorityBusiness
    {
        private readonly DataManager mDataManager;
        private readonly int mBeneficiaryId;

        internal AuthorityBusiness(DataManager pDataManager, int pBeneficiaryId)
        {
            mDataManager = pDataManager;
            mBeneficiaryId = pBeneficiaryId;
        }

        /// <summary>The ward's authority row, or a fresh one for the ward.</summary>
        public DataRow Data
        {
            get
            {
                DataRow row = mDataManager.FirstOrNew("authorities", "beneficiaryid = @p0", mBeneficiaryId);
                // The ward is written on every read, so a fresh row is tied to the ward before it
                // is saved.
                row["beneficiaryid"] = mBeneficiaryId;
                return row;
            }
        }

        public void UpdateAuthority(DataRow row)
        {
            mDataManager.Save("authorities", row);
        }
    }
}
