/*
 * Holds one record that pairs PropertyJobID with SellerOrganisationID and a sort position.
 */
using System;

namespace Melvano.TabletV3.Models {
    public class PropertyJobSellerOrganisation {
        public Int32 ID { get; set; }
        public Int32 Status { get; set; }
        public String Modified { get; set; }
        public Int32 ModifiedUserID { get; set; }
        public String LastSyncDate { get; set; }
        public Int32 PropertyJobID { get; set; }
        public Int32 SellerOrganisationID { get; set; }
        /// <summary>
        /// A non-nullable Int32, so records that were never given an order all read 0 and tie.
        /// </summary>
        public Int32 SortOrder { get; set; }

        public PropertyJobSellerOrganisation() {}
    }
}
