/*
 * Builds plain-text prints, 72 characters wide, for one ward and year, limited to the day range
 * and, for single-item specifications, to the item name given at construction. Every public method
 * starts a fresh buffer in mText through Begin, or by itself for the year description. It then
 * appends sections and lines through the private helpers, which all write into that same buffer,
 * and returns its text. Line right-aligns amounts in a 15-character column, Cell pads or cuts text
 * cells, and Date turns day numbers into dates of the report year. Since mText is shared, one
 * instance builds one report at a time.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using Raltalin.Data;
using Raltalin.Dto;
using Raltalin.Utilities;

namespace Raltalin.Business
{
    /// <summary>
    /// The prints of a ward and year for a day range, each a plain text computed from the data file: a title,
    /// the ward, the trustee and the period, then the rows and their sums in kronor.
    /// </summary>
    public class ReportBusiness
    {
        /// <summary>
        /// The width of every print. Title and section rules are this many '=' or '-' characters,
        /// and Line splits it into 57 text columns plus 15 amount columns.
        /// </summary>
        private const int Width = 72;
        private readonly DataManager mDataManager;
        private readonly int mBeneficiaryId;
        private readonly int mYear;
        private readonly int mFromDay;
        private readonly int mToDay;
        private readonly string mItemName;
        /// <summary>
        /// The report being built. Begin or GetAnnualReport replaces it, and it is null until one
        /// of them runs, so the helpers must not be called first.
        /// </summary>
        private StringBuilder mText;

        internal ReportBusiness(DataManager pDataManager, int pBeneficiaryId, int pYear, int pFromDay, int pToDay, string pItemName)
        {
            mDataManager = pDataManager;
            mBeneficiaryId = pBeneficiaryId;
            mYear = pYear;
            mFromDay = pFromDay;
            mToDay = pToDay;
            mItemName = pItemName;
        }

        /// <summary>
        /// The annual report (årsräkning) or the final account (sluträkning): bank/cash, assets and debts at the
        /// start and end of the period, incomes and expenses per item and the annual note. "standard" is the cash
        /// method; "standard2", the value-change method, also counts the value changes of assets.
        /// </summary>
        public string GetYearReport(string reportName, ReportType type)
        {
            // Only FullAnnualReport gets the final-account title; every other type prints as the
            // annual report.
            Begin(type == ReportType.FullAnnualReport ? "Sluträkning" : "Årsräkning");
            // The start total covers bank/cash and asset accounts only, and it feeds the summary
            // further down.
            long startTotal = AccountSection("Tillgångar vid periodens början", "a.startingbalance", AccountType.Monetary, AccountType.Asset);
            // With standard2, value-change entries are split by sign: a gain counts as income and
            // a loss as expense. With the cash method they are left out of both sections.
            bool valueChanges = reportName == "standard2";
            long incomes = ItemSection("Inkomster", "t.transactiontype = " + TransactionType.Income +
                                       (valueChanges ? " OR (t.transactiontype = " + TransactionType.ValueChange + " AND e.amount > 0)" : ""), 1);
            long expenses = ItemSection("Utgifter", "t.transactiontype = " + TransactionType.Expense +
                                        (valueChanges ? " OR (t.transactiontype = " + TransactionType.ValueChange + " AND e.amount < 0)" : ""), -1);
            long endTotal = AccountSection("Tillgångar vid periodens slut", null, AccountType.Monetary, AccountType.Asset);
            Section("Sammanställning");
            Line("Tillgångar vid periodens början", startTotal);
            Line("+ Inkomster", incomes);
            Line("- Utgifter", -expenses);
            // Expenses are stored negative, so adding them subtracts. For example, start 10000,
            // incomes 5000 and expenses -3000 print 3000 under '- Utgifter' and give a Summa of
            // 12000, to be read against the end total printed next.
            Line("= Summa", startTotal + incomes + expenses);
            Line("Tillgångar vid periodens slut", endTotal);
            // Debts are listed at start and end but are kept out of the summary above.
            AccountSection("Skulder vid periodens början", "a.startingbalance", AccountType.Debt);
            AccountSection("Skulder vid periodens slut", null, AccountType.Debt);
            Section("Övriga upplysningar");
            // A missing note gives null, which Convert.ToString turns into an empty string, so the
            // section then ends with a blank line.
            mText.AppendLine(Convert.ToString(mDataManager.Scalar("SELECT note FROM annualnotes WHERE beneficiaryid = @p0 AND year = @p1", mBeneficiaryId, mYear)));
            return mText.ToString();
        }

        /// <summary>The assets (fastigheter/värdepapper) with their starting and ending balance.</summary>
        public string GetAssetReport(string reportName, ReportType type)
        {
            Begin("Tillgångar - fastigheter och värdepapper");
            // The same accounts are listed twice: once with the stored starting balance and once
            // with the ending balance expression.
            AccountSection("Ingående saldo", "a.startingbalance", AccountType.Asset);
            AccountSection("Utgående saldo", null, AccountType.Asset);
            return mText.ToString();
        }

        public string GetAttachmentReport(string reportName, ReportType type)
        {
            Begin("Bilageförteckning");
            // Casting attachmentno to an integer sorts '10' after '9', which text order would not,
            // and ties fall back to the name. The widths 6+30+34 fill 70 of the 72 columns.
            Table("SELECT attachmentno, name, description FROM attachments WHERE beneficiaryid = @p0 AND year = @p1 ORDER BY CAST(attachmentno AS INTEGER), name",
                  new[] { "Nr", "Namn", "Beskrivning" }, new[] { 6, 30, 34 }, mBeneficiaryId, mYear);
            return mText.ToString();
        }

        public string GetDependantReport(string reportName, ReportType type)
        {
            Begin("Anhöriga");
            // COALESCE turns each missing address part into an empty string, since concatenating a
            // NULL would blank the whole address. The four widths add up to 72.
            Table("SELECT firstname || ' ' || lastname, relation, COALESCE(address, '') || ' ' || COALESCE(postalcode, '') || ' ' || COALESCE(city, ''), phone FROM dependants WHERE beneficiaryid = @p0 ORDER BY lastname, firstname",
                  new[] { "Namn", "Relation", "Adress", "Telefon" }, new[] { 22, 12, 26, 12 }, mBeneficiaryId);
            return mText.ToString();
        }

        public string GetDiariumReport(string reportName, ReportType type)
        {
            Begin("Dagbok");
            // The query is limited to the day range, and BETWEEN includes both bounds.
            foreach (DataRow row in mDataManager.Query("SELECT dayofyear, name, note FROM diariums WHERE beneficiaryid = @p0 AND year = @p1 AND dayofyear BETWEEN @p2 AND @p3 ORDER BY dayofyear, id",
                                                       mBeneficiaryId, mYear, mFromDay, mToDay).Rows)
            {
                // Each entry prints as a dated heading line, then the note on its own line, then a
                // blank line.
                mText.AppendLine(Date(row["dayofyear"]) + "  " + row["name"]).AppendLine(row["note"].ToString()).AppendLine();
            }
            return mText.ToString();
        }

        /// <summary>The trips with their km (doubled for a return journey) and the compensation per km of the settings.</summary>
        public string GetDrivelogReport(string reportName, ReportType type)
        {
            Begin("Körjournal");
            // A null setting value gives 0 compensation per km through COALESCE, and the ?? 0
            // covers a null result.
            long perKm = Convert.ToInt64(mDataManager.Scalar("SELECT COALESCE(value, 0) FROM settings WHERE name = 'drivelogcompensation'") ?? 0);
            // The widths 11+18+15+15 put the km column at position 59, which the Summa km line
            // below matches.
            mText.AppendLine(Cell("Datum", 11) + Cell("Händelse", 18) + Cell("Från", 15) + Cell("Till", 15) + "Km".PadLeft(7));
            long km = 0;
            // A trip flagged as a return journey counts double: 25 km with returnjourney 'True' is
            // printed and summed as 50. A missing km counts as 0.
            foreach (DataRow row in mDataManager.Query("SELECT dayofyear, name, fromplace, toplace, COALESCE(km, 0) * (CASE returnjourney WHEN 'True' THEN 2 ELSE 1 END) AS km " +
                                                       "FROM drivelogs WHERE beneficiaryid = @p0 AND year = @p1 AND dayofyear BETWEEN @p2 AND @p3 ORDER BY dayofyear, id",
                                                       mBeneficiaryId, mYear, mFromDay, mToDay).Rows)
            {
                mText.AppendLine(Cell(Date(row["dayofyear"]), 11) + Cell(row["name"], 18) + Cell(row["fromplace"], 15) + Cell(row["toplace"], 15) + row["km"].ToString().PadLeft(7));
                km += Convert.ToInt64(row["km"]);
            }
            Rule();
            // The 59-wide label lines the total up under the km column, for 66 characters in all.
            mText.AppendLine(Cell("Summa km", 59) + km.ToString().PadLeft(7));
            // Compensation is total km times perKm; for example, 120 km at 2 per km gives 240.
            Line("Ersättning (" + UserUtility.FormatAmount(perKm) + " kr/km)", km * perKm);
            return mText.ToString();
        }

        /// <summary>
        /// The entries of the income item (AccountSpecification) or expense item (AccountBookAccount) the print was
        /// made for, or of every item (AccountSpecificationAll), in the day range, with their sums.
        /// </summary>
        public string GetAccountSpecificationReport(string reportName, ReportType type)
        {
            Begin("Kontospecifikation");
            // AccountSpecification selects incomes, AccountBookAccount selects expenses, and any
            // other type selects both kinds.
            string kind = type == ReportType.AccountSpecification ? "t.transactiontype = " + TransactionType.Income
                        : type == ReportType.AccountBookAccount ? "t.transactiontype = " + TransactionType.Expense
                        : "t.transactiontype IN (" + TransactionType.Income + ", " + TransactionType.Expense + ")";
            // For AccountSpecificationAll no name filter is added, so the query does not reference
            // @p4. Otherwise only entries of mItemName are taken.
            DataTable rows = mDataManager.Query("SELECT t.name, t.dayofyear, t.verificationno, t.note, e.amount FROM transactions t JOIN accounttransactions e ON e.transactionid = t.id " +
                                                "WHERE t.beneficiaryid = @p0 AND t.year = @p1 AND t.dayofyear BETWEEN @p2 AND @p3 AND " + kind +
                                                (type == ReportType.AccountSpecificationAll ? "" : " AND t.name = @p4") + " ORDER BY t.name, t.dayofyear, t.id",
                                                mBeneficiaryId, mYear, mFromDay, mToDay, mItemName);
            long total = 0;
            // GroupBy keeps the order in which names first appear, and the query sorts by name, so
            // items print alphabetically and each item's entries by day, then id.
            foreach (var item in rows.Rows.Cast<DataRow>().GroupBy(row => row["name"].ToString()))
            {
                Section(item.Key);
                foreach (DataRow row in item)
                {
                    // Amounts print as stored, so expenses show negative here, unlike in
                    // ItemSection.
                    Line(Date(row["dayofyear"]) + "  " + Cell(row["verificationno"], 6) + row["note"], Convert.ToInt64(row["amount"]));
                }
                long sum = item.Sum(row => Convert.ToInt64(row["amount"]));
                Line("Summa " + item.Key, sum);
                total += sum;
            }
            Rule();
            // The grand total adds every item's stored amounts, so when both kinds are selected,
            // incomes and expenses offset each other.
            Line("Summa", total);
            return mText.ToString();
        }

        /// <summary>One bank/cash account's entries in the day range with the balance after each.</summary>
        public string GetAccountBookReport(string reportName, ReportType type, int accountId)
        {
            // The account's name goes into the title; an id with no account leaves nothing after
            // the dash.
            Begin("Kassabok - " + mDataManager.Scalar("SELECT name FROM accounts WHERE id = @p0", accountId));
            // The opening balance is the starting balance plus every entry of the account dated
            // before the range. For example, a start of 1000 and earlier entries totalling -200
            // open at 800. A null result gives 0.
            long balance = Convert.ToInt64(mDataManager.Scalar("SELECT COALESCE(a.startingbalance, 0) + (SELECT COALESCE(SUM(e.amount), 0) FROM accounttransactions e " +
                                                               "JOIN transactions t ON t.id = e.transactionid WHERE e.accountid = a.id AND t.dayofyear < @p1) FROM accounts a WHERE a.id = @p0",
                                                               accountId, mFromDay) ?? 0L);
            // The 57-wide label puts the opening balance in the balance column, the last 15 of the
            // 72.
            mText.AppendLine(Cell("Ingående saldo", 57) + UserUtility.FormatAmount(balance).PadLeft(15));
            foreach (DataRow row in mDataManager.Query("SELECT t.dayofyear, t.name, e.amount FROM accounttransactions e JOIN transactions t ON t.id = e.transactionid " +
                                                       "WHERE e.accountid = @p0 AND t.dayofyear BETWEEN @p1 AND @p2 ORDER BY t.dayofyear, t.id", accountId, mFromDay, mToDay).Rows)
            {
                // The running balance is updated before its line is written, so each line shows
                // the balance after that entry.
                balance += Convert.ToInt64(row["amount"]);
                // Widths of 12 for the date and 30 for the name put the amount in columns 42 to 57
                // and the balance in 57 to 72.
                mText.AppendLine(Cell(Date(row["dayofyear"]), 12) + Cell(row["name"], 30) + UserUtility.FormatAmount(Convert.ToInt64(row["amount"])).PadLeft(15) + UserUtility.FormatAmount(balance).PadLeft(15));
            }
            Rule();
            // The closing balance is the opening balance plus every entry in the range.
            mText.AppendLine(Cell("Utgående saldo", 57) + UserUtility.FormatAmount(balance).PadLeft(15));
            return mText.ToString();
        }

        /// <summary>The year's totals per item of the incomes ("inkomster") or the expenses ("utgifter").</summary>
        public string GetYearSummaryAccountReport(string reportName, string kind)
        {
            // Only the exact string 'inkomster' gives incomes; any other kind prints expenses.
            Begin(kind == "inkomster" ? "Årssammanställning - inkomster" : "Årssammanställning - utgifter");
            if (kind == "inkomster") ItemSection("Inkomster", "t.transactiontype = " + TransactionType.Income, 1); else ItemSection("Utgifter", "t.transactiontype = " + TransactionType.Expense, -1);
            return mText.ToString();
        }

        /// <summary>The year description (redogörelse): the ward, the authority, the period and every answer.</summary>
        public string GetAnnualReport(string reportName, YearDescriptionDto description)
        {
            // The buffer starts here instead of through Begin, because the period comes from the
            // description rather than the day range, and the authority's details are added.
            mText = new StringBuilder();
            mText.AppendLine("Redogörelse för år " + description.PeriodStart.Year).AppendLine(new string('=', Width));
            mText.AppendLine("Huvudman:        " + description.Benificiary.FirstName + " " + description.Benificiary.LastName + ", " + description.Benificiary.PersonNo);
            mText.AppendLine("God man:         " + TrusteeName());
            mText.AppendLine("Överförmyndare:  " + description.Authority.Name + ", " + description.Authority.Adress + ", " + description.Authority.PostalCode + " " +
                             description.Authority.City + ", tel " + description.Authority.Phone);
            mText.AppendLine("Period:          " + description.PeriodStart.ToString("yyyy-MM-dd") + " - " + description.PeriodEnd.ToString("yyyy-MM-dd"));
            Section("Boende och vård");
            Answer("Bor i eget hem", description.BottIHem);
            Answer("Bor i gruppboende", description.BottGrupp);
            // The free-text detail is part of the label, so it prints even when the box is
            // unmarked.
            Answer("Bor hos annan: " + description.BottHosAnnanVem, description.BottHosAnnan);
            Answer("Vistelse utanför hemmet: " + description.VistelseUtanforVart, description.VistelseUtanfor);
            Answer("Hemtjänst", description.Hemtjanst);
            Answer("Insatser enligt LSS", description.LSS);
            Answer("Personlig assistent", description.Assistent);
            Answer("Avtal om boende och ekonomi", description.AvtalBoendeEkonomi);
            Answer("Hemförsäkring", description.Hemforsakring);
            Section("Besök");
            Answer("Varje vecka", description.Visit1);
            Answer("Varje månad", description.Visit2);
            Answer("Varje kvartal", description.Visit3);
            Answer("Mer sällan", description.Visit4);
            Section("Ekonomi");
            Answer("Pension sköts av god man", description.PensionMe);
            Answer("Pension sköts av huvudmannen", description.PensionBenificiary);
            Answer("Pension sköts av annan: " + description.PensionOtherWho, description.PensionOther);
            Answer("Fickpengar lämnas vid besök", description.PocketMoneyVisit);
            Answer("Fickpengar sätts in på konto", description.PocketMoneyAccount);
            Answer("Bostadsbidrag/bostadstillägg sökt", description.SoktBostadsbidrag);
            Answer("Försörjningsstöd sökt", description.SoktForsorjningsstod);
            // Phone costs print as given, followed by 'kr', without amount formatting.
            mText.AppendLine("Telefonkostnad huvudman:  " + description.PhoneBeneficiary + " kr");
            mText.AppendLine("Telefonkostnad anhöriga:  " + description.PhoneDependants + " kr");
            mText.AppendLine("Telefonkostnad övriga:    " + description.PhoneOther + " kr");
            Section("Arvode och ersättning");
            Answer("Arvode begärs för förvalta egendom", description.ArvodeBegaranEkonomi);
            Answer("Arvode begärs för sörja för person", description.ArvodePersonligOmvard);
            Answer("Kostnadsersättning begärs: " + description.KostnadsersattningSumma + " kr", description.KostnadsersattningBegares);
            return mText.ToString();
        }

        private void Answer(string question, bool yes)
        {
            // Questions are padded or cut to 62 columns so every Ja or Nej lines up.
            mText.AppendLine(Cell(question, 62) + (yes ? "Ja" : "Nej"));
        }

        private void Answer(string option, string mark)
        {
            // A box is marked only when the value is exactly 'X'; null, empty or any other text
            // prints an empty box.
            mText.AppendLine("[" + (mark == "X" ? "X" : " ") + "] " + option);
        }

        private string TrusteeName()
        {
            // The condition 1 holds for every row, so the first trustee row is used, and its names
            // are joined with a space.
            DataRow trustee = mDataManager.FirstOrNew("trustee", "1");
            return trustee["firstname"] + " " + trustee["lastname"];
        }

        /// <summary>Starts a report: title, ward, trustee and period.</summary>
        private void Begin(string title)
        {
            // Begin discards any earlier text, so each report starts from an empty buffer with the
            // same four-line header.
            DataRow ward = mDataManager.FirstOrNew("beneficiaries", "id = @p0", mBeneficiaryId);
            mText = new StringBuilder();
            mText.AppendLine(title).AppendLine(new string('=', Width));
            mText.AppendLine("Huvudman:  " + ward["firstname"] + " " + ward["lastname"] + ", " + ward["personno"]);
            mText.AppendLine("God man:   " + TrusteeName());
            mText.AppendLine("Period:    " + Date(mFromDay) + " - " + Date(mToDay));
        }

        private void Section(string title)
        {
            // Writes a blank line, the title and a dash rule of the full width.
            mText.AppendLine().AppendLine(title).AppendLine(new string('-', Width));
        }

        private void Rule()
        {
            mText.AppendLine(new string('-', Width));
        }

        private void Line(string text, long amount)
        {
            // The text takes the first 57 columns, and the formatted amount is right-aligned in
            // the last 15.
            mText.AppendLine(Cell(text, Width - 15) + UserUtility.FormatAmount(amount).PadLeft(15));
        }

        private static string Cell(object value, int width)
        {
            string text = Convert.ToString(value);
            // Returns exactly width characters. Shorter text is padded; text as long as the width
            // or longer is cut to width-1 and ends with a space, so adjacent cells never run
            // together. For example, Cell("abcdefghijklmnop", 15) gives "abcdefghijklmn ". A null
            // or DBNull value gives an all-space cell.
            return text.Length >= width ? text.Substring(0, width - 1) + " " : text.PadRight(width);
        }

        private string Date(object dayOfYear)
        {
            // Turns a day number of the report year into a yyyy-MM-dd date; the header also uses
            // it for the bounds of the day range.
            return CalenderUtility.GetDateFromYearAndDay(mYear, Convert.ToInt32(dayOfYear)).ToString("yyyy-MM-dd");
        }

        /// <summary>
        /// The accounts of the types with their starting balance (balanceColumn) or ending balance (null), and
        /// their sum, which it returns.
        /// </summary>
        private long AccountSection(string title, string balanceColumn, params AccountType[] types)
        {
            Section(title);
            long sum = 0;
            // A given balanceColumn prints the starting balance; null uses
            // AccountBusiness.EndingBalanceSql instead, and a null balance counts as 0. The types
            // become integers in the IN clause, and rows come ordered by type, then by name.
            foreach (DataRow row in mDataManager.Query("SELECT a.name, COALESCE(" + (balanceColumn ?? AccountBusiness.EndingBalanceSql) + ", 0) AS balance FROM accounts a " +
                                                       "WHERE a.beneficiaryid = @p0 AND a.year = @p1 AND a.type IN (" + string.Join(", ", types.Select(t => (int)t)) + ") ORDER BY a.type, a.name",
                                                       mBeneficiaryId, mYear).Rows)
            {
                Line(row["name"].ToString(), Convert.ToInt64(row["balance"]));
                sum += Convert.ToInt64(row["balance"]);
            }
            Line("Summa", sum);
            // The sum is returned so GetYearReport can carry the start and end totals into its
            // summary.
            return sum;
        }

        /// <summary>
        /// The entries of the transactions that match, summed per item in the day range and shown with the sign
        /// (expenses, stored negative, are shown positive); returns the stored total.
        /// </summary>
        private long ItemSection(string title, string condition, int sign)
        {
            Section(title);
            long total = 0;
            // The condition is wrapped in parentheses because the value-change variant contains
            // OR, which would otherwise escape the ward, year and day filters joined by AND.
            foreach (DataRow row in mDataManager.Query("SELECT t.name, SUM(e.amount) AS amount FROM transactions t JOIN accounttransactions e ON e.transactionid = t.id " +
                                                       "WHERE t.beneficiaryid = @p0 AND t.year = @p1 AND t.dayofyear BETWEEN @p2 AND @p3 AND (" + condition +
                                                       ") GROUP BY t.name ORDER BY t.name", mBeneficiaryId, mYear, mFromDay, mToDay).Rows)
            {
                // Each item's summed amount is multiplied by sign. For example, expense entries of
                // -4000 and -4000 under one name sum to -8000 and print as 8000 with sign -1.
                Line(row["name"].ToString(), sign * Convert.ToInt64(row["amount"]));
                total += Convert.ToInt64(row["amount"]);
            }
            Line("Summa " + title.ToLower(), sign * total);
            // The stored, unsigned total is returned, so GetYearReport can add expenses directly.
            return total;
        }

        private void Table(string sql, string[] headers, int[] widths, params object[] values)
        {
            // Headers and widths are paired by index, and each row's columns are taken by
            // position, so widths needs one entry per selected column.
            mText.AppendLine(string.Concat(headers.Select((h, i) => Cell(h, widths[i])))).AppendLine(new string('-', Width));
            foreach (DataRow row in mDataManager.Query(sql, values).Rows)
            {
                mText.AppendLine(string.Concat(widths.Select((w, i) => Cell(row[i], w))));
            }
        }
    }
}
