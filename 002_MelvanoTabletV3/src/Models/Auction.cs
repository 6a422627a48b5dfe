/*
 * Plain data record for an auction with the shared sync fields. AuctionDate is kept as a string,
 * and AuctionStatus and CatalogueMonth are nullable integers that nothing here interprets.
 */
using Melvano.TabletV3.Shared;
using Melvano.TabletV3.Utilities;
using System;

namespace Melvano.TabletV3.Models
{
    public class Auction
    {
        public int ID { get; set; }
        public int Status { get; set; }
        public String Modified { get; set; }
        public int ModifiedUserID { get; set; }
        public String LastSyncDate { get; set; }

        public String AuctionDate { get; set; }
        public String Name { get; set; }
        public String Location { get; set; }
        public int? AuctionStatus { get; set; }
        public String Auctioneer { get; set; }
        public int? CatalogueMonth { get; set; }
    }
}
