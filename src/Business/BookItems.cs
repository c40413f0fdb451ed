/*
 * Lists, counts and deletes income and expense items, and loads and saves single items. The
 * abstract bases hold the table name, name column and transaction type, so one set of queries
 * serves both tables. The income and expense subclasses only pick those values and give the calls
 * their own names. Use of an item is counted by name, because a transaction stores the item's name
 * and not its id.
 */
using System.Data;
using Raltalin.Data;

namespace Raltalin.Business
{
    /// <summary>
    /// Income or expense items (inkomst- och utgiftsposter), common to all wards unless extra1 names one ward.
    /// A transaction booked on an item carries the item's name.
    /// </summary>
    public abstract class BookItemsBusiness
    {
        private readonly DataManager mDataManager;
        private readonly string mTable;
        private readonly string mNameColumn;
        private readonly int mTransactionType;

        internal BookItemsBusiness(DataManager pDataManager, string pTable, string pNameColumn, int pTransactionType)
        {
            mDataManager = pDataManager;
            mTable = pTable;
            mNameColumn = pNameColumn;
            mTransactionType = pTransactionType;
        }

        protected DataRowCollection AllItems()
        {
            // The table and column are joined into the SQL as text. Both are set only by the
            // subclass constructors in this file.
            return mDataManager.Query("SELECT * FROM " + mTable + " ORDER BY " + mNameColumn).Rows;
        }

        /// <summary>The items for every ward and those of this ward.</summary>
        protected DataRowCollection ItemsOf(int beneficiaryId)
        {
            // extra1 holds a ward id as text, so the id is converted to a string for the
            // comparison. For ward 7, items with extra1 null, '' or '7' are returned and '8' is
            // not.
            return mDataManager.Query("SELECT * FROM " + mTable + " WHERE COALESCE(extra1, '') IN ('', @p0) ORDER BY " + mNameColumn,
                                      beneficiaryId.ToString()).Rows;
        }

        protected int CountTransactions(string name)
        {
            // count(*) comes back boxed as a long. It is unboxed as long, then narrowed to int.
            // Filtering by type counts an income and an expense of the same name separately.
            return (int)(long)mDataManager.Scalar("SELECT count(*) FROM transactions WHERE name = @p0 AND transactiontype = @p1", name, mTransactionType);
        }

        protected void Delete(int id)
        {
            // Only the item row is removed. Transactions carrying its name keep it, and
            // CountTransactions shows whether any exist.
            mDataManager.Execute("DELETE FROM " + mTable + " WHERE id = @p0", id);
        }
    }

    public class IncomesBusiness : BookItemsBusiness
    {
        internal IncomesBusiness(DataManager pDataManager) : base(pDataManager, "incomes", "incomename", TransactionType.Income)
        {
        }

        public DataRowCollection Incomes()
        {
            return AllItems();
        }

        public DataRowCollection Incomes(int beneficiaryId)
        {
            return ItemsOf(beneficiaryId);
        }

        public int CountTransactions_ByIncomeName(string incomeName)
        {
            return CountTransactions(incomeName);
        }

        public void DeleteIncome(int incomeId)
        {
            Delete(incomeId);
        }
    }

    public class ExpensesBusiness : BookItemsBusiness
    {
        internal ExpensesBusiness(DataManager pDataManager) : base(pDataManager, "expenses", "expensename", TransactionType.Expense)
        {
        }

        public DataRowCollection Expenses()
        {
            return AllItems();
        }

        public DataRowCollection Expenses(int beneficiaryId)
        {
            return ItemsOf(beneficiaryId);
        }

        public int CountTransactions_ByExpenseName(string expenseName)
        {
            return CountTransactions(expenseName);
        }

        public void DeleteExpense(int expenseId)
        {
            Delete(expenseId);
        }
    }

    /// <summary>One income or expense item; id 0 is a new item.</summary>
    public abstract class BookItemBusiness
    {
        private readonly DataManager mDataManager;
        private readonly string mTable;
        private readonly int mId;

        internal BookItemBusiness(DataManager pDataManager, string pTable, int pId)
        {
            mDataManager = pDataManager;
            mTable = pTable;
            mId = pId;
        }

        /// <summary>The item's row: id, name, note, extra1.</summary>
        public DataRow Data
        {
            // With id 0 this gives a fresh row.
            get { return mDataManager.FirstOrNew(mTable, "id = @p0", mId); }
        }

        protected int Save(DataRow row)
        {
            // The int from the data manager's Save is passed straight on to UpdateIncome and
            // UpdateExpense callers.
            return mDataManager.Save(mTable, row);
        }
    }

    public class IncomeBusiness : BookItemBusiness
    {
        internal IncomeBusiness(DataManager pDataManager, int pIncomeId) : base(pDataManager, "incomes", pIncomeId)
        {
        }

        public int UpdateIncome(DataRow row)
        {
            return Save(row);
        }
    }

    public class ExpenseBusiness : BookItemBusiness
    {
        internal ExpenseBusiness(DataManager pDataManager, int pExpenseId) : base(pDataManager, "expenses", pExpenseId)
        {
        }

        public int UpdateExpense(DataRow row)
        {
            return Save(row);
        }
    }
}
