/*
 * Plain data record for an alert with no behaviour. It holds the sync fields ID, Status, Modified,
 * ModifiedUserID and LastSyncDate, then content fields, with dates kept as strings. PropertyJobID
 * may be null.
 */
using Melvano.TabletV3.Shared;
using Melvano.TabletV3.Utilities;
using System;

namespace Melvano.TabletV3.Models
{
    public class Alert
    {

        public int ID { get; set; }
        public int Status { get; set; }
        public String Modified { get; set; }
        public int ModifiedUserID { get; set; }
        public String LastSyncDate { get; set; }

        public String Description { get; set; }
        public String Type { get; set; }
        public String FileName { get; set; }
        public String StartDate { get; set; }
        public String EndDate { get; set; }
        public String CurrentStatus { get; set; }

        public int? PropertyJobID { get; set; }
    }
}
