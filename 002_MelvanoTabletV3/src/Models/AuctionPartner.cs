/*
 * Plain data record for an auction partner: the shared sync fields plus a name, three address
 * lines, a postcode and contact details. All of these are strings, and nothing here validates
 * them.
 */
using Melvano.TabletV3.Shared;
using Melvano.TabletV3.Utilities;
using System;

namespace Melvano.TabletV3.Models
{
    public class AuctionPartner
    {
        public int ID { get; set; }
        public int Status { get; set; }
        public String Modified { get; set; }
        public int ModifiedUserID { get; set; }
        public String LastSyncDate { get; set; }

        public String Name { get; set; }
        public String Address1 { get; set; }
        public String Address2 { get; set; }
        public String Address3 { get; set; }
        public String AddressPostCode { get; set; }
        public String Phone1 { get; set; }
        public String ContactName { get; set; }
        public String Email { get; set; }
    }
}
