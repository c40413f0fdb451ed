using System.Data;
using Raltalin.Data;

namespace Raltalin.Business
{
    /// <summary>The two entries of a transfer between bank/cash accounts: from (0) and to (1).</summary>
    public class TransferTransactionBusiness
    {
        private readonly AccountTransactionBusiness mTransaction;

        internal TransferTransactionBusiness(DataManager pDataManager, int pBeneficiaryId, int pYear, int pTransactionId)
        {
            mTransaction = new AccountTransactionBusiness(pDataManager, pBeneficiaryId, pYear, pTransactionId);
        }

        public DataRow[] Data
        {
            get { return mTransaction.Entries(2); }
        }
    }
}
