/*
 * Shows a dialog for creating or editing one debt account for a beneficiary and year, with
 * optional starting and ending balances. The constructor gets the account's business object, Load
 * copies its data row into the panel's controls, and Save writes the controls back into that row
 * and stores it through the business object. Load must run before Save, because Save works on the
 * row that Load fetched. After a new account is saved with a verification number, the user can
 * open an attachment dialog for it.
 */
using System;
using System.Windows.Forms;
using Raltalin.Business;
using Raltalin.Utilities;

namespace Raltalin.UI
{
    public partial class DebtAccountForm : Telerik.WinControls.UI.RadForm
    {
        private readonly AccountBusiness mAccountBusiness;
        private readonly int mBenificiaryId;
        private readonly BusinessManager mBusinessManager;
        private readonly int mYear;
        /// <summary>
        /// Zero means the account is new. Save replaces it with the id that UpdateAccount returns.
        /// </summary>
        private int mAccountId;
        /// <summary>
        /// Set in Load from the business object's Data. Save edits and stores this same row.
        /// </summary>
        private System.Data.DataRow mAccountRow;
        private System.ComponentModel.IContainer components;
        private Telerik.WinControls.Themes.DesertTheme desertTheme1;
        private System.Windows.Forms.Panel panel1;
        private Telerik.WinControls.UI.RadButton btnAbort;
        private Telerik.WinControls.UI.RadButton btnSave;
        private System.Windows.Forms.Panel pnlDebt;
        private Telerik.WinControls.UI.RadLabel radLabel3;
        private Telerik.WinControls.UI.RadTextBox txtVerificationNo;
        private Telerik.WinControls.UI.RadLabel radLabel2;
        private Telerik.WinControls.UI.RadLabel lblName;
        private Telerik.WinControls.UI.RadTextBox txtDebtName;
        private Telerik.WinControls.UI.RadCheckBox chkEndingBalance;
        private Telerik.WinControls.UI.RadCheckBox chkStartingBalance;
        private Telerik.WinControls.UI.RadDateTimePicker startDateTimePicker;
        private Telerik.WinControls.UI.RadLabel startingBalanceLabel;
        private Telerik.WinControls.UI.RadTextBox txtEndingBalance;
        private Telerik.WinControls.UI.RadTextBox txtStartingBalance;
        private Telerik.WinControls.UI.RadLabel endingBalanceLabel;

        /// <summary>
        /// The business object is fetched here, but its data row is read only in Load, so errors
        /// loading it are reported there.
        /// </summary>
        public DebtAccountForm(BusinessManager pBusinessManager, int pBeneficiaryId, int pYear, int pAccountId)
        {
            InitializeComponent();
            mBusinessManager = pBusinessManager;
            mBenificiaryId = pBeneficiaryId;
            mAccountBusiness = pBusinessManager.GetDebtAccount(pBeneficiaryId, pYear, pAccountId);
            mAccountId = pAccountId;
            mYear = pYear;
        }

        /// <summary>
        /// Lets the caller read the account id after the dialog closes, including the id given to a
        /// new account by Save.
        /// </summary>
        public int AccountId
        {
            get { return mAccountId; }
        }

