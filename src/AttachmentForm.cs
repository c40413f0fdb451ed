using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using Raltalin.Business;
using Raltalin.Dto;
using Raltalin.Utilities;
using Telerik.WinControls;
using Telerik.WinControls.Themes;
using Telerik.WinControls.UI;

namespace Raltalin.UI
{
    /// <summary>
    /// Thisis the screen that inserts new data for Attachments({Bilagor}).
    /// </summary>
    public partial class AttachmentForm : RadForm
    {
        private readonly AttachmentBusiness mAttachmentBusiness;
        private readonly string mAttachmentName;
        private readonly string mAttachmentNo;
        private readonly int mBenificiaryId;
        private readonly BusinessManager mBusinessManager;
        private readonly int mYear;
        /// <summary>
        /// Zero means a new attachment. After a successful save it holds the id returned by
        /// UpdateAttachment, which AttachmentId exposes.
        /// </summary>
        private int mAttachmentId;
        /// <summary>
        /// Assigned in Load, not in the constructors. The save handler assumes Load has run.
        /// </summary>
        private DataRow mAttachmentRow;
        private IContainer components;
        private DesertTheme desertTheme1;
        private Panel panel1;
        private RadButton btnAbort;
        private RadButton btnSave;
        private Panel pnlAttachment;
        private RadTextBox txtDescription;
        private RadTextBox txtVerificationNo;
        private RadLabel radLabel2;
        private RadLabel radLabel1;
        private RadLabel lblName;
        private RadTextBox txtName;
        private RadLabel radLabel3;
        private RadButton btnGetCandidates;

        /// <summary>
        /// Opens without a preset name or number. The empty strings make Load keep the values from
        /// the data row.
        /// </summary>
        public AttachmentForm(BusinessManager pBusinessManager, int pBenificiaryId, int pYear, int pAttachmentId)
        {
            InitializeComponent();
            mBusinessManager = pBusinessManager;
            mBenificiaryId = pBenificiaryId;
            mAttachmentNo = "";
            mAttachmentName = "";
            mAttachmentId = pAttachmentId;
            mYear = pYear;
            mAttachmentBusiness = mBusinessManager.GetAttachment(pAttachmentId, mBenificiaryId, mYear);
        }

        /// <summary>
        /// Initiates the form.
        /// </summary>
        /// <param name="pBusinessManager">The business manager.</param>
        /// <param name="pBenificiaryId">The benificiary id.</param>
        /// <param name="pYear">The year.</param>
        /// <param name="pAttachmentId">The attachment id.</param>
        /// <param name="pAttachmentName">The attachment name.</param>
        /// <param name="pAttachmentNo">The attachment no.</param>
        public AttachmentForm(
            BusinessManager pBusinessManager, int pBenificiaryId, int pYear, int pAttachmentId, string pAttachmentName, string pAttachmentNo)
        {
            InitializeComponent();
            mBusinessManager = pBusinessManager;
            mBenificiaryId = pBenificiaryId;
            // Name and number must not be null. Load reads their Length, and a null there ends in
            // the load error box and closes the dialog.
            mAttachmentNo = pAttachmentNo;
            mAttachmentId = pAttachmentId;
            mAttachmentName = pAttachmentName;
            mYear = pYear;
            mAttachmentBusiness = mBusinessManager.GetAttachment(pAttachmentId, mBenificiaryId, mYear);
        }

        /// <summary>
        /// Gets the attachment id.
        /// </summary>
        /// <value>The attachment id.</value>
        public int AttachmentId
        {
            get { return mAttachmentId; }
        }

        /// <summary>
        /// Write-only. It replaces whatever is in the name box, including what Load put there.
        /// </summary>
        public string AttachmentName
        {
            set { txtName.Text = value; }
        }

