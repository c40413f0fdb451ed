using System;
using System.Data;
using Raltalin.Data;
using Raltalin.Utilities;

namespace Raltalin.Business
{
    /// <summary>The accounting periods (redovisningsperioder) of a ward, one per year.</summary>
    public class YearsBusiness
    {
        /// <summary>The tables whose rows belong to a ward's year.</summary>
        private static readonly string[] YearTables = { "attachments", "diariums", "drivelogs", "annualnotes", "transactions", "accounts", "years" };

        private readonly DataManager mDataManager;
        private readonly int mBeneficiaryId;

        internal YearsBusiness(DataManager pDataManager, int pBeneficiaryId)
        {
            mDataManager = pDataManager;
            mBeneficiaryId = pBeneficiaryId;
        }

        public int YearCount
        {
            get { return Convert.ToInt32(mDataManager.Scalar("SELECT count(*) FROM years WHERE beneficiaryid = @p0", mBeneficiaryId)); }
        }

        /// <summary>The latest year, 0 when the ward has no period.</summary>
        public int MostRecentYear
        {
            get { return Convert.ToInt32(mDataManager.Scalar("SELECT COALESCE(MAX(year), 0) FROM years WHERE beneficiaryid = @p0", mBeneficiaryId)); }
        }

        public DataRowCollection Years
        {
            get { return mDataManager.Query("SELECT * FROM years WHERE beneficiaryid = @p0 ORDER BY year", mBeneficiaryId).Rows; }
        }

        /// <summary>The row of the year: id, year, beneficiaryid, startday, endday.</summary>
        public DataRow GetYear(int year)
        {
            return mDataManager.FirstOrNew("years", "beneficiaryid = @p0 AND year = @p1", mBeneficiaryId, year);
        }

        /// <summary>A fresh row for the next year (this year when there is none yet) covering the whole year.</summary>
        public DataRow CreateYear()
        {
            int year = MostRecentYear == 0 ? DateTime.Now.Year : MostRecentYear + 1;
            DataRow row = mDataManager.NewRow("years");
            row["year"] = year;
            row["beneficiaryid"] = mBeneficiaryId;
            row["startday"] = 1;
            row["endday"] = CalenderUtility.GetLastDayInYear(year);
            return row;
        }

        /// <summary>Stores a new period; one without an end day ends with its year.</summary>
        public void CreateNewYear(DataRow row)
        {
            if (row["endday"] is DBNull) row["endday"] = CalenderUtility.GetLastDayInYear(Convert.ToInt32(row["year"]));
            mDataManager.Save("years", row);
        }

        public void UpdateYear(DataRow row)
        {
            mDataManager.Save("years", row);
        }

        /// <summary>Removes the period with all the ward's rows of that year.</summary>
        public void DeleteYear(int year)
        {
            mDataManager.InTransaction(() =>
            {
                mDataManager.Execute("DELETE FROM accounttransactions WHERE transactionid IN (SELECT id FROM transactions WHERE beneficiaryid = @p0 AND year = @p1) " +
                                     "OR accountid IN (SELECT id FROM accounts WHERE beneficiaryid = @p0 AND year = @p1)", mBeneficiaryId, year);
                foreach (string table in YearTables)
                {
                    mDataManager.Execute("DELETE FROM " + table + " WHERE beneficiaryid = @p0 AND year = @p1", mBeneficiaryId, year);
                }
            });
        }
    }
}
