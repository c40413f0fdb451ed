/*
 * Tests the business layer from end to end, with a new data file for each test. The helpers store
 * a ward with a 2024 period, accounts and one-entry bookings through BusinessManager. Each test
 * then reads back balances, sums, lists, numbering, renames, cascading deletes, settings or file
 * operations. Amounts are whole hundredths: 100000 means 1000,00, just as the dialog tests turn a
 * typed 1500 into 150000. Static tools and the registry are shared by every test, and the
 * assembly's collection setting makes the tests run one at a time.
 */
using System;
using System.Data;
using System.IO;
using Raltalin.Business;
using Raltalin.Data;
using Raltalin.Dto;
using Xunit;

namespace RaltalinRedovisning.Tests
{
    public class BusinessTests
    {
        /// <summary>A ward named Anna Berg with a 2024 period, as the main window and YearCreateForm store them.</summary>
        internal static int NewWard(BusinessManager manager)
        {
            // GetBeneficiaries only supplies the empty row. GetBeneficiary(0) then stores it as a
            // new ward and must leave the new id in ward["id"], because the next lines read it.
            DataRow ward = manager.GetBeneficiaries().CreateBeneficiary();
            ward["firstname"] = "Anna";
            ward["lastname"] = "Berg";
            ward["personno"] = "19400101-1234";
            manager.GetBeneficiary(0).UpdateBeneficiary(ward);
            int wardId = Convert.ToInt32(ward["id"]);
            YearsBusiness years = manager.GetYears(wardId);
            // Every other call in these tests names 2024, so this period has to exist before any
            // account or booking is made.
            DataRow year = years.CreateYear();
            year["year"] = 2024;
            years.CreateNewYear(year);
            return wardId;
        }

        internal static int NewAccount(AccountBusiness business, string name, long startingBalance)
        {
            // Data is the row of the account the business was made for, and with id 0 it is a new
            // row. UpdateAccount returns the id the row was stored under, and day 1 places the
            // start at the beginning of the period.
            DataRow row = business.Data;
            row["name"] = name;
            row["dayofyear"] = 1;
            row["startingbalance"] = startingBalance;
            return business.UpdateAccount(row);
        }

        /// <summary>An income (type 0) or expense (type 1) of one entry on a bank account.</summary>
        internal static int Book(BusinessManager manager, int wardId, int type, string item, int accountId, long amount, int day)
        {
            // The last argument is the transaction id, 0 for a new one, as the lookups by stored
            // id in the numbering test show.
            AccountTransactionBusiness business = manager.GetAccountTransaction(wardId, 2024, 0, 0);
            DataRow transaction = business.Transaction;
            transaction["name"] = item;
            transaction["dayofyear"] = day;
            transaction["transactiontype"] = type;
            DataRow entry = business.Data;
            entry["accountid"] = accountId;
            entry["transactiontype"] = type;
            // The sign comes from the caller. Expenses are passed as negative amounts, and nothing
            // here flips them.
            entry["amount"] = amount;
            return business.UpdateAccountTransactionAndTransaction(entry, transaction);
        }

