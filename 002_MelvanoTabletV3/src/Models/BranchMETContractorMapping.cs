/*
 * Maps an optional branch and a MarketingElementType string to an optional contractor;
 * ModifiedDeviceID is a string here, unlike the int? of the same name in MarketingElementType.
 */
namespace Melvano.TabletV3.Models
{
    public class BranchMETContractorMapping
    {
        public int ID { get; set; }
        public int Status { get; set; }
        public string Modified { get; set; }
        public int ModifiedUserID { get; set; }
        public string LastSyncDate { get; set; }
        public string ModifiedDeviceID { get; set; }
        public int? BranchID { get; set; }
        public string MarketingElementType { get; set; }
        public int? ContractorID { get; set; }
    }
}
