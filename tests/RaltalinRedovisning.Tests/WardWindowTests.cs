/*
 * Drives the ward window through its tree, buttons and dialogs, and checks both the controls and
 * the rows saved through BusinessManager and DataManager. Each test gets a new data file, a ward
 * with one bank account holding 100000 (shown as 1000,00), and a 15000,00 pension income booked to
 * that account, so amounts are in hundredths. Select moves the tree to a flattened node index, and
 * the tests rely on that node order to reach each section. Dialogs and message boxes are answered
 * through the FormDriver helpers, with answers given in the order the prompts appear.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Raltalin.Business;
using Raltalin.Data;
using Raltalin.Dto;
using Raltalin.UI;
using Raltalin.Utilities;
using Telerik.WinControls.UI;
using Xunit;
using static RaltalinRedovisning.Tests.FormDriver;

namespace RaltalinRedovisning.Tests
{
    /// <summary>The ward window, shown, with a ward that has a 2024 period, a bank account and an income.</summary>
    public class WardWindowTests : IDisposable
    {
        private readonly DataManager mData = TestData.NewDataFile();
        private readonly BusinessManager mManager;
        private readonly int mWard;
        private readonly int mBank;
        private readonly BeneficiaryForm mForm;

        public WardWindowTests()
        {
            mManager = new BusinessManager(mData);
            // Edit confirmations are turned off before anything is booked; only the delete test
            // turns them back on, so that it gets a prompt per row.
            Confirm(false);
            mWard = BusinessTests.NewWard(mManager);
            // The returned account id is kept so later bookings, selections and the deletion in
            // the income test can refer to this account.
            mBank = BusinessTests.NewAccount(mManager.GetMonetaryAccount(mWard, 2024, 0), "Lönekonto", 100000);
            BusinessTests.Book(mManager, mWard, TransactionType.Income, "Pension", mBank, 1500000, 25);
            mForm = new BeneficiaryForm(mManager, mWard, new BeneficiariesForm(mManager));
            mForm.Show();
        }

        public void Dispose()
        {
            mForm.Dispose();
        }

        private void Confirm(bool confirm)
        {
            mManager.GetSettingBusiness().UpdateSetting(new ApplicationSettingsDto { SettingName = "confirmonedit", SettingValue = confirm.ToString() });
        }

        /// <summary>
        /// Indexes count every node depth-first, with each parent before its children, so adding or
        /// moving a tree node shifts every index used by the tests.
        /// </summary>
        private void Select(int index)
        {
            RadTreeView tree = Get<RadTreeView>(mForm, "radTreeView1");
            tree.SelectedNode = Flatten(tree.Nodes).ElementAt(index);
        }

        private static IEnumerable<RadTreeNode> Flatten(RadTreeNodeCollection nodes)
        {
            // Each node is yielded before its own children, recursively, which is the order that
            // the section list and print indexes assume.
            return nodes.SelectMany(node => new[] { node }.Concat(Flatten(node.Nodes)));
        }

        private T Control<T>(string name)
        {
            return Get<T>(mForm, name);
        }

        [Fact]
        public void EachTreeNodeShowsItsSection()
        {
            // One panel per flattened tree node, in tree order. Attachment and PrintDrivelog
            // appear twice because two nodes each show the same panel.
            string[] sections =
            {
                "pnlSectionContact", "pnlSectionYear", "pnlSectionMonetary", "pnlSectionTransfer", "pnlSectionAsset", "pnlSectionIncome",
                "pnlSectionExpense", "pnlSectionDebt", "pnlSectionAnnualNote", "pnlSectionDriveLog", "pnlSectionDiarium", "pnlSectionAttachment",
                "pnlSectionAttachment", "pnlSectionPrintAccountSpecification", "pnlSectionPrintAccountBook", "pnlSectionPrintYear",
                "pnlSectionPrintAssets", "pnlSectionYearDescription", "pnlSectionPrintDependants", "pnlSectionPrintAttachments",
                "pnlSectionPrintDiarium", "pnlSectionPrintDrivelog", "pnlSectionPrintDrivelog", "pnlSectionDependants"
            };
            for (int i = 0; i < sections.Length; i++)
            {
                Select(i);
                // The selected section must be the same panel instance held as
                // currentSectionPanel, not just a visible one.
                Assert.Same(Control<Panel>(sections[i]), Control<Panel>("currentSectionPanel"));
                Assert.True(Control<Panel>(sections[i]).Visible);
            }
            Assert.Equal("Anna Berg", Control<RadStatusStrip>("radStatusStrip1").Items[1].Text);
        }

        [Fact]
        public void ContactIsEditedAndSaved()
        {
            Call(mForm, "btnContactEdit_Click");
            Assert.True(Control<RadTextBox>("txtBenificiaryCity").Enabled);
            Control<RadTextBox>("txtBenificiaryCity").Text = "Umeå";
            // Index 2 of the type box is stored as the text "Underårig", as the assertion below
            // checks.
            Control<RadComboBox>("cboBenificiaryType").SelectedIndex = 2;

            Call(mForm, "btnContactSave_Click");

            DataRow ward = mManager.GetBeneficiary(mWard).Data;
            Assert.Equal("Umeå", ward["city"]);
            Assert.Equal("Underårig", ward["benificiarytype"]);
            // After saving, the contact fields are expected to be locked again.
            Assert.False(Control<RadTextBox>("txtBenificiaryCity").Enabled);
        }

        [Fact]
        public void PeriodsAreCreatedChangedAndDeleted()
        {
            // Index 1 is the year section, where a new period can be created.
            Select(1);
            var created = new List<string>();
            // The notice returned first is expected to announce the new year, and OK closes it.
            // Ticking checkBoxMonetary brings the bank account into 2025, which is why one account
            // is counted there.
            List<string> notices = Answering(() => created = Closing<YearCreateForm>(() => Call(mForm, "btnNewPeriod_Click"), dialog =>
            {
                Get<RadCheckBox>(dialog, "checkBoxMonetary").Checked = true;
                Call(dialog, "btnSave_Click");
                return dialog.Year.ToString();
            }), DialogResult.OK);
            Assert.Equal("2025", created[0]);
            Assert.Contains("är nu år 2025", notices[0]);
            Assert.Equal(2025, Control<int>("mYear"));
            Assert.Equal(1, mManager.GetMonetaryAccounts(mWard, 2025).Accounts.Count);

            Control<RadDateTimePicker>("yearPanelEndDateTimePicker").Value = new DateTime(2025, 6, 30);
            Assert.True(Control<RadButton>("btnYearEdit").Enabled);
            Call(mForm, "btnYearEdit_Click");
            // 30 June 2025 is stored as day of year 181: 31+28+31+30+31+30.
            Assert.Equal(181L, mManager.GetYears(mWard).GetYear(2025)["endday"]);

            // Yes confirms the deletion and OK closes the notice that follows; the window must
            // then fall back to 2024, the most recent remaining year.
            Answering(() => Call(mForm, "btnDeletePeriod_Click"), DialogResult.Yes, DialogResult.OK);
            Assert.Equal(2024, mManager.GetYears(mWard).MostRecentYear);
            Assert.Equal(2024, Control<int>("mYear"));
        }

        [Fact]
        public void ThePrintYearChoiceTakesTheWholeWindowToThatYear()
        {
            Select(1);
            // The new year is saved without the monetary box, so 2025 has no accounts and the
            // monetary list starts out empty.
            Answering(() => Closing<YearCreateForm>(() => Call(mForm, "btnNewPeriod_Click"), dialog =>
            {
                Call(dialog, "btnSave_Click");
                return "";
            }), DialogResult.OK);
            Select(2);
            Assert.Empty(Control<ListView>("monetaryListView").Items);

            // Index 15 is the year print section; picking 2024 there must move the whole window
            // back to that year, which the monetary list and cboSelectedYear then show.
            Select(15);
            List<string> notices = Answering(() => Control<RadComboBox>("cboPrintYearSelectYear").SelectedItem = "2024", DialogResult.OK);
            Select(2);

            Assert.Contains("är nu år 2024", notices[0]);
            Assert.Equal("2024", Control<RadComboBox>("cboSelectedYear").SelectedText);
            Assert.Equal("Lönekonto", Control<ListView>("monetaryListView").Items[0].Text);
        }

        [Fact]
        public void ListsShowTheWardsRowsWithTheirTotals()
        {
            BusinessTests.NewAccount(mManager.GetDebtAccount(mWard, 2024, 0), "Lån", -300000);
            // The balance becomes 100000 + 1500000 - 599950 = 1000050, which is 10000,50 in the
            // monetary total.
            BusinessTests.Book(mManager, mWard, TransactionType.Expense, "Hyra", mBank, -599950, 40);

            Select(2);
            Assert.Equal("Lönekonto", Control<ListView>("monetaryListView").Items[0].Text);
            Assert.EndsWith(string.Format("{0:C}", 10000.50m), Control<RadLabel>("lblMonetaryTotal").Text);
            Select(7);
            // The loan is stored as -300000 and listed as -3000,00, while the debt total shows
            // 3000 without the sign.
            Assert.Equal("-3000,00", Control<ListView>("debtListView").Items[0].SubItems[1].Text);
            Assert.EndsWith(string.Format("{0:C}", 3000m), Control<RadLabel>("lblDebtTotal").Text);
            Select(6);
            Assert.Equal("5999,50", Control<ListView>("expenseListView").Items[0].SubItems[2].Text);
            Assert.EndsWith(string.Format("{0:C}", 5999.50m), Control<RadLabel>("lblExpensesTotal").Text);
            Select(5);
            // The income row is picked by its transaction id from the database, and selecting it
            // must enable the delete button.
            UserUtility.SelectRow(Control<ListView>("incomeListView"), Convert.ToInt32(mData.Scalar("SELECT id FROM transactions WHERE name = 'Pension'")));
            Assert.True(Control<RadButton>("btnIncomeDelete").Enabled);
            Call(mForm, "btnIncomeDelete_Click");
            // With edit confirmations off, deleting the income asks nothing and the list empties
            // at once.
            Assert.Empty(Control<ListView>("incomeListView").Items.Cast<ListViewItem>());
        }

        [Fact]
        public void DeletingATripOrADiaryEntryAsksAboutThatRow()
        {
            // Index 0 is passed to get a new trip row, which is then filled and saved for 2024;
            // the diary entry below is created the same way.
            DrivelogBusiness trip = mManager.GetDrivelog(mWard, 0);
            DataRow tripRow = trip.Data;
            tripRow["year"] = 2024;
            tripRow["dayofyear"] = 3;
            tripRow["name"] = "Läkarbesök";
            trip.UpdateDrivelog(tripRow);
            DiariumsBusiness diary = mManager.GetDiariums(mWard, 2024);
            DataRow entry = diary.GetDiarium(0);
            entry["dayofyear"] = 4;
            entry["name"] = "Samtal med boendet";
            diary.UpdateDiarium(entry);
            // Turned on only now, after both rows are saved, so that each deletion below has to
            // prompt.
            Confirm(true);

            Select(9);
            Control<ListView>("listViewDrivelogs").Items[0].Selected = true;
            // The prompt must name the row being deleted, and Yes lets the deletion go ahead,
            // leaving both tables empty.
            List<string> tripPrompt = Answering(() => Call(mForm, "btnDrivelogDelete_Click"), DialogResult.Yes);
            Select(10);
            Control<ListView>("listViewDiarium").Items[0].Selected = true;
            List<string> diaryPrompt = Answering(() => Call(mForm, "btnDiariumDelete_Click"), DialogResult.Yes);

            Assert.Contains("Läkarbesök", tripPrompt[0]);
            Assert.Contains("Samtal med boendet", diaryPrompt[0]);
            Assert.Equal(0L, mData.Scalar("SELECT count(*) FROM drivelogs"));
            Assert.Equal(0L, mData.Scalar("SELECT count(*) FROM diariums"));
        }

        [Fact]
        public void EveryPrintOpensItsReport()
        {
            // Maps each print button to the tree index of the section that holds it; the account
            // book and year summary share index 14.
            var prints = new Dictionary<string, int>
            {
                { "btnPrintAccountSpecification", 13 }, { "btnPrintAccountBook", 14 }, { "btnPrintYearSummary", 14 }, { "btnPrintYear", 15 },
                { "btnPrintYearAssets", 16 }, { "btnPrintDependants", 18 }, { "btnPrintAttachments", 19 }, { "btnPrintDiarium", 20 }, { "btnPrintDrivelog", 21 }
            };
            var titles = new List<string>();
            foreach (var print in prints)
            {
                Select(print.Value);
                RadButton button = Control<RadButton>(print.Key);
                // Only the first line of each report is kept, and it is compared with the expected
                // report title.
                titles.AddRange(Closing<ReportViewerForm>(() => button.PerformClick(), viewer => Get<RadTextBox>(viewer, "txtReport").Lines[0]));
            }
            Select(13);
            // With radioPrintAll set, the whole account specification text is kept, and it must
            // contain the pension row.
            Control<RadRadioButton>("radioPrintAll").IsChecked = true;
            titles.AddRange(Closing<ReportViewerForm>(() => Call(mForm, "btnPrintAccountSpecification_Click"), viewer => Get<RadTextBox>(viewer, "txtReport").Text));

            Assert.Equal(new[] { "Kontospecifikation", "Kassabok - Lönekonto", "Årssammanställning - inkomster", "Årsräkning", "Tillgångar - fastigheter och värdepapper",
                                 "Anhöriga", "Bilageförteckning", "Dagbok", "Körjournal" }, titles.Take(9));
            Assert.Contains("Pension", titles[9]);
        }

        [Fact]
        public void TheAccountBookPrintsTheChosenMonthAfterAnotherPrint()
        {
            Select(14);
            // Index 1 of the month box is February; printing the year summary first checks that
            // another print does not reset this choice.
            Control<RadComboBox>("cboPrintAccountBookMonths").SelectedIndex = 1;
            Closing<ReportViewerForm>(() => Control<RadButton>("btnPrintYearSummary").PerformClick(), viewer => "");
            string book = Closing<ReportViewerForm>(() => Control<RadButton>("btnPrintAccountBook").PerformClick(), viewer => Get<RadTextBox>(viewer, "txtReport").Text)[0];

            // 2024 is a leap year, so February ends on the 29th.
            Assert.Contains("Period:    2024-02-01 - 2024-02-29", book);
            // The opening balance 16000,00 is 1000,00 start plus the 15000,00 pension, so the
            // pension is counted before February.
            Assert.Matches("Ingående saldo +16000,00", book);
        }

        [Fact]
        public void TheValueChangeButtonFollowsTheAssetSelectionAndBooksOnThatAsset()
        {
            int fund = BusinessTests.NewAccount(mManager.GetAssetAccount(mWard, 2024, 0), "Fonder", 500000);
            Select(4);
            RadButton equity = Control<RadButton>("btnAssetEquity");
            // The value change button stays disabled until an asset row is selected.
            Assert.False(equity.Enabled);
            UserUtility.SelectRow(Control<ListView>("assetListView"), fund);
            Assert.True(equity.Enabled);

            Closing<AssetEquityForm>(() => Answering(() => equity.PerformClick(), DialogResult.OK), dialog =>
            {
                // An amount of -200 takes 20000 off 500000, leaving 480000, listed as 4800,00 and
                // booked with the name Värdeminskning.
                Get<RadTextBox>(dialog, "txtAmount").Text = "-200";
                Call(dialog, "btnSave_Click");
                return "";
            });

            Assert.Equal(480000L, mManager.GetAssetAccount(mWard, 2024, fund).AccountEndingBalance(fund));
            Assert.Equal("Värdeminskning", mData.Scalar("SELECT name FROM transactions WHERE transactiontype = 3"));
            Assert.Equal("4800,00", Control<ListView>("assetListView").Items[0].SubItems[2].Text);
        }

        [Fact]
        public void AnIncomeWithoutABankAccountOffersToCreateOneFirst()
        {
            // Removing the only bank account leaves the income nowhere to be booked, which leads
            // to the offer tested here.
            mManager.GetMonetaryAccounts(mWard, 2024).DeleteAccount(mBank);
            IncomeBusiness pension = mManager.GetIncomeValue(0);
            DataRow item = pension.Data;
            // Index 0 is passed to get a new income item, named Pension here, so the income dialog
            // has an item to choose.
            item[1] = "Pension";
            pension.UpdateIncome(item);
            Select(5);
            // The answers go in prompt order: Yes accepts the offer to create a bank account, and
            // OK closes the message about going on with the income. The account dialog is handled
            // around the income dialog, saving Kontanter, and the income of 250 is then stored on
            // it as 25000.
            List<string> offered = Answering(() => Closing<MonetaryAccountForm>(() => Closing<IncomeForm>(() => Call(mForm, "btnIncomeNew_Click"), income =>
            {
                Get<RadComboBox>(income, "cboItem").SelectedIndex = 0;
                Get<RadTextBox>(income, "txtAmount").Text = "250";
                Call(income, "btnSave_Click");
                return "";
            }), account =>
            {
                Get<RadTextBox>(account, "txtName").Text = "Kontanter";
                Call(account, "btnSave_Click");
                return "";
            }), DialogResult.Yes, DialogResult.OK);

            Assert.Contains("bankkonto", offered[0]);
            Assert.Contains("fortsätta att registrera inkomsten", offered[1]);
            Assert.Equal(25000L, mData.Scalar("SELECT e.amount FROM accounttransactions e JOIN accounts a ON a.id = e.accountid WHERE a.name = 'Kontanter'"));
        }

        [Fact]
        public void ClickingAColumnSortsTheList()
        {
            // A second account with a different balance, so that the sort order can be seen.
            BusinessTests.NewAccount(mManager.GetMonetaryAccount(mWard, 2024, 0), "Kontanter", 900000);
            Select(2);
            ListView list = Control<ListView>("monetaryListView");

            // Clicking the same column twice must reverse the order, putting the other account
            // first.
            Call(mForm, "monetaryListView_ColumnClick", new ColumnClickEventArgs(1));
            Assert.Equal("Lönekonto", list.Items[0].Text);
            Call(mForm, "monetaryListView_ColumnClick", new ColumnClickEventArgs(1));
            Assert.Equal("Kontanter", list.Items[0].Text);
        }

        [Fact]
        public void TheAnnualNoteIsEditedAndSaved()
        {
            Select(8);
            // The note box starts locked and is expected to be locked again after saving.
            Assert.False(Control<RadTextBox>("txtAnualNote").Enabled);
            Call(mForm, "btnEditAnnualNote_Click");
            Control<RadTextBox>("txtAnualNote").Text = "Huvudmannen flyttade i maj.";
            Call(mForm, "btnSaveAnnualNote_Click");

            Assert.Equal("Huvudmannen flyttade i maj.", mManager.GetAnnualNote(mWard, 2024).Data["note"]);
            Assert.False(Control<RadTextBox>("txtAnualNote").Enabled);
        }
    }
}
