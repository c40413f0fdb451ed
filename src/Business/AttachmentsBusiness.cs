/*
 * Lists and deletes a ward's attachments for a year, and lists the transaction and account names
 * of that year that still lack an attachment.
 */
using System.Data;
using Raltalin.Data;

namespace Raltalin.Business
{
    /// <summary>The attachments of a ward and year.</summary>
    public class AttachmentsBusiness
    {
        private readonly DataManager mDataManager;
        private readonly int mBeneficiaryId;
        private readonly int mYear;

        internal AttachmentsBusiness(DataManager pDataManager, int pBeneficiaryId, int pYear)
        {
            mDataManager = pDataManager;
            mBeneficiaryId = pBeneficiaryId;
            mYear = pYear;
        }

        public DataRowCollection Attachments
        {
            get
            {
                // The attachment number is cast to an integer so that "10" sorts after "9" and not
                // after "1". The name breaks ties between equal numbers.
                return mDataManager.Query("SELECT * FROM attachments WHERE beneficiaryid = @p0 AND year = @p1 ORDER BY CAST(attachmentno AS INTEGER), name",
                                          mBeneficiaryId, mYear).Rows;
            }
        }

        /// <summary>The names of the ward's transactions and accounts of the year that no attachment has yet.</summary>
        public DataRowCollection Candidates
        {
            get
            {
                // UNION drops duplicates, so a name used by both a transaction and an account
                // appears once. Empty and null names are left out. The IS NOT NULL filter is
                // needed because in SQL a NOT IN list that contains a NULL matches no rows at all.
                return mDataManager.Query("SELECT name FROM (SELECT name FROM transactions WHERE beneficiaryid = @p0 AND year = @p1 " +
                                          "UNION SELECT name FROM accounts WHERE beneficiaryid = @p0 AND year = @p1) " +
                                          "WHERE COALESCE(name, '') <> '' AND name NOT IN " +
                                          "(SELECT name FROM attachments WHERE beneficiaryid = @p0 AND year = @p1 AND name IS NOT NULL) ORDER BY name",
                                          mBeneficiaryId, mYear).Rows;
            }
        }

        public void DeleteAttachment(int attachmentId)
        {
            mDataManager.Execute("DELETE FROM attachments WHERE id = @p0", attachmentId);
        }
    }
}
