/*
 * Maps each row of the SQLite table AllowIntegrationChannel to one object through the sqlite-net
 * attributes; the class holds data only and pairs an IntegrationChannelID with an IsAllowed flag.
 */
using SQLite;

namespace Melvano.TabletV3.Models
{
    [Table("AllowIntegrationChannel")]
    public class AllowIntegrationChannel
    {
        public int ID { get; set; }

        /// <summary>
        /// Status is a bool in this table, so it is stored as 0 or 1 rather than as a wider status
        /// number.
        /// </summary>
        [NotNullAttribute]
        public bool Status { get; set; }

        /// <summary>
        /// CreatedDate is a NOT NULL string, so inserting a row with it left null fails the column
        /// constraint.
        /// </summary>
        [NotNullAttribute]
        public string CreatedDate { get; set; }

        [NotNullAttribute]
        public int CreatedUserID { get; set; }

        [NotNullAttribute]
        public string Modified { get; set; }

        [NotNullAttribute]
        public int ModifiedUserID { get; set; }

        public string ModifiedDeviceID { get; set; }

        [NotNullAttribute]
        public int IntegrationChannelID { get; set; }

        [NotNullAttribute]
        public bool IsAllowed { get; set; }

        public string LastSyncDate { get; set; }

        public string Name { get; set; }
    }
}
