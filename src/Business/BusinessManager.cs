/*
 * Creates the business objects the forms use, each bound to the one shared DataManager and to the
 * ward, year or record id passed in. A new object is made on every call. The classes shown here
 * keep only the manager and their keys, and query again each time a property is read. Methods that
 * come in pairs or threes, such as incomes and expenses or asset, debt and monetary accounts,
 * differ only in the type constant they pass.
 */
using Raltalin.Data;

namespace Raltalin.Business
{
    /// <summary>Hands out the business objects that work on the data manager's file.</summary>
    public class BusinessManager
    {
        private readonly DataManager mDataManager;

        public BusinessManager(DataManager dataManager)
        {
            mDataManager = dataManager;
        }

        /// <summary>The confirmonedit setting: whether edits and deletes are confirmed first.</summary>
        public bool ConfirmOnEdit()
        {
            // A new SettingBusiness is made on each call, so a changed setting is seen at once.
            return GetSettingBusiness().IsOn("confirmonedit");
        }

        /// <summary>The third argument (an account id in some callers) is not used: a transaction knows its accounts.</summary>
        public AccountTransactionBusiness GetAccountTransaction(int beneficiaryId, int year, int accountId, int transactionId)
        {
            return new AccountTransactionBusiness(mDataManager, beneficiaryId, year, transactionId);
        }

        public TransferTransactionBusiness GetAccountTransfer(int beneficiaryId, int year, int transactionId)
        {
            return new TransferTransactionBusiness(mDataManager, beneficiaryId, year, transactionId);
        }

        /// <summary>The sum of the ending balances of the ward's accounts of the type in the year.</summary>
        public decimal GetAccountsEndingbalance(AccountType type, int beneficiaryId, int year)
        {
            // Each account's ending balance is added in turn. For example, balances of 1200, -300
            // and 50 give 950, and no accounts give 0.
            decimal sum = 0;
            foreach (System.Data.DataRow account in new AccountsBusiness(mDataManager, beneficiaryId, year, type).Accounts)
            {
                // The column must hold a boxed long, because it is unboxed as one before being
                // widened to decimal.
                sum += (long)account["endingbalance"];
            }
            return sum;
        }

        public AnnualNoteBusiness GetAnnualNote(int beneficiaryId, int year)
        {
            return new AnnualNoteBusiness(mDataManager, beneficiaryId, year);
        }

        public AccountBusiness GetAssetAccount(int beneficiaryId, int year, int accountId)
        {
            // The same AccountBusiness serves all three account kinds, and only the type constant
            // differs.
            return new AccountBusiness(mDataManager, beneficiaryId, year, accountId, AccountType.Asset);
        }

        public AccountsBusiness GetAssetAccounts(int beneficiaryId, int year)
        {
            return new AccountsBusiness(mDataManager, beneficiaryId, year, AccountType.Asset);
        }

        public AttachmentBusiness GetAttachment(int attachmentId, int beneficiaryId, int year)
        {
            return new AttachmentBusiness(mDataManager, attachmentId, beneficiaryId, year);
        }

        public AttachmentsBusiness GetAttachments(int beneficiaryId, int year)
        {
            return new AttachmentsBusiness(mDataManager, beneficiaryId, year);
        }

        public AuthorityBusiness GetAuthority(int beneficiaryId)
        {
            return new AuthorityBusiness(mDataManager, beneficiaryId);
        }

        public BeneficiariesBusiness GetBeneficiaries()
        {
            return new BeneficiariesBusiness(mDataManager);
        }

        public BeneficiaryBusiness GetBeneficiary(int beneficiaryId)
        {
            return new BeneficiaryBusiness(mDataManager, beneficiaryId);
        }

        public CommonBusiness GetCommonBusiness()
        {
            return new CommonBusiness(mDataManager);
        }

        public DataBusiness GetData()
        {
            return new DataBusiness(mDataManager);
        }

