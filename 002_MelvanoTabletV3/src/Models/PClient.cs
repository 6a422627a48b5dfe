/*
 * Maps the table named Client, not PClient, because the Table attribute overrides the class name.
 * Each row ties a ClientID to a PropertyJobID with contact and address fields.
 */
using SQLite;

namespace Melvano.TabletV3.Models
{
    [Table("Client")]
    public class PClient
    {
        public int ID { get; set; }

        [NotNullAttribute]
        public int Status { get; set; }

        [NotNullAttribute]
        public string Modified { get; set; }

        [NotNullAttribute]
        public int ModifiedUserID { get; set; }

        public string LastSyncDate { get; set; }

        /// <summary>
        /// PropertyJobID and ClientID have no NOT NULL attribute. As value types they can still
        /// never be null from C#, so an unset value is stored as 0.
        /// </summary>
        public int PropertyJobID { get; set; }

        public int ClientID { get; set; }

        public string ClientName { get; set; }

        public string ClientContactName { get; set; }

        public string ClientAddress { get; set; }

        public string ClientContactNumber { get; set; }

        public string Email { get; set; }

        public string AddressLine1 { get; set; }

        public string AddressLine2 { get; set; }

        public string TownCity { get; set; }

        public string County { get; set; }
    }
}
