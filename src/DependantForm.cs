/*
 * Edits one dependant row of a ward in a dialog. The constructor picks the business object,
 * loading fills the panel's controls from the row, and saving copies the controls back, stores the
 * row and closes with OK. A failed save shows the message and leaves the dialog open. The id
 * property lets the caller find a newly stored dependant.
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
    /// <summary>One of the ward's dependants (anhöriga).</summary>
    public partial class DependantForm : RadForm
    {
        private readonly DependantsBusiness mDependantsBusiness;
        private DataRow mDependantRow;

        public DependantForm(BusinessManager pBusinessManager, int pBeneficiaryId, int pDependantId)
        {
            InitializeComponent();
            DependantId = pDependantId;
            mDependantsBusiness = pBusinessManager.GetDependants(pBeneficiaryId);
        }

        /// <summary>0 for a new dependant until it is saved, then the stored id.</summary>
        public int DependantId { get; private set; }

        private void DependantForm_Load(object sender, EventArgs e)
        {
            // The row is kept in mDependantRow, so saving writes back into the same row that
            // filled the controls.
            mDependantRow = mDependantsBusiness.GetDependant(DependantId);
            UserUtility.FillControls(pnlDependant.Controls, mDependantRow);
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // Only empty names are refused; a name made of spaces passes this check.
            if (txtFirstName.Text.Length == 0 || txtLastName.Text.Length == 0)
            {
                RadMessageBox.SetThemeName("Desert");
                RadMessageBox.Show("Du måste ange för och efternamn  ", SettingsTool.GetApplicationNameAndVersion(), MessageBoxButtons.OK, RadMessageIcon.Info);
                return;
            }
            try
            {
                mDependantRow.BeginEdit();
                UserUtility.ReadControls(pnlDependant.Controls, mDependantRow);
                mDependantRow.EndEdit();
                // The returned value replaces DependantId, so a new dependant reports its stored
                // id to the caller.
                DependantId = mDependantsBusiness.UpdateDependant(mDependantRow);
                DialogResult = DialogResult.OK;
                Close();
            }
            catch (Exception ex)
            {
                mDependantRow.CancelEdit();
                RadMessageBox.SetThemeName("Desert");
                RadMessageBox.Show("Kunde inte lagra data: " + ex.Message, SettingsTool.GetApplicationNameAndVersion(), MessageBoxButtons.OK, RadMessageIcon.Error);
            }
        }

        private void txtPostalCode_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Setting Handled to true drops the key, so keys for which IsNumeric returns true
            // never reach the box.
            e.Handled = ValidationUtility.IsNumeric(e.KeyChar);
        }

        private void txtPhone_KeyPress(object sender, KeyPressEventArgs e)
        {
            // In the same way, a key is dropped whenever IsValidPhoneNumberFormat returns true for
            // it.
            e.Handled = ValidationUtility.IsValidPhoneNumberFormat(e.KeyChar);
        }
    }
}
