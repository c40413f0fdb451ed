/*
 * Creates the next accounting year for one beneficiary and can carry the previous year's monetary,
 * asset and debt accounts into it. On load the year spinner is bounded from the most recent
 * existing year, and a blank year row is created and shown. If a year already exists for the
 * current calendar year, the form closes instead. Changing the year re-bounds the start-date
 * picker to that year. Saving writes the row, then for each checked box copies every account of
 * the previous year with its ending balance as the new starting balance, and the stored year is
 * exposed through Year.
 */
using System;
using Raltalin.Business;
using Raltalin.Utilities;
using Telerik.WinControls;
using Telerik.WinControls.Themes;
using Telerik.WinControls.UI;

namespace Raltalin.UI
{
    public partial class YearCreateForm : RadForm {
        private System.ComponentModel.IContainer components;
        private DesertTheme desertTheme1;
        private System.Windows.Forms.Panel panel1;
        private RadButton btnAbort;
        private RadButton btnSave;
        private System.Windows.Forms.Panel panel2;
        private RadLabel radLabel25;
        private RadLabel radLabel13;
        private RadDateTimePicker startdayDateTimePicker;
        private RadCheckBox checkBoxMonetary;
        private RadCheckBox checkBoxAsset;
        private RadCheckBox checkBoxDebt;
        private RadSpinEditor yearNumericUpDown;
        private System.Windows.Forms.Panel pnlYearSelection;
        private RadLabel radLabel1;
        private RadLabel radLabel2;
        private System.Windows.Forms.PictureBox pictureBox1;
        private RadLabel radLabel3;
        private readonly int mBeneficiaryId;
        private readonly BusinessManager mBusinessManager;
        private readonly YearsBusiness mYearsBusiness;
        /// <summary>
        /// Most recent year before saving; the transfer methods read the accounts to copy from this
        /// year.
        /// </summary>
        int mPreviousYear;
        /// <summary>
        /// Year of the saved row; stays 0 until a save succeeds.
        /// </summary>
        private int mYear;
        private System.Data.DataRow mYearRow;