        [Fact]
        public void AccountsIncomesExpensesAndTransfersGiveTheBalancesAndSums()
        {
            var manager = new BusinessManager(TestData.NewDataFile());
            int ward = NewWard(manager);
            int bank = NewAccount(manager.GetMonetaryAccount(ward, 2024, 0), "Lönekonto", 100000);
            int cash = NewAccount(manager.GetMonetaryAccount(ward, 2024, 0), "Kontanter", 0);
            NewAccount(manager.GetAssetAccount(ward, 2024, 0), "Fonder", 5000000);
            NewAccount(manager.GetDebtAccount(ward, 2024, 0), "Lån", -2000000);

            Book(manager, ward, TransactionType.Income, "Pension", bank, 1500000, 25);
            Book(manager, ward, TransactionType.Expense, "Hyra", bank, -600000, 30);
            AccountTransactionBusiness transfer = manager.GetAccountTransaction(ward, 2024, 0, 0);
            // For a new transfer (id 0) GetAccountTransfer gives two entry rows. The test uses the
            // first as the giving account and the second as the receiving one, with opposite
            // amounts that sum to zero.
            DataRow[] entries = manager.GetAccountTransfer(ward, 2024, 0).Data;
            DataRow transaction = transfer.Transaction;
            transaction["name"] = "Uttag";
            transaction["transactiontype"] = TransactionType.Transfer;
            entries[0]["accountid"] = bank;
            entries[0]["amount"] = -50000L;
            entries[1]["accountid"] = cash;
            entries[1]["amount"] = 50000L;
            // The entries and the transaction are saved together. The returned id is used below to
            // find both entries again.
            int transferId = transfer.UpdateAccountTransactionsAndTransaction(entries, transaction);

            Assert.Equal(2, manager.GetAccountTransfer(ward, 2024, transferId).Data.Length);
            // Bank trace: 100000 start, plus 1500000 pension, minus 600000 rent, minus 50000 moved
            // to cash, gives 950000.
            Assert.Equal(950000L, manager.GetMonetaryAccount(ward, 2024, bank).AccountEndingBalance(bank));
            // The monetary sum covers both bank accounts: 950000 + 50000 = 1000000. The asset and
            // debt accounts have no entries, so their sums equal their starting balances.
            Assert.Equal(1000000m, manager.GetAccountsEndingbalance(AccountType.Monetary, ward, 2024));
            Assert.Equal(5000000m, manager.GetAccountsEndingbalance(AccountType.Asset, ward, 2024));
            Assert.Equal(-2000000m, manager.GetAccountsEndingbalance(AccountType.Debt, ward, 2024));
            // The income list joins the account name into each row. The expense count stays at 1
            // because the transfer's negative entry is not listed as an expense.
            DataRow income = manager.GetIncome(ward, 2024).AccountTransactions[0];
            Assert.Equal("Pension", income["name"]);
            Assert.Equal("Lönekonto", income["account"]);
            Assert.Equal(1, manager.GetExpense(ward, 2024).AccountTransactions.Count);

            // A stored ending balance wins over the entries.
            AccountBusiness bankAccount = manager.GetMonetaryAccount(ward, 2024, bank);
            DataRow bankRow = bankAccount.Data;
            // 900000 differs from the computed 950000, so the assertion shows which value
            // AccountEndingBalance used.
            bankRow["endingbalance"] = 900000L;
            bankAccount.UpdateAccount(bankRow);
            Assert.Equal(900000L, bankAccount.AccountEndingBalance(bank));

            // Cash is made the default and then bank, which checks that the second call replaces
            // the first. A new transaction's account list then starts with Lönekonto.
            bankAccount.SetAsDefaultAccount(cash, ward);
            bankAccount.SetAsDefaultAccount(bank, ward);
            Assert.Equal("Lönekonto", manager.GetAccountTransaction(ward, 2024, 0, 0).Accounts[0]["name"]);
            // Only the 2024 period exists, since none of the calls above adds a period.
            Assert.Equal(1L, manager.GetYears(ward).Years.Count);
        }

