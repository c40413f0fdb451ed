/*
 * Creates or edits one income entry and the beneficiary it may be tied to. The constructor loads
 * all beneficiaries for the combo box, and a positive id switches to edit mode. Edit mode fills
 * pnlIncome from the stored row, retitles the form and preselects the beneficiary held in extra1.
 * On save, the chosen beneficiary id, or an empty string, goes into txtExtra1. A freshly fetched
 * income row is then filled from pnlIncome and written with UpdateIncome. When editing with
 * chkUpdateTransactions checked, the old income name is also replaced by the new one in the name
 * column of the transactions table.
 */
namespace Raltalin.UI
{
    public partial class NewIncomeForm : Telerik.WinControls.UI.RadForm
    {
        #region Member variables and properties

        private System.ComponentModel.IContainer components;
        private Telerik.WinControls.Themes.DesertTheme desertTheme1;
        private System.Windows.Forms.Panel panel1;
        private Telerik.WinControls.UI.RadButton btnAbort;
        private Telerik.WinControls.UI.RadButton btnSave;
        private System.Windows.Forms.Panel pnlIncome;
        private Telerik.WinControls.UI.RadTextBox txtExtra1;
        private Telerik.WinControls.UI.RadTextBox txtNote;
        private Telerik.WinControls.UI.RadLabel radLabel1;
        private Telerik.WinControls.UI.RadLabel lblName;
        private Telerik.WinControls.UI.RadTextBox txtName;
        private System.Windows.Forms.Panel panel2;
        private Telerik.WinControls.UI.RadComboBox cboBenificiaries;
        private Telerik.WinControls.UI.RadRadioButton radioChoseBenificiarie;
        private Telerik.WinControls.UI.RadRadioButton radioAllBenificiaries;
        private System.Windows.Forms.Panel pnlUpdateNames;
        private Telerik.WinControls.UI.RadLabel radLabel3;
        /// <summary>
        /// Loaded once in the constructor and shared by the combo box fills and the id lookup in
        /// CheckIfBenificiareIsSelected.
        /// </summary>
        private readonly System.Data.DataRowCollection mBenificiariesRow;

        private readonly Raltalin.Business.BusinessManager mBusinessManager;
        private Raltalin.Business.IncomeBusiness mIncomeBusiness;
        /// <summary>
        /// A value of zero or less means a new entry. After a save, it holds the id that
        /// UpdateIncome returned.
        /// </summary>
        private int mIncomeId;
        private System.Data.DataRow mIncomeRow;
        private Telerik.WinControls.UI.RadCheckBox chkUpdateTransactions;

        #endregion

        #region Code for controls

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Constructors

        public NewIncomeForm(Raltalin.Business.BusinessManager pBusinessManager, int pIncomeId)
        {
            this.InitializeComponent();
            this.mBusinessManager = pBusinessManager;
            this.mIncomeId = pIncomeId;
            this.mBenificiariesRow = pBusinessManager.GetBeneficiaries().Beneficiaries;

            if (pIncomeId > 0)
            {
                // Edit existing data.
                EnterEditMode();
            }
            else
            {
                // New entries fill the combo box with 0 as the selection argument.
                Raltalin.Utilities.UserUtility.FillComboBox(this.cboBenificiaries, true, this.mBenificiariesRow, 0);
            }
        }

        private void EnterEditMode()
        {
            // The option to rename matching transactions is enabled and checked here, in edit
            // mode.
            this.chkUpdateTransactions.Enabled = true;
            this.chkUpdateTransactions.Checked = true;
            mIncomeBusiness = mBusinessManager.GetIncomeValue(mIncomeId);
            mIncomeRow = mIncomeBusiness.Data;
            Raltalin.Utilities.UserUtility.FillControls(pnlIncome.Controls, mIncomeRow);
            this.Text = "Ändra inkomstpost";
            this.btnSave.Text = "Ändra";

            // extra1 holds a beneficiary id as text. A non-empty value selects the
            // specific-beneficiary radio and passes the parsed id, so "12" becomes 12.
            // Convert.ToInt32 throws if the text is not a number.
            if (mIncomeRow["extra1"].ToString().Length > 0)
            {
                this.pnlUpdateNames.Enabled = true;
                this.radioChoseBenificiarie.IsChecked = true;
                this.radioAllBenificiaries.IsChecked = false;
                Raltalin.Utilities.UserUtility.FillComboBox(this.cboBenificiaries, true, this.mBenificiariesRow, System.Convert.ToInt32(mIncomeRow["extra1"].ToString()));
            }
            else
            {
                Raltalin.Utilities.UserUtility.FillComboBox(this.cboBenificiaries, true, this.mBenificiariesRow, 0);
            }
        }

