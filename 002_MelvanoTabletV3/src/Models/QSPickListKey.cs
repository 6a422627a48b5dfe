/*
 * Holds one key entry, with a Key string and its SketchPickListNameID.
 */
using System;

namespace Melvano.TabletV3.Models {
    public class QSPickListKey {
        public Int32 ID { get; set; }
        public Int32 Status { get; set; }
        public String Modified { get; set; }
        public Int32 ModifiedUserID { get; set; }
        public String LastSyncDate { get; set; }
        /// <summary>
        /// Non-nullable, so an unset link reads 0 rather than null.
        /// </summary>
        public Int32 SketchPickListNameID { get; set; }
        public String Key { get; set; }

        public QSPickListKey() {}
    }
}