        [Fact]
        public void NewTransactionsAndAttachmentsAreNumberedWhenTheSettingsSaySo()
        {
            var manager = new BusinessManager(TestData.NewDataFile());
            int ward = NewWard(manager);
            int bank = NewAccount(manager.GetMonetaryAccount(ward, 2024, 0), "Lönekonto", 0);
            SettingBusiness settings = manager.GetSettingBusiness();

            // This booking is made while both numbering settings are off, so its verificationno
            // stays unset and reads back as an empty string.
            int unnumbered = Book(manager, ward, TransactionType.Income, "Pension", bank, 100, 1);
            // Settings are stored as text, so the switch is the string True.
            settings.UpdateSetting(new ApplicationSettingsDto { SettingName = "autoverificationno", SettingValue = "True" });
            settings.UpdateSetting(new ApplicationSettingsDto { SettingName = "autoattachmentno", SettingValue = "True" });
            // From here on, verification numbers count up from 1 across incomes and expenses
            // alike, so the next two bookings get 1 and 2.
            int first = Book(manager, ward, TransactionType.Income, "Pension", bank, 100, 2);
            int second = Book(manager, ward, TransactionType.Expense, "Hyra", bank, -100, 3);
            AttachmentBusiness attachment = manager.GetAttachment(0, ward, 2024);
            DataRow row = attachment.Data;
            row["name"] = "Hyra";
            // UpdateAttachment writes the attachment number into this same row, which is why row
            // is read again below. That number starts at 1 on its own counter, apart from the
            // verification numbers.
            attachment.UpdateAttachment(row);

            Assert.Equal("", manager.GetAccountTransaction(ward, 2024, 0, unnumbered).Transaction["verificationno"].ToString());
            Assert.Equal("1", manager.GetAccountTransaction(ward, 2024, 0, first).Transaction["verificationno"]);
            Assert.Equal("2", manager.GetAccountTransaction(ward, 2024, 0, second).Transaction["verificationno"]);
            Assert.Equal("1", row["attachmentno"]);
            // Two candidates are expected: the account and one Pension. Pension was booked twice
            // but appears once, and Hyra drops out because it now has an attachment.
            DataRowCollection candidates = manager.GetAttachments(ward, 2024).Candidates;
            Assert.Equal(2, candidates.Count);
            Assert.Equal("Lönekonto", candidates[0]["name"]);
            Assert.Equal("Pension", candidates[1]["name"]);
        }

        [Fact]
        public void RenamingAnItemRenamesItsTransactionsAndCountsThem()
        {
            var manager = new BusinessManager(TestData.NewDataFile());
            int ward = NewWard(manager);
            int bank = NewAccount(manager.GetMonetaryAccount(ward, 2024, 0), "Lönekonto", 0);
            IncomeBusiness item = manager.GetIncomeValue(0);
            DataRow row = item.Data;
            // Column 1 holds the item's name. extra1 carries the ward id as text and ties the item
            // to that ward, which Incomes(ward) and Incomes(ward + 1) check below.
            row[1] = "Pension";
            row["extra1"] = ward.ToString();
            item.UpdateIncome(row);
            Book(manager, ward, TransactionType.Income, "Pension", bank, 100, 1);

            // UpdateDbValue renames every transactions row whose name column is Pension, so the
            // counts follow the new name.
            manager.GetCommonBusiness().UpdateDbValue("transactions", "name", "Pension", "Allmän pension");

            IncomesBusiness incomes = manager.GetIncomesValues();
            Assert.Equal(0, incomes.CountTransactions_ByIncomeName("Pension"));
            Assert.Equal(1, incomes.CountTransactions_ByIncomeName("Allmän pension"));
            Assert.Equal(1, incomes.Incomes(ward).Count);
            Assert.Equal(0, incomes.Incomes(ward + 1).Count);
        }

