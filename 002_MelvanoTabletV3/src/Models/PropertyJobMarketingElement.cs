/*
 * Stores one marketing-element record as settable properties with a public empty constructor.
 */
using System;

namespace Melvano.TabletV3.Models {
    public class PropertyJobMarketingElement {
        public Int32 ID { get; set; }
        public Int32 Status { get; set; }
        public String Modified { get; set; }
        public Int32 ModifiedUserID { get; set; }
        public String LastSyncDate { get; set; }
        public Int32 PropertyJobMarketingPackageID { get; set; }
        public Int32? MarketingElementID { get; set; }
        /// <summary>
        /// A nullable Decimal, so a missing price is null and stays distinct from a price of 0.
        /// </summary>
        public Decimal? Price { get; set; }
        public Boolean? IsDefault { get; set; }
        public Boolean Ordered { get; set; }
        public Int32? ContractorID { get; set; }
        /// <summary>
        /// Holds an integer or null, not a true/false flag.
        /// </summary>
        public Int32? OrderSent { get; set; }

        public PropertyJobMarketingElement() {}
    }
}
