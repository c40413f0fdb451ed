/*
 * Edits one drive-log trip row for a given year and beneficiary. The constructor fetches the
 * drivelog object and the events from the business manager. On Load, the row is copied into the
 * pnlDrivelog controls, the return-journey box is set, and UpdateEvents fills the event combo box.
 * Saving requires the from and to fields and asks for confirmation only when ConfirmOnEdit says
 * so. It then copies the controls, the combo text, the return-journey flag and the year back into
 * the row and hands it to UpdateDrivelog. The New button opens ConfigEventsForm and refills the
 * combo box afterwards.
 */
namespace Raltalin.UI
{
    public partial class DriveLogForm : Telerik.WinControls.UI.RadForm
    {
        #region Member variables and properties

        private readonly Raltalin.Business.BusinessManager mBusinessManager;
        /// <summary>
        /// Fetched once in the constructor for the beneficiary and log id. Its Data row is what
        /// Load shows and Save writes back.
        /// </summary>
        private readonly Raltalin.Business.DrivelogBusiness mDrivelogBussiness;
        /// <summary>
        /// Zero means a new trip; btnSave_Click words its prompt as a new trip then and as a change
        /// otherwise.
        /// </summary>
        private readonly int mDrivelogId;
        /// <summary>
        /// Replaced each time UpdateEvents runs, so the combo box picks up events added in
        /// ConfigEventsForm.
        /// </summary>
        private Raltalin.Business.EventsBusiness mEventsBusiness;
        /// <summary>
        /// Passed to FillControls and ReadControls, and written to the row's year column on save.
        /// </summary>
        private readonly int mYear;

        /// <summary>
        /// Assigned in Load. UpdateEvents reads its name column, so it must not run before Load has
        /// set this field.
        /// </summary>
        private System.Data.DataRow mDrivelogRow;
        private System.Data.DataRowCollection mEventsRows;
        private System.ComponentModel.IContainer components;
        private Telerik.WinControls.Themes.DesertTheme desertTheme1;
        private System.Windows.Forms.Panel panel1;
        private Telerik.WinControls.UI.RadButton btnAbort;
        private Telerik.WinControls.UI.RadButton btnSave;
        private System.Windows.Forms.Panel pnlDrivelog;
        private Telerik.WinControls.UI.RadButton btnNew;
        private Telerik.WinControls.UI.RadComboBox cboHandelse;
        private Telerik.WinControls.UI.RadLabel radLabel3;
        private Telerik.WinControls.UI.RadTextBox txtInformation;
        private Telerik.WinControls.UI.RadDateTimePicker dayDateTimePicker;
        private Telerik.WinControls.UI.RadLabel radLabel1;
        private Telerik.WinControls.UI.RadLabel lblName;
        private Telerik.WinControls.UI.RadCheckBox chkTurOchRetur;
        private Telerik.WinControls.UI.RadTextBox txtKm;
        private Telerik.WinControls.UI.RadTextBox txtTo;
        private Telerik.WinControls.UI.RadTextBox txtFrom;
        private Telerik.WinControls.UI.RadLabel radLabel5;
        private Telerik.WinControls.UI.RadLabel radLabel4;
        private Telerik.WinControls.UI.RadLabel radLabel2;

        #endregion

        #region Code for controls

        public DriveLogForm(Raltalin.Business.BusinessManager pBusinessManager, int pYear, int pBeneficiaryId, int pLogId)
        {
            this.InitializeComponent();
            this.mYear = pYear;
            this.mBusinessManager = pBusinessManager;
            // Only the business object is fetched here; its row is taken on Load.
            this.mDrivelogBussiness = pBusinessManager.GetDrivelog(pBeneficiaryId, pLogId);
            this.mDrivelogId = pLogId;
            this.mEventsBusiness = pBusinessManager.GetEvents();
        }

