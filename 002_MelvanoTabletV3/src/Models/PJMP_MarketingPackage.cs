/*
 * Holds the fields of one marketing-package record as public settable properties with an empty
 * constructor, so code creates it blank and fills it member by member. Its properties match
 * PropertyJobMarketingPackage, plus a Name string.
 */
using System;

namespace Melvano.TabletV3.Models {
    public class PJMP_MarketingPackage {
        public String Name { get; set; }
        public Int32 ID { get; set; }
        public Int32 Status { get; set; }
        public String Modified { get; set; }
        public Int32 ModifiedUserID { get; set; }
        public String LastSyncDate { get; set; }
        public Int32 PropertyJobID { get; set; }
        public Int32 MarketingPackageID { get; set; }
        public Int32 PropertyJobPaymentID { get; set; }
        public String PasswordForIdentification { get; set; }
        public String SpecialConditions { get; set; }
        /// <summary>
        /// Nullable, so an unset value stays null rather than reading false.
        /// </summary>
        public Boolean? UseTMSecurePortal { get; set; }
        public String BeneficialOwnerLanguage { get; set; }
        public String FastStartProduct { get; set; }
        public Int32 Amount { get; set; }

        public PJMP_MarketingPackage() {}
    }
}
