using System.Data;
using Raltalin.Data;

namespace Raltalin.Business
{
    /// <summary>The kinds of event (händelser) a trip of the drive log is made for.</summary>
    public class EventsBusiness
    {
        private readonly DataManager mDataManager;

        internal EventsBusiness(DataManager pDataManager)
        {
            mDataManager = pDataManager;
        }

        public DataRowCollection Events
        {
            get { return mDataManager.Query("SELECT * FROM events ORDER BY name").Rows; }
        }

        /// <summary>The event's row; id 0 gives a fresh row.</summary>
        public DataRow GetEvent(int eventId)
        {
            return mDataManager.FirstOrNew("events", "id = @p0", eventId);
        }

        public int UpdateEvent(DataRow row)
        {
            return mDataManager.Save("events", row);
        }

        public void DeleteEvent(int eventId)
        {
            mDataManager.Execute("DELETE FROM events WHERE id = @p0", eventId);
        }
    }
}
