/*
 * Maps rows of the Seller table to plain objects, with no behaviour of its own. sqlite-net reads
 * and writes each public property as a column of the same name. A row describes one seller or
 * purchaser, optionally tied to a PropertyJobID. It holds personal details, a home address, a
 * separate company block, identity and compliance flags, and vendor portal account fields.
 */
using SQLite;

namespace Melvano.TabletV3.Models
{
    [Table("Seller")]
    public class Seller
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
        /// PropertyJobID is nullable here, so a Seller row may exist without any job.
        /// </summary>
        public int? PropertyJobID { get; set; }

        public string Title { get; set; }

        public string FirstNames { get; set; }

        public string FamilyName { get; set; }

        /// <summary>
        /// Address1 to Address4 are kept apart from the CompanyAddress block further down.
        /// SameAsSaleAddress is only a stored flag and copies nothing.
        /// </summary>
        public string Address1 { get; set; }

        public string Address2 { get; set; }

        public string Address3 { get; set; }

        public string Address4 { get; set; }

        public string AddressTownCity { get; set; }

        public string AddressCounty { get; set; }

        public string AddressPostCode { get; set; }

        public string Phone1 { get; set; }

        public string Phone2 { get; set; }

        public string Phone3 { get; set; }

        public string Phone4 { get; set; }

        public string Email { get; set; }

        public bool? SameAsSaleAddress { get; set; }

        /// <summary>
        /// SortOrder is a required int, so a row saved without setting it is stored with 0.
        /// </summary>
        [NotNullAttribute]
        public int SortOrder { get; set; }

        public string Alias { get; set; }

        /// <summary>
        /// DOB and the other date fields are strings, so their format is fixed only by the code
        /// that writes them.
        /// </summary>
        public string DOB { get; set; }

        public string Occupation { get; set; }

        public string VendorOrPurchaser { get; set; }

        /// <summary>
        /// A new object starts each NOT NULL bool at false, so a stored 0 cannot tell an answered
        /// no from a question never set.
        /// </summary>
        [NotNullAttribute]
        public bool SuspiciousCircumstancesYesNo { get; set; }

        public string DateOfInterview { get; set; }

        public string IDSeenBy { get; set; }

        public string DateAgreementSigned { get; set; }

        public string DateContractsExchanged { get; set; }

        public string LikelyCompletionDate { get; set; }

        public string Comments { get; set; }

        /// <summary>
        /// SellerType and the company fields share one row, so a single seller row can carry both
        /// personal and company details.
        /// </summary>
        public string SellerType { get; set; }

        public string CompanyName { get; set; }

        public string TradingName { get; set; }
        [NotNullAttribute]
        public bool CertificateOfIncorporationYesNo { get; set; }

        public string CompanyAddress1 { get; set; }

        public string CompanyAddress2 { get; set; }

        public string CompanyAddress3 { get; set; }

        public string CompanyAddress4 { get; set; }

        public string CompanyAddressTownCity { get; set; }

        public string CompanyAddressCounty { get; set; }

        public string CompanyAddressPostCode { get; set; }

        public string CompanyType { get; set; }

        public string CompanyIfOther { get; set; }
        [NotNullAttribute]
        public bool WillBeSentVendorPack { get; set; }

        public string Password { get; set; }
        [NotNullAttribute]
        public bool ChangePassword { get; set; }

        public string SuspiciousCircumstancesComments { get; set; }

        public string PasswordPrompt { get; set; }

        public string SecurityQuestion { get; set; }

        public string SecurityAnswer { get; set; }

        [NotNullAttribute]
        public bool SellerPresent { get; set; }

        [NotNullAttribute]
        public bool PoliticallyExposed { get; set; }

        [NotNullAttribute]
        public bool CompanyDirector { get; set; }

        [NotNullAttribute]
        public bool OwnsOtherProperties { get; set; }

        public string VendorCommunicationMethod { get; set; }

        public string VendorCommunicationSent { get; set; }

        /// <summary>
        /// SellerOrganisationID links to an organisation by number only, and the nullable
        /// UseExistingOrganisation flag sits beside it.
        /// </summary>
        public int? SellerOrganisationID { get; set; }

        public bool? UseExistingOrganisation { get; set; }

        public string AMLStatus { get; set; }

        public int? VendorPortalUserID { get; set; }

        public bool? IsActiveOnlineVendorAccount { get; set; }

        public string AddressCountry { get; set; }

        [NotNullAttribute]
        public bool ReferToMLOfficer { get; set; }

        /// <summary>
        /// These nullable bools keep a third state, null, for a value never given.
        /// </summary>
        public bool? IsIncludeMarketingCommunication { get; set; }

        public bool? HasLanriRaConnection { get; set; }

        public int? CRMSellerID { get; set; }

        public string PersonalInterestDetails { get; set; }
    }
}
