/*
 * Links a branch to a contractor by integer IDs; IsDefault is a plain bool, so one default per
 * branch is not enforced here.
 */
namespace Melvano.TabletV3.Models
{
    public class BranchContractor
    {
        public int ID { get; set; }
        public int Status { get; set; }
        public string Modified { get; set; }
        public int ModifiedUserID { get; set; }
        public string LastSyncDate { get; set; }
        public int BranchID { get; set; }
        public int ContractorID { get; set; }
        public bool IsDefault { get; set; }
    }
}
