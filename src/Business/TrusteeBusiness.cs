using System.Data;
using Raltalin.Data;

namespace Raltalin.Business
{
    /// <summary>The trustee (god man) of the data file: one row.</summary>
    public class TrusteeBusiness
    {
        private readonly DataManager mDataManager;

        internal TrusteeBusiness(DataManager pDataManager)
        {
            mDataManager = pDataManager;
        }

        /// <summary>The trustee row; a fresh row until the trustee is saved.</summary>
        public DataRow Data
        {
            get { return mDataManager.FirstOrNew("trustee", "1"); }
        }

        public void UpdateTrustee(DataRow row)
        {
            mDataManager.Save("trustee", row);
        }
    }
}
