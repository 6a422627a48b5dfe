/*
 * Maps rows of the SellerDocument table, each a document record attached to a required SellerID. A
 * row holds the document type, the name on the document, a reference number, an issue date and
 * certifier details.
 */
using SQLite;

namespace Melvano.TabletV3.Models
{
    [Table("SellerDocument")]
    public class SellerDocument
    {
        public int ID { get; set; }
        [NotNullAttribute]
        public int Status { get; set; }
        [NotNullAttribute]
        public string Modified { get; set; }
        [NotNullAttribute]
        public int ModifiedUserID { get; set; }
        public string LastSyncDate { get; set; }
        [NotNullAttribute]
        public int SellerID { get; set; }
        /// <summary>
        /// DocumentType is free text, while DocumentTypeID is a nullable number, and the class does
        /// not keep the two consistent.
        /// </summary>
        public string DocumentType { get; set; }
        [NotNullAttribute]
        public bool DocumentSightedYesNo { get; set; }
        public string NameOnDocument { get; set; }
        public string UniqueReferenceNumber { get; set; }
        /// <summary>
        /// DateOfIssue is a string, so any date check must parse it first.
        /// </summary>
        public string DateOfIssue { get; set; }
        public string DocumentName { get; set; }
        [NotNullAttribute]
        public bool NonUKPassport  { get; set; }
        public int? DocumentTypeID { get; set; }
        public string Supplier { get; set; }
        public string CertifiedBy { get; set; }
        public int? RoleOfCertifier { get; set; }
        public string CertifierOrganisation { get; set; }
        public bool? CanProvidePhotoID { get; set; }
    }
}
