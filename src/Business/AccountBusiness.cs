using System;
using System.Data;
using Raltalin.Data;

namespace Raltalin.Business
{
    /// <summary>One account of a ward and year; id 0 is a new account of the given type.</summary>
    public class AccountBusiness
    {
        private readonly DataManager mDataManager;
        private readonly int mBeneficiaryId;
        private readonly int mYear;
        private readonly int mAccountId;
        private readonly AccountType mType;

        internal AccountBusiness(DataManager pDataManager, int pBeneficiaryId, int pYear, int pAccountId, AccountType pType)
        {
            mDataManager = pDataManager;
            mBeneficiaryId = pBeneficiaryId;
            mYear = pYear;
            mAccountId = pAccountId;
            mType = pType;
        }

        /// <summary>The stored row, or for id 0 a fresh row on every read.</summary>
        public DataRow Data
        {
            get
            {
                DataRow row = mDataManager.FirstOrNew("accounts", "id = @p0", mAccountId);
                if (mAccountId != 0) return row;
                row["beneficiaryid"] = mBeneficiaryId;
                row["year"] = mYear;
                row["type"] = (int)mType;
                row["defaultaccount"] = 0;
                return row;
            }
        }

        public int UpdateAccount(DataRow row)
        {
            return mDataManager.Save("accounts", row);
        }

        /// <summary>Makes the account the only default bank/cash account of the ward in its year.</summary>
        public void SetAsDefaultAccount(int accountId, int beneficiaryId)
        {
            mDataManager.Execute("UPDATE accounts SET defaultaccount = (id = @p0) WHERE beneficiaryid = @p1 AND type = @p2 " +
                                 "AND year = (SELECT year FROM accounts WHERE id = @p0)", accountId, beneficiaryId, (int)AccountType.Monetary);
        }

        /// <summary>The stored ending balance when set, else the starting balance plus the account's entries.</summary>
        public long AccountEndingBalance(int accountId)
        {
            return Convert.ToInt64(mDataManager.Scalar("SELECT " + EndingBalanceSql + " FROM accounts a WHERE a.id = @p0", accountId) ?? 0L);
        }

        /// <summary>The account's entries: id, date, name and verification number of the transaction, and the amount.</summary>
        public DataRowCollection Entries(int accountId)
        {
            return mDataManager.Query("SELECT e.id, t.dayofyear, t.name, e.amount, t.verificationno FROM accounttransactions e " +
                                      "JOIN transactions t ON t.id = e.transactionid WHERE e.accountid = @p0 ORDER BY t.dayofyear, t.id", accountId).Rows;
        }

        internal const string EndingBalanceSql =
            "COALESCE(a.endingbalance, COALESCE(a.startingbalance, 0) + " +
            "(SELECT COALESCE(SUM(e.amount), 0) FROM accounttransactions e WHERE e.accountid = a.id))";
    }
}
