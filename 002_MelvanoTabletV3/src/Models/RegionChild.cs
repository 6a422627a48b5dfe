/*
 * Holds one row that points at another record by SourceTableName and SourceTableID, with an
 * optional RegionID.
 */
using System;

namespace Melvano.TabletV3.Models {
    public class RegionChild {
        public Int32 ID { get; set; }
        public Int32 Status { get; set; }
        public String Modified { get; set; }
        public Int32 ModifiedUserID { get; set; }
        public String LastSyncDate { get; set; }
        public String SourceTableName { get; set; }
        public Int32 SourceTableID { get; set; }
        public Int32? RegionID { get; set; }
        /// <summary>
        /// A nullable Boolean, so it has three states: true, false and null when unset.
        /// </summary>
        public Boolean? AllAllowed { get; set; }

        public RegionChild() {}
    }
}
