/*
 * Holds one region record, with its settings and the matching UseSubsidiary flags as settable
 * properties.
 */
using System;

namespace Melvano.TabletV3.Models {
    public class Region {
        public Int32 ID { get; set; }
        public Int32 Status { get; set; }
        public String Modified { get; set; }
        public Int32 ModifiedUserID { get; set; }
        public String LastSyncDate { get; set; }
        public String Name { get; set; }
        public Int32? ManagerUserID { get; set; }
        /// <summary>
        /// PrintVolume and MinimumFee are nullable, while each UseSubsidiary flag is a plain
        /// Boolean that starts false.
        /// </summary>
        public Int32? PrintVolume { get; set; }
        public Boolean UseSubsidiaryPrintVolume { get; set; }
        public Decimal? MinimumFee { get; set; }
        public Boolean UseSubsidiaryMinimumFee { get; set; }

        public Region() {}
    }
}