        private void DebtAccountForm_Load(object sender, EventArgs e)
        {
            // Defaults the start date to January 1 of the form's year, so Save's year check passes
            // unless the user picks another year.
            startDateTimePicker.Value = new DateTime(mYear, 1, 1);
            startDateTimePicker.Enabled = chkStartingBalance.Checked;

            txtDebtName.Focus();

            try
            {
                mAccountRow = mAccountBusiness.Data;

                UserUtility.FillControls(pnlDebt.Controls, mAccountRow, mYear);

                // Each balance checkbox reflects whether the fill put text in its box. Setting
                // Checked raises the toggle handlers, which enable or disable the matching fields.
                chkStartingBalance.Checked = txtStartingBalance.Text.Length > 0;
                chkEndingBalance.Checked = txtEndingBalance.Text.Length > 0;
            }
            catch (Exception ex)
            {
                Telerik.WinControls.RadMessageBox.SetThemeName("Desert");
                Telerik.WinControls.RadMessageBox.Show("Kunde inte hämta data: " + ex.Message, SettingsTool.GetApplicationNameAndVersion(), MessageBoxButtons.OK,
                                    Telerik.WinControls.RadMessageIcon.Error);
                // Closes the form after the error message, so Save can never run against a row
                // that failed to load.
                Close();
            }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // Captured before UpdateAccount overwrites mAccountId; afterwards a new account would
            // no longer show zero.
            bool isNew = mAccountId == 0;

            // The starting-balance date must fall in the form's year. For example, with year 2023
            // and a picked date in 2024, the method shows the message and stores nothing.
            if (startDateTimePicker.Value.Year != mYear)
            {
                Telerik.WinControls.RadMessageBox.SetThemeName("Desert");
                Telerik.WinControls.RadMessageBox.Show("Du kan inte välja ett annat år för ingående belopp än det aktuella året.", SettingsTool.GetApplicationNameAndVersion(),
                                    MessageBoxButtons.OK, Telerik.WinControls.RadMessageIcon.Error);
                return;
            }

            try
            {
                // BeginEdit lets the catch below roll back the row with CancelEdit if reading the
                // controls or storing the row throws.
                mAccountRow.BeginEdit();
                UserUtility.ReadControls(pnlDebt.Controls, mAccountRow, startDateTimePicker.Value.Year, -1);
                mAccountRow.EndEdit();

                mAccountId = mAccountBusiness.UpdateAccount(mAccountRow);

                // Only a new account with a verification number offers registration in the
                // attachment register; edits to existing accounts skip this.
                if (isNew && (txtVerificationNo.Text.Length > 0))
                {
                    // An attachment failure is reported in its own catch, so it does not reach the
                    // outer catch and cancel an account that was already stored.
                    try
                    {
                        Telerik.WinControls.RadMessageBox.SetThemeName("Desert");
                        DialogResult dialogResult = Telerik.WinControls.RadMessageBox.Show(this,
                                    "Bilaga nr angivet.\r\nVill du registrera i bilagaregistret?", "Bilaga nr angivet",
                                    MessageBoxButtons.YesNo, Telerik.WinControls.RadMessageIcon.Question, MessageBoxDefaultButton.Button1);

                        if (dialogResult == DialogResult.Yes)
                        {
                            // Passes the form's beneficiary and year, the id 0, and the debt name
                            // and verification number the user typed.
                            var attachmentForm = new AttachmentForm(mBusinessManager, mBenificiaryId, mYear, 0,
                                                            txtDebtName.Text, txtVerificationNo.Text);
                            attachmentForm.ShowDialog(this);
                            attachmentForm.Dispose();
                        }
                    }
                    catch (Exception exception)
                    {
                        Telerik.WinControls.RadMessageBox.SetThemeName("Desert");
                        Telerik.WinControls.RadMessageBox.Show(this, "Bilaga kunde inte registreras: " + exception.Message, SettingsTool.GetApplicationNameAndVersion(),
                                    MessageBoxButtons.OK, Telerik.WinControls.RadMessageIcon.Error);
                    }
                }

                // Reached after a successful save whether or not an attachment was registered, so
                // the caller gets OK.
                DialogResult = System.Windows.Forms.DialogResult.OK;
                Close();
            }
            catch (Exception ex)
            {
                // Undoes changes made to the row since BeginEdit, and the form stays open so the
                // user can retry.
                mAccountRow.CancelEdit();
                Telerik.WinControls.RadMessageBox.SetThemeName("Desert");
                Telerik.WinControls.RadMessageBox.Show("Kunde inte lagra data: " + ex.Message, SettingsTool.GetApplicationNameAndVersion(),
                                MessageBoxButtons.OK, Telerik.WinControls.RadMessageIcon.Error);

            }
        }

        private void chkStartingBalance_ToggleStateChanged(object sender, Telerik.WinControls.UI.StateChangedEventArgs args)
        {
            startDateTimePicker.Enabled = chkStartingBalance.Checked;
            txtStartingBalance.Enabled = chkStartingBalance.Checked;
            startingBalanceLabel.Enabled = chkStartingBalance.Checked;

            if (!chkStartingBalance.Checked)
            {
                // Clearing the text when unchecked leaves no starting balance in the box for Save
                // to read into the row.
                txtStartingBalance.Text = "";
            }
        }

        private void chkEndingBalance_ToggleStateChanged(object sender, Telerik.WinControls.UI.StateChangedEventArgs args)
        {
            txtEndingBalance.Enabled = chkEndingBalance.Checked;
            endingBalanceLabel.Enabled = chkEndingBalance.Checked;

            if (!chkEndingBalance.Checked)
            {
                // Same as for the starting balance: unchecking leaves the ending balance box
                // empty.
                txtEndingBalance.Text = "";
            }
        }

        private void txtVerificationNo_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Setting Handled to true stops the character reaching the text box, so the utility's
            // result decides which keys are blocked.
            e.Handled = ValidationUtility.IsNumeric(e.KeyChar);
        }

        private void txtStartingBalance_KeyPress(object sender, KeyPressEventArgs e)
        {
            // The currency check decides key by key which characters are blocked in the balance
            // boxes. The ending balance box uses the same check.
            e.Handled = ValidationUtility.IsValidCurrencyFormat(e.KeyChar);
        }

        private void txtEndingBalance_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = ValidationUtility.IsValidCurrencyFormat(e.KeyChar);
        }

        /// <summary>
        /// Disposes the designer container along with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
