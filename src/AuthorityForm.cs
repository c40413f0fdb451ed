/*
 * Lets the user view and edit the ward's supervising authority. The constructor gets the business
 * object, Load copies its row into the controls of pnlAuthority, and Save reads them back into the
 * same row and stores it.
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
    /// <summary>The ward's överförmyndare: name, address and phone.</summary>
    public partial class AuthorityForm : RadForm
    {
        private readonly AuthorityBusiness mAuthorityBusiness;
        private DataRow mAuthorityRow;

        public AuthorityForm(BusinessManager pBusinessManager, int pBeneficiaryId)
        {
            InitializeComponent();
            mAuthorityBusiness = pBusinessManager.GetAuthority(pBeneficiaryId);
        }

        private void AuthorityForm_Load(object sender, EventArgs e)
        {
            // Data returns the stored row or a fresh one already tied to the ward, so there is
            // always a row to fill and later save.
            mAuthorityRow = mAuthorityBusiness.Data;
            UserUtility.FillControls(pnlAuthority.Controls, mAuthorityRow);
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                // Edit mode is opened before the controls are read so that CancelEdit in the catch
                // can return the row to its loaded values when reading or storing fails.
                mAuthorityRow.BeginEdit();
                UserUtility.ReadControls(pnlAuthority.Controls, mAuthorityRow);
                mAuthorityRow.EndEdit();
                mAuthorityBusiness.UpdateAuthority(mAuthorityRow);
                DialogResult = DialogResult.OK;
                Close();
            }
            catch (Exception ex)
            {
                mAuthorityRow.CancelEdit();
                RadMessageBox.SetThemeName("Desert");
                RadMessageBox.Show("Kunde inte lagra data: " + ex.Message, SettingsTool.GetApplicationNameAndVersion(), MessageBoxButtons.OK, RadMessageIcon.Error);
            }
        }

        private void txtPostalCode_KeyPress(object sender, KeyPressEventArgs e)
        {
            // The key is dropped whenever the helper returns true, so the helper's answer alone
            // decides which characters reach the box.
            e.Handled = ValidationUtility.IsNumeric(e.KeyChar);
        }

        private void txtPhone_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = ValidationUtility.IsValidPhoneNumberFormat(e.KeyChar);
        }
    }
}
