/*
 * Edits one diary entry in a dialog bound to a ward and year. Loading limits the date picker to
 * the year and fills the panel from the row. Saving reads the controls back, stores the row and
 * closes with OK, while an error shows a message and leaves the dialog open.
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
    /// <summary>One entry of the ward's diary: a date within the year and a note.</summary>
    public partial class DiariumForm : RadForm
    {
        private readonly DiariumsBusiness mDiariumsBusiness;
        private readonly int mYear;
        private DataRow mDiariumRow;

        public DiariumForm(BusinessManager pBusinessManager, int pYear, int pBeneficiaryId, int pDiariumId)
        {
            InitializeComponent();
            mYear = pYear;
            DiariumId = pDiariumId;
            mDiariumsBusiness = pBusinessManager.GetDiariums(pBeneficiaryId, pYear);
        }

        /// <summary>0 for a new entry until it is saved, then the stored id.</summary>
        public int DiariumId { get; private set; }

        private void DiariumForm_Load(object sender, EventArgs e)
        {
            // The picker is bounded to 1 January through 31 December of the year before it is
            // filled, so only dates of this diary's year can be chosen.
            dayDateTimePicker.MinDate = new DateTime(mYear, 1, 1);
            dayDateTimePicker.MaxDate = new DateTime(mYear, 12, 31);
            mDiariumRow = mDiariumsBusiness.GetDiarium(DiariumId);
            // The year is passed along because the row stores its date as a day number within the
            // year.
            UserUtility.FillControls(pnlDiarium.Controls, mDiariumRow, mYear);
            txtName.Focus();
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                mDiariumRow.BeginEdit();
                UserUtility.ReadControls(pnlDiarium.Controls, mDiariumRow, mYear);
                mDiariumRow.EndEdit();
                // The returned value becomes DiariumId, so a new entry reports its stored id to
                // the caller.
                DiariumId = mDiariumsBusiness.UpdateDiarium(mDiariumRow);
                DialogResult = DialogResult.OK;
                Close();
            }
            catch (Exception ex)
            {
                mDiariumRow.CancelEdit();
                RadMessageBox.SetThemeName("Desert");
                RadMessageBox.Show("Kunde inte lagra data: " + ex.Message, SettingsTool.GetApplicationNameAndVersion(), MessageBoxButtons.OK, RadMessageIcon.Error);
            }
        }
    }
}
