/*
 * Maps rows of the VendorPackRecipient table, each an email address and password tied to a
 * PropertyJobID, with a ChangePassword flag.
 */
using SQLite;

namespace Melvano.TabletV3.Models
{
    [Table("VendorPackRecipient")]
    public class VendorPackRecipient
    {
        public int ID { get; set; }
        [NotNullAttribute]
        public int Status { get; set; }
        [NotNullAttribute]
        public string Modified { get; set; }
        [NotNullAttribute]
        public int ModifiedUserID { get; set; }
        public string LastSyncDate { get; set; }
        public string EmailAddress { get; set; }
        /// <summary>
        /// PropertyJobID and ChangePassword carry no NOT NULL attribute. As value types they are
        /// still never null, and they start at 0 and false.
        /// </summary>
        public int PropertyJobID { get; set; }
        public string Password { get; set; }
        public bool ChangePassword { get; set; }
    }
}