        public AccountBusiness GetDebtAccount(int beneficiaryId, int year, int accountId)
        {
            return new AccountBusiness(mDataManager, beneficiaryId, year, accountId, AccountType.Debt);
        }

        public AccountsBusiness GetDebtAccounts(int beneficiaryId, int year)
        {
            return new AccountsBusiness(mDataManager, beneficiaryId, year, AccountType.Debt);
        }

        public DependantsBusiness GetDependants(int beneficiaryId)
        {
            return new DependantsBusiness(mDataManager, beneficiaryId);
        }

        public DiariumsBusiness GetDiariums(int beneficiaryId, int year)
        {
            return new DiariumsBusiness(mDataManager, beneficiaryId, year);
        }

        public DrivelogBusiness GetDrivelog(int beneficiaryId, int logId)
        {
            return new DrivelogBusiness(mDataManager, beneficiaryId, logId);
        }

        public DrivelogsBusiness GetDrivelogs(int beneficiaryId, int year)
        {
            return new DrivelogsBusiness(mDataManager, beneficiaryId, year);
        }

        public EventsBusiness GetEvents()
        {
            return new EventsBusiness(mDataManager);
        }

        public BookBusiness GetExpense(int beneficiaryId, int year)
        {
            // The income and expense books share BookBusiness and differ only in the transaction
            // type.
            return new BookBusiness(mDataManager, beneficiaryId, year, TransactionType.Expense);
        }

        public ExpenseBusiness GetExpenseValue(int expenseId)
        {
            return new ExpenseBusiness(mDataManager, expenseId);
        }

        public ExpensesBusiness GetExpenseValues()
        {
            return new ExpensesBusiness(mDataManager);
        }

        public BookBusiness GetIncome(int beneficiaryId, int year)
        {
            return new BookBusiness(mDataManager, beneficiaryId, year, TransactionType.Income);
        }

        public IncomeBusiness GetIncomeValue(int incomeId)
        {
            return new IncomeBusiness(mDataManager, incomeId);
        }

        public IncomesBusiness GetIncomesValues()
        {
            return new IncomesBusiness(mDataManager);
        }

        public AccountBusiness GetMonetaryAccount(int beneficiaryId, int year, int accountId)
        {
            return new AccountBusiness(mDataManager, beneficiaryId, year, accountId, AccountType.Monetary);
        }

        public AccountsBusiness GetMonetaryAccounts(int beneficiaryId, int year)
        {
            return new AccountsBusiness(mDataManager, beneficiaryId, year, AccountType.Monetary);
        }

        /// <summary>The prints of the ward and year for the day range.</summary>
        public ReportBusiness GetPrint(int beneficiaryId, int year, int fromDay, int toDay)
        {
            // A null item name means the reports are not limited to one item.
            return new ReportBusiness(mDataManager, beneficiaryId, year, fromDay, toDay, null);
        }

        /// <summary>The prints for the day range of one income or expense item.</summary>
        public ReportBusiness GetPrint(int beneficiaryId, int year, int fromDay, int toDay, string accountName)
        {
            return new ReportBusiness(mDataManager, beneficiaryId, year, fromDay, toDay, accountName);
        }

        /// <summary>The prints that carry their own ward and period, such as the year description.</summary>
        public ReportBusiness GetPrint(int beneficiaryId, int year)
        {
            // The day range is fixed at 1 to 1 and no item name is passed.
            return new ReportBusiness(mDataManager, beneficiaryId, year, 1, 1, null);
        }

        public SettingBusiness GetSettingBusiness()
        {
            return new SettingBusiness(mDataManager);
        }

        public TrusteeBusiness GetTrustee()
        {
            return new TrusteeBusiness(mDataManager);
        }

        public YearsBusiness GetYears(int beneficiaryId)
        {
            return new YearsBusiness(mDataManager, beneficiaryId);
        }
    }
}
