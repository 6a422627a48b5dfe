/*
 * Stores one order record and its movie details, mostly as strings, with MoviePublished as the
 * only Boolean.
 */
using System;

namespace Melvano.TabletV3.Models {
    public class PropertyJobVistaBeeOrder {
        public Int32 ID { get; set; }
        public Int32 Status { get; set; }
        public String Modified { get; set; }
        public Int32 ModifiedUserID { get; set; }
        public String LastSyncDate { get; set; }
        public Int32 PropertyJobID { get; set; }
        public String OrderReference { get; set; }
        /// <summary>
        /// OrderDate and ShootDate are strings, so any date format passes through unchanged.
        /// </summary>
        public String OrderDate { get; set; }
        public String OrderStatus { get; set; }
        public String ExternalReference { get; set; }
        public String ShootDate { get; set; }
        public String MovieKey { get; set; }
        public String MovieTitle { get; set; }
        public String MovieDescription { get; set; }
        public String MovieApit_Key { get; set; }
        /// <summary>
        /// Starts false on a new instance.
        /// </summary>
        public Boolean MoviePublished { get; set; }
        public String MovieUrl { get; set; }

        public PropertyJobVistaBeeOrder() {}
    }
}
