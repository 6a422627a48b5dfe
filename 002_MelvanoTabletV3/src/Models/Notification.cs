/*
 * Maps rows of the Notification table, each addressed to an AssignedUserID within a BranchID and
 * BrandID, with a title, a description and optional type codes.
 */
using SQLite;

namespace Melvano.TabletV3.Models
{
    [Table("Notification")]
    public class Notification
    {
        public int ID { get; set; }
        [NotNullAttribute]
        public int Status { get; set; }
        [NotNullAttribute]
        public string Modified { get; set; }
        [NotNullAttribute]
        public int ModifiedUserID { get; set; }
        /// <summary>
        /// ModifiedDeviceID is a NOT NULL int here, so it always stores a number.
        /// </summary>
        [NotNullAttribute]
        public int ModifiedDeviceID { get; set; }
        public string LastSyncDate { get; set; }
        [NotNullAttribute]
        public int AssignedUserID { get; set; }
        [NotNullAttribute]
        public int BranchID { get; set; }
        [NotNullAttribute]
        public int BrandID { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// The nullable types become nullable columns, so null means the value was never set and
        /// stays distinct from 0 or false.
        /// </summary>
        public int? NotificationType { get; set; }
        public int? InformationType { get; set; }
        public string CreatedBy { get; set; }
        public string CreatedDate { get; set; }
        public bool? IsRead { get; set; }
        /// <summary>
        /// SourceTableID and SourceTable are stored as a pair of a row number and a table name.
        /// </summary>
        public int? SourceTableID { get; set; }
        public string SourceTable { get; set; }
    }
}
