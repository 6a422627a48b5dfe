/*
 * Maps rows of the Subsidiary table, each a named record with an optional manager user, print
 * volume and minimum fee.
 */
using SQLite;

namespace Melvano.TabletV3.Models
{
    [Table("Subsidiary")]
    public class Subsidiary
    {
        public int ID { get; set; }

        [NotNullAttribute]
        public int Status { get; set; }

        [NotNullAttribute]
        public string Modified { get; set; }

        [NotNullAttribute]
        public int ModifiedUserID { get; set; }

        public string LastSyncDate { get; set; }

        public string Name { get; set; }

        public int? ManagerUserID { get; set; }

        public int? PrintVolume { get; set; }

        /// <summary>
        /// MinimumFee is a nullable decimal, so a missing fee is null rather than 0.
        /// </summary>
        public decimal? MinimumFee { get; set; }
    }
}
