/*
 * Maps rows of the TemplateSignatureInfo table, each recording a signature on one AttachmentID of
 * one TemplateID. The signer is an optional seller or system user, stored with names and a
 * SignedDate.
 */
using SQLite;

namespace Melvano.TabletV3.Models
{
    [Table("TemplateSignatureInfo")]
    public class TemplateSignatureInfo
    {
        public int ID { get; set; }

        [NotNullAttribute]
        public int Status { get; set; }

        [NotNullAttribute]
        public string Modified { get; set; }

        [NotNullAttribute]
        public int ModifiedUserID { get; set; }

        public string LastSyncDate { get; set; }

        public int? SellerID { get; set; }

        /// <summary>
        /// SellerName, TemplateName, AttachmentName and SystemUserName are separate text columns
        /// beside the IDs, and nothing in this class keeps them in step.
        /// </summary>
        public string SellerName { get; set; }

        [NotNullAttribute]
        public int TemplateID { get; set; }

        public string TemplateName { get; set; }

        [NotNullAttribute]
        public int AttachmentID { get; set; }

        public string AttachmentName { get; set; }

        /// <summary>
        /// SignedDate is a nullable string, so null leaves the date unset.
        /// </summary>
        public string SignedDate { get; set; }

        public bool? IsRequired { get; set; }

        public int? SystemUserID { get; set; }

        public string SystemUserName { get; set; }
    }
}
