/*
 * Lists the wards, makes fresh ward rows, tells whether the trustee is named, and deletes a ward
 * with its rows. Deletion runs in one transaction, so a failure leaves nothing half removed.
 */
using System.Data;
using Raltalin.Data;

namespace Raltalin.Business
{
    /// <summary>All wards of the data file.</summary>
    public class BeneficiariesBusiness
    {
        /// <summary>The tables whose rows belong to a ward through their beneficiaryid.</summary>
        private static readonly string[] WardTables =
        {
            "years", "accounts", "transactions", "attachments", "drivelogs", "diariums", "dependants", "authorities", "annualnotes"
        };

        private readonly DataManager mDataManager;

        internal BeneficiariesBusiness(DataManager pDataManager)
        {
            mDataManager = pDataManager;
        }

        public DataRowCollection Beneficiaries
        {
            get { return mDataManager.Query("SELECT * FROM beneficiaries ORDER BY lastname, firstname").Rows; }
        }

        public DataRow CreateBeneficiary()
        {
            // A fresh, unstored row with the beneficiaries columns and no id.
            return mDataManager.NewRow("beneficiaries");
        }

        /// <summary>True once the trustee has a first and a last name.</summary>
        public bool IsTrusteeSetup
        {
            get
            {
                // COALESCE counts a NULL name as empty, so a trustee with a last name of NULL
                // gives false.
                return (long)mDataManager.Scalar("SELECT count(*) FROM trustee WHERE COALESCE(firstname, '') <> '' AND COALESCE(lastname, '') <> ''") > 0;
            }
        }

        /// <summary>Removes the ward with every row that belongs to it.</summary>
        public void DeleteBeneficiary(int beneficiaryId)
        {
            mDataManager.InTransaction(() =>
            {
                // Entries are found through the ward's transactions or accounts, so this must run
                // before those rows go; afterwards the subqueries would match nothing.
                mDataManager.Execute("DELETE FROM accounttransactions WHERE transactionid IN (SELECT id FROM transactions WHERE beneficiaryid = @p0) " +
                                     "OR accountid IN (SELECT id FROM accounts WHERE beneficiaryid = @p0)", beneficiaryId);
                foreach (string table in WardTables)
                {
                    mDataManager.Execute("DELETE FROM " + table + " WHERE beneficiaryid = @p0", beneficiaryId);
                }
                // The ward row itself is deleted last, after all rows tied to it.
                mDataManager.Execute("DELETE FROM beneficiaries WHERE id = @p0", beneficiaryId);
            });
        }
    }
}