        /// <summary>
        /// Handles the Click event of the btnSave control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void btnSave_Click(object sender, EventArgs e)
        {
            
            // A nonzero id means an existing record is being edited. Only the prompt text differs,
            // and both paths call UpdateAttachment.
            var isUpdate = mAttachmentId != 0;
            // When this setting is off the row is saved without a prompt. Otherwise the two
            // branches do the same steps.
            if (mBusinessManager.ConfirmOnEdit())
            {
                var message = "Vill du spara ny post i bilaga registret?  ";                
                if (isUpdate)
                {
                    message = "Är du säker på att du vill ändra post i bilaga registret?  ";
                }
                // The message box theme is static and shared, so it is set before every box.
                RadMessageBox.SetThemeName("Desert");
                // Button2 is the No button, so pressing Enter declines the save.
                var dr = RadMessageBox.Show(this, message, "Bilagor", MessageBoxButtons.YesNo, RadMessageIcon.Question, MessageBoxDefaultButton.Button2);
                if (dr == DialogResult.Yes)
                {
                    //User clicked Yes so all good..
                    try
                    {
                        //Start RowEdit sessions
                        mAttachmentRow.BeginEdit();
                        //Read from GUI to datarow
                        UserUtility.ReadControls(pnlAttachment.Controls, mAttachmentRow, mYear, 1);
                        //End RowEdit session
                        mAttachmentRow.EndEdit();
                        //Save
                        mAttachmentId = mAttachmentBusiness.UpdateAttachment(mAttachmentRow);
                        // OK lets the caller tell a save from a cancel, whose button returns
                        // Cancel.
                        DialogResult = DialogResult.OK;
                        Close();
                    }
                    catch (Exception ex)
                    {
                        // The dialog stays open after a failed save so the user can correct the
                        // fields and try again.
                        mAttachmentRow.CancelEdit();
                        RadMessageBox.SetThemeName("Desert");
                        RadMessageBox.Show("Kunde inte lagra data: " + ex.Message, SettingsTool.GetApplicationNameAndVersion(), MessageBoxButtons.OK, RadMessageIcon.Error);
                    }
                }
            }
            else
            {
                //Save
                try
                {
                    //Start RowEdit sessions
                    mAttachmentRow.BeginEdit();
                    //Read from GUI to datarow
                    UserUtility.ReadControls(pnlAttachment.Controls, mAttachmentRow, mYear, 1);
                    //End RowEdit session
                    mAttachmentRow.EndEdit();
                    //Save
                    mAttachmentId = mAttachmentBusiness.UpdateAttachment(mAttachmentRow);
                    DialogResult = DialogResult.OK;
                    Close();
                }
                catch (Exception ex)
                {
                    mAttachmentRow.CancelEdit();
                    RadMessageBox.SetThemeName("Desert");
                    RadMessageBox.Show("Kunde inte lagra data: " + ex.Message, SettingsTool.GetApplicationNameAndVersion(), MessageBoxButtons.OK, RadMessageIcon.Error);
                }
                
            }
            
        }

        private void AttachmentForm_Load(object sender, EventArgs e)
        {
            txtName.Focus();
            try
            {
                // FillControls writes the row to the controls in the panel. The preset values
                // below come after it, so they overwrite what it wrote.
                mAttachmentRow = mAttachmentBusiness.Data;
                //Write from datarow to GUI
                UserUtility.FillControls(pnlAttachment.Controls, mAttachmentRow, mYear);

                // A number given by the caller is locked and the candidate list is turned off, so
                // the number cannot be changed here.
                if (mAttachmentNo.Length > 0)
                {
                    btnGetCandidates.Enabled = false;
                    txtVerificationNo.Text = mAttachmentNo;
                    txtVerificationNo.ReadOnly = true;
                    radLabel3.Text = "Bilaga nr har angivits i förgående fönster.";   
                }
                if (mAttachmentName.Length > 0)
                {
                    txtName.Text = mAttachmentName;
                }
            }
            catch (Exception ex)
            {
                RadMessageBox.SetThemeName("Desert");
                RadMessageBox.Show("Kunde inte hämta data: " + ex.Message, SettingsTool.GetApplicationNameAndVersion(), MessageBoxButtons.OK, RadMessageIcon.Error);
                //Close if error is thrown in retrieval of data.
                Close();
            }
            // Runs even when loading failed and Close was called. It shifts the dialog 145 pixels
            // to the right.
            Left = Left + 145;
        }

        /// <summary>
        /// Handles the KeyPress event of the txtVerificationNo control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.KeyPressEventArgs"/> instance containing the event data.</param>
        private void txtVerificationNo_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = ValidationUtility.IsNumeric(e.KeyChar);
        }


        /// <summary>
        /// Handles the Click event of the btnGetCandidates control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void btnGetCandidates_Click(object sender, EventArgs e)
        {
            // Opened modally with this dialog as owner. The button is only enabled while the
            // number is editable.
            var f = new AttachmentCandidatesForm(this, mBusinessManager, mBenificiaryId, mYear);
            f.ShowDialog(this);
            f.Dispose();
        }
    }
}