        [Fact]
        public void DeletingAPeriodOrAWardRemovesItsRows()
        {
            DataManager data = TestData.NewDataFile();
            var manager = new BusinessManager(data);
            int ward = NewWard(manager);
            // A second ward with its own account shows that the deletes stay within one ward and
            // one period.
            int other = NewWard(manager);
            int bank = NewAccount(manager.GetMonetaryAccount(ward, 2024, 0), "Lönekonto", 0);
            Book(manager, ward, TransactionType.Income, "Pension", bank, 100, 1);
            NewAccount(manager.GetMonetaryAccount(other, 2024, 0), "Lönekonto", 0);
            YearsBusiness years = manager.GetYears(ward);
            // The year column is left unset here. The test still expects the new period to be
            // 2025, one after the existing 2024.
            DataRow next = years.CreateYear();
            years.CreateNewYear(next);
            NewAccount(manager.GetMonetaryAccount(ward, 2025, 0), "Lönekonto", 0);

            // Deleting 2024 removes its accounts, transactions and entries, leaving the ward only
            // its 2025 account. count(*) comes back as a long, hence the L suffixes.
            years.DeleteYear(2024);
            Assert.Equal(2025, years.MostRecentYear);
            Assert.Equal(1L, data.Scalar("SELECT count(*) FROM accounts WHERE beneficiaryid = @p0", ward));
            Assert.Equal(0L, data.Scalar("SELECT count(*) FROM transactions"));
            Assert.Equal(0L, data.Scalar("SELECT count(*) FROM accounttransactions"));

            // Deleting the ward removes its years and accounts, so the other ward's account is the
            // only one left.
            manager.GetBeneficiaries().DeleteBeneficiary(ward);
            Assert.Equal(0L, data.Scalar("SELECT count(*) FROM years WHERE beneficiaryid = @p0", ward));
            Assert.Equal(1L, data.Scalar("SELECT count(*) FROM accounts"));
            Assert.Equal(1, manager.GetBeneficiaries().Beneficiaries.Count);
        }

        [Fact]
        public void SettingsRoundTripAndDecideConfirmOnEdit()
        {
            var manager = new BusinessManager(TestData.NewDataFile());
            SettingBusiness settings = manager.GetSettingBusiness();
            // confirmonedit starts out true in a new data file.
            Assert.True(manager.ConfirmOnEdit());

            ApplicationSettingsDto confirm = settings.GetSettingByName("confirmonedit");
            confirm.SettingValue = "False";
            settings.UpdateSetting(confirm);

            Assert.False(manager.ConfirmOnEdit());
            Assert.Equal("False", settings.GetSettingByName("confirmonedit").SettingValue);
            // equityupname comes with a default text in a new file, untouched by the update above.
            Assert.Equal("Värdeökning", settings.GetSettingByName("equityupname").SettingValue);
        }

        [Fact]
        public void BackupRestoreSelectAndCompactWorkOnTheDataFile()
        {
            DataManager data = TestData.NewDataFile();
            var manager = new BusinessManager(data);
            DataBusiness files = manager.GetData();
            NewWard(manager);
            string backup = Path.Combine(TestData.NewFolder(), "backup.sqlite");

            // The backup is taken before the ward is deleted, so restoring it must bring the ward
            // back.
            files.Backup(backup);
            manager.GetBeneficiaries().DeleteBeneficiary(Convert.ToInt32(manager.GetBeneficiaries().Beneficiaries[0]["id"]));
            files.Restore(backup);
            Assert.Equal(1, manager.GetBeneficiaries().Beneficiaries.Count);

            string text = Path.Combine(TestData.NewFolder(), "text.sqlite");
            File.WriteAllText(text, "Ingen datafil, bara text som är tillräckligt lång för att läsas som en.");
            // A file that is not a data file is refused with InvalidDataException, and the current
            // data stays as it was.
            Assert.Throws<InvalidDataException>(() => files.Restore(text));
            Assert.Equal(1, manager.GetBeneficiaries().Beneficiaries.Count);

            string other = Path.Combine(TestData.NewFolder(), "annan.sqlite");
            // Select switches the open data file and records its path under datafile in the
            // application's registry key. That key is shared by every run of the tests.
            files.Select(other);
            Assert.Equal(other, data.DataFilePath);
            using (var key = Raltalin.Utilities.RegistryTool.GetApplicationRegistryKey())
            {
                Assert.Equal(other, key.GetValue("datafile"));
            }
            // Compact only has to finish without an exception on the newly selected file.
            files.Compact();
        }
    }
}
