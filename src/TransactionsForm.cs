/*
 * Shows the entries of one account for one beneficiary and year, with its starting and ending
 * balance, and lets the user register the selected entry in the attachment register. The
 * constructor only stores the four ids. Load asks BusinessManager for the account, then fills the
 * caption, both balance labels and the list. The selection handler keeps btnAttachment enabled
 * only while a row is selected. If loading fails, the form shows the message and closes itself.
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
    /// <summary>The entries of one bank/cash account in a year, with its starting and ending balance.</summary>
    public partial class TransactionsForm : RadForm
    {
        private readonly BusinessManager mBusinessManager;
        private readonly int mBeneficiaryId;
        private readonly int mYear;
        private readonly int mAccountId;

        public TransactionsForm(BusinessManager pBusinessManager, int pBeneficiaryId, int pYear, int pAccountId)
        {
            InitializeComponent();
            mBusinessManager = pBusinessManager;
            mBeneficiaryId = pBeneficiaryId;
            mYear = pYear;
            mAccountId = pAccountId;
        }

        private void TransactionsForm_Load(object sender, EventArgs e)
        {
            try
            {
                // The account is fetched again on every load, so the form always shows the
                // balances as they are stored at that moment.
                AccountBusiness account = mBusinessManager.GetMonetaryAccount(mBeneficiaryId, mYear, mAccountId);
                DataRow accountRow = account.Data;
                Text = "Transaktioner - " + accountRow["name"];
                // A NULL startingbalance is shown as zero. Any other value is converted to long
                // before it is formatted.
                lblStartingBalance.Text = "Ingående saldo: " + UserUtility.FormatAmount(accountRow["startingbalance"] is DBNull ? 0 : Convert.ToInt64(accountRow["startingbalance"]));
                // The ending balance is not read from the row's endingbalance column;
                // AccountEndingBalance supplies it instead.
                lblEndingBalance.Text = "Utgående saldo: " + UserUtility.FormatAmount(account.AccountEndingBalance(mAccountId));
                UserUtility.FillListView(listViewTransactions, account.Entries(mAccountId), mYear);
                // Called once directly so that btnAttachment, which is enabled by default, starts
                // disabled until a row is selected.
                listViewTransactions_SelectedIndexChanged(this, EventArgs.Empty);
            }
            catch (Exception ex)
            {
                RadMessageBox.SetThemeName("Desert");
                RadMessageBox.Show("Kunde inte hämta data: " + ex.Message, SettingsTool.GetApplicationNameAndVersion(), MessageBoxButtons.OK, RadMessageIcon.Error);
                // Closing here, inside Load, leaves the user with only the error message and no
                // half-filled form.
                Close();
            }
        }

        private void listViewTransactions_SelectedIndexChanged(object sender, EventArgs e)
        {
            btnAttachment.Enabled = listViewTransactions.SelectedItems.Count > 0;
        }

        /// <summary>Registers the selected entry, by its name and verification number, in the attachment register.</summary>
        private void btnAttachment_Click(object sender, EventArgs e)
        {
            // The selected row's name and verificationno columns become the attachment's values.
            // The designer also wires the list's DoubleClick to this handler.
            var attachmentForm = new AttachmentForm(mBusinessManager, mBeneficiaryId, mYear, 0,
                                                    UserUtility.GetSelectedRowText(listViewTransactions, "name"),
                                                    UserUtility.GetSelectedRowText(listViewTransactions, "verificationno"));
            // The dialog is modal and its result is ignored; nothing in this form is refreshed
            // afterwards.
            attachmentForm.ShowDialog(this);
        }
    }
}
