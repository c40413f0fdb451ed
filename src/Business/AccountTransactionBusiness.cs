using System;
using System.Data;
using Raltalin.Data;

namespace Raltalin.Business
{
    /// <summary>
    /// A transaction of a ward and year (a row in transactions) with its entries on accounts; id 0 is a new
    /// transaction. A transaction and its entries are stored together.
    /// </summary>
    public class AccountTransactionBusiness
    {
        private readonly DataManager mDataManager;
        private readonly int mBeneficiaryId;
        private readonly int mYear;
        private readonly int mTransactionId;

        internal AccountTransactionBusiness(DataManager pDataManager, int pBeneficiaryId, int pYear, int pTransactionId)
        {
            mDataManager = pDataManager;
            mBeneficiaryId = pBeneficiaryId;
            mYear = pYear;
            mTransactionId = pTransactionId;
        }

        /// <summary>The transaction row; a new one is dated today within its year, else 1 January.</summary>
        public DataRow Transaction
        {
            get
            {
                DataRow row = mDataManager.FirstOrNew("transactions", "id = @p0", mTransactionId);
                if (mTransactionId != 0) return row;
                row["beneficiaryid"] = mBeneficiaryId;
                row["year"] = mYear;
                row["dayofyear"] = DateTime.Today.Year == mYear ? DateTime.Today.DayOfYear : 1;
                return row;
            }
        }

        /// <summary>The transaction's (first) entry, or a fresh one.</summary>
        public DataRow Data
        {
            get { return Entries(1)[0]; }
        }

        /// <summary>The ward's bank/cash accounts of the year, the default account first.</summary>
        public DataRowCollection Accounts
        {
            get
            {
                return mDataManager.Query("SELECT id, name FROM accounts WHERE beneficiaryid = @p0 AND year = @p1 AND type = @p2 " +
                                          "ORDER BY defaultaccount DESC, name", mBeneficiaryId, mYear, (int)AccountType.Monetary).Rows;
            }
        }

        /// <summary>The transaction's entries in the order stored, made up with fresh rows to at least count rows.</summary>
        internal DataRow[] Entries(int count)
        {
            DataTable entries = mDataManager.Query("SELECT * FROM accounttransactions WHERE transactionid = @p0 ORDER BY id", mTransactionId);
            while (entries.Rows.Count < count)
            {
                entries.Rows.Add(entries.NewRow());
            }
            var rows = new DataRow[entries.Rows.Count];
            entries.Rows.CopyTo(rows, 0);
            return rows;
        }

        public int UpdateAccountTransactionAndTransaction(DataRow accountTransactionRow, DataRow transactionRow)
        {
            return UpdateAccountTransactionsAndTransaction(new[] { accountTransactionRow }, transactionRow);
        }

        /// <summary>
        /// Stores the transaction and its entries in one database transaction and returns the transaction's id.
        /// A new transaction without a verification number gets the next one of the ward's year when the
        /// autoverificationno setting is on.
        /// </summary>
        public int UpdateAccountTransactionsAndTransaction(DataRow[] accountTransactionRows, DataRow transactionRow)
        {
            int id = 0;
            mDataManager.InTransaction(() =>
            {
                new SettingBusiness(mDataManager).NumberNewRow(transactionRow, "transactions", "verificationno", "autoverificationno");
                id = mDataManager.Save("transactions", transactionRow);
                foreach (DataRow entry in accountTransactionRows)
                {
                    entry["transactionid"] = id;
                    mDataManager.Save("accounttransactions", entry);
                }
            });
            return id;
        }
    }
}
