/*
 * Plain data record linking a system user to an alert by SystemUserID and AlertID, alongside the
 * shared sync fields; Read is held as a string.
 */
using Melvano.TabletV3.Shared;
using Melvano.TabletV3.Utilities;
using System;

namespace Melvano.TabletV3.Models
{
    public class AlertSystemUser
    {
        public int ID { get; set; }
        public int Status { get; set; }
        public String Modified { get; set; }
        public int ModifiedUserID { get; set; }
        public String LastSyncDate { get; set; }

        public int SystemUserID { get; set; }
        public int AlertID { get; set; }
        public String Read { get; set; }
    }
}
