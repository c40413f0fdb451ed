/*
 * Edits one monetary account of a beneficiary for a given year. The account can be new (id 0) or
 * existing. The constructor fetches the account's business object, and the Load handler takes its
 * data row and fills the panel controls from it. The Save handler writes the controls back into
 * that same row, stores it and records the returned id. Because the row and the account id are
 * shared between them, Load must have run before Save. After a new account with a verification
 * number is saved, the user is offered to register an attachment.
 */
namespace Raltalin.UI
{
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Windows.Forms;
    using Raltalin.Business;
    using Raltalin.Utilities;
    using Telerik.WinControls.UI;
    using Telerik.WinControls;

    public partial class MonetaryAccountForm : RadForm
    {
        private IContainer components = null;
        private Panel panel1;
        private RadButton btnAbort;
        private RadButton btnSave;
        private Panel pnlMonetary;
        private RadCheckBox chkStdAccount;
        private RadLabel startingBalanceLabel;
        private RadTextBox startingBalanceTextBox;
        private RadCheckBox startingBalanceCheckBox;
        private RadDateTimePicker dayDateTimePicker;
        private RadLabel radLabel3;
        private RadTextBox txtVerificationNo;
        private RadLabel radLabel2;
        private RadLabel lblName;
        private RadTextBox txtName;
        private readonly AccountBusiness mAccountBusiness;
        private readonly int mBenificiaryId;
        private readonly BusinessManager mBusinessManager;
        private readonly int mYear;
        /// <summary>
        /// Zero marks a new account. Save replaces it with the id returned by UpdateAccount, which
        /// AccountId then hands to the caller.
        /// </summary>
        private int mAccountId;
        /// <summary>
        /// Set in Load from the business object's Data and edited in place by Save. It stays null
        /// until Load succeeds.
        /// </summary>
        private DataRow mAccountRow;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        public MonetaryAccountForm(BusinessManager pBusinessManager, int pBeneficiaryId, int pYear, int pAccountId)
        {
            this.InitializeComponent();
            this.mBusinessManager = pBusinessManager;
            this.mBenificiaryId = pBeneficiaryId;
            // The account row itself is not read here. Load takes it later from this object's Data
            // property.
            this.mAccountBusiness = pBusinessManager.GetMonetaryAccount(pBeneficiaryId, pYear, pAccountId);
            this.mAccountId = pAccountId;
            this.mYear = pYear;
        }

