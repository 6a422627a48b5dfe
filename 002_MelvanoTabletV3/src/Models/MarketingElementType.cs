/*
 * Ties an MElementType string to a required CYRODEXFieldID, with a nullable AllowMultiple flag;
 * its ModifiedDeviceID is int?, unlike the string in BranchMETContractorMapping.
 */
namespace Melvano.TabletV3.Models
{
    public class MarketingElementType
    {
        public int ID { get; set; }
        public int Status { get; set; }
        public string Modified { get; set; }
        public int ModifiedUserID { get; set; }
        public string LastSyncDate { get; set; }
        public int? ModifiedDeviceID { get; set; }
        public int CYRODEXFieldID { get; set; }
        public bool? AllowMultiple { get; set; }
        public string MElementType { get; set; }
    }
}
