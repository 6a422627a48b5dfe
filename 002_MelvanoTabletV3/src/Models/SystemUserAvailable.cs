/*
 * Maps rows of the SystemUserAvailable table, each giving one SystemUserID an Available flag over
 * a span from StartDate to EndDate.
 */
using SQLite;

namespace Melvano.TabletV3.Models
{
    [Table("SystemUserAvailable")]
    public class SystemUserAvailable
    {
        public int ID { get; set; }

        [NotNullAttribute]
        public int Status { get; set; }

        [NotNullAttribute]
        public string Modified { get; set; }

        [NotNullAttribute]
        public int ModifiedUserID { get; set; }

        public string LastSyncDate { get; set; }

        [NotNullAttribute]
        public int SystemUserID { get; set; }

        /// <summary>
        /// Both dates are nullable strings, and nothing here checks that StartDate comes before
        /// EndDate.
        /// </summary>
        public string StartDate { get; set; }

        public string EndDate { get; set; }

        [NotNullAttribute]
        public bool Available { get; set; }
    }
}