        /// <summary>
        /// Writes the beneficiary choice into txtExtra1 so that ReadControls stores it with the
        /// rest of pnlIncome. With the specific radio unchecked, the box is cleared. With it
        /// checked, a selected id of 5 becomes "5". An id of 0 or less leaves the previous text
        /// untouched.
        /// </summary>
        private void CheckIfBenificiareIsSelected()
        {
            // Only a specific beneficiary gets its id stored.
            if (radioChoseBenificiarie.IsChecked == false)
            {
                this.txtExtra1.Text = "";
            }
            else
            {
                // Get Id.
                int id = Raltalin.Utilities.UserUtility.GetSelectedRow(cboBenificiaries, mBenificiariesRow, 0);
                if (id > 0)
                {
                    this.txtExtra1.Text = System.Convert.ToString(id);
                }
            }
        }

        #endregion

        #endregion

        #region Events

        private void chkUpdateTransactions_ToggleStateChanged(object sender, Telerik.WinControls.UI.StateChangedEventArgs args)
        {
            // Enables the combo box only while the specific-beneficiary radio is checked.
            this.cboBenificiaries.Enabled = this.radioChoseBenificiarie.IsChecked;
        }

        private void btnSave_Click(object sender, System.EventArgs e)
        {
            // Runs first so txtExtra1 holds the current choice before ReadControls copies
            // pnlIncome.
            CheckIfBenificiareIsSelected();

            string oldName = "";
            bool updateTransactions = false;

            if (mIncomeId > 0)
            {
                // The row is fetched again, and its incomename is read before the controls
                // overwrite it. That value is the old name for the transactions rename.
                mIncomeBusiness = this.mBusinessManager.GetIncomeValue(mIncomeId);
                oldName = mIncomeBusiness.Data["incomename"].ToString();
                updateTransactions = true;
            }
            else
            {
                // Id 0 asks the manager for the object used for a new entry.
                mIncomeBusiness = this.mBusinessManager.GetIncomeValue(0);
            }

            mIncomeRow = mIncomeBusiness.Data;

            try
            {
                mIncomeRow.BeginEdit();
                Raltalin.Utilities.UserUtility.ReadControls(pnlIncome.Controls, mIncomeRow);
                mIncomeRow.EndEdit();
                // The stored id is replaced by UpdateIncome's return value.
                mIncomeId = mIncomeBusiness.UpdateIncome(mIncomeRow);

                // Only when editing with the box checked. Passes table, column, old value and new
                // value, both names taken from the incomename column.
                if (updateTransactions && this.chkUpdateTransactions.Checked)
                {
                    string newName = mIncomeRow["incomename"].ToString();
                    Raltalin.Business.CommonBusiness com = this.mBusinessManager.GetCommonBusiness();
                    com.UpdateDbValue("transactions", "name", oldName, newName);
                }

                this.DialogResult = System.Windows.Forms.DialogResult.OK;
                this.Close();
            }
            catch (System.Exception error)
            {
                // Discards pending changes only when ReadControls throws before EndEdit. Errors
                // from UpdateIncome or UpdateDbValue arrive after EndEdit, so the form stays open
                // with the message.
                mIncomeRow.CancelEdit();
                Telerik.WinControls.RadMessageBox.SetThemeName("Desert");
                Telerik.WinControls.RadMessageBox.Show("Går inte att spara inkomstposten\r\n\r\n" + error.Message, Raltalin.Utilities.SettingsTool.GetApplicationNameAndVersion(), System.Windows.Forms.MessageBoxButtons.OK, Telerik.WinControls.RadMessageIcon.Error);
            }
        }

        private void txtVerificationNo_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            e.Handled = Raltalin.Utilities.ValidationUtility.IsNumeric(e.KeyChar);
        }

        private void NewIncomeForm_Load(object sender, System.EventArgs e)
        {
            // Puts the cursor in the name field when the form opens.
            this.txtName.Focus();
        }

        #endregion
    }
}
