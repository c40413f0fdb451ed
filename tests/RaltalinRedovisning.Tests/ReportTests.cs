/*
 * Builds one ward with booked 2024 transactions in the constructor and checks the text reports the
 * business layer prints from them. These are the two annual report layouts, the account book for a
 * day range, and the year description made by its form. Amounts are stored in hundredths and
 * printed with a comma, so 100000 prints as 1000,00. LineOf picks report lines out by their
 * leading text.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Raltalin.Business;
using Raltalin.Data;
using Raltalin.UI;
using Telerik.WinControls.UI;
using Xunit;
using static RaltalinRedovisning.Tests.FormDriver;

namespace RaltalinRedovisning.Tests
{
    public class ReportTests
    {
        private readonly DataManager mData = TestData.NewDataFile();
        private readonly BusinessManager mManager;
        private readonly int mWard;
        private readonly int mBank;

        /// <summary>A ward with a bank account (1 000 kr), a fund (5 000 kr), an income, an expense and a value change.</summary>
        public ReportTests()
        {
            mManager = new BusinessManager(mData);
            mWard = BusinessTests.NewWard(mManager);
            // The last Book argument is the day of year: income 15000,00 on day 25, rent -6000,00
            // on day 60, which is 29 February in the leap year 2024, and a 200,00 value increase
            // on the fund on day 300.
            mBank = BusinessTests.NewAccount(mManager.GetMonetaryAccount(mWard, 2024, 0), "Lönekonto", 100000);
            int fund = BusinessTests.NewAccount(mManager.GetAssetAccount(mWard, 2024, 0), "Fonder", 500000);
            BusinessTests.Book(mManager, mWard, TransactionType.Income, "Pension", mBank, 1500000, 25);
            BusinessTests.Book(mManager, mWard, TransactionType.Expense, "Hyra", mBank, -600000, 60);
            BusinessTests.Book(mManager, mWard, TransactionType.ValueChange, "Värdeökning", fund, 20000, 300);
        }

        /// <summary>
        /// Returns the first line that starts with the given text, trimmed, or null when none does;
        /// reports are split on newline only.
        /// </summary>
        private static string LineOf(string report, string start)
        {
            foreach (string line in report.Split('\n'))
            {
                if (line.StartsWith(start)) return line.Trim();
            }
            return null;
        }

        [Fact]
        public void TheTwoAnnualReportLayoutsDifferExactlyByTheValueChange()
        {
            // Days 1 to 366 cover the whole leap year 2024.
            ReportBusiness print = mManager.GetPrint(mWard, 2024, 1, 366);

            string cash = print.GetYearReport("standard", ReportType.AnnualReport);
            string valueChange = print.GetYearReport("standard2", ReportType.AnnualReport);

            Assert.StartsWith("Årsräkning", cash);
            Assert.Contains("Anna Berg, 19400101-1234", cash);
            Assert.Contains("2024-01-01 - 2024-12-31", cash);
            // The standard layout leaves the value change out, so income sums to 15000,00;
            // standard2 adds the 200,00 increase as an income line, giving 15200,00, and the =
            // Summa line follows the income total in both.
            Assert.EndsWith("15000,00", LineOf(cash, "Summa inkomster"));
            Assert.EndsWith("6000,00", LineOf(cash, "Summa utgifter"));
            Assert.EndsWith("15000,00", LineOf(cash, "= Summa"));
            Assert.Null(LineOf(cash, "Värdeökning"));
            Assert.EndsWith("200,00", LineOf(valueChange, "Värdeökning"));
            Assert.EndsWith("15200,00", LineOf(valueChange, "Summa inkomster"));
            Assert.EndsWith("15200,00", LineOf(valueChange, "= Summa"));
        }

        [Fact]
        public void TheAccountBookRunsTheBalanceAndTheDayRangeLeavesEntriesOut()
        {
            // Days 1 to 59 end on 28 February, so the rent is left out and the balance runs
            // 1000,00 + 15000,00 = 16000,00. Starting at day 32 carries the January income into an
            // opening balance of 16000,00, and the rent then leaves 10000,00.
            string book = mManager.GetPrint(mWard, 2024, 1, 59).GetAccountBookReport("standard", ReportType.AccountBook, mBank);
            string later = mManager.GetPrint(mWard, 2024, 32, 366).GetAccountBookReport("standard", ReportType.AccountBook, mBank);

            Assert.EndsWith("1000,00", LineOf(book, "Ingående saldo"));
            Assert.EndsWith("15000,00       16000,00", LineOf(book, "2024-01-25"));
            Assert.Null(LineOf(book, "2024-02-29"));
            Assert.EndsWith("16000,00", LineOf(book, "Utgående saldo"));
            Assert.EndsWith("16000,00", LineOf(later, "Ingående saldo"));
            Assert.EndsWith("-6000,00       10000,00", LineOf(later, "2024-02-29"));
        }

        [Fact]
        public void TheYearDescriptionCarriesTheFormsAnswers()
        {
            var authority = mManager.GetAuthority(mWard);
            DataRow row = authority.Data;
            row["name"] = "Överförmyndarnämnden";
            authority.UpdateAuthority(row);
            var form = new YearDescriptionForm(mManager, mWard, 2024, 1, 366);
            Get<RadRadioButton>(form, "radioHemtjanstJa").IsChecked = true;
            Get<RadRadioButton>(form, "radioBoAnnat").IsChecked = true;
            Get<RadTextBox>(form, "txtBoAnnat").Text = "dottern";
            Get<RadTextBox>(form, "txtPhoneAmount1").Text = "1200";

            // Saving opens a ReportViewerForm, and the callback returns the text of its report
            // box.
            List<string> reports = Closing<ReportViewerForm>(() => Call(form, "btnSave_Click"), viewer => Get<RadTextBox>(viewer, "txtReport").Text);

            string report = reports[0];
            Assert.Contains("Anna Berg, 19400101-1234", report);
            Assert.Contains("Överförmyndarnämnden", report);
            Assert.Contains("2024-01-01 - 2024-12-31", report);
            Assert.EndsWith("Ja", LineOf(report, "Hemtjänst"));
            Assert.EndsWith("Nej", LineOf(report, "Personlig assistent"));
            Assert.Equal("[X] Bor hos annan: dottern", LineOf(report, "[X]"));
            Assert.Contains("Telefonkostnad huvudman:  1200 kr", report);
        }
    }
}
