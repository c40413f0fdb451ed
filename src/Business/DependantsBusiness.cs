/*
 * Lists, loads, saves and deletes a ward's dependants.
 */
using System;
using System.Data;
using Raltalin.Data;

namespace Raltalin.Business
{
    /// <summary>The ward's dependants (anhöriga); they do not belong to a year.</summary>
    public class DependantsBusiness
    {
        private readonly DataManager mDataManager;
        private readonly int mBeneficiaryId;

        internal DependantsBusiness(DataManager pDataManager, int pBeneficiaryId)
        {
            mDataManager = pDataManager;
            mBeneficiaryId = pBeneficiaryId;
        }

        public DataRowCollection Dependants
        {
            // Ordered by last name, then first name.
            get { return mDataManager.Query("SELECT * FROM dependants WHERE beneficiaryid = @p0 ORDER BY lastname, firstname", mBeneficiaryId).Rows; }
        }

        /// <summary>The dependant's row; id 0 gives a fresh row of the ward.</summary>
        public DataRow GetDependant(int dependantId)
        {
            DataRow row = mDataManager.FirstOrNew("dependants", "id = @p0", dependantId);
            // Only a fresh row, one whose id is DBNull, is given the ward. An existing row is
            // found by id alone and keeps the ward it already has.
            if (row["id"] is DBNull) row["beneficiaryid"] = mBeneficiaryId;
            return row;
        }

        public int UpdateDependant(DataRow row)
        {
            // Returns the int from the data manager's Save unchanged.
            return mDataManager.Save("dependants", row);
        }

        public void DeleteDependant(int dependantId)
        {
            // Deletes by id alone, without checking the ward.
            mDataManager.Execute("DELETE FROM dependants WHERE id = @p0", dependantId);
        }
    }
}
