/*
 * Maps rows of the SystemUserPasswordSetting table, each holding a Password string for an optional
 * SystemUserID.
 */
using SQLite;

namespace Melvano.TabletV3.Models
{
    [Table("SystemUserPasswordSetting")]
    public class SystemUserPasswordSetting
    {
        public int ID { get; set; }
        [NotNullAttribute]
        public int Status { get; set; }
        [NotNullAttribute]
        public string Modified { get; set; }
        [NotNullAttribute]
        public int ModifiedUserID { get; set; }
        public string LastSyncDate { get; set; }
        public string Password { get; set; }
        /// <summary>
        /// SystemUserID is nullable, so a row may carry no user.
        /// </summary>
        public int? SystemUserID { get; set; }
    }
}
