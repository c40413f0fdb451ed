/*
 * Edits one asset account of a beneficiary for a given year in a modal dialog. The constructor
 * fetches an AccountBusiness object from the BusinessManager. The Load handler copies that
 * object's data row into the controls of pnlAsset, and the Save handler writes the controls back
 * into the same row and passes it to UpdateAccount. Two checkboxes switch the starting and ending
 * balance fields on and off and empty a field when it is switched off. Saving a new account (id 0)
 * that has a verification number can also open AttachmentForm before the dialog closes with OK.
 */
namespace Raltalin.UI
{
    using System;
    using System.Data;

    using Business;
    using Telerik.WinControls;
    using Utilities;

    public partial class AssetAccountForm : Telerik.WinControls.UI.RadForm
    {        
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel panel1;
        private Telerik.WinControls.UI.RadButton btnAbort;
        private Telerik.WinControls.UI.RadButton btnSave;
        private System.Windows.Forms.Panel pnlAsset;
        private Telerik.WinControls.UI.RadLabel endingBalanceLabel;
        private Telerik.WinControls.UI.RadLabel startingBalanceLabel;
        private Telerik.WinControls.UI.RadTextBox txtEndingBalance;
        private Telerik.WinControls.UI.RadTextBox txtStartingBalance;
        private Telerik.WinControls.UI.RadCheckBox chkEndingBalance;
        private Telerik.WinControls.UI.RadCheckBox chkStartingBalance;
        private Telerik.WinControls.UI.RadDateTimePicker startDateTimePicker;
        private Telerik.WinControls.UI.RadLabel radLabel3;
        private Telerik.WinControls.UI.RadTextBox txtVerificationNo;
        private Telerik.WinControls.UI.RadLabel radLabel2;
        private Telerik.WinControls.UI.RadLabel lblName;
        private Telerik.WinControls.UI.RadTextBox txtAssetName;
        private Telerik.WinControls.Themes.DesertTheme desertTheme1;

        private readonly AccountBusiness mAccountBusiness;
        private readonly int mBenificiaryId;
        private readonly BusinessManager mBusinessManager;
        private readonly int mYear;
        /// <summary>
        /// Zero marks a new account. Save overwrites it with the id that UpdateAccount returns, and
        /// AccountId exposes it.
        /// </summary>
        private int mAccountId;
        /// <summary>
        /// Assigned in the Load handler. Save edits this row in place, so Save depends on Load
        /// having read it without an exception.
        /// </summary>
        private DataRow mAccountRow;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        public AssetAccountForm(BusinessManager pBusinessManager, int pBeneficiaryId, int pYear, int pAccountId)
        {
            InitializeComponent();   
                
            mBusinessManager = pBusinessManager;
            mBenificiaryId = pBeneficiaryId;
            // Only the business object is fetched here; its data row is first read in the Load
            // handler.
            mAccountBusiness = pBusinessManager.GetAssetAccount(pBeneficiaryId, pYear, pAccountId);

            mAccountId = pAccountId;
            mYear = pYear;
        }

        /// <summary>
        /// After a save that closed the dialog with OK, this holds the id returned by
        /// UpdateAccount. A caller can use it to learn the id of a newly created account.
        /// </summary>
        public int AccountId
        {
            get { return mAccountId; }
        }

