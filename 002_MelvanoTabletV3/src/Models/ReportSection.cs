/*
 * Holds one section record with a ReportID, a SectionName and a SectionNumber.
 */
using System;

namespace Melvano.TabletV3.Models {
    public class ReportSection {
        public Int32 ID { get; set; }
        public Int32 Status { get; set; }
        public String Modified { get; set; }
        public Int32 ModifiedUserID { get; set; }
        public String LastSyncDate { get; set; }
        public Int32 ReportID { get; set; }
        public String SectionName { get; set; }
        /// <summary>
        /// A non-nullable Int32, so unnumbered sections read 0.
        /// </summary>
        public Int32 SectionNumber { get; set; }

        public ReportSection() {}
    }
}