        /// <summary>
        /// Rebuilds the combo box from a fresh events fetch. With no events, it shows a single
        /// placeholder item and selects it. Otherwise, it passes the row's stored name as the
        /// selection when one exists, or else the first event's id. For example, with events having
        /// ids 4 and 7 and an empty name, 4 is passed.
        /// </summary>
        private void UpdateEvents()
        {
            try
            {
                this.cboHandelse.Items.Clear();

                mEventsBusiness = this.mBusinessManager.GetEvents();
                this.mEventsRows = this.mEventsBusiness.Events;

                if (mEventsRows.Count == 0)
                {
                    Telerik.WinControls.UI.RadComboBoxItem addItem = new Telerik.WinControls.UI.RadComboBoxItem("[Inga händelser skapade]");
                    this.cboHandelse.Items.Add(addItem);
                    this.cboHandelse.SelectedIndex = 0;
                }
                else if (mDrivelogRow["name"].ToString().Length > 0)
                {
                    // Row already contains a name, so select name from the database.
                    Raltalin.Utilities.UserUtility.FillComboBox(cboHandelse, false, this.mEventsRows, this.mDrivelogRow["name"].ToString());
                }
                else
                {
                    Raltalin.Utilities.UserUtility.FillComboBox(cboHandelse, false, this.mEventsRows, System.Convert.ToInt32(mEventsRows[0]["id"]));
                }
            }
            catch (System.Exception error)
            {
                // A failure here is reported but leaves the form open, unlike a failure in Load.
                Telerik.WinControls.RadMessageBox.SetThemeName("Desert");
                Telerik.WinControls.RadMessageBox.Show("Kunde inte hämta data: " + error.Message, Raltalin.Utilities.SettingsTool.GetApplicationNameAndVersion(), System.Windows.Forms.MessageBoxButtons.OK, Telerik.WinControls.RadMessageIcon.Error);
            }
        }

        #region Events (Top)

        private void DriveLogForm_Load(object sender, System.EventArgs e)
        {
            try
            {
                this.mDrivelogRow = mDrivelogBussiness.Data;
                Raltalin.Utilities.UserUtility.FillControls(pnlDrivelog.Controls, mDrivelogRow, mYear);

                // A DBNull leaves the box unchecked. Any other value goes through
                // Convert.ToBoolean, which accepts the "True" or "False" strings that
                // btnSave_Click writes.
                if (mDrivelogRow["returnjourney"] is System.DBNull)
                {
                    this.chkTurOchRetur.Checked = false;
                }
                else
                {
                    this.chkTurOchRetur.Checked = System.Convert.ToBoolean(mDrivelogRow["returnjourney"]);
                }

                // Runs last because it reads the name column of the row assigned above.
                UpdateEvents();
            }
            catch (System.Exception error)
            {
                Telerik.WinControls.RadMessageBox.SetThemeName("Desert");
                Telerik.WinControls.RadMessageBox.Show("Kunde inte hämta data: " + error.Message, Raltalin.Utilities.SettingsTool.GetApplicationNameAndVersion(), System.Windows.Forms.MessageBoxButtons.OK, Telerik.WinControls.RadMessageIcon.Error);
                // Any failure while loading the row closes the form right after the message.
                this.Close();
            }
        }