        private void AssetAccountForm_Load(object sender, EventArgs e)
        {
            // Defaults the picker to January 1 of the form's year. FillControls, which also
            // receives mYear, may then overwrite it from the row.
            startDateTimePicker.Value = new DateTime(mYear, 1, 1);   
     
            // Mirrors the checkbox before any data is loaded. When the assignments below change
            // Checked, ToggleStateChanged fires and enables or disables the fields again.
            startDateTimePicker.Enabled = chkStartingBalance.Checked;
            txtAssetName.Focus();

            try
            {
                mAccountRow = mAccountBusiness.Data;

                // Copies the row's values into the controls inside pnlAsset only. Controls outside
                // that panel are not filled.
                UserUtility.FillControls(pnlAsset.Controls, mAccountRow, mYear);

                // A balance box that FillControls left non-empty turns its checkbox on. An empty
                // box leaves the checkbox off, so the field stays disabled.
                chkStartingBalance.Checked = txtStartingBalance.Text.Length > 0;
                chkEndingBalance.Checked = txtEndingBalance.Text.Length > 0;
            }
            catch (Exception exp)
            {
                RadMessageBox.SetThemeName("Desert");
                RadMessageBox.Show("Kunde inte hämta data: " + exp.Message, SettingsTool.GetApplicationNameAndVersion(), System.Windows.Forms.MessageBoxButtons.OK, RadMessageIcon.Error);
                // Close does not leave this method, so the statement after the catch still runs.
                Close();
            }

            // Runs after both a successful load and a failed one.
            Left = Left + 145;
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // Captured before UpdateAccount replaces mAccountId, so the attachment prompt below
            // can still tell that the account was new.
            bool isNewAccount = 0 == mAccountId;

            // The picker's year must match the form's year. For example, with mYear 2023 a picked
            // date of 2022-12-31 is rejected, and nothing is written to the row.
            if (startDateTimePicker.Value.Year != mYear)
            {
                RadMessageBox.SetThemeName("Desert");
                RadMessageBox.Show("Du kan inte välja ett annat år för ingående belopp än det aktuella året.", SettingsTool.GetApplicationNameAndVersion(), System.Windows.Forms.MessageBoxButtons.OK, RadMessageIcon.Error);
                return;
            }

            try
            {
                // If ReadControls throws before EndEdit, the CancelEdit in the outer catch
                // discards the values proposed since BeginEdit.
                mAccountRow.BeginEdit();

                // Passes the picker's year, which the check above has already forced to equal
                // mYear.
                UserUtility.ReadControls(pnlAsset.Controls, mAccountRow, startDateTimePicker.Value.Year, 1);
                mAccountRow.EndEdit();

                mAccountId = mAccountBusiness.UpdateAccount(mAccountRow);

                // Only a newly created account that has a verification number offers attachment
                // registration.
                if (isNewAccount && txtVerificationNo.Text.Length > 0)
                {
                    // This inner try keeps an attachment failure away from the outer catch. The
                    // account is already stored, so the error is shown and the dialog still closes
                    // with OK.
                    try
                    {
                        RadMessageBox.SetThemeName("Desert");
                        System.Windows.Forms.DialogResult registration = RadMessageBox.Show(this, "Bilaga nr angivet.\r\nVill du registrera i bilagaregistret?",
                                                                               "Bilaga nr angivet",
                                                                               System.Windows.Forms.MessageBoxButtons.YesNo, 
                                                                               RadMessageIcon.Question,
                                                                               System.Windows.Forms.MessageBoxDefaultButton.Button1);

                        if (registration == System.Windows.Forms.DialogResult.Yes)
                        {
                            AttachmentForm newVerificationForm = new AttachmentForm(mBusinessManager, mBenificiaryId, mYear, 0, txtAssetName.Text, txtVerificationNo.Text);
                            newVerificationForm.ShowDialog(this);
                            newVerificationForm.Dispose();
                        }
                    }
                    catch (Exception exp)
                    {
                        RadMessageBox.SetThemeName("Desert");
                        RadMessageBox.Show(this, "Bilaga kunde inte registreras: " + exp.Message, SettingsTool.GetApplicationNameAndVersion(), System.Windows.Forms.MessageBoxButtons.OK, RadMessageIcon.Error);
                    }
                }

                // Reached after every successful UpdateAccount, whether or not an attachment was
                // registered.
                DialogResult = System.Windows.Forms.DialogResult.OK;
                Close();
            }
            catch (Exception exp)
            {
                mAccountRow.CancelEdit();
                RadMessageBox.SetThemeName("Desert");
                RadMessageBox.Show("Kunde inte lagra data: " + exp.Message, SettingsTool.GetApplicationNameAndVersion(), System.Windows.Forms.MessageBoxButtons.OK, RadMessageIcon.Error);
            }
        }

        /// <summary>
        /// One checkbox controls the date picker, the text box and the label together. Unchecking
        /// it empties the text, so the next ReadControls reads an empty starting balance.
        /// </summary>
        private void chkStartingBalance_ToggleStateChanged(object sender, Telerik.WinControls.UI.StateChangedEventArgs args)
        {
            startDateTimePicker.Enabled = chkStartingBalance.Checked;
            txtStartingBalance.Enabled = chkStartingBalance.Checked;
            startingBalanceLabel.Enabled = chkStartingBalance.Checked;

            if (!chkStartingBalance.Checked)
            {
                txtStartingBalance.Text = "";
            }
        }

        /// <summary>
        /// Same gating as the starting balance, except that no date picker is involved.
        /// </summary>
        private void chkEndingBalance_ToggleStateChanged(object sender, Telerik.WinControls.UI.StateChangedEventArgs args)
        {
            txtEndingBalance.Enabled = chkEndingBalance.Checked;
            endingBalanceLabel.Enabled = chkEndingBalance.Checked;
            if (!chkEndingBalance.Checked)
            {
                txtEndingBalance.Text = "";
            }
        }

        /// <summary>
        /// Handled takes the helper's result, and a true result keeps the keystroke out of the box.
        /// The helper therefore decides which characters reach the field.
        /// </summary>
        private void txtVerificationNo_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            e.Handled = ValidationUtility.IsNumeric(e.KeyChar);
        }

        /// <summary>
        /// Both balance boxes filter keystrokes through the same currency-format helper.
        /// </summary>
        private void txtStartingBalance_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            e.Handled = ValidationUtility.IsValidCurrencyFormat(e.KeyChar);
        }

        private void txtEndingBalance_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            e.Handled = ValidationUtility.IsValidCurrencyFormat(e.KeyChar);
        }                
    }
}
