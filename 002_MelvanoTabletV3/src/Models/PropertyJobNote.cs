/*
 * Holds one note record, with the modifying user's name kept beside ModifiedUserID.
 */
using System;

namespace Melvano.TabletV3.Models {
    public class PropertyJobNote {
        public Int32 ID { get; set; }
        public Int32 Status { get; set; }
        public String Modified { get; set; }
        public Int32 ModifiedUserID { get; set; }
        public String ModifiedUsername { get; set; }
        public String LastSyncDate { get; set; }
        public Int32 PropertyJobID { get; set; }
        /// <summary>
        /// Nullable, so a note given no type reads null rather than 0.
        /// </summary>
        public Int32? Type { get; set; }
        public String Note { get; set; }
        /// <summary>
        /// Starts false on a new instance.
        /// </summary>
        public Boolean Handwriting { get; set; }

        public PropertyJobNote() {}
    }
}
