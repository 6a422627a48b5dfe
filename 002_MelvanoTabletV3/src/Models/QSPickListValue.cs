/*
 * Holds one value entry, with a Value string and its SketchPickListKeyID.
 */
using System;

namespace Melvano.TabletV3.Models {
    public class QSPickListValue {
        public Int32 ID { get; set; }
        public Int32 Status { get; set; }
        public String Modified { get; set; }
        public Int32 ModifiedUserID { get; set; }
        public String LastSyncDate { get; set; }
        /// <summary>
        /// Non-nullable, so a value created without a key reads 0.
        /// </summary>
        public Int32 SketchPickListKeyID { get; set; }
        public String Value { get; set; }

        public QSPickListValue() {}
    }
}
