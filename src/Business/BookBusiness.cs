/*
 * Lists and deletes the incomes or the expenses of a ward in a year. The transaction type fixed at
 * construction selects which of the two.
 */
using System.Data;
using Raltalin.Data;

namespace Raltalin.Business
{
    /// <summary>The incomes or the expenses of a ward and year, one line per entry.</summary>
    public class BookBusiness
    {
        private readonly DataManager mDataManager;
        private readonly int mBeneficiaryId;
        private readonly int mYear;
        private readonly int mTransactionType;

        internal BookBusiness(DataManager pDataManager, int pBeneficiaryId, int pYear, int pTransactionType)
        {
            mDataManager = pDataManager;
            mBeneficiaryId = pBeneficiaryId;
            mYear = pYear;
            mTransactionType = pTransactionType;
        }

        /// <summary>Id (of the transaction), date, item name, signed amount, account, verification number and note.</summary>
        public DataRowCollection AccountTransactions
        {
            get
            {
                // The inner join gives one line per entry, and a transaction with no entry does
                // not appear. The LEFT JOIN keeps an entry whose account is gone, with a null
                // account name. Lines of the same day are ordered by transaction id.
                return mDataManager.Query("SELECT t.id, t.dayofyear, t.name, e.amount, a.name AS account, t.verificationno, t.note " +
                                          "FROM transactions t JOIN accounttransactions e ON e.transactionid = t.id " +
                                          "LEFT JOIN accounts a ON a.id = e.accountid " +
                                          "WHERE t.beneficiaryid = @p0 AND t.year = @p1 AND t.transactiontype = @p2 ORDER BY t.dayofyear, t.id",
                                          mBeneficiaryId, mYear, mTransactionType).Rows;
            }
        }

        public void DeleteTransaction(int transactionId)
        {
            // The entries are deleted before their transaction, inside one database transaction,
            // so either both go or neither does.
            mDataManager.InTransaction(() =>
            {
                mDataManager.Execute("DELETE FROM accounttransactions WHERE transactionid = @p0", transactionId);
                mDataManager.Execute("DELETE FROM transactions WHERE id = @p0", transactionId);
            });
        }
    }
}
