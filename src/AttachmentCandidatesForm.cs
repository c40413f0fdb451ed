using System;
using System.Data;
using System.Windows.Forms;
using Raltalin.Business;
using Telerik.WinControls.UI;

namespace Raltalin.UI
{
    /// <summary>
    /// The names of the ward's transactions and accounts of the year that have no attachment yet; the chosen
    /// name goes to the attachment dialog that opened this one.
    /// </summary>
    public partial class AttachmentCandidatesForm : RadForm
    {
        private readonly AttachmentForm mOwner;
        private readonly AttachmentsBusiness mAttachmentsBusiness;

        public AttachmentCandidatesForm(AttachmentForm pOwner, BusinessManager pBusinessManager, int pBeneficiaryId, int pYear)
        {
            InitializeComponent();
            mOwner = pOwner;
            mAttachmentsBusiness = pBusinessManager.GetAttachments(pBeneficiaryId, pYear);
        }

        private void AttachmentCandidatesForm_Load(object sender, EventArgs e)
        {
            foreach (DataRow candidate in mAttachmentsBusiness.Candidates)
            {
                listCandidates.Items.Add(candidate["name"].ToString());
            }
            btnSave.Enabled = false;
        }

        private void listCandidates_SelectedIndexChanged(object sender, EventArgs e)
        {
            btnSave.Enabled = listCandidates.SelectedIndex >= 0;
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            if (listCandidates.SelectedIndex < 0) return;
            mOwner.AttachmentName = (string)listCandidates.SelectedItem;
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
