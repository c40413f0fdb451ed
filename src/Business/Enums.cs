namespace Raltalin.Business
{
    /// <summary>The kind of an account, as stored in its type column.</summary>
    public enum AccountType
    {
        Monetary = 0,
        Asset = 1,
        Debt = 2
    }

    /// <summary>The prints of the ward window.</summary>
    public enum ReportType
    {
        AnnualReport,
        FullAnnualReport,
        AssetReport,
        Attachments,
        Dependants,
        AccountSpecification,
        AccountSpecificationAll,
        AccountBookAccount,
        AccountBook,
        Diarium,
        Drivelog,
        YearSummaryIncomes,
        YearSummaryExpenses
    }

    /// <summary>The kinds of transaction: incomes and expenses are booked on one bank/cash account.</summary>
    public static class TransactionType
    {
        public const int Income = 0;
        public const int Expense = 1;
        public const int Transfer = 2;
        public const int ValueChange = 3;
    }
}
