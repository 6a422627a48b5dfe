/*
 * Maps rows of the OnlinePayment table, one payment record per row tied to a SystemUserID, holding
 * the status, transaction code, payment id and message as text.
 */
using SQLite;

namespace Melvano.TabletV3.Models
{
    [Table("OnlinePayment")]
    public class OnlinePayment
    {
        public int ID { get; set; }

        [NotNullAttribute]
        public int Status { get; set; }

        [NotNullAttribute]
        public string Modified { get; set; }

        [NotNullAttribute]
        public int ModifiedUserID { get; set; }

        public string LastSyncDate { get; set; }

        public string PaymentStatus { get; set; }

        [NotNullAttribute]
        public int SystemUserID { get; set; }

        public string TransactionCode { get; set; }

        public string PaymentID { get; set; }

        public string Message { get; set; }

        [NotNullAttribute]
        public int CreatedUserID { get; set; }

        public string CreatedDate { get; set; }

        /// <summary>
        /// IsDeleted is a short rather than a bool, so it holds a small integer and code must
        /// compare it with a number.
        /// </summary>
        [NotNullAttribute]
        public short IsDeleted { get; set; }
    }
}
