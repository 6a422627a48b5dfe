/*
 * Maps rows of the Lender table to plain objects: one lender record per PropertyJobID, with
 * contact details and an address split into lines, town and county.
 */
using SQLite;

namespace Melvano.TabletV3.Models
{
    [Table("Lender")]
    public class Lender
    {
        public int ID { get; set; }

        [NotNullAttribute]
        public int Status { get; set; }

        [NotNullAttribute]
        public string Modified { get; set; }

        [NotNullAttribute]
        public int ModifiedUserID { get; set; }

        /// <summary>
        /// LastSyncDate is NOT NULL here, so every inserted Lender row must carry a sync date
        /// string.
        /// </summary>
        [NotNullAttribute]
        public string LastSyncDate { get; set; }

        public int PropertyJobID { get; set; }

        public string PROLenderID { get; set; }

        public string LenderName { get; set; }

        /// <summary>
        /// LenderAddress sits beside the separate address lines, and nothing in this class keeps
        /// the two in step.
        /// </summary>
        public string LenderAddress { get; set; }

        public string Branch { get; set; }

        public string LenderContactName { get; set; }

        public string LenderContactNumber { get; set; }

        public string LenderEmail { get; set; }

        public string AddressLine1 { get; set; }

        public string AddressLine2 { get; set; }

        public string TownCity { get; set; }

        public string County { get; set; }
    }
}