        protected override void Dispose(bool disposing) {
            if(disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        public YearCreateForm(BusinessManager pBusinessManager, int pBenificiaryId) {
            InitializeComponent();
            mBusinessManager = pBusinessManager;
            mYearsBusiness = pBusinessManager.GetYears(pBenificiaryId);
            mBeneficiaryId = pBenificiaryId;
        }

        /// <summary>
        /// MostRecentYear 0 means the beneficiary has no year yet: the spinner allows the previous
        /// and current calendar year, starts on the current one, and the carry-over boxes are
        /// disabled since there is nothing to copy. Otherwise only years after the most recent one
        /// are allowed, starting at the first of them. Example: with the most recent year two below
        /// the current year, Minimum is one below and Maximum is the current year.
        /// </summary>
        private void SetMinAndMaxYear() {
            if(mYearsBusiness.MostRecentYear == 0) {
                yearNumericUpDown.Minimum = DateTime.Now.Year - 1;
                yearNumericUpDown.Maximum = DateTime.Now.Year;
                yearNumericUpDown.Value = yearNumericUpDown.Maximum;
                checkBoxMonetary.Enabled = false;
                checkBoxAsset.Enabled = false;
                checkBoxDebt.Enabled = false;
            }
            else {
                yearNumericUpDown.Minimum = mYearsBusiness.MostRecentYear + 1;
                if(yearNumericUpDown.Minimum == DateTime.Now.Year) { // Ser till att man alltid kan uppdatera innevarande år.
                    yearNumericUpDown.Maximum =  yearNumericUpDown.Minimum + 1; 
                }
                else {
                    yearNumericUpDown.Maximum = DateTime.Now.Year;
                }
                yearNumericUpDown.Value = yearNumericUpDown.Minimum;
            }
        }

        /// <summary>
        /// Limits the start-day picker to 1 January through 31 December of the spinner's year and
        /// selects 1 January. The bounds are first widened to 1900–2200 so that setting the new
        /// minimum and maximum one at a time never leaves MinDate after MaxDate; moving to a later
        /// year, the new MinDate would otherwise fall after the old MaxDate.
        /// </summary>
        private void SetMinAndMaxDate() {
            startdayDateTimePicker.MaxDate = new DateTime(2200, 12, 31);
            startdayDateTimePicker.MinDate = new DateTime(1900, 1, 1);

            startdayDateTimePicker.MinDate = new DateTime((int)yearNumericUpDown.Value, 1, 1);
            startdayDateTimePicker.MaxDate = new DateTime((int)yearNumericUpDown.Value, 12, 31);
            // The null date is the day before the year's first day, a date the picker can't
            // select. Example: for year Y, NullDate becomes 31 December of Y-1.
            startdayDateTimePicker.DateTimePickerElement.NullDate = startdayDateTimePicker.MinDate.AddDays(-1);
            startdayDateTimePicker.Value = startdayDateTimePicker.MinDate;
        }

        /// <summary>
        /// The year bounds are set first, then CreateYear supplies a blank row whose year column is
        /// passed to FillControls along with the row.
        /// </summary>
        private void YearCreateForm_Load(object sender, EventArgs e) {
            SetMinAndMaxYear();

            try
            {
                // A new year is only offered while the latest stored year is before the current
                // calendar year; otherwise the user is told a period exists and the form closes.
                // Any exception while creating or filling also closes it.
                if (mYearsBusiness.MostRecentYear < DateTime.Now.Year)
                {
                    mYearRow = mYearsBusiness.CreateYear();
                    UserUtility.FillControls(panel2.Controls, mYearRow, Convert.ToInt32(mYearRow["year"]));
                }
                else
                {
                    RadMessageBox.SetThemeName("Desert");
                    RadMessageBox.Show("Det finns redan en period för året: " + DateTime.Now.Year, SettingsTool.GetApplicationNameAndVersion(), System.Windows.Forms.MessageBoxButtons.OK, RadMessageIcon.Error);
                    Close();
                }
            }
            catch(Exception ex)
            {
                RadMessageBox.SetThemeName("Desert");
                RadMessageBox.Show("Kunde inte hämta data: " + ex.Message, SettingsTool.GetApplicationNameAndVersion(), System.Windows.Forms.MessageBoxButtons.OK, RadMessageIcon.Error);
                Close();
            }
        }

        private void btnSave_Click(object sender, EventArgs e) {
            // Captured before CreateNewYear so the transfers read the accounts of the year that
            // was most recent before this save.
            mPreviousYear = mYearsBusiness.MostRecentYear;
            try {
                
                mYearRow.BeginEdit();
                UserUtility.ReadControls(panel2.Controls, mYearRow, (int)yearNumericUpDown.Value);
                // The spinner value is written into year after ReadControls, so the chosen year
                // wins over anything read from the panel.
                mYearRow["year"] = yearNumericUpDown.Value;
                mYearRow.EndEdit();
                
                mYearsBusiness.CreateNewYear(mYearRow);
                // mYear is read back from the saved row and used by the transfers as the year of
                // every new account.
                mYear = Convert.ToInt32(mYearRow["year"]);
                // Each transfer handles its own errors, so a failed carry-over still ends with
                // DialogResult OK and the form closed.
                if(checkBoxMonetary.Checked) {
                    TransferMonetaryAccounts();
                }
                if(checkBoxAsset.Checked) {
                    TransferAssetAccounts();
                }
                if(checkBoxDebt.Checked) {
                    TransferDebtAccounts();
                }
                DialogResult = System.Windows.Forms.DialogResult.OK;
                Close();
            }
            catch(Exception ex) {
                // A failure in writing or creating the year cancels the row edit, shows the error
                // and keeps the form open.
                mYearRow.CancelEdit();
                RadMessageBox.SetThemeName("Desert");
                RadMessageBox.Show("Kunde inte lagra data: " + ex.Message, SettingsTool.GetApplicationNameAndVersion(), System.Windows.Forms.MessageBoxButtons.OK, RadMessageIcon.Error);
            }
        }

        private void yearNumericUpDown_ValueChanged(object sender, EventArgs e) {
            SetMinAndMaxDate();
        }

        /// <summary>
        /// Returns mYear, which is 0 unless a save succeeded.
        /// </summary>
        public int Year {
            get {
                return mYear;
            }
        }

        /// <summary>
        /// Copies each monetary account of mPreviousYear into mYear: the name is carried over, the
        /// starting balance is set to the old ending balance, the ending balance is cleared, and
        /// dayofyear comes from the chosen start date. Example: an account that ended last year at
        /// 1500 starts the new year at 1500 with no ending balance. The row is taken from
        /// monetaryAccount.Data inside the loop and passed to UpdateAccount each time; the first
        /// failure cancels that row's edit, reports it and stops the remaining accounts.
        /// </summary>
        private void TransferMonetaryAccounts() {
            AccountsBusiness previousMonetaryAccounts = mBusinessManager.GetMonetaryAccounts(mBeneficiaryId, mPreviousYear);
            AccountBusiness monetaryAccount = mBusinessManager.GetMonetaryAccount(mBeneficiaryId, mYear, 0);
            for(int i = 0; i < previousMonetaryAccounts.Accounts.Count; i++) {
                System.Data.DataRow row = monetaryAccount.Data;
                try {
                    row.BeginEdit();
                    row["year"] = mYear;
                    // DayOfYear counts from 1, so a start date of 1 February stores 32.
                    row["dayofyear"] = startdayDateTimePicker.Value.DayOfYear;
                    row["type"] = (int)AccountType.Monetary;
                    row["endingbalance"] = DBNull.Value;
                    row["name"] = previousMonetaryAccounts.Accounts[i]["name"];
                    row["startingbalance"] = previousMonetaryAccounts.Accounts[i]["endingbalance"];
                    row.EndEdit();
                    monetaryAccount.UpdateAccount(row);
                }
                catch(Exception ex) {
                    row.CancelEdit();
                    RadMessageBox.SetThemeName("Desert");
                    RadMessageBox.Show("Kunde inte spara konto: " + ex.Message, SettingsTool.GetApplicationNameAndVersion(), System.Windows.Forms.MessageBoxButtons.OK, RadMessageIcon.Error);
                    break;
                }
            }
        }

        /// <summary>
        /// Same carry-over as for cash accounts, stored as asset accounts.
        /// </summary>
        private void TransferAssetAccounts() {
            // Reads the previous year's asset accounts from mPreviousYear and writes each through
            // assetAccount with type Asset; as in the monetary transfer, the first failure stops
            // the loop and later asset accounts are not copied.
            AccountsBusiness previousAssetAccounts = mBusinessManager.GetAssetAccounts(mBeneficiaryId, mPreviousYear);
            AccountBusiness assetAccount = mBusinessManager.GetAssetAccount(mBeneficiaryId, mYear, 0);
            for(int i = 0; i < previousAssetAccounts.Accounts.Count; i++) {
                System.Data.DataRow row = assetAccount.Data;
                try {
                    row.BeginEdit();
                    row["year"] = mYear;
                    row["dayofyear"] = startdayDateTimePicker.Value.DayOfYear;
                    row["type"] = (int)AccountType.Asset;
                    row["endingbalance"] = DBNull.Value;
                    row["name"] = previousAssetAccounts.Accounts[i]["name"];
                    row["startingbalance"] = previousAssetAccounts.Accounts[i]["endingbalance"];
                    row.EndEdit();
                    assetAccount.UpdateAccount(row);
                }
                catch(Exception ex) {
                    row.CancelEdit();
                    RadMessageBox.SetThemeName("Desert");
                    RadMessageBox.Show("Kunde inte spara tillgång konto: " + ex.Message, SettingsTool.GetApplicationNameAndVersion(), System.Windows.Forms.MessageBoxButtons.OK, RadMessageIcon.Error);
                    break;
                }
            }
        }

        /// <summary>
        /// Same carry-over as for cash accounts, stored as debt accounts.
        /// </summary>
        private void TransferDebtAccounts() {
            // Debt balances carry over the same way: the previous ending balance, whatever its
            // sign, becomes the new starting balance, and a failure stops the loop for the
            // remaining debt accounts.
            AccountsBusiness previousDebtAccounts = mBusinessManager.GetDebtAccounts(mBeneficiaryId, mPreviousYear);
            AccountBusiness debtAccount = mBusinessManager.GetDebtAccount(mBeneficiaryId, mYear, 0);
            for(int i = 0; i < previousDebtAccounts.Accounts.Count; i++) {
                System.Data.DataRow row = debtAccount.Data;
                try {
                    row.BeginEdit();
                    row["year"] = mYear;
                    row["dayofyear"] = startdayDateTimePicker.Value.DayOfYear;
                    row["type"] = (int)AccountType.Debt;
                    row["endingbalance"] = DBNull.Value;
                    row["name"] = previousDebtAccounts.Accounts[i]["name"];
                    row["startingbalance"] = previousDebtAccounts.Accounts[i]["endingbalance"];
                    row.EndEdit();
                    debtAccount.UpdateAccount(row);
                }
                catch(Exception ex) {
                    row.CancelEdit();
                    RadMessageBox.SetThemeName("Desert");
                    RadMessageBox.Show("Kunde inte spara skuldkonto: " + ex.Message, SettingsTool.GetApplicationNameAndVersion(), System.Windows.Forms.MessageBoxButtons.OK, RadMessageIcon.Error);
                    break;
                }
            }
        }
    }
}
