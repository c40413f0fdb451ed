/*
 * Lets the user create or edit one expense record and optionally tie it to a single beneficiary. A
 * positive expense id switches the constructor into edit mode, which loads the row, fills the
 * panel's controls and preselects any stored beneficiary; otherwise the beneficiary combo is
 * filled with nothing chosen. On save, the beneficiary choice is first copied into txtExtra1, and
 * the row is refetched, overwritten from the panel controls and stored. When an existing expense
 * is renamed with the checkbox on, the old name is also replaced by the new one in the
 * transactions table.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Raltalin.Business;
using Raltalin.Utilities;
using Telerik.WinControls;
using Telerik.WinControls.Themes;
using Telerik.WinControls.UI;

namespace Raltalin.UI {

    public partial class NewExpenseForm : RadForm {
        private System.ComponentModel.IContainer components;
        private DesertTheme desertTheme1;
        private Panel panel1;
        private RadButton btnAbort;
        private RadButton btnSave;
        private Panel pnlExpense;
        private RadLabel lblName;
        private RadTextBox txtName;
        private RadTextBox txtNote;
        private RadLabel radLabel1;
        private Panel panel2;
        private RadComboBox cboBenificiaries;
        private RadRadioButton radioChoseBenificiarie;
        private RadRadioButton radioAllBenificiaries;
        private Panel pnlUpdateNames;
        private RadLabel radLabel3;
        private RadCheckBox chkUpdateTransactions;
        private RadTextBox txtExtra1;
        /// <summary>
        /// Beneficiary rows loaded once in the constructor; used both to fill the combo and to map
        /// the combo selection back to an id.
        /// </summary>
        private readonly DataRowCollection mBenificiariesRow;
        private readonly BusinessManager mBusinessManager;
        private ExpenseBusiness mExpenseBusiness;
        /// <summary>
        /// Zero or less means a new expense; after a successful save it holds the id returned by
        /// UpdateExpense.
        /// </summary>
        private int mExpenseId;
        private DataRow mExpenseRow;

        protected override void Dispose(bool disposing) {
            if(disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        public NewExpenseForm(BusinessManager pBusinessManager, int pExpenseId) {
            InitializeComponent();
            mBusinessManager = pBusinessManager;
            mExpenseId = pExpenseId;
            mBenificiariesRow = pBusinessManager.GetBeneficiaries().Beneficiaries;
            if(pExpenseId > 0) {
                EnterEditMode();
            }
            else {
                UserUtility.FillComboBox(cboBenificiaries, true, mBenificiariesRow, 0);
            }
        }

        /// <summary>
        /// Only reached when the id is positive. The update-transactions checkbox is enabled and
        /// checked here, so renames carry over to transactions by default when editing.
        /// </summary>
        private void EnterEditMode() 
        {
            this.chkUpdateTransactions.Enabled = true;
            this.chkUpdateTransactions.Checked = true;
            mExpenseBusiness = mBusinessManager.GetExpenseValue(mExpenseId);
            mExpenseRow = mExpenseBusiness.Data;
            UserUtility.FillControls(pnlExpense.Controls, mExpenseRow);
            Text = "Ändra utgiftspost";
            btnSave.Text = "Ändra";
            // A non-empty extra1 is treated as a stored beneficiary id: the choose-one option is
            // selected and that id is passed to FillComboBox instead of 0. Convert.ToInt32 throws
            // if the text is not a whole number.
            if (mExpenseRow["extra1"].ToString().Length > 0)
            {
                pnlUpdateNames.Enabled = true;
                this.radioChoseBenificiarie.IsChecked = true;
                this.radioAllBenificiaries.IsChecked = false;
                UserUtility.FillComboBox(cboBenificiaries, true, mBenificiariesRow, Convert.ToInt32(mExpenseRow["extra1"].ToString()));
            }
            else
            {
                UserUtility.FillComboBox(cboBenificiaries, true, mBenificiariesRow, 0);
            }

        }

        /// <summary>
        /// Copies the beneficiary choice into txtExtra1 before the panel is read. With the
        /// all-beneficiaries option it clears the text, which EnterEditMode later reads as no
        /// beneficiary; with a selection whose id is not positive the text is left unchanged.
        /// </summary>
        private void CheckIfBenificiareIsSelected()
        {
            if(!this.radioChoseBenificiarie.IsChecked)
            {
                this.txtExtra1.Text = "";
                return;
            }

            int beneficiaryId = UserUtility.GetSelectedRow(cboBenificiaries, mBenificiariesRow, 0);
            if(beneficiaryId > 0) 
            {
                this.txtExtra1.Text = Convert.ToString(beneficiaryId);
            }
        }

        private void btnSave_Click(object sender, EventArgs e) {
            CheckIfBenificiareIsSelected();

            // The old name must be read before ReadControls overwrites the row, otherwise the
            // rename below would have nothing to match in transactions.
            string oldName = "";
            bool updateNames = false;
            if (mExpenseId > 0)
            {
                // The row is fetched again rather than reusing the one loaded in edit mode; id 0
                // asks for a row for a new expense.
                mExpenseBusiness = mBusinessManager.GetExpenseValue(mExpenseId);
                oldName = mExpenseBusiness.Data["expensename"].ToString();
                updateNames = true;
            }
            else
            {
                mExpenseBusiness = mBusinessManager.GetExpenseValue(0);

            }
            mExpenseRow = mExpenseBusiness.Data;
            try 
            {
                mExpenseRow.BeginEdit();
                UserUtility.ReadControls(pnlExpense.Controls, mExpenseRow);
                mExpenseRow.EndEdit();
                mExpenseId = mExpenseBusiness.UpdateExpense(mExpenseRow);

                // Only edits can rename, since updateNames stays false for a new expense. Example:
                // renaming an expense from A to B with the box checked asks UpdateDbValue to
                // change transactions.name from A to B.
                if (updateNames && chkUpdateTransactions.Checked)
                {
                    string newName = mExpenseRow["expensename"].ToString();
                    CommonBusiness commonBusiness = mBusinessManager.GetCommonBusiness();
                    commonBusiness.UpdateDbValue("transactions", "name", oldName, newName);
                }
                DialogResult = DialogResult.OK;
                Close();
            }
            catch(Exception ex) {
                // On any failure the row edit is cancelled and an error shown; DialogResult is not
                // set, so the form stays open for another try.
                mExpenseRow.CancelEdit();
                RadMessageBox.SetThemeName("Desert");
                RadMessageBox.Show("Går inte att spara utgiftsposten\r\n\r\n" + ex.Message, SettingsTool.GetApplicationNameAndVersion(), MessageBoxButtons.OK, RadMessageIcon.Error);
            }
        }

        private void radioAllBenificiaries_ToggleStateChanged(object sender, StateChangedEventArgs args)
        {
            // The combo is usable only while the choose-one option is selected.
            this.cboBenificiaries.Enabled = this.radioChoseBenificiarie.IsChecked;
        }

        private void txtVerificationNo_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = ValidationUtility.IsNumeric(e.KeyChar);
        }

        private void NewExpenseForm_Load(object sender, EventArgs e)
        {
            txtName.Focus();
        }
    }
}
