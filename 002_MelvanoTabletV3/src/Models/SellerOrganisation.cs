/*
 * Maps rows of the SellerOrganisation table, one organisation per row. Each row holds a name,
 * trading name, address lines, type code and registration number, plus two required flags,
 * CertificateOfIncorporation and Verified.
 */
using SQLite;

namespace Melvano.TabletV3.Models
{
    [Table("SellerOrganisation")]
    public class SellerOrganisation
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
        /// SystemUserID is nullable, so an organisation row need not be linked to a user.
        /// </summary>
        public int? SystemUserID { get; set; }

        public string OrganisationName { get; set; }

        public string TradingName { get; set; }

        [NotNullAttribute]
        public bool CertificateOfIncorporation { get; set; }

        public string Address1 { get; set; }

        public string Address2 { get; set; }

        public string Address3 { get; set; }

        public string Address4 { get; set; }

        public string AddressTownCity { get; set; }

        public string AddressCounty { get; set; }

        public string AddressPostCode { get; set; }

        /// <summary>
        /// OrganisationType is a numeric code, and OrganisationIfOther holds free text beside it.
        /// </summary>
        public int? OrganisationType { get; set; }

        public string OrganisationIfOther { get; set; }

        /// <summary>
        /// Verified starts false on a new object and is stored as 0 or 1, never null.
        /// </summary>
        [NotNullAttribute]
        public bool Verified { get; set; }

        public string RegistrationNumber { get; set; }
    }
}
