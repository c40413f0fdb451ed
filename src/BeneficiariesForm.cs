/*
 * Runs the main window of a desktop bookkeeping program. A tree menu picks which section panel is
 * shown: trustee details, the beneficiary list, incomes, expenses, settings, database tools,
 * backup and restore, license, help and about. The business objects for each section are fetched
 * lazily from the shared BusinessManager and cached in fields. ResetData drops those caches
 * whenever the data file changes, so the next UpdateData or section visit reloads them. One
 * BeneficiaryForm window per beneficiary id is tracked in a Hashtable so that reopening one reuses
 * its window. Two one-shot timers defer the first-run prompt and the update check until after the
 * form has loaded.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Deployment.Application;
using System.Diagnostics;
using System.Windows.Forms;
using Raltalin.Dto;
using Raltalin.Utilities;
using Microsoft.Win32;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using Raltalin.Business;
using Raltalin.License;
using ListView=System.Windows.Forms.ListView;

namespace Raltalin.UI
{
    public partial class BeneficiariesForm : RadForm
    {
        #region Declarations

        /// <summary>
        /// Designer container for non-visual components; the Dispose override releases it.
        /// </summary>
        private IContainer components;
        private SaveFileDialog backupSaveFileDialog;
        private OpenFileDialog restoreOpenFileDialog;
        private SaveFileDialog moveSaveFileDialog;
        private OpenFileDialog selectOpenFileDialog;
        private RadMenuItem radMenuItem2;
        private RadMenuItem radMenuItem3;
        private RadMenuComboItem radMenuComboItem1;
        private Telerik.WinControls.Themes.DesertTheme desertTheme1;
        private RadStatusStrip radStatusStrip1;
        private RadLabelElement radLabelElement1;
        private RadLabelElement lblStatusStripBenificiaryName;
        private RadTreeView radTreeViewMenu;
        private RadGroupBox radGroupBenificiaries;
        private ListView beneficiariesListView;
        private ColumnHeader lastnameColumnHeader;
        private ColumnHeader firstnameColumnHeader;
        private ColumnHeader columnHeader1;
        private Panel pnlBenificiariesButtons;
        private RadButton btnDelete;
        private RadButton btnCreate;
        private RadButton btnOpen;
        private Panel pnlSectionBenificiariesList;
        private Panel pnlSectionLicense;
        private RadGroupBox radGroupLicense;
        private Panel pnlSectionTrustee;
        private RadGroupBox radGroupTrustee;
        private Panel pnlTrusteeButtons;
        private RadButton btnTrusteeSave;
        private RadButton btnTrusteeEdit;
        private RadButton btnTrusteeAbort;
        private Panel pnlSectionBenificiary;
        private RadGroupBox radGroupBenificiary;
        private RadTextBox radTextBox1;
        private RadLabel radLabel4;
        private RadButton btnBenificiaryEdit;
        private RadButton btnBenificiarySave;
        private RadLabel radLabel14;
        private RadTextBox txtBenificiaryResidentalAddress;
        private RadTextBox txtBenificiaryPhoneEmail;
        private RadTextBox txtBenificiaryCity;
        private RadTextBox txtBenificiaryAddress;
        private RadTextBox txtBenificiaryLastName;
        private RadTextBox txtBenificiaryFirstName;
        private RadLabel radLabel11;
        private RadLabel radLabel13;
        private RadLabel radLabel16;
        private RadLabel radLabel17;

        private RadLabel radLabel18;
        private RadLabel radLabel19;
        private RadLabel radLabel20;
        private RadLabel radLabel21;
        private RadLabel radLabel22;
        private RadLabel radLabel23;
        private RadLabel radLabel24;
        private RadLabel radLabel25;
        private RadComboBox cboBenificiaryType;
        private RadComboBox cboTrusteetype;
        private RadComboBoxItem radComboBoxItem1;
        private RadComboBoxItem radComboBoxItem2;
        private RadComboBoxItem radComboBoxItem3;
        private RadComboBoxItem radComboBoxItem4;
        private RadComboBoxItem radComboBoxItem5;
        private RadComboBoxItem radComboBoxItem6;
        private Panel pnlSectionSettings;
        private RadGroupBox radGroupSettings;
        private RadGroupBox radGroupSettings1;
        private RadCheckBox chkAutoAttachmentNr;
        private RadCheckBox chkAutoVerificationNr;
        private RadGroupBox radGroupSettings2;
        private RadLabel radLabel28;
        private RadTextBox txtDriveAmount;
        private Panel panel1;
        private RadButton btnSettingsSave;
        private Panel pnlSectionHelp;
        private RadGroupBox radGroupHelp;
        private Panel pnlSectionAbout;
        private RadGroupBox radGroupAbout;
        private Panel pnlSectionIncomes;
        private RadGroupBox radGroupIncomes;
        private Panel pnlSectionExpenses;
        private RadGroupBox radGroupExpenses;
        private RadGroupBox radGroupBackup;
        private Panel pnlSectionBackup;
        private Panel pnlSectionRestore;
        private RadGroupBox radGroupRestore;
        private RadButton btnRestore;
        private RadTextBox txtCustomerNumber;
        private RadLabel radLabel29;
        private RadLabel radLabel30;
        private RadTextBox sn1TextBox;
        private RadTextBox sn2TextBox;
        private RadTextBox sn3TextBox;
        private RadTextBox sn4TextBox;
        private Panel panel6;
        private RadButton btnLicenseAccept;
        private RadButton btnDemo;
        private RadLabel radLabel33;
        private RadLabel radLabel32;
        private RadLabel radLabel31;
        private RadButton btnBackupCreate;
        private RadLabelElement lblStatusStripBenificiaryPersonNo;
        private RadLabel radLabel34;
        private PictureBox pictureBox1;
        private RadLabel lblVersion;
        private RadLabel radLabel39;
        /// <summary>
        /// One-shot timer; its Tick handler disables it and calls Initialize, so the welcome prompt
        /// appears after the form has been shown rather than inside Load.
        /// </summary>
        private Timer timerInitialize;
        private RadLabel radLabel35;
        private RadButton btnVersionOpenDbFolder;
        private RadTextBox txtCurrentDbPath;
        private ListView listViewExpenses;
        private ColumnHeader columnHeader2;
        private ColumnHeader columnHeader3;
        private Panel pnlExpensesButtons;
        private RadButton btnExpensesDelete;
        private RadButton btnExpenseEdit;
        private RadButton btnExpenseNew;
        private ListView listViewIncomes;
        private ColumnHeader columnHeader5;
        private ColumnHeader columnHeader6;
        private Panel pnlIncomeButtons;
        private RadButton btnIncomeDelete;
        private RadButton btnIncomeEdit;
        private RadButton btnIncomeNew;
        private Panel pnlSectionDbOperations;
        private RadGroupBox radGroupDb;
        private RadButton btnOpenDbFile;
        private RadLabel radLabel42;
        private RadButton btnOpenStdDbFile;
        private RadLabel radLabel43;
        private RadButton btnVaccum;
        private Panel pnlSectionCommandoTool;
        private RadGroupBox radGroupCommando;
        private Panel panel4;
        private RadButton btnRunCommand;
        private RadTextBox txtCommand;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private RadButton btnCleanCommando;
        private RadButton btnShowDbTables;
        private RadCheckBox chkTransaction;
        private RadLabel radLabel47;
        private RadLabel radLabel48;
        private PictureBox pictureBox4;
        private RadLabel radLabel50;
        private RadLabel radLabel52;
        private RadLabel radLabel54;
        private RadTextBox txtBeneficiaryPhoneEvening;
        private RadTextBox txtBenificiaryPhoneDay;
        private RadTextBox txtBenificiaryPhoneMobile;
        private RadTextBox txtBenificiaryPersonNo;
        private RadTextBox txtBenificiaryPostalCode;
        private RadButton btnOpenServiceTool;
        private RadLabel radLabel55;
        private PictureBox pictureBox6;
        private RadLabel radLabel57;
        private PictureBox pictureBox9;
        private PictureBox pictureBox7;
        private RadLabel radLabel58;
        private RadGroupBox radGroupSettings3;
        private RadCheckBox chkConfirmEdit;
        private RadButton btnCheckUpdates;
        private RadLabel radLabel36;
        private RadGroupBox radGroupBox1;
        private RadButton btnConfigUpdates;
        private TableLayoutPanel tableLayoutPanel1;
        private TableLayoutPanel tableLayoutPanel2;
        private RadTextBox txtTrusteePhoneEmail;
        private RadLabel radLabel12;
        private RadTextBox txtTrusteePhoneEvening;
        private RadTextBox radTextBox2;
        private RadLabel radLabel1;
        private RadTextBox radTextBox3;
        private RadTextBox txtTrusteeCountry;
        private RadLabel radLabel9;
        private RadLabel radLabel15;
        private RadTextBox txtTrusteePostalcode;
        private RadTextBox txtTrusteeLastName;
        private RadLabel radLabel7;
        private RadLabel radLabel3;
        private RadTextBox txtTrusteePhoneMobile;
        private RadTextBox txtTrusteeCity;
        private RadTextBox txtTrusteePhoneDay;
        private RadLabel radLabel2;
        private RadTextBox txtTrusteePersonNo;
        private RadLabel radLabel10;
        private RadTextBox txtTrusteeAddress;
        private RadLabel radLabel5;
        private RadLabel radLabel6;
        private RadTextBox txtTrusteeFirstName;
        private RadLabel radLabel8;
        private RadLabel radLabel26;
        private Panel panel2;
        private Panel panel3;
        private Panel panel5;
        private Panel panel7;
        private Panel panel8;
        private Panel panel9;
        /// <summary>
        /// One-shot timer that starts the external updater once after load, in its least
        /// interactive mode.
        /// </summary>
        private Timer timerCheckUpdates;
        /// <summary>
        /// Maps a beneficiary id (boxed int key) to its open BeneficiaryForm. Entries are added in
        /// ShowBeneficiaryForm and removed only by beneficiaryForm_Closed, so a key exists exactly
        /// while its window is open.
        /// </summary>
        private readonly IDictionary beneficiaryForms = new Hashtable();
        /// <summary>
        /// Shared source of every business object used here; set once in the constructor.
        /// </summary>
        private readonly BusinessManager mBusinessManager;
        /// <summary>
        /// Data-file operations (backup, restore, select, compact). It is readonly and not cleared
        /// by ResetData, so it stays the same object across data-file switches.
        /// </summary>
        private readonly DataBusiness mDataBusiness;
        /// <summary>
        /// This field, mConfirmOnEditSetting, mDrivelogSetting and mVerificationSetting are loaded
        /// together by UpdateSettings and written back by btnSettingsSave_Click. They stay null
        /// until the settings section has been opened, and ResetData nulls them again.
        /// </summary>
        private ApplicationSettingsDto mAttachmentSetting;
        private ApplicationSettingsDto mConfirmOnEditSetting;
        /// <summary>
        /// Cached on first use by UpdateBenificiaries. btnBenificiarySave_Click, DeleteBeneficiary
        /// and Initialize dereference it, so it must be loaded (UpdateData does this in Load)
        /// before they run.
        /// </summary>
        private BeneficiariesBusiness mBeneficiariesBusiness;
        /// <summary>
        /// Panel currently shown in the content area. Every panel switch hides this one before
        /// showing the next, so it must always point to the visible section panel.
        /// </summary>
        private Panel mCurrentSectionPanel;
        private ApplicationSettingsDto mDrivelogSetting;
        /// <summary>
        /// mExpensesBusiness, mIncomesBusiness, mSettingBusiness and mTrusteeBusiness follow the
        /// same lazy pattern: null means "fetch from mBusinessManager on next use".
        /// </summary>
        private ExpensesBusiness mExpensesBusiness;
        private IncomesBusiness mIncomesBusiness;
        private SettingBusiness mSettingBusiness;
        private TrusteeBusiness mTrusteeBusiness;
        private ApplicationSettingsDto mVerificationSetting;

        #endregion

        #region Form handling

        /// <summary>
        /// Standard designer disposal: releases the component container only on an explicit
        /// Dispose, then lets the base form release its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Construction and Initialization

        /// <summary>
        /// Stores the business manager and caches its data business object; no data is loaded until
        /// the Load event.
        /// </summary>
        public BeneficiariesForm(BusinessManager pBusinessManager)
        {
            // Must run first, because every control field used later is created here.
            InitializeComponent();
            mBusinessManager = pBusinessManager;
            mDataBusiness = pBusinessManager.GetData();
        }
        #endregion

        #region Events

        /// <summary>
        /// Keeps Open and Delete enabled only while a beneficiary is selected. UpdateButtons also
        /// resets the trustee buttons to view mode.
        /// </summary>
        private void beneficiariesListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateButtons();
        }
        /// <summary>
        /// Disables the timer before doing any work so Initialize runs only once, even though it
        /// may show a modal dialog.
        /// </summary>
        private void timerInitialize_Tick(object sender, EventArgs e)
        {
            timerInitialize.Enabled = false;
            Initialize();
        }
        /// <summary>
        /// Opens the folder that holds the current data file by handing the directory path to the
        /// shell.
        /// </summary>
        private void btnVersionOpenDbFolder_Click(object sender, EventArgs e)
        {
            // Uses the path shown in the About section, filled by UpdateVersionInformation, so it
            // reflects the file active at the last Initialize.
            string dir = System.IO.Path.GetDirectoryName(txtCurrentDbPath.Text);
            Process.Start(dir);
        }
        /// <summary>
        /// Stops the timer first so the updater is launched only once per program start.
        /// </summary>
        private void timerCheckUpdates_Tick(object sender, EventArgs e)
        {
            timerCheckUpdates.Enabled = false;
            CheckProgramUpdates("/checknow -minuseractions");
        }
        #endregion

        #region Control events
        /// <summary>
        /// Any node selection in the menu tree switches the visible section.
        /// </summary>
        private void radTreeViewMenu_Selected(object sender, EventArgs e)
        {
            UpdateMenuSelection();
        }
        /// <summary>
        /// Cancels every expand or collapse change, so tree nodes keep the expanded state they
        /// have.
        /// </summary>
        private void radTreeViewMenu_NodeExpandedChanging(object sender, RadTreeViewCancelEventArgs e)
        {
            e.Cancel = true;
        }
        private void btnTrusteeSave_Click(object sender, EventArgs e)
        {
            EditTrusteeData();
        }
        private void btnTrusteeEdit_Click(object sender, EventArgs e)
        {
            SetTrusteeInEditMode();
        }
        /// <summary>
        /// Leaves trustee edit mode without saving and reloads the stored values into the text
        /// boxes.
        /// </summary>
        private void btnTrusteeAbort_Click(object sender, EventArgs e)
        {
            RadMessageBox.SetThemeName("Desert");
            // With confirm-on-edit enabled the user is asked first. Otherwise the else branch
            // performs the same reset directly.
            if (mBusinessManager.ConfirmOnEdit())
            {
                // Answering No leaves the form in edit mode. Answering Yes reloads the stored
                // trustee into the boxes and returns the buttons to view mode.
                DialogResult result = RadMessageBox.Show(this, "Vill du avbryta ändring av:\r\n\r\ngode mannens kontaktinformation?", "Kontaktinformation", MessageBoxButtons.YesNo,
                                                         RadMessageIcon.Exclamation, MessageBoxDefaultButton.Button2);
                if (result == DialogResult.Yes)
                {
                    UpdateTrustee();
                    UserUtility.SetTextBoxEnabledStatus(radGroupTrustee.Controls, false);
                    btnTrusteeEdit.Visible = true;
                    btnTrusteeSave.Visible = false;
                    btnTrusteeAbort.Visible = false;
                }
            }
            else
            {
                // Same steps as the confirmed path: refill from the cached trustee row, lock the
                // boxes and return the buttons to view mode.
                UpdateTrustee();
                UserUtility.SetTextBoxEnabledStatus(radGroupTrustee.Controls, false);
                btnTrusteeEdit.Visible = true;
                btnTrusteeSave.Visible = false;
                btnTrusteeAbort.Visible = false;
            }
        }
        /// <summary>
        /// Setting Handled to the helper's result discards the keystroke whenever the helper
        /// returns true. The same pattern is used by every KeyPress handler here.
        /// </summary>
        private void txtTrusteePhoneDay_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = ValidationUtility.IsValidPhoneNumberFormat(e.KeyChar);
        }
        private void txtTrusteePhoneEvening_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = ValidationUtility.IsValidPhoneNumberFormat(e.KeyChar);
        }
        private void txtTrusteePhoneMobile_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = ValidationUtility.IsValidPhoneNumberFormat(e.KeyChar);
        }
        /// <summary>
        /// Personal-number boxes use the SSN character check instead of the phone-number check.
        /// </summary>
        private void txtTrusteePersonNo_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = ValidationUtility.IsValidSSNFormat(e.KeyChar);
        }
        /// <summary>
        /// Postal code, drive amount and similar boxes filter keys through IsNumeric with the same
        /// Handled rule.
        /// </summary>
        private void txtTrusteePostalcode_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = ValidationUtility.IsNumeric(e.KeyChar);
        }
        private void btnOpen_Click(object sender, EventArgs e)
        {
            OpenBeneficiary();
        }
        private void btnDelete_Click(object sender, EventArgs e)
        {
            DeleteBeneficiary();
        }
        private void btnCreate_Click(object sender, EventArgs e)
        {
            CreateBeneficiary();
        }
        /// <summary>
        /// Saves a new beneficiary from the create panel after checking both names are present and
        /// getting a Yes from the user.
        /// </summary>
        private void btnBenificiarySave_Click(object sender, EventArgs e)
        {
            // Both first and last name are required; a missing one shows a message and nothing is
            // written.
            if (txtBenificiaryFirstName.Text.Length == 0 || txtBenificiaryLastName.Text.Length == 0)
            {
                RadMessageBox.SetThemeName("Desert");
                RadMessageBox.Show("Du måste ange för och efternamn  ", SettingsTool.GetApplicationNameAndVersion(), MessageBoxButtons.OK, RadMessageIcon.Info);
                return;
            }
            RadMessageBox.SetThemeName("Desert");
            DialogResult dialogResult = RadMessageBox.Show(this, "Är du säker på att du vill spara ny huvudman? ", "Ny huvudman", MessageBoxButtons.YesNo,
                                                           RadMessageIcon.Exclamation, MessageBoxDefaultButton.Button2);
            if (dialogResult == DialogResult.Yes)
            {
                // The BeneficiaryBusiness is requested with id 0, and its UpdateBeneficiary call
                // below persists the newly created row.
                BeneficiaryBusiness wBeneficiaryBusiness = mBusinessManager.GetBeneficiary(0);
                // The new row comes from the beneficiaries list business, so
                // mBeneficiariesBusiness must already be loaded.
                DataRow wDataRow = mBeneficiariesBusiness.CreateBeneficiary();
                try
                {
                    wDataRow.BeginEdit();
                    // Copies the group's control values into the row's columns. The combo values
                    // are set afterwards so they take precedence over whatever ReadControls wrote
                    // for those columns.
                    UserUtility.ReadControls(radGroupBenificiary.Controls, wDataRow);

                    // The combo text is stored as-is, so the row holds the selected item's display
                    // text.
                    wDataRow["trusteetype"] = cboTrusteetype.Text;
                    wDataRow["benificiarytype"] = cboBenificiaryType.Text;
                    // EndEdit commits the row's proposed values before they are handed to
                    // UpdateBeneficiary.
                    wDataRow.EndEdit();

                    wBeneficiaryBusiness.UpdateBeneficiary(wDataRow);
                    DialogResult = DialogResult.OK;
                }
                catch (Exception ex)
                {
                    // On any failure while filling or saving, the pending row edit is rolled back
                    // and the error text is shown.
                    wDataRow.CancelEdit();
                    RadMessageBox.SetThemeName("Desert");
                    RadMessageBox.Show("Kunde inte lagra data: " + ex.Message, SettingsTool.GetApplicationNameAndVersion(), MessageBoxButtons.OK, RadMessageIcon.Error);
                }
                // Runs whether or not the save succeeded: the list is refreshed, then the create
                // panel is cleared, locked and replaced by the list, so typed values are lost
                // after a failure.
                UpdateData();
                CreateBeneficiaryAbort();
            }
        }
        /// <summary>
        /// Despite its name, this button cancels creation: it clears the fields and returns to the
        /// beneficiary list.
        /// </summary>
        private void btnBenificiaryEdit_Click(object sender, EventArgs e)
        {
            CreateBeneficiaryAbort();
        }
        private void txtBenificiaryPhoneMobile_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = ValidationUtility.IsValidPhoneNumberFormat(e.KeyChar);
        }
        private void txtBeneficiaryPhoneEvening_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = ValidationUtility.IsValidPhoneNumberFormat(e.KeyChar);
        }
        private void txtBenificiaryPhoneDay_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = ValidationUtility.IsValidPhoneNumberFormat(e.KeyChar);
        }
        private void txtBenificiaryPersonNo_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = ValidationUtility.IsValidSSNFormat(e.KeyChar);
        }
        private void txtBenificiaryPostalCode_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = ValidationUtility.IsNumeric(e.KeyChar);
        }
        /// <summary>
        /// Sets the title, expands the menu, picks the beneficiaries section, loads beneficiaries
        /// and trustee data, and fills the license boxes from the registry. It then starts the two
        /// deferred timers.
        /// </summary>
        private void BeneficiariesForm_Load(object sender, EventArgs e)
        {
            Text = SettingsTool.GetApplicationNameAndVersion();
            radTreeViewMenu.ExpandAll();
            // Node index 1 is the one UpdateMenuSelection maps to the beneficiaries list panel.
            radTreeViewMenu.SelectedNode = radTreeViewMenu.Nodes[1];
            UpdateData();
            // Runs after UpdateData so the license section is filled before the user can reach it.
            UpdateLicenseInformation();

            // Both timers fire after Load returns, so their dialogs and the updater start once the
            // window is up.
            timerInitialize.Enabled = true;
            timerCheckUpdates.Enabled = true;
        }
        /// <summary>
        /// Closes every open beneficiary window when the main form closes.
        /// </summary>
        private void BeneficiariesForm_Closing(object sender, FormClosingEventArgs e)
        {
            //close all open benificiary forms (if any)
            var forms = new RadForm[beneficiaryForms.Count];
            // The values are copied into an array first, because each Close raises
            // beneficiaryForm_Closed, which removes the entry from the Hashtable. Enumerating the
            // Hashtable itself while it changes would throw.
            beneficiaryForms.Values.CopyTo(forms, 0);
            foreach (RadForm form in forms)
            {
                form.Close();
            }
        }
        /// <summary>
        /// Removes the closed window's entry so a later open creates a fresh form for that id.
        /// </summary>
        private void beneficiaryForm_Closed(object sender, EventArgs e)
        {
            var beneficiaryForm = (BeneficiaryForm)sender;
            beneficiaryForms.Remove(beneficiaryForm.BeneficiaryId);
        }
        /// <summary>
        /// Writes the four settings from the settings controls back through SettingBusiness, asking
        /// first when confirm-on-edit is on. It relies on UpdateSettings having loaded the setting
        /// objects; the settings section is the only place these controls are shown, and opening it
        /// calls UpdateSettings.
        /// </summary>
        private void btnSettingsSave_Click(object sender, EventArgs e)
        {
            // Both branches perform the same four assignments and four updates; only the
            // confirmation prompt differs.
            if (mBusinessManager.ConfirmOnEdit())
            {
                RadMessageBox.SetThemeName("Desert");
                DialogResult dr = RadMessageBox.Show(this, "Är du säker på att du vill ändra:\r\n\r\nPrograminställningar", "Programinställningar", MessageBoxButtons.YesNo,
                                                     RadMessageIcon.Exclamation, MessageBoxDefaultButton.Button2);
                if (dr == DialogResult.Yes)
                {

                    try
                    {
                        // Convert.ToString on a bool yields "True" or "False", which
                        // Convert.ToBoolean in UpdateSettings reads back.
                        mVerificationSetting.SettingValue = Convert.ToString(chkAutoVerificationNr.Checked);
                        mAttachmentSetting.SettingValue = Convert.ToString(chkAutoAttachmentNr.Checked);
                        // The drive amount is stored as raw text. Its box only filters keystrokes,
                        // so pasted or empty text is saved unchanged.
                        mDrivelogSetting.SettingValue = txtDriveAmount.Text;
                        mConfirmOnEditSetting.SettingValue = Convert.ToString(chkConfirmEdit.Checked);

                        // Each setting is saved separately, so a failure part way through leaves
                        // the earlier ones saved and the rest unsaved; the catch shows the error.
                        mSettingBusiness.UpdateSetting(mVerificationSetting);
                        mSettingBusiness.UpdateSetting(mAttachmentSetting);
                        mSettingBusiness.UpdateSetting(mDrivelogSetting);
                        mSettingBusiness.UpdateSetting(mConfirmOnEditSetting);
                        DialogResult = DialogResult.OK;
                    }
                    catch (Exception ex)
                    {
                        RadMessageBox.SetThemeName("Desert");
                        RadMessageBox.Show("Kunde inte lagra programinställningar: " + ex.Message, SettingsTool.GetApplicationNameAndVersion(), MessageBoxButtons.OK, RadMessageIcon.Error);
                    }
                }
            }
            else
            {
                // Same save without a prompt, used when confirm-on-edit is off.
                try
                {
                    mVerificationSetting.SettingValue = Convert.ToString(chkAutoVerificationNr.Checked);
                    mAttachmentSetting.SettingValue = Convert.ToString(chkAutoAttachmentNr.Checked);
                    mDrivelogSetting.SettingValue = txtDriveAmount.Text;
                    mConfirmOnEditSetting.SettingValue = Convert.ToString(chkConfirmEdit.Checked);

                    mSettingBusiness.UpdateSetting(mVerificationSetting);
                    mSettingBusiness.UpdateSetting(mAttachmentSetting);
                    mSettingBusiness.UpdateSetting(mDrivelogSetting);
                    mSettingBusiness.UpdateSetting(mConfirmOnEditSetting);
                    DialogResult = DialogResult.OK;
                }
                catch (Exception ex)
                {
                    RadMessageBox.SetThemeName("Desert");
                    RadMessageBox.Show("Kunde inte lagra programinställningar: " + ex.Message, SettingsTool.GetApplicationNameAndVersion(), MessageBoxButtons.OK, RadMessageIcon.Error);
                }
            }
        }
        /// <summary>
        /// Only characters passing IsNumeric reach the drive amount box, by the same Handled rule
        /// as the other key filters.
        /// </summary>
        private void txtDriveAmount_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = ValidationUtility.IsNumeric(e.KeyChar);
        }
        private void btnBackupCreate_Click(object sender, EventArgs e)
        {
            Backup();
        }
        private void btnRestore_Click(object sender, EventArgs e)
        {
            Restore();
        }
        /// <summary>
        /// The accept button depends on all five license boxes, so every one of them re-evaluates
        /// it on change.
        /// </summary>
        private void txtCustomerNumber_TextChanged(object sender, EventArgs e)
        {
            UpdateLicenseButtons();
        }
        /// <summary>
        /// Serial groups are five characters long. Reaching five moves focus to the next group so
        /// the key can be typed straight through.
        /// </summary>
        private void sn1TextBox_TextChanged(object sender, EventArgs e)
        {
            // Uses exactly 5, so pasting a longer group does not advance focus.
            if (sn1TextBox.Text.Length == 5)
            {
                sn2TextBox.Focus();
            }
            UpdateLicenseButtons();
        }
        private void sn2TextBox_TextChanged(object sender, EventArgs e)
        {
            if (sn2TextBox.Text.Length == 5)
            {
                sn3TextBox.Focus();
            }
            UpdateLicenseButtons();
        }
        private void sn3TextBox_TextChanged(object sender, EventArgs e)
        {
            if (sn3TextBox.Text.Length == 5)
            {
                sn4TextBox.Focus();
            }
            UpdateLicenseButtons();
        }
        /// <summary>
        /// The last group has no next box; it only refreshes the accept button.
        /// </summary>
        private void sn4TextBox_TextChanged(object sender, EventArgs e)
        {
            UpdateLicenseButtons();
        }
        /// <summary>
        /// Generates a trial serial for the fixed customer name "demo", shows it in the four boxes,
        /// verifies it and, if the trial period has days left, stores it in the registry.
        /// </summary>
        private void btnDemo_Click(object sender, EventArgs e)
        {
            // The trial id is produced by the license generator and is used only as input to
            // serial generation.
            string wTrialid = LicenseGenerator.GetTrialId();
            string wSerial = LicenseGenerator.GenerateSerialNumber(wTrialid, "demo");
            // The serial has the form AAAAA-BBBBB-CCCCC-DDDDD, 23 characters. Offsets 0, 6, 12 and
            // 18 take each five-character group and skip the dashes at 5, 11 and 17. Setting each
            // box's Text also fires its TextChanged handler.
            sn1TextBox.Text = wSerial.Substring(0, 5);
            sn2TextBox.Text = wSerial.Substring(6, 5);
            sn3TextBox.Text = wSerial.Substring(12, 5);
            sn4TextBox.Text = wSerial.Substring(18, 5);

            // The generated serial is verified with the same customer name it was generated for.
            if (LicenseVerifier.VerifySerialNumber(wSerial, "demo"))
            {
                // Only a positive day count is stored; zero or fewer shows the expired-trial
                // message and leaves the registry untouched.
                if (LicenseVerifier.GetRemainingTrialDays(wSerial) > 0)
                {
                    // Stores the "org" and "sn" values that UpdateLicenseInformation reads back at
                    // the next start.
                    RegistryKey wRegistryKey = RegistryTool.GetApplicationRegistryKey();
                    wRegistryKey.SetValue("org", "demo".Trim());
                    wRegistryKey.SetValue("sn", wSerial);
                    wRegistryKey.Close();

                    RadMessageBox.SetThemeName("Desert");
                    RadMessageBox.Show(this, "Licensinformationen har nu lagrats.", SettingsTool.GetApplicationNameAndVersion(), MessageBoxButtons.OK, RadMessageIcon.Info);
                }
                else
                {
                    RadMessageBox.SetThemeName("Desert");
                    RadMessageBox.Show(this, "Licensinformationen är korrekt men den hör till en prövoperiod\r\n\r\nvilken har gått ut.\r\n\r\nFör att fortsätta använda programmet, var god skriv in information\r\n\r\nom en ny, inköpt licens.", SettingsTool.GetApplicationNameAndVersion(),
                                       MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                }
            }
            else
            {
                RadMessageBox.SetThemeName("Desert");
                RadMessageBox.Show(this, "Felaktig licensinformation.\r\n\r\nVar god kontrollera att du skrivit in organisationsnamnet samt serienumret korrekt.", SettingsTool.GetApplicationNameAndVersion(),
                                   MessageBoxButtons.OK, RadMessageIcon.Exclamation);
            }
        }
        /// <summary>
        /// Verifies the customer number and the serial built from the four boxes, then stores both
        /// in the registry when the serial checks out and still has trial days remaining.
        /// </summary>
        private void btnLicenseAccept_Click(object sender, EventArgs e)
        {
            string wCustomerNumber = txtCustomerNumber.Text;
            // Rebuilds the dashed form that the demo path splits apart. For groups "AAAAA",
            // "BBBBB", "CCCCC" and "DDDDD" this gives "AAAAA-BBBBB-CCCCC-DDDDD".
            string wSerialNumber = sn1TextBox.Text + "-" + sn2TextBox.Text + "-" + sn3TextBox.Text + "-" + sn4TextBox.Text;
            // The untrimmed customer number is used for verification, while the trimmed one is
            // stored.
            if (LicenseVerifier.VerifySerialNumber(wSerialNumber, wCustomerNumber))
            {
                if (LicenseVerifier.GetRemainingTrialDays(wSerialNumber) > 0)
                {
                    RegistryKey wRegistryKey = RegistryTool.GetApplicationRegistryKey();
                    // Only the stored organisation value is trimmed.
                    wRegistryKey.SetValue("org", wCustomerNumber.Trim());
                    wRegistryKey.SetValue("sn", wSerialNumber);
                    wRegistryKey.Close();

                    RadMessageBox.SetThemeName("Desert");
                    RadMessageBox.Show(this, "Licensinformationen har nu lagrats.", SettingsTool.GetApplicationNameAndVersion(), MessageBoxButtons.OK, RadMessageIcon.Info);
                }
                else
                {
                    RadMessageBox.SetThemeName("Desert");
                    RadMessageBox.Show(this, "Licensinformationen är korrekt men den hör till en prövoperiod\r\n\r\nvilken har gått ut.\r\n\r\nFör att fortsätta använda programmet, var god skriv in information\r\n\r\nom en ny, inköpt licens.", SettingsTool.GetApplicationNameAndVersion(),
                                       MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                }
            }
            else
            {
                RadMessageBox.SetThemeName("Desert");
                RadMessageBox.Show(this, "Felaktig licensinformation.\r\n\r\nVar god kontrollera att du skrivit in kundnummer samt licensnyckel korrekt.", SettingsTool.GetApplicationNameAndVersion(),
                                   MessageBoxButtons.OK, RadMessageIcon.Exclamation);
            }
        }
        /// <summary>
        /// Id 0 opens the dialog for a new expense item; the edit button passes the selected row's
        /// id instead.
        /// </summary>
        private void btnExpenseNew_Click(object sender, EventArgs e)
        {
            var wNewExpenseForm = new NewExpenseForm(mBusinessManager, 0);
            wNewExpenseForm.ShowDialog(this);
            // The modal dialog blocks until closed, then the list is reloaded regardless of how it
            // was closed.
            UpdateExpenses();
        }
        /// <summary>
        /// Opens the same dialog for the selected expense; the button is only enabled while a row
        /// is selected.
        /// </summary>
        private void btnExpenseEdit_Click(object sender, EventArgs e)
        {
            var wNewExpenseForm = new NewExpenseForm(mBusinessManager, UserUtility.GetSelectedRow(listViewExpenses));
            wNewExpenseForm.ShowDialog(this);
            UpdateExpenses();
        }
        /// <summary>
        /// Handler for the expense delete button; DeleteExpense does the checks and prompts.
        /// </summary>
        private void btnDeleteDelete_Click(object sender, EventArgs e)
        {
            DeleteExpense();
        }
        private void listViewExpenses_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateExpensesButtons();
        }
        /// <summary>
        /// Income items use the same pattern: id 0 for new, the selected row id for edit, and a
        /// reload after the dialog closes.
        /// </summary>
        private void btnIncomeNew_Click(object sender, EventArgs e)
        {
            var wNewIncomeForm = new NewIncomeForm(mBusinessManager, 0);
            wNewIncomeForm.ShowDialog(this);
            UpdateIncomes();
        }
        private void btnIncomeEdit_Click(object sender, EventArgs e)
        {
            var wNewIncomeForm = new NewIncomeForm(mBusinessManager, UserUtility.GetSelectedRow(listViewIncomes));
            wNewIncomeForm.ShowDialog(this);
            UpdateIncomes();
        }
        private void btnIncomeDelete_Click(object sender, EventArgs e)
        {
            DeleteIncome();
        }
        private void listViewIncomes_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateIncomesButtons();
        }

        private void btnOpenDbFile_Click(object sender, EventArgs e)
        {
            SelectFile();
        }
        private void btnOpenStdDbFile_Click(object sender, EventArgs e)
        {
            SelectDefaultFile();
        }
        private void btnVaccum_Click(object sender, EventArgs e)
        {
            Compact();
        }
        /// <summary>
        /// Runs the text as a command through CommandoTool, with two reserved words handled locally
        /// first.
        /// </summary>
        private void btnRunCommand_Click(object sender, EventArgs e)
        {
            // The comparison is case-insensitive, so "Support" and "SUPPORT" also reveal the
            // table-list button instead of running anything.
            if (txtCommand.Text.ToLower() == "support")
            {
                btnShowDbTables.Visible = true;
                return;
            }
            // Replaces the command text with the primary monitor size and returns without running
            // anything.
            if (txtCommand.Text.ToLower() == "screen")
            {
                txtCommand.Text = SystemInformation.PrimaryMonitorSize.ToString();
                return;
            }
            // With confirm-on-edit on, the command runs only after a Yes. Otherwise the else
            // branch runs it at once.
            if (mBusinessManager.ConfirmOnEdit())
            {
                RadMessageBox.SetThemeName("Desert");
                DialogResult dr = RadMessageBox.Show(this, "Är du säker på att du vill köra ett kommando?", "Kommandoverktyget", MessageBoxButtons.YesNo,
                                                     RadMessageIcon.Exclamation, MessageBoxDefaultButton.Button2);
                if (dr == DialogResult.Yes)
                {
                    // The checkbox value is passed as the second argument, and the integer result
                    // is shown to the user as a code.
                    int wResult = CommandoTool.RunCommand(txtCommand.Text, chkTransaction.Checked);
                    RadMessageBox.SetThemeName("Desert");
                    RadMessageBox.Show("Kommandot har utförts korrekt. [code=" + wResult + " ]", "", MessageBoxButtons.OK);
                    // The box is cleared only after a run; a No answer keeps the text.
                    txtCommand.Text = "";
                }
            }
            else
            {
                int wResult = CommandoTool.RunCommand(txtCommand.Text, chkTransaction.Checked);
                RadMessageBox.SetThemeName("Desert");
                RadMessageBox.Show("Kommandot har utförts korrekt. [code=" + wResult + " ]", "", MessageBoxButtons.OK);
                txtCommand.Text = "";
            }
        }
        private void btnCleanCommando_Click(object sender, EventArgs e)
        {
            txtCommand.Text = "";
        }
        /// <summary>
        /// Replaces the command text with a header line followed by the table names.
        /// </summary>
        private void btnShowDbTables_Click(object sender, EventArgs e)
        {
            txtCommand.Text = "Tabeller:" + Environment.NewLine + CommandoTool.GetTableNames();
        }
        /// <summary>
        /// Shows the command tool panel outside the tree menu. The previous panel is not hidden;
        /// BringToFront puts this one on top, and because it becomes the current panel the next
        /// menu change hides it.
        /// </summary>
        private void btnOpenServiceTool_Click(object sender, EventArgs e)
        {
            mCurrentSectionPanel = pnlSectionCommandoTool;
            pnlSectionCommandoTool.Visible = true;
            pnlSectionCommandoTool.BringToFront();
        }
        /// <summary>
        /// Manual check, started with a different flag than the automatic one.
        /// </summary>
        private void btnCheckUpdates_Click(object sender, EventArgs e)
        {
            CheckProgramUpdates("/checknow");
        }
        /// <summary>
        /// Starts the updater in its configuration mode; the flag is passed through unchanged.
        /// </summary>
        private void btnConfigUpdates_Click(object sender, EventArgs e)
        {
            CheckProgramUpdates("/configure");
        }
        /// <summary>
        /// Each header click toggles the list's sort direction and installs a sorter for the
        /// clicked column.
        /// </summary>
        private void listViewExpenses_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            var wSorter = new ListViewSorter();
            wSorter.column = e.Column;
            // bAscending records the direction before the toggle. On a first click with Sorting at
            // None it is false, and Sorting then becomes Ascending.
            wSorter.bAscending = listViewExpenses.Sorting == SortOrder.Ascending;
            if (wSorter.bAscending)
            {
                listViewExpenses.Sorting = SortOrder.Descending;
            }
            else
            {
                listViewExpenses.Sorting = SortOrder.Ascending;
            }
            // Assigning the sorter makes the ListView re-sort its items with it.
            listViewExpenses.ListViewItemSorter = wSorter;
        }
        /// <summary>
        /// Same toggle logic as the expense list, applied to incomes.
        /// </summary>
        private void listViewIncomes_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            var wSorter = new ListViewSorter();
            wSorter.column = e.Column;
            wSorter.bAscending = listViewIncomes.Sorting == SortOrder.Ascending;
            if (wSorter.bAscending)
            {
                listViewIncomes.Sorting = SortOrder.Descending;
            }
            else
            {
                listViewIncomes.Sorting = SortOrder.Ascending;
            }
            listViewIncomes.ListViewItemSorter = wSorter;
        }
        /// <summary>
        /// Same toggle logic, applied to the beneficiary list.
        /// </summary>
        private void beneficiariesListView_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            var wSorter = new ListViewSorter();
            wSorter.column = e.Column;
            wSorter.bAscending = beneficiariesListView.Sorting == SortOrder.Ascending;
            if (wSorter.bAscending)
            {
                beneficiariesListView.Sorting = SortOrder.Descending;
            }
            else
            {
                beneficiariesListView.Sorting = SortOrder.Ascending;
            }
            beneficiariesListView.ListViewItemSorter = wSorter;
        }
        #endregion

        #region Operations
        /// <summary>
        /// Updates the expenses info.
        /// </summary>
        private void UpdateExpenses()
        {
            try
            {
                // Fetched only once until ResetData clears it; later calls reuse the same business
                // object and only refill the list.
                if (mExpensesBusiness == null)
                {
                    mExpensesBusiness = mBusinessManager.GetExpenseValues();
                }
                // The list is refilled from the business object's current expense rows on every
                // call.
                UserUtility.FillListView(listViewExpenses, mExpensesBusiness.Expenses());
            }
            catch (Exception ex)
            {
                RadMessageBox.SetThemeName("Desert");
                RadMessageBox.Show("Kan inte hämta information om utgiftsposter: " + ex.Message, SettingsTool.GetApplicationNameAndVersion(), MessageBoxButtons.OK, RadMessageIcon.Error);
            }
            // Runs even after a load failure, so Edit and Delete match whatever selection survives
            // the refill.
            UpdateExpensesButtons();
        }

        /// <summary>
        /// Updates the incomes info.
        /// </summary>
        private void UpdateIncomes()
        {
            try
            {
                // Same lazy creation as for expenses, cleared again by ResetData.
                if (mIncomesBusiness == null)
                {
                    mIncomesBusiness = mBusinessManager.GetIncomesValues();
                }
                UserUtility.FillListView(listViewIncomes, mIncomesBusiness.Incomes());
            }
            catch (Exception ex)
            {
                RadMessageBox.SetThemeName("Desert");
                RadMessageBox.Show("Kan inte hämta information om inkomstposter: " + ex.Message, SettingsTool.GetApplicationNameAndVersion(), MessageBoxButtons.OK, RadMessageIcon.Error);
            }
            // Button state is refreshed after every reload, whether it succeeded or not.
            UpdateIncomesButtons();
        }
        /// <summary>
        /// Updates the expenses buttons.
        /// </summary>
        private void UpdateExpensesButtons()
        {
            // Edit and Delete are enabled together, and only while at least one expense row is
            // selected.
            bool wEnabled = false;
            if (listViewExpenses.SelectedItems.Count > 0)
            {
                wEnabled = true;
            }
            btnExpenseEdit.Enabled = wEnabled;
            btnExpensesDelete.Enabled = wEnabled;
        }

        /// <summary>
        /// Updates the incomes buttons.
        /// </summary>
        private void UpdateIncomesButtons()
        {
            // Same rule for incomes: both buttons follow whether any row is selected.
            bool wEnabled = false;
            if (listViewIncomes.SelectedItems.Count > 0)
            {
                wEnabled = true;
            }
            btnIncomeEdit.Enabled = wEnabled;
            btnIncomeDelete.Enabled = wEnabled;
        }
        /// <summary>
        /// Updates the license buttons.
        /// </summary>
        private void UpdateLicenseButtons()
        {
            // Requires a non-empty customer number and at least five characters in every serial
            // group; the content itself is checked only on accept.
            btnLicenseAccept.Enabled = txtCustomerNumber.Text.Length > 0 &&
                                       sn1TextBox.Text.Length >= 5 &&
                                       sn2TextBox.Text.Length >= 5 &&
                                       sn3TextBox.Text.Length >= 5 &&
                                       sn4TextBox.Text.Length >= 5;
        }
        /// <summary>
        /// Updates the version.
        /// </summary>
        private void UpdateVersionInformation()
        {
            // Fills the About section with the version and the current data file path. Any failure
            // closes the form.
            try
            {
                // Starts from the assembly's product version.
                lblVersion.Text = Application.ProductVersion;
                txtCurrentDbPath.Text = SettingsTool.GetCurrentDbPath();
                // For a network-deployed (ClickOnce) install, the deployment version replaces the
                // product version.
                if (ApplicationDeployment.IsNetworkDeployed)
                {
                    ApplicationDeployment ad = ApplicationDeployment.CurrentDeployment;
                    lblVersion.Text = ad.CurrentVersion.ToString();
                }
            }
            catch (Exception ex)
            {
                RadMessageBox.SetThemeName("Desert");
                RadMessageBox.Show("Kunde inte hämta versionsinfo: " + ex.Message, SettingsTool.GetApplicationNameAndVersion(), MessageBoxButtons.OK, RadMessageIcon.Error);
                // Closing the main form here ends the session when version information cannot be
                // read.
                Close();
            }
        }
        /// <summary>
        /// Updates the license information.
        /// </summary>
        private void UpdateLicenseInformation()
        {
            // Loads the stored license into the license boxes, blanking the serial when it does
            // not verify or when its trial has run out.
            RegistryKey wRegistryKey = RegistryTool.GetApplicationRegistryKey();
            // A missing registry value defaults to "", so a first run verifies an empty serial
            // against an empty customer number.
            string wCustomerNo = wRegistryKey.GetValue("org", "").ToString();
            string wSerialno = wRegistryKey.GetValue("sn", "").ToString();
            if (LicenseVerifier.VerifySerialNumber(wSerialno, wCustomerNo))
            {
                //Disable trial button if we have a valid licenses number
                btnDemo.Enabled = false;
                // Only a negative day count blanks the serial here.
                if (LicenseVerifier.GetRemainingTrialDays(wSerialno) < 0)
                {
                    wSerialno = "";
                }
            }
            else
            {
                // An unverified serial is replaced by "" before splitting.
                wSerialno = "";
            }
            // The customer number is always shown, even when the serial was rejected.
            txtCustomerNumber.Text = wCustomerNo;
            int i = 1;
            // Splits into at most four parts; any extra dashes stay inside the fourth group. An
            // empty serial yields a single "" element, so only the first box is cleared and the
            // other three keep their text.
            foreach (string element in wSerialno.Split(new[] { '-' }, 4))
            {
                switch (i++)
                {
                    case 1:
                        sn1TextBox.Text = element;
                        break;
                    case 2:
                        sn2TextBox.Text = element;
                        break;
                    case 3:
                        sn3TextBox.Text = element;
                        break;
                    case 4:
                        sn4TextBox.Text = element;
                        break;
                }
            }
            // The registry key is closed after all reads and box updates.
            wRegistryKey.Close();
        }
        /// <summary>
        /// Loads the four named settings into fields and controls, then refreshes incomes and
        /// expenses. It runs every time the settings section is opened.
        /// </summary>
        private void UpdateSettings()
        {
            try
            {
                if (mSettingBusiness == null)
                {
                    mSettingBusiness = mBusinessManager.GetSettingBusiness();
                }
                // Looked up by fixed names, matching the names btnSettingsSave_Click writes back
                // through UpdateSetting.
                mVerificationSetting = mSettingBusiness.GetSettingByName("autoverificationno");
                mAttachmentSetting = mSettingBusiness.GetSettingByName("autoattachmentno");
                mDrivelogSetting = mSettingBusiness.GetSettingByName("drivelogcompensation");
                mConfirmOnEditSetting = mSettingBusiness.GetSettingByName("confirmonedit");

                // Convert.ToBoolean accepts "True" and "False" in any letter case. Other text
                // throws, and the catch shows the error.
                chkAutoVerificationNr.Checked = Convert.ToBoolean(mVerificationSetting.SettingValue);
                chkAutoAttachmentNr.Checked = Convert.ToBoolean(mAttachmentSetting.SettingValue);

                chkConfirmEdit.Checked = Convert.ToBoolean(mConfirmOnEditSetting.SettingValue);

                txtDriveAmount.Text = mDrivelogSetting.SettingValue;

                // Incomes and expenses are reloaded here as well, so their lists refresh whenever
                // the settings section is opened.
                UpdateIncomes();
                UpdateExpenses();
            }
            catch (Exception ex)
            {
                RadMessageBox.SetThemeName("Desert");
                RadMessageBox.Show("Kan inte hämta information om god man: " + ex.Message, SettingsTool.GetApplicationNameAndVersion(), MessageBoxButtons.OK, RadMessageIcon.Error);
            }
        }
        /// <summary>
        /// Fetches the trustee business object once and copies its data row into the trustee
        /// panel's controls.
        /// </summary>
        private void UpdateTrustee()
        {
            try
            {
                if (mTrusteeBusiness == null)
                {
                    mTrusteeBusiness = mBusinessManager.GetTrustee();
                }
                // Fills from the same control collection that EditTrusteeData reads back with
                // ReadControls.
                UserUtility.FillControls(pnlSectionTrustee.Controls, mTrusteeBusiness.Data);
            }
            catch (Exception ex)
            {
                RadMessageBox.SetThemeName("Desert");
                RadMessageBox.Show("Kan inte hämta information om god man: " + ex.Message, SettingsTool.GetApplicationNameAndVersion(), MessageBoxButtons.OK, RadMessageIcon.Error);
            }
        }
        /// <summary>
        /// Fetches the beneficiaries business object once and refills the list from its rows.
        /// </summary>
        private void UpdateBenificiaries()
        {
            try
            {
                if (mBeneficiariesBusiness == null)
                {
                    mBeneficiariesBusiness = mBusinessManager.GetBeneficiaries();
                }
                UserUtility.FillListView(beneficiariesListView, mBeneficiariesBusiness.Beneficiaries);
            }
            catch (Exception ex)
            {
                RadMessageBox.SetThemeName("Desert");
                RadMessageBox.Show("Kan inte hämta information om god man: " + ex.Message, SettingsTool.GetApplicationNameAndVersion(), MessageBoxButtons.OK, RadMessageIcon.Error);
            }
        }
        /// <summary>
        /// Enables Open and Delete from the list selection. It also forces the trustee buttons back
        /// to view mode, so any refresh ends trustee edit mode on the buttons.
        /// </summary>
        private void UpdateButtons()
        {
            bool wEnabled = false;
            if (beneficiariesListView.SelectedItems.Count > 0)
            {
                wEnabled = true;
            }
            btnOpen.Enabled = wEnabled;
            btnDelete.Enabled = wEnabled;
            // Only the trustee buttons are reset here; the trustee text boxes keep their enabled
            // state.
            btnTrusteeSave.Visible = false;
            btnTrusteeAbort.Visible = false;
            btnTrusteeEdit.Visible = true;
        }
        /// <summary>
        /// The status strip copies from the trustee text boxes, not from the data row, so it must
        /// run after UpdateTrustee has filled them.
        /// </summary>
        private void UpdateStatusStrip()
        {
            //display the name of the trustee in the status strip at the bottom of the form
            lblStatusStripBenificiaryName.Text = txtTrusteeFirstName.Text + " " + txtTrusteeLastName.Text;
            // The person number is shown as typed in the box.
            lblStatusStripBenificiaryPersonNo.Text = txtTrusteePersonNo.Text;
        }
        /// <summary>
        /// Offers to set up trustee details on first use, then refreshes version information.
        /// Called by the one-shot timer and again after every data file change.
        /// </summary>
        private void Initialize()
        {
            try
            {
                // Throws if mBeneficiariesBusiness is null; the catch shows the error and version
                // information is still refreshed.
                if (!mBeneficiariesBusiness.IsTrusteeSetup)
                {
                    // Processes pending window messages so the main form can finish painting
                    // before the modal prompt appears.
                    Application.DoEvents();
                    RadMessageBox.SetThemeName("Desert");
                    DialogResult dr = RadMessageBox.Show(this, "Välkommen till " + SettingsTool.GetApplicationNameAndVersion() + " programmet!\r\n\r\nInnan du kan börja använda programmet bör du fylla in uppgifter om god man/ställföreträdare/förvaltare. Vill du göra detta?\r\n\r\nDu kan göra det vid ett senare tillfälle genom att klicka på God man i menyn.", SettingsTool.GetApplicationNameAndVersion(), MessageBoxButtons.YesNo,
                                                         RadMessageIcon.Question);
                    if (dr == DialogResult.Yes)
                    {
                        // Node 0 is the trustee section; it is selected before switching the boxes
                        // into edit mode.
                        radTreeViewMenu.SelectedNode = radTreeViewMenu.Nodes[0];
                        SetTrusteeInEditMode();
                    }
                }
            }
            catch (Exception ex)
            {
                RadMessageBox.SetThemeName("Desert");
                RadMessageBox.Show(this, "Kunde inte utföra initiering: " + ex.Message, SettingsTool.GetApplicationNameAndVersion(), MessageBoxButtons.OK, RadMessageIcon.Error);
            }
            // Runs even when the setup check fails, so the About section always shows the current
            // data file.
            UpdateVersionInformation();
        }
        /// <summary>
        /// Deletes the selected expense item, warning first when booked transactions use it and
        /// asking again if confirm-on-edit is on.
        /// </summary>
        private void DeleteExpense()
        {
            // Guards against a call with nothing selected, though the button is normally disabled
            // in that state.
            if (listViewExpenses.SelectedItems.Count == 0)
            {
                RadMessageBox.SetThemeName("Desert");
                RadMessageBox.Show(this, "Ingen utgiftspost vald", SettingsTool.GetApplicationNameAndVersion(), MessageBoxButtons.OK, RadMessageIcon.Info);
                return;
            }
            try
            {
                // Transactions are counted by the item's name text, not by its id.
                int transactionCount = mExpensesBusiness.CountTransactions_ByExpenseName(UserUtility.GetSelectedRowText(listViewExpenses, "expensename"));
                if (transactionCount > 0)
                {
                    RadMessageBox.SetThemeName("Desert");
                    DialogResult dalres = RadMessageBox.Show(this, "<html>Utgiftsposten du vill radera ingår i <b> " + transactionCount + "</b> bokförda verifikationer.\r\n\r\nVill du verkligen ta bort <b>" + UserUtility.GetSelectedRowText(listViewExpenses, "expensename") + "</b></html>?", "Bekräftelse", MessageBoxButtons.YesNo,
                                                             RadMessageIcon.Exclamation, MessageBoxDefaultButton.Button2);
                    if (dalres == DialogResult.No)
                    {
                        return;
                    }
                }
                // A user who answered Yes to the transaction warning is asked a second time when
                // confirm-on-edit is on.
                if (mBusinessManager.ConfirmOnEdit())
                {
                    RadMessageBox.SetThemeName("Desert");
                    DialogResult dr = RadMessageBox.Show(this, "<html>Är du säker på att du vill ta bort<b> " + UserUtility.GetSelectedRowText(listViewExpenses, "expensename") + "</b></html>", "Bekräftelse", MessageBoxButtons.YesNo,
                                                         RadMessageIcon.Exclamation, MessageBoxDefaultButton.Button2);
                    if (dr == DialogResult.Yes)
                    {
                        // Deletion uses the selected row's id, then the list is reloaded.
                        mExpensesBusiness.DeleteExpense(UserUtility.GetSelectedRow(listViewExpenses));
                        UpdateExpenses();
                    }
                }
                else
                {
                    mExpensesBusiness.DeleteExpense(UserUtility.GetSelectedRow(listViewExpenses));
                    UpdateExpenses();
                }
            }
            catch (Exception ex)
            {
                RadMessageBox.SetThemeName("Desert");
                RadMessageBox.Show(this, "Kunde inte ta bort utgiftsposten: " + ex.Message, SettingsTool.GetApplicationNameAndVersion(), MessageBoxButtons.OK, RadMessageIcon.Error);
            }
        }
        /// <summary>
        /// Same flow as DeleteExpense, applied to income items and counted by income name.
        /// </summary>
        private void DeleteIncome()
        {
            if (listViewIncomes.SelectedItems.Count == 0)
            {
                RadMessageBox.SetThemeName("Desert");
                RadMessageBox.Show(this, "Ingen inkomstpost vald", SettingsTool.GetApplicationNameAndVersion(), MessageBoxButtons.OK, RadMessageIcon.Info);
                return;
            }
            try
            {
                int transactionCount = mIncomesBusiness.CountTransactions_ByIncomeName(UserUtility.GetSelectedRowText(listViewIncomes, "incomename"));
                if (transactionCount > 0)
                {
                    RadMessageBox.SetThemeName("Desert");
                    DialogResult dalres = RadMessageBox.Show(this, "<html>Inkomstposten du vill radera ingår i <b> " + transactionCount + "</b> bokförda verifikationer.\r\n\r\nVill du verkligen ta bort <b>" + UserUtility.GetSelectedRowText(listViewIncomes, "incomename") + "</b></html>?", "Bekräftelse", MessageBoxButtons.YesNo,
                                                             RadMessageIcon.Exclamation, MessageBoxDefaultButton.Button2);
                    if (dalres == DialogResult.No)
                    {
                        return;
                    }
                }
                if (mBusinessManager.ConfirmOnEdit())
                {
                    RadMessageBox.SetThemeName("Desert");
                    DialogResult dr = RadMessageBox.Show(this, "<html>Är du säker på att du vill ta bort<b> " + UserUtility.GetSelectedRowText(listViewIncomes, "incomename") + "</b></html>", "Bekräftelse", MessageBoxButtons.YesNo,
                                                         RadMessageIcon.Exclamation, MessageBoxDefaultButton.Button2);
                    if (dr == DialogResult.Yes)
                    {
                        mIncomesBusiness.DeleteIncome(UserUtility.GetSelectedRow(listViewIncomes));
                        UpdateIncomes();
                    }
                }
                else
                {
                    mIncomesBusiness.DeleteIncome(UserUtility.GetSelectedRow(listViewIncomes));
                    UpdateIncomes();
                }
            }
            catch (Exception ex)
            {
                RadMessageBox.SetThemeName("Desert");
                RadMessageBox.Show(this, "Kunde inte ta bort inkomstposten: " + ex.Message, SettingsTool.GetApplicationNameAndVersion(), MessageBoxButtons.OK, RadMessageIcon.Error);
            }
        }
        /// <summary>
        /// Unlocks the trustee text boxes and swaps the Edit button for Save and Abort.
        /// </summary>
        private void SetTrusteeInEditMode()
        {
            // Enabling goes through the group's control collection, so any text box in the group
            // becomes editable.
            UserUtility.SetTextBoxEnabledStatus(radGroupTrustee.Controls, true);
            txtTrusteeFirstName.Focus();
            btnTrusteeEdit.Visible = false;
            btnTrusteeSave.Visible = true;
            btnTrusteeAbort.Visible = true;
        }
        /// <summary>
        /// Saves the trustee panel into the cached trustee row and persists it, asking first when
        /// confirm-on-edit is on.
        /// </summary>
        private void EditTrusteeData()
        {
            // Both names are required. On a missing name it returns at once and edit mode stays
            // active.
            if (txtTrusteeFirstName.Text.Length == 0 || txtTrusteeLastName.Text.Length == 0)
            {
                RadMessageBox.SetThemeName("Desert");
                RadMessageBox.Show("Du måste ange för och efternamn  ", SettingsTool.GetApplicationNameAndVersion(), MessageBoxButtons.OK, RadMessageIcon.Info);
                return;
            }

            if (mBusinessManager.ConfirmOnEdit())
            {
                RadMessageBox.SetThemeName("Desert");
                DialogResult dialogResult = RadMessageBox.Show(this, "Är du säker på att du vill ändra:\r\n\r\ngod mans kontaktinformation?", "Kontaktinformation", MessageBoxButtons.YesNo,
                                                               RadMessageIcon.Exclamation, MessageBoxDefaultButton.Button2);
                if (dialogResult == DialogResult.Yes)
                {
                    // The cached row is edited in place, so it must have been loaded by
                    // UpdateTrustee first.
                    DataRow wDataRow = mTrusteeBusiness.Data;
                    try
                    {
                        wDataRow.BeginEdit();
                        // Reads from the same control collection UpdateTrustee fills, so
                        // box-to-column mapping stays symmetrical.
                        UserUtility.ReadControls(pnlSectionTrustee.Controls, wDataRow);
                        wDataRow.EndEdit();

                        mTrusteeBusiness.UpdateTrustee(wDataRow);
                    }
                    catch (Exception ex)
                    {
                        // Rolls back the in-place edit so the cached row keeps its stored values
                        // after a failed save.
                        wDataRow.CancelEdit();
                        RadMessageBox.SetThemeName("Desert");
                        RadMessageBox.Show("Kunde inte lagra data: " + ex.Message, SettingsTool.GetApplicationNameAndVersion(), MessageBoxButtons.OK, RadMessageIcon.Error);
                    }
                }
            }
            else
            {
                DataRow wDataRow = mTrusteeBusiness.Data;
                try
                {
                    wDataRow.BeginEdit();
                    UserUtility.ReadControls(pnlSectionTrustee.Controls, wDataRow);
                    wDataRow.EndEdit();
                    mTrusteeBusiness.UpdateTrustee(wDataRow);
                }
                catch (Exception ex)
                {
                    wDataRow.CancelEdit();
                    RadMessageBox.SetThemeName("Desert");
                    RadMessageBox.Show("Kunde inte lagra data: " + ex.Message, SettingsTool.GetApplicationNameAndVersion(), MessageBoxButtons.OK, RadMessageIcon.Error);
                }
            }
            // Reached after Yes, No, success or failure alike, so the boxes are always locked
            // again.
            UserUtility.SetTextBoxEnabledStatus(radGroupTrustee.Controls, false);
            // UpdateData reloads the boxes from the row and resets the buttons, so after a No the
            // typed changes are replaced by the stored values.
            UpdateData();
        }
        private void OpenBeneficiary()
        {
            //Get beneficiaryid and open beneficiary form
            int wBeneficiaryId = UserUtility.GetSelectedRow(beneficiariesListView);
            // Uses the id of the selected list row as the key for the window lookup.
            ShowBeneficiaryForm(wBeneficiaryId);
        }
        /// <summary>
        /// Shows at most one window per beneficiary id: an existing one is restored or focused,
        /// otherwise a new one is created, registered and shown modeless.
        /// </summary>
        private void ShowBeneficiaryForm(int beneficiaryId)
        {
            //check if form already is open
            if (beneficiaryForms.Contains(beneficiaryId))
            {
                var beneficiaryForm = (BeneficiaryForm)beneficiaryForms[beneficiaryId];

                // A minimized window is only restored; a window that is not minimized is focused
                // instead.
                if (beneficiaryForm.WindowState == FormWindowState.Minimized)
                {
                    beneficiaryForm.WindowState = FormWindowState.Normal;
                }
                else
                {
                    beneficiaryForm.Focus();
                }
            }
            else
            {
                // The form receives the business manager, the selected row's id and this form.
                var beneficiaryForm = new BeneficiaryForm(mBusinessManager, UserUtility.GetSelectedRow(beneficiariesListView), this);
                // Registered before Show, so a second open request for the same id finds it.
                beneficiaryForms.Add(beneficiaryId, beneficiaryForm);
                // The Closed handler keeps the Hashtable in step with the open windows.
                beneficiaryForm.Closed += beneficiaryForm_Closed;
                beneficiaryForm.Show();
            }
        }
        /// <summary>
        /// Closes the window for the id if one is open; Close raises Closed, which removes the
        /// Hashtable entry.
        /// </summary>
        private void CloseBeneficiaryForm(int beneficiaryId)
        {
            if (beneficiaryForms.Contains(beneficiaryId))
            {
                var beneficiaryForm = (BeneficiaryForm)beneficiaryForms[beneficiaryId];
                // Called by DeleteBeneficiary before the data is removed, so no window stays open
                // for a deleted beneficiary.
                beneficiaryForm.Close();
            }
        }
        /// <summary>
        /// Enters the new-beneficiary panel with unlocked boxes, switching panels directly rather
        /// than through the tree menu.
        /// </summary>
        private void CreateBeneficiary()
        {
            //Create beneficiary
            UserUtility.SetTextBoxEnabledStatus(radGroupBenificiary.Controls, true);
            txtBenificiaryFirstName.Focus();
            // The same hide-old, show-new swap as UpdateMenuSelection, with mCurrentSectionPanel
            // updated before the panels change.
            Panel wOldSectionPanel = mCurrentSectionPanel;
            Panel wNewSectionPanel = pnlSectionBenificiary;
            mCurrentSectionPanel = wNewSectionPanel;
            if (wOldSectionPanel != null)
            {
                wOldSectionPanel.Visible = false;
            }
            if (wNewSectionPanel != null)
            {
                wNewSectionPanel.Visible = true;
                wNewSectionPanel.BringToFront();
            }
        }
        /// <summary>
        /// Clears and locks the new-beneficiary boxes and returns to the beneficiary list panel.
        /// </summary>
        private void CreateBeneficiaryAbort()
        {
            //Abort creation of beneficiary
            UserUtility.ClearTextBoxes(radGroupBenificiary.Controls);
            // Cleared first, then locked, so the next CreateBeneficiary starts from empty boxes.
            UserUtility.SetTextBoxEnabledStatus(radGroupBenificiary.Controls, false);
            Panel wOldSectionPanel = mCurrentSectionPanel;
            Panel wNewSectionPanel = pnlSectionBenificiariesList;
            mCurrentSectionPanel = wNewSectionPanel;
            if (wOldSectionPanel != null)
            {
                wOldSectionPanel.Visible = false;
            }
            if (wNewSectionPanel != null)
            {
                wNewSectionPanel.Visible = true;
                wNewSectionPanel.BringToFront();
            }
        }
        /// <summary>
        /// Asks for confirmation showing the selected name, then closes any open window for that
        /// beneficiary, deletes it and refreshes.
        /// </summary>
        private void DeleteBeneficiary()
        {
            try
            {
                RadMessageBox.SetThemeName("Desert");
                DialogResult dr = RadMessageBox.Show(this, "Är du säker på att du vill ta bort markerad huvudman?\r\n\r\nMarkerad huvudman: " + UserUtility.GetSelectedRowText(beneficiariesListView, "firstname", "lastname"), "Bekräftelse", MessageBoxButtons.YesNo, RadMessageIcon.Exclamation, MessageBoxDefaultButton.Button2);
                if (dr == DialogResult.Yes)
                {
                    int wBeneficiaryId = UserUtility.GetSelectedRow(beneficiariesListView);
                    // The window is closed before deleting so it does not keep working on a
                    // removed beneficiary.
                    CloseBeneficiaryForm(wBeneficiaryId);
                    // Deletion goes by id through the cached beneficiaries business, then
                    // UpdateData refills the list.
                    mBeneficiariesBusiness.DeleteBeneficiary(wBeneficiaryId);
                    UpdateData();
                }
            }
            catch (Exception ex)
            {
                RadMessageBox.SetThemeName("Desert");
                RadMessageBox.Show(this, "Kunde inte ta bort huvudman: " + ex.Message, SettingsTool.GetApplicationNameAndVersion(), MessageBoxButtons.OK, RadMessageIcon.Error);
            }
        }
        /// <summary>
        /// Saves a copy of the data file to a location chosen in a save dialog.
        /// </summary>
        private void Backup()
        {
            try
            {
                // The proposed name appends today's date in the current culture's short date
                // pattern, so its form depends on system settings.
                backupSaveFileDialog.FileName = "GRP-backup" + DateTime.Today.ToShortDateString();
                if (backupSaveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    mDataBusiness.Backup(backupSaveFileDialog.FileName);
                    RadMessageBox.SetThemeName("Desert");
                    RadMessageBox.Show(this, "En säkerhetskopia har skapats.", SettingsTool.GetApplicationNameAndVersion(), MessageBoxButtons.OK, RadMessageIcon.Info);
                }
            }
            catch (Exception ex)
            {
                RadMessageBox.SetThemeName("Desert");
                RadMessageBox.Show(this, "Kunde inte skapa säkerhetskopia av redovisning: " + ex.Message, SettingsTool.GetApplicationNameAndVersion(), MessageBoxButtons.OK, RadMessageIcon.Error);
            }
        }
        /// <summary>
        /// Replaces the current data with a chosen backup after two confirmations, then reloads
        /// everything.
        /// </summary>
        private void Restore()
        {
            try
            {
                RadMessageBox.SetThemeName("Desert");
                DialogResult dr = RadMessageBox.Show(this, "<html>Är du säker på att du vill <b>återställa redovisningen</b> från säkerhetskopia?\r\n\r\nAll data kommer att skrivas över med det som finns i backupen och\r\ninnehållet i den nuvarande datafilen går efter det inte att få tillbaka.\r\n\r\nSkapa gärna en backupkopia av nuvarande datafil innan du\r\nfortsätter med återställningen.</html>", SettingsTool.GetApplicationNameAndVersion(), MessageBoxButtons.YesNo,
                                                     RadMessageIcon.Question, MessageBoxDefaultButton.Button2);
                if (dr == DialogResult.Yes)
                {
                    if (restoreOpenFileDialog.ShowDialog() == DialogResult.OK)
                    {
                        RadMessageBox.SetThemeName("Desert");
                        DialogResult drbox = RadMessageBox.Show(this, "<html>Vill du återställa redovisningen med följande säkerhetskopia:\r\n\r\n<b>" + restoreOpenFileDialog.FileName + "</b></html>", SettingsTool.GetApplicationNameAndVersion(), MessageBoxButtons.YesNo, RadMessageIcon.Question, MessageBoxDefaultButton.Button2);
                        if (drbox == DialogResult.Yes)
                        {
                            mDataBusiness.Restore(restoreOpenFileDialog.FileName);
                            // Runs the application updater's steps on the restored file before
                            // reporting success.
                            ApplicationUpdater.DoUpdateThings();
                            RadMessageBox.SetThemeName("Desert");
                            RadMessageBox.Show(this, "Återställning av redovisning utfördes framgångsrikt.", SettingsTool.GetApplicationNameAndVersion(), MessageBoxButtons.OK, RadMessageIcon.Info);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                RadMessageBox.SetThemeName("Desert");
                RadMessageBox.Show(this, "Kunde inte återställa redovisning från säkerhetskopia: " + ex.Message, SettingsTool.GetApplicationNameAndVersion(), MessageBoxButtons.OK, RadMessageIcon.Error);
            }
            // Runs even when the user cancels or the restore fails: caches are dropped, data
            // reloaded and Initialize repeated, which can show the first-run prompt again.
            ResetData();
            UpdateData();
            Initialize();
        }
        /// <summary>
        /// Switches to a data file chosen in an open dialog, then reloads all sections from it.
        /// </summary>
        private void SelectFile()
        {
            try
            {
                if (selectOpenFileDialog.ShowDialog() == DialogResult.OK)
                {
                    // The message shown afterwards states that this file will open automatically
                    // at the next start.
                    mDataBusiness.Select(selectOpenFileDialog.FileName);
                    ApplicationUpdater.DoUpdateThings();
                    RadMessageBox.SetThemeName("Desert");
                    RadMessageBox.Show(this, "Datafilen öppnades framgångsrikt.\r\n\r\nObservera att denna datafil kommer att öppnas automatiskt nästa gång\r\ndu startar Raltalin redovisning. ", SettingsTool.GetApplicationNameAndVersion(), MessageBoxButtons.OK, RadMessageIcon.Info);
                }
            }
            catch (Exception ex)
            {
                RadMessageBox.SetThemeName("Desert");
                RadMessageBox.Show(this, "Kunde inte öppna datafil: " + ex.Message, SettingsTool.GetApplicationNameAndVersion(), MessageBoxButtons.OK, RadMessageIcon.Error);
            }
            ResetData();
            UpdateData();
            Initialize();
        }

        /// <summary>
        /// Switches back to the default data file and reloads all sections, with the same
        /// post-switch steps as SelectFile.
        /// </summary>
        private void SelectDefaultFile()
        {
            try
            {
                mDataBusiness.SelectDefault();
                ApplicationUpdater.DoUpdateThings();
                RadMessageBox.SetThemeName("Desert");
                RadMessageBox.Show(this, "Standarddatafilen öppnades framgångsrikt.\r\n\r\nObservera att denna datafil kommer att öppnas automatiskt nästa gång\r\ndu startar Raltalin redovisning.\r\n\r\nVälj Arkiv, Avancerat, Öppna datafil för att öppna någon annan datafil.", SettingsTool.GetApplicationNameAndVersion(), MessageBoxButtons.OK, RadMessageIcon.Info);
            }
            catch (Exception ex)
            {
                RadMessageBox.SetThemeName("Desert");
                RadMessageBox.Show(this, "Kunde inte öppna standarddatafil: " + ex.Message, SettingsTool.GetApplicationNameAndVersion(), MessageBoxButtons.OK, RadMessageIcon.Error);
            }
            ResetData();
            UpdateData();
            Initialize();
        }

        /// <summary>
        /// Compacts the data file; the caches are not reset because the file itself stays the same.
        /// </summary>
        private void Compact()
        {
            try
            {
                mDataBusiness.Compact();
                RadMessageBox.SetThemeName("Desert");
                RadMessageBox.Show(this, "Datafilen är nu kompakterad.", SettingsTool.GetApplicationNameAndVersion(), MessageBoxButtons.OK, RadMessageIcon.Info);
            }
            catch (Exception ex)
            {
                RadMessageBox.SetThemeName("Desert");
                RadMessageBox.Show(this, "Kunde inte kompaktera datafil: " + ex.Message, SettingsTool.GetApplicationNameAndVersion(), MessageBoxButtons.OK, RadMessageIcon.Error);
            }
        }	
        /// <summary>
        /// Maps the selected tree node's depth-first index to a section panel, loads that section's
        /// data when needed and swaps the visible panel.
        /// </summary>
        private void UpdateMenuSelection()
        {
            RadTreeNode wSelectedNode = radTreeViewMenu.SelectedNode;
            // The index counts every node in tree order, children included, so adding or moving a
            // menu node shifts the case numbers below.
            int wIndex = GetActualNodeIndex(radTreeViewMenu, wSelectedNode);
            Panel wOldSectionPanel = mCurrentSectionPanel;
            Panel wNewSectionPanel = null;
            switch (wIndex)
            {
                case 0: //Trustee, God man
                    wNewSectionPanel = pnlSectionTrustee;
                    if (mTrusteeBusiness == null)
                    {
                        UpdateTrustee();
                    }
                    break;
                case 1: //Beneficiaries (benificiarie)
                    wNewSectionPanel = pnlSectionBenificiariesList;
                    break;
                // Indexes 2, 7 and 10 keep the current panel. Old and new are then the same, so it
                // is hidden and shown again and the screen does not change.
                case 2:
                    wNewSectionPanel = mCurrentSectionPanel;
                    break;
                case 3: //Incomes
                    if (mIncomesBusiness == null)
                    {
                        UpdateIncomes();
                    }
                    wNewSectionPanel = pnlSectionIncomes;
                    break;
                case 4: //Expenses
                    if (mExpensesBusiness == null)
                    {
                        UpdateExpenses();
                    }
                    wNewSectionPanel = pnlSectionExpenses;
                    break;
                // Settings are reloaded on every visit, unlike the lazily loaded sections above.
                case 5: //Settings
                    wNewSectionPanel = pnlSectionSettings;
                    UpdateSettings();
                    break;
                case 6: //Advanced db operations
                    wNewSectionPanel = pnlSectionDbOperations;
                    break;
                case 7:
                    wNewSectionPanel = mCurrentSectionPanel;
                    break;
                case 8: //backup
                    wNewSectionPanel = pnlSectionBackup;
                    break;
                case 9: //restore
                    wNewSectionPanel = pnlSectionRestore;
                    break;
                case 10:
                    wNewSectionPanel = mCurrentSectionPanel;
                    break;
                case 11: //License
                    wNewSectionPanel = pnlSectionLicense;
                    break;
                case 12: //Help
                    wNewSectionPanel = pnlSectionHelp;
                    break;
                case 13: //About
                    wNewSectionPanel = pnlSectionAbout;
                    break;
                // Closes the form, after a Yes when confirm-on-edit is on. The current panel is
                // kept in either case.
                case 14: //Exit
                    if (mBusinessManager.ConfirmOnEdit())
                    {
                        RadMessageBox.SetThemeName("Desert");
                        DialogResult dr = RadMessageBox.Show(this, "Är du säker på att du vill avsluta\r\n\r\nRaltalin Redovisning", "Avsluta", MessageBoxButtons.YesNo,
                                                             RadMessageIcon.Exclamation, MessageBoxDefaultButton.Button2);
                        if (dr == DialogResult.Yes)
                        {
                            Close();
                        }
                    }
                    else
                    {
                        Close();
                    }
                    // Keeps the panel unchanged whether or not the user chose to exit.
                    wNewSectionPanel = mCurrentSectionPanel;
                    break;
            }
            // Any index outside 0 to 14 leaves wNewSectionPanel null, so the old panel is hidden
            // and none is shown.
            mCurrentSectionPanel = wNewSectionPanel;
            // The old panel is hidden before the new one is shown; when both are the same, the new
            // one ends up visible.
            if (wOldSectionPanel != null)
            {
                wOldSectionPanel.Visible = false;
            }
            // A null new panel leaves the content area empty.
            if (wNewSectionPanel != null)
            {
                wNewSectionPanel.Visible = true;
                wNewSectionPanel.BringToFront();
            }

        }
        /// <summary>
        /// Returns the node's position in a depth-first, parent-before-children walk of the whole
        /// tree. A node that is not found, including a null selection, maps to 0, the trustee
        /// section.
        /// </summary>
        private static int GetActualNodeIndex(RadTreeView treeView, RadTreeNode node)
        {
            int index = 0;
            // For roots A (children A1, A2) and B, the walk numbers A=0, A1=1, A2=2 and B=3.
            if (GetActualNodeIndex_Helper(ref index, treeView.Nodes, node))
                return index;
            else
                return 0;
        }

        /// <summary>
        /// Checks each node before its children, incrementing the shared counter once for every
        /// node passed, so index ends at the target's preorder position.
        /// </summary>
        private static bool GetActualNodeIndex_Helper(ref int index, System.Collections.Generic.IEnumerable<RadTreeNode> nodes, RadTreeNode nodeToFind)
        {
            foreach (RadTreeNode tn in nodes)
            {
                if (tn == nodeToFind)
                    return true;
                else
                {
                    // Incremented before descending, so a node's first child gets its parent's
                    // index plus one.
                    index++;
                    if (GetActualNodeIndex_Helper(ref index, tn.Nodes, nodeToFind))
                        return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Nollställ det aktuella dataomradet.
        /// </summary>
        private void ResetData()
        {
            // Nulls every cached business object and setting, so the next access fetches them from
            // the newly selected data file. mDataBusiness is readonly and stays as it is.
            mAttachmentSetting = null;
            mConfirmOnEditSetting = null;
            mBeneficiariesBusiness = null;
            mDrivelogSetting = null;
            mExpensesBusiness = null;
            mIncomesBusiness = null;
            mSettingBusiness = null;
            mTrusteeBusiness = null;
            mVerificationSetting = null;
        }

        /// <summary>
        /// Uppdatera aktuellt dataomrade.
        /// </summary>
        public void UpdateData()
        {
            // Reloads beneficiaries and trustee data and refreshes buttons and the status strip,
            // in an order the status strip depends on.
            try
            {
                // Loads the list first, so UpdateButtons sees the refreshed selection state.
                UpdateBenificiaries();
                UpdateButtons();
                UpdateTrustee();
                // Must follow UpdateTrustee, because it copies from the trustee text boxes.
                UpdateStatusStrip();
            }
            catch (Exception ex)
            {
                RadMessageBox.SetThemeName("Desert");
                RadMessageBox.Show("Kunde inte hämta data: " + ex.Message, SettingsTool.GetApplicationNameAndVersion(), MessageBoxButtons.OK, RadMessageIcon.Error);
            }
        }

        #endregion

        /// <summary>
        /// Starts the external updater executable from the application's folder with the given
        /// flag, without waiting for it.
        /// </summary>
        private static void CheckProgramUpdates(string pFlag)
        {
            //start the external updater with the given flag
            string wUpdaterFile = CommonTool.GetApplicationExecutePath() + @"\RaltalinUppdaterare.exe";
            // Any failure to start the updater, such as a missing file, is caught and ignored with
            // no message.
            try
            {
                // The using block only releases this side's process handle at once. Process.Start
                // may return null, which a using statement accepts without error.
                using (Process pro = Process.Start(wUpdaterFile, pFlag))
                {

                }
            }
            catch (Exception)
            {
            }
        }
    }
}
