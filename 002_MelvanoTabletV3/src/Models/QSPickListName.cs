/*
 * Holds one named record: the shared ID, Status, Modified, ModifiedUserID and LastSyncDate fields
 * plus a Name string, all settable.
 */
using System;

namespace Melvano.TabletV3.Models {
    public class QSPickListName {
        public Int32 ID { get; set; }
        public Int32 Status { get; set; }
        public String Modified { get; set; }
        public Int32 ModifiedUserID { get; set; }
        public String LastSyncDate { get; set; }
        public String Name { get; set; }

        public QSPickListName() {}
    }
}
