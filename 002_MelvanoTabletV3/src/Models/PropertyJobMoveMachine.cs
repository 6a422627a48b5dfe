/*
 * Stores one record with keyholder details and notes as settable properties.
 */
using System;

namespace Melvano.TabletV3.Models {
    public class PropertyJobMoveMachine {
        public Int32 ID { get; set; }
        public Int32 Status { get; set; }
        public String Modified { get; set; }
        public Int32 ModifiedUserID { get; set; }
        public String LastSyncDate { get; set; }
        public Int32 PropertyJobID { get; set; }
        public String Keyholder { get; set; }
        public String Notes { get; set; }
        /// <summary>
        /// Unlike the required PropertyJobID, this link is nullable and stays null until set.
        /// </summary>
        public Int32? PropertyJobMarketingPackageID { get; set; }

        public PropertyJobMoveMachine() {}
    }
}
