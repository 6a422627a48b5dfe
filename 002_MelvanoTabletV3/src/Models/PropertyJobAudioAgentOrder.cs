/*
 * Carries one order record as settable properties. Nothing here checks values or the links between
 * fields, so callers must keep them consistent.
 */
using System;

namespace Melvano.TabletV3.Models {
    public class PropertyJobAudioAgentOrder {
        public Int32 ID { get; set; }
        public Int32 Status { get; set; }
        public String Modified { get; set; }
        public Int32 ModifiedUserID { get; set; }
        public String LastSyncDate { get; set; }
        public Int32 PropertyJobID { get; set; }
        public Int32 PropertyJobMarketingPackageID { get; set; }
        public Int32 ContractorID { get; set; }
        /// <summary>
        /// The nullable IDs and status fields read null when unset, while the non-nullable
        /// ContractorID and PropertyJobMarketingPackageID read 0.
        /// </summary>
        public Int32? AudioAgentOrderID { get; set; }
        public String KeyholderDetails { get; set; }
        public Int32? PhotographyPackSize { get; set; }
        public String GeneralNotes { get; set; }
        public String Locations { get; set; }
        public Int32? PhotoOrderStatusID { get; set; }
        public Int32? TourOrderStatusID { get; set; }
        /// <summary>
        /// The three Order flags are plain Booleans, so a new instance starts with all of them
        /// false.
        /// </summary>
        public Boolean OrderAudioTour { get; set; }
        public Boolean OrderPhoto { get; set; }
        public Int32? FloorplanStatusID { get; set; }
        public Boolean OrderFloorplan { get; set; }

        public PropertyJobAudioAgentOrder() {}
    }
}
