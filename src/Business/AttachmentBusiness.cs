using System;
using System.Data;
using Raltalin.Data;

namespace Raltalin.Business
{
    /// <summary>One attachment (bilaga) of a ward and year; id 0 is a new attachment.</summary>
    public class AttachmentBusiness
    {
        private readonly DataManager mDataManager;
        private readonly int mAttachmentId;
        private readonly int mBeneficiaryId;
        private readonly int mYear;

        internal AttachmentBusiness(DataManager pDataManager, int pAttachmentId, int pBeneficiaryId, int pYear)
        {
            mDataManager = pDataManager;
            mAttachmentId = pAttachmentId;
            mBeneficiaryId = pBeneficiaryId;
            mYear = pYear;
        }

        public DataRow Data
        {
            get
            {
                DataRow row = mDataManager.FirstOrNew("attachments", "id = @p0", mAttachmentId);
                if (row["id"] is DBNull)
                {
                    row["beneficiaryid"] = mBeneficiaryId;
                    row["year"] = mYear;
                }
                return row;
            }
        }

        /// <summary>
        /// Stores the attachment and returns its id. A new attachment without a number gets the next one of the
        /// ward's year when the autoattachmentno setting is on.
        /// </summary>
        public int UpdateAttachment(DataRow row)
        {
            new SettingBusiness(mDataManager).NumberNewRow(row, "attachments", "attachmentno", "autoattachmentno");
            return mDataManager.Save("attachments", row);
        }
    }
}
