/*
 * Edits one income or expense of a ward in a year. It works on two rows: the transaction, which
 * holds the date, item name and note, and one account-transaction, which holds the signed amount
 * and the bank or cash account. Load gets both rows through AccountTransactionBusiness and fills
 * the item and account lists and the two panels. Save checks the three required choices, writes
 * both rows back with the type and account, and stores them together, keeping the returned id.
 * IncomeForm and ExpenseForm only fix the type.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Raltalin.Business;
using Raltalin.Utilities;
using Telerik.WinControls;
using Telerik.WinControls.UI;

namespace Raltalin.UI
{
    /// <summary>
    /// An income or an expense of a ward: a transaction on an income or expense item with one entry on a
    /// bank/cash account. Incomes are stored positive and expenses negative; both are shown positive.
    /// </summary>
    public partial class BookTransactionForm : RadForm
    {
        private readonly BusinessManager mBusinessManager;
        private readonly AccountTransactionBusiness mAccountTransactionBusiness;
        private readonly int mBeneficiaryId;
        private readonly int mYear;
        private readonly int mTransactionType;
        /// <summary>
        /// -1 for expenses and 1 otherwise. It is passed to the amount panel's fill and read calls,
        /// so an expense stored as -250 appears as 250 and a typed 250 goes back as -250.
        /// </summary>
        private readonly int mSign;
        private DataRow mTransactionRow;
        private DataRow mAccountTransactionRow;
        private DataRowCollection mAccountRows;

        protected BookTransactionForm(BusinessManager pBusinessManager, int pBeneficiaryId, int pYear, int pTransactionId, int pTransactionType)
        {
            InitializeComponent();
            mBusinessManager = pBusinessManager;
            mBeneficiaryId = pBeneficiaryId;
            mYear = pYear;
            mTransactionType = pTransactionType;
            mSign = pTransactionType == TransactionType.Expense ? -1 : 1;
            TransactionId = pTransactionId;
            // The 0 account id is ignored by GetAccountTransaction. Only the transaction id picks
            // the rows, and a transaction id of 0 gives new ones.
            mAccountTransactionBusiness = pBusinessManager.GetAccountTransaction(pBeneficiaryId, pYear, 0, pTransactionId);
            Text = pTransactionType == TransactionType.Expense ? "Utgift" : "Inkomst";
            lblItem.Text = pTransactionType == TransactionType.Expense ? "Utgiftspost" : "Inkomstpost";
        }

        /// <summary>0 for a new transaction until it is saved, then the stored id.</summary>
        public int TransactionId { get; private set; }

        private void BookTransactionForm_Load(object sender, EventArgs e)
        {
            try
            {
                // The picker is limited to 1 January through 31 December of the book year, so
                // every saved day falls in mYear.
                dayDateTimePicker.MinDate = new DateTime(mYear, 1, 1);
                dayDateTimePicker.MaxDate = new DateTime(mYear, 12, 31);
                mTransactionRow = mAccountTransactionBusiness.Transaction;
                mAccountTransactionRow = mAccountTransactionBusiness.Data;
                // The per-ward item list holds the items shared by every ward plus those marked
                // for this ward.
                DataRowCollection items = mTransactionType == TransactionType.Expense
                                              ? mBusinessManager.GetExpenseValues().Expenses(mBeneficiaryId)
                                              : mBusinessManager.GetIncomesValues().Incomes(mBeneficiaryId);
                // The item is selected by the transaction's name, because a transaction refers to
                // its item by name and not by id.
                UserUtility.FillComboBox(cboItem, true, items, mTransactionRow["name"].ToString());
                mAccountRows = mAccountTransactionBusiness.Accounts;
                // A new entry has a DBNull account. It becomes 0, which matches no account, and
                // the next line then falls back to the first account in the list.
                int accountId = mAccountTransactionRow["accountid"] is DBNull ? 0 : Convert.ToInt32(mAccountTransactionRow["accountid"]);
                UserUtility.FillComboBox(cboAccount, true, mAccountRows, accountId);
                if (cboAccount.SelectedIndex < 0 && cboAccount.Items.Count > 0) cboAccount.SelectedIndex = 0;
                UserUtility.FillControls(pnlTransaction.Controls, mTransactionRow, mYear);
                UserUtility.FillControls(pnlAmount.Controls, mAccountTransactionRow, mYear, mSign);
                // The same fallback for the item, so a new transaction starts with the first item
                // selected.
                if (cboItem.SelectedIndex < 0 && cboItem.Items.Count > 0) cboItem.SelectedIndex = 0;
            }
            catch (Exception ex)
            {
                // Any failure while loading shows the message and closes the form, so the form is
                // never left open half-filled.
                RadMessageBox.SetThemeName("Desert");
                RadMessageBox.Show("Kunde inte hämta data: " + ex.Message, SettingsTool.GetApplicationNameAndVersion(), MessageBoxButtons.OK, RadMessageIcon.Error);
                Close();
            }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // 0 is passed as the fallback, so the check below treats an account id of 0 as no
            // account chosen.
            int accountId = UserUtility.GetSelectedRow(cboAccount, mAccountRows, 0);
            // All three are checked before either row enters edit mode. A refusal here therefore
            // changes nothing.
            if (cboItem.SelectedIndex < 0 || accountId == 0 || txtAmount.Text.Length == 0)
            {
                RadMessageBox.SetThemeName("Desert");
                RadMessageBox.Show("Du måste ange " + lblItem.Text.ToLower() + ", konto och belopp.", SettingsTool.GetApplicationNameAndVersion(), MessageBoxButtons.OK, RadMessageIcon.Info);
                return;
            }
            try
            {
                mTransactionRow.BeginEdit();
                UserUtility.ReadControls(pnlTransaction.Controls, mTransactionRow, mYear);
                // The type is written to both rows. The book lists filter on the transaction's
                // type.
                mTransactionRow["transactiontype"] = mTransactionType;
                mTransactionRow.EndEdit();
                mAccountTransactionRow.BeginEdit();
                UserUtility.ReadControls(pnlAmount.Controls, mAccountTransactionRow, mYear, mSign);
                mAccountTransactionRow["accountid"] = accountId;
                mAccountTransactionRow["transactiontype"] = mTransactionType;
                mAccountTransactionRow.EndEdit();
                // Both rows are stored in one call. The returned id replaces TransactionId, so
                // after OK a caller can read the id of a new transaction.
                TransactionId = mAccountTransactionBusiness.UpdateAccountTransactionAndTransaction(mAccountTransactionRow, mTransactionRow);
                DialogResult = DialogResult.OK;
                Close();
            }
            catch (Exception ex)
            {
                // Both rows are rolled back whichever step failed, so another attempt starts from
                // the loaded values.
                mTransactionRow.CancelEdit();
                mAccountTransactionRow.CancelEdit();
                RadMessageBox.SetThemeName("Desert");
                RadMessageBox.Show("Kunde inte lagra data: " + ex.Message, SettingsTool.GetApplicationNameAndVersion(), MessageBoxButtons.OK, RadMessageIcon.Error);
            }
        }

        private void txtAmount_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = ValidationUtility.IsValidCurrencyFormat(e.KeyChar);
        }

        private void txtVerificationNo_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = ValidationUtility.IsNumeric(e.KeyChar);
        }
    }

    /// <summary>
    /// Fixes the type to Income, which gives sign 1 and the "Inkomst" titles.
    /// </summary>
    public class IncomeForm : BookTransactionForm
    {
        public IncomeForm(BusinessManager pBusinessManager, int pBeneficiaryId, int pYear, int pTransactionId)
            : base(pBusinessManager, pBeneficiaryId, pYear, pTransactionId, TransactionType.Income)
        {
        }
    }

    /// <summary>
    /// Fixes the type to Expense, which gives sign -1 and the "Utgift" titles.
    /// </summary>
    public class ExpenseForm : BookTransactionForm
    {
        public ExpenseForm(BusinessManager pBusinessManager, int pBeneficiaryId, int pYear, int pTransactionId)
            : base(pBusinessManager, pBeneficiaryId, pYear, pTransactionId, TransactionType.Expense)
        {
        }
    }
}
