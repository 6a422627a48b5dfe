/*
 * Keeps one payment record as settable properties covering card, cheque, receipt and payer
 * details. Every date, such as ReceivedDate, PaymentDate and CreatedDate, is a plain string, so
 * nothing here parses or checks its format. No member computes or validates anything. Received and
 * IsDeleted are the only non-nullable Booleans, and both start false.
 */
using System;

namespace Melvano.TabletV3.Models {
    public class PropertyJobPayment {
        public Int32 ID { get; set; }
        public Int32 Status { get; set; }
        public String Modified { get; set; }
        public Int32 ModifiedUserID { get; set; }
        public String LastSyncDate { get; set; }
        public Int32 PropertyJobID { get; set; }
        public Int32? PropertyJobMarketingPackageID { get; set; }
        public String JudoReceipt { get; set; }
        /// <summary>
        /// A string, so leading zeros such as 0042 are kept.
        /// </summary>
        public String LastFourDigits { get; set; }
        public String NameOnCard { get; set; }
        public String ChequeNumber { get; set; }
        public String ChequeSortCode { get; set; }
        public Boolean Received { get; set; }
        public String ReceivedDate { get; set; }
        /// <summary>
        /// Amount and SelfServiceFee are nullable Decimals, so an unrecorded sum stays null instead
        /// of reading 0.
        /// </summary>
        public Decimal? Amount { get; set; }
        public String Type { get; set; }
        public String Comment { get; set; }
        public String PaymentSubmittedDate { get; set; }
        public Int32? CreatedUserID { get; set; }
        public Boolean IsDeleted { get; set; }
        public Int32? SellerID { get; set; }
        public Decimal? SelfServiceFee { get; set; }
        public String PayForLaterReference { get; set; }
        public Int32? OrderSource { get; set; }
        public String PaymentDate { get; set; }
        public String OrderRefCode { get; set; }
        public String TransactionCode { get; set; }
        public String OrderDetails { get; set; }
        public String PayerName { get; set; }
        public String PayerEmail { get; set; }
        public String CreatedDate { get; set; }

        public PropertyJobPayment() {}
    }
}
