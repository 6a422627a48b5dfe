/*
 * Holds one report record. StartDate, EndDate and DateCreated are strings, so no date logic
 * happens here.
 */
using System;

namespace Melvano.TabletV3.Models {
    public class Report {
        public Int32 ID { get; set; }
        public Int32 Status { get; set; }
        public String Modified { get; set; }
        public Int32 ModifiedUserID { get; set; }
        public String LastSyncDate { get; set; }
        /// <summary>
        /// Nullable, so a report with no brand reads null.
        /// </summary>
        public Int32? BrandID { get; set; }
        /// <summary>
        /// Nullable, so null stays distinct from false.
        /// </summary>
        public Boolean? Active { get; set; }
        public String StartDate { get; set; }
        public String EndDate { get; set; }
        public String DateCreated { get; set; }
        public String Name { get; set; }
        public String Description { get; set; }
        public String ExportTo { get; set; }

        public Report() {}
    }
}
