/*
 * Drives the dialogs without showing them. Call runs a form's handler by name, and Get fetches a
 * named field or control. Answering runs an action, answers each message box with the given result
 * and returns the box texts. Each test fills controls as a user would, saves, and then checks what
 * the business layer stored, including the signs and hundredths the forms turn typed amounts into.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Raltalin.Business;
using Raltalin.Data;
using Raltalin.Dto;
using Raltalin.UI;
using Telerik.WinControls.UI;
using Xunit;
using static RaltalinRedovisning.Tests.FormDriver;

namespace RaltalinRedovisning.Tests
{
    public class DialogTests
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so every test gets its own data file and ward.
        /// This initializer runs before the constructor body, which relies on it.
        /// </summary>
        private readonly DataManager mData = TestData.NewDataFile();
        private readonly BusinessManager mManager;
        private readonly int mWard;

        public DialogTests()
        {
            mManager = new BusinessManager(mData);
            // confirmonedit is turned off before any form is made. The tests that do expect a box
            // catch it with Answering.
            mManager.GetSettingBusiness().UpdateSetting(new ApplicationSettingsDto { SettingName = "confirmonedit", SettingValue = "False" });
            mWard = BusinessTests.NewWard(mManager);
        }

        private int SaveAccount(Form form, string nameBox, string startingBalance)
        {
            // The Load handler runs first, as when the form opens. After a successful save, the
            // account id is read from the form's mAccountId field.
            Call(form, form.GetType().Name + "_Load");
            Get<RadTextBox>(form, nameBox).Text = "Konto";
            Get<RadCheckBox>(form, "chkStartingBalance").Checked = true;
            Get<RadTextBox>(form, "txtStartingBalance").Text = startingBalance;
            Call(form, "btnSave_Click");
            Assert.Equal(DialogResult.OK, form.DialogResult);
            return Get<int>(form, "mAccountId");
        }

        [Fact]
        public void AssetAndDebtAccountsKeepTheirSignedBalancesThroughTheirForms()
        {
            int asset = SaveAccount(new AssetAccountForm(mManager, mWard, 2024, 0), "txtAssetName", "50000,50");
            int debt = SaveAccount(new DebtAccountForm(mManager, mWard, 2024, 0), "txtDebtName", "20000");

            // 50000,50 uses a decimal comma and is stored as 5000050 hundredths. The debt form
            // stores the typed 20000 as -2000000, so debts carry a negative sign.
            Assert.Equal(5000050L, mManager.GetAssetAccount(mWard, 2024, asset).Data["startingbalance"]);
            Assert.Equal(-2000000L, mManager.GetDebtAccount(mWard, 2024, debt).Data["startingbalance"]);
            var edit = new DebtAccountForm(mManager, mWard, 2024, debt);
            Call(edit, "DebtAccountForm_Load");
            Assert.True(Get<RadCheckBox>(edit, "chkStartingBalance").Checked);
            // Saving the reopened debt unchanged must keep -2000000, which shows the sign is not
            // applied a second time.
            Call(edit, "btnSave_Click");
            Assert.Equal(-2000000L, mManager.GetDebtAccount(mWard, 2024, debt).Data["startingbalance"]);
        }

        [Fact]
        public void AStartDateOutsideThePeriodIsRefused()
        {
            var form = new AssetAccountForm(mManager, mWard, 2024, 0);
            Call(form, "AssetAccountForm_Load");
            // 31 December 2023 lies before the 2024 period, so saving answers with a box and
            // stores no account.
            Get<RadDateTimePicker>(form, "startDateTimePicker").Value = new DateTime(2023, 12, 31);

            List<string> boxes = Answering(() => Call(form, "btnSave_Click"), DialogResult.OK);

            Assert.Contains("annat år", boxes[0]);
            Assert.Equal(0, mManager.GetAssetAccounts(mWard, 2024).Accounts.Count);
        }

        private int NewBankAccount(string name, long balance)
        {
            return BusinessTests.NewAccount(mManager.GetMonetaryAccount(mWard, 2024, 0), name, balance);
        }

        private void SaveBook(BookTransactionForm form, string amount)
        {
            Call(form, "BookTransactionForm_Load");
            // Index 0 is the only income or expense item the test has created.
            Get<RadComboBox>(form, "cboItem").SelectedIndex = 0;
            Get<RadTextBox>(form, "txtAmount").Text = amount;
            Call(form, "btnSave_Click");
            Assert.Equal(DialogResult.OK, form.DialogResult);
        }

        [Fact]
        public void IncomesAndExpensesAreBookedOnTheDefaultAccountWithTheirSigns()
        {
            NewBankAccount("Kontanter", 0);
            int bank = NewBankAccount("Lönekonto", 0);
            // Kontanter is created first, yet Lönekonto is made the default. Expense rows that
            // name Lönekonto therefore show the forms book on the default account.
            mManager.GetMonetaryAccount(mWard, 2024, bank).SetAsDefaultAccount(bank, mWard);
            // The cast gives both elements the common BookItemBusiness type, and column 1 of each
            // row is the item name.
            foreach (var item in new[] { mManager.GetIncomeValue(0), (BookItemBusiness)mManager.GetExpenseValue(0) })
            {
                DataRow row = item.Data;
                row[1] = item is IncomeBusiness ? "Pension" : "Hyra";
                if (item is IncomeBusiness) ((IncomeBusiness)item).UpdateIncome(row); else ((ExpenseBusiness)item).UpdateExpense(row);
            }

            SaveBook(new IncomeForm(mManager, mWard, 2024, 0), "1500");
            SaveBook(new ExpenseForm(mManager, mWard, 2024, 0), "600,50");

            // A typed 1500 gives 150000 hundredths. The expense form stores 600,50 as -60050,
            // adding the minus sign itself.
            Assert.Equal(150000L, mManager.GetIncome(mWard, 2024).AccountTransactions[0]["amount"]);
            DataRow expense = mManager.GetExpense(mWard, 2024).AccountTransactions[0];
            Assert.Equal(-60050L, expense["amount"]);
            Assert.Equal("Hyra", expense["name"]);
            Assert.Equal("Lönekonto", expense["account"]);
            var edit = new ExpenseForm(mManager, mWard, 2024, Convert.ToInt32(expense["id"]));
            Call(edit, "BookTransactionForm_Load");
            // Reopening the expense shows the amount as positive again, with a decimal comma.
            Assert.Equal("600,50", Get<RadTextBox>(edit, "txtAmount").Text);
        }

        [Fact]
        public void ATransferTakesFromOneAccountAndGivesToAnotherButNotToItself()
        {
            int bank = NewBankAccount("Bank", 100000);
            int cash = NewBankAccount("Kontanter", 0);
            var form = new TransferForm(mManager, mWard, 2024, 0);
            Call(form, "TransferForm_Load");
            Get<RadTextBox>(form, "txtAmount").Text = "500";
            Call(form, "txtAmount_Leave");
            Get<RadTextBox>(form, "txtNote").Text = "Uttag";

            // This first save comes before any account is chosen. It is expected to be refused
            // with the same-account message and to write no transaction.
            List<string> boxes = Answering(() => Call(form, "btnSave_Click"), DialogResult.OK);
            Assert.Contains("samma frånkonto", boxes[0]);
            Assert.Equal(0L, mData.Scalar("SELECT count(*) FROM transactions"));

            Get<RadComboBox>(form, "cboAccountFrom").SelectedItem = "Bank";
            Get<RadComboBox>(form, "cboAccountTo").SelectedItem = "Kontanter";
            Call(form, "btnSave_Click");

            // 500 typed is 50000 hundredths: bank falls from 100000 to 50000 and cash rises to
            // 50000. The single transaction row is stored with type 2.
            Assert.Equal(50000L, mManager.GetMonetaryAccount(mWard, 2024, bank).AccountEndingBalance(bank));
            Assert.Equal(50000L, mManager.GetMonetaryAccount(mWard, 2024, cash).AccountEndingBalance(cash));
            Assert.Equal(2L, mData.Scalar("SELECT transactiontype FROM transactions"));
        }

        [Fact]
        public void ANewPeriodCarriesOverThePreviousYearsEndingBalances()
        {
            int bank = NewBankAccount("Bank", 100000);
            // Bank ends 2024 at 100000 + 25000 = 125000, which becomes its 2025 starting balance.
            // The debt of -500000 carries over unchanged, and there are no asset accounts to copy.
            BusinessTests.Book(mManager, mWard, TransactionType.Income, "Pension", bank, 25000, 10);
            BusinessTests.NewAccount(mManager.GetDebtAccount(mWard, 2024, 0), "Lån", -500000);
            var form = new YearCreateForm(mManager, mWard);
            Call(form, "YearCreateForm_Load");
            Get<RadCheckBox>(form, "checkBoxMonetary").Checked = true;
            Get<RadCheckBox>(form, "checkBoxDebt").Checked = true;

            Call(form, "btnSave_Click");

            // The new period is the one after 2024.
            Assert.Equal(2025, form.Year);
            Assert.Equal(2025, mManager.GetYears(mWard).MostRecentYear);
            Assert.Equal(125000L, mManager.GetMonetaryAccounts(mWard, 2025).Accounts[0]["startingbalance"]);
            Assert.Equal(-500000L, mManager.GetDebtAccounts(mWard, 2025).Accounts[0]["startingbalance"]);
            Assert.Equal(0, mManager.GetAssetAccounts(mWard, 2025).Accounts.Count);
        }

        [Fact]
        public void ADriveLogTripNeedsFromAndToAndIsStoredWithItsEvent()
        {
            var eventForm = new NewEventForm(mManager, 0);
            // The event is saved first so that the drive log has one to store with the trip, and
            // the trip then carries its name.
            Call(eventForm, "NewEventForm_Load");
            Get<RadTextBox>(eventForm, "txtName").Text = "Läkarbesök";
            Call(eventForm, "btnSave_Click");
            var form = new DriveLogForm(mManager, 2024, mWard, 0);
            Call(form, "DriveLogForm_Load");
            Get<RadDateTimePicker>(form, "dayDateTimePicker").Value = new DateTime(2024, 2, 1);
            Get<RadTextBox>(form, "txtFrom").Text = "Hemmet";

            // Only the from place is filled in, so saving is refused with a box.
            List<string> boxes = Answering(() => Call(form, "btnSave_Click"), DialogResult.OK);
            Assert.Contains("resa från och resa till", boxes[0]);

            Get<RadTextBox>(form, "txtTo").Text = "Vårdcentralen";
            Get<RadCheckBox>(form, "chkTurOchRetur").Checked = true;
            Call(form, "btnSave_Click");

            DataRow trip = mManager.GetDrivelogs(mWard, 2024).Drivelogs[0];
            Assert.Equal("Läkarbesök", trip["name"]);
            // No distance was typed, so km is 0. returnjourney is stored as the text True, and 1
            // February is day 32 (31 days of January plus 1).
            Assert.Equal(0L, trip["km"]);
            Assert.Equal("True", trip["returnjourney"]);
            Assert.Equal(32L, trip["dayofyear"]);
        }

        [Fact]
        public void AnAttachmentTakesItsNameFromTheCandidates()
        {
            NewBankAccount("Lönekonto", 0);
            var form = new AttachmentForm(mManager, mWard, 2024, 0);
            Call(form, "AttachmentForm_Load");
            var candidates = new AttachmentCandidatesForm(form, mManager, mWard, 2024);
            Call(candidates, "AttachmentCandidatesForm_Load");
            // The only candidate is the Lönekonto account. Saving the candidates form writes its
            // name into the attachment form it was given.
            Get<ListBox>(candidates, "listCandidates").SelectedIndex = 0;
            Call(candidates, "btnSave_Click");
            Get<RadTextBox>(form, "txtVerificationNo").Text = "7";

            Call(form, "btnSave_Click");

            DataRow attachment = mManager.GetAttachments(mWard, 2024).Attachments[0];
            Assert.Equal("Lönekonto", attachment["name"]);
            // The typed verification number 7 is stored as the attachment number. Once the account
            // has an attachment, it is no longer a candidate.
            Assert.Equal("7", attachment["attachmentno"]);
            Assert.Equal(0, mManager.GetAttachments(mWard, 2024).Candidates.Count);
        }
    }
}
