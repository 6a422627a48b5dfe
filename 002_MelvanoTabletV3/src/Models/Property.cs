/*
 * Holds one property record: external ID strings, address lines, town, county, postcode and a
 * MarketingAddress string, all as plain properties.
 */
namespace Melvano.TabletV3.Models
{
    public class Property
    {
        public int ID { get; set; }
        public int Status { get; set; }
        public string Modified { get; set; }
        public int ModifiedUserID { get; set; }
        public string LastSyncDate { get; set; }
        /// <summary>
        /// ReapitID, CRMID and ReapitDatabaseID are strings, not ints, unlike the integer ID.
        /// </summary>
        public string ReapitID { get; set; }
        public string CRMID { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string Address3 { get; set; }
        public string Address4 { get; set; }
        /// <summary>
        /// AddressTownCity here differs in name from AddressTown in Branch and JobHistory.
        /// </summary>
        public string AddressTownCity { get; set; }
        public string AddressCounty { get; set; }
        public string AddressPostCode { get; set; }
        public string ReapitDatabaseID { get; set; }
        public string MarketingAddress { get; set; }
    }
}
