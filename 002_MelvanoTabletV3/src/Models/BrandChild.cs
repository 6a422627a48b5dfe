/*
 * Same shape as BranchChild but keyed by BrandID: a row named by SourceTableName and
 * SourceTableID, tied to an optional brand, with a nullable AllAllowed.
 */
namespace Melvano.TabletV3.Models
{
    public class BrandChild
    {
        public int ID { get; set; }
        public int Status { get; set; }
        public string Modified { get; set; }
        public int ModifiedUserID { get; set; }
        public string LastSyncDate { get; set; }
        public string SourceTableName { get; set; }
        public int SourceTableID { get; set; }
        public int? BrandID { get; set; }
        public bool? AllAllowed { get; set; }
    }
}