        public int AccountId
        {
            get
            {
                return this.mAccountId;
            }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // Captured before saving, because UpdateAccount overwrites mAccountId. The attachment
            // prompt must appear only for accounts that were new when Save was clicked.
            bool wNewAccount = (this.mAccountId == 0);
            // The starting-balance date must lie in the form's year. For example, with mYear Y, a
            // picked date in year Y-1 shows an error and nothing is stored.
            if (this.dayDateTimePicker.Value.Year != this.mYear)
            {
                RadMessageBox.SetThemeName("Desert");
                RadMessageBox.Show("Du kan inte välja ett annat år för ingående saldo än det aktuella året.", SettingsTool.GetApplicationNameAndVersion(),
                          MessageBoxButtons.OK, RadMessageIcon.Error);
                return;
            }

            try
            {
                this.mAccountRow.BeginEdit();
                UserUtility.ReadControls(this.pnlMonetary.Controls, this.mAccountRow, this.dayDateTimePicker.Value.Year);
                // Every save clears the ending balance and stores the default flag as 1 or 0 from
                // the checkbox.
                this.mAccountRow["endingbalance"] = DBNull.Value;
                this.mAccountRow["defaultaccount"] = Convert.ToInt32(this.chkStdAccount.Checked);

                this.mAccountRow.EndEdit();

                // Spara
                this.mAccountId = this.mAccountBusiness.UpdateAccount(this.mAccountRow);

                // Runs after UpdateAccount so that a new account is marked as default with its
                // freshly assigned id rather than 0.
                this.SetDefaultAccountStatus(Convert.ToInt32(this.mAccountRow["beneficiaryid"]));

                if (wNewAccount && (this.txtVerificationNo.Text.Length > 0))
                {
                    // Failures here are caught separately. A problem registering the attachment is
                    // reported, but the account save still ends with DialogResult OK and the form
                    // closes.
                    try
                    {
                        RadMessageBox.SetThemeName("Desert");
                        DialogResult wResult = RadMessageBox.Show(this, "Bilaga nr angivet.\r\nVill du registrera i bilagaregistret?",
                                                     "Bilaga nr angivet", MessageBoxButtons.YesNo,
                                                     RadMessageIcon.Question, MessageBoxDefaultButton.Button1);
                        if (wResult == DialogResult.Yes)
                        {
                            // The attachment form is given the account name and the verification
                            // number typed on this form.
                            AttachmentForm wAttachmentForm = new AttachmentForm(this.mBusinessManager, this.mBenificiaryId, this.mYear, 0, this.txtName.Text, this.txtVerificationNo.Text);
                            wAttachmentForm.ShowDialog(this);
                            wAttachmentForm.Dispose();
                        }
                    }
                    catch (Exception ex)
                    {
                        RadMessageBox.SetThemeName("Desert");
                        RadMessageBox.Show(this, "Bilaga kunde inte registreras: " + ex.Message,
                                      SettingsTool.GetApplicationNameAndVersion(),
                                      MessageBoxButtons.OK, RadMessageIcon.Error);
                    }
                }

                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            catch (Exception ex)
            {
                // Any edit still pending on the row is cancelled before the error is shown. The
                // form stays open so the user can try again.
                this.mAccountRow.CancelEdit();
                RadMessageBox.SetThemeName("Desert");
                RadMessageBox.Show("Kunde inte lagra data: " + ex.Message, SettingsTool.GetApplicationNameAndVersion(),
                          MessageBoxButtons.OK, RadMessageIcon.Error);
            }
        }

        /// <summary>
        /// Acts only when the checkbox is ticked. Leaving it unticked does not clear an existing
        /// default here.
        /// </summary>
        private void SetDefaultAccountStatus(int pBeneficiaryid)
        {
            if (this.chkStdAccount.Checked)
            {
                this.mAccountBusiness.SetAsDefaultAccount(this.mAccountId, pBeneficiaryid);
            }
        }

        /// <summary>
        /// Enables or disables the amount, its label and the date together. Unticking also empties
        /// the amount text.
        /// </summary>
        private void startingBalanceCheckBox_ToggleStateChanged(object sender, StateChangedEventArgs args)
        {
            this.startingBalanceTextBox.Enabled = this.startingBalanceCheckBox.Checked;
            this.startingBalanceLabel.Enabled = this.startingBalanceCheckBox.Checked;
            this.dayDateTimePicker.Enabled = this.startingBalanceCheckBox.Checked;
            if (!this.startingBalanceCheckBox.Checked)
            {
                this.startingBalanceTextBox.Text = string.Empty;
            }
        }

        private void MonetaryAccountForm_Load(object sender, EventArgs e)
        {
            // Sets the default date to January 1 of the form's year before the row's values are
            // filled into the controls.
            this.dayDateTimePicker.Value = new DateTime(this.mYear, 1, 1);
            this.txtName.Focus();

            try
            {
                this.mAccountRow = this.mAccountBusiness.Data;
                UserUtility.FillControls(this.pnlMonetary.Controls, this.mAccountRow, Convert.ToInt32(this.mAccountRow["year"]), -1);
                // Whether a starting balance exists is judged only by the filled text box being
                // non-empty. The date picker's enabled state follows the same test.
                this.startingBalanceCheckBox.Checked = this.startingBalanceTextBox.Text.Length > 0;
                this.dayDateTimePicker.Enabled = this.startingBalanceTextBox.Text.Length > 0;
            }
            catch (Exception ex)
            {
                RadMessageBox.SetThemeName("Desert");
                RadMessageBox.Show("Kunde inte hämta data: " + ex.Message, SettingsTool.GetApplicationNameAndVersion(),
                          MessageBoxButtons.OK, RadMessageIcon.Error);
                // A load failure closes the form, because Save depends on the row that failed to
                // load.
                this.Close();
            }
        }

        private void txtVerificationNo_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Setting Handled to true drops the keystroke, so a key reaches the box only when
            // IsNumeric returns false.
            e.Handled = ValidationUtility.IsNumeric(e.KeyChar);
        }

        private void startingBalanceTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Same mechanism as the verification number box: the key is dropped whenever
            // IsValidCurrencyFormat returns true.
            e.Handled = ValidationUtility.IsValidCurrencyFormat(e.KeyChar);
        }
    }
}
