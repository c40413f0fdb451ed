/*
 * Reads and deletes the accounts of one type belonging to a ward in a year. The three listing
 * properties run the same query through AccountsOf and differ only in the type they filter on.
 * Each takes its ending balance from the shared AccountBusiness.EndingBalanceSql expression.
 * DeleteAccount removes an account with the rows that depend on it inside one database
 * transaction.
 */
using System.Data;
using Raltalin.Data;

namespace Raltalin.Business
{
    /// <summary>The accounts of one type of a ward and year.</summary>
    public class AccountsBusiness
    {
        private readonly DataManager mDataManager;
        private readonly int mBeneficiaryId;
        private readonly int mYear;
        private readonly AccountType mType;

        internal AccountsBusiness(DataManager pDataManager, int pBeneficiaryId, int pYear, AccountType pType)
        {
            mDataManager = pDataManager;
            mBeneficiaryId = pBeneficiaryId;
            mYear = pYear;
            mType = pType;
        }

        /// <summary>The accounts with their ending balance, computed from the entries where none is stored.</summary>
        public DataRowCollection Accounts
        {
            // Uses the type given at construction. The two Get properties below ignore that type
            // and fix their own.
            get { return AccountsOf(mType); }
        }

        public DataRowCollection GetAssetsAccounts
        {
            get { return AccountsOf(AccountType.Asset); }
        }

        public DataRowCollection GetMonetaryAccounts
        {
            get { return AccountsOf(AccountType.Monetary); }
        }

        private DataRowCollection AccountsOf(AccountType type)
        {
            // The enum is passed as its int value to match the stored type column. The ending
            // balance comes from the shared SQL expression, so every list shows the same figure
            // for an account.
            return mDataManager.Query("SELECT a.id, a.name, a.type, a.year, a.dayofyear, a.startingbalance, " +
                                      AccountBusiness.EndingBalanceSql + " AS endingbalance, a.defaultaccount, a.verificationno " +
                                      "FROM accounts a WHERE a.beneficiaryid = @p0 AND a.year = @p1 AND a.type = @p2 ORDER BY a.name",
                                      mBeneficiaryId, mYear, (int)type).Rows;
        }

        /// <summary>Removes the account, its entries and the transactions left without entries.</summary>
        public void DeleteAccount(int accountId)
        {
            // Entries are removed before the account, then any transactions left empty. The
            // enclosing transaction makes all three deletes take effect together or not at all.
            mDataManager.InTransaction(() =>
            {
                mDataManager.Execute("DELETE FROM accounttransactions WHERE accountid = @p0", accountId);
                mDataManager.Execute("DELETE FROM accounts WHERE id = @p0", accountId);
                // This clears every transaction of the ward, in any year, that has no entry left.
                // For example, it removes an income whose only entry was on the deleted account.
                mDataManager.Execute("DELETE FROM transactions WHERE beneficiaryid = @p0 AND id NOT IN (SELECT transactionid FROM accounttransactions)", mBeneficiaryId);
            });
        }
    }
}
