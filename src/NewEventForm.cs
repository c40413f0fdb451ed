/*
 * Edits one row of the events table. Load fetches the row for the id given to the constructor and
 * copies its columns into pnlEvent's controls. Save copies the controls back into the row and
 * hands the row to EventsBusiness.UpdateEvent. btnSave_Click uses the row that Load fetched, so it
 * relies on Load having run first.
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
    /// <summary>A new or renamed event (händelse) of the drive log.</summary>
    public partial class NewEventForm : RadForm
    {
        private readonly EventsBusiness mEventsBusiness;
        private readonly int mEventId;
        /// <summary>
        /// Set only in NewEventForm_Load; it stays null until the form has loaded.
        /// </summary>
        private DataRow mEventRow;

        public NewEventForm(BusinessManager pBusinessManager, int pEventId)
        {
            InitializeComponent();
            mEventId = pEventId;
            mEventsBusiness = pBusinessManager.GetEvents();
        }

        private void NewEventForm_Load(object sender, EventArgs e)
        {
            mEventRow = mEventsBusiness.GetEvent(mEventId);
            UserUtility.FillControls(pnlEvent.Controls, mEventRow);
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // A name made only of spaces counts as empty. The form stays open and nothing is
            // written.
            if (txtName.Text.Trim().Length == 0)
            {
                RadMessageBox.SetThemeName("Desert");
                RadMessageBox.Show("Du måste ange ett namn på händelsen", SettingsTool.GetApplicationNameAndVersion(), MessageBoxButtons.OK, RadMessageIcon.Info);
                return;
            }
            try
            {
                // BeginEdit lets CancelEdit in the catch drop the copied values if ReadControls
                // throws before EndEdit.
                mEventRow.BeginEdit();
                UserUtility.ReadControls(pnlEvent.Controls, mEventRow);
                mEventRow.EndEdit();
                mEventsBusiness.UpdateEvent(mEventRow);
                // Setting OK before Close tells the caller that the row was stored; Avbryt closes
                // with Cancel instead.
                DialogResult = DialogResult.OK;
                Close();
            }
            catch (Exception ex)
            {
                mEventRow.CancelEdit();
                RadMessageBox.SetThemeName("Desert");
                RadMessageBox.Show("Kunde inte lagra data: " + ex.Message, SettingsTool.GetApplicationNameAndVersion(), MessageBoxButtons.OK, RadMessageIcon.Error);
            }
        }
    }
}