        private void btnSave_Click(object sender, System.EventArgs e)
        {
            if (this.txtFrom.Text.Length == 0 || this.txtTo.Text.Length == 0)
            {
                Telerik.WinControls.RadMessageBox.SetThemeName("Desert");
                Telerik.WinControls.RadMessageBox.Show("Du måste ange resa från och resa till  ", Raltalin.Utilities.SettingsTool.GetApplicationNameAndVersion(), System.Windows.Forms.MessageBoxButtons.OK, Telerik.WinControls.RadMessageIcon.Info);
                return;
            }

            // The choice depends only on the log id the form was opened with, not on the row's
            // contents.
            bool isUpdate = this.mDrivelogId != 0;
            string msg = "Vill du spara ny resa i körjournalen?  ";

            if (isUpdate)
            {
                msg = "Är du säker på att du vill ändra resa i körjournalen?  ";
            }

            // Both branches run the same save steps. The confirmed branch runs them only after
            // Yes, and its default button is No.
            if (mBusinessManager.ConfirmOnEdit())
            {
                Telerik.WinControls.RadMessageBox.SetThemeName("Desert");
                System.Windows.Forms.DialogResult dialogResult =
                    Telerik.WinControls.RadMessageBox.Show(this, msg, "Körjournal", System.Windows.Forms.MessageBoxButtons.YesNo, Telerik.WinControls.RadMessageIcon.Exclamation, System.Windows.Forms.MessageBoxDefaultButton.Button2);

                if (dialogResult == System.Windows.Forms.DialogResult.Yes)
                {
                    if (this.txtKm.Text.Length == 0)
                    {
                        // An empty distance becomes "0" before ReadControls copies the controls
                        // into the row.
                        this.txtKm.Text = "0";
                    }

                    try
                    {
                        // If ReadControls or a column assignment throws before EndEdit, CancelEdit
                        // in the catch discards the pending changes.
                        mDrivelogRow.BeginEdit();
                        Raltalin.Utilities.UserUtility.ReadControls(pnlDrivelog.Controls, mDrivelogRow, this.mYear, 1);

                        // Read selection from combobox.
                        this.mDrivelogRow["name"] = this.cboHandelse.Text;

                        // Stored as the string form of the bool, "True" or "False", which Load
                        // converts back.
                        this.mDrivelogRow["returnjourney"] = System.Convert.ToString(this.chkTurOchRetur.Checked);

                        // Written after ReadControls, so the row always carries the form's year.
                        this.mDrivelogRow["year"] = this.mYear;
                        mDrivelogRow.EndEdit();
                        this.mDrivelogBussiness.UpdateDrivelog(mDrivelogRow);
                        // OK is set only after UpdateDrivelog returns without throwing.
                        this.DialogResult = System.Windows.Forms.DialogResult.OK;
                        this.Close();
                    }
                    catch (System.Exception error)
                    {
                        mDrivelogRow.CancelEdit();
                        Telerik.WinControls.RadMessageBox.SetThemeName("Desert");
                        Telerik.WinControls.RadMessageBox.Show("Kunde inte lagra data: " + error.Message, Raltalin.Utilities.SettingsTool.GetApplicationNameAndVersion(), System.Windows.Forms.MessageBoxButtons.OK, Telerik.WinControls.RadMessageIcon.Error);
                    }
                }
            }
            else
            {
                // Same steps as the confirmed branch, run without asking.
                if (this.txtKm.Text.Length == 0)
                {
                    this.txtKm.Text = "0";
                }

                try
                {
                    mDrivelogRow.BeginEdit();
                    Raltalin.Utilities.UserUtility.ReadControls(pnlDrivelog.Controls, mDrivelogRow, this.mYear, 1);

                    // Read selection from combobox.
                    this.mDrivelogRow["name"] = this.cboHandelse.Text;

                    this.mDrivelogRow["returnjourney"] = System.Convert.ToString(this.chkTurOchRetur.Checked);

                    this.mDrivelogRow["year"] = this.mYear;
                    mDrivelogRow.EndEdit();

                    this.mDrivelogBussiness.UpdateDrivelog(mDrivelogRow);
                    this.DialogResult = System.Windows.Forms.DialogResult.OK;
                    this.Close();
                }
                catch (System.Exception error)
                {
                    mDrivelogRow.CancelEdit();
                    Telerik.WinControls.RadMessageBox.SetThemeName("Desert");
                    Telerik.WinControls.RadMessageBox.Show("Kunde inte lagra data: " + error.Message, Raltalin.Utilities.SettingsTool.GetApplicationNameAndVersion(), System.Windows.Forms.MessageBoxButtons.OK, Telerik.WinControls.RadMessageIcon.Error);
                }
            }
        }

        private void btnNew_Click(object sender, System.EventArgs e)
        {
            // ConfigEventsForm sets OK on every close, so the combo box is rebuilt after each
            // visit.
            ConfigEventsForm eventsForm = new ConfigEventsForm(this.mBusinessManager);
            if (eventsForm.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
            {
                UpdateEvents();
            }
            eventsForm.Dispose();
        }

        private void txtKm_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            // The decision rests on ValidationUtility.IsNumeric. A true result marks the key as
            // handled, so the text box does not receive it.
            e.Handled = Raltalin.Utilities.ValidationUtility.IsNumeric(e.KeyChar);
        }


        #endregion

        /// <summary>
        /// Returns the log id given to the constructor, zero for a new trip; saving does not change
        /// it.
        /// </summary>
        public int DrivelogId
        {
            get { return this.mDrivelogId; }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
    }
}
